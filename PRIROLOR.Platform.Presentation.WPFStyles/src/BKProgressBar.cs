/*
 * A ProgressBar subclass whose SmoothValue drives Value. In Smooth mode, a new SmoothValue
 * animates Value from the old SmoothValue over 250 ms with cubic ease-in-out. In Jump mode, or
 * when either value is outside Minimum to Maximum or the two are equal, any animation on Value is
 * removed and Value is set directly. Changing ValueChangeMode itself either animates from the
 * current Value to SmoothValue or removes animations. Mode is only stored.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKProgressBar : ProgressBar
    {
        /// <summary>
        /// Stored only, with no change callback.
        /// </summary>
        public static readonly DependencyProperty ModeProperty = DependencyProperty.Register("Mode", typeof(BKProgressBarMode),
                              typeof(BKProgressBar), new PropertyMetadata(BKProgressBarMode.Normal));
        public static readonly DependencyProperty ValueChangeModeProperty = DependencyProperty.Register("ValueChangeMode", typeof(BKProgressBarValueChangeMode),
                              typeof(BKProgressBar), new PropertyMetadata(BKProgressBarValueChangeMode.Jump, OnValueChangeModePropertyChanged));
        /// <summary>
        /// Registered as attached but also wrapped as an instance property; both callbacks cast the
        /// target to BKProgressBar.
        /// </summary>
        public static readonly DependencyProperty SmoothValueProperty = DependencyProperty.RegisterAttached("SmoothValue", typeof(double),
                              typeof(BKProgressBar), new PropertyMetadata(default(double), OnSmoothValuePropertyChanged));

        static BKProgressBar()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKProgressBar), new FrameworkPropertyMetadata(typeof(BKProgressBar)));
        }

        public BKProgressBarMode Mode
        {
            get { return (BKProgressBarMode)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        /// <summary>
        /// Changing the mode reconciles Value with SmoothValue: switching to Smooth, with both
        /// values in range and different, animates from Value to SmoothValue.
        /// </summary>
        static private void OnValueChangeModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKProgressBar control = (BKProgressBar)d;

            if (control != null)
            {
                //Setting ValueChangeMode to JUMP uninitializes the animation so the initial jump is not animated which is 
                //usually what you want and never wraps around
                //Setting ValueChangeMode to SMOOTH animates the initial jump from min to you requested value

                if (control.ValueChangeMode == BKProgressBarValueChangeMode.Smooth &&
                    control.Value >= control.Minimum && control.Value <= control.Maximum &&
                    control.SmoothValue >= control.Minimum && control.SmoothValue <= control.Maximum &&
                    control.Value != control.SmoothValue)
                {
                    DoubleAnimation animation = new DoubleAnimation(control.Value,
                                                                   (double)control.SmoothValue,
                                                                    new TimeSpan(0, 0, 0, 0, 250));
                    CubicEase easeInOutFunction = new CubicEase();
                    easeInOutFunction.EasingMode = EasingMode.EaseInOut;
                    animation.EasingFunction = easeInOutFunction;

                    control.BeginAnimation(ProgressBar.ValueProperty, animation,
                                              HandoffBehavior.Compose);
                }
                else
                {
                    // Both calls remove animations on Value, so the shown value falls back to its
                    // base value; Value itself is not assigned here.
                    control.ApplyAnimationClock(RangeBase.ValueProperty, null);
                    control.BeginAnimation(ProgressBar.ValueProperty, null, HandoffBehavior.Compose);
                }
            }
        }
        public BKProgressBarValueChangeMode ValueChangeMode
        {
            get { return (BKProgressBarValueChangeMode)GetValue(ValueChangeModeProperty); }
            set { SetValue(ValueChangeModeProperty, value); }
        }

        /// <summary>
        /// Example with range 0–100 in Smooth mode: SmoothValue 20 to 70 animates Value from 20 to
        /// 70 over 250 ms. SmoothValue 20 to 150 fails the range test, so animations are removed
        /// and Value is set to 150, which ProgressBar coerces to 100.
        /// </summary>
        static private void OnSmoothValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKProgressBar control = (BKProgressBar)d;
            double oldValue = (double)e.OldValue;
            double newValue = (double)e.NewValue;
            if (control != null)
            {
                if (control.ValueChangeMode == BKProgressBarValueChangeMode.Smooth &&
                    oldValue >= control.Minimum && oldValue <= control.Maximum &&
                    newValue >= control.Minimum && newValue <= control.Maximum &&
                    oldValue != newValue)
                {
                    // Starts from the old SmoothValue, not from the value currently shown. The
                    // Compose handoff joins this animation with any already running, and once it
                    // ends it holds the new value while Value's base value stays unchanged.
                    DoubleAnimation animation = new DoubleAnimation(oldValue,
                                                                    newValue,
                                                                    new TimeSpan(0, 0, 0, 0, 250));
                    CubicEase easeInOutFunction = new CubicEase();
                    easeInOutFunction.EasingMode = EasingMode.EaseInOut;
                    animation.EasingFunction = easeInOutFunction;

                    control.BeginAnimation(ProgressBar.ValueProperty, animation,
                                              HandoffBehavior.Compose);
                }
                else
                {
                    control.ApplyAnimationClock(RangeBase.ValueProperty, null);
                    control.BeginAnimation(ProgressBar.ValueProperty, null, HandoffBehavior.Compose);
                    // Assigned after the animations are removed, so the new base value is what
                    // shows.
                    control.Value = newValue;
                }

            }
        }
        public double SmoothValue
        {
            get { return (double)GetValue(SmoothValueProperty); }
            set { SetValue(SmoothValueProperty, value); }
        }
    }

    

}
