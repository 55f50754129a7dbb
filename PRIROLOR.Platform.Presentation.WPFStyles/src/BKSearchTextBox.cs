/*
 * Text box that raises a bubbling Search routed event after a delay following edits, or at once on
 * Enter. A DispatcherTimer carries the delay: in Instant mode each edit restarts it, so the event
 * fires once typing pauses; in any other mode an edit only starts an idle timer, so further edits
 * do not postpone it. The timer and the template's clear button are hooked through
 * WeakEventManager, so those sources hold the control only weakly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
  public class BKSearchTextBox : BKTextBox
  {
    private DispatcherTimer searchEventDelayTimer;
    private Button part_ClearButton;
    public static readonly DependencyProperty HasTextProperty = DependencyProperty.Register("HasText", typeof (bool), typeof (BKSearchTextBox), new PropertyMetadata(false));
    public static readonly DependencyProperty WatersignProperty = DependencyProperty.Register("Watersign", typeof (string), typeof (BKSearchTextBox), new PropertyMetadata("Search"));
    public static readonly DependencyProperty ClearToolTipProperty = DependencyProperty.Register("ClearToolTip", typeof (string), typeof (BKSearchTextBox), new PropertyMetadata(null));
    public static readonly DependencyProperty SearchModeProperty = DependencyProperty.Register("SearchMode", typeof (SearchMode), typeof (BKSearchTextBox), new PropertyMetadata(PRIROLOR.Platform.Presentation.WPFStyles.SearchMode.Instant));
    public static readonly DependencyProperty SearchEventTimeDelayProperty = DependencyProperty.Register("SearchEventTimeDelay", typeof (Duration), typeof (BKSearchTextBox), new FrameworkPropertyMetadata(new Duration(TimeSpan.FromMilliseconds(500.0)), new PropertyChangedCallback(OnSearchEventTimeDelayChanged)));
    public static readonly RoutedEvent SearchEvent = EventManager.RegisterRoutedEvent("Search", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (BKSearchTextBox));

    public BKSearchTextBox()
    {
      this.searchEventDelayTimer = new DispatcherTimer();
      // Takes the registered 500 ms default at construction; later changes arrive through the
      // delay callback. Reading TimeSpan needs a Duration that holds one; Automatic or Forever
      // would throw.
      this.searchEventDelayTimer.Interval = this.SearchEventTimeDelay.TimeSpan;
      WeakEventManager<DispatcherTimer, EventArgs>.AddHandler(this.searchEventDelayTimer, "Tick", new EventHandler<EventArgs>(OnSeachEventDelayTimerTick));
    }

    static BKSearchTextBox() => FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof (BKSearchTextBox), new FrameworkPropertyMetadata(typeof (BKSearchTextBox)));

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // The clear button is optional: a template without PART_ClearButton simply has no clear
      // action.
      this.part_ClearButton = this.GetTemplateChild("PART_ClearButton") as Button;
      if (this.part_ClearButton == null)
        return;
      WeakEventManager<Button, RoutedEventArgs>.AddHandler(this.part_ClearButton, "Click", new EventHandler<RoutedEventArgs>(this.Part_ClearButton_Click));
    }

    /// <summary>
    /// Clearing goes through OnTextChanged, so HasText turns false and a search is scheduled as for
    /// any edit.
    /// </summary>
    private void Part_ClearButton_Click(object sender, RoutedEventArgs e) => Text = "";

    public bool HasText
    {
      get => (bool) this.GetValue(BKSearchTextBox.HasTextProperty);
      set => this.SetValue(BKSearchTextBox.HasTextProperty, value);
    }

    public string Watersign
    {
      get => (string) this.GetValue(BKSearchTextBox.WatersignProperty);
      set => this.SetValue(BKSearchTextBox.WatersignProperty, value);
    }

    public string ClearToolTip
    {
      get => (string) this.GetValue(BKSearchTextBox.ClearToolTipProperty);
      set => this.SetValue(BKSearchTextBox.ClearToolTipProperty, value);
    }

    public SearchMode SearchMode
    {
      get => (SearchMode) this.GetValue(BKSearchTextBox.SearchModeProperty);
      set => this.SetValue(BKSearchTextBox.SearchModeProperty, value);
    }

    private static void OnSearchEventTimeDelayChanged(
      DependencyObject d,
      DependencyPropertyChangedEventArgs e)
    {
      if (!(d is BKSearchTextBox bkSearchTextBox))
        return;
      bkSearchTextBox.searchEventDelayTimer.Interval = ((Duration) e.NewValue).TimeSpan;
      // Stopping drops any pending search rather than re-timing it with the new interval.
      bkSearchTextBox.searchEventDelayTimer.Stop();
    }

    public Duration SearchEventTimeDelay
    {
      get => (Duration) this.GetValue(BKSearchTextBox.SearchEventTimeDelayProperty);
      set => this.SetValue(BKSearchTextBox.SearchEventTimeDelayProperty, value);
    }

    public event RoutedEventHandler Search
    {
      add => this.AddHandler(BKSearchTextBox.SearchEvent, value);
      remove => this.RemoveHandler(BKSearchTextBox.SearchEvent, value);
    }

    protected override void OnTextChanged(TextChangedEventArgs e)
    {
      base.OnTextChanged(e);
      // HasText is derived here on every edit; a value set from outside lasts only until the next
      // change.
      this.HasText = Text.Length != 0;
      if (this.SearchMode == PRIROLOR.Platform.Presentation.WPFStyles.SearchMode.Instant)
      {
        this.searchEventDelayTimer.Stop();
        this.searchEventDelayTimer.Start();
      }
      else
      {
        if (this.searchEventDelayTimer.IsEnabled)
          return;
        this.searchEventDelayTimer.Start();
      }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      // Escape clears the text only in Instant mode; the clear counts as an edit and schedules a
      // search with empty text. Handled Escape and Enter keys skip the base key handling.
      if (e.Key == Key.Escape && this.SearchMode == PRIROLOR.Platform.Presentation.WPFStyles.SearchMode.Instant)
      {
        Text = "";
      }
      else
      {
        if (e.Key == Key.Return || e.Key == Key.Return)
        {
          // Stopping first keeps a pending timer from firing a second search for the same text.
          this.searchEventDelayTimer.Stop();
          this.RaiseSearchEvent();
        }
        else
          base.OnKeyDown(e);
      }
    }

    private void OnSeachEventDelayTimerTick(object o, EventArgs e)
    {
      // Stopping makes the timer one-shot: each started delay yields at most one Search.
      this.searchEventDelayTimer.Stop();
      this.RaiseSearchEvent();
    }

    private void RaiseSearchEvent()
    {
      this.RaiseEvent(new RoutedEventArgs(BKSearchTextBox.SearchEvent));
    }
  }
}
