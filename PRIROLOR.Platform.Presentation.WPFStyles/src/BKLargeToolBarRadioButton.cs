/*
 * A RadioButton for the large toolbar that stores icon, tint, size, toggled-state brushes and
 * gesture text for its style. The only logic is the Icon change callback, which keeps HasIcon true
 * exactly when an icon is set. The other properties are stored values that the class itself never
 * reads. Grouping and checking work the same as in the base RadioButton.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Unlike BKLargeToolBarButton, this class has no click override and no usage tracking.
    /// </summary>
    public class BKLargeToolBarRadioButton : RadioButton
    {

        #region Constructors

        static BKLargeToolBarRadioButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKLargeToolBarRadioButton), new FrameworkPropertyMetadata(typeof(BKLargeToolBarRadioButton)));
        }

        #endregion // Constructors

        #region Dependency Properties

        ///
        /// Size Dependency Property
        ///
        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(BKToolBarButtonSize), typeof(BKLargeToolBarRadioButton),
                new PropertyMetadata(BKToolBarButtonSize.Large));

        /// <summary>
        /// Defaults to BKToolBarButtonSize.Large, the same as the other large toolbar buttons here.
        /// </summary>
        public BKToolBarButtonSize Size
        {
            get { return (BKToolBarButtonSize)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        ///
        /// Icon Dependency Property
        ///
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BKLargeToolBarRadioButton),
                new PropertyMetadata(null,
                    new PropertyChangedCallback(OnIconPropertyChanged)));

        /// <summary>
        /// Setting or clearing this always triggers OnIconPropertyChanged, which updates HasIcon.
        /// </summary>
        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// The callback is registered in the IconProperty metadata, so it runs for every source of
        /// change, whether from code, XAML, a style or a binding.
        /// </summary>
        private static void OnIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            BKLargeToolBarRadioButton btn = (BKLargeToolBarRadioButton)d;
            if (btn != null)
            {
                // Example: setting Icon to an image makes HasIcon true, and setting it back to
                // null makes it false. A HasIcon value written directly is replaced on the next
                // Icon change.
                btn.HasIcon = e.NewValue != null;
            }
        }

        ///
        /// HasIcon Dependency Property
        ///
        public static readonly DependencyProperty HasIconProperty =
            DependencyProperty.Register("HasIcon", typeof(bool), typeof(BKLargeToolBarRadioButton),
                new PropertyMetadata(false));

        /// <summary>
        /// Defaults to false, which matches Icon's null default.
        /// </summary>
        public bool HasIcon
        {
            get { return (bool)GetValue(HasIconProperty); }
            set { SetValue(HasIconProperty, value); }
        }

        ///
        /// TintIcon Dependency Property
        ///
        public static readonly DependencyProperty TintIconProperty =
            DependencyProperty.Register("TintIcon", typeof(bool), typeof(BKLargeToolBarRadioButton),
                new PropertyMetadata(false));

        /// <summary>
        /// Defaults to false. Any tinting that IconTintColor implies depends on this flag being
        /// turned on by whatever uses it.
        /// </summary>
        public bool TintIcon
        {
            get { return (bool)GetValue(TintIconProperty); }
            set { SetValue(TintIconProperty, value); }
        }

        ///
        /// IconTintColor Dependency Property
        ///
        public static readonly DependencyProperty IconTintColorProperty =
            DependencyProperty.Register("IconTintColor", typeof(Color), typeof(BKLargeToolBarRadioButton),
                new PropertyMetadata(BKColors.LogoBlue));

        /// <summary>
        /// Defaults to BKColors.LogoBlue. This is a Color value, not a Brush.
        /// </summary>
        public Color IconTintColor
        {
            get { return (Color)GetValue(IconTintColorProperty); }
            set { SetValue(IconTintColorProperty, value); }
        }

        ///
        /// ToggledBackground Dependency Property
        ///
        public static readonly DependencyProperty ToggledBackgroundProperty =
            DependencyProperty.Register("ToggledBackground", typeof(Brush), typeof(BKLargeToolBarRadioButton),
                new PropertyMetadata(BKBrushes.ToggledButtonBackground));

        /// <summary>
        /// The default is the single BKBrushes.ToggledButtonBackground object given in the
        /// metadata. Every instance that does not set its own value shares that same brush.
        /// </summary>
        public Brush ToggledBackground
        {
            get { return (Brush)GetValue(ToggledBackgroundProperty); }
            set { SetValue(ToggledBackgroundProperty, value); }
        }

        ///
        /// ToggledBorder Dependency Property
        ///
        public static readonly DependencyProperty ToggledBorderProperty =
            DependencyProperty.Register("ToggledBorder", typeof(Brush), typeof(BKLargeToolBarRadioButton),
                new PropertyMetadata(BKBrushes.ToggledButtonBorder));

        /// <summary>
        /// Like ToggledBackground, the default brush BKBrushes.ToggledButtonBorder is one shared
        /// object for all instances that leave this property unset.
        /// </summary>
        public Brush ToggledBorder
        {
            get { return (Brush)GetValue(ToggledBorderProperty); }
            set { SetValue(ToggledBorderProperty, value); }
        }

        ///
        /// InputGestureText Dependency Property
        ///
        public static readonly DependencyProperty InputGestureTextProperty =
            DependencyProperty.Register("InputGestureText", typeof(string), typeof(BKLargeToolBarRadioButton),
                new PropertyMetadata(""));

        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public string InputGestureText
        {
            get { return (string)GetValue(InputGestureTextProperty); }
            set { SetValue(InputGestureTextProperty, value); }
        }

        #endregion
    }
}
