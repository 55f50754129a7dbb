/*
 * Code-behind for a splash window whose look is driven by dependency properties. Public properties
 * carry content such as the image, texts, progress and display flags. The internal brush
 * properties hold the text and progress colors, which the ThemeColor callback picks for contrast
 * with the theme color. The image callback pushes the new image into the element named
 * PART_Background. The visibility handler centers the window on the monitor it opens on,
 * converting that monitor's pixel working area into device-independent units.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace PRIROLOR.Platform.Presentation.WPFStyles.Views
{
    /// <summary>
    /// Interaction logic for SplashScreenDialog.xaml
    /// </summary>
    public partial class SplashScreenDialog : Window
    {

        internal static readonly DependencyProperty CopyrightTextForegroundProperty = DependencyProperty.Register("CopyrightTextForeground", typeof(SolidColorBrush), typeof(SplashScreenDialog), new PropertyMetadata(new SolidColorBrush(BKColors.Gray)));

        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(ImageSource), typeof(SplashScreenDialog), new PropertyMetadata(null, new PropertyChangedCallback(OnImagePropertyChanged)));

        public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register("Progress", typeof(double), typeof(SplashScreenDialog), new PropertyMetadata(0.0, new PropertyChangedCallback(OnProgressPropertyChanged)));
        internal static readonly DependencyProperty ProgressBackgroundProperty = DependencyProperty.Register("ProgressBackground", typeof(SolidColorBrush), typeof(SplashScreenDialog), new PropertyMetadata(new SolidColorBrush(BKColors.BrandGreenLight)));
        internal static readonly DependencyProperty ProgressForegroundProperty = DependencyProperty.Register("ProgressForeground", typeof(SolidColorBrush), typeof(SplashScreenDialog), new PropertyMetadata(new SolidColorBrush(BKColors.LogoBlue)));
        public static readonly DependencyProperty ProgressInfoProperty = DependencyProperty.Register("ProgressInfo", typeof(string), typeof(SplashScreenDialog), new PropertyMetadata(""));
        internal static readonly DependencyProperty ProgressInfoForegroundProperty = DependencyProperty.Register("ProgressInfoForeground", typeof(SolidColorBrush), typeof(SplashScreenDialog), new PropertyMetadata(new SolidColorBrush(BKColors.Gray)));

        public static readonly DependencyProperty ShowCopyrightTextProperty = DependencyProperty.Register("ShowCopyrightText", typeof(bool), typeof(SplashScreenDialog), new PropertyMetadata(false));
        public static readonly DependencyProperty ShowProgressBarProperty = DependencyProperty.Register("ShowProgressBar", typeof(bool), typeof(SplashScreenDialog), new PropertyMetadata(false));

        internal static readonly DependencyProperty TitleForegroundProperty = DependencyProperty.Register("TitleForeground", typeof(SolidColorBrush), typeof(SplashScreenDialog), new PropertyMetadata(new SolidColorBrush(BKColors.LogoBlue)));

        public static readonly DependencyProperty SubtitleProperty = DependencyProperty.Register("Subtitle", typeof(string), typeof(SplashScreenDialog), new PropertyMetadata(""));
        internal static readonly DependencyProperty SubtitleForegroundProperty = DependencyProperty.Register("SubtitleForeground", typeof(SolidColorBrush), typeof(SplashScreenDialog), new PropertyMetadata(new SolidColorBrush(BKColors.LogoBlueCombi)));

        /// <summary>
        /// The callback runs only when the value changes, so the brush defaults registered above
        /// stay in effect until a color other than the current one is set. Setting White while
        /// still at the White default changes nothing.
        /// </summary>
        public static readonly DependencyProperty ThemeColorProperty = DependencyProperty.Register("ThemeColor", typeof(Color), typeof(SplashScreenDialog), new PropertyMetadata(BKColors.White, new PropertyChangedCallback(OnThemeColorPropertyChanged)));

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public static readonly DependencyProperty VersionProperty = DependencyProperty.Register("Version", typeof(string), typeof(SplashScreenDialog), new PropertyMetadata(""));
        private static void OnImagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SplashScreenDialog dialog = (SplashScreenDialog)d;
            ImageSource image = (ImageSource)e.NewValue;

            // A null image is ignored, so PART_Background keeps showing the previous image when
            // Image is cleared.
            if (dialog != null && image != null)
            {

                dialog.PART_Background.Source = image;
            }
        }
        /// <summary>
        /// The internal brush properties are written by OnThemeColorPropertyChanged, so setting one
        /// directly lasts only until the next theme color change.
        /// </summary>
        internal SolidColorBrush CopyrightTextForeground
        {
            get
            {
                return (SolidColorBrush)GetValue(CopyrightTextForegroundProperty);
            }
            set
            {
                SetValue(CopyrightTextForegroundProperty, value);
            }
        }

        public ImageSource Image
        {
            get
            {
                return (ImageSource)GetValue(ImageProperty);
            }
            set
            {
                SetValue(ImageProperty, value);
            }
        }

        private static void OnProgressPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SplashScreenDialog dialog = (SplashScreenDialog)d;
            double dBarValue = (double)e.NewValue;

            if (dialog != null)
            {
            }
        }

        public double Progress
        {
            get
            {
                return (double)GetValue(ProgressProperty);
            }
            set
            {
                SetValue(ProgressProperty, value);
            }
        }

        internal SolidColorBrush ProgressBackground
        {
            get
            {
                return (SolidColorBrush)GetValue(ProgressBackgroundProperty);
            }
            set
            {
                SetValue(ProgressBackgroundProperty, value);
            }
        }

        internal SolidColorBrush ProgressForeground
        {
            get
            {
                return (SolidColorBrush)GetValue(ProgressForegroundProperty);
            }
            set
            {
                SetValue(ProgressForegroundProperty, value);
            }
        }

        public string ProgressInfo
        {
            get
            {
                return (string)GetValue(ProgressInfoProperty);
            }
            set
            {
                SetValue(ProgressInfoProperty, value);
            }
        }
        internal SolidColorBrush ProgressInfoForeground
        {
            get
            {
                return (SolidColorBrush)GetValue(ProgressInfoForegroundProperty);
            }
            set
            {
                SetValue(ProgressInfoForegroundProperty, value);
            }
        }
        public bool ShowCopyrightText
        {
            get
            {
                return (bool)GetValue(ShowCopyrightTextProperty);
            }
            set
            {
                SetValue(ShowCopyrightTextProperty, value);
            }
        }

        public bool ShowProgressBar
        {
            get
            {
                return (bool)GetValue(ShowProgressBarProperty);
            }
            set
            {
                SetValue(ShowProgressBarProperty, value);
            }
        }

        internal SolidColorBrush TitleForeground
        {
            get
            {
                return (SolidColorBrush)GetValue(TitleForegroundProperty);
            }
            set
            {
                SetValue(TitleForegroundProperty, value);
            }
        }

        public string Subtitle
        {
            get
            {
                return (string)GetValue(SubtitleProperty);
            }
            set
            {
                SetValue(SubtitleProperty, value);
            }
        }

        internal SolidColorBrush SubtitleForeground
        {
            get
            {
                return (SolidColorBrush)GetValue(SubtitleForegroundProperty);
            }
            set
            {
                SetValue(SubtitleForegroundProperty, value);
            }
        }

        private static void OnThemeColorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SplashScreenDialog dialog = (SplashScreenDialog)d;
            // Alpha is not considered; only the red, green and blue channels decide the palette.
            Color colorbg = (Color)e.NewValue;

            if (dialog != null)
            {
                // This is a weighted brightness using the common luma weights 0.299, 0.587 and
                // 0.114; above 186 the background counts as light and gets dark text. For example,
                // White (255, 255, 255) scores 255, so the dark palette is chosen. (0, 80, 160)
                // scores 0 + 46.96 + 18.24 = 65.2, so the light palette is chosen.
                if (colorbg.R * 0.299 + colorbg.G * 0.587 + colorbg.B * 0.114 > 186)
                {
                    dialog.TitleForeground = new SolidColorBrush(BKColors.NightBlue);
                    dialog.SubtitleForeground = new SolidColorBrush(BKColors.NightBlueCombi);
                    dialog.ProgressInfoForeground = new SolidColorBrush(BKColors.NightBlueCombi);
                    dialog.CopyrightTextForeground = new SolidColorBrush(BKColors.NightBlueCombi);

                    dialog.ProgressBackground = new SolidColorBrush(BKColors.NightBlue);
                    // The progress foreground is PrimaryGreen in both branches; only the other
                    // colors depend on brightness.
                    dialog.ProgressForeground = new SolidColorBrush(BKColors.PrimaryGreen);
                }
                else
                {
                    dialog.TitleForeground = new SolidColorBrush(BKColors.White);
                    // This is white at alpha 192 of 255, about 75 percent opaque, so the secondary
                    // texts read dimmer than the title.
                    dialog.SubtitleForeground = new SolidColorBrush(Color.FromArgb(192, 255, 255, 255));
                    dialog.ProgressInfoForeground = new SolidColorBrush(Color.FromArgb(192, 255, 255, 255));
                    dialog.CopyrightTextForeground = new SolidColorBrush(Color.FromArgb(192, 255, 255, 255));

                    // Each channel is halved with integer division, giving a darker shade of the
                    // theme color. For example, (0, 80, 160) becomes (0, 40, 80), and 255 becomes
                    // 127.
                    dialog.ProgressBackground = new SolidColorBrush(Color.FromRgb((Byte)(colorbg.R / 2), (Byte)(colorbg.G / 2), (Byte)(colorbg.B / 2)));
                    dialog.ProgressForeground = new SolidColorBrush(BKColors.PrimaryGreen);
                }

            }
        }

        /// <summary>
        /// Setting this replaces every internal brush, each rebuilt as a new instance on each
        /// change.
        /// </summary>
        public Color ThemeColor
        {
            get
            {
                return (Color)GetValue(ThemeColorProperty);
            }
            set
            {
                SetValue(ThemeColorProperty, value);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public string Version
        {
            get
            {
                return (string)GetValue(VersionProperty);
            }
            set
            {
                SetValue(VersionProperty, value);
            }
        }

        public SplashScreenDialog()
        {
            // Loads the XAML, which creates the named elements, such as PART_Background, that the
            // callbacks use.
            InitializeComponent();
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            double screenScalFactory;

            // This is the ratio of the primary screen's working-area width in physical pixels
            // (Windows Forms) to the same width in WPF device-independent units. For example, 1920
            // / 1536 = 1.25 at 125 percent scaling. It is computed on every visibility change but
            // only used when showing.
            screenScalFactory = (double)System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / (double)SystemParameters.WorkArea.Width;

            // The window is only positioned when it becomes visible; hiding leaves Left and Top
            // unchanged.
            if ((bool)e.NewValue == true)
            {
                // The window has a handle once it is visible, and Screen.FromHandle picks the
                // monitor holding the largest part of the window.
                System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromHandle(new System.Windows.Interop.WindowInteropHelper(this).Handle);
                // The primary-screen ratio is applied to every monitor; for example, a
                // 1040-pixel-high working area at 1.25 gives 832 units.
                int ScreenH = (int)(screen.WorkingArea.Height / screenScalFactory);
                // Casting to int truncates, so 1919 / 1.25 = 1535.2 becomes 1535.
                int ScreenW = (int)(screen.WorkingArea.Width / screenScalFactory);

                if (screen.Primary == true)
                {
                    // Centers the window inside the working area measured from the origin; for
                    // example, (1536 − 400) / 2 = 568 for a 400-wide window on a 1536-unit-wide
                    // area.
                    this.Left = (ScreenW - this.Width) / 2;
                    this.Top = (ScreenH - this.Height) / 2;
                }
                else
                {
                    // Secondary monitors add their bounds origin, converted with the same ratio,
                    // so the centering lands on that monitor in virtual-screen coordinates.
                    this.Left = (screen.Bounds.Left / screenScalFactory) + (ScreenW - this.Width) / 2;
                    this.Top = (screen.Bounds.Top / screenScalFactory) + (ScreenH - this.Height) / 2;
                }
            }
        }
    }

}
