/*
 * Extends a radio button with brushes for the toggled state, an icon with a placement, an inverted
 * flag and two flags that together drive Visibility. Setting Icon updates HasIcon through Icon's
 * change callback, so a template can trigger on HasIcon instead of testing for null. IsFavorite
 * and IsVisibleInContext both default to true and bind two-way. When either one changes on a
 * loaded button, its callback makes the button Visible only if both are true, and Collapsed
 * otherwise. A nested automation peer keeps the button in the control view of the UI Automation
 * tree.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBarRadioButton : RadioButton
    {
        /// <summary>
        /// Defaults to null. This class never reads the three Toggled brushes, so any effect they
        /// have comes from the style found through the default style key.
        /// </summary>
        public static readonly DependencyProperty ToggledForegroundProperty =
            DependencyProperty.Register("ToggledForeground",
                                        typeof(Brush),
                                        typeof(BKToolBarRadioButton),
                                        new PropertyMetadata(null));

        public static readonly DependencyProperty ToggledBackgroundProperty =
            DependencyProperty.Register("ToggledBackground",
                                        typeof(Brush),
                                        typeof(BKToolBarRadioButton),
                                        new PropertyMetadata(null));

        public static readonly DependencyProperty ToggledBorderBrushProperty =
            DependencyProperty.Register("ToggledBorderBrush",
                                        typeof(Brush),
                                        typeof(BKToolBarRadioButton),
                                        new PropertyMetadata(null));
        /// <summary>
        /// Icon's change callback keeps HasIcon in step: any non-null image sets HasIcon to true,
        /// and null sets it to false.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon",
                                        typeof(ImageSource),
                                        typeof(BKToolBarRadioButton),
                                        new PropertyMetadata(null, new PropertyChangedCallback(OnIconPropertyChanged)));

        /// <summary>
        /// Derived from Icon by OnIconPropertyChanged. A direct write to HasIcon lasts only until
        /// Icon next changes, which overwrites it.
        /// </summary>
        public static readonly DependencyProperty HasIconProperty =
            DependencyProperty.Register("HasIcon",
                                        typeof(bool),
                                        typeof(BKToolBarRadioButton),
                                        new PropertyMetadata(false));

        /// <summary>
        /// Defaults to Dock.Left.
        /// </summary>
        public static readonly DependencyProperty IconPlacementProperty =
            DependencyProperty.Register("IconPlacement",
                                        typeof(Dock),
                                        typeof(BKToolBarRadioButton),
                                        new PropertyMetadata(Dock.Left));

        public static readonly DependencyProperty IsInvertedProperty =
            DependencyProperty.Register("IsInverted",
                                        typeof(bool),
                                        typeof(BKToolBarRadioButton),
                                        new PropertyMetadata(false));


        /// <summary>
        /// Defaults to true and binds two-way by default, so a binding with no Mode also writes
        /// changes back to its source. Its callback combines this value with IsVisibleInContext to
        /// set Visibility.
        /// </summary>
        public static readonly DependencyProperty IsFavoriteProperty = DependencyProperty.Register("IsFavorite",
                                                                           typeof(bool),
                                                                           typeof(BKToolBarRadioButton),
                                                                           new FrameworkPropertyMetadata(true,
                                                                               FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                               new PropertyChangedCallback(OnIsFavoritePropertyChanged)));

        /// <summary>
        /// Has the same default and binding mode as IsFavorite. The two flags work symmetrically,
        /// and Visible needs both of them to be true.
        /// </summary>
        public static readonly DependencyProperty IsVisibleInContextProperty = DependencyProperty.Register("IsVisibleInContext",
                                                                                   typeof(bool),
                                                                                   typeof(BKToolBarRadioButton),
                                                                                   new FrameworkPropertyMetadata(true,
                                                                                       FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                                       new PropertyChangedCallback(IsVisibleInContextPropertyChanged)));


        public BKToolBarRadioButton() : base()
        {
        }
        static BKToolBarRadioButton()
        {
            // Makes WPF look up the default style keyed by this type instead of the RadioButton
            // style, so a template written for this type can use the Toggled brushes, the icon and
            // the flags.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKToolBarRadioButton), new FrameworkPropertyMetadata(typeof(BKToolBarRadioButton)));
        }

        public Brush ToggledForeground
        {
            get { return (Brush)GetValue(ToggledForegroundProperty); }
            set { SetValue(ToggledForegroundProperty, value); }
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

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Runs only when Icon's value actually changes. Example: setting an image gives HasIcon
        /// true, and setting null afterwards gives false. If the object is not a
        /// BKToolBarRadioButton, nothing happens.
        /// </summary>
        private static void OnIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKToolBarRadioButton icon = d as BKToolBarRadioButton;
            if (icon != null)
            {
                icon.HasIcon = (e.NewValue != null);
            }
        }

        public bool HasIcon
        {
            get
            {
                return (bool)GetValue(HasIconProperty);
            }
            set
            {
                SetValue(HasIconProperty, value);
            }
        }

        public Dock IconPlacement
        {
            get { return (Dock)GetValue(IconPlacementProperty); }
            set { SetValue(IconPlacementProperty, value); }
        }

        public bool IsInverted
        {
            get
            {
                return (bool)GetValue(IsInvertedProperty);
            }
            set
            {
                SetValue(IsInvertedProperty, value);
            }
        }

        /// <summary>
        /// Sets Visibility from the new IsFavorite value and the current IsVisibleInContext.
        /// Example: IsFavorite becoming true while IsVisibleInContext is false gives Collapsed, and
        /// both true gives Visible.
        /// </summary>
        private static void OnIsFavoritePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKToolBarRadioButton icon = d as BKToolBarRadioButton;
            bool oldValue = (bool)e.NewValue;

            // Before the button is loaded, Visibility is left as it is. Flags set from XAML or by
            // a binding before loading therefore change nothing on their own; only changes made
            // after loading reach Visibility.
            if (icon != null && icon.IsLoaded)
            {
                if (oldValue && icon.IsVisibleInContext)
                {
                    icon.Visibility = Visibility.Visible;
                }
                else
                {
                    icon.Visibility = Visibility.Collapsed;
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

        /// <summary>
        /// Mirrors OnIsFavoritePropertyChanged with the roles swapped: the new context value is
        /// combined with the current IsFavorite. Example: context false with IsFavorite true gives
        /// Collapsed.
        /// </summary>
        private static void IsVisibleInContextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKToolBarRadioButton icon = d as BKToolBarRadioButton;
            var newValue = (bool)e.NewValue;

            if (icon != null && icon.IsLoaded)
            {
                if (newValue && icon.IsFavorite)
                {
                    icon.Visibility = Visibility.Visible;
                }
                else
                {
                    icon.Visibility = Visibility.Collapsed;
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

        /// <summary>
        /// Returns the nested peer, so UI Automation sees this button through it instead of through
        /// the default radio button peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new BKToolBarRadioButtonAutomationPeer(this);
        }

        private class BKToolBarRadioButtonAutomationPeer : RadioButtonAutomationPeer
        {
            public BKToolBarRadioButtonAutomationPeer(BKToolBarRadioButton radiobutton)
                : base(radiobutton)
            {
            }
            /// <summary>
            /// Returning true puts the button in the control view of the UI Automation tree, where
            /// accessibility clients and UI test tools that walk that view can find it.
            /// </summary>
            protected override bool IsControlElementCore()
            {
                return true;
            }
        }
    }
}
