/*
 * Defines a window class that takes its look from the theme style keyed to its own type. It
 * carries dependency properties for that style to bind: application name and project titles,
 * accent colors and brushes, title and status bar backgrounds, main menu content and open state,
 * and left and right toolbar content. The two Color properties drive their Brush counterparts.
 * Each color change builds a new SolidColorBrush and stores it in the matching brush property.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Security.Principal;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKMainWindow: BKWindow
    {
        static BKMainWindow()
        {
            // Overriding the default style key makes WPF look up the implicit style registered for
            // BKMainWindow rather than the one for the base window type. Without it, the derived
            // window would render with the base class's template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKMainWindow), new FrameworkPropertyMetadata(typeof(BKMainWindow)));
        }

        #region A. Dependency Properties
        /// <summary>
        /// Registered with a default of "No Name", which is what AppName reads back until it is
        /// set.
        /// </summary>
        public static readonly DependencyProperty AppNameProperty = DependencyProperty.Register(
             "AppName", typeof(String), typeof(BKMainWindow),
                new PropertyMetadata("No Name"));

        public string AppName
        {
            get { return (string)GetValue(AppNameProperty); }
            set { SetValue(AppNameProperty, value); }
        }

        /// <summary>
        /// Defaults to an empty string rather than null, so string consumers get a non-null value
        /// before it is set.
        /// </summary>
        public static readonly DependencyProperty ProjectTitleProperty = DependencyProperty.Register(
             "ProjectTitle", typeof(String), typeof(BKMainWindow),
                new PropertyMetadata(""));

        public string ProjectTitle
        {
            get { return (string)GetValue(ProjectTitleProperty); }
            set { SetValue(ProjectTitleProperty, value); }
        }

        /// <summary>
        /// Typed as object so it can hold any content, not only text. The default is null.
        /// </summary>
        public static readonly DependencyProperty CustomProjectTitleProperty = DependencyProperty.Register(
            "CustomProjectTitle", typeof(object), typeof(BKMainWindow), new PropertyMetadata(null));

        public object CustomProjectTitle
        {
            get { return GetValue(CustomProjectTitleProperty); }
            set { SetValue(CustomProjectTitleProperty, value); }
        }

        /// <summary>
        /// Plain flag with no change callback, so setting it doesn't touch the color or brush
        /// properties.
        /// </summary>
        public static readonly DependencyProperty HasApplicationColorThemeProperty = DependencyProperty.Register(
         "HasApplicationColorTheme", typeof(bool), typeof(BKMainWindow),
            new PropertyMetadata(false));

        public bool HasApplicationColorTheme
        {
            get { return (bool)GetValue(HasApplicationColorThemeProperty); }
            set { SetValue(HasApplicationColorThemeProperty, value); }
        }

        /// <summary>
        /// The change callback runs only when the value actually changes, so the default color
        /// never passes through it. ApplicationBrush therefore registers its own default with the
        /// same ARGB values to stay in step with this one.
        /// </summary>
        public static readonly DependencyProperty ApplicationColorProperty = DependencyProperty.Register(
         "ApplicationColor", typeof(Color), typeof(BKMainWindow),
            new PropertyMetadata(Color.FromArgb(255, 135, 150, 61), OnApplicationColorPropertyChanged));

        public Color ApplicationColor
        {
            get { return (Color)GetValue(ApplicationColorProperty); }
            set { SetValue(ApplicationColorProperty, value); }
        }

        /// <summary>
        /// Replaces ApplicationBrush with a fresh SolidColorBrush built from the new color. A brush
        /// set directly on ApplicationBrush stays until the color next changes, and is then
        /// overwritten.
        /// </summary>
        private static void OnApplicationColorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (BKMainWindow)d;
            var value = (Color)e.NewValue;
            if (source != null)
            {
                source.ApplicationBrush = new SolidColorBrush(value);
            }
        }


        /// <summary>
        /// The default is one brush instance, shared by every window and built with the same ARGB
        /// as the ApplicationColor default. Each window gets its own brush only after a color
        /// change.
        /// </summary>
        public static readonly DependencyProperty ApplicationBrushProperty = DependencyProperty.Register(
        "ApplicationBrush", typeof(Brush), typeof(BKMainWindow),
            new PropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 135, 150, 61))));

        public Brush ApplicationBrush
        {
            get { return (Brush)GetValue(ApplicationBrushProperty); }
            set { SetValue(ApplicationBrushProperty, value); }
        }

        public static readonly DependencyProperty SecondaryApplicationColorProperty = DependencyProperty.Register(
         "SecondaryApplicationColor", typeof(Color), typeof(BKMainWindow),
            new PropertyMetadata(Color.FromArgb(255, 98, 112, 27), OnSecondaryApplicationColorPropertyChanged));

        public Color SecondaryApplicationColor
        {
            get { return (Color)GetValue(SecondaryApplicationColorProperty); }
            set { SetValue(SecondaryApplicationColorProperty, value); }
        }

        /// <summary>
        /// Same pattern as the primary color: each new secondary color becomes a new
        /// SolidColorBrush in SecondaryApplicationBrush.
        /// </summary>
        private static void OnSecondaryApplicationColorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (BKMainWindow)d;
            var value = (Color)e.NewValue;
            if (source != null)
            {
                source.SecondaryApplicationBrush = new SolidColorBrush(value);
            }
        }


        /// <summary>
        /// The default brush mirrors the SecondaryApplicationColor default, since the callback
        /// doesn't run for default values.
        /// </summary>
        public static readonly DependencyProperty SecondaryApplicationBrushProperty = DependencyProperty.Register(
        "SecondaryApplicationBrush", typeof(Brush), typeof(BKMainWindow),
            new PropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 98, 112, 27))));

        public Brush SecondaryApplicationBrush
        {
            get { return (Brush)GetValue(SecondaryApplicationBrushProperty); }
            set { SetValue(SecondaryApplicationBrushProperty, value); }
        }

        /// <summary>
        /// Null by default with no callback, and nothing in this class derives it from the
        /// application colors.
        /// </summary>
        public static readonly DependencyProperty TitleBarBackgroundProperty = DependencyProperty.Register(
            "TitleBarBackground", typeof(Brush), typeof(BKMainWindow), new PropertyMetadata(null));

        public Brush TitleBarBackground
        {
            get { return (Brush)GetValue(TitleBarBackgroundProperty); }
            set { SetValue(TitleBarBackgroundProperty, value); }
        }

        public static readonly DependencyProperty StatusBarBackgroundProperty = DependencyProperty.Register(
            "StatusBarBackground", typeof(Brush), typeof(BKMainWindow), new PropertyMetadata(null));

        public Brush StatusBarBackground
        {
            get { return (Brush)GetValue(StatusBarBackgroundProperty); }
            set { SetValue(StatusBarBackgroundProperty, value); }
        }

        /// <summary>
        /// Holds arbitrary menu content as object and defaults to null.
        /// </summary>
        public static readonly DependencyProperty MainMenuProperty = DependencyProperty.Register(
            "MainMenu", typeof(object), typeof(BKMainWindow), new PropertyMetadata(null));

        public object MainMenu
        {
            get { return GetValue(MainMenuProperty); }
            set { SetValue(MainMenuProperty, value); }
        }

        /// <summary>
        /// Defaults to false and has no callback, so this class itself does nothing when it
        /// changes.
        /// </summary>
        public static readonly DependencyProperty IsMainMenuOpenProperty = DependencyProperty.Register(
            "IsMainMenuOpen", typeof(bool), typeof(BKMainWindow), new PropertyMetadata(false));

        public bool IsMainMenuOpen
        {
            get { return (bool)GetValue(IsMainMenuOpenProperty); }
            set { SetValue(IsMainMenuOpenProperty, value); }
        }

        /// <summary>
        /// Defaults to Hidden. Hidden content keeps its layout space while invisible, whereas
        /// Collapsed would give it up.
        /// </summary>
        public static readonly DependencyProperty ContentVisibilityWhileMainMenuIsOpenProperty = DependencyProperty.Register(
            "ContentVisibilityWhileMainMenuIsOpen", typeof(Visibility), typeof(BKMainWindow), new PropertyMetadata(Visibility.Hidden));

        public Visibility ContentVisibilityWhileMainMenuIsOpen
        {
            get { return (Visibility)GetValue(ContentVisibilityWhileMainMenuIsOpenProperty); }
            set { SetValue(ContentVisibilityWhileMainMenuIsOpenProperty, value); }
        }

        /// <summary>
        /// Defaults to true, unlike the other flags here, which default to false.
        /// </summary>
        public static readonly DependencyProperty IsTabHostProperty = DependencyProperty.Register(
         "IsTabHost", typeof(bool), typeof(BKMainWindow),
            new PropertyMetadata(true));

        public bool IsTabHost
        {
            get { return (bool)GetValue(IsTabHostProperty); }
            set { SetValue(IsTabHostProperty, value); }
        }

        /// <summary>
        /// The left and right toolbar slots are both typed as object and are null by default.
        /// </summary>
        public static readonly DependencyProperty LeftQuickAccessToolBarProperty = DependencyProperty.Register(
            "LeftQuickAccessToolBar", typeof(object), typeof(BKMainWindow), new PropertyMetadata(null));

        public object LeftQuickAccessToolBar
        {
            get { return GetValue(LeftQuickAccessToolBarProperty); }
            set { SetValue(LeftQuickAccessToolBarProperty, value); }
        }

        public static readonly DependencyProperty RightQuickAccessToolBarProperty = DependencyProperty.Register(
            "RightQuickAccessToolBar", typeof(object), typeof(BKMainWindow), new PropertyMetadata(null));

        public object RightQuickAccessToolBar
        {
            get { return GetValue(RightQuickAccessToolBarProperty); }
            set { SetValue(RightQuickAccessToolBarProperty, value); }
        }
        #endregion
    }
}
