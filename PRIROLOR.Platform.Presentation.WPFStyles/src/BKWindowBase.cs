using System;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Base window class
    /// </summary>
    public class BKWindowBase: Window
    {


        #region Dependency properties ..........

        /// <summary>
        /// Automatically get background color from BKApp.HeaderBackground.
        /// </summary>
        public static readonly DependencyProperty AdaptHeaderBackgroundProperty = DependencyProperty.Register("AdaptHeaderBackground", typeof(bool), typeof(BKWindowBase), new PropertyMetadata(true, OnAdaptHeaderBackgroundPropertyChanged));
        /// <summary>
        /// Text message displayed when window is blocked
        /// </summary>
        public static readonly DependencyProperty BlockMessageProperty = DependencyProperty.Register("BlockMessage", typeof(string), typeof(BKWindowBase), new PropertyMetadata(""));
        /// <summary>
        /// Image displayed when window is blocked
        /// </summary>
        public static readonly DependencyProperty BlockIllustrationProperty = DependencyProperty.Register("BlockIllustration", typeof(ImageSource), typeof(BKWindowBase), new PropertyMetadata(null));
        /// <summary>
        /// True if this window has more space in header for buttons
        /// </summary>
        public static readonly DependencyProperty HasExtendedHeaderProperty = DependencyProperty.Register("HasExtendedHeader", typeof(bool), typeof(BKWindowBase), new PropertyMetadata(false));
        /// <summary>
        /// Whether any window modal does not belong to the owner of this window
        /// </summary>
        public static readonly DependencyProperty HasModalOwnedWindowProperty = DependencyProperty.Register("HasModalOwnedWindow", typeof(bool), typeof(BKWindowBase), new PropertyMetadata(false));
        /// <summary>
        /// Color of the header of the dialog
        /// </summary>
        public static readonly DependencyProperty HeaderBackgroundProperty = DependencyProperty.Register("HeaderBackground", typeof(Brush), typeof(BKWindowBase), new PropertyMetadata(BKThemeColorBrushes.DarkTeal));
        /// <summary>
        /// Intended owner (Owner property returns null if win is not Visible, and this property helps get around this.)
        /// </summary>
        internal static readonly DependencyProperty IntendedOwnerProperty = DependencyProperty.Register("IntendedOwner", typeof(System.Windows.Window), typeof(BKWindowBase), new PropertyMetadata(null));
        /// <summary>
        /// True if the buttons background property is white and the titlebar is a dark color.
        /// </summary>
        public static readonly DependencyProperty InvertHeaderElementsProperty = DependencyProperty.Register("InvertHeaderElements", typeof(bool), typeof(BKWindowBase), new PropertyMetadata(false));
        /// <summary>
        /// Block animation
        /// </summary>
        public static readonly DependencyProperty IsBlockedProperty = DependencyProperty.Register("IsBlocked", typeof(bool), typeof(BKWindowBase), new PropertyMetadata(false));

        #endregion



        #region Constructors & Destructors ..........

        /// <summary>
        /// Every activation change of this window runs the application-wide modality check over all
        /// open windows.
        /// </summary>
        public BKWindowBase()
        {
            Deactivated += BKApp.CheckModality;
            Activated += BKApp.CheckModality;
            this.Loaded += BKWindowBase_Loaded;
        }

        private void BKWindowBase_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs the check once on load, so modality flags are set before the window is first
            // activated or deactivated.
            BKApp.CheckModality(this, new EventArgs());
        }

        /// <summary>
        /// If base.OnClosed throws, the two handlers stay attached. The exception is rethrown with
        /// its original stack trace preserved.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            try
            {
                base.OnClosed(e);
                Deactivated -= BKApp.CheckModality;
                Activated -= BKApp.CheckModality;
            }
            catch(Exception ex)
            {
                ExceptionDispatchInfo.Capture(ex).Throw();
            }
        }

        /// <summary>
        /// Applies to one window the same rule that BKApp.HeaderBackground applies to all open
        /// windows. When adapting, it uses the app header brush and inversion flag. Otherwise it
        /// uses the dialog background with no inversion. Keep the two places in step. This runs
        /// only when the value changes. A new window left at the default of true keeps the DarkTeal
        /// metadata brush until BKApp.HeaderBackground is set.
        /// </summary>
        private static void OnAdaptHeaderBackgroundPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            bool value = (bool)e.NewValue;
            BKWindowBase win = (BKWindowBase)dependencyObject;
            if (win != null)
            {
                if (value)
                {
                    win.HeaderBackground = BKApp.HeaderBackground;
                    win.InvertHeaderElements = BKApp.ShowWindowHeaderElementsInverted;
                }
                else
                {
                    win.HeaderBackground = BKBrushes.DialogBackground;
                    win.InvertHeaderElements = false;
                }
            }
        }

        #endregion



        #region Properties ..........

        /// <summary>
        /// Automatically get background color from BKApp.HeaderBackground.
        /// </summary>
        public bool AdaptHeaderBackground
        {
            // Changing this overwrites HeaderBackground and InvertHeaderElements. A header brush
            // set before it is lost, while one set after it stays until BKApp.HeaderBackground is
            // set again.
            get { return (bool)GetValue(AdaptHeaderBackgroundProperty); }
            set { SetValue(AdaptHeaderBackgroundProperty, value); }
        }

        /// <summary>
        /// Text message displayed when window is blocked
        /// </summary>
        public string BlockMessage
        {
            get { return (string)GetValue(BlockMessageProperty); }
            set { SetValue(BlockMessageProperty, value); }
        }

        /// <summary>
        /// Image displayed when window is blocked
        /// </summary>
        public ImageSource BlockIllustration
        {
            get { return (ImageSource)GetValue(BlockIllustrationProperty); }
            set { SetValue(BlockIllustrationProperty, value); }
        }

        /// <summary>
        /// True if this window has more space in header for buttons
        /// </summary>
        public bool HasExtendedHeader
        {
            get { return (bool)GetValue(HasExtendedHeaderProperty); }
            set { SetValue(HasExtendedHeaderProperty, value); }
        }

        /// <summary>
        /// Whether any window modal does not belong to the owner of this window
        /// </summary>
        public bool HasModalOwnedWindow
        {
            get { return (bool)GetValue(HasModalOwnedWindowProperty); }
            set { SetValue(HasModalOwnedWindowProperty, value); }
        }

        /// <summary>
        /// Color of the header of the dialog
        /// </summary>
        public Brush HeaderBackground
        {
            // Can be replaced at any time by the BKApp.HeaderBackground setter or by a change to
            // AdaptHeaderBackground.
            get { return (Brush)GetValue(HeaderBackgroundProperty); }
            set { SetValue(HeaderBackgroundProperty, value); }
        }

        /// <summary>
        /// Intended owner (Owner property returns null if win is not Visible, and this property helps get around this.)
        /// </summary>
        internal System.Windows.Window IntendedOwner
        {
            // Stored separately from Owner so the owner can still be read while the window is
            // hidden.
            get { return (System.Windows.Window)GetValue(IntendedOwnerProperty); }
            set { SetValue(IntendedOwnerProperty, value); }
        }

        /// <summary>
        /// True if the buttons background property is white and the titlebar is a dark color.
        /// </summary>
        public bool InvertHeaderElements
        {
            get { return (bool)GetValue(InvertHeaderElementsProperty); }
            set { SetValue(InvertHeaderElementsProperty, value); }
        }

        /// <summary>
        /// Block animation
        /// </summary>
        public bool IsBlocked
        {
            get { return (bool)GetValue(IsBlockedProperty); }
            set { SetValue(IsBlockedProperty, value); }
        }

        #endregion
    }
}
