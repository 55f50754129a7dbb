/*
 * Wraps a MediaElement taken from the control template and keeps the public IsPlaying,
 * PositionInSeconds, Volume and IsMuted values in step with it. Property-changed callbacks drive
 * the inner player: IsPlaying calls Play or Pause, and PositionInSeconds seeks while paused. While
 * playing, a System.Timers timer attached in Play and detached in Pause copies the media position
 * back into PositionInSeconds on the dispatcher. The paused flag decides which side leads, so the
 * two directions never both write at once. Template parts are found in OnApplyTemplate, and Loaded
 * and Unloaded release and restore the source and handlers. The end of the media is caught by the
 * timer or by MediaEnded, and both go through RestartOrStopAtEnd.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Templated media player wrapping a MediaElement. IsPlaying, PositionInSeconds and Volume are
    /// the public state; template parts are optional and every use checks them for null.
    /// </summary>
    public class BKMediaElement : Control
    {
        /// <summary>
        /// The inner player; every playback, position and duration read goes through it. When the
        /// template has no PART_MediaElement it stays null, and Play, Pause, rewind and seeking all
        /// do nothing.
        /// </summary>
        private MediaElement part_MediaElement;
        /// <summary>
        /// Seek slider measured in seconds; MediaOpened sets its Maximum, and its mouse handlers
        /// pause playback while the thumb is dragged.
        /// </summary>
        private BKSlider part_Slider;
        /// <summary>
        /// Its visibility decides whether the mouse wheel changes Volume; moving it above zero
        /// clears IsMuted.
        /// </summary>
        private BKSlider part_VolumeSlider;
        /// <summary>
        /// Both text blocks use mm:ss, or hh:mm:ss when the media's duration has an hours part
        /// above zero.
        /// </summary>
        private BKToolBarTextBlock part_NaturalDurationText;
        private BKToolBarTextBlock part_PositionText;
        /// <summary>
        /// Close switches Mode to VideoThumbnail, overlay switches it to Video, and rewind resets
        /// the position to zero.
        /// </summary>
        private Button part_CloseButton;
        private Button part_Overlay;
        private Button part_RewindButton;

        public static readonly DependencyProperty BalanceProperty =
            DependencyProperty.Register("Balance", typeof(double), typeof(BKMediaElement), new PropertyMetadata(0.0));

        public static readonly DependencyProperty CanPauseProperty =
            DependencyProperty.Register("CanPause", typeof(bool), typeof(BKMediaElement), new PropertyMetadata(true));

        /// <summary>
        /// Any change, on or off, recomputes VolumeRange; e.g. unmuting at Volume 0.8 gives 3.
        /// </summary>
        public static readonly DependencyProperty IsMutedProperty =
            DependencyProperty.Register("IsMuted", typeof(bool), typeof(BKMediaElement), new PropertyMetadata(false, OnIsMutedPropertyChanged));

        public static readonly DependencyProperty LoadedBehaviorProperty =
            DependencyProperty.Register("LoadedBehavior", typeof(MediaState), typeof(BKMediaElement), new PropertyMetadata(MediaState.Manual));

        /// <summary>
        /// Its callback seeks the inner player only while paused, and it always refreshes the
        /// position text once the duration is known.
        /// </summary>
        public static readonly DependencyProperty PositionInSecondsProperty =
            DependencyProperty.Register("PositionInSeconds", typeof(double), typeof(BKMediaElement), new PropertyMetadata(0.0, OnPositionInSecondsPropertyChanged));

        public static readonly DependencyProperty ScrubbingEnabledProperty =
            DependencyProperty.Register("ScrubbingEnabled", typeof(bool), typeof(BKMediaElement), new PropertyMetadata(true));

        /// <summary>
        /// Binds two-way by default. Its callback stops and rewinds, then loads the new Uri into
        /// the inner player or, for null, releases the media and detaches the part handlers.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(Uri), typeof(BKMediaElement), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSourcePropertyChanged));

        public static readonly DependencyProperty VolumeProperty =
            DependencyProperty.Register("Volume", typeof(double), typeof(BKMediaElement), new PropertyMetadata(0.50, OnVolumePropertyChanged));

        /// <summary>
        /// The default Volume of 0.50 falls in the 0.33 to 0.66 band, so this default of 2 already
        /// matches it before any callback runs.
        /// </summary>
        internal static readonly DependencyProperty VolumeRangeProperty =
            DependencyProperty.Register("VolumeRange", typeof(int), typeof(BKMediaElement), new PropertyMetadata(2));

        public static readonly DependencyProperty LoopProperty =
            DependencyProperty.Register("Loop", typeof(bool), typeof(BKMediaElement), new PropertyMetadata(false));

        /// <summary>
        /// Its callback calls Play or Pause. If Play's guard fails because the control is not
        /// loaded, has no media part or has no Source, IsPlaying stays true without playback; a
        /// later Loaded calls Play for that case.
        /// </summary>
        public static readonly DependencyProperty IsPlayingProperty =
            DependencyProperty.Register("IsPlaying", typeof(bool), typeof(BKMediaElement), new PropertyMetadata(false, OnIsPlayingPropertyChanged));

        /// <summary>
        /// Defaults to Audio. A change while playing stops and rewinds, and
        /// Part_MediaElement_Loaded reads it to choose between autoplay and a paused first frame.
        /// </summary>
        public static readonly DependencyProperty ModeProperty =
            DependencyProperty.Register("Mode", typeof(BKMediaElementMode), typeof(BKMediaElement), new PropertyMetadata(BKMediaElementMode.Audio, OnModePropertyChanged));

        public static readonly DependencyProperty RotationAngleProperty =
            DependencyProperty.Register("RotationAngle", typeof(double), typeof(BKMediaElement), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ShowTransportControlsOnVideoProperty =
            DependencyProperty.Register("ShowTransportControlsOnVideo", typeof(bool), typeof(BKMediaElement), new PropertyMetadata(false));

        /// <summary>
        /// A routed event of this control, separate from MediaElement.MediaEndedEvent even though
        /// it has the same name. OnMediaEnded raises it after the inner player's event bubbles up,
        /// so raising it does not call OnMediaEnded again.
        /// </summary>
        public static readonly RoutedEvent MediaEndedEvent =
            EventManager.RegisterRoutedEvent("MediaEnded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKMediaElement));

        /// <summary>
        /// Starts true so PositionInSeconds changes seek the inner MediaElement until Play runs.
        /// </summary>
        private bool paused = true;
        /// <summary>
        /// Runs on a thread-pool thread, so Timer_Tick marshals back to the dispatcher before
        /// touching any element.
        /// </summary>
        private Timer timer = new Timer(1000);

        /// <summary>
        /// These flags record which handlers are attached, so RemoveEventHandlers never detaches
        /// what was never added.
        /// </summary>
        private bool addedMediaOpened;
        private bool addedMediaLoaded;
        private bool addedSliderMouseDown;
        private bool addedVolumeSliderValueChanged;
        private bool addedCloseButtonClick;
        private bool addedOverlayButtonClick;
        private bool addedRewindButtonClick;
        /// <summary>
        /// False until the first Loaded. OnLoaded uses it to tell the first load apart from a
        /// reload after Unloaded.
        /// </summary>
        private bool pastInitialLoad;
        /// <summary>
        /// Set on slider mouse down only when the press paused running playback, and cleared again
        /// when the mouse is released.
        /// </summary>
        private bool continueOnSliderMouseUp;
        /// <summary>
        /// Timer_Tick skips UpdateMediaProgress while this is true.
        /// </summary>
        private bool jumpOverTimeTickOnce;


        public BKMediaElement()
        {
            // Registered with handledEventsToo so Loaded, Unloaded, MediaEnded and mouse wheel
            // arrive even when a child marks them handled.
            AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnLoaded), true);
            AddHandler(FrameworkElement.UnloadedEvent, new RoutedEventHandler(OnUnloaded), true);
            // Listens for the inner MediaElement's event bubbling up from the template; this
            // control's own MediaEndedEvent is raised from the handler.
            AddHandler(MediaElement.MediaEndedEvent, new RoutedEventHandler(OnMediaEnded), true);
            AddHandler(UIElement.MouseWheelEvent, new MouseWheelEventHandler(OnMouseWheel), true);
        }

        static BKMediaElement()
        {
            // Points WPF's style lookup at the theme style keyed by this type, which supplies the
            // template and its PART_ children.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKMediaElement), new FrameworkPropertyMetadata(typeof(BKMediaElement)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Detaches from the previous template's parts before the fields are overwritten;
            // otherwise old parts would keep calling into this control.
            RemoveEventHandlers();
            // The as casts leave a field null when a part is missing or has a different type;
            // later code then skips that part.
            part_MediaElement = GetTemplateChild("PART_MediaElement") as MediaElement;
            part_Slider = GetTemplateChild("PART_Slider") as BKSlider;
            part_VolumeSlider = GetTemplateChild("PART_VolumeSlider") as BKSlider;
            part_NaturalDurationText = GetTemplateChild("PART_NaturalDurationText") as BKToolBarTextBlock;
            part_PositionText = GetTemplateChild("PART_PositionText") as BKToolBarTextBlock;
            part_CloseButton = GetTemplateChild("PART_CloseButton") as Button;
            part_Overlay = GetTemplateChild("PART_Overlay") as Button;
            part_RewindButton = GetTemplateChild("PART_RewindButton") as Button;
            AddEventHandlers();
            // A Source set before the template existed is only pushed to the inner MediaElement
            // here.
            AssignSourceToMediaElement();
        }

        /// <summary>
        /// Subscribes only to parts that exist and sets a flag for each one. Every caller runs
        /// RemoveEventHandlers first, so no handler is attached twice by these calls.
        /// </summary>
        private void AddEventHandlers()
        {
            if (part_MediaElement != null)
            {
                part_MediaElement.MediaOpened += Part_MediaElement_MediaOpened;
                part_MediaElement.Loaded += Part_MediaElement_Loaded;
                addedMediaOpened = true;
                addedMediaLoaded = true;
            }
            if (part_Slider != null)
            {
                part_Slider.PreviewMouseDown += Part_Slider_PreviewMouseDown;
                part_Slider.PreviewMouseUp += Part_Slider_PreviewMouseUp;
                part_Slider.PreviewTrackMouseDown += Part_Slider_PreviewTrackMouseDown;
                part_Slider.PreviewTrackMouseUp += Part_Slider_PreviewTrackMouseUp;
                // A single flag covers all four slider handlers, because they are always added and
                // removed together.
                addedSliderMouseDown = true;
            }
            if (part_VolumeSlider != null)
            {
                part_VolumeSlider.ValueChanged += Part_VolumeSlider_ValueChanged;
                addedVolumeSliderValueChanged = true;
            }
            if (part_CloseButton != null)
            {
                part_CloseButton.Click += Part_CloseButton_Click;
                addedCloseButtonClick = true;
            }
            if (part_Overlay != null)
            {
                part_Overlay.Click += Part_Overlay_Click;
                addedOverlayButtonClick = true;
            }
            if (part_RewindButton != null)
            {
                part_RewindButton.Click += Part_RewindButton_Click;
                addedRewindButtonClick = true;
            }
        }

        /// <summary>
        /// Each detach is guarded by both the part and its flag, so a repeat call, or a call before
        /// any AddEventHandlers, does nothing. It detaches from whatever parts the fields hold at
        /// the moment it runs.
        /// </summary>
        private void RemoveEventHandlers()
        {
            if (part_MediaElement != null && addedMediaOpened)
            {
                part_MediaElement.MediaOpened -= Part_MediaElement_MediaOpened;
                addedMediaOpened = false;
            }
            if (part_MediaElement != null && addedMediaLoaded)
            {
                part_MediaElement.Loaded -= Part_MediaElement_Loaded;
                addedMediaLoaded = false;
            }
            if (part_Slider != null && addedSliderMouseDown)
            {
                part_Slider.PreviewMouseDown -= Part_Slider_PreviewMouseDown;
                part_Slider.PreviewMouseUp -= Part_Slider_PreviewMouseUp;
                part_Slider.PreviewTrackMouseDown -= Part_Slider_PreviewTrackMouseDown;
                part_Slider.PreviewTrackMouseUp -= Part_Slider_PreviewTrackMouseUp;
                addedSliderMouseDown = false;
            }
            if (part_VolumeSlider != null && addedVolumeSliderValueChanged)
            {
                part_VolumeSlider.ValueChanged -= Part_VolumeSlider_ValueChanged;
                addedVolumeSliderValueChanged = false;
            }
            if (part_CloseButton != null && addedCloseButtonClick)
            {
                part_CloseButton.Click -= Part_CloseButton_Click;
                addedCloseButtonClick = false;
            }
            if (part_Overlay != null && addedOverlayButtonClick)
            {
                part_Overlay.Click -= Part_Overlay_Click;
                addedOverlayButtonClick = false;
            }
            if (part_RewindButton != null && addedRewindButtonClick)
            {
                part_RewindButton.Click -= Part_RewindButton_Click;
                addedRewindButtonClick = false;
            }
        }

        #region Interface

        public double Balance
        {
            get { return (double)GetValue(BalanceProperty); }
            set { SetValue(BalanceProperty, value); }
        }

        public bool CanPause
        {
            get { return (bool)GetValue(CanPauseProperty); }
            set { SetValue(CanPauseProperty, value); }
        }

        static void OnIsMutedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKMediaElement mediaElement = d as BKMediaElement;
            if (mediaElement != null)
            {
                mediaElement.UpdateVolumeRange();
            }
        }

        public bool IsMuted
        {
            get { return (bool)GetValue(IsMutedProperty); }
            set { SetValue(IsMutedProperty, value); }
        }

        public MediaState LoadedBehavior
        {
            get { return (MediaState)GetValue(LoadedBehaviorProperty); }
            set { SetValue(LoadedBehaviorProperty, value); }
        }

        static void OnPositionInSecondsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A direct cast, so a wrong owner type throws instead of being skipped by the null
            // check.
            BKMediaElement mediaElement = (BKMediaElement)d;
            double positionInSeconds = (double)e.NewValue;
            if (mediaElement != null)
            {
                // Both parts are required, so without PART_PositionText even the seek is skipped.
                if (mediaElement.part_PositionText != null && mediaElement.part_MediaElement != null)
                {
                    // Only seeks while paused; during playback the timer writes this property from
                    // the media position, and seeking back here would stutter playback.
                    if (mediaElement.paused)
                    {
                        // Skips the seek when the player is already at the requested second, so
                        // equal values cause no extra seek.
                        if (mediaElement.part_MediaElement.Position.TotalSeconds != positionInSeconds)
                        {
                            mediaElement.part_MediaElement.Position = TimeSpan.FromSeconds(positionInSeconds);
                        }
                    }
                    // Text is left unchanged until the duration is known. Hours above zero switch
                    // to hh:mm:ss, e.g. 3725 s shows 01:02:05, while 125 s shows 02:05.
                    if (mediaElement.part_MediaElement.NaturalDuration.HasTimeSpan == true)
                    {
                        if (mediaElement.part_MediaElement.NaturalDuration.TimeSpan.Hours > 0)
                        {
                            mediaElement.part_PositionText.Text = TimeSpan.FromSeconds(positionInSeconds).ToString(@"hh\:mm\:ss");
                        }
                        else
                        {
                            mediaElement.part_PositionText.Text = TimeSpan.FromSeconds(positionInSeconds).ToString(@"mm\:ss");
                        }
                    }
                }
            }
        }

        public double PositionInSeconds
        {
            get { return (double)GetValue(PositionInSecondsProperty); }
            set { SetValue(PositionInSecondsProperty, value); }
        }

        public bool ScrubbingEnabled
        {
            get { return (bool)GetValue(ScrubbingEnabledProperty); }
            set { SetValue(ScrubbingEnabledProperty, value); }
        }

        static void OnSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKMediaElement mediaElement = d as BKMediaElement;
            if (mediaElement != null)
            {
                // Any source change stops playback and rewinds before the new media is loaded.
                mediaElement.IsPlaying = false;
                mediaElement.PositionInSeconds = 0;
                if ((Uri)e.NewValue != null)
                {
                    mediaElement.AssignSourceToMediaElement();
                    // Going from null to a Uri re-attaches handlers, because setting Source to
                    // null removes them below.
                    if (e.OldValue == null)
                    {
                        mediaElement.RemoveEventHandlers();
                        mediaElement.AddEventHandlers();
                    }
                }
                else
                {
                    // The player is stopped and emptied before its handlers are detached. The
                    // null-to-Uri branch above attaches them again later.
                    mediaElement.ReleaseSourceFromMediaElement();
                    mediaElement.RemoveEventHandlers();
                }
            }
        }

        public Uri Source
        {
            get { return (Uri)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        static void OnVolumePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKMediaElement mediaElement = d as BKMediaElement;
            if (mediaElement != null)
            {
                // Raising the volume while muted only unmutes; the IsMuted callback then refreshes
                // VolumeRange, so returning here skips a redundant update.
                if ((double)e.NewValue > 0 && mediaElement.IsMuted == true)
                {
                    mediaElement.IsMuted = false;
                    return;
                }
                // Reached for every change except an unmute; e.g. setting 0 while muted keeps
                // VolumeRange at 0.
                mediaElement.UpdateVolumeRange();
            }
        }

        public double Volume
        {
            get { return (double)GetValue(VolumeProperty); }
            set { SetValue(VolumeProperty, value); }
        }

        internal int VolumeRange
        {
            get { return (int)GetValue(VolumeRangeProperty); }
            set { SetValue(VolumeRangeProperty, value); }
        }

        public bool Loop
        {
            get { return (bool)GetValue(LoopProperty); }
            set { SetValue(LoopProperty, value); }
        }

        static void OnIsPlayingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Play and Pause each write IsPlaying back to the value it already has, which does not
            // raise this callback again.
            BKMediaElement mediaElement = (BKMediaElement)d;
            bool isPlaying = (bool)e.NewValue;
            if (mediaElement != null)
            {
                if (isPlaying == true)
                {
                    mediaElement.Play();
                }
                else
                {
                    mediaElement.Pause();
                }
            }
        }

        public bool IsPlaying
        {
            get { return (bool)GetValue(IsPlayingProperty); }
            set { SetValue(IsPlayingProperty, value); }
        }

        static void OnModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKMediaElement mediaElement = d as BKMediaElement;
            if (mediaElement != null)
            {
                // Only a running player is stopped and rewound; when stopped, the new Mode is just
                // stored.
                if (mediaElement.IsPlaying == true)
                {
                    mediaElement.IsPlaying = false;
                    mediaElement.PositionInSeconds = 0;
                }
            }
        }

        public BKMediaElementMode Mode
        {
            get { return (BKMediaElementMode)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        public double RotationAngle
        {
            get { return (double)GetValue(RotationAngleProperty); }
            set { SetValue(RotationAngleProperty, value); }
        }

        public bool ShowTransportControlsOnVideo
        {
            get { return (bool)GetValue(ShowTransportControlsOnVideoProperty); }
            set { SetValue(ShowTransportControlsOnVideoProperty, value); }
        }

        #endregion
        #region Events

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The first Loaded is skipped because OnApplyTemplate has already wired everything;
            // later Loaded events follow an Unloaded that released the source and handlers.
            if (pastInitialLoad == true)
            {
                RemoveEventHandlers();
                AddEventHandlers();
                AssignSourceToMediaElement();
                if (IsPlaying == true)
                {
                    // Play is called directly because IsPlaying is already true, so setting it
                    // again would not fire its callback.
                    Play();
                }
            }
            else
            {
                pastInitialLoad = true;
            }
        }

        /// <summary>
        /// Stops the timer directly rather than through Pause, so IsPlaying keeps its value and
        /// OnLoaded can resume playback after a reload. Releasing the source also stops the inner
        /// player.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            timer.Stop();
            timer.Elapsed -= Timer_Tick;
            paused = true;
            ReleaseSourceFromMediaElement();
            RemoveEventHandlers();
        }

        /// <summary>
        /// Only a control that is still playing is restarted or stopped; the control's own
        /// MediaEnded is raised in every case, after that handling.
        /// </summary>
        private void OnMediaEnded(object sender, RoutedEventArgs e)
        {
            if (IsPlaying == true)
            {
                RestartOrStopAtEnd();
            }
            RaiseEvent(new RoutedEventArgs(MediaEndedEvent, this));
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel only changes volume while the volume slider is visible, in steps of 0.05
            // clamped to 0..1; e.g. 0.97 up gives 1, 0.03 down gives 0.
            if (part_VolumeSlider != null && part_VolumeSlider.IsVisible == true)
            {
                if (e.Delta > 0)
                {
                    if (Volume <= 0.95)
                    {
                        // e.g. 0.40 becomes 0.45 up, and 0.40 becomes 0.35 down.
                        Volume = Volume + 0.05;
                    }
                    else
                    {
                        Volume = 1;
                    }
                }
                else
                {
                    if (Volume >= 0.05)
                    {
                        Volume = Volume - 0.05;
                    }
                    else
                    {
                        Volume = 0;
                    }
                }
            }
        }

        private void Part_RewindButton_Click(object sender, RoutedEventArgs e)
        {
            if (IsLoaded == true && part_MediaElement != null && Source != null)
            {
                // Toggling IsPlaying around the reset lets Pause stop the timer so
                // PositionInSeconds seeks the media, then Play restarts from zero.
                if (IsPlaying == true)
                {
                    IsPlaying = false;
                    PositionInSeconds = 0;
                    IsPlaying = true;
                }
                else
                {
                    // While paused, the property callback performs the seek to zero.
                    PositionInSeconds = 0;

                }
            }
        }

        private void Part_Overlay_Click(object sender, RoutedEventArgs e)   //Overlay show controls
        {
            // Setting Mode while playing stops and rewinds through OnModePropertyChanged.
            Mode = BKMediaElementMode.Video;
        }

        private void Part_CloseButton_Click(object sender, RoutedEventArgs e)   //Overlay Close Button
        {
            Mode = BKMediaElementMode.VideoThumbnail;
        }

        private void Part_Slider_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IsLoaded == true && part_MediaElement != null && Source != null)
            {
                if (IsPlaying == true)
                {
                    continueOnSliderMouseUp = true;
                    // Pauses directly so dragging the thumb does not fight timer updates; the flag
                    // resumes playback on mouse up.
                    Pause();
                }
                else
                {
                    continueOnSliderMouseUp = false;
                }
            }
        }

        /// <summary>
        /// Playback resumes only when the matching mouse down paused it; Play continues from the
        /// current PositionInSeconds.
        /// </summary>
        private void Part_Slider_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (IsLoaded == true && part_MediaElement != null && Source != null)
            {
                if (continueOnSliderMouseUp == true)
                {
                    continueOnSliderMouseUp = false;
                    Play();
                }
            }
        }

        private void Part_Slider_PreviewTrackMouseDown(object sender, RoutedEventArgs e)
        {
            if (IsLoaded == true && part_MediaElement != null && Source != null)
            {
                // Seeks immediately only while playing; when paused the slider binding is expected
                // to drive PositionInSeconds, which seeks itself.
                if (IsPlaying == true)
                {
                    // Both are written because, with paused false, the property callback alone
                    // would only update the text and not seek.
                    part_MediaElement.Position = TimeSpan.FromSeconds(part_Slider.Value);
                    PositionInSeconds = part_Slider.Value;
                }
            }
        }

        private void Part_Slider_PreviewTrackMouseUp(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Handles input on the slider itself, in the same way that OnVolumePropertyChanged unmutes
        /// for Volume writes.
        /// </summary>
        private void Part_VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (part_VolumeSlider != null)
            {
                if (part_VolumeSlider.Value > 0 && IsMuted == true)
                {
                    IsMuted = false;
                }
            }
        }

        private void Part_MediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            if (IsLoaded == true && part_MediaElement != null)
            {
                // Media without a known length keeps the previous timer interval, slider range and
                // texts.
                if (part_MediaElement.NaturalDuration.HasTimeSpan == true)
                {
                    // Tick rate follows length: the Minutes component above 5 gives 1 s, above 1
                    // gives 250 ms, otherwise 100 ms. Minutes excludes hours, so 1 h 2 min counts
                    // as 2.
                    if (part_MediaElement.NaturalDuration.TimeSpan.Minutes > 5)
                    {
                        timer.Interval = 1000;
                    }
                    else if (part_MediaElement.NaturalDuration.TimeSpan.Minutes > 1)
                    {
                        timer.Interval = 250;
                    }
                    else
                    {
                        timer.Interval = 100;
                    }

                    if (part_Slider != null)
                    {
                        // Slider units are seconds, matching PositionInSeconds.
                        part_Slider.Maximum = part_MediaElement.NaturalDuration.TimeSpan.TotalSeconds;
                    }
                    if (part_PositionText != null && part_MediaElement != null)
                    {
                        if (part_MediaElement.NaturalDuration.TimeSpan.Hours > 0)
                        {
                            // Shows the current PositionInSeconds, which is 0 right after a source
                            // change.
                            part_PositionText.Text = TimeSpan.FromSeconds(PositionInSeconds).ToString(@"hh\:mm\:ss");
                        }
                        else
                        {
                            part_PositionText.Text = TimeSpan.FromSeconds(PositionInSeconds).ToString(@"mm\:ss");
                        }
                    }
                    if (part_NaturalDurationText != null)
                    {
                        if (part_MediaElement.NaturalDuration.TimeSpan.Hours > 0)
                        {
                            part_NaturalDurationText.Text = part_MediaElement.NaturalDuration.TimeSpan.ToString(@"hh\:mm\:ss");
                        }
                        else
                        {
                            // e.g. 185 seconds shows 03:05.
                            part_NaturalDurationText.Text = part_MediaElement.NaturalDuration.TimeSpan.ToString(@"mm\:ss");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the inner player's own Loaded event; it is attached only when part_MediaElement
        /// exists. Video mode starts playback, while the other modes open the media and stay
        /// paused.
        /// </summary>
        private void Part_MediaElement_Loaded(object sender, RoutedEventArgs e)
        {
            // Forced to Manual so the Play and Pause calls below and in Play() control the media.
            part_MediaElement.LoadedBehavior = MediaState.Manual;
            if (Mode == BKMediaElementMode.Video)
            {
                // Goes through the IsPlaying callback to Play, which does nothing until this
                // control is loaded.
                IsPlaying = true;
            }
            if (Mode == BKMediaElementMode.VideoThumbnail)
            {
                // Play then Pause loads the media and renders the first frame without playing it.
                part_MediaElement.Play();
                part_MediaElement.Pause();
            }
            // Audio mode preloads the media just as VideoThumbnail does, without playing it.
            if (Mode == BKMediaElementMode.Audio)
            {
                part_MediaElement.Play();
                part_MediaElement.Pause();
            }
        }

        /// <summary>
        /// BeginInvoke queues the update without waiting, so a tick that fires just before Pause
        /// can still run afterwards. UpdateMediaProgress then returns early because IsPlaying is
        /// false.
        /// </summary>
        private void Timer_Tick(object sender, ElapsedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (jumpOverTimeTickOnce == false)
                {
                    UpdateMediaProgress();
                }
            }), null);
        }

        #endregion
        #region Methods

        /// <summary>
        /// Copies the player position into PositionInSeconds on each tick. Because paused is false
        /// during playback, that write only refreshes the text and does not seek.
        /// </summary>
        private void UpdateMediaProgress()
        {
            if (IsPlaying == false)
            {
                return;
            }
            if (part_Slider != null)
            {
                // The position is copied only when a seek slider exists.
                PositionInSeconds = part_MediaElement.Position.TotalSeconds;
            }
            if (part_MediaElement != null)
            {
                if (part_MediaElement.NaturalDuration.HasTimeSpan == true)
                {
                    // End is detected when the position reaches the duration, or by MediaEnded.
                    if (part_MediaElement.Position.TotalSeconds >= part_MediaElement.NaturalDuration.TimeSpan.TotalSeconds)
                    {
                        // e.g. at 185 s of a 185 s track, playback restarts or stops.
                        RestartOrStopAtEnd();
                    }
                }
            }
        }

        /// <summary>At the end of the media: from the start again when looping, else stopped.</summary>
        private void RestartOrStopAtEnd()
        {
            if (Loop == true)
            {
                // Pause sets paused, the zero then seeks through the PositionInSeconds callback,
                // and Play starts from the beginning.
                IsPlaying = false;
                PositionInSeconds = 0;
                IsPlaying = true;
            }
            else
            {
                IsPlaying = false;
            }
        }

        #endregion
        #region Handler

        /// <summary>
        /// A CLR wrapper so that handlers can be added with += to the bubbling routed event.
        /// </summary>
        public event RoutedEventHandler MediaEnded
        {
            add { AddHandler(MediaEndedEvent, value); }
            remove { RemoveHandler(MediaEndedEvent, value); }
        }

        /// <summary>
        /// Any old media is released first. Play followed by Pause then opens the new Source and
        /// leaves it paused, ready for the next Play. When no media part exists yet,
        /// OnApplyTemplate calls this again later.
        /// </summary>
        private void AssignSourceToMediaElement()
        {
            if (part_MediaElement != null)
            {
                if (part_MediaElement.Source != null)
                {
                    ReleaseSourceFromMediaElement();
                }
                if (Source != null)
                {
                    part_MediaElement.Source = Source;
                    part_MediaElement.Play();
                    part_MediaElement.Pause();
                }
            }
        }

        private void ReleaseSourceFromMediaElement()
        {
            if (part_MediaElement != null)
            {
                // Stops first so the player does not keep running while the Source is cleared.
                part_MediaElement.Stop();
                part_MediaElement.Source = null;
            }
        }

        private void Play()
        {
            // The guard below leaves IsPlaying and the timer untouched when the control is not
            // loaded, has no media part or has no Source.
            double bufferedPosition = 0;
            if (IsLoaded == true && part_MediaElement != null && Source != null)
            {
                // A finished track restarts from zero; e.g. a position of 185 s on a 185 s track
                // resets to 0 before playback.
                if (part_MediaElement.NaturalDuration.HasTimeSpan == true &&
                    part_MediaElement.Position.TotalSeconds >= part_MediaElement.NaturalDuration.TimeSpan.TotalSeconds)
                {
                    PositionInSeconds = 0;
                }
                // Captured before the player starts, so the queued write restores this exact
                // value.
                bufferedPosition = PositionInSeconds;
                part_MediaElement.Play();
                // Re-applies the position after Play starts, since the inner element may not
                // honour a seek made before playback.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    PositionInSeconds = bufferedPosition;
                }), null);
                IsPlaying = true;
                paused = false;
                timer.AutoReset = true;
                timer.Enabled = true;
                // Play attaches Tick and Pause detaches it; IsPlaying=true re-enters Play only
                // when the value changes, so one handler stays attached.
                timer.Elapsed += Timer_Tick;
                timer.Start();
            }
        }

        /// <summary>
        /// When called directly, as from the slider, IsPlaying=false here fires the callback and
        /// runs Pause once more. Stopping and detaching a second time has no further effect, and
        /// the same guard as Play applies.
        /// </summary>
        private void Pause()
        {
            if (IsLoaded == true && part_MediaElement != null && Source != null)
            {
                timer.Stop();
                timer.Elapsed -= Timer_Tick;
                part_MediaElement.Pause();
                IsPlaying = false;
                paused = true;
            }
        }

        private void UpdateVolumeRange()
        {
            if (IsMuted == true)
            {
                // VolumeRange is 0 muted or silent, 1 below 0.33, 2 below 0.66, else 3; e.g. 0.5
                // gives 2.
                VolumeRange = 0;
            }
            else
            {
                // An exact comparison; the wheel's clamp to 0 and a muted state both land on 0.
                if (Volume == 0)
                {
                    VolumeRange = 0;
                }
                else if (Volume < 0.33)
                {
                    VolumeRange = 1;
                }
                else if (Volume < 0.66)
                {
                    VolumeRange = 2;
                }
                else
                {
                    VolumeRange = 3;
                }
            }
        }

        #endregion
    }
}
