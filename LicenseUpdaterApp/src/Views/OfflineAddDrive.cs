/*
 * User control that only loads its XAML through InitializeComponent and defines no behavior of its
 * own.
 */
namespace LicenseUpdaterApp.Views
{
    using System.Windows.Controls;
    using PRIROLOR.Platform.Presentation.WPFStyles;

    /// <summary>
    /// Code-behind for OfflineAddDrive
    /// </summary>
    public partial class OfflineAddDrive : UserControl
    {
        /// <inheritdoc />
        public OfflineAddDrive()
        {
            this.InitializeComponent();
        }
    }
}
