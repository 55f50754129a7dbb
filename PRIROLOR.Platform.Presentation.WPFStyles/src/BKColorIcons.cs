/*
 * Looks up coloured icon images by short ID in the application resources, using keys of the form
 * "BKIcon" + ID + "Color" owned by this type. The image found is frozen and returned. Unlike the
 * brush table, any failure in the lookup, including a missing Application, returns null rather
 * than throwing or falling back to a default image. Callers must therefore handle a null icon.
 */
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKColorIcons
    {
        /// <summary>Archive</summary>
        public static ImageSource Archive { get { return GetDPIMatchingImageSource("Archive"); } }
        /// <summary>Badge Checked</summary>
        public static ImageSource BadgeChecked { get { return GetDPIMatchingImageSource("BadgeChecked"); } }
        /// <summary>Badge Download</summary>
        public static ImageSource BadgeDownload { get { return GetDPIMatchingImageSource("BadgeDownload"); } }
        /// <summary>Badge Error</summary>
        public static ImageSource BadgeError { get { return GetDPIMatchingImageSource("BadgeError"); } }
        /// <summary>Badge Empty</summary>
        public static ImageSource BadgeEmpty { get { return GetDPIMatchingImageSource("BadgeEmpty"); } }
        /// <summary>Badge Generator</summary>
        public static ImageSource BadgeGenerator { get { return GetDPIMatchingImageSource("BadgeGenerator"); } }
        /// <summary>Badge Info</summary>
        public static ImageSource BadgeInfo { get { return GetDPIMatchingImageSource("BadgeInfo"); } }
        /// <summary>Badge Locked</summary>
        public static ImageSource BadgeLocked { get { return GetDPIMatchingImageSource("BadgeLocked"); } }
        public static ImageSource BadgeRunning { get { return GetDPIMatchingImageSource("BadgeRunning"); } }
        /// <summary>Badge Stage 1</summary>
        public static ImageSource BadgeStage1 { get { return GetDPIMatchingImageSource("BadgeStage1"); } }
        /// <summary>Badge Stage 2</summary>
        public static ImageSource BadgeStage2 { get { return GetDPIMatchingImageSource("BadgeStage2"); } }
        /// <summary>Badge Syncing</summary>
        public static ImageSource BadgeSyncing { get { return GetDPIMatchingImageSource("BadgeSyncing"); } }
        /// <summary>Badge Upload</summary>
        public static ImageSource BadgeUpload { get { return GetDPIMatchingImageSource("BadgeUpload"); } }
        /// <summary>Badge Warning</summary>
        public static ImageSource BadgeWarning { get { return GetDPIMatchingImageSource("BadgeWarning"); } }
        /// <summary>Color Wheel</summary>
        public static ImageSource ColorWheel { get { return GetDPIMatchingImageSource("ColorWheel"); } }
        /// <summary>Favorite</summary>
        public static ImageSource Favorite { get { return GetDPIMatchingImageSource("Favorite"); } }
        /// <summary>Favorite With Dot</summary>
        public static ImageSource FavoriteWithDot { get { return GetDPIMatchingImageSource("FavoriteWithDot"); } }
        /// <summary>Help</summary>
        public static ImageSource Help { get { return GetDPIMatchingImageSource("Help"); } }
        /// <summary>Not Favorite</summary>
        public static ImageSource NotFavorite { get { return GetDPIMatchingImageSource("NotFavorite"); } }
        /// <summary>Not Favorite With Dot</summary>
        public static ImageSource NotFavoriteWithDot { get { return GetDPIMatchingImageSource("NotFavoriteWithDot"); } }
        public static ImageSource OpsBadge { get { return GetDPIMatchingImageSource("OpsBadge"); } }
        /// <summary>
        /// The ID is only the digits, so the key becomes "BKIcon2250Color", and the "SLM" part of
        /// the property name has no effect on the lookup.
        /// </summary>
        public static ImageSource SLM2250 { get { return GetDPIMatchingImageSource("2250"); } }
        /// <summary>
        /// The suffix stays in the ID, so the key is "BKIcon2250LColor", which is a separate entry
        /// from the one above.
        /// </summary>
        public static ImageSource SLM2250L { get { return GetDPIMatchingImageSource("2250L"); } }
        public static ImageSource SLM2270 { get { return GetDPIMatchingImageSource("2270"); } }
        /// <summary>Test Plan</summary>
        public static ImageSource TestPlan { get { return GetDPIMatchingImageSource("TestPlan"); } }
        /// <summary>Time Data Record</summary>
        public static ImageSource TimeDataRecord { get { return GetDPIMatchingImageSource("TimeDataRecord"); } }

        /// <summary>
        /// The method reads no DPI information itself, and whatever image comes back is decided
        /// entirely by the entry found for the key.
        /// </summary>
        private static ImageSource GetDPIMatchingImageSource(string ShortID)
        {
            try
            {
                // Application.Current is used without a null check, so with no Application the
                // resulting NullReferenceException ends in the catch below. A missing key, or an
                // entry that is not an ImageSource, ends there too.
                var resource = (ImageSource)Application.Current.FindResource(new ComponentResourceKey(typeof(BKColorIcons), "BKIcon" + ShortID + "Color"));

                // Freezing makes the image read-only and usable across threads. If the image
                // cannot be frozen, that exception is caught as well and the icon comes back as
                // null.
                resource.Freeze();

                return resource;
            }
            catch
            {
                // The bare catch handles every exception type alike, so the caller gets a null
                // with no indication of which step failed.
                return null;
            }
        }
    }
}
