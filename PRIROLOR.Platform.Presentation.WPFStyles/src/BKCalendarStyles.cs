/*
 * Provides the resource keys for the calendar and date picker styles, each owned by this type with
 * a "BK"-prefixed ID.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKCalendarStyles
    {
        public static ComponentResourceKey Calendar { get { return new ComponentResourceKey(typeof(BKCalendarStyles), "BKCalendar"); } }
        public static ComponentResourceKey DatePicker { get { return new ComponentResourceKey(typeof(BKCalendarStyles), "BKDatePicker"); } }
    }
}
