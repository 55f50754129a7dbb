/*
 * A toolbar toggle button built on BKToggleButton that adds size, tint, border and gesture-text
 * properties, and can reverse the order in which its check states cycle. UsageTrackingName is
 * re-declared here and forwards both reads and writes to the base member. When
 * InvertCheckStateOrder is set, OnToggle steps backward through the states; otherwise it hands the
 * toggle to the base class.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKLargeToolBarToggleButton : BKToggleButton
    {
        /// <summary>
        /// The new keyword hides the base property without adding storage. Reading or writing it
        /// through this type or through BKToggleButton reaches the same base value.
        /// </summary>
        public new string UsageTrackingName
        {
            get { return base.UsageTrackingName; }
            set { base.UsageTrackingName = value; }
        }

        #region Dependency Properties

        /// <summary>
        /// Defaults to BKToolBarButtonSize.Large, the same as the other large toolbar buttons.
        /// </summary>
        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(BKToolBarButtonSize), typeof(BKLargeToolBarToggleButton),
                new PropertyMetadata(BKToolBarButtonSize.Large));

        public BKToolBarButtonSize Size
        {
            get { return (BKToolBarButtonSize)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        public static readonly DependencyProperty TintIconProperty =
            DependencyProperty.Register("TintIcon", typeof(bool), typeof(BKLargeToolBarToggleButton),
                new PropertyMetadata(false));

        public bool TintIcon
        {
            get { return (bool)GetValue(TintIconProperty); }
            set { SetValue(TintIconProperty, value); }
        }

        /// <summary>
        /// Defaults to BKColors.LogoBlue. It is stored only; this class never reads it or TintIcon.
        /// </summary>
        public static readonly DependencyProperty IconTintColorProperty =
            DependencyProperty.Register("IconTintColor", typeof(Color), typeof(BKLargeToolBarToggleButton),
                new PropertyMetadata(BKColors.LogoBlue));

        public Color IconTintColor
        {
            get { return (Color)GetValue(IconTintColorProperty); }
            set { SetValue(IconTintColorProperty, value); }
        }

        /// <summary>
        /// The default is the shared BKBrushes.ToggledButtonBorder object, the same default that
        /// the radio button uses.
        /// </summary>
        public static readonly DependencyProperty ToggledBorderProperty =
            DependencyProperty.Register("ToggledBorder", typeof(Brush), typeof(BKLargeToolBarToggleButton),
                new PropertyMetadata(BKBrushes.ToggledButtonBorder));

        public Brush ToggledBorder
        {
            get { return (Brush)GetValue(ToggledBorderProperty); }
            set { SetValue(ToggledBorderProperty, value); }
        }

        /// <summary>
        /// Defaults to false, so toggling follows the base order unless this property is set.
        /// OnToggle reads it on each toggle, so changing it takes effect on the next click.
        /// </summary>
        public static readonly DependencyProperty InvertCheckStateOrderProperty =
            DependencyProperty.Register("InvertCheckStateOrder", typeof(bool), typeof(BKLargeToolBarToggleButton),
                new UIPropertyMetadata(false));

        public bool InvertCheckStateOrder
        {
            get { return (bool)GetValue(InvertCheckStateOrderProperty); }
            set { SetValue(InvertCheckStateOrderProperty, value); }
        }

        ///
        /// InputGestureText Dependency Property
        ///
        public static readonly DependencyProperty InputGestureTextProperty =
            DependencyProperty.Register("InputGestureText", typeof(string), typeof(BKLargeToolBarToggleButton),
                new PropertyMetadata(""));

        /// <summary>
        /// Defaults to an empty string.
        /// </summary>
        public string InputGestureText
        {
            get { return (string)GetValue(InputGestureTextProperty); }
            set { SetValue(InputGestureTextProperty, value); }
        }

        #endregion
        #region Constructors

        static BKLargeToolBarToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKLargeToolBarToggleButton), new FrameworkPropertyMetadata(typeof(BKLargeToolBarToggleButton)));
        }

        /// <summary>
        /// When the order is inverted, the states step backward. A three-state button cycles true,
        /// false, null, then back to true. A two-state button alternates between true and false.
        /// </summary>
        protected override void OnToggle()
        {
            if (InvertCheckStateOrder)
            {
                if (IsChecked == true)
                {
                    IsChecked = false;
                }
                else if (IsChecked == false)
                {
                    // A false state moves to null only when IsThreeState is set; otherwise it goes
                    // back to true.
                    IsChecked = IsThreeState ? null : true;
                }
                else
                {
                    // This branch is reached only when IsChecked is null, which brings the button
                    // back to checked.
                    IsChecked = true;
                }
            }
            else
            {
                base.OnToggle();
            }
        }
        #endregion // Constructors

    }
}
