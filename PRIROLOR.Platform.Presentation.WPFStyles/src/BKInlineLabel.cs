/*
 * Subclass of BKLabel that keeps its Placement property but overrides the default style key, so it
 * gets its own style.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKInlineLabel : BKLabel    
    {
        public BKInlineLabel()
        {

        }

        static BKInlineLabel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKInlineLabel), new FrameworkPropertyMetadata(typeof(BKInlineLabel)));
        }
    }
}
