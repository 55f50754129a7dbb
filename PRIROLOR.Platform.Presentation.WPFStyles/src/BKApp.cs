/*
 * Tracks app-wide window state: whether the application is active, and the header brush that
 * windows share. Application activation events and each BKWindowBase's Activated, Deactivated and
 * Loaded events all lead into CheckModality. CheckModality either activates a waiting modal
 * BKWindow or pushes a HasModalOwnedWindow flag to every BKWindow and BKAttachedWindow. The static
 * constructor uses Application.Current, so the class must first be touched after the WPF
 * Application exists.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public static class BKApp
    {

        #region Properties ..........

        /// <summary>
        /// Starts at the default theme brush, so header elements stay uninverted until a different
        /// brush is assigned.
        /// </summary>
        private static Brush headerBackground = BKThemeColorBrushes.Default;
        internal static bool ShowWindowHeaderElementsInverted { get; set; } = false;
        /// <summary>
        /// Starts true and is set by the activation handlers before they call CheckModality, which
        /// reads it.
        /// </summary>
        internal static bool IsActive { get; set; } = true;

        public static bool IsBusy { get; set; } = false;

        #endregion


        #region Constructors & Destructors ..........

        static BKApp()
        {
            Application.Current.Activated += Current_Activated;
            Application.Current.Deactivated += Current_Deactivated;
        }

        private static void Current_Deactivated(object sender, EventArgs e)
        {
            IsActive = false;
            // While the app is inactive, CheckModality treats any visible modal BKWindow as
            // blocking, even if that window is not active.
            CheckModality(Application.Current, new EventArgs());
        }

        private static void Current_Activated(object sender, EventArgs e)
        {
            IsActive = true;
            CheckModality(Application.Current, new EventArgs());
        }

        public static Brush HeaderBackground
        {
            get { return headerBackground; }
            set
            {
                headerBackground = value;
                // Compares brushes by their string form, so a separate brush instance with the
                // same colour as the default still counts as default.
                ShowWindowHeaderElementsInverted = headerBackground.ToString() == BKThemeColorBrushes.Default.ToString() ? false : true;
                foreach (Window win in Application.Current.Windows)
                {
                    BKWindowBase b = win as BKWindowBase;
                    if (b != null)
                    {
                        if (b.AdaptHeaderBackground)
                        {
                            b.HeaderBackground = value;
                            b.InvertHeaderElements = ShowWindowHeaderElementsInverted;
                        }
                        else
                        {
                            // Windows that opt out get the dialog background and no inversion, the
                            // same as in OnAdaptHeaderBackgroundPropertyChanged.
                            b.HeaderBackground = BKBrushes.DialogBackground;
                            b.InvertHeaderElements = false;
                        }
                    }
                }
            }
        }

        #endregion

        internal static void CheckModality(object sender, EventArgs e)
        {
            bool hasModalWin = false;
            BKWindow toActivateWin = null;
            foreach (var window in Application.Current.Windows)
            {
                var win = window as BKWindow;
                if (win != null)
                {
                    // The first visible modal window that is active, or any visible modal window
                    // while the app is inactive, sets the flag and ends the scan.
                    if ((win.IsModal && win.IsVisible && win.IsActive) || (!IsActive && win.IsModal && win.IsVisible))
                    {
                        hasModalWin = true;
                        break;
                    }
                    // This case is only reached if the scan has not stopped. When the sender is an
                    // active non-modal BKWindow, a visible modal window that owns no windows is
                    // chosen for activation. Later matches overwrite earlier ones.
                    if (win.IsModal && win.IsVisible && win.OwnedWindows.Count == 0)
                    {
                        BKWindow sendingWin = sender as BKWindow;
                        if (sendingWin != null && sendingWin.IsActive && !sendingWin.IsModal)
                        {
                            toActivateWin = win;
                        }
                    }
                }
            }

            // When a window is activated, the flags are left unchanged in this call.
            if (toActivateWin != null)
            {
                toActivateWin.Activate();
            }

            else
            {
                foreach (var window in Application.Current.Windows)
                {
                    BKWindow win = window as BKWindow;
                    if (win != null)
                    {
                        // Modal windows that own no windows keep their current flag.
                        if (!win.IsModal || IsOwner(win))
                        {
                            win.HasModalOwnedWindow = hasModalWin;
                        }
                    }

                    else
                    {
                        BKAttachedWindow attWin = window as BKAttachedWindow;
                        if (attWin != null)
                        {
                            attWin.HasModalOwnedWindow = hasModalWin;
                        }
                    }
                }
            }
        }

        private static bool IsOwner(Window win)
        {
            return win.OwnedWindows.Count > 0;
        }
    }

}
