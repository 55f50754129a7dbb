using PRIROLOR.Platform.Presentation.WPFStyles;
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Represents the combo box styled for use in DataGrid columns.
    /// </summary>
    public class BKTableComboBox : System.Windows.Controls.ComboBox
    {
        /// <summary>
        /// Initializes a new instance of the BKTableComboBox class.
        /// </summary>
        public BKTableComboBox()
        {

        }

        /// <summary>
        /// Without this override, table cells would show the standard combo box template instead of
        /// the table style.
        /// </summary>
        static BKTableComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTableComboBox), new FrameworkPropertyMetadata(typeof(BKTableComboBox)));
        }
    }
}
