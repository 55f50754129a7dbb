/*
 * A Button that can report each click to a shared event notifier with timing, and that carries
 * icon, size, tint and gesture-text settings for its style. OnClick is the only behaviour: when
 * tracking applies, it times the base click handling and passes a "BTN_"-prefixed name to
 * TrackRequest. The Icon property keeps HasIcon in step through a change callback. The remaining
 * dependency properties are stored values that the class itself never reads.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using System.Windows.Media;
using PRIROLOR.Platform.Presentation.WPFStyles.Utilities;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKLargeToolBarButton : Button
    {
        #region Fields

        /// <summary>
        /// Starts as an empty string, so a button tracks nothing until a name is assigned.
        /// </summary>
        private string m_usageTrackingName = string.Empty;

        #endregion // Fields

        #region Constructors

        static BKLargeToolBarButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKLargeToolBarButton), new FrameworkPropertyMetadata(typeof(BKLargeToolBarButton)));
        }

        /// <summary>
        /// Tracking runs only when the notifier's DisableBKButtonIntercept flag is off and
        /// UsageTrackingName is neither null nor empty. In every other case the click goes straight
        /// to the base handler. Both paths call base.OnClick exactly once, so Click and Command
        /// behave the same whether or not tracking runs.
        /// </summary>
        protected override void OnClick()
        {
            if (!EventNotifierFactory.GetEventNotifierInstance().DisableBKButtonIntercept
                && UsageTrackingName != null && UsageTrackingName != string.Empty)
            {
                // The start time is taken in UTC right before the base click, so the measured span
                // covers only the click handlers and the command.
                DateTimeOffset beginTimestamp = DateTimeOffset.UtcNow;
                Exception requestError = null;

                base.OnClick();

                // Subtracting two DateTimeOffset values gives a TimeSpan; a handler that takes 150
                // ms reports about 00:00:00.150.
                TimeSpan executionTime = DateTimeOffset.UtcNow - beginTimestamp;
                string usageMessage = UsageTrackingName;
                // Adds the prefix only once. "Save" becomes "BTN_Save", and "BTN_Save" stays as it
                // is. The check is case-sensitive, so "btn_Save" becomes "BTN_btn_Save".
                if (!usageMessage.StartsWith("BTN_")) { usageMessage = "BTN_" + usageMessage; };
                // The notifier is fetched from the factory again here rather than reused from the
                // check above, so the report goes to whatever instance the factory returns at this
                // point.
                EventNotifierFactory.GetEventNotifierInstance().TrackRequest(usageMessage, beginTimestamp, executionTime, requestError);
            }
            else
            {
                base.OnClick();
            }
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// This is a plain CLR property, not a dependency property. It can be set in XAML or code
        /// but cannot be the target of a binding.
        /// </summary>
        public string UsageTrackingName
        {
            get { return m_usageTrackingName; }
            set { m_usageTrackingName = value; }
        }

        ///
        /// Size Dependency Property
        ///
        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(BKToolBarButtonSize), typeof(BKLargeToolBarButton),
                new PropertyMetadata(BKToolBarButtonSize.Large));

        /// <summary>
        /// Defaults to Large. The class never reads it.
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
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BKLargeToolBarButton),
                new PropertyMetadata(null,
                    new PropertyChangedCallback(OnIconPropertyChanged)));

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Runs on every change to Icon, including when it is cleared, so HasIcon always follows
        /// the latest Icon value.
        /// </summary>
        private static void OnIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            BKLargeToolBarButton btn = (BKLargeToolBarButton)d;
            if (btn != null)
            {
                // A null icon sets HasIcon to false and any image sets it to true. A value written
                // straight to HasIcon lasts only until Icon changes again.
                btn.HasIcon = e.NewValue != null;
            }
        }

        ///
        /// HasIcon Dependency Property
        ///
        public static readonly DependencyProperty HasIconProperty =
            DependencyProperty.Register("HasIcon", typeof(bool), typeof(BKLargeToolBarButton),
                new PropertyMetadata(false));

        /// <summary>
        /// Its default of false matches Icon's default of null, so a button with no icon starts in
        /// a consistent state.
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
            DependencyProperty.Register("TintIcon", typeof(bool), typeof(BKLargeToolBarButton),
                new PropertyMetadata(false));

        public bool TintIcon
        {
            get { return (bool)GetValue(TintIconProperty); }
            set { SetValue(TintIconProperty, value); }
        }

        ///
        /// IconTintColor Dependency Property
        ///
        public static readonly DependencyProperty IconTintColorProperty =
            DependencyProperty.Register("IconTintColor", typeof(Color), typeof(BKLargeToolBarButton),
                new PropertyMetadata(BKColors.LogoBlue));

        /// <summary>
        /// The default is BKColors.LogoBlue. It is a Color, not a Brush, so a consumer has to build
        /// its own brush from it.
        /// </summary>
        public Color IconTintColor
        {
            get { return (Color)GetValue(IconTintColorProperty); }
            set { SetValue(IconTintColorProperty, value); }
        }

        ///
        /// IsCritical Dependency Property
        ///
        public static readonly DependencyProperty IsCriticalProperty =
            DependencyProperty.Register("IsCritical", typeof(bool), typeof(BKLargeToolBarButton),
                new PropertyMetadata(false));

        /// <summary>
        /// Defaults to false. The class stores it but never reads it.
        /// </summary>
        public bool IsCritical
        {
            get { return (bool)GetValue(IsCriticalProperty); }
            set { SetValue(IsCriticalProperty, value); }
        }

        ///
        /// InputGestureText Dependency Property
        ///
        public static readonly DependencyProperty InputGestureTextProperty =
            DependencyProperty.Register("InputGestureText", typeof(string), typeof(BKLargeToolBarButton),
                new PropertyMetadata(""));

        /// <summary>
        /// Defaults to an empty string, not null, so text bindings to it never see null unless it
        /// is set to null.
        /// </summary>
        public string InputGestureText
        {
            get { return (string)GetValue(InputGestureTextProperty); }
            set { SetValue(InputGestureTextProperty, value); }
        }

        #endregion // Properties
    }
}
