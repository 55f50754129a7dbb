/*
 * Subclass of BKTextBlock with no added members. Overriding the default style key lets a theme
 * style it apart from other BKTextBlock types.
 */
using PRIROLOR.Platform.Presentation.WPFStyles;
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKMainMenuGroupHeader : BKTextBlock
    {
        public BKMainMenuGroupHeader()
        {

        }

        static BKMainMenuGroupHeader()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKMainMenuGroupHeader), new FrameworkPropertyMetadata(typeof(BKMainMenuGroupHeader)));
        }
    }
}
