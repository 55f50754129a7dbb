/*
 * Holds one news item's display settings as settable properties, alongside string key constants
 * for its fields, and decides with IsValid whether enough of it is filled in. The class reads none
 * of its own constants.
 */
using System;

namespace BELROFEN.Insight.Models
{
    // Model to define the toplevel properties of a JSON News item
    public class NewsItemModel
    {
        // Attributenames for requesting XML
        public const string SHOW_IN = "ShowIn";
        public const string SHOW_IN_ITEM_NAME = "NewsItem";
        public const string ID = "ID";
        public const string MAX_VERSION = "MaxVersion";
        public const string START_DATE = "StartDate";
        public const string END_DATE = "EndDate";
        public const string DIALOG_TITLE = "DialogTitle";
        public const string DIALOG_WIDTH = "DialogWidth";
        public const string DIALOG_HEIGHT = "DialogHeight";
        public const string DIALOG_MIN_WIDTH = "DialogMinWidth";
        public const string DIALOG_MIN_HEIGHT = "DialogMinHeight";
        public const string SHOW_CLOSE_BUTTON = "ShowCloseButton";
        public const string INFO_URL = "InfoURL";

        public string ShowIn { get; set; }
        public string Identification { get; set; }
        public string MaxVersion { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string DialogTitle { get; set; }
        public int WindowWidth { get; set; }
        public int WindowHeight { get; set; }
        public int WindowMinWidth { get; set; }
        public int WindowMinHeight { get; set; }
        public bool ShowCloseButton { get; set; }
        public string InformationUrl { get; set; }

        public NewsItemModel()
        {
        }

        /// <summary>
        /// Only the five string properties count here: dates, window sizes and ShowCloseButton are
        /// not checked, so an item with zero sizes and default dates still passes.
        /// </summary>
        public bool IsValid()
        {
            // The & operator evaluates every check, but since each one has no side effects the
            // result equals that of &&; for example, DialogTitle set to "" yields false whatever
            // the rest holds.
            return !string.IsNullOrEmpty(DialogTitle) &
                !string.IsNullOrEmpty(Identification) &
                !string.IsNullOrEmpty(InformationUrl) &
                !string.IsNullOrEmpty(MaxVersion) &
                !string.IsNullOrEmpty(ShowIn);
        }
    }
}
