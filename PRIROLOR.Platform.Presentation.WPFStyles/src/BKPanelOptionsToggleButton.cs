/*
 * A ToggleButton that stores two images, a normal icon and an icon for the toggled state, for its
 * style to show. Both default to null and have no change callbacks, and the class never reads
 * either one. Checking works the same as in the base ToggleButton. The static constructor
 * redirects the default style key to this type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKPanelOptionsToggleButton : ToggleButton
    {
        #region Constructors
        public BKPanelOptionsToggleButton()
        {
        }

        static BKPanelOptionsToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPanelOptionsToggleButton), new FrameworkPropertyMetadata(typeof(BKPanelOptionsToggleButton)));
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Defaults to null. Nothing here changes it when the checked state changes.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BKPanelOptionsToggleButton),
                new PropertyMetadata(null));

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Kept separately from Icon. If it is left null, nothing here falls back to Icon, so any
        /// substitution has to happen in the style.
        /// </summary>
        public static readonly DependencyProperty ToggledStateIconProperty =
            DependencyProperty.Register("ToggledStateIcon", typeof(ImageSource), typeof(BKPanelOptionsToggleButton),
                new PropertyMetadata(null));

        public ImageSource ToggledStateIcon
        {
            get { return (ImageSource)GetValue(ToggledStateIconProperty); }
            set { SetValue(ToggledStateIconProperty, value); }
        }

        #endregion
    }
}
