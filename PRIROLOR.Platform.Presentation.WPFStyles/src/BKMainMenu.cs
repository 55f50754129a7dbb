using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Menu ("group") in the main menu of the Bonfire UI
    /// </summary>
    public class BKMainMenu : Expander
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public BKMainMenu()
        {
        }

        /// <summary>
        /// Ties the expander to the main-menu style rather than the stock Expander look.
        /// </summary>
        static BKMainMenu()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKMainMenu), new FrameworkPropertyMetadata(typeof(BKMainMenu)));
        }
    }
}
