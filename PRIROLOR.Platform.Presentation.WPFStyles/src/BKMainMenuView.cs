using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// The content / panel area of the Bonfire UI main menu.
    /// </summary>
    public class BKMainMenuView : GroupBox
    {
        #region Dependency Properties

        /// <summary>
        /// Defaults to the text "No Title", so an unset title stays visible in the view.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(BKMainMenuView),
                new PropertyMetadata("No Title"));

        /// <summary>
        /// Gets or sets the title of the view.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        #endregion // Dependency Properties

        #region Constructors

        /// <summary>
        /// Makes the GroupBox pick up the main-menu view style keyed by this type.
        /// </summary>
        static BKMainMenuView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKMainMenuView), new FrameworkPropertyMetadata(typeof(BKMainMenuView)));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public BKMainMenuView()
        {
        }

        #endregion // Constructors

    }
}
