/*
 * BKTabItem subtype that only registers its own default style key, so it keeps Icon and TabStyle
 * but takes a style keyed to BKTaskTabItem.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTaskTabItem : BKTabItem
    {
        public BKTaskTabItem()
            :base()
        {
        }

        static BKTaskTabItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKTaskTabItem),
                new FrameworkPropertyMetadata(typeof(BKTaskTabItem)));
        }
    }
}
