/*
 * Shows a DateTime as text in a styled TextBox. Whenever the DateTime property changes, one static
 * callback splits the value into hour, minute, second, millisecond and microsecond strings, stores
 * each in its own dependency property, and joins the parts picked by Format into Text. The
 * per-part format properties are read only during that callback, so changing them or Format does
 * not refresh Text until DateTime changes again.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;


namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKDateTimeDisplay : TextBox
    {
        public static readonly DependencyProperty LabelProperty =
        DependencyProperty.Register("Label", typeof(string), typeof(BKDateTimeDisplay), new PropertyMetadata(""));

        public static readonly DependencyProperty FormatProperty =
            DependencyProperty.Register("Format", typeof(string), typeof(BKDateTimeDisplay), new PropertyMetadata("HH:mm:ss:fff"));

        public static readonly DependencyProperty FontSizeMillisecondsProperty =
            DependencyProperty.Register("FontSizeMilliseconds", typeof(double), typeof(BKDateTimeDisplay), new PropertyMetadata(24d));

        public static readonly DependencyProperty FontSizeMicrosecondsProperty =
            DependencyProperty.Register("FontSizeMicroseconds", typeof(double), typeof(BKDateTimeDisplay), new PropertyMetadata(24d));

        /// <summary>
        /// Text is built only in OnDateTimeChanged. WPF does not run the callback for the default
        /// value or when the same value is set again, so until a different DateTime is assigned,
        /// Text stays as the TextBox left it and the part properties keep their literal defaults.
        /// </summary>
        public static readonly DependencyProperty DateTimeProperty =
            DependencyProperty.Register("DateTime", typeof(DateTime), typeof(BKDateTimeDisplay), new PropertyMetadata(DateTime.Today, OnDateTimeChanged));

        /// <summary>
        /// Hour, Minute, Second, Millisecond and Microsecond are outputs written by
        /// OnDateTimeChanged from the current DateTime. A value set on them directly is overwritten
        /// on the next change.
        /// </summary>
        public static readonly DependencyProperty HourProperty =
            DependencyProperty.Register("Hour", typeof(string), typeof(BKDateTimeDisplay), new PropertyMetadata("00"));

        /// <summary>
        /// Passed to int.ToString as a numeric format. "00" pads to two digits, so hour 7 becomes
        /// "07". Minute and second use their own formats in the same way, and the "000" millisecond
        /// format turns 7 into "007".
        /// </summary>
        public static readonly DependencyProperty HourFormatProperty =
            DependencyProperty.Register("HourFormat", typeof(string), typeof(BKDateTimeDisplay), new PropertyMetadata("00"));

        public static readonly DependencyProperty MicrosecondProperty =
            DependencyProperty.Register("Microsecond", typeof(string), typeof(BKDateTimeDisplay), new PropertyMetadata("000"));

        public static readonly DependencyProperty MicrosecondFormatProperty =
            DependencyProperty.Register("MicrosecondFormat", typeof(string), typeof(BKDateTimeDisplay), new PropertyMetadata("000"));

        public static readonly DependencyProperty MillisecondProperty =
            DependencyProperty.Register("Millisecond", typeof(string), typeof(BKDateTimeDisplay), new PropertyMetadata("000"));

        public static readonly DependencyProperty MillisecondFormatProperty =
            DependencyProperty.Register("MillisecondFormat", typeof(string), typeof(BKDateTimeDisplay), new PropertyMetadata("000"));

        public static readonly DependencyProperty MinuteProperty =
            DependencyProperty.Register("Minute", typeof(string), typeof(BKDateTimeDisplay), new PropertyMetadata("00"));

        public static readonly DependencyProperty MinuteFormatProperty =
            DependencyProperty.Register("MinuteFormat", typeof(string), typeof(BKDateTimeDisplay), new PropertyMetadata("00"));

        public static readonly DependencyProperty SecondProperty =
            DependencyProperty.Register("Second", typeof(string), typeof(BKDateTimeDisplay), new PropertyMetadata("00"));

        public static readonly DependencyProperty SecondFormatProperty =
            DependencyProperty.Register("SecondFormat", typeof(string), typeof(BKDateTimeDisplay), new PropertyMetadata("00"));



        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
        public string Format
        {
            get { return (string)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }
        public double FontSizeMilliseconds
        {
            get { return (double)GetValue(FontSizeMillisecondsProperty); }
            set { SetValue(FontSizeMillisecondsProperty, value); }
        }
        public double FontSizeMicroseconds
        {
            get { return (double)GetValue(FontSizeMicrosecondsProperty); }
            set { SetValue(FontSizeMicrosecondsProperty, value); }
        }


        /// <summary>
        /// Runs on every change of DateTime. Each part string is stored first, then the pieces that
        /// Format asks for are appended with separators. The result replaces Text.
        /// </summary>
        private static void OnDateTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dtDisplay = (BKDateTimeDisplay)d;
            var dt = (DateTime)e.NewValue;

            if (dtDisplay != null)
            {
                // The hour always comes from the 24-hour DateTime.Hour, whichever case of "h"
                // appears in Format.
                dtDisplay.Hour = dt.Hour.ToString(dtDisplay.HourFormat);
                dtDisplay.Minute = dt.Minute.ToString(dtDisplay.MinuteFormat);
                dtDisplay.Second = dt.Second.ToString(dtDisplay.SecondFormat);
                dtDisplay.Millisecond = dt.Millisecond.ToString(dtDisplay.MillisecondFormat);
                // The prefix "HH:mm:ss." is 12 characters, so the substring keeps the last three
                // of the six fraction digits. For 10:20:30.123456 this gives "456", the
                // microseconds within the millisecond.
                dtDisplay.Microsecond = dt.ToString("HH:mm:ss.ffffff").Substring(12);
                StringBuilder sb = new StringBuilder("");
                // The hour test ignores case, so "HH" and "hh" both include it. The minute and
                // second tests below are case-sensitive, so "M" or "S" would not match.
                if (dtDisplay.Format.IndexOf("h", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    sb.Append(dtDisplay.Hour);
                }
                if (dtDisplay.Format.Contains("m"))
                {
                    // A separator is added only when something already precedes it. With a Format
                    // of just "fff", Text is "123" with no leading dot.
                    if (sb.Length > 0) sb.Append(":");
                    sb.Append(dtDisplay.Minute);
                }
                if (dtDisplay.Format.Contains("s"))
                {
                    if (sb.Length > 0) sb.Append(":");
                    sb.Append(dtDisplay.Second);
                }
                // "ffffff" is tested before "fff" because any format containing six f's also
                // contains three. Both branches join the fraction with ".", whatever separator
                // Format itself uses. With the default "HH:mm:ss:fff", 10:20:30.123456 yields
                // "10:20:30.123". With "HH:mm:ss.ffffff" it yields "10:20:30.123.456".
                if (dtDisplay.Format.Contains("ffffff"))
                {
                    if (sb.Length > 0) sb.Append(".");
                    sb.Append(dtDisplay.Millisecond);
                    sb.Append(".");
                    sb.Append(dtDisplay.Microsecond);
                }
                else if (dtDisplay.Format.Contains("fff"))
                {
                    if (sb.Length > 0) sb.Append(".");
                    sb.Append(dtDisplay.Millisecond);
                }
                dtDisplay.Text = sb.ToString();
            }
        }
        public DateTime DateTime
        {
            get { return (DateTime)GetValue(DateTimeProperty); }
            set { SetValue(DateTimeProperty, value); }
        }
        public string Hour
        {
            get { return (string)GetValue(HourProperty); }
            set { SetValue(HourProperty, value); }
        }
        public string HourFormat
        {
            get { return (string)GetValue(HourFormatProperty); }
            set { SetValue(HourFormatProperty, value); }
        }
        public string Microsecond
        {
            get { return (string)GetValue(MicrosecondProperty); }
            set { SetValue(MicrosecondProperty, value); }
        }
        public string MicrosecondFormat
        {
            get { return (string)GetValue(MicrosecondFormatProperty); }
            set { SetValue(MicrosecondFormatProperty, value); }
        }
        public string Millisecond
        {
            get { return (string)GetValue(MillisecondProperty); }
            set { SetValue(MillisecondProperty, value); }
        }
        public string MillisecondFormat
        {
            get { return (string)GetValue(MillisecondFormatProperty); }
            set { SetValue(MillisecondFormatProperty, value); }
        }
        public string Minute
        {
            get { return (string)GetValue(MinuteProperty); }
            set { SetValue(MinuteProperty, value); }
        }
        public string MinuteFormat
        {
            get { return (string)GetValue(MinuteFormatProperty); }
            set { SetValue(MinuteFormatProperty, value); }
        }
        public string Second
        {
            get { return (string)GetValue(SecondProperty); }
            set { SetValue(SecondProperty, value); }
        }
        public string SecondFormat
        {
            get { return (string)GetValue(SecondFormatProperty); }
            set { SetValue(SecondFormatProperty, value); }
        }

        /// <summary>
        /// Overrides the default style key so WPF looks up a style keyed to this type instead of
        /// applying the plain TextBox style.
        /// </summary>
        static BKDateTimeDisplay()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKDateTimeDisplay), new FrameworkPropertyMetadata(typeof(BKDateTimeDisplay)));

        }
    }
}
