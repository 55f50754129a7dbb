/*
 * Keeps a two-thumb selection, SelectionStart to SelectionEnd, inside Minimum..Maximum and at
 * least MinimumSelectionRange wide. Change callbacks on the inherited bounds and selection edges,
 * and on the new width limit, repair neighbouring values by assigning them. Those assignments fire
 * the other callbacks in turn, so one change can cascade: moving a bound clamps Value and the
 * selection, and moving one edge can push the other.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
  public class BKRangeSlider : BKSlider
  {
    /// <summary>
    /// Cached Maximum - Minimum, refreshed by both bound callbacks; starts at 100 to match the
    /// default bounds 0 and 100.
    /// </summary>
    private double trackRange = 100.0;
    /// <summary>
    /// Cached SelectionEnd - SelectionStart, rewritten after each selection change; starts at 25,
    /// the default 50 - 25.
    /// </summary>
    private double selectionRange = 25.0;
    /// <summary>
    /// Smallest allowed selection width; with the default 0 an edge moved past the other only
    /// pushes it along.
    /// </summary>
    public static readonly DependencyProperty MinimumSelectionRangeProperty = DependencyProperty.Register("MinimumSelectionRange", typeof (double), typeof (BKRangeSlider), new PropertyMetadata(0.0, new PropertyChangedCallback(OnMinimumSelectionRangePropertyChanged)));

    static BKRangeSlider()
    {
      // Overriding the inherited metadata attaches the clamping callbacks and gives this type
      // bounds 0..100 and an initial selection 25..50.
      RangeBase.MinimumProperty.OverrideMetadata(typeof (BKRangeSlider), new FrameworkPropertyMetadata(0.0, new PropertyChangedCallback(BKRangeSlider.OnMinimumPropertyChanged)));
      RangeBase.MaximumProperty.OverrideMetadata(typeof (BKRangeSlider), new FrameworkPropertyMetadata(100.0, new PropertyChangedCallback(BKRangeSlider.OnMaximumPropertyChanged)));
      System.Windows.Controls.Slider.SelectionStartProperty.OverrideMetadata(typeof (BKRangeSlider), new FrameworkPropertyMetadata(25.0, new PropertyChangedCallback(BKRangeSlider.OnSelectionStartPropertyChanged)));
      System.Windows.Controls.Slider.SelectionEndProperty.OverrideMetadata(typeof (BKRangeSlider), new FrameworkPropertyMetadata(50.0, new PropertyChangedCallback(BKRangeSlider.OnSelectionEndPropertyChanged)));
    }

    public override void OnApplyTemplate() => base.OnApplyTemplate();

    public double MinimumSelectionRange
    {
      get => (double) this.GetValue(BKRangeSlider.MinimumSelectionRangeProperty);
      set => this.SetValue(BKRangeSlider.MinimumSelectionRangeProperty, value);
    }

    private static void OnMinimumSelectionRangePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (!(d is BKRangeSlider bkRangeSlider))
        return;
      // A width limit larger than the track widens Maximum to fit it: track 0..100 and limit 120
      // gives Maximum 120.
      if ((double) e.NewValue > bkRangeSlider.trackRange)
        bkRangeSlider.Maximum = bkRangeSlider.Minimum + (double) e.NewValue;
      if (bkRangeSlider.SelectionEnd - bkRangeSlider.SelectionStart >= (double) e.NewValue)
        return;
      // Grow rightwards from SelectionStart if that fits: start 25, end 50, new limit 40 gives end
      // 65.
      if (bkRangeSlider.SelectionStart + (double) e.NewValue <= bkRangeSlider.Maximum)
      {
        bkRangeSlider.SelectionEnd = bkRangeSlider.SelectionStart + (double) e.NewValue;
      }
      else
      {
        // Otherwise pin the end to Maximum and pull the start back: start 80, limit 30, Maximum
        // 100 gives 70..100. The end assignment re-enters its callback, which already moves the
        // start, so the next assignment only restates it.
        bkRangeSlider.SelectionEnd = bkRangeSlider.Maximum;
        bkRangeSlider.SelectionStart = bkRangeSlider.Maximum - (double) e.NewValue;
      }
    }

    private static void OnMinimumPropertyChanged(
      DependencyObject d,
      DependencyPropertyChangedEventArgs e)
    {
      if (!(d is BKRangeSlider bkRangeSlider))
        return;
      // Raising Minimum above Maximum drags Maximum along so the range never inverts.
      if ((double) e.NewValue > bkRangeSlider.Maximum)
        bkRangeSlider.Maximum = (double) e.NewValue;
      bkRangeSlider.trackRange = bkRangeSlider.Maximum - bkRangeSlider.Minimum;
      // The width limit shrinks to fit a narrower track, so the clamping below can still succeed.
      if (bkRangeSlider.Maximum - (double) e.NewValue < bkRangeSlider.MinimumSelectionRange)
        bkRangeSlider.MinimumSelectionRange = bkRangeSlider.Maximum - (double) e.NewValue;
      // Value and both edges are raised to the new minimum: Minimum 30 with selection 25..50 gives
      // 30..50.
      if (bkRangeSlider.Value < (double) e.NewValue)
        bkRangeSlider.Value = (double) e.NewValue;
      if (bkRangeSlider.SelectionStart < (double) e.NewValue)
        bkRangeSlider.SelectionStart = (double) e.NewValue;
      if (bkRangeSlider.SelectionEnd >= (double) e.NewValue)
        return;
      bkRangeSlider.SelectionEnd = (double) e.NewValue;
    }

    private static void OnMaximumPropertyChanged(
      DependencyObject d,
      DependencyPropertyChangedEventArgs e)
    {
      if (!(d is BKRangeSlider bkRangeSlider))
        return;
      // Mirror of the minimum callback, pulling Minimum, the width limit, Value and both edges
      // under the new maximum.
      if ((double) e.NewValue < bkRangeSlider.Minimum)
        bkRangeSlider.Minimum = (double) e.NewValue;
      bkRangeSlider.trackRange = bkRangeSlider.Maximum - bkRangeSlider.Minimum;
      if ((double) e.NewValue - bkRangeSlider.Minimum < bkRangeSlider.MinimumSelectionRange)
        bkRangeSlider.MinimumSelectionRange = (double) e.NewValue - bkRangeSlider.Minimum;
      if (bkRangeSlider.Value > (double) e.NewValue)
        bkRangeSlider.Value = (double) e.NewValue;
      if (bkRangeSlider.SelectionStart > (double) e.NewValue)
        bkRangeSlider.SelectionStart = (double) e.NewValue;
      if (bkRangeSlider.SelectionEnd <= (double) e.NewValue)
        return;
      bkRangeSlider.SelectionEnd = (double) e.NewValue;
    }

    private static void OnSelectionStartPropertyChanged(
      DependencyObject d,
      DependencyPropertyChangedEventArgs e)
    {
      if (!(d is BKRangeSlider bkRangeSlider))
        return;
      // A start below Minimum is reassigned to Minimum, which re-enters this callback with the
      // clamped value.
      if ((double) e.NewValue < bkRangeSlider.Minimum)
        bkRangeSlider.SelectionStart = bkRangeSlider.Minimum;
      else if ((double) e.NewValue > bkRangeSlider.SelectionEnd - bkRangeSlider.MinimumSelectionRange)
      {
        // A start closer than the width limit to the end pushes the end right: limit 10, end 50,
        // start set to 45 gives end 55; past Maximum the selection becomes Maximum -
        // limit..Maximum.
        if ((double) e.NewValue + bkRangeSlider.MinimumSelectionRange < bkRangeSlider.Maximum)
          bkRangeSlider.SelectionEnd = (double) e.NewValue + bkRangeSlider.MinimumSelectionRange;
        else
        {
          bkRangeSlider.SelectionEnd = bkRangeSlider.Maximum;
          bkRangeSlider.SelectionStart = bkRangeSlider.Maximum - bkRangeSlider.MinimumSelectionRange;
        }
      }
      bkRangeSlider.selectionRange = bkRangeSlider.SelectionEnd - bkRangeSlider.SelectionStart;
    }

    private static void OnSelectionEndPropertyChanged(
      DependencyObject d,
      DependencyPropertyChangedEventArgs e)
    {
      if (!(d is BKRangeSlider bkRangeSlider))
        return;
      // Mirror of the start callback: limit 10, start 25, end set to 30 gives start 20; near
      // Minimum the selection becomes Minimum..Minimum + limit.
      if ((double) e.NewValue > bkRangeSlider.Maximum)
        bkRangeSlider.SelectionEnd = bkRangeSlider.Maximum;
      else if ((double) e.NewValue < bkRangeSlider.SelectionStart + bkRangeSlider.MinimumSelectionRange)
      {
        if ((double) e.NewValue - bkRangeSlider.MinimumSelectionRange > bkRangeSlider.Minimum)
          bkRangeSlider.SelectionStart = (double) e.NewValue - bkRangeSlider.MinimumSelectionRange;
        else
        {
          bkRangeSlider.SelectionStart = bkRangeSlider.Minimum;
          bkRangeSlider.SelectionEnd = bkRangeSlider.Minimum + bkRangeSlider.MinimumSelectionRange;
        }
      }
      bkRangeSlider.selectionRange = bkRangeSlider.SelectionEnd - bkRangeSlider.SelectionStart;
    }
  }
}
