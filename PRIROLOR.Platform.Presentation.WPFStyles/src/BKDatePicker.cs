using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Date picker whose default template comes from the style keyed by this type.
    /// </summary>
    public class BKDatePicker : System.Windows.Controls.DatePicker
    {
        /// <summary>
        /// Initializes a new instance of the BKDatePicker class.
        /// </summary>
        public BKDatePicker()
        {

        }

        /// <summary>
        /// Without this override, the base date picker template would apply.
        /// </summary>
        static BKDatePicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKDatePicker), new FrameworkPropertyMetadata(typeof(BKDatePicker)));
        }
    }
}
