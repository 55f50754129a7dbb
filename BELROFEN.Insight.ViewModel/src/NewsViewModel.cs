/*
 * Drives the news window. The constructor ensures the registry defaults exist, checks the network,
 * and wires the commands and the messenger. When the view sends NewsWindowLoaded, it fetches the
 * feed for the product named in AppState.Arguments, runs the first item through URL, version, date
 * and news-ID gates, and then pushes that item's size, title and URL to the view. Cancelling or
 * reviewing records the shown news ID and the next reminder date in the registry, broadcasts
 * CancelRequest and closes the window. AppState.Arguments must be set before the loaded message
 * arrives, because GetNewsFeed and CheckMaxVersion dereference it.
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

namespace BELROFEN.Insight.ViewModel
{
    public class NewsViewModel : ViewModelBase
    {
        /// <summary>
        /// These strings are passed to RaisePropertyChanged, so each must equal its property's name
        /// or the bindings will not refresh.
        /// </summary>
        private readonly string PropertyField_WebViewSource = "WebViewSource";
        private readonly string PropertyField_CancelButtonVisibility = "CancelButtonVisibility";
        private readonly string PropertyField_MainWindowTitle = "MainWindowTitle";
        private readonly string PropertyField_MinWidth = "MinWidth";
        private readonly string PropertyField_MinHeight = "MinHeight";

        private readonly IArgumentService _argumentService;
        private readonly INewsFeedService _newsFeedService;
        private readonly IWindowService _windowService;
        private readonly ILogger _logger;
        private readonly INetworkService _networkService;

        /// <summary>
        /// Stays null until GetNewsFeed runs on the loaded message; every check below treats its
        /// first entry as the current news.
        /// </summary>
        private List<NewsItemModel> _newsItems;

        private string _mainWindowTitle = string.Empty;

        private bool _cancelButtonVisibility;
        private Uri _webViewSource;

        private double _minWidth;
        private double _minHeight;

        public bool CancelButtonVisibility
        {
            get => _cancelButtonVisibility;
            set
            {
                _cancelButtonVisibility = value;
                RaisePropertyChanged(PropertyField_CancelButtonVisibility);
            }
        }

        public string CancelButtonContent { get; set; }

        public string MainWindowTitle
        {
            get => _mainWindowTitle;
            set
            {
                _mainWindowTitle = value;
                RaisePropertyChanged(PropertyField_MainWindowTitle);
            }
        }

        public Uri WebViewSource
        {
            get => _webViewSource;
            set
            {
                _webViewSource = value;
                // Each assignment, even of the same Uri, is also broadcast under
                // WebView_SourceUpdated before the change notification, so listeners on that token
                // see every update.
                MessengerInstance.Send(value, PublicTokens.WebView_SourceUpdated);
                RaisePropertyChanged(PropertyField_WebViewSource);
            }
        }

        public double MinWidth
        {
            get => _minWidth;
            set
            {
                _minWidth = value;
                RaisePropertyChanged(PropertyField_MinWidth);
            }
        }

        public double MinHeight
        {
            get => _minHeight;
            set
            {
                _minHeight = value;
                RaisePropertyChanged(PropertyField_MinHeight);
            }
        }

        public int ComboboxNotifyItemsSelectedIndex { get; set; }

        public string LabelContentRemindMeAgainIn { get; set; }

        public List<string> ComboboxNotifyItems { get; set; }

        public RelayCommand CancelCommand { get; set; }
        public RelayCommand NotificationReviewedCommand { get; set; }

        /// <summary>
        /// The registry defaults are created before anything else, so the later registry reads find
        /// their entries. A null service throws NullReferenceException. With no network, the main
        /// view is asked to close, but construction still finishes.
        /// </summary>
        public NewsViewModel(INewsFeedService newsFeedService, IArgumentService argumentService, IWindowService windowService, INetworkService networkService, ILogger logger)
        {
            RegistryEditor.CreateDefaultDirectoryAndEntries();
            _argumentService = argumentService ?? throw new NullReferenceException(nameof(IArgumentService));
            _newsFeedService = newsFeedService ?? throw new NullReferenceException(nameof(INewsFeedService));
            _windowService = windowService ?? throw new NullReferenceException(nameof(IWindowService));
            _networkService = networkService ?? throw new NullReferenceException(nameof(INetworkService));
            _logger = logger ?? throw new NullReferenceException(nameof(logger));

            if (!_networkService.IsNetworkAvailable())
            {
                _windowService.CloseWindow<NotifyDialogViewModel>("name_MainView");
            }

            // The feed is fetched only once the view reports it is loaded, not at construction
            // time.
            MessengerInstance.Register<object>(this, PublicTokens.NewsWindowLoaded, e =>
            {
                ApplicationLoadedCommandAction();
            });

            CancelCommand = new RelayCommand(() =>
            {
                CancelCommandAction();
            });

            // Both commands run the same action, so reviewing the notification also records the
            // news ID and the reminder, just as cancelling does.
            NotificationReviewedCommand = new RelayCommand(() =>
            {
                CancelCommandAction();
            });

            CancelButtonContent = Resources.en_US.CancelButtonContent;
            LabelContentRemindMeAgainIn = Resources.en_US.LabelContentRemindMeAgainIn;

            // The order fixes the indices read by NotifyMeLater: 0 is one day, 1 is one week, 2 is
            // never.
            ComboboxNotifyItems = new List<string>();
            ComboboxNotifyItems.AddRange(new List<string>
            {
                Resources.en_US.ComboboxNotifyItemsSettingsDialogOneDay,
                Resources.en_US.ComboboxNotifyItemsSettingsDialogOneWeek,
                Resources.en_US.ComboboxNotifyItemsSettingsDialogNever
            });
        }

        /// <summary>
        /// The web news ID digest, set by CheckNewsID during load, is stored as the local ID, so
        /// the next run finds the two equal. Then the reminder is stored, CancelRequest is sent,
        /// and the window closes. If no load happened, the digest holds whatever value it last had.
        /// </summary>
        private void CancelCommandAction()
        {
            RegistryEditor.SetNewsID(AppState.InfoDigestWebNewsID);

            NotifyMeLater();
            
            //// SEND MESSAGE TO APPLICATION HANDLER
            MessengerInstance.Send(null as object, PublicTokens.CancelRequest);

            _logger.Log($"Closing application..");
            _windowService.CloseWindow<NotifyDialogViewModel>("name_MainView");
        }

        private void NotifyMeLater()
        {
            int selectedItemsIndex = ComboboxNotifyItemsSelectedIndex;
            DateTime nextNotification = DateTime.Now;

            // Indices follow ComboboxNotifyItems order: 0 is one day, 1 is one week, 2 is never;
            // any other index keeps DateTime.Now, so the reminder is due at once.
            if (selectedItemsIndex == 0)
            {
                // TODAY + 1 DAY
                nextNotification = nextNotification.AddDays(1);
            }
            else if (selectedItemsIndex == 1)
            {
                // TODAY + 1 WEEK
                nextNotification = nextNotification.AddDays(7);
            }
            else if (selectedItemsIndex == 2)
            {
                // NEVER
                nextNotification = DateTime.MaxValue;
            }

            _logger.Log($"Notify again in {nextNotification.ToLongDateString()} days");
            
            // Example: choosing one week at noon on a Monday stores noon the next Monday, and
            // IsNextReminderExceeded returns false until then. Choosing never stores
            // DateTime.MaxValue, which is never reached.
            RegistryEditor.SetTimeBeforeNextReminder(ApplicationName.News, nextNotification);
        }

        /// <summary>
        /// Returns the parsed model without assigning AppState.Arguments; the methods below read
        /// only AppState.Arguments.
        /// </summary>
        public InputArgumentModel ApplicationStartupCommandAction(string[] arguments)
        {
            return _argumentService.CheckArgument(arguments);
        }

        /// <summary>
        /// Runs the gates in order. Each failing gate logs and closes the main view before any view
        /// property is set.
        /// </summary>
        private void ApplicationLoadedCommandAction()
        {
            GetNewsFeed();
            
            // URL VALIDATION
            if (!_networkService.ValidateUri(_newsItems?.FirstOrDefault()?.InformationUrl))
            {
                _logger.Log($"URL is not valid [{_newsItems?.FirstOrDefault()?.InformationUrl}]!");
                _logger.Log($"Closing application...");
                _windowService.CloseWindow<NewsViewModel>("name_MainView");
                return;
            }

            // MAXIMUM VERSION VALIDATION
            if (!CheckMaxVersion())
            {
                _logger.Log($"Closing application...");
                _windowService.CloseWindow<NewsViewModel>("name_MainView");
                return;
            }

            // MAXIMUM DATE VALIDATION
            if (!CheckMaxDate())
            {
                _logger.Log($"Closing application...");
                _windowService.CloseWindow<NewsViewModel>("name_MainView");
                return;
            }
            
            // FIRST ENTRY IN NEWS COLLECTION IS THE MOST LATEST ENTRY
            var newsItem = _newsItems.FirstOrDefault();
           
            // NEWS ID VALIDATION
            if (CheckNewsID(newsItem) && !IsNextReminderExceeded())
            {
                _logger.Log($"Next reminder is not exceeded!");
                _logger.Log($"Closing application...");
                _windowService.CloseWindow<NewsViewModel>("name_MainView");
            }

            CancelButtonVisibility = newsItem.ShowCloseButton;

            _logger.Log($"Sending notification [{PublicTokens.ResizeNewsWindow}]");
            // The whole item goes to the resize listener before the source, title and minimum
            // sizes are assigned.
            MessengerInstance.Send(newsItem, PublicTokens.ResizeNewsWindow);

            WebViewSource = new Uri(newsItem.InformationUrl);
            MainWindowTitle = newsItem.DialogTitle;
            MinHeight = newsItem.WindowHeight;
            MinWidth = newsItem.WindowWidth;
        }
        
        
        /// <summary>
        /// Returns true when the stored reminder is at or before now, so both the negative and the
        /// zero compare results count as due. Example: a reminder stored as yesterday plus one day
        /// is due today, while DateTime.MaxValue never is. The comparison uses the full time of
        /// day, although the logs print only dates.
        /// </summary>
        private bool IsNextReminderExceeded()
        {
            var nextReminderDate = RegistryEditor.ReadTimeBeforeNextReminder(ApplicationName.News);
            DateTime? currentDate = DateTime.Now;
            
            _logger.Log($"Next reminder: {nextReminderDate?.ToLongDateString()}");
            _logger.Log($"Current date: {currentDate?.ToLongDateString()}");
            
            int result = DateTime.Compare(nextReminderDate.Value, currentDate.Value);

            if (result < 0)         // nextReminderDate IS EARLIER THAN currentDate
            {
                return true;
            }
            else if (result == 0)   // nextReminderDate IS THE SAME TIME AS currentDate
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Besides returning whether the feed item's hashed Identification equals the registry
        /// value, this stores both digests in AppState. CancelCommandAction later writes the web
        /// one back to the registry. The equality check is an ordinal string comparison.
        /// </summary>
        private bool CheckNewsID(NewsItemModel newsItem)
        {
            // LOAD NEWS ID
            AppState.InfoDigestWebNewsID = newsItem.Identification.ConvertToSHA256();
            AppState.InfoDigestLocalNewsID = RegistryEditor.ReadLocalNewsID();
            
            _logger.Log($"Web news ID: {AppState.InfoDigestWebNewsID}");
            _logger.Log($"Local news ID: {AppState.InfoDigestLocalNewsID}");
            
            if (AppState.InfoDigestLocalNewsID == AppState.InfoDigestWebNewsID)
            {
                return true;
            }
            
            return false;
        }
        
        /// <summary>
        /// Checks the first item's StartDate and EndDate against the current time through the
        /// IsBetween extension. The logs drop the time of day, but the check uses it.
        /// </summary>
        private bool CheckMaxDate()
        {
            var newsItem = _newsItems.FirstOrDefault();

            DateTime startDate = newsItem.StartDate;
            DateTime endDate = newsItem.EndDate;
            
            DateTime currentDate = DateTime.Now;

            _logger.Log($"Start date: {startDate.ToLongDateString()}");
            _logger.Log($"End date: {endDate.ToLongDateString()}");
            _logger.Log($"Current date: {currentDate.ToLongDateString()}");

            return currentDate.IsBetween(startDate, endDate);
        }

        /// <summary>
        /// If the argument names neither product, applicationVersion stays empty and is still
        /// passed to IsInstalledVersionGreaterThan. The gate passes only when that call on
        /// MaxVersion returns true.
        /// </summary>
        private bool CheckMaxVersion()
        {
            string applicationVersion = string.Empty;

            // Comparison ignores case; the LabShop argument reads the version stored under
            // ApplicationName.PulseLabShop.
            if (AppState.Arguments.Application.ToLowerInvariant() == DefinitionsTable.ApplicationName_LabShop.ToLowerInvariant())
            {
                applicationVersion = RegistryEditor.ReadInstalledApplicationVersion(ApplicationName.PulseLabShop);
            }
            else if (AppState.Arguments.Application.ToLowerInvariant() == DefinitionsTable.ApplicationName_BKConnect.ToLowerInvariant())
            {
                applicationVersion = RegistryEditor.ReadInstalledApplicationVersion(ApplicationName.BKConnect);
            }
            
            // FIRST ENTRY IN NEWS COLLECTION IS THE MOST LATEST ENTRY
            var newsItem = _newsItems.FirstOrDefault();
            
            _logger.Log($"Local installed version: {applicationVersion}");
            _logger.Log($"Latest available version: {newsItem?.MaxVersion}");

            return newsItem.MaxVersion.IsInstalledVersionGreaterThan(applicationVersion);
        }

        private void GetNewsFeed()
        {
            // The list is created or cleared first, so it is empty rather than null, or stale,
            // when no product matches. A match then replaces the reference with the service's
            // list.
            if (_newsItems == null)
            {
                _newsItems = new List<NewsItemModel>();
            }
            
            _newsItems.Clear();
            _logger.Log($"News items cleared!");

            // The LabShop argument requests the PulseLabShop feed, and the BKConnect argument
            // requests the BKConnect feed. Case is ignored by lowering both sides.
            if (AppState.Arguments.Application.ToLowerInvariant() == DefinitionsTable.ApplicationName_LabShop.ToLowerInvariant())
            {
                _logger.Log($"Getting news regarding LabShop!");
                _newsItems = _newsFeedService.GetLatestNews(ApplicationName.PulseLabShop);
            }
            else if (AppState.Arguments.Application.ToLowerInvariant() == DefinitionsTable.ApplicationName_BKConnect.ToLowerInvariant())
            {
                _logger.Log($"Getting news regarding PRIROLOR Connect!");
                _newsItems = _newsFeedService.GetLatestNews(ApplicationName.BKConnect);
            }
        }
    }
}
