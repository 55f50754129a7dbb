/*
 * Defines a toggle button that holds two image sources, one for the normal state and one for the
 * toggled state, plus the side the image sits on, and leaves drawing them to the control's default
 * style. Whenever Icon changes, a property callback updates HasIcon, which gives the style a
 * simple bool to test when deciding whether to show an image area at all.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKChangingIconToggleButton : ToggleButton
    {
        public BKChangingIconToggleButton()
        {
        }

        static BKChangingIconToggleButton()
        {
            // Points the default style key at this type, so WPF looks up the style keyed by
            // BKChangingIconToggleButton instead of the plain ToggleButton style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKChangingIconToggleButton), new FrameworkPropertyMetadata(typeof(BKChangingIconToggleButton)));
        }

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BKChangingIconToggleButton), new PropertyMetadata(null, OnIconPropertyChanged));

        public ImageSource Icon
        {
            get { return (ImageSource)this.GetValue(IconProperty); }
            set { this.SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Unlike Icon, this property has no change callback, so setting only ToggledIcon leaves
        /// HasIcon false.
        /// </summary>
        public static readonly DependencyProperty ToggledIconProperty = DependencyProperty.Register("ToggledIcon", typeof(ImageSource), typeof(BKChangingIconToggleButton), new PropertyMetadata(null));

        public ImageSource ToggledIcon
        {
            get { return (ImageSource)this.GetValue(ToggledIconProperty); }
            set { this.SetValue(ToggledIconProperty, value); }
        }

        /// <summary>
        /// Kept in step with Icon by OnIconPropertyChanged; a value set here directly is
        /// overwritten on the next Icon change.
        /// </summary>
        public static readonly DependencyProperty HasIconProperty = DependencyProperty.Register("HasIcon", typeof(bool), typeof(BKChangingIconToggleButton), new PropertyMetadata(false));

        public bool HasIcon
        {
            get { return (bool)this.GetValue(HasIconProperty); }
            set { this.SetValue(HasIconProperty, value); }
        }

        public static readonly DependencyProperty IconPlacementProperty = DependencyProperty.Register("IconPlacement", typeof(Dock), typeof(BKChangingIconToggleButton), new PropertyMetadata(Dock.Left));

        public Dock IconPlacement
        {
            get { return (Dock)this.GetValue(IconPlacementProperty); }
            set { this.SetValue(IconPlacementProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Sets HasIcon to true for any non-null new Icon and back to false when Icon is cleared to
        /// null; owners of another type are ignored by the as-cast check.
        /// </summary>
        private static void OnIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKChangingIconToggleButton button = d as BKChangingIconToggleButton;

            if (button != null)
                button.HasIcon = e.NewValue != null;
        }
    }
}
