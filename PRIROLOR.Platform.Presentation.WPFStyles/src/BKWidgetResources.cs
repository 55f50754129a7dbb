/*
 * Serves widget images for arrows, check box parts, panel and popup buttons and the data grid
 * select-all, looking each one up again on every property read with no caching. Each property
 * passes a short ID to one helper, which prefixes it with BKWidget, builds a ComponentResourceKey
 * on this type, finds the resource through Application.Current and freezes it. Application.Current
 * must therefore exist and its resources must resolve each key to an ImageSource, or the read
 * throws. The helper does no DPI check itself; it returns whatever the key resolves to.
 */
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKWidgetResources
    {
        /// <summary>
        /// The short ID equals the property name throughout, so a new image needs a property here
        /// and a resource whose key is BKWidget plus that ID.
        /// </summary>
        public static ImageSource ArrowDown
        {
            get { return GetDPIMatchingImageSource("ArrowDown"); }
        }
        public static ImageSource ArrowLeft
        {
            get { return GetDPIMatchingImageSource("ArrowLeft"); }
        }
        public static ImageSource ArrowRight
        {
            get { return GetDPIMatchingImageSource("ArrowRight"); }
        }
        public static ImageSource ArrowUp
        {
            get { return GetDPIMatchingImageSource("ArrowUp"); }
        }
        public static ImageSource CheckboxChecked
        {
            get { return GetDPIMatchingImageSource("CheckboxChecked"); }
        }
        public static ImageSource CheckboxCheckedDisabled
        {
            get { return GetDPIMatchingImageSource("CheckboxCheckedDisabled"); }
        }
        public static ImageSource CheckboxIndetermined
        {
            get { return GetDPIMatchingImageSource("CheckboxIndetermined"); }
        }
        public static ImageSource CheckboxIndeterminedDisabled
        {
            get { return GetDPIMatchingImageSource("CheckboxIndeterminedDisabled"); }
        }
        public static ImageSource CheckboxDefaultBackground
        {
            get { return GetDPIMatchingImageSource("CheckboxDefaultBackground"); }
        }
        public static ImageSource CheckboxDisabledBackground
        {
            get { return GetDPIMatchingImageSource("CheckboxDisabledBackground"); }
        }
        public static ImageSource CheckboxTick
        {
            get { return GetDPIMatchingImageSource("CheckboxTick"); }
        }
        public static ImageSource CheckboxDisabledTick
        {
            get { return GetDPIMatchingImageSource("CheckboxDisabledTick"); }
        }
        public static ImageSource DataGridSelectAll
        {
            get { return GetDPIMatchingImageSource("DataGridSelectAll"); }
        }
        /// <summary>
        /// The ExpandPanel images cover four directions plus two share variants, and each is its
        /// own resource.
        /// </summary>
        public static ImageSource ExpandPanelDown
        {
            get { return GetDPIMatchingImageSource("ExpandPanelDown"); }
        }
        public static ImageSource ExpandPanelLeft
        {
            get { return GetDPIMatchingImageSource("ExpandPanelLeft"); }
        }
        public static ImageSource ExpandPanelRight
        {
            get { return GetDPIMatchingImageSource("ExpandPanelRight"); }
        }
        public static ImageSource ExpandPanelShareHorizontally
        {
            get { return GetDPIMatchingImageSource("ExpandPanelShareHorizontally"); }
        }
        public static ImageSource ExpandPanelShareVertically
        {
            get { return GetDPIMatchingImageSource("ExpandPanelShareVertically"); }
        }
        public static ImageSource ExpandPanelUp
        {
            get { return GetDPIMatchingImageSource("ExpandPanelUp"); }
        }
        public static ImageSource PanelClose
        {
            get { return GetDPIMatchingImageSource("PanelClose"); }
        }
        public static ImageSource PanelCollapseHorizontally
        {
            get { return GetDPIMatchingImageSource("PanelCollapseHorizontally"); }
        }
        /// <summary>
        /// Normal and hover images are separate keys, and nothing in this class switches between
        /// them.
        /// </summary>
        public static ImageSource PanelCollapseHorizontallyHover
        {
            get { return GetDPIMatchingImageSource("PanelCollapseHorizontallyHover"); }
        }
        public static ImageSource PanelCollapseVertically
        {
            get { return GetDPIMatchingImageSource("PanelCollapseVertically"); }
        }
        public static ImageSource PanelCollapseVerticallyHover
        {
            get { return GetDPIMatchingImageSource("PanelCollapseVerticallyHover"); }
        }
        public static ImageSource PanelMaximize
        {
            get { return GetDPIMatchingImageSource("PanelMaximize"); }
        }
        public static ImageSource PanelMaximizeHover
        {
            get { return GetDPIMatchingImageSource("PanelMaximizeHover"); }
        }
        public static ImageSource PanelRestore
        {
            get { return GetDPIMatchingImageSource("PanelRestore"); }
        }
        public static ImageSource PanelRestoreHover
        {
            get { return GetDPIMatchingImageSource("PanelRestoreHover"); }
        }
        public static ImageSource PanelUndock
        {
            get { return GetDPIMatchingImageSource("PanelUndock"); }
        }
        /// <summary>
        /// The popup images are a close button with its hover variant and a pointer for each of the
        /// four sides.
        /// </summary>
        public static ImageSource PopupClose
        {
            get { return GetDPIMatchingImageSource("PopupClose"); }
        }
        public static ImageSource PopupCloseHover
        {
            get { return GetDPIMatchingImageSource("PopupCloseHover"); }
        }
        public static ImageSource PopupPointerBottom
        {
            get { return GetDPIMatchingImageSource("PopupPointerBottom"); }
        }
        public static ImageSource PopupPointerLeft
        {
            get { return GetDPIMatchingImageSource("PopupPointerLeft"); }
        }
        public static ImageSource PopupPointerRight
        {
            get { return GetDPIMatchingImageSource("PopupPointerRight"); }
        }
        public static ImageSource PopupPointerTop
        {
            get { return GetDPIMatchingImageSource("PopupPointerTop"); }
        }
        /// <summary>
        /// The Small check box set mirrors the regular one, eight keys each, with IDs prefixed by
        /// Small.
        /// </summary>
        public static ImageSource SmallCheckboxChecked
        {
            get { return GetDPIMatchingImageSource("SmallCheckboxChecked"); }
        }
        public static ImageSource SmallCheckboxCheckedDisabled
        {
            get { return GetDPIMatchingImageSource("SmallCheckboxCheckedDisabled"); }
        }
        public static ImageSource SmallCheckboxIndetermined
        {
            get { return GetDPIMatchingImageSource("SmallCheckboxIndetermined"); }
        }
        public static ImageSource SmallCheckboxIndeterminedDisabled
        {
            get { return GetDPIMatchingImageSource("SmallCheckboxIndeterminedDisabled"); }
        }
        public static ImageSource SmallCheckboxDefaultBackground
        {
            get { return GetDPIMatchingImageSource("SmallCheckboxDefaultBackground"); }
        }
        public static ImageSource SmallCheckboxDisabledBackground
        {
            get { return GetDPIMatchingImageSource("SmallCheckboxDisabledBackground"); }
        }
        public static ImageSource SmallCheckboxTick
        {
            get { return GetDPIMatchingImageSource("SmallCheckboxTick"); }
        }
        /// <summary>
        /// Binding to these static properties repeats the resource lookup on every read.
        /// </summary>
        public static ImageSource SmallCheckboxDisabledTick
        {
            get { return GetDPIMatchingImageSource("SmallCheckboxDisabledTick"); }
        }

        /// <summary>
        /// Example: ShortID PanelClose gives the key (BKWidgetResources, BKWidgetPanelClose), which
        /// the application's resource lookup must be able to reach.
        /// </summary>
        private static ImageSource GetDPIMatchingImageSource(string ShortID)
        {
            // FindResource throws ResourceNotFoundException when no resource matches the key, and
            // the cast throws InvalidCastException if the found value is not an ImageSource.
            // Neither is caught here, so the property getter fails.
            var Result = (ImageSource) Application.Current.FindResource(new ComponentResourceKey(typeof(BKWidgetResources), "BKWidget" + ShortID));
            // Freezing makes the image unmodifiable and usable across threads. When the dictionary
            // hands back its shared instance, that instance is frozen for every user, and later
            // reads find it already frozen, which Freeze accepts. Freeze throws
            // InvalidOperationException if the resource cannot be frozen, such as one with bound
            // values.
            Result.Freeze();
            return Result;
        }
    }
}
