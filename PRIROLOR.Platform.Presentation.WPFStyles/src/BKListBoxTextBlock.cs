/*
 * Derives from BKTextBlock and sets the default style key again to its own type. This makes the
 * theme choose this class's style instead of the one for BKTextBlock.
 */
using System.Windows;
using System.Windows.Controls;
using PRIROLOR.Platform.Presentation.WPFStyles.Utilities;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKListBoxTextBlock : BKTextBlock
    { 
        #region Constructors

        public BKListBoxTextBlock()
        {
        }

        static BKListBoxTextBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKListBoxTextBlock), new FrameworkPropertyMetadata(typeof(BKListBoxTextBlock)));
        }

        #endregion // Constructors
    }

}
