/*
 * Toggle button with many appearance properties (icons, toggled content, toggled brushes, icon
 * placement, inversion) and three behaviors implemented in code. Setting Icon, ToggledIcon or
 * ToggledContent updates the matching Has* flag to whether the new value is non-null. Once the
 * button is loaded, IsFavorite and IsVisibleInContext together decide Visibility: the button is
 * visible only when both are true. When usage tracking is enabled and UsageTrackingName is
 * non-empty, OnToggle times the base toggle and reports a BTN_-prefixed name with the new checked
 * state to the event notifier.
 */
using PRIROLOR.Platform.Presentation.WPFStyles.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToggleButton : ToggleButton
    {
        /// <summary>
        /// Defaults to true. It is only stored; no code here reads it.
        /// </summary>
        public static readonly DependencyProperty FadeIconAndContentWhenDisabledProperty = DependencyProperty.Register(
            "FadeIconAndContentWhenDisabled",
            typeof(bool),
            typeof(BKToggleButton),
            new PropertyMetadata(true /* default value */));

        /// <summary>
        /// OnIconPropertyChanged keeps this flag in sync, but it is still publicly settable, so a
        /// direct set lasts only until Icon changes again.
        /// </summary>
        public static readonly DependencyProperty HasIconProperty = DependencyProperty.Register(
            "HasIcon",
            typeof(bool),
            typeof(BKToggleButton),
            new PropertyMetadata(false /* default value */));

        /// <summary>
        /// Mirrors whether ToggledIcon is non-null and is written by OnToggledIconPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty HasToggledIconProperty = DependencyProperty.Register(
            "HasToggledIcon",
            typeof(bool),
            typeof(BKToggleButton),
            new PropertyMetadata(false /* default value */));

        /// <summary>
        /// Mirrors whether ToggledContent is non-null and is written by
        /// OnToggledContentPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty HasToggledContentProperty = DependencyProperty.Register(
            "HasToggledContent",
            typeof(bool),
            typeof(BKToggleButton),
            new PropertyMetadata(false /* default value */));

        /// <summary>
        /// Defaults to true and binds two-way by default, so a binding without an explicit Mode
        /// writes changes made on the control back to its source. Its callback applies the joint
        /// Visibility rule with IsVisibleInContext.
        /// </summary>
        public static readonly DependencyProperty IsFavoriteProperty = DependencyProperty.Register(
            "IsFavorite",
            typeof(bool),
            typeof(BKToggleButton),
            new FrameworkPropertyMetadata(
                true, // default value
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, // binding mode
                new PropertyChangedCallback(OnIsFavoritePropertyChanged))); // callback

        /// <summary>
        /// Defaults to false. It is only stored; no code in this class reads it.
        /// </summary>
        public static readonly DependencyProperty IsInvertedProperty = DependencyProperty.Register(
            "IsInverted",
            typeof(bool),
            typeof(BKToggleButton),
            new PropertyMetadata(false /* default value */));

        /// <summary>
        /// Same shape as IsFavorite: default true, two-way by default, and a callback that applies
        /// the same Visibility rule from the other side.
        /// </summary>
        public static readonly DependencyProperty IsVisibleInContextProperty = DependencyProperty.Register(
            "IsVisibleInContext",
            typeof(bool),
            typeof(BKToggleButton),
            new FrameworkPropertyMetadata(
                true, // default value
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, // binding mode
                new PropertyChangedCallback(IsVisibleInContextPropertyChanged))); // callback
  
        /// <summary>
        /// Default null. The callback keeps HasIcon equal to Icon != null.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon",
            typeof(ImageSource),
            typeof(BKToggleButton),
            new PropertyMetadata(null /* default value */, new PropertyChangedCallback(OnIconPropertyChanged)));

        /// <summary>
        /// Dock.Left by default. It is only stored.
        /// </summary>
        public static readonly DependencyProperty IconPlacementProperty = DependencyProperty.Register(
            "IconPlacement",
            typeof(Dock),
            typeof(BKToggleButton),
            new PropertyMetadata(Dock.Left /* default value */));

        /// <summary>
        /// This class's own property, false by default. Nothing in this class ties it to any
        /// keyboard handling.
        /// </summary>
        public static readonly DependencyProperty IsDefaultProperty = DependencyProperty.Register(
            "IsDefault",
            typeof(bool),
            typeof(BKToggleButton),
            new PropertyMetadata(false /* default value */));

        // Custom Toggled Brush additions
        public static readonly DependencyProperty ToggledBackgroundProperty = DependencyProperty.Register(
            "ToggledBackground",
            typeof(Brush),
            typeof(BKToggleButton),
            new PropertyMetadata(
                null)); // no default value

        /// <summary>
        /// Like ToggledBackground, this defaults to null and has no callback.
        /// </summary>
        public static readonly DependencyProperty ToggledBorderBrushProperty = DependencyProperty.Register(
            "ToggledBorderBrush",
            typeof(Brush),
            typeof(BKToggleButton),
            new PropertyMetadata(
                null)); // no default value

        /// <summary>
        /// Like the other toggled brushes, default null with no callback. No code here applies any
        /// of them.
        /// </summary>
        public static readonly DependencyProperty ToggledForegroundProperty = DependencyProperty.Register(
            "ToggledForeground",
            typeof(Brush),
            typeof(BKToggleButton),
            new PropertyMetadata(
                null)); // no default value

        // Custom Toggled Content additions
        public static readonly DependencyProperty ToggledContentProperty = DependencyProperty.Register(
            "ToggledContent",
            typeof(object),
            typeof(BKToggleButton),
            new PropertyMetadata(
                null, // default value
                new PropertyChangedCallback(OnToggledContentPropertyChanged))); // callback

        /// <summary>
        /// The template, the selector and the string format below all apply to ToggledContent. The
        /// format defaults to "{0}", which shows the value unchanged.
        /// </summary>
        public static readonly DependencyProperty ToggledContentTemplateProperty = DependencyProperty.Register(
            "ToggledContentTemplate",
            typeof(DataTemplate),
            typeof(BKToggleButton),
            new PropertyMetadata(
                null)); // no default value

        public static readonly DependencyProperty ToggledContentTemplateSelectorProperty = DependencyProperty.Register(
            "ToggledContentTemplateSelector",
            typeof(DataTemplateSelector),
            typeof(BKToggleButton),
            new PropertyMetadata(
                null)); // no default value

        public static readonly DependencyProperty ToggledContentStringFormatProperty = DependencyProperty.Register(
            "ToggledContentStringFormat",
            typeof(string),
            typeof(BKToggleButton),
            new PropertyMetadata(
                "{0}")); // default

        /// <summary>
        /// Default null. The callback keeps HasToggledIcon equal to ToggledIcon != null.
        /// </summary>
        public static readonly DependencyProperty ToggledIconProperty = DependencyProperty.Register(
            "ToggledIcon",
            typeof(ImageSource),
            typeof(BKToggleButton),
            new PropertyMetadata(null /* default value */, new PropertyChangedCallback(OnToggledIconPropertyChanged)));

        /// <summary>
        /// Backing field for UsageTrackingName. Starting as empty keeps tracking off until a name
        /// is set.
        /// </summary>
        private string m_usageTrackingName = string.Empty;

        public BKToggleButton()
            :base()
        {

        }

        static BKToggleButton()
        {
            // Default style keyed to BKToggleButton rather than ToggleButton.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKToggleButton),
                new FrameworkPropertyMetadata(typeof(BKToggleButton)));
        }

        /// <summary>
        /// The tracking path runs only when the notifier's DisableBKButtonIntercept is false and
        /// UsageTrackingName is neither null nor empty; otherwise only the base toggle runs. Both
        /// paths call base.OnToggle exactly once, so IsChecked changes the same way either way.
        /// </summary>
        protected override void OnToggle()
        {
            if (!EventNotifierFactory.GetEventNotifierInstance().DisableBKButtonIntercept && UsageTrackingName != null && UsageTrackingName != string.Empty)
            {
                // The start time is taken before the base toggle, so the duration covers the
                // toggle and any Checked or Unchecked handlers it raises.
                DateTimeOffset startTime = DateTimeOffset.UtcNow;
                Exception exceptionThrown = null;
                base.OnToggle();

                TimeSpan duration = DateTimeOffset.UtcNow - startTime;

                // The suffix comes from IsChecked after the toggle: true gives _ON, false gives
                // _OFF, and null (the indeterminate state of a three-state button) gives no
                // suffix.
                string onStateValue = string.Empty;
                if (IsChecked == true)
                {
                    onStateValue = "_ON";
                }
                else if (IsChecked == false)
                {
                    onStateValue = "_OFF";
                }

                // The prefix is added only when missing. Example: the name Save toggled to checked
                // gives BTN_Save_ON. The name BTN_Save toggled to unchecked gives BTN_Save_OFF. A
                // three-state button named Save that reaches null reports BTN_Save.
                var trackValue = UsageTrackingName + onStateValue;
                if (!trackValue.StartsWith("BTN_"))
                {
                    trackValue = "BTN_" + trackValue;
                }

                //track the request
                EventNotifierFactory.GetEventNotifierInstance().TrackRequest(trackValue, startTime, duration, exceptionThrown);
            }
            else
            {
                base.OnToggle();
            }
        }

        /// <summary>
        /// Plain CLR property, not a dependency property, so it can be set in XAML or code but
        /// cannot be the target of a binding.
        /// </summary>
        public string UsageTrackingName
        {
            get
            {
                return m_usageTrackingName;
            }
            set
            {
                m_usageTrackingName = value;
            }
        }

        public bool FadeIconAndContentWhenDisabled
        {
            get { return (bool)GetValue(FadeIconAndContentWhenDisabledProperty); }
            set { SetValue(FadeIconAndContentWhenDisabledProperty, value); }
        }

        public bool HasIcon
        {
            get { return (bool)GetValue(HasIconProperty); }
            set { SetValue(HasIconProperty, value); }
        }

        public bool HasToggledIcon
        {
            get { return (bool)GetValue(HasToggledIconProperty); }
            set { SetValue(HasToggledIconProperty, value); }
        }

        public bool HasToggledContent
        {
            get { return (bool)GetValue(HasToggledContentProperty); }
            set { SetValue(HasToggledContentProperty, value); }
        }

        /// <summary>
        /// Runs on every IsFavorite change but acts only once the button IsLoaded; changes made
        /// before loading leave Visibility untouched. Example: IsFavorite becomes false while
        /// IsVisibleInContext is true, so Visibility goes to Collapsed; setting IsFavorite back to
        /// true restores Visible.
        /// </summary>
        private static void OnIsFavoritePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKToggleButton item = (BKToggleButton)d;
            bool isFavorite = (bool)e.NewValue;
            if (item != null && item.IsLoaded)
            {
                if (isFavorite && item.IsVisibleInContext)
                {
                    item.Visibility = Visibility.Visible;
                }
                else
                {
                    item.Visibility = Visibility.Collapsed;
                }
            }
        }

        public bool IsFavorite
        {
            get { return (bool)GetValue(IsFavoriteProperty); }
            set 
            { 
                SetValue(IsFavoriteProperty, value);
            }
        }

        public bool IsInverted
        {
            get { return (bool)GetValue(IsInvertedProperty); }
            set { SetValue(IsInvertedProperty, value); }
        }

        /// <summary>
        /// Mirror of OnIsFavoritePropertyChanged with the roles swapped. Both callbacks give the
        /// same result for the same pair of values, so Visibility depends only on the pair and not
        /// on which property changed last.
        /// </summary>
        private static void IsVisibleInContextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKToggleButton item = (BKToggleButton)d;
            bool isVisibleInContext = (bool)e.NewValue;
            if(item != null && item.IsLoaded)
            {
                if (isVisibleInContext && item.IsFavorite)
                {
                    item.Visibility = Visibility.Visible;
                }
                else
                {
                    item.Visibility = Visibility.Collapsed;
                }
            }
        }

        public bool IsVisibleInContext
        {
            get { return (bool)GetValue(IsVisibleInContextProperty); }
            set 
            {
                SetValue(IsVisibleInContextProperty, value);
            }
        }
        
        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// HasIcon is recomputed from the new value on every change, including a change back to
        /// null.
        /// </summary>
        private static void OnIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKToggleButton item = (BKToggleButton)d;
            if (item != null)
            {
                item.HasIcon = e.NewValue != null;
            }
        }

        public Dock IconPlacement
        {
            get { return (Dock)GetValue(IconPlacementProperty); }
            set { SetValue(IconPlacementProperty, value); }
        }

        public bool IsDefault
        {
            get { return (bool)GetValue(IsDefaultProperty); }
            set { SetValue(IsDefaultProperty, value); }
        }

        public Brush ToggledBackground
        {
            get { return (Brush)GetValue(ToggledBackgroundProperty); }
            set { SetValue(ToggledBackgroundProperty, value); }
        }

        public Brush ToggledBorderBrush
        {
            get { return (Brush)GetValue(ToggledBorderBrushProperty); }
            set { SetValue(ToggledBorderBrushProperty, value); }
        }

        public Brush ToggledForeground
        {
            get { return (Brush)GetValue(ToggledForegroundProperty); }
            set { SetValue(ToggledForegroundProperty, value); }
        }

        /// <summary>
        /// Any non-null content, even an empty string, sets HasToggledContent to true.
        /// </summary>
        private static void OnToggledContentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKToggleButton item = (BKToggleButton)d;
            if(item != null)
            {
                item.HasToggledContent = e.NewValue != null;
            }
        }

        public object ToggledContent
        {
            get { return GetValue(ToggledContentProperty); }
            set { SetValue(ToggledContentProperty, value); }
        }
        
        public DataTemplate ToggledContentTemplate
        {
            get { return (DataTemplate)GetValue(ToggledContentTemplateProperty); }
            set { SetValue(ToggledContentTemplateProperty, value); }
        }

        public DataTemplateSelector ToggledContentTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(ToggledContentTemplateSelectorProperty); }
            set { SetValue(ToggledContentTemplateSelectorProperty, value); }
        }

        public string ToggledContentStringFormat
        {
            get { return (string)GetValue(ToggledContentStringFormatProperty); }
            set { SetValue(ToggledContentStringFormatProperty, value); }
        }

        /// <summary>
        /// Same pattern as the Icon callback, applied to ToggledIcon and HasToggledIcon.
        /// </summary>
        private static void OnToggledIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKToggleButton item = (BKToggleButton)d;
            if (item != null)
            {
                item.HasToggledIcon = e.NewValue != null;
            }
        }

        public ImageSource ToggledIcon
        {
            get { return (ImageSource)GetValue(ToggledIconProperty); }
            set { SetValue(ToggledIconProperty, value); }
        }
    }
}
