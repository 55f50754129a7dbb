/*
 * Keeps the update check interval in settings, decides whether a check is due, and runs the check
 * itself. CheckForUpdates loads an update page on a separate STA thread while a VersionChecker
 * fetches the available version, then compares it with the running executable's file version and
 * waits for the page thread. The Get accessors and HasUpdate read _lib, which only CheckForUpdates
 * assigns, so they need a prior check.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Windows.Forms;

using PrideRia.App.Settings;
using PrideRia.App.Updates;


internal sealed class UpdateChecker {
    private int _checkintreval;
    private string _url;
    private VersionChecker _lib;

    internal UpdateChecker() {
        _checkintreval = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782320460), 0);
        _url = Resources2.GetResourceManager().GetString(ResourceStrings.GetString(-782320440));
    }

    internal int GetIntervalDays()
        => _checkintreval;

    internal void SetIntervalDays(int d) {
        _checkintreval = d;
        Settings.Instance().WriteSetting(ResourceStrings.GetString(-782320460), _checkintreval);
    }

    internal bool HasUpdate()
        => _lib.IsReady();

    internal int GetAvailableMinor()
        => _lib.GetMajorVersion();

    internal int GetAvailableBuild()
        => _lib.GetMinorVersion();

    internal string GetUpdateUrl()
        => _lib.GetReleaseDate();

    internal string GetUpdateMessage()
        => _lib.GetErrorMessage();

    internal bool IsCheckDue() {
        // A negative interval turns automatic checks off.
        if (_checkintreval < 0) return false;
        else {
            // Without a stored date, the current time is used as the last check.
            DateTime lastcheck = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782320412), DateTime.Now);
            // E.g. an interval of 7 and a last check 10 days ago puts the next check in the past,
            // so a check is due.
            var nextcheck = lastcheck.AddDays(_checkintreval);
            return nextcheck.CompareTo(DateTime.Now) < 0;
        }
    }

    internal bool CheckForUpdates() {
        // The check date is saved before the check runs, so a failed check still counts as done.
        Settings.Instance().WriteSetting(ResourceStrings.GetString(-782320412), DateTime.Now.ToShortDateString());
        Thread thread = new Thread(new ThreadStart(LoadUpdatePage));
        // The WebBrowser control on this thread needs a single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Name = ResourceStrings.GetString(-782320392);
        thread.Start();

        bool haveUpdate = false;
        ProxyConfig proxyConfig = ProxyConfig.Instance();
        WebProxy proxy = proxyConfig.Proxy;
        using(var client = new FileEncryptor(Resources2.StringResource333(), Resources2.StringResource252())) {
            _lib = new VersionChecker(client, proxy);
            if(HasUpdate()) {
                FileVersionInfo version = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
                // An update exists when the available minor part is higher, or equal with a higher
                // build, e.g. installed 4.10 against available 4.12.
                if(version.FileMinorPart < GetAvailableMinor()) haveUpdate = true;
                else if(version.FileMinorPart == GetAvailableMinor() && version.FileBuildPart < GetAvailableBuild()) haveUpdate = true;
            }
        }
        // Waits for the page thread, which ends at the latest when its timer expires.
        thread.Join();
        return haveUpdate;
    }

    private void LoadUpdatePage() {
        try {
            if(Settings.Instance().ReadSetting(ResourceStrings.GetString(-782332001), true)) {
                bool timeout = false;
                System.Threading.Timer timer = new System.Threading.Timer(new TimerCallback((object obj) => { timeout = true; }));
                // The timeout is read from settings in milliseconds, with 5000 as the default.
                timer.Change(Settings.Instance().ReadSetting(ResourceStrings.GetString(-782331954), 5000), Timeout.Infinite);
                using (var browser = new WebBrowser()) {
                    browser.ScriptErrorsSuppressed = true;
                    browser.Navigate(_url);
                    // Messages are pumped by hand so that navigation can continue on this thread
                    // until the page completes or the timer fires.
                    while (!timeout && browser.ReadyState != WebBrowserReadyState.Complete)
                        Application.DoEvents();
                    browser.Stop();
                }
                timer.Dispose();
            }
        } catch {}
    }
}
