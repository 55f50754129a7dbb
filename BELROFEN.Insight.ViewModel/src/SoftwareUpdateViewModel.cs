/*
 * Drives an update-notification dialog. When the view reports it has loaded, the code fetches the
 * latest update entries from the news feed and reads the installed and registered versions from
 * the registry. It stores these versions and their SHA-256 digests in AppState, then runs a chain
 * of checks that decides whether to close the window or leave it showing. Messenger handlers
 * registered in the constructor route the view's navigate, loaded and window-close events into
 * these methods. Dismissing the dialog, or downloading, writes the digest of the offered version
 * to the registry and, unless a forced update was requested, the time of the next reminder.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using BELROFEN.Insight.Common;
using Resources = BELROFEN.Insight.Common.Resources;
using BELROFEN.Insight.Core.Environment;
using BELROFEN.Insight.Core.Extensions;
using BELROFEN.Insight.Core.Services;
using BELROFEN.Insight.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BELROFEN.Insight.ViewModel
{
    public class SoftwareUpdateViewModel : ViewModelBase
    {
        #region Localization events

        public string DownloadButtonContent { get; set; }

        /// <summary>
        /// The setter raises change notification so the bound title refreshes when
        /// ApplicationLoadedCommandAction replaces the default text set in the constructor.
        /// </summary>
        public string MainWindowTitleContent
        {
            get => _mainWindowTitleContent;
            set
            {
                _mainWindowTitleContent = value;
                RaisePropertyChanged(PropertyField_MainWindowTitleContent);
            }
        }

        public string LabelContentRemindMeAgainIn { get; set; }

        public string RemindMeLaterButtonContent { get; set; }

        public string CheckBoxContent { get; set; }

        public string TextBoxContentHeader { get; set; }

        public string CloseButtonContent { get; set; }

        public string RemindMeLaterButtonToolTipContent { get; set; }
        public string CancelButtonToolTipContent { get; set; }
        public string DownloadButtonToolTipContent { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Index into ComboboxNotifyItems that NotifyMeLater maps to a delay: 0 is one day, 1 is
        /// one week, 2 is never. It stays 0, meaning one day, until the view sets it.
        /// </summary>
        public int ComboboxNotifyItemsSelectedIndex { get; set; }

        public List<string> ComboboxNotifyItems { get; set; }

        /// <summary>
        /// The setter broadcasts the new Uri on the WebView_SourceUpdated token before raising
        /// property-changed, so message listeners see the value first.
        /// </summary>
        public Uri WebViewSource
        {
            get => _webViewSource;
            set
            {
                _webViewSource = value;

                MessengerInstance.Send(value, PublicTokens.WebView_SourceUpdated);

                RaisePropertyChanged(PropertyField_WebViewSource);
            }
        }
        #endregion

        #region Commands

        public RelayCommand DownloadButtonCommand { get; set; }

        public RelayCommand CloseButtonCommand { get; set; }

        #endregion

        #region Variables

        private string _mainWindowTitleContent;
        private Uri _webViewSource;
        /// <summary>
        /// Feed entries fetched on load; every read here uses only the first entry.
        /// </summary>
        private IList<SoftwareUpdateItemModel> _softwareUpdates;
        private readonly ILogger _logger;
        private readonly INewsFeedService _newsFeedService;
        private readonly IArgumentService _argumentService;
        private readonly IWindowService _windowService;
        private readonly INetworkService _networkService;

        /// <summary>
        /// RaisePropertyChanged arguments as readonly fields
        /// </summary>
        private readonly string PropertyField_MainWindowTitleContent = nameof(MainWindowTitleContent);
        private readonly string PropertyField_WebViewSource = nameof(WebViewSource);

        #endregion

        #region Constructor

        public SoftwareUpdateViewModel(
            INewsFeedService newsFeedService,
            IArgumentService argumentService,
            IWindowService windowService,
            INetworkService networkService,
            ILogger logger)
        {
            // Runs before anything else so the registry reads in the load handler find their
            // default entries.
            RegistryEditor.CreateDefaultDirectoryAndEntries();

            Messenger.Default.Register<string>(this, PublicTokens.RequestNavigate, e =>
            {
                NavigateTo(e);
            });

            Messenger.Default.Register<object>(this, PublicTokens.SoftwareUpdaterWindowLoaded, e =>
            {
                ApplicationLoadedCommandAction();
            });

            // The window's close button stores the version and the reminder as the close command does.
            Messenger.Default.Register<object>(this, PublicTokens.BKWindow_CloseButtonClick, e =>
            {
                CloseButtonCommandAction();
            });

            // Each dependency is required; a null argument throws NullReferenceException with the
            // interface name as its message.
            _logger = logger ?? throw new NullReferenceException(nameof(ILogger));
            _newsFeedService = newsFeedService ?? throw new NullReferenceException(nameof(INewsFeedService));
            _argumentService = argumentService ?? throw new NullReferenceException(nameof(IArgumentService));
            _windowService = windowService ?? throw new NullReferenceException(nameof(IWindowService));
            _networkService = networkService ?? throw new NullReferenceException(nameof(INetworkService));

            // With no network, the main view is asked to close while the constructor is still
            // running, before the commands exist.
            if (!_networkService.IsNetworkAvailable())
            {
                _windowService.CloseWindow<NotifyDialogViewModel>("name_MainView");
            }

            CloseButtonCommand = new RelayCommand(() => { CloseButtonCommandAction(); });
            // Awaits opening the download URL, then runs the Cancel path. Downloading therefore
            // also stores the offered version's digest and a reminder time, and closes the window.
            DownloadButtonCommand = new RelayCommand(async () =>
            {
                await DownloadButtonCommandAction();
                CloseButtonCommandAction();
            });

            //Translation
            DownloadButtonContent = Resources.en_US.DownloadButtonContent;
            RemindMeLaterButtonContent = Resources.en_US.RemindMeLaterButtonContent;
            CloseButtonContent = Resources.en_US.CancelButtonContent;
            MainWindowTitleContent = Resources.en_US.MainWindowTitleContent;
            CheckBoxContent = Resources.en_US.CheckBoxContent;
            TextBoxContentHeader = Resources.en_US.TextBoxContentHeader;
            LabelContentRemindMeAgainIn = Resources.en_US.LabelContentRemindMeAgainIn;
            ComboboxNotifyItems = new List<string>();
            // The order of these three items fixes indexes 0, 1 and 2, which NotifyMeLater maps to
            // one day, one week and never.
            ComboboxNotifyItems.AddRange(new List<string>() {
                 Resources.en_US.ComboboxNotifyItemsSettingsDialogOneDay,
                 Resources.en_US.ComboboxNotifyItemsSettingsDialogOneWeek,
                 Resources.en_US.ComboboxNotifyItemsSettingsDialogNever
            });
        }
        #endregion

        private void NavigateTo(string path)
        {
            _networkService.NavigateTo(path);
        }


        /// <summary>
        /// Returns the argument service's parse of the startup arguments unchanged.
        /// </summary>
        public InputArgumentModel ApplicationStartupCommandAction(string[] arguments)
        {
            return _argumentService.CheckArgument(arguments);
        }

        public void ApplicationLoadedCommandAction()
        {
            _softwareUpdates = _newsFeedService.GetLatestSoftwareUpdates(ApplicationName.PulseLabShop);

            // With an empty feed list, the null-conditional yields a null title instead of
            // throwing.
            var dialogTitle = _softwareUpdates
                .FirstOrDefault()?
                .DialogTitle;

            var dialogTextHeader = DefinitionsTable.ApplicationNameLong_LabShop;

            var currentVersion = RegistryEditor.ReadInstalledApplicationVersion(ApplicationName.PulseLabShop);

            MainWindowTitleContent = string.Empty.FormatVersionTextContentHeader(
                dialogTitle,
                dialogTextHeader,
                currentVersion);

            // An absolute URL is required, so a relative or null URL leaves WebViewSource
            // unchanged and sends no message.
            if (Uri.TryCreate(_softwareUpdates
                .FirstOrDefault()?
                .InformationUrl, UriKind.Absolute, out var informationUri))
            {
                WebViewSource = informationUri;
            }

            // For an empty list the null-conditional ends the chain, so ConvertToSHA256 is not
            // called and the web digest is null.
            AppState.InfoDigestWebApplicationVersionSHA256 = _softwareUpdates
                .FirstOrDefault()?
                .ApplicationVersion
                .ConvertToSHA256();

            // This value is stored without hashing because the close path writes the registered
            // version already hashed with ConvertToSHA256. That lets it be compared directly with
            // the web digest.
            AppState.InfoDigestLocalApplicationVersionSHA256 = RegistryEditor
                .ReadRegisteredApplicationVersion(ApplicationName.PulseLabShop);

            AppState.InfoDigestInstalledApplicationVersionSHA256 = RegistryEditor
                .ReadInstalledApplicationVersion(ApplicationName.PulseLabShop)
                .ConvertToSHA256();

            AppState.InstalledApplicationVersion = RegistryEditor
                .ReadInstalledApplicationVersion(ApplicationName.PulseLabShop);

            AppState.AvailableApplicationVersion = _softwareUpdates
                .FirstOrDefault()?
                .ApplicationVersion;

            _logger.Log($"Web application version [{AppState.InfoDigestWebApplicationVersionSHA256}]");
            _logger.Log($"Local application version [{AppState.InfoDigestLocalApplicationVersionSHA256}]");
            _logger.Log($"Installed application version [{AppState.InfoDigestInstalledApplicationVersionSHA256}]");
            _logger.Log($"Web application version [{AppState.AvailableApplicationVersion}]");
            _logger.Log($"Installed application version [{AppState.InstalledApplicationVersion}]");

            _logger.Log($"Lets start by validating the url");
            // If either the information URL or the download URL fails validation, the main view is
            // asked to close.
            if (!_networkService.ValidateUri(_softwareUpdates?.FirstOrDefault()?.InformationUrl)
                || !_networkService.ValidateUri(_softwareUpdates?.FirstOrDefault()?.DownloadUrl))
            {
                _logger.Log($"These url's seems to be in a really bad standing!");

                _windowService.CloseWindow<NewsViewModel>("name_MainView");
            }

            _logger.Log($"We move on! Are we forced to open the application?");
            // A forced update returns before the skip, reminder and version checks, so the window
            // stays open.
            if (AppState.Arguments.ForceUpdate)
            {
                _logger.Log($"Hell year!");
                return;
            }

            _logger.Log($"Not yet! But do we want to skip this version?");
            // True only when the stored version-to-skip equals the current web digest and the skip
            // flag is set; the version comparison below then decides whether to close.
            if (SkipThisVersion())
            {
                _logger.Log($"Yes, but not so fast! Is there a new version available?");
                if (AppState.InstalledApplicationVersion.IsInstalledVersionGreaterThan(AppState.AvailableApplicationVersion))
                {
                    _logger.Log($"Nope not yet! Currently available version is {AppState.AvailableApplicationVersion} and we have {AppState.InstalledApplicationVersion} installed.");
                    _logger.Log($"So this means we are closing the application. Have a nice one dude!");
                    _windowService.CloseWindow<SoftwareUpdateViewModel>("name_MainView");
                }
            }

            _logger.Log($"Has the Master defined the Undefined keyword?");
            // The comparison is case-insensitive, so "undefined" and "UNDEFINED" both match the
            // keyword.
            if (AppState.AvailableApplicationVersion.ToLowerInvariant() == "Undefined".ToLowerInvariant())
            {
                _logger.Log($"WW MUST LISTEN TO OUR MASTER. Have a nice one! Bye!");
                _windowService.CloseWindow<SoftwareUpdateViewModel>("name_MainView");
            }

            _logger.Log($"Nope we dont want to skip it! But is there a new version available?");
            // When the installed version is reported as ahead of the available one, the offered
            // version is recorded as seen and the window closes.
            if (AppState.InstalledApplicationVersion.IsInstalledVersionGreaterThan(AppState.AvailableApplicationVersion))
            {
                _logger.Log($"Current version is already up to date!");
                // Fetches the feed again and stores the digest of its first entry as the
                // registered version.
                var softwareUpdates = _newsFeedService.GetLatestSoftwareUpdates(ApplicationName.PulseLabShop);
                RegistryEditor.SetRegisteredApplicationVersion(
                    ApplicationName.PulseLabShop,
                    softwareUpdates
                    .FirstOrDefault()
                    .ApplicationVersion
                    .ConvertToSHA256());

                //have a nice one buddy!
                _windowService.CloseWindow<SoftwareUpdateViewModel>("name_MainView");
            }
            else
            {
                _logger.Log($"Yes there is! Lets check and see if the reminder from last time has been exceeded!");
                // A reminder time still in the future closes the window without showing the
                // dialog.
                if (IsNextReminderExceeded() == false)
                {
                    _logger.Log($"Nothing yet! Then have a nice one buddy!");
                    _windowService.CloseWindow<SoftwareUpdateViewModel>("name_MainView");
                }
            }

            // Reached after the checks above; the window is left showing unless one of them closed
            // it.
            _logger.Log($"Current (Installed) version is greater than latest (web) version.");
            _logger.Log($"This was our last check, I'll show you the UI anyway!");
        }

        /// <summary>
        /// Compares the two digests; two null digests count as equal.
        /// </summary>
        private bool IsWebVersionDifferentThanRegisteredVersion()
        {
            return AppState.InfoDigestWebApplicationVersionSHA256 != AppState.InfoDigestLocalApplicationVersionSHA256;
        }

        /// <summary>
        /// Returns true once the stored reminder time is at or before now. For example, a time set
        /// to DateTime.MaxValue by the "never" choice always compares as greater than now, so the
        /// result is false.
        /// </summary>
        private bool IsNextReminderExceeded()
        {
            var nextReminderDate = RegistryEditor.ReadTimeBeforeNextReminder(ApplicationName.ApplicationUpdater);
            var now = DateTime.Now;

            // DateTime.Compare returns -1, 0 or 1 here, so the final return is reached only if
            // that changes.
            switch (DateTime.Compare(nextReminderDate.Value, now))
            {
                case -1:
                    //Time is less
                    return true;
                case 0:
                    //Time is equal
                    return true;
                case 1:
                    //Time is greater
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Chooses which registry entry to read from the application argument, compared
        /// case-insensitively. An unrecognized application, an empty stored value or a digest
        /// mismatch each return false before the flag is consulted.
        /// </summary>
        private bool SkipThisVersion()
        {
            var skipThisVersionFlag = RegistryEditor.ReadSkipThisVersionFlag();
            var keyValue = string.Empty;

            if (AppState.Arguments.Application.ToLowerInvariant() == DefinitionsTable.ApplicationName_LabShop.ToLowerInvariant())
                keyValue = RegistryEditor.ReadRegisteredVersionToSkip(ApplicationName.PulseLabShop);
            else if (AppState.Arguments.Application.ToLowerInvariant() == DefinitionsTable.ApplicationName_BKConnect.ToLowerInvariant())
                keyValue = RegistryEditor.ReadRegisteredVersionToSkip(ApplicationName.BKConnect);
            else if (AppState.Arguments.Application.ToLowerInvariant() == DefinitionsTable.ApplicationName_DAQH.ToLowerInvariant())
                keyValue = RegistryEditor.ReadRegisteredVersionToSkip(ApplicationName.DAQH);
            else
                return false;

            if (string.IsNullOrEmpty(keyValue))
                return false;

            // Because the stored value is compared with the current web digest, a skipped version
            // stops matching once the feed offers a different one.
            if (AppState.InfoDigestWebApplicationVersionSHA256 != keyValue)
                return false;

            return skipThisVersionFlag;
        }

        /// <summary>
        /// closeWindow defaults to false, so the download command leaves closing to
        /// CloseButtonCommandAction.
        /// </summary>
        private async Task DownloadButtonCommandAction(bool closeWindow = false)
        {
            var softwareUpdates = _newsFeedService.GetLatestSoftwareUpdates(ApplicationName.PulseLabShop);

            await _networkService.NavigateToAsync(softwareUpdates
                .FirstOrDefault().DownloadUrl);
            if (closeWindow)
            {
                //Close Main Window
                _windowService.CloseWindow<SoftwareUpdateViewModel>("name_MainView");
            }
        }

        /// <summary>
        /// Stores the digest of the feed's first entry under the registry key for the application
        /// named in the arguments; an unrecognized name stores nothing. It then records the
        /// reminder.
        /// </summary>
        private void CloseButtonCommandAction(bool closeWindow = true)
        {
            var softwareUpdates = _newsFeedService.GetLatestSoftwareUpdates(ApplicationName.PulseLabShop);
            if (AppState.Arguments.Application.ToLowerInvariant() == DefinitionsTable.ApplicationName_LabShop.ToLowerInvariant())
            {
                RegistryEditor.SetRegisteredApplicationVersion(
                ApplicationName.PulseLabShop,
                softwareUpdates
                .FirstOrDefault()
                .ApplicationVersion
                .ConvertToSHA256());
            }
            else if (AppState.Arguments.Application.ToLowerInvariant() == DefinitionsTable.ApplicationName_BKConnect.ToLowerInvariant())
            {
                RegistryEditor.SetRegisteredApplicationVersion(
                ApplicationName.BKConnect,
                softwareUpdates
                .FirstOrDefault()
                .ApplicationVersion
                .ConvertToSHA256());
            }
            else if (AppState.Arguments.Application.ToLowerInvariant() == DefinitionsTable.ApplicationName_DAQH.ToLowerInvariant())
            {
                RegistryEditor.SetRegisteredApplicationVersion(
                ApplicationName.DAQH,
                softwareUpdates
                .FirstOrDefault()
                .ApplicationVersion
                .ConvertToSHA256());
            }

            // NotifyMeLater also closes the main view, so with closeWindow true the close is
            // requested twice.
            NotifyMeLater();

            //Close software update
            if (closeWindow)
            {
                _windowService.CloseWindow<SoftwareUpdateViewModel>("name_MainView");
            }
        }

        /// <summary>
        /// Computes the next reminder from the combo-box index: index 1 gives now plus 7 days. Any
        /// other index, such as -1 when nothing is selected, keeps notifyDate at now, so the next
        /// load finds the reminder already reached.
        /// </summary>
        private void NotifyMeLater()
        {
            if (!AppState.Arguments.ForceUpdate)
            {
                var itemPosition = ComboboxNotifyItemsSelectedIndex;
                var notifyDate = DateTime.Now;

                //One day
                if (itemPosition == 0)
                {
                    notifyDate = notifyDate.AddDays(1);
                }
                //One week
                else if (itemPosition == 1)
                {
                    notifyDate = notifyDate.AddDays(7);
                }
                //Never
                else if (itemPosition == 2)
                {
                    // MaxValue keeps IsNextReminderExceeded false from then on. The skip flag set
                    // here is the one SkipThisVersion requires.
                    notifyDate = DateTime.MaxValue;
                    //Flag skip 
                    RegistryEditor.SetSkipThisVersionFlag(1);
                }

                //Set registry key
                RegistryEditor.SetTimeBeforeNextReminder(ApplicationName.ApplicationUpdater, notifyDate);
                // The remind-me-later flag is set for every choice, including never.
                RegistryEditor.SetRemindMeLaterFlag(1);
            }

            // Closes the main view whether or not a forced update suppressed the reminder.
            _windowService.CloseWindow<SoftwareUpdateViewModel>("name_MainView");
        }
    }
}
