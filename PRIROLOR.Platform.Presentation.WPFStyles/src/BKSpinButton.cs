/*
 * A Slider whose page-up and page-down steps wrap around: paging up from Maximum jumps to Minimum,
 * and paging down from Minimum jumps to Maximum. It also exposes a CornerRadius for its template.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKSpinButton : Slider
    {
        #region Dependency Properties

        /// <summary>
        /// Defaults to a uniform radius of 1 on every corner.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = 
                                                        DependencyProperty.Register("CornerRadius", 
                                                        typeof(CornerRadius), 
                                                        typeof(BKSpinButton),
                                                        new PropertyMetadata(new CornerRadius(1)));

        #endregion

        #region Value changed Callback

        private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs baseValue)
        {
        }
        #endregion

        static BKSpinButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKSpinButton), new FrameworkPropertyMetadata(typeof(BKSpinButton)));
        }

        protected override void OnIncreaseLarge()
        {
            // Wraps only when Value exactly equals Maximum. Example: with Minimum 0 and Maximum
            // 10, a Value of 10 becomes 0, while a Value of 9.5 with LargeChange 1 is clamped by
            // the base Slider to 10.
            if(Value == Maximum)
            {
                base.OnIncreaseLarge();
                Value = Minimum;
            }
            else
            {
                base.OnIncreaseLarge();
            }
        }

        protected override void OnDecreaseLarge()
        {
            // Mirrors OnIncreaseLarge: at Minimum the base step cannot lower Value, so Value is
            // then set to Maximum.
            if(Value == Minimum)
            {
                base.OnDecreaseLarge();
                Value = Maximum;
            }
            else
            {
                base.OnDecreaseLarge();
            }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
    }
}
