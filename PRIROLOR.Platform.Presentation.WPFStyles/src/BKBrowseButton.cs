using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// This is a BKPlatform styled browse button.
    /// </summary>
    public class BKBrowseButton : BKButton
    {
        #region Constructors

        public BKBrowseButton()
        {

        }

        /// <summary>
        /// Lets the button pick up its own default style instead of the BKButton one.
        /// </summary>
        static BKBrowseButton()
        {
            //This OverrideMetadata call tells the system that this element wants to provide a style that is different than its base class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKBrowseButton), new FrameworkPropertyMetadata(typeof(BKBrowseButton)));
        }

        #endregion //Constructors
    }
}
