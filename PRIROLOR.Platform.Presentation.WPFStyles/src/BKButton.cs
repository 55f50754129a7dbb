using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using PRIROLOR.Platform.Presentation.WPFStyles.Utilities;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     This class represents a clickable button.
    /// </summary>
    public class BKButton : System.Windows.Controls.Button
    {
        #region Fields

        // The 'Icon' dependency property.
        public static readonly DependencyProperty IconProperty;

        // The 'HasIcon' dependency property.
        public static readonly DependencyProperty HasIconProperty;
        
        // The 'IconPlacement' dependency property.
        public static readonly DependencyProperty IconPlacementProperty;

        // The 'IsAdministrationTask' dependency property.
        public static readonly DependencyProperty IsAdministrationTaskProperty;

        // The 'IsCritical' dependency property.
        public static readonly DependencyProperty IsCriticalProperty;

        // The 'Appearance' dependency property.
        public static readonly DependencyProperty AppearanceProperty;

        // The 'IsInverted' dependency property.
        public static readonly DependencyProperty IsInvertedProperty;

        // The 'IsFavorite' dependency property.
        public static readonly DependencyProperty IsFavoriteProperty;

        // The 'IsVisibleInContext' dependency property.
        public static readonly DependencyProperty IsVisibleInContextProperty;

        #endregion


        #region Constructors

        /// <summary>
        ///     Initializes the <see cref="BKButton"/> class.
        /// </summary>
        static BKButton()
        {
            // Create the 'Icon' dependency property.
            IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BKButton), new PropertyMetadata(null, OnIconPropertyChanged));

            // HasIcon is not meant to be set on its own. OnIconPropertyChanged overwrites it on
            // every Icon change, and its false default matches the null default of Icon.
            HasIconProperty = DependencyProperty.Register("HasIcon", typeof(bool), typeof(BKButton), new PropertyMetadata(false));

            // Create the 'IconPlacement' dependency property.
            IconPlacementProperty = DependencyProperty.Register("IconPlacement", typeof(Dock), typeof(BKButton), new PropertyMetadata(Dock.Left));

            // Create the 'IsAdministrationTask' dependency property.
            IsAdministrationTaskProperty = DependencyProperty.Register("IsAdministrationTask", typeof(bool), typeof(BKButton), new PropertyMetadata(false));

            // Create the 'IsCritical' dependency property.
            IsCriticalProperty = DependencyProperty.Register("IsCritical", typeof(bool), typeof(BKButton), new PropertyMetadata(false));

            // Create the 'Appearance' dependency property.
            AppearanceProperty = DependencyProperty.Register("Appearance", typeof(BKControlAppearance), typeof(BKButton), new PropertyMetadata(BKControlAppearance.Default));

            // Create the 'IsInverted' dependency property.
            IsInvertedProperty = DependencyProperty.Register("IsInverted", typeof(bool), typeof(BKButton), new PropertyMetadata(false));

            // Create the 'IsFavorite' dependency property.
            IsFavoriteProperty = DependencyProperty.Register(nameof(IsFavorite), 
                typeof(bool), 
                typeof(BKButton), 
                new FrameworkPropertyMetadata(
                    defaultValue: true, 
                    flags: FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, 
                    propertyChangedCallback: OnIsFavoritePropertyChanged));

            // Create the 'IsVisibleInContext' dependency property.
            IsVisibleInContextProperty = DependencyProperty.Register("IsVisibleInContext",
                typeof(bool),
                typeof(BKButton),
                new FrameworkPropertyMetadata(
                    defaultValue: true,
                    flags: FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    propertyChangedCallback: IsVisibleInContextPropertyChanged));

            // Make sure that this control uses this style, even though it derives from another.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKButton), new FrameworkPropertyMetadata(typeof(BKButton)));
        }

        #endregion


        #region Click implementation

        /// <summary>
        ///     Called when the <see cref="Button"/> is clicked.
        /// </summary>
        protected override void OnClick()
        {
            // Usage is tracked only when the notifier does not disable interception and
            // UsageTrackingName is neither null nor empty. In every other case the click behaves
            // as a plain Button click.
            if (!EventNotifierFactory.GetEventNotifierInstance().DisableBKButtonIntercept && UsageTrackingName != null && UsageTrackingName != string.Empty)
            {
                // The start time is taken in UTC before base.OnClick. That call raises the Click
                // event and runs the command synchronously, so the measured time includes all
                // handler work.
                DateTimeOffset startTime = DateTimeOffset.UtcNow;
                Exception callException = null;

                // If a Click handler or the command throws, the exception leaves this method here
                // and no request is tracked.
                base.OnClick();

                // For example, handlers that take 250 ms give an executionTime of about
                // 00:00:00.250.
                TimeSpan executionTime = DateTimeOffset.UtcNow - startTime;

                // The name is copied to a local so the stored property keeps its unprefixed value.
                string usageTrackingName = UsageTrackingName;
                // The prefix is added only once. "Save" becomes "BTN_Save", and "BTN_Save" stays
                // as it is. The check is case-sensitive, so "btn_Save" becomes "BTN_btn_Save".
                if (!usageTrackingName.StartsWith("BTN_"))
                    usageTrackingName = "BTN_" + usageTrackingName;

                // The notifier instance is fetched again here rather than reused from the check
                // above.
                EventNotifierFactory.GetEventNotifierInstance().TrackRequest(
                        usageTrackingName,
                        startTime,
                        executionTime,
                        callException
                        );
            }
            else
            {
                base.OnClick();
            }
        }

        /// <summary>
        /// The empty default means buttons are not tracked until a name is assigned. Setting null
        /// or an empty string turns tracking off again.
        /// </summary>
        private string m_usageTrackingName = string.Empty;
        public string UsageTrackingName
        {
            get {
                return m_usageTrackingName;
            }
            set {
                m_usageTrackingName = value;
            }
        }

        #endregion


        #region Automation Peer

        /// <summary>
        ///     Creates automation peer and enables automation.
        /// </summary>
        /// <returns>Element inheriting from AutomationPeer</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The custom peer makes UI automation clients list every BKButton as a control
            // element.
            return new BKButtonAutomationPeer(this);
        }

        /// <summary>
        ///     Defines how a <see cref="BKButton"/> should be represented in
        ///     automation lists.
        /// </summary>
        private class BKButtonAutomationPeer : ButtonAutomationPeer
        {
            /// <summary>
            ///     Creates a new instance of the <see cref="BKButtonAutomationPeer"/>.
            /// </summary>
            /// <param name="button"></param>
            public BKButtonAutomationPeer(BKButton button)
                : base(button)
            {

            }

            /// <summary>
            ///     Determines if the <see cref="BKButton"/> to which this
            ///     automation peer belongs
            ///     (through <see cref="UIElementAutomationPeer.Owner"/>) should
            ///     be represented in automation lists.
            /// </summary>
            /// <returns>
            ///     True, because a button is an element that can be represented
            ///     in automation lists.
            /// </returns>
            protected override bool IsControlElementCore()
            {
                // This returns true whatever the state of the button, so the button is always
                // reported as a control element.
                return true;
            }
        }

        #endregion


        #region Icon

        /// <summary>
        ///     Gets or sets the icon that is diplayed on the button.
        /// </summary>
        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Handles changes to the <see cref="BKButton.Icon" /> property.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback ignores any owner that is not a BKButton.
            var button = d as BKButton;
            if (button != null)
            {
                // A non-null Icon gives HasIcon true, and setting Icon back to null gives false.
                // Templates can trigger on HasIcon instead of testing Icon for null.
                button.HasIcon = e.NewValue != null;
            }
        }

        /// <summary>
        /// Gets the HasIcon property.  This boolean value is returned
        /// if the <see cref="Icon"/> property is set (not <c>null</c>).
        /// </summary>
        public bool HasIcon
        {
            get { return (bool)GetValue(HasIconProperty); }
            set { SetValue(HasIconProperty, value); }
        }

        /// <summary>
        /// Gets or sets the side to dock the <see cref="Icon"/> when both <see cref="Icon"/> and 
        /// <see cref="ButtonBase.Content"/> are set. <see cref="Dock.Left"/> by default.
        /// </summary>
        /// <seealso cref="Dock"/>
        public Dock IconPlacement
        {
            get { return (Dock)GetValue(IconPlacementProperty); }
            set { SetValue(IconPlacementProperty, value); }
        }

        #endregion

        #region IsAdministrationTask

        /// <summary>
        /// Gets or sets whether the button is for an Administration Control command.
        /// When enabled, the Administration Mode Shield icon will overlay on top of the icon.
        /// </summary>
        public bool IsAdministrationTask
        {
            get { return (bool)GetValue(IsAdministrationTaskProperty); }
            set { SetValue(IsAdministrationTaskProperty, value); }
        }
        #endregion


        #region IsCritical

        /// <summary>
        ///     Gets or sets the warning status of this button that is shown
        ///     when the parent window is set to warning mode. Setting this
        ///     property to true has no effect when the window is not in
        ///     warning mode.
        /// </summary>
        public bool IsCritical
        {
            get { return (bool) GetValue(IsCriticalProperty); }
            set { SetValue(IsCriticalProperty, value); }
        }

        #endregion


        #region Appearance

        /// <summary>
        ///     Gets or sets the appearance of this button
        /// </summary>
        public BKControlAppearance Appearance
        {
            get { return (BKControlAppearance)GetValue(AppearanceProperty); }
            set { SetValue(AppearanceProperty, value); }
        }

        #endregion


        #region IsInverted

        /// <summary>
        ///     Gets or sets a value indicating whether this button should use
        ///     inverted colors instead of normal colors.
        /// </summary>
        public bool IsInverted
        {
            get { return (bool)GetValue(IsInvertedProperty); }
            set { SetValue(IsInvertedProperty, value); }
        }

        #endregion


        #region IsFavorite

        /// <summary>
        /// Gets or sets a value indicating wether this button is a member of the user's list of 'favorite' commands.
        /// </summary>
        static void OnIsFavoritePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // This runs for any change of IsFavorite.
            var obj = d as BKButton;
            var newValue = (bool)e.NewValue;

            // Visibility is changed only after the button is loaded. Changes made before loading
            // leave Visibility untouched.
            if (obj != null && obj.IsLoaded)
            {
                // The button is shown only when IsFavorite and IsVisibleInContext are both true.
                // Collapsed is used rather than Hidden, so the button also gives up its layout
                // space.
                if (newValue && obj.IsVisibleInContext)
                {
                    obj.Visibility = Visibility.Visible;
                }
                else
                {
                    obj.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Defaults to true and binds two-way by default, so a bound source receives changes made
        /// through the control.
        /// </summary>
        public bool IsFavorite
        {
            get { return (bool)GetValue(IsFavoriteProperty); }
            set { SetValue(IsFavoriteProperty, value); }
        }
        #endregion

        #region IsVisibleInContext

        /// <summary>
        /// Gets or sets wether this button should be visible in the current Alarm Specific Task Area.
        /// </summary>
        /// <remarks>
        /// User control visibility applies only to buttons in Alarm Specific Task Areas.
        /// </remarks>
        static void IsVisibleInContextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // This mirrors OnIsFavoritePropertyChanged with the two flags swapped. Both callbacks
            // must apply the same rule.
            var obj = d as BKButton;
            var newValue = (bool)e.NewValue;

            // As with IsFavorite, nothing happens before the button is loaded.
            if (obj != null && obj.IsLoaded)
            {
                // The rule is visible only when both flags are true; any other combination
                // collapses the button.
                if (newValue && obj.IsFavorite)
                {
                    obj.Visibility = Visibility.Visible;
                }
                else
                {
                    obj.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Defaults to true and binds two-way by default, like IsFavorite.
        /// </summary>
        public bool IsVisibleInContext
        {
            get { return (bool)GetValue(IsVisibleInContextProperty); }
            set { SetValue(IsVisibleInContextProperty, value); }
        }

        #endregion

    }
}
