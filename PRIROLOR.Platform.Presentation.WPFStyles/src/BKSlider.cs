/*
 * Extends the WPF Slider with styling properties that a theme template reads, and turns mouse
 * presses into two tunnelling routed events of its own. Each time a template is applied,
 * OnApplyTemplate first detaches the preview mouse handlers, then looks up the two repeat-button
 * parts, and reattaches the handlers only if both parts were found. The part fields and the
 * addedPreviewEventHandler flag are the shared state that keeps attaching and detaching paired.
 * The handlers re-raise each press or release as PreviewTrackMouseDown or PreviewTrackMouseUp,
 * with the slider as source.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
  /// <summary>
  /// Slider with extra track styling, a progress overlay and tunnelling track mouse events.
  /// </summary>
  public class BKSlider : Slider
  {
    /// <summary>
    /// Template parts looked up by name in OnApplyTemplate. They stay null under a template that
    /// lacks them. They only decide whether the preview handlers get attached, since the handlers
    /// themselves sit on the slider.
    /// </summary>
    private RepeatButton part_IncreaseButton;
    private RepeatButton part_DecreaseButton;
    /// <summary>
    /// True only between a successful AddEventHandlers and the next RemoveEventHandlers.
    /// </summary>
    private bool addedPreviewEventHandler;
    /// <summary>
    /// ShowRange defaults to true, and the track defaults to a size of 5 and a corner radius of 2.
    /// The track brushes start null, so the style supplies them.
    /// </summary>
    public static readonly DependencyProperty ShowRangeProperty = DependencyProperty.Register("ShowRange", typeof (bool), typeof (BKSlider), new PropertyMetadata(true));
    public static readonly DependencyProperty TrackSizeProperty = DependencyProperty.Register("TrackSize", typeof (double), typeof (BKSlider), new PropertyMetadata(5.0));
    public static readonly DependencyProperty TrackCornerRadiusProperty = DependencyProperty.Register("TrackCornerRadius", typeof (CornerRadius), typeof (BKSlider), new PropertyMetadata(new CornerRadius(2.0)));
    public static readonly DependencyProperty TrackBorderBrushProperty = DependencyProperty.Register("TrackBorderBrush", typeof (Brush), typeof (BKSlider), new PropertyMetadata(null));
    public static readonly DependencyProperty TrackBackgroundProperty = DependencyProperty.Register("TrackBackground", typeof (Brush), typeof (BKSlider), new PropertyMetadata(null));
    public static readonly DependencyProperty TrackBackgroundOverlayProperty = DependencyProperty.Register("TrackBackgroundOverlay", typeof (Brush), typeof (BKSlider), new PropertyMetadata(null));
    public static readonly DependencyProperty TrackForegroundProperty = DependencyProperty.Register("TrackForeground", typeof (Brush), typeof (BKSlider), new PropertyMetadata(null));
    public static readonly DependencyProperty ThumbTypeProperty = DependencyProperty.Register("ThumbType", typeof (ThumbType), typeof (BKSlider), new PropertyMetadata(PRIROLOR.Platform.Presentation.WPFStyles.ThumbType.Round));
    /// <summary>
    /// Progress has no change callback or coercion, so this class does not keep it within
    /// Minimum..Maximum. ShowProgress defaults to false.
    /// </summary>
    public static readonly DependencyProperty ShowProgressProperty = DependencyProperty.Register("ShowProgress", typeof (bool), typeof (BKSlider), new PropertyMetadata(false));
    public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register("Progress", typeof (double), typeof (BKSlider), new PropertyMetadata(0.0));
    /// <summary>
    /// With the tunnel strategy, handlers on ancestors run before handlers on the slider, as with
    /// the framework's own Preview events.
    /// </summary>
    public static readonly RoutedEvent PreviewTrackMouseDownEvent = EventManager.RegisterRoutedEvent("PreviewTrackMouseDown", RoutingStrategy.Tunnel, typeof (RoutedEventHandler), typeof (BKSlider));
    public static readonly RoutedEvent PreviewTrackMouseUpEvent = EventManager.RegisterRoutedEvent("PreviewTrackMouseUp", RoutingStrategy.Tunnel, typeof (RoutedEventHandler), typeof (BKSlider));

    /// <summary>
    /// Gives the slider its own default style key, so the library theme supplies the template that
    /// should contain PART_DecreaseButton and PART_IncreaseButton.
    /// </summary>
    static BKSlider() => FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof (BKSlider), new FrameworkPropertyMetadata(typeof (BKSlider)));

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // Unhooking before re-reading the parts keeps a re-applied template from attaching the
      // preview handlers twice.
      this.RemoveEventHandlers();
      // The guard in RemoveEventHandlers reads the previous parts, so removal has to run before
      // these fields are overwritten. If the new template lacks either part, the handlers stay
      // detached.
      this.part_DecreaseButton = this.GetTemplateChild("PART_DecreaseButton") as RepeatButton;
      this.part_IncreaseButton = this.GetTemplateChild("PART_IncreaseButton") as RepeatButton;
      this.AddEventHandlers();
    }

    private void AddEventHandlers()
    {
      // Handlers are attached only when the template has both repeat buttons.
      if (this.part_IncreaseButton == null || this.part_DecreaseButton == null)
        return;
      // Handlers are registered on the slider itself with handledEventsToo true, so they also see
      // clicks the track's buttons already marked handled. Any mouse press inside the slider
      // raises them, not only presses on the repeat buttons.
      AddHandler(PreviewMouseDownEvent, new MouseButtonEventHandler(Part_RepeatButton_PreviewMouseDown), true);
      // Both handlers are added together, so one flag covers the pair.
      AddHandler(PreviewMouseUpEvent, new MouseButtonEventHandler(Part_RepeatButton_PreviewMouseUp), true);
      this.addedPreviewEventHandler = true;
    }

    private void RemoveEventHandlers()
    {
      // The flag guards against removing handlers that were never added.
      if (this.part_IncreaseButton == null || this.part_DecreaseButton == null || !this.addedPreviewEventHandler)
        return;
      // A new delegate for the same instance method compares equal to the one that was added, so
      // RemoveHandler still finds and removes it.
      RemoveHandler(PreviewMouseDownEvent, new MouseButtonEventHandler(Part_RepeatButton_PreviewMouseDown));
      RemoveHandler(PreviewMouseUpEvent, new MouseButtonEventHandler(Part_RepeatButton_PreviewMouseUp));
      this.addedPreviewEventHandler = false;
    }

    /// <summary>
    /// Re-raised as the slider's own tunnelling event with the slider as source, so listeners need
    /// not know the template parts.
    /// </summary>
    private void Part_RepeatButton_PreviewMouseDown(object sender, MouseButtonEventArgs e) => this.RaiseEvent(new RoutedEventArgs(BKSlider.PreviewTrackMouseDownEvent, this));

    /// <summary>
    /// Release counterpart of the down handler. It fires for a release of any mouse button inside
    /// the slider, because the handler is attached to the slider and not to the buttons.
    /// </summary>
    private void Part_RepeatButton_PreviewMouseUp(object sender, MouseButtonEventArgs e) => this.RaiseEvent(new RoutedEventArgs(BKSlider.PreviewTrackMouseUpEvent, this));

    public bool ShowRange
    {
      get => (bool) this.GetValue(BKSlider.ShowRangeProperty);
      set => this.SetValue(BKSlider.ShowRangeProperty, value);
    }

    public double TrackSize
    {
      get => (double) this.GetValue(BKSlider.TrackSizeProperty);
      set => this.SetValue(BKSlider.TrackSizeProperty, value);
    }

    public CornerRadius TrackCornerRadius
    {
      get => (CornerRadius) this.GetValue(BKSlider.TrackCornerRadiusProperty);
      set => this.SetValue(BKSlider.TrackCornerRadiusProperty, value);
    }

    public Brush TrackBorderBrush
    {
      get => (Brush) this.GetValue(BKSlider.TrackBorderBrushProperty);
      set => this.SetValue(BKSlider.TrackBorderBrushProperty, value);
    }

    public Brush TrackBackground
    {
      get => (Brush) this.GetValue(BKSlider.TrackBackgroundProperty);
      set => this.SetValue(BKSlider.TrackBackgroundProperty, value);
    }

    public Brush TrackBackgroundOverlay
    {
      get => (Brush) this.GetValue(BKSlider.TrackBackgroundOverlayProperty);
      set => this.SetValue(BKSlider.TrackBackgroundOverlayProperty, value);
    }

    public Brush TrackForeground
    {
      get => (Brush) this.GetValue(BKSlider.TrackForegroundProperty);
      set => this.SetValue(BKSlider.TrackForegroundProperty, value);
    }

    public ThumbType ThumbType
    {
      get => (ThumbType) this.GetValue(BKSlider.ThumbTypeProperty);
      set => this.SetValue(BKSlider.ThumbTypeProperty, value);
    }

    public bool ShowProgress
    {
      get => (bool) this.GetValue(BKSlider.ShowProgressProperty);
      set => this.SetValue(BKSlider.ShowProgressProperty, value);
    }

    public double Progress
    {
      get => (double) this.GetValue(BKSlider.ProgressProperty);
      set => this.SetValue(BKSlider.ProgressProperty, value);
    }

    /// <summary>
    /// Subscribers learn of presses inside the slider without reaching into its template parts. The
    /// event is only raised while both parts exist.
    /// </summary>
    public event RoutedEventHandler PreviewTrackMouseDown
    {
      add => this.AddHandler(BKSlider.PreviewTrackMouseDownEvent, value);
      remove => this.RemoveHandler(BKSlider.PreviewTrackMouseDownEvent, value);
    }

    public event RoutedEventHandler PreviewTrackMouseUp
    {
      add => this.AddHandler(BKSlider.PreviewTrackMouseUpEvent, value);
      remove => this.RemoveHandler(BKSlider.PreviewTrackMouseUpEvent, value);
    }
  }
}
