/*
 * Keeps at most one splash dialog in a static field and forwards progress updates to it. Every
 * full Show overload builds a new SplashScreenDialog, closing any previous one first, sets its
 * texts, image and flags, and shows it without blocking. Progress, ProgressInfo and Owner act on
 * the current dialog and do nothing when none is open, so callers may update before Show or after
 * Close.
 */
using PRIROLOR.Platform.Presentation.WPFStyles.Views;
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
  public static class BKSplashScreen
  {
    internal static SplashScreenDialog dlg;

    public static void Show(ImageSource image) => BKSplashScreen.Show(image, false, "", "", "", false, null);

    public static void Show(ImageSource image, bool showProgressBar) => BKSplashScreen.Show(image, showProgressBar, "", "", "", false, null);

    public static void Show(
      ImageSource image,
      bool showProgressBar,
      string title,
      string subtitle,
      string initialProgressInfo)
    {
      BKSplashScreen.Show(image, showProgressBar, title, subtitle, initialProgressInfo, true, null);
    }

    public static void Show(
      ImageSource image,
      bool showProgressBar,
      string title,
      string subtitle,
      string initialProgressInfo,
      bool showCopyRight,
      Window owner)
    {
      // A second Show replaces the dialog instead of reusing it, discarding the first one's state.
      if (BKSplashScreen.dlg != null)
        BKSplashScreen.Close();
      BKSplashScreen.dlg = new SplashScreenDialog();
      BKSplashScreen.dlg.Owner = owner;
      BKSplashScreen.dlg.Title = title;
      BKSplashScreen.dlg.Subtitle = subtitle;
      BKSplashScreen.dlg.ProgressInfo = initialProgressInfo;
      BKSplashScreen.dlg.Image = image;
      BKSplashScreen.dlg.ShowProgressBar = showProgressBar;
      BKSplashScreen.dlg.ShowCopyrightText = showCopyRight;
      BKSplashScreen.dlg.Show();
    }

    public static void Show(
      ImageSource image,
      bool showProgressBar,
      string title,
      string subtitle,
      string initialProgressInfo,
      bool showCopyRight,
      Window owner,
      Color themeColor)
    {
      if (BKSplashScreen.dlg != null)
        BKSplashScreen.Close();
      BKSplashScreen.dlg = new SplashScreenDialog();
      BKSplashScreen.dlg.Owner = owner;
      BKSplashScreen.dlg.Title = title;
      BKSplashScreen.dlg.Subtitle = subtitle;
      BKSplashScreen.dlg.ProgressInfo = initialProgressInfo;
      BKSplashScreen.dlg.Image = image;
      // Only this overload sets ThemeColor; the others leave the dialog's own value.
      BKSplashScreen.dlg.ThemeColor = themeColor;
      BKSplashScreen.dlg.ShowProgressBar = showProgressBar;
      BKSplashScreen.dlg.ShowCopyrightText = showCopyRight;
      BKSplashScreen.dlg.Show();
    }

    public static void Close()
    {
      if (BKSplashScreen.dlg == null)
        return;
      BKSplashScreen.dlg.Close();
      // Clearing the field makes later setters no-ops and Progress read 0.
      BKSplashScreen.dlg = null;
    }

    public static double Progress
    {
      get => BKSplashScreen.dlg == null ? 0.0 : BKSplashScreen.dlg.Progress;
      set
      {
        if (BKSplashScreen.dlg == null)
          return;
        BKSplashScreen.dlg.Progress = value;
      }
    }

    public static string ProgressInfo
    {
      set
      {
        if (BKSplashScreen.dlg == null)
          return;
        BKSplashScreen.dlg.ProgressInfo = value;
      }
    }

    public static Window Owner
    {
      set
      {
        if (BKSplashScreen.dlg == null)
          return;
        // Topmost is raised while the owner is reassigned and cleared afterwards, so the dialog
        // ends not topmost whatever it was before.
        BKSplashScreen.dlg.Topmost = true;
        BKSplashScreen.dlg.Owner = value;
        BKSplashScreen.dlg.Topmost = false;
      }
    }
  }
}
