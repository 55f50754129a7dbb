/*
 * Downloads a software-update feed or a news feed as XML from a configured host and maps its
 * elements onto model objects. Each public Get method picks the feed URL for the given application
 * through a private URL helper, creates an empty list and hands both to a Fetch method that
 * streams the XML with XmlReader and fills the list in place. The update feed always yields a
 * single model. The news feed yields one model per NewsItem element, or one empty model when there
 * is none. Bad dates or dimensions in the news feed fall back to defaults, and other reader or
 * network exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BELROFEN.Insight.Common;
using BELROFEN.Insight.Models;

namespace BELROFEN.Insight.Core.Services
{
    public class NewsFeedService : INewsFeedService
    {
        // The feed host comes from the appSetting "InsightFeedHost" when it is set.
        private static readonly string FEED_HOST = System.Configuration.ConfigurationManager.AppSettings["InsightFeedHost"] ?? @"http://update.vendor.example";
        /// <summary>
        /// These instance fields are built from the static FEED_HOST, which is already set before
        /// any instance exists, so every instance shares the same host.
        /// </summary>
        private readonly string SOFTWARE_UPDATE_URL_LABSHOP = FEED_HOST + @"/pulselabshop/latest/version.xml";
        private readonly string SOFTWARE_UPDATE_URL_BKCONNECT = FEED_HOST + @"/bkconnect/latest/version.xml";
        private readonly string NEWS_URL_LABSHOP = FEED_HOST + @"/pulselabshop/News/news.xml";
        private readonly string NEWS_URL_BKCONNECT = FEED_HOST + @"/BKConnect/News/news.xml";

        #region Methods

        /// <inheritdoc />
        public List<SoftwareUpdateItemModel> GetLatestSoftwareUpdates(ApplicationName applicationName)
        {
            var softwareUpdateItems = new List<SoftwareUpdateItemModel>();
            var updatesFeedUrl = string.Empty;
            // The empty string is what comes back for an enum value the helper does not match.
            // ApplicationName.None throws NotImplementedException before any download.
            updatesFeedUrl = GetSoftwareUpdateUrl(applicationName, updatesFeedUrl);
            // The list is filled by reference. Exceptions from creating or reading the XML are not
            // caught here, so they pass straight to the caller of GetLatestSoftwareUpdates.
            FetchLatestSoftwareUpdates(softwareUpdateItems, updatesFeedUrl);

            return softwareUpdateItems;
        }

        /// <inheritdoc />
        public List<NewsItemModel> GetLatestNews(ApplicationName applicationName)
        {
            var newsUpdateItems = new List<NewsItemModel>();
            var newsFeedUrl = string.Empty;
            newsFeedUrl = GetNewsUrl(applicationName, newsFeedUrl);
            // Same flow as the update feed. Only FormatException from dates and dimensions is
            // handled inside FetchLatestNews.
            FetchLatestNews(newsUpdateItems, newsFeedUrl);

            return newsUpdateItems;
        }

        private void FetchLatestSoftwareUpdates(List<SoftwareUpdateItemModel> softwareUpdateItems, string updatesFeedUrl)
        {
            // Stream the file from the server
            var settings = new XmlReaderSettings
            {
                Async = true
            };

            using (var reader = XmlReader.Create(updatesFeedUrl, settings))
            {
                // One model serves the whole feed. If the XML holds two Software blocks, the
                // second block's values overwrite the first's, and only one item is returned.
                var softwareUpdateItem = new SoftwareUpdateItemModel();
                while (reader.Read())
                {
                    var nodeType = reader.NodeType;

                    if (nodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "Software":
                            {
                                // GetAttribute returns null when the Name attribute is absent, so
                                // ApplicationName can be null.
                                softwareUpdateItem.ApplicationName = reader.GetAttribute("Name");
                                break;
                            }
                            case "Version":
                            {
                                reader.MoveToContent();
                                // ReadElementContentAsString returns the element's text and moves
                                // the reader past its end tag. A nested child element inside these
                                // elements would make it throw.
                                softwareUpdateItem.ApplicationVersion = reader.ReadElementContentAsString();
                                break;
                            }
                            case "InfoURL":
                            {
                                reader.MoveToContent();
                                softwareUpdateItem.InformationUrl = reader.ReadElementContentAsString();
                                break;
                            }
                            case "DownloadUrl":
                            {
                                reader.MoveToContent();
                                softwareUpdateItem.DownloadUrl = reader.ReadElementContentAsString();
                                break;
                            }
                            case "DialogTitle":
                            {
                                reader.MoveToContent();
                                softwareUpdateItem.DialogTitle = reader.ReadElementContentAsString();
                                break;
                            }
                        }
                    }
                }

                // The model is added after the loop, so the list gets exactly one entry even when
                // no known element occurs. Unset properties then keep their defaults.
                softwareUpdateItems.Add(softwareUpdateItem);
            }
        }

        /// <summary>
        /// This method is public, so callers can pass any URL and a list that already has entries.
        /// New models are appended after them.
        /// </summary>
        public void FetchLatestNews(List<NewsItemModel> newsItems, string newsFeedUrl)
        {
            // Stream the file from the server
            var settings = new XmlReaderSettings
            {
                Async = true
            };

            using (var reader = XmlReader.Create(newsFeedUrl, settings))
            {
                // This first model only collects elements that come before any NewsItem. It
                // reaches the list through the check after the loop.
                var newsUpdateItem = new NewsItemModel();
                while (reader.Read())
                {
                    var nodeType = reader.NodeType;

                    if (nodeType == XmlNodeType.Element)
                    {
                        var elementName = reader.Name;
                        switch (elementName)
                        {
                            case "NewsItem":
                            {
                                // Each news item gets its own model, listed in feed order.
                                newsUpdateItem = new NewsItemModel();
                                // The model is added at the NewsItem start tag. Child elements
                                // read afterwards fill it through the shared reference. For
                                // example, a feed with two NewsItem elements gives two models,
                                // each holding its own ID, dates and dialog settings.
                                newsItems.Add(newsUpdateItem);
                                newsUpdateItem.ShowIn = reader.GetAttribute("ShowIn");
                                break;
                            }

                            case "ID":
                            {
                                reader.MoveToContentAsync();
                                newsUpdateItem.Identification = reader.ReadElementContentAsString();
                                break;
                            }
                            case "MaxVersion":
                            {
                                reader.MoveToContentAsync();
                                newsUpdateItem.MaxVersion = reader.ReadElementContentAsString();
                                break;
                            }
                            case "StartDate":
                            {
                                reader.MoveToContentAsync();
                                var date = reader.ReadElementContentAsString();

                                try
                                {
                                    // Convert.ToDateTime parses with the current culture. The same
                                    // text can therefore parse differently, or fail, on machines
                                    // with other regional settings.
                                    newsUpdateItem.StartDate = Convert.ToDateTime(date);
                                }
                                catch (FormatException ex)
                                {
                                    // A bad StartDate also clears an EndDate that was already
                                    // parsed, because both dates are reset. If EndDate comes later
                                    // in the XML and is valid, it is still set afterwards. Order
                                    // in the feed therefore decides the result.
                                    SetDefaultValueInDate(newsUpdateItem, ex);
                                }

                                break;
                            }
                            case "EndDate":
                            {
                                reader.MoveToContentAsync();
                                var date = reader.ReadElementContentAsString();

                                try
                                {
                                    // Example: a valid StartDate followed by an EndDate that
                                    // cannot be parsed leaves both dates at DateTime.MinValue.
                                    newsUpdateItem.EndDate = Convert.ToDateTime(date);
                                }
                                catch (FormatException ex)
                                {
                                    SetDefaultValueInDate(newsUpdateItem, ex);
                                }

                                break;
                            }
                            case "DialogTitle":
                            {
                                reader.MoveToContent();
                                newsUpdateItem.DialogTitle = reader.ReadElementContentAsString();
                                break;
                            }
                            case "DialogWidth":
                            {
                                reader.MoveToContent();

                                try
                                {
                                    // Only FormatException falls back to 500. A number too large
                                    // for Int32, such as 99999999999, raises OverflowException,
                                    // which is not caught and ends the whole read.
                                    newsUpdateItem.WindowWidth = Convert.ToInt32(reader.ReadElementContentAsString());
                                }
                                catch (FormatException)
                                {
                                    // The defaults are width 500, height 700, minimum height 700
                                    // and minimum width 500. Each is applied only when its element
                                    // is present but not numeric. A missing element leaves the
                                    // property untouched.
                                    newsUpdateItem.WindowWidth = 500;
                                }

                                break;
                            }
                            case "DialogHeight":
                            {
                                reader.MoveToContent();

                                try
                                {
                                    newsUpdateItem.WindowHeight = Convert.ToInt32(reader.ReadElementContentAsString());
                                }
                                catch (FormatException)
                                {
                                    newsUpdateItem.WindowHeight = 700;
                                }

                                break;
                            }
                            case "DialogMinHeight":
                            {
                                reader.MoveToContent();

                                try
                                {
                                    newsUpdateItem.WindowMinHeight = Convert.ToInt32(reader.ReadElementContentAsString());
                                }
                                catch (FormatException)
                                {
                                    newsUpdateItem.WindowMinHeight = 700;
                                }

                                break;
                            }
                            case "DialogMinWidth":
                            {
                                reader.MoveToContent();

                                try
                                {
                                    newsUpdateItem.WindowMinWidth = Convert.ToInt32(reader.ReadElementContentAsString());
                                }
                                catch (FormatException)
                                {
                                    newsUpdateItem.WindowMinWidth = 500;
                                }

                                break;
                            }
                            case "ShowCloseButton":
                            {
                                reader.MoveToContent();
                                newsUpdateItem.ShowCloseButton =
                                    reader.ReadElementContentAsString() == "Yes" ? true : false;
                                break;
                            }
                            case "InfoURL":
                            {
                                reader.MoveToContent();
                                newsUpdateItem.InformationUrl = reader.ReadElementContentAsString();
                                break;
                            }
                        }
                    }
                }

                // A feed without a news item still gives one (empty) model.
                if (!newsItems.Contains(newsUpdateItem))
                {
                    newsItems.Add(newsUpdateItem);
                }
            }
        }

        /// <summary>
        /// Both dates are reset together. The item then carries DateTime.MinValue for the whole
        /// range, whichever date failed to parse.
        /// </summary>
        private void SetDefaultValueInDate(NewsItemModel newsItem, Exception exception)
        {
            newsItem.EndDate = DateTime.MinValue;
            newsItem.StartDate = DateTime.MinValue;
        }

        #endregion

        #region Private Methods

        private string GetSoftwareUpdateUrl(ApplicationName applicationName, string updatesFeedUrl)
        {
            // Any enum value other than these three falls through and returns the incoming string
            // unchanged, which is empty when called from GetLatestSoftwareUpdates.
            switch (applicationName)
            {
                case ApplicationName.BKConnect:
                    updatesFeedUrl = SOFTWARE_UPDATE_URL_BKCONNECT;
                    break;
                case ApplicationName.PulseLabShop:
                    updatesFeedUrl = SOFTWARE_UPDATE_URL_LABSHOP;
                    break;
                case ApplicationName.None:
                    throw new NotImplementedException();
            }

            return updatesFeedUrl;
        }

        private string GetNewsUrl(ApplicationName application, string newsFeedUrl)
        {
            // Same mapping as GetSoftwareUpdateUrl, but it returns the news URLs.
            // ApplicationName.None throws, and unmatched values return the passed-in string.
            switch (application)
            {
                case ApplicationName.BKConnect:
                    newsFeedUrl = NEWS_URL_BKCONNECT;
                    break;
                case ApplicationName.PulseLabShop:
                    newsFeedUrl = NEWS_URL_LABSHOP;
                    break;
                case ApplicationName.None:
                    throw new NotImplementedException();
            }

            return newsFeedUrl;
        }

        #endregion
    }
}
