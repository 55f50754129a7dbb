/*
 * Keeps a window docked beside a target element, with a pointer image on the side facing it, and
 * moves it again whenever the owner window or the target moves. Setting PlacementTarget finds the
 * target's Window, makes it the Owner and hooks the owner's Closing and LocationChanged events and
 * the target's LayoutUpdated and IsVisibleChanged events. Those events, Loaded, template
 * application and alignment changes all lead to PlaceAttachedWindow. That method converts screen
 * pixels to WPF units, sets Left and Top, and may switch side or alignment so the window stays on
 * the monitor. A system move is either blocked or undocks the window, and ShowDuration can fade
 * and close it.
 */
namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    using global::System;
    using global::System.Windows;
    using global::System.Windows.Automation.Peers;
    using global::System.Windows.Automation.Provider;
    using global::System.Windows.Controls;
    using global::System.Windows.Controls.Primitives;
    using global::System.Windows.Input;
    using global::System.Windows.Interop;
    using global::System.Windows.Threading;
    using global::System.Windows.Media;
    using global::System.Windows.Media.Animation;

    public class BKAttachedWindow : BKWindowBase
    {
        // This is import from Windows environment
        // Ref: http://msdn.microsoft.com/en-us/library/windows/desktop/ms646360(v=vs.85).aspx
        [Flags]
        private enum SC : long
        {
            /// <summary>Used in WinProc.</summary>
            SIZE = 0xF000,
            MOVE = 0xF010
        }
        /// <summary>
        /// Window message that carries system-menu commands; WndProc masks its wParam and compares
        /// the result with SC_MOVE.
        /// </summary>
        private const Int32 WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// Copied to an Int32 constant so it can be a case label against the masked wParam value.
        /// </summary>
        private const Int32 SC_MOVE = (Int32)SC.MOVE;
        /// <summary>
        /// Pointer images from the template, one per side; PlaceAttachedWindow sets the margin of
        /// the one that matches Placement.
        /// </summary>
        private Image part_PointerLeft;
        private Image part_PointerTop;
        private Image part_PointerRight;
        private Image part_PointerBottom;
        /// <summary>
        /// Records whether the four owner and target handlers are attached; it is the only guard
        /// against attaching them twice and against detaching through a null Owner.
        /// </summary>
        private Boolean subscribedToOwnerMove = false;
        /// <summary>
        /// Set just before PlaceAttachedWindow changes Placement or an alignment to fit the
        /// monitor. The next placement run clears it and skips the fit checks, and
        /// OnLocationChanged does not re-place while it is set.
        /// </summary>
        private Boolean isSwappingPlaces = false;
        /// <summary>
        /// Created only on Loaded and only when ShowDuration is above zero; otherwise it stays
        /// null.
        /// </summary>
        private DispatcherTimer AutoCloseTimer;
        /// <summary>
        /// True only during the PlaceAttachedWindow call made from Owner_LocationChanged, so the
        /// moves caused by that call's own Left and Top writes are not placed again by
        /// OnLocationChanged.
        /// </summary>
        private Boolean ownerMoved = false;
        public BKAttachedWindow()
        {
            // Routes the standard close command, from whatever in the template raises it, to
            // SystemCommands.CloseWindow.
            CommandBinding myCommandBinding = new CommandBinding(SystemCommands.CloseWindowCommand, OnSystemCommandCloseWindow);
            this.CommandBindings.Add(myCommandBinding);
            // Loaded is subscribed through WeakEventManager, so this subscription alone does not
            // keep the window alive. The handler places the window and starts the auto-close
            // timer.
            WeakEventManager<Window, RoutedEventArgs>.AddHandler(this, "Loaded", new EventHandler<RoutedEventArgs>(BKAttachedWindow_IsLoaded));
            // AdaptHeaderBackground is read once, here; changing it later does not re-run this
            // choice between the application header look and the dialog background.
            if (AdaptHeaderBackground)
            {
                HeaderBackground = BKApp.HeaderBackground;
                InvertHeaderElements = BKApp.ShowWindowHeaderElementsInverted;
            }
            else
            {
                HeaderBackground = BKBrushes.DialogBackground;
                InvertHeaderElements = false;
            }
        }
        /// <summary>
        /// Unsubscribe does nothing unless subscribedToOwnerMove is still set; a close that was not
        /// cancelled has already cleared it in OnClosing.
        /// </summary>
        ~BKAttachedWindow()
        {
            this.Unsubscribe();
        }
        /// <summary>
        /// Looks up the pointer parts by name; a part that is missing or is not an Image leaves its
        /// field null. The placement call does nothing until the window is loaded and docked and
        /// has an owner and a visible target.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            part_PointerLeft = this.GetTemplateChild("PART_PlacementLeft") as Image;
            part_PointerTop = this.GetTemplateChild("PART_PlacementTop") as Image;
            part_PointerRight = this.GetTemplateChild("PART_PlacementRight") as Image;
            part_PointerBottom = this.GetTemplateChild("PART_PlacementBottom") as Image;
            this.PlaceAttachedWindow();
        }
        /// <summary>
        /// Hooked into the window's message loop in OnSourceInitialized. Only the move system
        /// command is acted on. If the window is not detachable, the move is swallowed. If it is
        /// detachable and docked, it is undocked. Other messages leave handled untouched, and the
        /// return value is always zero.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SYSCOMMAND)
            {
                // The low four bits of a system command code are used internally by the system, so
                // they are masked off before the comparison; for example, 0xF012 masks to 0xF010.
                switch (wParam.ToInt32() & 0xFFF0)
                {
                    case SC_MOVE:
                        // Don't let it move until is detached
                        if (!IsDetachable)
                        {
                            // Marking the message handled keeps it from default processing, so the
                            // system never starts the move.
                            handled = true;
                            break;
                        }
                        // Detach the window
                        if (IsDocked)
                        {
                            // Setting IsDocked to false fires OnIsDockedChanged. From then on
                            // PlaceAttachedWindow, OnLocationChanged and CloseAfterFade no longer
                            // act on this window.
                            IsDocked = false;
                        }
                        break;
                }
            }

            return System.IntPtr.Zero;
        }
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The window handle exists from this point on, so the message hook is added here
            // rather than in the constructor.
            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            source.AddHook(new HwndSourceHook(this.WndProc));
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The owner is activated before the base close runs, so focus returns to the window
            // the attached one sits on.
            if (this.Owner != null)
            {
                this.Owner.Activate();
            }
            base.OnClosing(e);
            // A cancelled close keeps the owner and target handlers attached, because the window
            // stays open.
            if (!e.Cancel)
            {
                this.Unsubscribe();
            }
        }
        protected override void OnClosed(EventArgs e)
        {
            // Removes the close-command binding added in the constructor, along with any other
            // bindings.
            this.CommandBindings.Clear();
            base.OnClosed(e);
        }
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Re-places the window after any move while it is docked. The exceptions are a move
            // caused by a placement swap and a move made during Owner_LocationChanged, which
            // places the window itself.
            if (this.IsDocked && !isSwappingPlaces && !ownerMoved)
            {
                PlaceAttachedWindow();
            }
        }
        public void OnSystemCommandCloseWindow(object sender, ExecutedRoutedEventArgs e)
        {
            SystemCommands.CloseWindow(this);
        }
        public Boolean AutoSwapPlacement
        {
            get
            {
                return (Boolean)GetValue(AutoSwapPlacementProperty);
            }
            set
            {
                SetValue(AutoSwapPlacementProperty, value);
            }
        }
        /// <summary>
        /// When true (the default), PlaceAttachedWindow may change Placement or an alignment to
        /// keep the window on the target's monitor.
        /// </summary>
        public static readonly DependencyProperty AutoSwapPlacementProperty =
            DependencyProperty.Register("AutoSwapPlacement", typeof(Boolean), typeof(BKAttachedWindow), new PropertyMetadata(true));
        public HorizontalAlignment TitleAlignment
        {
            get
            {
                return (HorizontalAlignment)this.GetValue(TitleAlignmentProperty);
            }
            set
            {
                this.SetValue(TitleAlignmentProperty, value);
            }
        }
        public static readonly DependencyProperty TitleAlignmentProperty =
            DependencyProperty.Register("TitleAlignment", typeof(HorizontalAlignment), typeof(BKAttachedWindow), new PropertyMetadata(HorizontalAlignment.Center));
        public Boolean EmphasizeTitle
        {
            get
            {
                return (Boolean)this.GetValue(EmphasizeTitleProperty);
            }
            set
            {
                this.SetValue(EmphasizeTitleProperty, value);
            }
        }
        public static readonly DependencyProperty EmphasizeTitleProperty =
            DependencyProperty.Register("EmphasizeTitle", typeof(Boolean), typeof(BKAttachedWindow), new PropertyMetadata(false));
        /// <summary>
        /// Left and Right horizontal alignments push the window 8 units past the target's near
        /// edge. For example, a target at x 300 with Left alignment gives Left 292.
        /// </summary>
        private readonly Double horizontalOffset = 8.0;
        /// <summary>
        /// Top and Bottom vertical alignments, used with Left and Right placement, push the window
        /// 8 units past the target's top or bottom edge in the same way.
        /// </summary>
        private readonly Double verticalOffset = 8.0;
        /// <summary>
        /// The side of the target the window sits on; Bottom by default. Only Bottom, Top, Left and
        /// Right are handled; any other mode leaves Left and Top unchanged.
        /// </summary>
        public PlacementMode Placement
        {
            get
            {
                return (PlacementMode)this.GetValue(PlacementProperty);
            }
            set
            {
                this.SetValue(PlacementProperty, value);
            }
        }
        public static readonly DependencyProperty PlacementProperty =
            DependencyProperty.Register("Placement", typeof(PlacementMode), typeof(BKAttachedWindow), new PropertyMetadata(PlacementMode.Bottom, OnPlacementPropertyChanged));

        /// <summary>
        /// Empty, so changing Placement does not re-place the window by itself; the new side takes
        /// effect on the next PlaceAttachedWindow call.
        /// </summary>
        private static void OnPlacementPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// Tracked only while it sits inside a Window's visual tree. PlaceAttachedWindow casts it
        /// to FrameworkElement to read its size.
        /// </summary>
        public UIElement PlacementTarget
        {
            get
            {
                return (UIElement)this.GetValue(PlacementTargetProperty);
            }
            set
            {
                this.SetValue(PlacementTargetProperty, value);
            }
        }

        public static readonly DependencyProperty PlacementTargetProperty =
            DependencyProperty.Register("PlacementTarget", typeof(UIElement), typeof(BKAttachedWindow), new PropertyMetadata(null, OnPlacementTargetPropertyChanged));
        public PopupAnimation PopupAnimation
        {
            get
            {
                return (PopupAnimation)this.GetValue(PopupAnimationProperty);
            }
            set
            {
                this.SetValue(PopupAnimationProperty, value);
            }
        }
        public static readonly DependencyProperty PopupAnimationProperty =
            DependencyProperty.Register("PopupAnimation", typeof(PopupAnimation), typeof(BKAttachedWindow), new PropertyMetadata(PopupAnimation.Fade));
        public Boolean SnapContentToEdges
        {
            get
            {
                return (Boolean)this.GetValue(SnapContentToEdgesProperty);
            }
            set
            {
                this.SetValue(SnapContentToEdgesProperty, value);
            }
        }
        public static readonly DependencyProperty SnapContentToEdgesProperty =
            DependencyProperty.Register("SnapContentToEdges", typeof(Boolean), typeof(BKAttachedWindow), new PropertyMetadata(true));
        public Boolean HideCloseButton
        {
            get
            {
                return (Boolean)this.GetValue(HideCloseButtonProperty);
            }
            set
            {
                this.SetValue(HideCloseButtonProperty, value);
            }
        }
        public static readonly DependencyProperty HideCloseButtonProperty =
            DependencyProperty.Register("HideCloseButton", typeof(Boolean), typeof(BKAttachedWindow), new PropertyMetadata(false));
        /// <summary>
        /// Fades Opacity from its current value to 0 over one second when auto-close fires.
        /// Undocking replaces this field with a fade back to full opacity.
        /// </summary>
        private DoubleAnimation FadeOutAnimation = new DoubleAnimation(0, TimeSpan.FromSeconds(1));
        /// <summary>
        /// Acts only when the window becomes undocked; docking again runs nothing here.
        /// </summary>
        private static void OnIsDockedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((Boolean)e.NewValue == false)
            {
                BKAttachedWindow window = d as BKAttachedWindow;
                if (window != null)
                {
                    // The new quarter-second animation to opacity 1 also replaces any fade-out
                    // running on Opacity, so an auto-close in progress is visually undone.
                    // CloseAfterFade then does not close, because the window is no longer docked.
                    window.FadeOutAnimation = new DoubleAnimation(window.Opacity, 1, TimeSpan.FromSeconds(0.25));
                    window.BeginAnimation(UIElement.OpacityProperty, window.FadeOutAnimation);
                }
            }
        }
        /// <summary>
        /// True by default and set to false when a detachable window is moved. Nothing in this
        /// class sets it back to true.
        /// </summary>
        public Boolean IsDocked
        {
            get
            {
                return (Boolean)this.GetValue(IsDockedProperty);
            }
            set
            {
                this.SetValue(IsDockedProperty, value);
            }
        }
        public Boolean IsDetachable
        {
            get
            {
                return (Boolean)this.GetValue(IsDetachableProperty);
            }
            set
            {
                this.SetValue(IsDetachableProperty, value);
            }
        }
        public Boolean IsTabHost
        {
            get
            {
                return (Boolean)this.GetValue(IsTabHostProperty);
            }
            set
            {
                this.SetValue(IsTabHostProperty, value);
            }
        }
        /// <summary>
        /// Seconds before the window fades out and closes. Zero (the default) or a negative value
        /// means no auto-close. It is read once, when the window loads.
        /// </summary>
        public Int32 ShowDuration
        {
            get
            {
                return (Int32)this.GetValue(ShowDurationProperty);
            }
            set
            {
                this.SetValue(ShowDurationProperty, value);
            }
        }
        public static readonly DependencyProperty IsDockedProperty =
            DependencyProperty.Register("IsDocked", typeof(Boolean), typeof(BKAttachedWindow), new PropertyMetadata(true, OnIsDockedChanged));
        public static readonly DependencyProperty IsDetachableProperty =
            DependencyProperty.Register("IsDetachable", typeof(Boolean), typeof(BKAttachedWindow), new PropertyMetadata(false));
        public static readonly DependencyProperty IsTabHostProperty =
            DependencyProperty.Register("IsTabHost", typeof(Boolean), typeof(BKAttachedWindow), new PropertyMetadata(false));
        public static readonly DependencyProperty ShowDurationProperty =
            DependencyProperty.Register("ShowDuration", typeof(Int32), typeof(BKAttachedWindow), new PropertyMetadata(0));
        /// <summary>
        /// Alignments default to Left and Top instead of Stretch, and every change to either one
        /// re-runs placement through the callbacks below.
        /// </summary>
        static BKAttachedWindow()
        {
            HorizontalAlignmentProperty.OverrideMetadata(typeof(BKAttachedWindow), new FrameworkPropertyMetadata(HorizontalAlignment.Left, OnHorizontalAlignmentPropertyChanged));
            VerticalAlignmentProperty.OverrideMetadata(typeof(BKAttachedWindow), new FrameworkPropertyMetadata(VerticalAlignment.Top, OnVerticalAlignmentPropertyChanged));
            // Makes the style keyed to this type the default style, and with it the template that
            // supplies the pointer parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKAttachedWindow), new FrameworkPropertyMetadata(typeof(BKAttachedWindow)));
        }
        /// <summary>
        /// Places the window once its size is known, then starts the optional auto-close countdown.
        /// </summary>
        private void BKAttachedWindow_IsLoaded(object sender, RoutedEventArgs e)
        {
            this.PlaceAttachedWindow();
            if (this.ShowDuration > 0)
            {
                AutoCloseTimer = new DispatcherTimer();
                AutoCloseTimer.Tick += new EventHandler(AutoCloseTimer_Tick);
                // The interval is in whole seconds; for example, ShowDuration 5 gives five
                // seconds.
                AutoCloseTimer.Interval = new TimeSpan(0, 0, ShowDuration);
                AutoCloseTimer.Start();
            }
        }

        private void AutoCloseTimer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer and removing the handler make the timer fire at most once.
            AutoCloseTimer.Stop();
            AutoCloseTimer.Tick -= new EventHandler(AutoCloseTimer_Tick);
            // Completed is hooked before the animation starts, so the close cannot be missed.
            FadeOutAnimation.Completed += new EventHandler(CloseAfterFade);
            this.BeginAnimation(UIElement.OpacityProperty, FadeOutAnimation);
        }

        private void CloseAfterFade(object sender, EventArgs e)
        {
            // The handler is removed first so that a later run of the same animation object does
            // not close the window twice.
            FadeOutAnimation.Completed -= new EventHandler(CloseAfterFade);
            if (this.IsDocked)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Detaches from the owner and the target only if the handlers were attached, then clears
        /// the tracking state.
        /// </summary>
        private void Unsubscribe()
        {
            if (this.subscribedToOwnerMove)
            {
                this.Owner.Closing -= new System.ComponentModel.CancelEventHandler(this.Owner_Closing);
                this.Owner.LocationChanged -= new System.EventHandler(this.Owner_LocationChanged);
                this.PlacementTarget.LayoutUpdated -= new System.EventHandler(this.Owner_LocationChanged);
                this.PlacementTarget.IsVisibleChanged -= new System.Windows.DependencyPropertyChangedEventHandler(this.PlacementTarget_Disappearing);
                // Clearing PlacementTarget runs OnPlacementTargetPropertyChanged while the flag is
                // still true. That removes the handlers once more, which has no further effect,
                // and also sets Owner to null.
                this.PlacementTarget = null;
                this.subscribedToOwnerMove = false;
                this.Loaded -= new RoutedEventHandler(this.BKAttachedWindow_IsLoaded);

                // Removes every command binding one at a time, including the close binding, so the
                // close command no longer reaches this window.
                while (this.CommandBindings.Count > 0)
                {
                    this.CommandBindings.Remove(this.CommandBindings[0]);
                }
            }
        }

        /// <summary>
        /// Any change to HorizontalAlignment re-runs placement. This is also how an alignment swap
        /// inside PlaceAttachedWindow takes effect straight away.
        /// </summary>
        private static void OnHorizontalAlignmentPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            BKAttachedWindow window = (BKAttachedWindow)dependencyObject;
            window.PlaceAttachedWindow();
        }

        private static void OnVerticalAlignmentPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            BKAttachedWindow window = (BKAttachedWindow)dependencyObject;
            window.PlaceAttachedWindow();
        }

        /// <summary>
        /// Keeps the four handlers attached to one owner and one target. The owner is the nearest
        /// Window above the new target. The cases are: no new target, a different owner, the same
        /// owner not yet hooked, the same owner already hooked, no previous Owner, and a target
        /// that is in no window.
        /// </summary>
        private static void OnPlacementTargetPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            UIElement target = (UIElement)e.NewValue;
            UIElement oldTarget = (UIElement)e.OldValue;
            BKAttachedWindow window = (BKAttachedWindow)dependencyObject;

            // When the handlers were attached, clearing the target also clears Owner.
            if (target == null)
            {
                // Unsubscribe from old placement target
                if (window.subscribedToOwnerMove)
                {
                    window.Owner.Closing -= new System.ComponentModel.CancelEventHandler(window.Owner_Closing);
                    window.Owner.LocationChanged -= new System.EventHandler(window.Owner_LocationChanged);
                    oldTarget.LayoutUpdated -= new System.EventHandler(window.Owner_LocationChanged);
                    oldTarget.IsVisibleChanged -= new System.Windows.DependencyPropertyChangedEventHandler(window.PlacementTarget_Disappearing);
                    window.Owner = null;
                    window.subscribedToOwnerMove = false;
                }
            }
            else
            {
                // PlacementTarget already holds the new value here, so the handlers below attach
                // to the new target, while the removals act on the old target from e.OldValue.
                var owner = VisualTreeHelper.GetParent(target);
                // Walks up the parents until it reaches a Window or the top of the tree; a target
                // that is not yet inside a window's tree ends with null.
                while (!(owner is Window) && owner != null)
                {
                    owner = VisualTreeHelper.GetParent(owner);
                }

                // Still got owner1
                if (owner != null && window.Owner != null)
                {
                    // Never check a diferrent owner have we can get a problem after close the old owner is windows.close() called
                    if (window.Owner != (Window)owner)
                    {
                        // Unsubscribe from old owner
                        if (window.subscribedToOwnerMove)
                        {
                            // window.Owner still holds the old owner here, because it is replaced
                            // only after these removals.
                            window.Owner.Closing -= new System.ComponentModel.CancelEventHandler(window.Owner_Closing);
                            window.Owner.LocationChanged -= new System.EventHandler(window.Owner_LocationChanged);
                            oldTarget.LayoutUpdated -= new System.EventHandler(window.Owner_LocationChanged);
                            oldTarget.IsVisibleChanged -= new System.Windows.DependencyPropertyChangedEventHandler(window.PlacementTarget_Disappearing);
                        }
                        // Save owner
                        window.Owner = (Window)owner;
                        // Subscribe to new owner
                        window.Owner.Closing += new System.ComponentModel.CancelEventHandler(window.Owner_Closing);
                        // From here on the window follows the new owner's moves and closes when
                        // the new owner closes.
                        window.Owner.LocationChanged += new System.EventHandler(window.Owner_LocationChanged);
                        window.PlacementTarget.LayoutUpdated += new System.EventHandler(window.Owner_LocationChanged);
                        window.PlacementTarget.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(window.PlacementTarget_Disappearing);
                        window.subscribedToOwnerMove = true;
                    }
                    else if (!window.subscribedToOwnerMove)
                    {
                        // Subscribe to new owner
                        window.Owner.Closing += new System.ComponentModel.CancelEventHandler(window.Owner_Closing);
                        // Reached when Owner was set but the handlers were not, for example when
                        // Owner was set before the first target or after a target that was in no
                        // window.
                        window.Owner.LocationChanged += new System.EventHandler(window.Owner_LocationChanged);
                        window.PlacementTarget.LayoutUpdated += new System.EventHandler(window.Owner_LocationChanged);
                        window.PlacementTarget.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(window.PlacementTarget_Disappearing);
                        window.subscribedToOwnerMove = true;
                    }
                    else
                    {
                        // Same owner, new target: move the target handlers over
                        oldTarget.LayoutUpdated -= new System.EventHandler(window.Owner_LocationChanged);
                        oldTarget.IsVisibleChanged -= new System.Windows.DependencyPropertyChangedEventHandler(window.PlacementTarget_Disappearing);
                        window.PlacementTarget.LayoutUpdated += new System.EventHandler(window.Owner_LocationChanged);
                        window.PlacementTarget.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(window.PlacementTarget_Disappearing);
                    }
                }
                else if (owner != null)
                {
                    // Save owner
                    window.Owner = (Window)owner;
                    // Subscribe to owner
                    window.Owner.Closing += new System.ComponentModel.CancelEventHandler(window.Owner_Closing);
                    // With no previous Owner there are no owner handlers to remove, so this branch
                    // only adds them.
                    window.Owner.LocationChanged += new System.EventHandler(window.Owner_LocationChanged);
                    window.PlacementTarget.LayoutUpdated += new System.EventHandler(window.Owner_LocationChanged);
                    window.PlacementTarget.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(window.PlacementTarget_Disappearing);
                    window.subscribedToOwnerMove = true;
                }
                else if (window.subscribedToOwnerMove)
                {
                    // The new target is in no window: the handlers come off the old target and
                    // the owner, so a later target change or Unsubscribe does not miss them.
                    window.Owner.Closing -= new System.ComponentModel.CancelEventHandler(window.Owner_Closing);
                    window.Owner.LocationChanged -= new System.EventHandler(window.Owner_LocationChanged);
                    oldTarget.LayoutUpdated -= new System.EventHandler(window.Owner_LocationChanged);
                    oldTarget.IsVisibleChanged -= new System.Windows.DependencyPropertyChangedEventHandler(window.PlacementTarget_Disappearing);
                    window.subscribedToOwnerMove = false;
                }

                // Placement runs only when an owner was found. PlaceAttachedWindow itself also
                // needs the window loaded and docked and the target visible.
                if (owner != null)
                {
                    window.PlaceAttachedWindow();
                }
            }
        }
        /// <summary>
        /// Handles both the owner's moves and every layout pass of the target, since both events
        /// use this handler. Nothing happens while the owner is minimized.
        /// </summary>
        private void Owner_LocationChanged(object sender, EventArgs e)
        {
            if (this.Owner.WindowState != WindowState.Minimized)
            {
                // The flag makes OnLocationChanged ignore the moves that this placement causes.
                this.ownerMoved = true;
                this.PlaceAttachedWindow();
                this.ownerMoved = false;
            }
        }
        /// <summary>
        /// Detaches first, which clears PlacementTarget and Owner, so OnClosing then has no owner
        /// to activate. The window closes whether or not the owner's close is later cancelled.
        /// </summary>
        private void Owner_Closing(object sender, EventArgs e)
        {
            this.Unsubscribe();
            this.Close();
        }
        /// <summary>
        /// Hides the window on every change of the target's visibility, in either direction;
        /// nothing here shows it again.
        /// </summary>
        private void PlacementTarget_Disappearing(object sender, DependencyPropertyChangedEventArgs e)
        {
            Boolean isVisible = (Boolean)e.NewValue;
            this.Hide();
        }
        /// <summary>
        /// Runs only when the window is loaded and docked and has an owner and a visible target. It
        /// computes Left and Top from Placement and the alignments, moves the matching pointer,
        /// then checks whether the window fits on the target's monitor and may switch side or
        /// alignment.
        /// </summary>
        private void PlaceAttachedWindow()
        {
            // The primary screen's work-area width in pixels divided by the same width in WPF
            // units; for example, 2880 / 1920 = 1.5. Every pixel value below is divided by this
            // ratio, and the primary screen's ratio serves every monitor.
            Double ratio = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / SystemParameters.WorkArea.Width;
            if (this.IsLoaded && this.IsDocked && this.PlacementTarget != null && this.PlacementTarget.IsVisible && this.Owner != null)
            {
                try
                {
                    // The target's top-left corner in screen pixels.
                    System.Windows.Point position = this.PlacementTarget.PointToScreen(new Point(0,0));
                    // Bounds, in pixels, of the monitor that contains the target's top-left
                    // corner.
                    System.Drawing.Rectangle boundsScreen = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((Int32)position.X, (Int32)position.Y)).Bounds;
                    // Converts the monitor bounds to WPF units; for example, a monitor 2880 pixels
                    // wide at ratio 1.5 gives 1920 units.
                    Double bSCreenWidth = boundsScreen.Width / ratio;
                    Double bSCreenheight = boundsScreen.Height / ratio;
                    Double bSCreenLeft = boundsScreen.Left / ratio;
                    Double bSCreenTop = boundsScreen.Top / ratio;

                    Double relativePositionX = position.X / ratio;
                    Double relativePositionY = position.Y / ratio;

                    // These casts require the target to be a FrameworkElement; otherwise the
                    // exception handler below runs.
                    Double targetWidth = ((FrameworkElement)this.PlacementTarget).ActualWidth;
                    Double targetHeight = ((FrameworkElement)this.PlacementTarget).ActualHeight;

                    Double height = this.ActualHeight;
                    Double width = this.ActualWidth;

                    switch (this.Placement)
                    {
                        // Places the window below the target. Example with a target at x 300,
                        // target width 40 and window width 200: Left alignment gives Left 292,
                        // Right gives 300 + 8 - 200 + 40 = 148, and Center gives 300 - 100 + 20 =
                        // 220.
                        case PlacementMode.Bottom:
                            // X
                            switch (this.HorizontalAlignment)
                            {
                                case HorizontalAlignment.Left:
                                    this.Left = relativePositionX - horizontalOffset;
                                    // With Left alignment the pointer sits near the target's
                                    // middle; for a target width of 40 the left margin is
                                    // round(20) - 7 = 13. The -7 margin is on the side that faces
                                    // the target.
                                    this.part_PointerBottom.Margin = new Thickness(Math.Round(targetWidth / 2) - 7, -7, 0, 0);
                                    break;
                                case HorizontalAlignment.Right:
                                    this.Left = relativePositionX + horizontalOffset - width + targetWidth;
                                    this.part_PointerBottom.Margin = new Thickness(0, -7, Math.Round(targetWidth / 2) - 7, 0);
                                    break;
                                case HorizontalAlignment.Stretch:
                                case HorizontalAlignment.Center:
                                default:
                                    this.Left = relativePositionX - width / 2 + targetWidth / 2;
                                    this.part_PointerBottom.Margin = new Thickness(0, -7, 0, 0);
                                    break;
                            }
                            // Y
                            this.Top = relativePositionY + targetHeight;
                            break;
                        // Uses the same horizontal math as Bottom, but the window's bottom edge
                        // meets the target's top edge: Top = y - window height.
                        case PlacementMode.Top:
                            // X
                            switch (this.HorizontalAlignment)
                            {
                                case HorizontalAlignment.Left:
                                    this.Left = relativePositionX - horizontalOffset;
                                    this.part_PointerTop.Margin = new Thickness(Math.Round(targetWidth / 2) - 7, 0, 0, -7);
                                    break;
                                case HorizontalAlignment.Right:
                                    this.Left = relativePositionX + horizontalOffset - width + targetWidth;
                                    this.part_PointerTop.Margin = new Thickness(0, 0, Math.Round(targetWidth / 2) - 7, -7);
                                    break;
                                case HorizontalAlignment.Stretch:
                                case HorizontalAlignment.Center:
                                default:
                                    this.Left = relativePositionX - width / 2 + targetWidth / 2;
                                    this.part_PointerTop.Margin = new Thickness(0, 0, 0, -7);
                                    break;
                            }
                            // Y
                            this.Top = relativePositionY - height;
                            break;
                        // The window's right edge meets the target's left edge. The vertical math
                        // mirrors the horizontal math above, using verticalOffset and heights in
                        // place of horizontalOffset and widths.
                        case PlacementMode.Left:
                            // Y
                            switch (this.VerticalAlignment)
                            {
                                case VerticalAlignment.Top:
                                    this.Top = relativePositionY - verticalOffset;
                                    this.part_PointerLeft.Margin = new Thickness(0, Math.Round(targetHeight / 2) - 7, -7, 0);
                                    break;
                                case VerticalAlignment.Bottom:
                                    this.Top = relativePositionY + verticalOffset - height + targetHeight;
                                    this.part_PointerLeft.Margin = new Thickness(0, 0, -7, Math.Round(targetHeight / 2) - 7);
                                    break;
                                case VerticalAlignment.Stretch:
                                case VerticalAlignment.Center:
                                default:
                                    this.Top = relativePositionY - height / 2 + targetHeight / 2;
                                    this.part_PointerLeft.Margin = new Thickness(0, 0, -7, 0);
                                    break;
                            }
                            // X
                            this.Left = relativePositionX - width;
                            break;
                        // The window's left edge meets the target's right edge: Left = x + target
                        // width.
                        case PlacementMode.Right:
                            // Y
                            switch (this.VerticalAlignment)
                            {
                                case VerticalAlignment.Top:
                                    this.Top = relativePositionY - verticalOffset;
                                    this.part_PointerRight.Margin = new Thickness(-7, Math.Round(targetHeight / 2) - 7, 0, 0);
                                    break;
                                case VerticalAlignment.Bottom:
                                    this.Top = relativePositionY + verticalOffset - height + targetHeight;
                                    this.part_PointerRight.Margin = new Thickness(-7, 0, 0, Math.Round(targetHeight / 2) - 7);
                                    break;
                                case VerticalAlignment.Stretch:
                                case VerticalAlignment.Center:
                                default:
                                    this.Top = relativePositionY - height / 2 + targetHeight / 2;
                                    this.part_PointerRight.Margin = new Thickness(-7, 0, 0, 0);
                                    break;
                            }
                            // X
                            this.Left = relativePositionX + targetWidth;
                            break;
                    }

                    // Screen bounds were converted to WPF units above, matching Left and Top.
                    Double left = this.Left - bSCreenLeft;
                    // left and top are now relative to the monitor's corner; for example, Left
                    // 2000 on a monitor that starts at 1920 gives left 80.
                    Double top = this.Top - bSCreenTop;

                    // The target position is made relative to the same corner so that the room
                    // checks below compare like with like.
                    relativePositionX = relativePositionX - bSCreenLeft;
                    relativePositionY = relativePositionY - bSCreenTop;

                    // The run that follows a swap clears the flag and skips the fit checks.
                    if (isSwappingPlaces)
                    {
                        isSwappingPlaces = false;
                    }
                    else if (this.AutoSwapPlacement)
                    {

                        // Vertical
                        if (top < 0)
                        {
                            // The window extends above the monitor's top. With Top placement it
                            // flips to Bottom only if the space below the target is larger than
                            // the window's height.
                            if (this.Placement == PlacementMode.Top && bSCreenheight - relativePositionY - targetHeight > height)
                            {
                                isSwappingPlaces = true;
                                // Setting Placement does not re-place the window, because its
                                // callback is empty. Setting an alignment does: it re-enters this
                                // method with the flag set, which applies the new alignment and
                                // clears the flag before the horizontal check here runs.
                                this.Placement = PlacementMode.Bottom;
                            }
                            else if (this.VerticalAlignment == VerticalAlignment.Bottom && bSCreenheight - relativePositionY - targetHeight / 2 > height / 2)
                            {
                                // Otherwise a Bottom alignment moves to Center, or a Center
                                // alignment moves to Top, each only if there is room below. These
                                // checks use VerticalAlignment whatever the Placement is.
                                isSwappingPlaces = true;
                                this.VerticalAlignment = VerticalAlignment.Center;
                            }
                            else if (this.VerticalAlignment == VerticalAlignment.Center && bSCreenheight - relativePositionY > height)
                            {
                                isSwappingPlaces = true;
                                this.VerticalAlignment = VerticalAlignment.Top;
                            }
                        }
                        else if (top + height > bSCreenheight)
                        {
                            // Example: monitor height 1080, target at y 1000 with height 30, and a
                            // window 200 high placed at the Bottom. Then top is 1030, 1030 + 200
                            // exceeds 1080, and 1000 > 200, so Placement becomes Top.
                            if (this.Placement == PlacementMode.Bottom && relativePositionY > height)
                            {
                                isSwappingPlaces = true;
                                this.Placement = PlacementMode.Top;
                            }
                            else if (this.VerticalAlignment == VerticalAlignment.Top && relativePositionY + targetHeight / 2 > height / 2)
                            {
                                // Otherwise a Top alignment moves to Center, or a Center alignment
                                // moves to Bottom, each only if there is room above.
                                isSwappingPlaces = true;
                                this.VerticalAlignment = VerticalAlignment.Center;
                            }
                            else if (this.VerticalAlignment == VerticalAlignment.Center && relativePositionY + targetHeight > height)
                            {
                                isSwappingPlaces = true;
                                this.VerticalAlignment = VerticalAlignment.Bottom;
                            }
                        }

                        // Horizontal
                        if (left < 0)
                        {
                            // The window extends past the monitor's left edge. Left placement
                            // flips to Right, or a Right alignment moves to Center, or a Center
                            // alignment moves to Left, each only when the space to the right is
                            // large enough.
                            if (this.Placement == PlacementMode.Left && bSCreenWidth - relativePositionX - targetWidth > width)
                            {
                                isSwappingPlaces = true;
                                this.Placement = PlacementMode.Right;
                            }
                            else if (this.HorizontalAlignment == HorizontalAlignment.Right && bSCreenWidth - relativePositionX - targetWidth / 2 > width / 2)
                            {
                                isSwappingPlaces = true;
                                this.HorizontalAlignment = HorizontalAlignment.Center;
                            }
                            else if (this.HorizontalAlignment == HorizontalAlignment.Center && bSCreenWidth - relativePositionX > width)
                            {
                                isSwappingPlaces = true;
                                this.HorizontalAlignment = HorizontalAlignment.Left;
                            }
                        }
                        else if (left + width > bSCreenWidth)
                        {
                            // The window extends past the right edge. Right placement flips to
                            // Left, or a Left alignment moves to Center, or a Center alignment
                            // moves to Right, each only when there is room to the left.
                            if (this.Placement == PlacementMode.Right && relativePositionX > width)
                            {
                                isSwappingPlaces = true;
                                this.Placement = PlacementMode.Left;
                            }
                            else if (this.HorizontalAlignment == HorizontalAlignment.Left && relativePositionX + targetWidth / 2 > width / 2)
                            {
                                isSwappingPlaces = true;
                                this.HorizontalAlignment = HorizontalAlignment.Center;
                            }
                            else if (this.HorizontalAlignment == HorizontalAlignment.Center && relativePositionX + targetWidth > width)
                            {
                                isSwappingPlaces = true;
                                this.HorizontalAlignment = HorizontalAlignment.Right;
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure stores its message in Tag and stops tracking: Unsubscribe
                    // detaches the handlers and, if they were attached, clears the target and
                    // Owner.
                    this.Tag = ex.Message;
                    this.Unsubscribe();
                    // If Unsubscribe already cleared the target, this assignment changes nothing;
                    // otherwise it clears a target whose handlers were never attached.
                    this.PlacementTarget = null;
                }
            }
        }
    }
}
