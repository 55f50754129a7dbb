/*
 * Reuses one help window across calls through a static field: Show creates the window on first use
 * and hooks Closed, which clears the field so the next call builds a new window.
 */
using System;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	public static class BKHelpWindow
	{
		public static Uri DocumentationHome { get; set; } = new Uri("about:blank");
		public static Uri VideoHome { get; set; } = new Uri("about:blank");
		public static bool ShowVideos { get; set; } = false;

		internal static Views.HelpWindow helpWindow;
		public static void Show()
		{
			if (DocumentationHome != null)
			{
				Show(DocumentationHome);
			}
			else
			{
				// DocumentationHome is settable to null, so about:blank is the fallback.
				Show(new Uri("about:blank"));
			}
		}
		public static void Show(Uri address)
		{
			if (helpWindow == null)
			{
				helpWindow = new Views.HelpWindow();
				helpWindow.Closed += HelpWindow_Closed;
				// Copied only at creation, so a later change to DocumentationHome doesn't reach an
				// open window.
				helpWindow.DocumentationHome = DocumentationHome;
			}

			helpWindow.Show();

			// Switching Topmost on and then off raises the window to the front without keeping it
			// above other windows.
			helpWindow.Topmost = true;
			helpWindow.NavigateTo(address);
			helpWindow.Topmost = false;
		}

		private static void HelpWindow_Closed(object sender, EventArgs e)
		{
			helpWindow.Closed -= HelpWindow_Closed;
			helpWindow = null;
		}

		public static void ShowVideo()
		{
			if (helpWindow == null)
			{
				helpWindow = new Views.HelpWindow();
				helpWindow.Closed += HelpWindow_Closed;
			}
			helpWindow.Show();

		}
	
		public static void NavigateTo(Uri address)
		{

		}
	}
}
