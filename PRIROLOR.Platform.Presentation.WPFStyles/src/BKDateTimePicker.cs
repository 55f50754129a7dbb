/*
 * Implements a WPF date picker that also edits the time of day down to femtoseconds, using four
 * template TextBoxes for hours, minutes, seconds and the fractional part. The decimal TotalSeconds
 * property is the hub that keeps all values in step. Changes to the hour, minute, second,
 * millisecond, femtosecond, SelectedDate or SelectedDateTime properties each rebuild TotalSeconds.
 * OnTotalSecondsChanged then writes the split values back to every property while the
 * IgnorePropertyChanged guard suppresses the other callbacks. Keyboard, text-input, focus and
 * mouse-wheel handlers on the TextBoxes wrap, step and validate the typed digits, and move focus
 * between the fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Time is held as TotalSeconds: whole seconds counted from DateTime's zero tick, plus a
    /// fractional part carrying up to 15 digits (femtoseconds). SelectedDateTime and the Selected*
    /// parts are views of that value at millisecond resolution.
    /// </summary>
    public class BKDateTimePicker : DatePicker
    {
        #region PUBLIC

        public BKDateTimePicker()
        {

        }

        #endregion

        #region PROPERTIES

        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(BKDateTimePicker), new PropertyMetadata(Orientation.Horizontal));
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public static readonly DependencyProperty ModeProperty =
            DependencyProperty.Register("Mode", typeof(BKDateTimePickerMode), typeof(BKDateTimePicker), new PropertyMetadata(BKDateTimePickerMode.DateTime));
        public BKDateTimePickerMode Mode
        {
            get { return (BKDateTimePickerMode)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        /// <summary>
        /// Read by NumericTextBox_PreviewKeyDown, where it caps how many fractional digits the
        /// arrow keys leave in the decimals box.
        /// </summary>
        public static readonly DependencyProperty PrecisionProperty =
            DependencyProperty.Register("Precision", typeof(BKDateTimePickerPrecision), typeof(BKDateTimePicker), new PropertyMetadata(BKDateTimePickerPrecision.Microseconds));
        public BKDateTimePickerPrecision Precision
        {
            get { return (BKDateTimePickerPrecision)GetValue(PrecisionProperty); }
            set { SetValue(PrecisionProperty, value); }
        }

        /// <summary>
        /// Re-entrancy guard, true only while OnTotalSecondsChanged writes the split values back.
        /// Every change callback returns at once while it is set, so those writes do not rebuild
        /// TotalSeconds again.
        /// </summary>
        private bool IgnorePropertyChanged { get; set; }

        /// <summary>
        /// Expected in 0–23; the change callback passes it to the DateTime constructor, which
        /// throws for hours outside that range.
        /// </summary>
        public static readonly DependencyProperty SelectedHourProperty =
            DependencyProperty.Register("SelectedHour", typeof(int), typeof(BKDateTimePicker), new PropertyMetadata(0, OnSelectedHourChanged));
        public int SelectedHour
        {
            get { return (int)GetValue(SelectedHourProperty); }
            set { SetValue(SelectedHourProperty, value); }
        }

        public static readonly DependencyProperty SelectedMinuteProperty =
            DependencyProperty.Register("SelectedMinute", typeof(int), typeof(BKDateTimePicker), new PropertyMetadata(0, OnSelectedMinuteChanged));
        public int SelectedMinute
        {
            get { return (int)GetValue(SelectedMinuteProperty); }
            set { SetValue(SelectedMinuteProperty, value); }
        }

        public static readonly DependencyProperty SelectedSecondProperty =
            DependencyProperty.Register("SelectedSecond", typeof(int), typeof(BKDateTimePicker), new PropertyMetadata(0, OnSelectedSecondChanged));
        public int SelectedSecond
        {
            get { return (int)GetValue(SelectedSecondProperty); }
            set { SetValue(SelectedSecondProperty, value); }
        }

        public static readonly DependencyProperty SelectedMillisecondProperty =
            DependencyProperty.Register("SelectedMillisecond", typeof(int), typeof(BKDateTimePicker), new PropertyMetadata(0, OnSelectedMillisecondChanged));
        public int SelectedMillisecond
        {
            get { return (int)GetValue(SelectedMillisecondProperty); }
            set { SetValue(SelectedMillisecondProperty, value); }
        }

        /// <summary>
        /// Holds the whole fractional second in femtoseconds, not only the part below a
        /// millisecond. For example, 0.250 s is 250000000000000, and OnSelectedFemtosecondChanged
        /// derives milliseconds 250 from it.
        /// </summary>
        public static readonly DependencyProperty SelectedFemtosecondProperty =
            DependencyProperty.Register("SelectedFemtosecond", typeof(Int64), typeof(BKDateTimePicker), new PropertyMetadata(Convert.ToInt64(0), OnSelectedFemtosecondChanged));
        public Int64 SelectedFemtosecond
        {
            get { return (Int64)GetValue(SelectedFemtosecondProperty); }
            set { SetValue(SelectedFemtosecondProperty, value); }
        }

        /// <summary>
        /// DateTime.Today is read once, when the property is registered. Every instance then shares
        /// that registration-time date as its default.
        /// </summary>
        public static readonly DependencyProperty SelectedDateTimeProperty =
            DependencyProperty.Register("SelectedDateTime", typeof(DateTime), typeof(BKDateTimePicker), new PropertyMetadata(DateTime.Today, OnSelectedDateTimeChanged));
        public DateTime SelectedDateTime
        {
            get { return (DateTime)GetValue(SelectedDateTimeProperty); }
            set { SetValue(SelectedDateTimeProperty, value); }
        }

        /// <summary>
        /// Example: 3723.25 means 1 h 2 min 3 s and 250 ms after tick zero. The integer part fixes
        /// the date and the time down to the second, and the fractional part holds the rest of the
        /// second.
        /// </summary>
        public static readonly DependencyProperty TotalSecondsProperty =
            DependencyProperty.Register("TotalSeconds", typeof(decimal), typeof(BKDateTimePicker), new PropertyMetadata(0.0m, OnTotalSecondsChanged));
        public decimal TotalSeconds
        {
            get { return (decimal)GetValue(TotalSecondsProperty); }
            set { SetValue(TotalSecondsProperty, value); }
        }

        #endregion

        #region OVERRIDES

        /// <summary>
        /// Points the default style at this type so its own template, with the PART_ TextBoxes, is
        /// applied.
        /// </summary>
        static BKDateTimePicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKDateTimePicker), new FrameworkPropertyMetadata(typeof(BKDateTimePicker)));
            // Adds a callback to the inherited SelectedDate property, so that picking a day in the
            // calendar updates TotalSeconds while keeping the time of day.
            SelectedDateProperty.OverrideMetadata(typeof(BKDateTimePicker), new FrameworkPropertyMetadata(null, OnSelectedDatePropertyChanged));
        }

        /// <summary>
        /// Looks up the four TextBoxes by name and attaches the handlers through WeakEventManager,
        /// so the TextBoxes hold the handlers only weakly.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Get the generated parts and assign them to the instance's properties
            part_Hours = GetTemplateChild("PART_Hours") as TextBox;
            part_Minutes = GetTemplateChild("PART_Minutes") as TextBox;
            part_Seconds = GetTemplateChild("PART_Seconds") as TextBox;
            part_Decimals = GetTemplateChild("PART_Decimals") as TextBox;

            // The weak event manager throws on a null source, so a template without the time
            // parts gets no handlers.
            if (part_Hours == null || part_Minutes == null || part_Seconds == null || part_Decimals == null)
            {
                return;
            }

            // Attach the TextBox events
            // KeyDown
            WeakEventManager<TextBox, KeyEventArgs>.AddHandler(part_Hours, "PreviewKeyDown", NumericTextBox_PreviewKeyDown);
            WeakEventManager<TextBox, KeyEventArgs>.AddHandler(part_Minutes, "PreviewKeyDown", NumericTextBox_PreviewKeyDown);
            WeakEventManager<TextBox, KeyEventArgs>.AddHandler(part_Seconds, "PreviewKeyDown", NumericTextBox_PreviewKeyDown);
            WeakEventManager<TextBox, KeyEventArgs>.AddHandler(part_Decimals, "PreviewKeyDown", NumericTextBox_PreviewKeyDown);

            WeakEventManager<TextBox, KeyEventArgs>.AddHandler(part_Hours, "PreviewKeyUp", NumericTextBox_PreviewKeyUp);
            WeakEventManager<TextBox, KeyEventArgs>.AddHandler(part_Minutes, "PreviewKeyUp", NumericTextBox_PreviewKeyUp);
            WeakEventManager<TextBox, KeyEventArgs>.AddHandler(part_Seconds, "PreviewKeyUp", NumericTextBox_PreviewKeyUp);

            WeakEventManager<TextBox, RoutedEventArgs>.AddHandler(part_Hours, "GotFocus", Part_Hours_GotFocus);
            WeakEventManager<TextBox, RoutedEventArgs>.AddHandler(part_Minutes, "GotFocus", Part_Minutes_GotFocus);
            WeakEventManager<TextBox, RoutedEventArgs>.AddHandler(part_Seconds, "GotFocus", Part_Seconds_GotFocus);

            WeakEventManager<TextBox, MouseWheelEventArgs>.AddHandler(part_Hours, "MouseWheel", Part_Hours_MouseWheel);
            WeakEventManager<TextBox, MouseWheelEventArgs>.AddHandler(part_Minutes, "MouseWheel", Part_Minutes_MouseWheel);
            WeakEventManager<TextBox, MouseWheelEventArgs>.AddHandler(part_Seconds, "MouseWheel", Part_Seconds_MouseWheel);
            WeakEventManager<TextBox, MouseWheelEventArgs>.AddHandler(part_Decimals, "MouseWheel", part_Decimals_MouseWheel);

            // Preview input
            WeakEventManager<TextBox, TextCompositionEventArgs>.AddHandler(part_Hours, "PreviewTextInput", NumericTextBox_PreviewTextInput);
            WeakEventManager<TextBox, TextCompositionEventArgs>.AddHandler(part_Minutes, "PreviewTextInput", NumericTextBox_PreviewTextInput);
            WeakEventManager<TextBox, TextCompositionEventArgs>.AddHandler(part_Seconds, "PreviewTextInput", NumericTextBox_PreviewTextInput);
            WeakEventManager<TextBox, TextCompositionEventArgs>.AddHandler(part_Decimals, "PreviewTextInput", NumericTextBox_PreviewTextInput);
        }

        /// <summary>
        /// Rebuilds TotalSeconds only when the new SelectedDate falls on a different day than the
        /// one TotalSeconds already holds. A null date is ignored, so clearing the calendar leaves
        /// the time value as it was.
        /// </summary>
        private static void OnSelectedDatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKDateTimePicker picker = (BKDateTimePicker)d;

            if (picker != null)
            {
                if (picker.IgnorePropertyChanged)
                {
                    return;
                }

                if (e.NewValue == null)
                {
                    return;
                }

                DateTime newValue = (DateTime)e.NewValue;

                // Ticks are 10^7 per second, so multiplying the whole seconds by 10^7 gives back a
                // DateTime whose day can be compared with the new date.
                DateTime currentValueDatePart = new DateTime(Convert.ToInt64(Math.Truncate(picker.TotalSeconds)) * (Convert.ToInt64(Math.Pow(10, 7))));
                if (currentValueDatePart.Year != newValue.Year || currentValueDatePart.Month != newValue.Month || currentValueDatePart.Day != newValue.Day)
                {
                    // Keeps the current hour, minute, second and millisecond on the new day. The
                    // following line then drops the millisecond through truncation and takes the
                    // whole fraction from SelectedFemtosecond instead.
                    DateTime dt = new DateTime(newValue.Year, newValue.Month, newValue.Day, picker.SelectedHour, picker.SelectedMinute, picker.SelectedSecond, picker.SelectedMillisecond);
                    picker.TotalSeconds = Convert.ToDecimal(Math.Truncate(dt.Ticks / Math.Pow(10, 7))) + Convert.ToDecimal(Convert.ToDouble(picker.SelectedFemtosecond) / Math.Pow(10, 15));
                }
            }
        }

        /// <summary>
        /// Replaces only the hour of SelectedDateTime and rebuilds TotalSeconds.
        /// OnTotalSecondsChanged then pushes the consistent values back to every property.
        /// </summary>
        private static void OnSelectedHourChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKDateTimePicker picker = (BKDateTimePicker)d;

            if (picker != null)
            {
                if (picker.IgnorePropertyChanged)
                {
                    return;
                }

                // Skips the rebuild when SelectedDateTime already has this hour, for example when
                // the value came from SelectedDateTime itself.
                if ((int)e.NewValue != picker.SelectedDateTime.Hour)
                {
                    DateTime dt = new DateTime(picker.SelectedDateTime.Year, picker.SelectedDateTime.Month, picker.SelectedDateTime.Day, (int)e.NewValue, picker.SelectedDateTime.Minute, picker.SelectedDateTime.Second, picker.SelectedDateTime.Millisecond);
                    // The whole seconds come from dt's ticks divided by 10^7 and truncated. The
                    // fraction is SelectedFemtosecond / 10^15, so the sub-second part is left
                    // unchanged.
                    picker.TotalSeconds = Convert.ToDecimal(Math.Truncate(dt.Ticks / Math.Pow(10, 7))) + Convert.ToDecimal(Convert.ToDouble(picker.SelectedFemtosecond) / Math.Pow(10, 15));
                }
            }
        }

        /// <summary>
        /// Works like OnSelectedHourChanged, but for the minute.
        /// </summary>
        private static void OnSelectedMinuteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKDateTimePicker picker = (BKDateTimePicker)d;

            if (picker != null)
            {
                if (picker.IgnorePropertyChanged)
                {
                    return;
                }

                if ((int)e.NewValue != picker.SelectedDateTime.Minute)
                {
                    DateTime dt = new DateTime(picker.SelectedDateTime.Year, picker.SelectedDateTime.Month, picker.SelectedDateTime.Day, picker.SelectedDateTime.Hour, (int)e.NewValue, picker.SelectedDateTime.Second, picker.SelectedDateTime.Millisecond);
                    picker.TotalSeconds = Convert.ToDecimal(Math.Truncate(dt.Ticks / Math.Pow(10, 7))) + Convert.ToDecimal(Convert.ToDouble(picker.SelectedFemtosecond) / Math.Pow(10, 15));
                }
            }
        }

        /// <summary>
        /// Works like OnSelectedHourChanged, but for the second.
        /// </summary>
        private static void OnSelectedSecondChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKDateTimePicker picker = (BKDateTimePicker)d;

            if (picker != null)
            {
                if (picker.IgnorePropertyChanged)
                {
                    return;
                }

                if ((int)e.NewValue != picker.SelectedDateTime.Second)
                {
                    DateTime dt = new DateTime(picker.SelectedDateTime.Year, picker.SelectedDateTime.Month, picker.SelectedDateTime.Day, picker.SelectedDateTime.Hour, picker.SelectedDateTime.Minute, (int)e.NewValue, picker.SelectedDateTime.Millisecond);
                    picker.TotalSeconds = Convert.ToDecimal(Math.Truncate(dt.Ticks / Math.Pow(10, 7))) + Convert.ToDecimal(Convert.ToDouble(picker.SelectedFemtosecond) / Math.Pow(10, 15));
                }
            }
        }

        /// <summary>
        /// Unlike the hour, minute and second callbacks, this one replaces the millisecond digits
        /// of the fraction and keeps only the femtoseconds below one millisecond.
        /// </summary>
        private static void OnSelectedMillisecondChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKDateTimePicker picker = (BKDateTimePicker)d;

            if (picker != null)
            {
                if (picker.IgnorePropertyChanged)
                {
                    return;
                }

                if ((int)e.NewValue != picker.SelectedDateTime.Millisecond)
                {
                    DateTime dt = new DateTime(picker.SelectedDateTime.Year, picker.SelectedDateTime.Month, picker.SelectedDateTime.Day, picker.SelectedDateTime.Hour, picker.SelectedDateTime.Minute, picker.SelectedDateTime.Second, (int)e.NewValue);
                    // Example: new millisecond 250 with SelectedFemtosecond 123456789012345. The
                    // remainder modulo 10^12 is 456789012345, so the fraction becomes 0.25 +
                    // 0.000456789012345 = 0.250456789012345.
                    picker.TotalSeconds = Convert.ToDecimal(Math.Truncate(dt.Ticks / Math.Pow(10, 7))) + Convert.ToDecimal((int)e.NewValue) / 1000m + Convert.ToDecimal(picker.SelectedFemtosecond % Convert.ToInt64(Math.Pow(10, 12))) / Convert.ToDecimal(Math.Pow(10, 15));
                }
            }
        }

        /// <summary>
        /// The millisecond value is derived from the new femtoseconds before the guard check.
        /// Example: 250456789012345 / 10^12, truncated, gives 250.
        /// </summary>
        private static void OnSelectedFemtosecondChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKDateTimePicker picker = (BKDateTimePicker)d;
            Int64 selectedFemtosecond = (Int64)e.NewValue;

            // Since the whole numbers (seconds) are only defined to milliseconds, we first must truncate the number to the 12th digit and then calculate milliseconds
            int milliseconds = Convert.ToInt32(Math.Truncate(selectedFemtosecond / Math.Pow(10, 12)));

            if (picker != null)
            {
                if (picker.IgnorePropertyChanged)
                {
                    return;
                }

                // Setting SelectedMillisecond here runs OnSelectedMillisecondChanged, which
                // rebuilds TotalSeconds from the new millisecond and the sub-millisecond remainder
                // of the new femtoseconds.
                if (picker.SelectedMillisecond != milliseconds)
                {
                    picker.SelectedMillisecond = milliseconds;
                }
                if (picker.TotalSeconds - Convert.ToDecimal(Math.Truncate(picker.TotalSeconds)) * Convert.ToDecimal(Math.Pow(10, 15)) != selectedFemtosecond)
                {
                    // Uses SelectedDateTime's whole seconds, and the new femtosecond value as the
                    // entire fraction.
                    picker.TotalSeconds = Convert.ToDecimal(Math.Truncate(picker.SelectedDateTime.Ticks / Math.Pow(10, 7))) + Convert.ToDecimal(Convert.ToDouble(selectedFemtosecond) / Math.Pow(10, 15));
                }
            }
        }

        /// <summary>
        /// Converts a new SelectedDateTime into TotalSeconds, choosing the fraction source by
        /// whether the millisecond changed.
        /// </summary>
        private static void OnSelectedDateTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKDateTimePicker picker = (BKDateTimePicker)d;

            if (picker != null)
            {
                if (picker.IgnorePropertyChanged)
                {
                    return;
                }

                DateTime selectedDateTimeValue = (DateTime)e.NewValue;

                decimal newValue;

                // If the changed value is not the milliseconds, keep the femtoseconds
                if (picker.SelectedMillisecond != selectedDateTimeValue.Millisecond)
                {
                    // The millisecond differs, so the fraction becomes milliseconds / 1000 and any
                    // digits below a millisecond are dropped. For example, 250 ms gives .25.
                    newValue = Convert.ToDecimal(Math.Truncate(selectedDateTimeValue.Ticks / Math.Pow(10, 7))) + Convert.ToDecimal(selectedDateTimeValue.Millisecond / 1000d);
                }
                else
                {
                    // The millisecond is unchanged, so the existing 15-digit fraction in
                    // SelectedFemtosecond is kept in full.
                    newValue = Convert.ToDecimal(Math.Truncate(selectedDateTimeValue.Ticks / Math.Pow(10, 7))) + Convert.ToDecimal(Convert.ToDouble(picker.SelectedFemtosecond) / Math.Pow(10, 15));
                }

                // The equality check avoids raising a TotalSeconds change when the value would be
                // the same.
                if (picker.TotalSeconds != newValue)
                {
                    picker.TotalSeconds = newValue;
                }
            }
        }

        /// <summary>
        /// Splits TotalSeconds into every other property. This is the single place where the hour,
        /// minute, second, millisecond, femtosecond, SelectedDate and SelectedDateTime values are
        /// written together.
        /// </summary>
        private static void OnTotalSecondsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKDateTimePicker picker = (BKDateTimePicker)d;

            if (picker != null)
            {
                if (picker.IgnorePropertyChanged)
                {
                    return;
                }

                try
                {
                    // While the flag is set, each Selected* callback triggered by the assignments
                    // below returns at once, so none of them writes TotalSeconds back.
                    picker.IgnorePropertyChanged = true;

                    decimal totalSeconds = (decimal)e.NewValue;
                    // The value is truncated to whole milliseconds, then multiplied by 10^4 ticks
                    // per millisecond. Example: 3723.25 gives 3723250 ms, which is 37232500000
                    // ticks, read as 01:02:03.250 on day zero. A negative value makes the DateTime
                    // constructor throw.
                    DateTime actualDt = new DateTime(Convert.ToInt64(Math.Truncate(totalSeconds * 1000.0m)) * (Convert.ToInt64(Math.Pow(10, 4))));
                    // The fraction alone, scaled to femtoseconds. Example: 3723.25 has fraction
                    // 0.25, which becomes 250000000000000.
                    Int64 actualFemtoSeconds = Convert.ToInt64((totalSeconds - Convert.ToDecimal(Math.Truncate(totalSeconds))) * Convert.ToDecimal(Math.Pow(10, 15)));

                    // Each property is assigned only when it differs, to avoid raising change
                    // notifications with an unchanged value.
                    if (picker.SelectedHour != actualDt.Hour)
                    {
                        picker.SelectedHour = actualDt.Hour;
                    }
                    if (picker.SelectedMinute != actualDt.Minute)
                    {
                        picker.SelectedMinute = actualDt.Minute;
                    }
                    if (picker.SelectedSecond != actualDt.Second)
                    {
                        picker.SelectedSecond = actualDt.Second;
                    }
                    if (picker.SelectedMillisecond != actualDt.Millisecond)
                    {
                        picker.SelectedMillisecond = actualDt.Millisecond;
                    }
                    if (picker.SelectedFemtosecond != actualFemtoSeconds)
                    {
                        picker.SelectedFemtosecond = actualFemtoSeconds;
                    }
                    // SelectedDate is written when it is empty or on another day. The time part of
                    // actualDt goes with it, but the date callback returns early under the guard.
                    if (!picker.SelectedDate.HasValue || picker.SelectedDate.Value.Year != actualDt.Year || picker.SelectedDate.Value.Month != actualDt.Month ||
                        picker.SelectedDate.Value.Day != actualDt.Day)
                    {
                        picker.SelectedDate = actualDt;
                    }
                    // The comparison stops at milliseconds, so a change only in the femtosecond
                    // digits leaves SelectedDateTime untouched.
                    if (picker.SelectedDateTime.Year != actualDt.Year || picker.SelectedDateTime.Month != actualDt.Month || picker.SelectedDateTime.Day != actualDt.Day ||
                        picker.SelectedDateTime.Hour != actualDt.Hour || picker.SelectedDateTime.Minute != actualDt.Minute || picker.SelectedDateTime.Second != actualDt.Second ||
                        picker.SelectedDateTime.Millisecond != actualDt.Millisecond)
                    {
                        picker.SelectedDateTime = actualDt;
                    }
                }
                finally
                {
                    // Reset in finally so that an exception thrown above cannot leave the control
                    // ignoring every later change.
                    picker.IgnorePropertyChanged = false;
                }
            }
        }

        #endregion

        #region PRIVATE

        /// <summary>
        /// Set in OnApplyTemplate. They stay null until a template providing all four parts is
        /// applied, and the key and focus handlers use them without null checks.
        /// </summary>
        private TextBox part_Hours;
        private TextBox part_Minutes;
        private TextBox part_Seconds;
        private TextBox part_Decimals;
        /// <summary>
        /// Count the digits accepted in each field since it last got focus.
        /// NumericTextBox_PreviewKeyUp advances focus when a count reaches 2.
        /// </summary>
        private int keyHits_Hours = 0;
        private int keyHits_Minutes = 0;
        private int keyHits_Seconds = 0;

        /// <summary>
        /// One wheel notch reports a Delta of 120, so each notch steps the hour by one and wraps
        /// around.
        /// </summary>
        private void Part_Hours_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            int newHour = SelectedHour + e.Delta / 120;
            if (newHour > 23)
            {
                // Example: 23 plus one notch gives 24, and 24 % 24 is 0.
                SelectedHour = newHour % 24;
            }
            else if (newHour < 0)
            {
                // C# remainder keeps the dividend's sign. Example: 0 minus one notch gives -1, so
                // 24 + (-1) = 23.
                SelectedHour = 24 + newHour % 24;
            }
            else
            {
                SelectedHour = newHour;
            }
        }

        /// <summary>
        /// Same stepping and wrapping as the hour wheel, on a 60-minute range: 59 plus one notch
        /// gives 0, and 0 minus one notch gives 59.
        /// </summary>
        private void Part_Minutes_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            int newMinute = SelectedMinute + e.Delta / 120;
            if (newMinute > 59)
            {
                SelectedMinute = newMinute % 60;
            }
            else if (newMinute < 0)
            {
                SelectedMinute = 60 + newMinute % 60;
            }
            else
            {
                SelectedMinute = newMinute;
            }
        }

        /// <summary>
        /// Same stepping and wrapping as the minute wheel, applied to seconds.
        /// </summary>
        private void Part_Seconds_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            int newSecond = SelectedSecond + e.Delta / 120;
            if (newSecond > 59)
            {
                SelectedSecond = newSecond % 60;
            }
            else if (newSecond < 0)
            {
                SelectedSecond = 60 + newSecond % 60;
            }
            else
            {
                SelectedSecond = newSecond;
            }
        }

        private void part_Decimals_MouseWheel(object sender, MouseWheelEventArgs e)
        {
        }

        private void part_Decimals_GotFocus(object sender, RoutedEventArgs e)
        {
            part_Decimals.SelectAll();
        }

        /// <summary>
        /// Starts a fresh count of typed digits whenever the field gains focus.
        /// </summary>
        private void Part_Seconds_GotFocus(object sender, RoutedEventArgs e)
        {
            keyHits_Seconds = 0;
        }

        private void Part_Minutes_GotFocus(object sender, RoutedEventArgs e)
        {
            keyHits_Minutes = 0;
        }

        private void Part_Hours_GotFocus(object sender, RoutedEventArgs e)
        {
            keyHits_Hours = 0;
        }

        /// <summary>
        /// Handles stepping with the Up and Down arrows, arrow-key navigation between fields, and
        /// swallowing the space key. The step and limit depend on which box raised the event.
        /// </summary>
        private void NumericTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox box)
            {
                #region MAXVALUE AND MINVALUE DECLARATIONS

                Int64 maxValue;
                Int64 minValue;
                String selectedFormat;

                if (box == part_Decimals)
                {
                    // In the decimals box the text is read as 15 femtosecond digits. The step is
                    // therefore one millisecond (10^12), and the largest value reached by stepping
                    // is 999 ms.
                    maxValue = 999 * Convert.ToInt64(Math.Pow(10, 12));
                    minValue = Convert.ToInt64(Math.Pow(10, 12));

                    // Only the length of each format string is used below. It caps the fractional
                    // digits shown after stepping at 3, 6, 9, 12 or 15.
                    switch (Precision)
                    {
                        case BKDateTimePickerPrecision.Femtoseconds:
                            selectedFormat = "000############";
                            break;
                        case BKDateTimePickerPrecision.Picoseconds:
                            selectedFormat = "000#########";
                            break;
                        case BKDateTimePickerPrecision.Nanoseconds:
                            selectedFormat = "000######";
                            break;
                        case BKDateTimePickerPrecision.Microseconds:
                            selectedFormat = "000###";
                            break;
                        case BKDateTimePickerPrecision.Milliseconds:
                            selectedFormat = "000";
                            break;
                        default:
                            selectedFormat = "000";
                            break;
                    }
                }
                else if (box == part_Seconds || box == part_Minutes)
                {
                    // Hour, minute and second fields step by 1 and are shown as two digits through
                    // the "00" format.
                    maxValue = 59;
                    minValue = 1;
                    selectedFormat = "00";
                }
                else
                {
                    maxValue = 23;
                    minValue = 1;
                    selectedFormat = "00";
                }

                #endregion

                Int64 value;
                if (box.Text.Trim() == "")
                {
                    value = 0;
                }
                else if (box == part_Decimals)
                {
                    // If we insert "150" in the femtoseconds, that should be 150 femtoseconds, not 1 femtosecond and 50 femtoseconds...
                    string decimalValue = box.Text;
                    if (decimalValue.Length < 15)
                    {
                        decimalValue += new string('0', 15 - decimalValue.Length);
                    }
                    // Text that cannot be parsed is treated as 0, so Up then shows the first step
                    // instead of failing.
                    if (!Int64.TryParse(decimalValue, out value))
                    {
                        value = 0;
                    }
                }
                else
                {
                    if (!Int64.TryParse(box.Text, out value))
                    {
                        value = 0;
                    }
                }

                if (e.Key == Key.Up)
                {
                    // If increasing would cause overflow...
                    if (value == maxValue)
                    {
                        // Wraps from the top straight to 0. Example: minutes 59 with Up gives 00,
                        // and hours 23 with Up gives 00.
                        value = 0;
                    }
                    else if (value + minValue > maxValue) // e.g. value = minutes and the current minute is 59 and the addition is 1
                    {
                        value = value + minValue - maxValue;
                    }
                    else
                    {
                        value += minValue;
                    }
                    // Turns the femtosecond count back into digits: left-padded to 15 places,
                    // trailing zeros removed, cut to the Precision length, and padded back to at
                    // least 3 digits.
                    if (box == part_Decimals)
                    {
                        string decimalValue = value.ToString();
                        if (decimalValue.Length < 15)
                        {
                            // Example: 1000000000000 (1 ms) has 13 digits. Padding it to
                            // "001000000000000" keeps the leading zeros that place it as .001.
                            decimalValue = new string('0', 15 - decimalValue.Length) + decimalValue;
                        }
                        decimalValue = decimalValue.TrimEnd('0');

                        // Make sure that the shown (and set) precision matches the actual precision
                        if (decimalValue.Length > selectedFormat.Length)
                        {
                            // Example: 998500000000000 trims to "9985". With Milliseconds
                            // precision this is cut to "998"; with Microseconds it stays "9985".
                            decimalValue = decimalValue.Substring(0, selectedFormat.Length);
                        }
                        else if (decimalValue.Length < 3)
                        {
                            // Example: a value of 0 trims to an empty string and is shown as
                            // "000".
                            decimalValue += new string('0', 3 - decimalValue.Length);
                        }

                        box.Text = decimalValue;
                    }
                    else
                    {
                        box.Text = value.ToString(selectedFormat);
                    }
                    // Selecting the whole text lets the next typed digit replace the stepped
                    // value.
                    box.SelectAll();
                    e.Handled = true;
                }
                else if (e.Key == Key.Down)
                {
                    // If decreasing would cause underflow...
                    if (value == 0)
                    {
                        // Wraps from 0 to the maximum. Example: seconds 00 with Down gives 59, and
                        // the decimals box goes from 000 to 999.
                        value = maxValue;
                    }
                    else if (value - minValue < 0) // e.g. value = seconds and the current second is 00 and the addition is 1
                    {
                        // For the two-digit fields this branch cannot be reached, because only 0
                        // is below the step and it is caught above. Example for decimals: 0.5 ms
                        // (5×10^11) becomes 998.5 ms (998500000000000).
                        value = value - minValue + maxValue;
                    }
                    else
                    {
                        value -= minValue;
                    }
                    if (box == part_Decimals)
                    {
                        string decimalValue = value.ToString();
                        if (decimalValue.Length < 15)
                        {
                            decimalValue = new string('0', 15 - decimalValue.Length) + decimalValue;
                        }
                        decimalValue = decimalValue.TrimEnd('0');

                        // Make sure that the shown (and set) precision matches the actual precision
                        if (decimalValue.Length > selectedFormat.Length)
                        {
                            decimalValue = decimalValue.Substring(0, selectedFormat.Length);
                        }
                        else if (decimalValue.Length < 3)
                        {
                            decimalValue += new string('0', 3 - decimalValue.Length);
                        }

                        box.Text = decimalValue;
                    }
                    else
                    {
                        box.Text = value.ToString(selectedFormat);
                    }
                    box.SelectAll();
                    e.Handled = true;
                }
                else if (e.Key == Key.Right && box.SelectionStart == box.Text.Length)
                {
                    // The Right arrow with the caret at the end moves to the next field with its
                    // text selected. In the decimals box it does nothing, but the key is still
                    // marked handled.
                    if (box == part_Hours)
                    {
                        part_Minutes.Focus();
                        part_Minutes.SelectAll();
                    }
                    else if (box == part_Minutes)
                    {
                        part_Seconds.Focus();
                        part_Seconds.SelectAll();
                    }
                    else if (box == part_Seconds)
                    {
                        part_Decimals.Focus();
                        part_Decimals.SelectAll();
                    }

                    e.Handled = true;
                }
                else if (e.Key == Key.Left && box.SelectionStart == 0 && box.SelectionLength == 0)
                {
                    // The Left arrow at the start with nothing selected moves to the previous
                    // field. In the hours box it does nothing, but the key is still marked
                    // handled.
                    if (box == part_Minutes)
                    {
                        part_Hours.Focus();
                    }
                    else if (box == part_Seconds)
                    {
                        part_Minutes.Focus();
                    }
                    else if (box == part_Decimals)
                    {
                        part_Seconds.Focus();
                    }

                    e.Handled = true;
                }
                else if (e.Key == Key.Space)
                {
                    // Blocks space, which PreviewTextInput would otherwise not see as a regular
                    // digit.
                    e.Handled = true;
                }
                else if (e.Key == Key.Left || e.Key == Key.LeftAlt || e.Key == Key.LeftCtrl || e.Key == Key.LeftShift
                    || e.Key == Key.Right || e.Key == Key.RightAlt || e.Key == Key.RightCtrl || e.Key == Key.RightShift
                    || e.Key == Key.Delete || e.Key == Key.Back)
                {
                    // Editing or navigation keys restart all digit counters, so auto-advance needs
                    // two newly accepted digits again.
                    ResetHitCounters();
                }
            }
        }

        /// <summary>
        /// Rejects any input that is not digits, or that would exceed the field's length or maximum
        /// value. Each accepted digit increments the field's hit counter.
        /// </summary>
        private void NumericTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[0-9]+$");

            // Only allow numeric input 
            if (!regex.IsMatch(e.Text))
            {
                e.Handled = true;
                return;
            }

            #region MAXVALUE DECLARATION

            Int64 maxValue;

            if (!(sender is TextBox box))
            {
                return;
            }

            if (box == part_Decimals)
            {
                // The decimals field holds up to 15 digits, so its largest value is 10^15 - 1.
                maxValue = Convert.ToInt64(Math.Pow(10, 15)) - 1;
            }
            else if (box == part_Seconds || box == part_Minutes)
            {
                maxValue = 59;
            }
            else
            {
                maxValue = 23;
            }
            #endregion

            string newinput;
            if (e.Text.Trim() != "")
            {
                // Prevent typing on text box if it already contains the max length
                if (box.Text.Length == box.MaxLength && box.SelectionLength == 0)
                {
                    // MaxLength comes from the template. With the field full and no selection
                    // there is no room for another digit, so the input is refused with a beep.
                    System.Media.SystemSounds.Beep.Play();
                    e.Handled = true;
                    return;
                }
                // If the whole text is selected, just use the added text as the value
                if (box.SelectionLength == box.Text.Length)
                {
                    newinput = e.Text;
                }
                else
                {
                    // Concatenate in the cursor position
                    newinput = box.Text.Substring(0, box.SelectionStart) + e.Text + box.Text.Substring(box.SelectionStart);
                }

                // Example: hours box "2" with the caret at the end and "5" typed gives "25". That
                // is above 23, so the input is refused.
                if (Int64.Parse(newinput) > maxValue)
                {
                    System.Media.SystemSounds.Beep.Play();
                    e.Handled = true;
                    return;
                }
                else
                {
                    if (box == part_Hours)
                    {
                        keyHits_Hours += 1;
                    }
                    else if (box == part_Minutes)
                    {
                        keyHits_Minutes += 1;
                    }
                    else if (box == part_Seconds)
                    {
                        keyHits_Seconds += 1;
                    }
                }
            }
        }

        /// <summary>
        /// Advances focus after the second accepted digit in the hours, minutes or seconds box.
        /// Only the main-row digit keys D0 to D9 are tested.
        /// </summary>
        private void NumericTextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Get the text box accessing the event
            TextBox box = (TextBox)sender;

            // Key up moves the focus to the next field once two digits were typed in the current one.
            if (e.Key == Key.D0 || e.Key == Key.D1 || e.Key == Key.D2 || e.Key == Key.D3 || e.Key == Key.D4 || e.Key == Key.D5 || e.Key == Key.D6 ||
                e.Key == Key.D7 || e.Key == Key.D8 || e.Key == Key.D9 && box.Text.Length == box.MaxLength)
            {
                if (box == part_Hours)
                {
                    // Example: the hours box gets focus and the count resets to 0. Typing "1" then
                    // "4" brings it to 2, so focus moves to minutes with its text selected.
                    if (keyHits_Hours == 2)
                    {
                        part_Minutes.Focus();
                        part_Minutes.SelectAll();
                    }
                }
                else if (box == part_Minutes)
                {
                    if (keyHits_Minutes == 2)
                    {
                        part_Seconds.Focus();
                        part_Seconds.SelectAll();
                    }
                }
                else if (box == part_Seconds)
                {
                    if (keyHits_Seconds == 2)
                    {
                        part_Decimals.Focus();
                        part_Decimals.SelectAll();
                    }
                }
            }
        }

        /// <summary>
        /// Called for editing and modifier keys. Unlike the GotFocus handlers, it clears the
        /// counters of all three fields at once.
        /// </summary>
        private void ResetHitCounters()
        {
            keyHits_Hours = 0;
            keyHits_Minutes = 0;
            keyHits_Seconds = 0;
        }
        #endregion
    }
}
