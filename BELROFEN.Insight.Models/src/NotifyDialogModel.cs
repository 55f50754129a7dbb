/*
 * Pairs an index with a DateTime chosen from the range group; the parameterless constructor leaves
 * the index at 0 and the value at DateTime.MinValue.
 */
using System;

namespace BELROFEN.Insight.Models
{
    public class NotifyDialogModel
    {
        // Selected index of DateTimeRangeGroup
        public int SelectedIndex { get; set; }
        // Selected value of DateTimeRangeGroup
        public DateTime SelectedValue { get; set; }

        public NotifyDialogModel(int selectedIndex, DateTime selectedValue)
        {
            this.SelectedIndex = selectedIndex;
            this.SelectedValue = selectedValue;
        }

        public NotifyDialogModel()
        {
        }
    }
}
