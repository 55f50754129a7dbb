using System.Windows;
using System.Windows.Controls;

 
namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// A divider in the Bonfire UI main menu.
    /// </summary>
    public class BKMainMenuSeparator : Separator
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public BKMainMenuSeparator()
        {
        }

        /// <summary>
        /// Without this override the separator would use the stock Separator style.
        /// </summary>
        static BKMainMenuSeparator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKMainMenuSeparator), new FrameworkPropertyMetadata(typeof(BKMainMenuSeparator)));
        }
    }
}
