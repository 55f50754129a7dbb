using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     This class represents a WPF window without caption bar, icon or
    ///     system buttons.
    /// </summary>
    public class BKChromelessWindow : BKWindow
    {
        #region Fields

        // The 'ShowWindowButtons' dependency property.
        public static readonly DependencyProperty ShowWindowButtonsProperty;

        // The 'CanDragAnywhere' dependency property.
        public static readonly DependencyProperty CanDragAnywhereProperty;

        // The part representing the title bar of this window.
        private Border part_TitleBar;
        /// <summary>
        /// These are the window buttons from the template. They are wired to the same handlers as
        /// the title bar.
        /// </summary>
        private StackPanel part_Buttons;

        /// <summary>
        /// The key is internal. Outside code can read IsMouseOverTitleBar but cannot set it.
        /// </summary>
        internal static readonly DependencyPropertyKey IsMouseOverTitleBarKey;
        public static DependencyProperty IsMouseOverTitleBarProperty;

        private bool mouseEventsRegistered = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor that sets required dependency properties.
        /// </summary>
        public BKChromelessWindow() : base() { }
    
        #endregion

        /// <summary>
        /// This override is invoked every time ApplyTemplate is run.
        /// It also runs once when a window is newly instantiated.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template must name its parts "PART_HitArea" and "PART_WindowButtons". If
            // PART_HitArea is missing, no handlers are attached and the window cannot be dragged
            // by its title area.
            part_TitleBar = GetTemplateChild("PART_HitArea") as Border;
            part_Buttons = GetTemplateChild("PART_WindowButtons") as StackPanel;
            
            if (part_TitleBar != null)
            {
                // Note additional checks since this may be run more than once
                // (if window opens opens only once).
                // From the docs:
                //   Include calls to ApplyTemplate in your own FrameworkElement sublasses (not UserControl-derived classes),
                //   to ensure that precondition code in ApplyTemplate is invoked and your templates and styles can be applied.
                // https://learn.microsoft.com/en-us/dotnet/api/system.windows.frameworkelement.applytemplate?view=windowsdesktop-9.0#remarks
                // I don't overide in a subclass, but add additional unregistration logic, just to be safe.
                if(mouseEventsRegistered)
                {
                    // Existing handlers are removed first, so that running this again does not
                    // attach the same handler twice to one element.
                    part_TitleBar.MouseEnter -= Part_TitleBar_MouseEnter;
                    part_TitleBar.MouseLeave -= Part_TitleBar_MouseLeave;
                    part_TitleBar.MouseMove -= Part_TitleBar_MouseMove;

                    // Hovering over the window buttons counts as being over the title bar. This
                    // keeps IsMouseOverTitleBar true while moving from the hit area onto the
                    // buttons.
                    if (part_Buttons != null)
                    {
                        part_Buttons.MouseEnter -= Part_TitleBar_MouseEnter;
                        part_Buttons.MouseLeave -= Part_TitleBar_MouseLeave;
                        part_Buttons.MouseMove -= Part_TitleBar_MouseMove;
                    }
                    mouseEventsRegistered = false;
                }
                
                part_TitleBar.MouseEnter += Part_TitleBar_MouseEnter;
                part_TitleBar.MouseLeave += Part_TitleBar_MouseLeave;
                part_TitleBar.MouseMove += Part_TitleBar_MouseMove;

                // A template may leave out the buttons panel; the hit area alone is then wired.
                if (part_Buttons != null)
                {
                    part_Buttons.MouseEnter += Part_TitleBar_MouseEnter;
                    part_Buttons.MouseLeave += Part_TitleBar_MouseLeave;
                    part_Buttons.MouseMove += Part_TitleBar_MouseMove;
                }
                // The flag records that handlers are attached, for the next template application
                // and for the finalizer.
                mouseEventsRegistered = true;
            }
        }

        /// <summary>
        /// The finalizer detaches the handlers only if they were attached.
        /// </summary>
        ~BKChromelessWindow()
        {
            if (mouseEventsRegistered)
            {
                part_TitleBar.MouseEnter -= Part_TitleBar_MouseEnter;
                part_TitleBar.MouseLeave -= Part_TitleBar_MouseLeave;
                part_TitleBar.MouseMove -= Part_TitleBar_MouseMove;

                if (part_Buttons != null)
                {
                    part_Buttons.MouseEnter -= Part_TitleBar_MouseEnter;
                    part_Buttons.MouseLeave -= Part_TitleBar_MouseLeave;
                    part_Buttons.MouseMove -= Part_TitleBar_MouseMove;
                }
                mouseEventsRegistered = false;
            }
        }

        private void Part_TitleBar_MouseMove(object sender, MouseEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left mouse button is pressed,
            // so it is called only while that button is down.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void Part_TitleBar_MouseEnter(object sender, MouseEventArgs e)
        {
            // Templates can use this flag, for example to show the window buttons while the
            // pointer is over the caption area.
            IsMouseOverTitleBar = true;
        }

        private void Part_TitleBar_MouseLeave(object sender, MouseEventArgs e)
        {
            IsMouseOverTitleBar = false;
        }

        #region Constructors

        /// <summary>
        ///     Initializes the <see cref="BKChromelessWindow"/> class.
        /// </summary>
        static BKChromelessWindow()
        {
            // Create the 'ShowWindowButtons' dependency property.
            ShowWindowButtonsProperty = DependencyProperty.Register("ShowWindowButtons", typeof(BKWindowButtonVisibility), typeof(BKChromelessWindow), new PropertyMetadata(BKWindowButtonVisibility.WhileMouseIsOverCaptionArea));

            //  Create the 'CanDragAnywhere' dependency property.
            CanDragAnywhereProperty = DependencyProperty.Register("CanDragAnywhere", typeof(bool), typeof(BKChromelessWindow), new PropertyMetadata(false));

            // Create the 'IsMouseOverTitleBar' dependency property.
            IsMouseOverTitleBarKey = DependencyProperty.RegisterReadOnly("IsMouseOverTitleBar", typeof(bool), typeof(BKChromelessWindow), new PropertyMetadata(false));
            // The public field exposes the read-only property so bindings and triggers can read
            // it.
            IsMouseOverTitleBarProperty = IsMouseOverTitleBarKey.DependencyProperty;

            // Make sure that this control use this style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKChromelessWindow), new FrameworkPropertyMetadata(typeof(BKChromelessWindow)));
        }

        #endregion

        #region ShowWindowButtons

        /// <summary>
        ///     Gets or sets whether system buttons should be displayed in
        ///     this window.
        /// </summary>
        public BKWindowButtonVisibility ShowWindowButtons
        {
            get { return (BKWindowButtonVisibility)GetValue(ShowWindowButtonsProperty); }
            set { SetValue(ShowWindowButtonsProperty, value); }
        }

        #endregion

        #region CanDragAnywhere

        /// <summary>
        ///     Gets or sets whether the user is allowed to drag this window by its
        ///     client area.
        /// </summary>
        public bool CanDragAnywhere
        {
            get { return (bool)GetValue(CanDragAnywhereProperty); }
            set { SetValue(CanDragAnywhereProperty, value); }
        }
 
        #endregion
    
        #region IsMouseOverTitleBar

        /// <summary>
        /// Gets or sets where mouse cursor is hovering over the title bar region of window
        /// </summary>
        public bool IsMouseOverTitleBar
        {
            get { return (bool)GetValue(IsMouseOverTitleBarProperty); }
            // Writing goes through the key because the property is registered as read-only.
            protected set { SetValue(IsMouseOverTitleBarKey, value); ; }
        }
        #endregion


    }
}
