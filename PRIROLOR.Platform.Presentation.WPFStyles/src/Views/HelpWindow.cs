using System;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles.Views
{
    /// <summary>
    /// Window that shows the documentation pages in a browser.
    /// </summary>
    public class HelpWindow : BKWindow
    {
        private readonly WebBrowser browser = new WebBrowser();

        public HelpWindow()
        {
            Content = browser;
        }

        public Uri DocumentationHome { get; set; }

        public void NavigateTo(Uri address)
        {
            browser.Navigate(address);
        }
    }
}
