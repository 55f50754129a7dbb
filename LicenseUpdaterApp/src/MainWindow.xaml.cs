namespace LicenseUpdaterApp
{
    using PRIROLOR.Platform.Presentation.WPFStyles;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : BKWindow
    {
        /// <summary>
        /// No logic here; App.OnStartup assigns the navigation view model as DataContext.
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
        }
    }
}
