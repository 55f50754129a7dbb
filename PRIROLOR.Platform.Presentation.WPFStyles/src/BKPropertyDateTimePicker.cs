/*
 * Date-time picker variant that reports itself as an editable test target and uses its own type as
 * its default style key.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKPropertyDateTimePicker : BKDateTimePicker, IBKEditable
    {
        public bool IsEditableTestTarget
        {
            // The result is always true, whatever the picker's enabled, read-only or
            // selected-value state.
            get { return true; }
        }

        public BKPropertyDateTimePicker()
        {
        }

        static BKPropertyDateTimePicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKPropertyDateTimePicker),
                new FrameworkPropertyMetadata(typeof(BKPropertyDateTimePicker)));
        }
    }
}
