/*
 * Data grid that copies SelectedItems into SelectedItemsList on each selection change, so the
 * multi-row selection can be read through that property.
 */
namespace LicenseUpdaterApp.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using PRIROLOR.Platform.Presentation.WPFStyles;

    public class CustomDataGrid : BKDataGrid
    {
        /// <inheritdoc />
        public CustomDataGrid()
        {
            this.SelectionChanged += this.CustomDataGrid_SelectionChanged;
        }

        private void CustomDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SelectedItemsList = this.SelectedItems;
        }
    }
}
