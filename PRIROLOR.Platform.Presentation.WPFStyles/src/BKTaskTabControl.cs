/*
 * BKTabControl subtype that adds nothing except its own default style key. It keeps the extra
 * content slots and the automation peer of its base while allowing a separate look.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTaskTabControl : BKTabControl
    {
        public BKTaskTabControl()
            :base()
        {
        }

        static BKTaskTabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKTaskTabControl),
                new FrameworkPropertyMetadata(typeof(BKTaskTabControl)));
        }
    }
}
