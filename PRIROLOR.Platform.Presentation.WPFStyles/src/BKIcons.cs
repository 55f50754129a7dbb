/*
 * Exposes a fixed catalogue of WPF images as static read-only properties, each of which hands a
 * short identifier string to GetDPIMatchingImageSource. That helper prefixes the identifier with
 * "BKIcon", wraps it in a ComponentResourceKey tied to the BKIcons type, asks the running
 * Application to find the resource under that key, casts the result to ImageSource, freezes it and
 * returns it. Nothing is cached and no state is shared between properties, so every read repeats
 * the key construction and the resource search. A read succeeds only when Application.Current is
 * set and an ImageSource is registered under the matching key at that moment.
 */
namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// The class declares no fields and none of its members create an instance, so callers read the
    /// properties on the type itself, for example from XAML through an x:Static reference. Each
    /// getter is independent: reading one image never loads, freezes or checks any other.
    /// </summary>
    public class BKIcons
    {
        /// <summary>
        /// Reading Accelerometer passes "Accelerometer" to the helper, which builds the resource id
        /// "BKIconAccelerometer". Only the string literal takes part in the lookup, not the
        /// property name, so renaming the property leaves the image unchanged, while editing the
        /// literal changes which resource is searched for.
        /// </summary>
        public static System.Windows.Media.ImageSource Accelerometer
        {
            get => GetDPIMatchingImageSource("Accelerometer");
        }
        /// <summary>
        /// The WithLabel and WithNumber forms are separate resources: "AccelerometerWithLabel"
        /// becomes "BKIconAccelerometerWithLabel". If that key is absent there is no fallback to
        /// the plain Accelerometer image, because the helper makes exactly one lookup and throws
        /// when it finds nothing.
        /// </summary>
        public static System.Windows.Media.ImageSource AccelerometerWithLabel
        {
            get => GetDPIMatchingImageSource("AccelerometerWithLabel");
        }
        public static System.Windows.Media.ImageSource AccelerometerWithNumber
        {
            get => GetDPIMatchingImageSource("AccelerometerWithNumber");
        }
        /// <summary>
        /// Each Add entry names its own resource; for AddTable the id is "BKIconAddTable". Ids are
        /// compared as whole strings, so the shorter "BKIconAdd" never matches a longer Add id by
        /// prefix, and each of these properties needs its own entry in the resources.
        /// </summary>
        public static System.Windows.Media.ImageSource Add
        {
            get => GetDPIMatchingImageSource("Add");
        }
        public static System.Windows.Media.ImageSource AddAnnotation
        {
            get => GetDPIMatchingImageSource("AddAnnotation");
        }
        public static System.Windows.Media.ImageSource AddArchive
        {
            get => GetDPIMatchingImageSource("AddArchive");
        }
        public static System.Windows.Media.ImageSource AddDatabase
        {
            get => GetDPIMatchingImageSource("AddDatabase");
        }
        public static System.Windows.Media.ImageSource AddDisplayPage
        {
            get => GetDPIMatchingImageSource("AddDisplayPage");
        }
        public static System.Windows.Media.ImageSource AddDocument
        {
            get => GetDPIMatchingImageSource("AddDocument");
        }
        public static System.Windows.Media.ImageSource AddFavorites
        {
            get => GetDPIMatchingImageSource("AddFavorites");
        }
        public static System.Windows.Media.ImageSource AddFolder
        {
            get => GetDPIMatchingImageSource("AddFolder");
        }
        public static System.Windows.Media.ImageSource AddLines
        {
            get => GetDPIMatchingImageSource("AddLines");
        }
        public static System.Windows.Media.ImageSource AddSLM
        {
            get => GetDPIMatchingImageSource("AddSLM");
        }
        public static System.Windows.Media.ImageSource AddTable
        {
            get => GetDPIMatchingImageSource("AddTable");
        }
        public static System.Windows.Media.ImageSource AddTestPlan
        {
            get => GetDPIMatchingImageSource("AddTestPlan");
        }
        /// <summary>
        /// Because the getter runs the search on every read, binding to this property from many
        /// elements repeats the dictionary lookup once per read rather than reusing a stored
        /// result.
        /// </summary>
        public static System.Windows.Media.ImageSource AdminShield
        {
            get => GetDPIMatchingImageSource("AdminShield");
        }
        /// <summary>
        /// The nine Align entries differ only in their suffix. Adding another position means adding
        /// a property with a new literal and registering a resource under "BKIcon" plus that
        /// literal; a literal "AlignMiddle", for example, would need a resource with the id
        /// "BKIconAlignMiddle".
        /// </summary>
        public static System.Windows.Media.ImageSource AlignBottom
        {
            get => GetDPIMatchingImageSource("AlignBottom");
        }
        public static System.Windows.Media.ImageSource AlignBottomLeft
        {
            get => GetDPIMatchingImageSource("AlignBottomLeft");
        }
        public static System.Windows.Media.ImageSource AlignBottomRight
        {
            get => GetDPIMatchingImageSource("AlignBottomRight");
        }
        public static System.Windows.Media.ImageSource AlignCenter
        {
            get => GetDPIMatchingImageSource("AlignCenter");
        }
        public static System.Windows.Media.ImageSource AlignLeft
        {
            get => GetDPIMatchingImageSource("AlignLeft");
        }
        public static System.Windows.Media.ImageSource AlignRight
        {
            get => GetDPIMatchingImageSource("AlignRight");
        }
        public static System.Windows.Media.ImageSource AlignTop
        {
            get => GetDPIMatchingImageSource("AlignTop");
        }
        public static System.Windows.Media.ImageSource AlignTopLeft
        {
            get => GetDPIMatchingImageSource("AlignTopLeft");
        }
        public static System.Windows.Media.ImageSource AlignTopRight
        {
            get => GetDPIMatchingImageSource("AlignTopRight");
        }
        /// <summary>
        /// AlphabeticalSortingAscending and AlphabeticalSortingDescending resolve to their own
        /// keys, independent of SortAz and SortZa further down; nothing in the class links the two
        /// pairs, so each needs its own resource.
        /// </summary>
        public static System.Windows.Media.ImageSource AlphabeticalSortingAscending
        {
            get => GetDPIMatchingImageSource("AlphabeticalSortingAscending");
        }
        public static System.Windows.Media.ImageSource AlphabeticalSortingDescending
        {
            get => GetDPIMatchingImageSource("AlphabeticalSortingDescending");
        }
        /// <summary>
        /// A read can fail at run time: if no resource exists under "BKIconAppend", FindResource
        /// throws rather than returning null, and the exception surfaces from this getter to
        /// whatever code or binding read it.
        /// </summary>
        public static System.Windows.Media.ImageSource Append
        {
            get => GetDPIMatchingImageSource("Append");
        }
        public static System.Windows.Media.ImageSource AppendToSelection
        {
            get => GetDPIMatchingImageSource("AppendToSelection");
        }
        /// <summary>
        /// AppCore follows AppendToSelection, so the list is not kept in strict name order.
        /// Position in the class has no effect on lookup, and a new entry works wherever it is
        /// placed.
        /// </summary>
        public static System.Windows.Media.ImageSource AppCore
        {
            get => GetDPIMatchingImageSource("AppCore");
        }
        public static System.Windows.Media.ImageSource Archive
        {
            get => GetDPIMatchingImageSource("Archive");
        }
        /// <summary>
        /// The id here is "BKIconArray"; the property sharing its simple name with a framework type
        /// makes no difference to the lookup, which only sees the string literal.
        /// </summary>
        public static System.Windows.Media.ImageSource Array
        {
            get => GetDPIMatchingImageSource("Array");
        }
        public static System.Windows.Media.ImageSource ArrayTest
        {
            get => GetDPIMatchingImageSource("ArrayTest");
        }
        /// <summary>
        /// ArrowDown, ArrowLeft, ArrowRight and ArrowUp, together with the four ArrowTip entries
        /// below, are eight independent keys. A direction is never produced by rotating another
        /// image, since the helper returns what it finds without transforming it.
        /// </summary>
        public static System.Windows.Media.ImageSource ArrowDown
        {
            get => GetDPIMatchingImageSource("ArrowDown");
        }
        public static System.Windows.Media.ImageSource ArrowLeft
        {
            get => GetDPIMatchingImageSource("ArrowLeft");
        }
        public static System.Windows.Media.ImageSource ArrowRight
        {
            get => GetDPIMatchingImageSource("ArrowRight");
        }
        public static System.Windows.Media.ImageSource ArrowTipDown
        {
            get => GetDPIMatchingImageSource("ArrowTipDown");
        }
        public static System.Windows.Media.ImageSource ArrowTipLeft
        {
            get => GetDPIMatchingImageSource("ArrowTipLeft");
        }
        public static System.Windows.Media.ImageSource ArrowTipRight
        {
            get => GetDPIMatchingImageSource("ArrowTipRight");
        }
        public static System.Windows.Media.ImageSource ArrowTipUp
        {
            get => GetDPIMatchingImageSource("ArrowTipUp");
        }
        public static System.Windows.Media.ImageSource ArrowUp
        {
            get => GetDPIMatchingImageSource("ArrowUp");
        }
        public static System.Windows.Media.ImageSource Attach
        {
            get => GetDPIMatchingImageSource("Attach");
        }
        /// <summary>
        /// The resource found under "BKIconBatchReporting" must be an ImageSource; if something of
        /// another type is stored under that id, the cast inside the helper throws
        /// InvalidCastException at the moment this property is read.
        /// </summary>
        public static System.Windows.Media.ImageSource BatchReporting
        {
            get => GetDPIMatchingImageSource("BatchReporting");
        }
        public static System.Windows.Media.ImageSource BatchReportingImages
        {
            get => GetDPIMatchingImageSource("BatchReportingImages");
        }
        /// <summary>
        /// Returned images are frozen, so a caller that tries to change one gets an
        /// InvalidOperationException. A caller wanting an altered version has to call Clone on the
        /// result and change the unfrozen copy instead.
        /// </summary>
        public static System.Windows.Media.ImageSource Calculator
        {
            get => GetDPIMatchingImageSource("Calculator");
        }
        public static System.Windows.Media.ImageSource Calendar
        {
            get => GetDPIMatchingImageSource("Calendar");
        }
        public static System.Windows.Media.ImageSource Calibration
        {
            get => GetDPIMatchingImageSource("Calibration");
        }
        public static System.Windows.Media.ImageSource Camera
        {
            get => GetDPIMatchingImageSource("Camera");
        }
        /// <summary>
        /// Identifiers are passed through unchanged; the helper adds only the prefix, giving
        /// "BKIconCCLDCamera", and applies no change of case, so the resource id has to carry
        /// exactly the same capitals.
        /// </summary>
        public static System.Windows.Media.ImageSource CCLDCamera
        {
            get => GetDPIMatchingImageSource("CCLDCamera");
        }
        /// <summary>
        /// Channel and ChannelMapping are distinct keys even though one id starts with the other.
        /// ComponentResourceKey equality needs the same type and an equal id, so "BKIconChannel"
        /// and "BKIconChannelMapping" never stand in for each other.
        /// </summary>
        public static System.Windows.Media.ImageSource Channel
        {
            get => GetDPIMatchingImageSource("Channel");
        }
        public static System.Windows.Media.ImageSource ChannelMapping
        {
            get => GetDPIMatchingImageSource("ChannelMapping");
        }
        public static System.Windows.Media.ImageSource Clock
        {
            get => GetDPIMatchingImageSource("Clock");
        }
        public static System.Windows.Media.ImageSource Cloud
        {
            get => GetDPIMatchingImageSource("Cloud");
        }
        public static System.Windows.Media.ImageSource Collapse
        {
            get => GetDPIMatchingImageSource("Collapse");
        }
        /// <summary>
        /// Colorbar, Colormap and Colorscale use a lower-case second word while ColorWheel does
        /// not. Literals are used verbatim, so "BKIconColorbar", not "BKIconColorBar", is the id
        /// searched for.
        /// </summary>
        public static System.Windows.Media.ImageSource Colorbar
        {
            get => GetDPIMatchingImageSource("Colorbar");
        }
        public static System.Windows.Media.ImageSource Colormap
        {
            get => GetDPIMatchingImageSource("Colormap");
        }
        public static System.Windows.Media.ImageSource ColormapIsolines
        {
            get => GetDPIMatchingImageSource("ColormapIsolines");
        }
        public static System.Windows.Media.ImageSource ColormapIsolinesGrid
        {
            get => GetDPIMatchingImageSource("ColormapIsolinesGrid");
        }
        public static System.Windows.Media.ImageSource Colorscale
        {
            get => GetDPIMatchingImageSource("Colorscale");
        }
        public static System.Windows.Media.ImageSource ColorWheel
        {
            get => GetDPIMatchingImageSource("ColorWheel");
        }
        public static System.Windows.Media.ImageSource ColorWheelBW
        {
            get => GetDPIMatchingImageSource("ColorWheelBW");
        }
        /// <summary>
        /// Copy, Cut and Paste are spread over the list rather than grouped; each getter is
        /// self-contained and nothing relates one clipboard image to another.
        /// </summary>
        public static System.Windows.Media.ImageSource Copy
        {
            get => GetDPIMatchingImageSource("Copy");
        }
        public static System.Windows.Media.ImageSource CrosshairCursor
        {
            get => GetDPIMatchingImageSource("CrosshairCursor");
        }
        public static System.Windows.Media.ImageSource Cut
        {
            get => GetDPIMatchingImageSource("Cut");
        }
        public static System.Windows.Media.ImageSource Cycle
        {
            get => GetDPIMatchingImageSource("Cycle");
        }
        /// <summary>
        /// Reading Database twice builds two ComponentResourceKey objects; they compare equal
        /// because both carry typeof(BKIcons) and "BKIconDatabase", so both searches reach the same
        /// resource entry.
        /// </summary>
        public static System.Windows.Media.ImageSource Database
        {
            get => GetDPIMatchingImageSource("Database");
        }
        public static System.Windows.Media.ImageSource DataGrouping
        {
            get => GetDPIMatchingImageSource("DataGrouping");
        }
        public static System.Windows.Media.ImageSource Delete
        {
            get => GetDPIMatchingImageSource("Delete");
        }
        public static System.Windows.Media.ImageSource DeleteDisplayPage
        {
            get => GetDPIMatchingImageSource("DeleteDisplayPage");
        }
        public static System.Windows.Media.ImageSource Detach
        {
            get => GetDPIMatchingImageSource("Detach");
        }
        /// <summary>
        /// Dock and Undock further down are looked up separately. The class has no pairing or
        /// toggling logic, so code showing a docked or undocked state has to choose which property
        /// to read.
        /// </summary>
        public static System.Windows.Media.ImageSource Dock
        {
            get => GetDPIMatchingImageSource("Dock");
        }
        public static System.Windows.Media.ImageSource Document
        {
            get => GetDPIMatchingImageSource("Document");
        }
        public static System.Windows.Media.ImageSource Documentation
        {
            get => GetDPIMatchingImageSource("Documentation");
        }
        public static System.Windows.Media.ImageSource Edit
        {
            get => GetDPIMatchingImageSource("Edit");
        }
        public static System.Windows.Media.ImageSource EditFavorites
        {
            get => GetDPIMatchingImageSource("EditFavorites");
        }
        public static System.Windows.Media.ImageSource EditToolBar
        {
            get => GetDPIMatchingImageSource("EditToolBar");
        }
        /// <summary>
        /// In a process with no running WPF Application, such as a unit test, Application.Current
        /// is null, and reading this or any other property then fails inside the helper before any
        /// image is produced.
        /// </summary>
        public static System.Windows.Media.ImageSource EULA
        {
            get => GetDPIMatchingImageSource("EULA");
        }
        public static System.Windows.Media.ImageSource Expand
        {
            get => GetDPIMatchingImageSource("Expand");
        }
        public static System.Windows.Media.ImageSource ExpandCollapseLeft
        {
            get => GetDPIMatchingImageSource("ExpandCollapseLeft");
        }
        public static System.Windows.Media.ImageSource ExpandCollapseRight
        {
            get => GetDPIMatchingImageSource("ExpandCollapseRight");
        }
        public static System.Windows.Media.ImageSource Export
        {
            get => GetDPIMatchingImageSource("Export");
        }
        public static System.Windows.Media.ImageSource ExportToFolder
        {
            get => GetDPIMatchingImageSource("ExportToFolder");
        }
        /// <summary>
        /// The Fan group has named speeds, FanAuto to FanOff, and numbered speeds, FanSpeed0 to
        /// FanSpeed3. Both sets are plain literals with no shared lookup, so each of the nine needs
        /// its own resource.
        /// </summary>
        public static System.Windows.Media.ImageSource FanAuto
        {
            get => GetDPIMatchingImageSource("FanAuto");
        }
        public static System.Windows.Media.ImageSource FanHighSpeed
        {
            get => GetDPIMatchingImageSource("FanHighSpeed");
        }
        public static System.Windows.Media.ImageSource FanLowSpeed
        {
            get => GetDPIMatchingImageSource("FanLowSpeed");
        }
        public static System.Windows.Media.ImageSource FanNormalSpeed
        {
            get => GetDPIMatchingImageSource("FanNormalSpeed");
        }
        public static System.Windows.Media.ImageSource FanOff
        {
            get => GetDPIMatchingImageSource("FanOff");
        }
        /// <summary>
        /// Numbered entries are not computed from an index: a caller holding the value 2 has to map
        /// it to FanSpeed2 itself, which reads "BKIconFanSpeed2". There is no FanSpeed4, so a value
        /// outside 0 to 3 has no matching property here.
        /// </summary>
        public static System.Windows.Media.ImageSource FanSpeed0
        {
            get => GetDPIMatchingImageSource("FanSpeed0");
        }
        public static System.Windows.Media.ImageSource FanSpeed1
        {
            get => GetDPIMatchingImageSource("FanSpeed1");
        }
        public static System.Windows.Media.ImageSource FanSpeed2
        {
            get => GetDPIMatchingImageSource("FanSpeed2");
        }
        public static System.Windows.Media.ImageSource FanSpeed3
        {
            get => GetDPIMatchingImageSource("FanSpeed3");
        }
        /// <summary>
        /// Filled variants such as FastForwardFilled are separate entries. The helper never appends
        /// "Filled" or picks between the plain and filled forms; a caller switches by reading the
        /// other property.
        /// </summary>
        public static System.Windows.Media.ImageSource FastForward
        {
            get => GetDPIMatchingImageSource("FastForward");
        }
        public static System.Windows.Media.ImageSource FastForwardFilled
        {
            get => GetDPIMatchingImageSource("FastForwardFilled");
        }
        public static System.Windows.Media.ImageSource FastRewind
        {
            get => GetDPIMatchingImageSource("FastRewind");
        }
        public static System.Windows.Media.ImageSource FastRewindFilled
        {
            get => GetDPIMatchingImageSource("FastRewindFilled");
        }
        /// <summary>
        /// Favorite, FavoriteMixedState and NotFavorite further down are three independent keys;
        /// code showing a three-way state has to pick among them itself, since the helper knows
        /// nothing of states.
        /// </summary>
        public static System.Windows.Media.ImageSource Favorite
        {
            get => GetDPIMatchingImageSource("Favorite");
        }
        public static System.Windows.Media.ImageSource FavoriteMixedState
        {
            get => GetDPIMatchingImageSource("FavoriteMixedState");
        }
        public static System.Windows.Media.ImageSource FilmCamera
        {
            get => GetDPIMatchingImageSource("FilmCamera");
        }
        public static System.Windows.Media.ImageSource Filter
        {
            get => GetDPIMatchingImageSource("Filter");
        }
        /// <summary>
        /// The navigation entries First, Previous, Next and Last each come with a Filled form, and
        /// all follow the same rule of one literal, one key; "LastFilled", for example, becomes
        /// "BKIconLastFilled".
        /// </summary>
        public static System.Windows.Media.ImageSource First
        {
            get => GetDPIMatchingImageSource("First");
        }
        public static System.Windows.Media.ImageSource FirstFilled
        {
            get => GetDPIMatchingImageSource("FirstFilled");
        }
        /// <summary>
        /// Bottom, Top and Total are three separate resources; each read returns one of them on its
        /// own, and the class never combines or overlays images.
        /// </summary>
        public static System.Windows.Media.ImageSource FlatVirtualBoxBottom
        {
            get => GetDPIMatchingImageSource("FlatVirtualBoxBottom");
        }
        public static System.Windows.Media.ImageSource FlatVirtualBoxTop
        {
            get => GetDPIMatchingImageSource("FlatVirtualBoxTop");
        }
        public static System.Windows.Media.ImageSource FlatVirtualBoxTotal
        {
            get => GetDPIMatchingImageSource("FlatVirtualBoxTotal");
        }
        public static System.Windows.Media.ImageSource FlipReferenceAndResponse
        {
            get => GetDPIMatchingImageSource("FlipReferenceAndResponse");
        }
        public static System.Windows.Media.ImageSource Folder
        {
            get => GetDPIMatchingImageSource("Folder");
        }
        /// <summary>
        /// Reading FontBold does not fetch or freeze FontItalic or FontUnderline, because each
        /// getter performs only its own lookup.
        /// </summary>
        public static System.Windows.Media.ImageSource FontBold
        {
            get => GetDPIMatchingImageSource("FontBold");
        }
        public static System.Windows.Media.ImageSource FontItalic
        {
            get => GetDPIMatchingImageSource("FontItalic");
        }
        public static System.Windows.Media.ImageSource FontUnderline
        {
            get => GetDPIMatchingImageSource("FontUnderline");
        }
        /// <summary>
        /// The seven Frontend entries include singular and plural forms that differ by one letter,
        /// "BKIconFrontend" versus "BKIconFrontends", and those resolve to different resources.
        /// </summary>
        public static System.Windows.Media.ImageSource Frontend
        {
            get => GetDPIMatchingImageSource("Frontend");
        }
        public static System.Windows.Media.ImageSource FrontendConnect
        {
            get => GetDPIMatchingImageSource("FrontendConnect");
        }
        public static System.Windows.Media.ImageSource FrontendDisconnect
        {
            get => GetDPIMatchingImageSource("FrontendDisconnect");
        }
        public static System.Windows.Media.ImageSource FrontendInfo
        {
            get => GetDPIMatchingImageSource("FrontendInfo");
        }
        public static System.Windows.Media.ImageSource Frontends
        {
            get => GetDPIMatchingImageSource("Frontends");
        }
        public static System.Windows.Media.ImageSource FrontendsLazyload
        {
            get => GetDPIMatchingImageSource("FrontendsLazyload");
        }
        public static System.Windows.Media.ImageSource FrontendsSleeping
        {
            get => GetDPIMatchingImageSource("FrontendsSleeping");
        }
        public static System.Windows.Media.ImageSource Function
        {
            get => GetDPIMatchingImageSource("Function");
        }
        public static System.Windows.Media.ImageSource FullScreen
        {
            get => GetDPIMatchingImageSource("FullScreen");
        }
        public static System.Windows.Media.ImageSource Gallery
        {
            get => GetDPIMatchingImageSource("Gallery");
        }
        /// <summary>
        /// Despite the Get prefix this is a property like the others and returns an image, not
        /// data; its id is "BKIconGetChannelDetails".
        /// </summary>
        public static System.Windows.Media.ImageSource GetChannelDetails
        {
            get => GetDPIMatchingImageSource("GetChannelDetails");
        }
        public static System.Windows.Media.ImageSource GroupView
        {
            get => GetDPIMatchingImageSource("GroupView");
        }
        public static System.Windows.Media.ImageSource Hammer
        {
            get => GetDPIMatchingImageSource("Hammer");
        }
        public static System.Windows.Media.ImageSource HardwareTable
        {
            get => GetDPIMatchingImageSource("HardwareTable");
        }
        public static System.Windows.Media.ImageSource Help
        {
            get => GetDPIMatchingImageSource("Help");
        }
        public static System.Windows.Media.ImageSource Home
        {
            get => GetDPIMatchingImageSource("Home");
        }
        /// <summary>
        /// Import and its four variants each build their own id, so replacing the resource for
        /// ImportLink leaves "BKIconImportLinkToRecording" and the rest untouched.
        /// </summary>
        public static System.Windows.Media.ImageSource Import
        {
            get => GetDPIMatchingImageSource("Import");
        }
        public static System.Windows.Media.ImageSource ImportConvert
        {
            get => GetDPIMatchingImageSource("ImportConvert");
        }
        public static System.Windows.Media.ImageSource ImportCopy
        {
            get => GetDPIMatchingImageSource("ImportCopy");
        }
        public static System.Windows.Media.ImageSource ImportLink
        {
            get => GetDPIMatchingImageSource("ImportLink");
        }
        public static System.Windows.Media.ImageSource ImportLinkToRecording
        {
            get => GetDPIMatchingImageSource("ImportLinkToRecording");
        }
        public static System.Windows.Media.ImageSource Infinite
        {
            get => GetDPIMatchingImageSource("Infinite");
        }
        public static System.Windows.Media.ImageSource Info
        {
            get => GetDPIMatchingImageSource("Info");
        }
        public static System.Windows.Media.ImageSource JumpToEnd
        {
            get => GetDPIMatchingImageSource("JumpToEnd");
        }
        public static System.Windows.Media.ImageSource JumpToEndFilled
        {
            get => GetDPIMatchingImageSource("JumpToEndFilled");
        }
        public static System.Windows.Media.ImageSource JumpToStart
        {
            get => GetDPIMatchingImageSource("JumpToStart");
        }
        public static System.Windows.Media.ImageSource JumpToStartFilled
        {
            get => GetDPIMatchingImageSource("JumpToStartFilled");
        }
        public static System.Windows.Media.ImageSource LabShop
        {
            get => GetDPIMatchingImageSource("LabShop");
        }
        public static System.Windows.Media.ImageSource Last
        {
            get => GetDPIMatchingImageSource("Last");
        }
        public static System.Windows.Media.ImageSource LastFilled
        {
            get => GetDPIMatchingImageSource("LastFilled");
        }
        public static System.Windows.Media.ImageSource Legend
        {
            get => GetDPIMatchingImageSource("Legend");
        }
        public static System.Windows.Media.ImageSource LevelMeter
        {
            get => GetDPIMatchingImageSource("LevelMeter");
        }
        /// <summary>
        /// The four ListItemMove entries sit in name order, Down, ToBottom, ToTop, Up, rather than
        /// by direction; the order has no effect on lookup.
        /// </summary>
        public static System.Windows.Media.ImageSource ListItemMoveDown
        {
            get => GetDPIMatchingImageSource("ListItemMoveDown");
        }
        public static System.Windows.Media.ImageSource ListItemMoveToBottom
        {
            get => GetDPIMatchingImageSource("ListItemMoveToBottom");
        }
        public static System.Windows.Media.ImageSource ListItemMoveToTop
        {
            get => GetDPIMatchingImageSource("ListItemMoveToTop");
        }
        public static System.Windows.Media.ImageSource ListItemMoveUp
        {
            get => GetDPIMatchingImageSource("ListItemMoveUp");
        }
        /// <summary>
        /// The view entries such as ListView, TableView, TabView, TileView and TreeView are
        /// searched only when read; code that reads all of them at startup performs one resource
        /// search per property.
        /// </summary>
        public static System.Windows.Media.ImageSource ListView
        {
            get => GetDPIMatchingImageSource("ListView");
        }
        public static System.Windows.Media.ImageSource Lock
        {
            get => GetDPIMatchingImageSource("Lock");
        }
        public static System.Windows.Media.ImageSource LookThroughArray
        {
            get => GetDPIMatchingImageSource("LookThroughArray");
        }
        public static System.Windows.Media.ImageSource Loop
        {
            get => GetDPIMatchingImageSource("Loop");
        }
        public static System.Windows.Media.ImageSource LoopSelected
        {
            get => GetDPIMatchingImageSource("LoopSelected");
        }
        public static System.Windows.Media.ImageSource Mail
        {
            get => GetDPIMatchingImageSource("Mail");
        }
        public static System.Windows.Media.ImageSource Map
        {
            get => GetDPIMatchingImageSource("Map");
        }
        /// <summary>
        /// The five Math entries are ordinary keys like the rest, for example
        /// "BKIconMathWithinRange"; no symbol or text is generated by the class.
        /// </summary>
        public static System.Windows.Media.ImageSource MathApproximate
        {
            get => GetDPIMatchingImageSource("MathApproximate");
        }
        public static System.Windows.Media.ImageSource MathAsymptoticallyEqual
        {
            get => GetDPIMatchingImageSource("MathAsymptoticallyEqual");
        }
        public static System.Windows.Media.ImageSource MathEqual
        {
            get => GetDPIMatchingImageSource("MathEqual");
        }
        public static System.Windows.Media.ImageSource MathInBetween
        {
            get => GetDPIMatchingImageSource("MathInBetween");
        }
        public static System.Windows.Media.ImageSource MathWithinRange
        {
            get => GetDPIMatchingImageSource("MathWithinRange");
        }
        /// <summary>
        /// Menu precedes Measure, another break from name order. A new property can go anywhere as
        /// long as its name is new, since C# rejects a second member with the same name; two
        /// properties could still pass the same literal and would then return the same resource.
        /// </summary>
        public static System.Windows.Media.ImageSource Menu
        {
            get => GetDPIMatchingImageSource("Menu");
        }
        public static System.Windows.Media.ImageSource Measure
        {
            get => GetDPIMatchingImageSource("Measure");
        }
        public static System.Windows.Media.ImageSource MetaData
        {
            get => GetDPIMatchingImageSource("MetaData");
        }
        public static System.Windows.Media.ImageSource Microphone
        {
            get => GetDPIMatchingImageSource("Microphone");
        }
        public static System.Windows.Media.ImageSource Movie
        {
            get => GetDPIMatchingImageSource("Movie");
        }
        public static System.Windows.Media.ImageSource Mute
        {
            get => GetDPIMatchingImageSource("Mute");
        }
        public static System.Windows.Media.ImageSource NameAndDescription
        {
            get => GetDPIMatchingImageSource("NameAndDescription");
        }
        public static System.Windows.Media.ImageSource Next
        {
            get => GetDPIMatchingImageSource("Next");
        }
        public static System.Windows.Media.ImageSource NextFilled
        {
            get => GetDPIMatchingImageSource("NextFilled");
        }
        public static System.Windows.Media.ImageSource NoiseFloor
        {
            get => GetDPIMatchingImageSource("NoiseFloor");
        }
        public static System.Windows.Media.ImageSource Note
        {
            get => GetDPIMatchingImageSource("Note");
        }
        public static System.Windows.Media.ImageSource NotFavorite
        {
            get => GetDPIMatchingImageSource("NotFavorite");
        }
        public static System.Windows.Media.ImageSource NVHSimulator
        {
            get => GetDPIMatchingImageSource("NVHSimulator");
        }
        public static System.Windows.Media.ImageSource Open
        {
            get => GetDPIMatchingImageSource("Open");
        }
        public static System.Windows.Media.ImageSource Options
        {
            get => GetDPIMatchingImageSource("Options");
        }
        public static System.Windows.Media.ImageSource OverlayDisplays
        {
            get => GetDPIMatchingImageSource("OverlayDisplays");
        }
        public static System.Windows.Media.ImageSource OverlayGraphs
        {
            get => GetDPIMatchingImageSource("OverlayGraphs");
        }
        /// <summary>
        /// The ten Panel entries are separate from SidePanelLeft and SidePanelRight further down;
        /// "BKIconPanelLeft" and "BKIconSidePanelLeft" are different ids.
        /// </summary>
        public static System.Windows.Media.ImageSource PanelBottom
        {
            get => GetDPIMatchingImageSource("PanelBottom");
        }
        public static System.Windows.Media.ImageSource PanelCollapseHorizontally
        {
            get => GetDPIMatchingImageSource("PanelCollapseHorizontally");
        }
        public static System.Windows.Media.ImageSource PanelCollapseVertically
        {
            get => GetDPIMatchingImageSource("PanelCollapseVertically");
        }
        public static System.Windows.Media.ImageSource PanelLayoutHorizontal
        {
            get => GetDPIMatchingImageSource("PanelLayoutHorizontal");
        }
        public static System.Windows.Media.ImageSource PanelLayoutVertical
        {
            get => GetDPIMatchingImageSource("PanelLayoutVertical");
        }
        public static System.Windows.Media.ImageSource PanelLeft
        {
            get => GetDPIMatchingImageSource("PanelLeft");
        }
        public static System.Windows.Media.ImageSource PanelOptions
        {
            get => GetDPIMatchingImageSource("PanelOptions");
        }
        public static System.Windows.Media.ImageSource PanelRestore
        {
            get => GetDPIMatchingImageSource("PanelRestore");
        }
        public static System.Windows.Media.ImageSource PanelRight
        {
            get => GetDPIMatchingImageSource("PanelRight");
        }
        public static System.Windows.Media.ImageSource PanelTop
        {
            get => GetDPIMatchingImageSource("PanelTop");
        }
        public static System.Windows.Media.ImageSource Parameters
        {
            get => GetDPIMatchingImageSource("Parameters");
        }
        /// <summary>
        /// Pause, PauseFilled and PauseMonitor share "Pause" as a start, but the exact-id rule
        /// keeps their three resources apart.
        /// </summary>
        public static System.Windows.Media.ImageSource Pause
        {
            get => GetDPIMatchingImageSource("Pause");
        }
        public static System.Windows.Media.ImageSource PauseFilled
        {
            get => GetDPIMatchingImageSource("PauseFilled");
        }
        public static System.Windows.Media.ImageSource PauseMonitor
        {
            get => GetDPIMatchingImageSource("PauseMonitor");
        }
        public static System.Windows.Media.ImageSource Paste
        {
            get => GetDPIMatchingImageSource("Paste");
        }
        public static System.Windows.Media.ImageSource Photo
        {
            get => GetDPIMatchingImageSource("Photo");
        }
        public static System.Windows.Media.ImageSource PrepareReport
        {
            get => GetDPIMatchingImageSource("PrepareReport");
        }
        public static System.Windows.Media.ImageSource Previous
        {
            get => GetDPIMatchingImageSource("Previous");
        }
        public static System.Windows.Media.ImageSource PreviousFilled
        {
            get => GetDPIMatchingImageSource("PreviousFilled");
        }
        /// <summary>
        /// ProcessElement and ProcessElements differ only by a final letter, and the lookup treats
        /// them as unrelated ids.
        /// </summary>
        public static System.Windows.Media.ImageSource ProcessChain
        {
            get => GetDPIMatchingImageSource("ProcessChain");
        }
        public static System.Windows.Media.ImageSource ProcessElement
        {
            get => GetDPIMatchingImageSource("ProcessElement");
        }
        public static System.Windows.Media.ImageSource ProcessElements
        {
            get => GetDPIMatchingImageSource("ProcessElements");
        }
        public static System.Windows.Media.ImageSource ProjectBrowser
        {
            get => GetDPIMatchingImageSource("ProjectBrowser");
        }
        public static System.Windows.Media.ImageSource PropertyPanelIconMode
        {
            get => GetDPIMatchingImageSource("PropertyPanelIconMode");
        }
        public static System.Windows.Media.ImageSource PropertyPanelNormalMode
        {
            get => GetDPIMatchingImageSource("PropertyPanelNormalMode");
        }
        public static System.Windows.Media.ImageSource Properties
        {
            get => GetDPIMatchingImageSource("Properties");
        }
        public static System.Windows.Media.ImageSource PULSELogo
        {
            get => GetDPIMatchingImageSource("PULSELogo");
        }
        /// <summary>
        /// ReadOnly is an ordinary identifier here, not a modifier; its literal yields
        /// "BKIconReadOnly".
        /// </summary>
        public static System.Windows.Media.ImageSource ReadOnly
        {
            get => GetDPIMatchingImageSource("ReadOnly");
        }
        public static System.Windows.Media.ImageSource Redo
        {
            get => GetDPIMatchingImageSource("Redo");
        }
        public static System.Windows.Media.ImageSource Refresh
        {
            get => GetDPIMatchingImageSource("Refresh");
        }
        public static System.Windows.Media.ImageSource Remove
        {
            get => GetDPIMatchingImageSource("Remove");
        }
        public static System.Windows.Media.ImageSource ReportDisplayPage
        {
            get => GetDPIMatchingImageSource("ReportDisplayPage");
        }
        public static System.Windows.Media.ImageSource ReportSelectedDisplay
        {
            get => GetDPIMatchingImageSource("ReportSelectedDisplay");
        }
        public static System.Windows.Media.ImageSource Reset
        {
            get => GetDPIMatchingImageSource("Reset");
        }
        public static System.Windows.Media.ImageSource Reverse
        {
            get => GetDPIMatchingImageSource("Reverse");
        }
        public static System.Windows.Media.ImageSource ReverseFilled
        {
            get => GetDPIMatchingImageSource("ReverseFilled");
        }
        public static System.Windows.Media.ImageSource Rewind
        {
            get => GetDPIMatchingImageSource("Rewind");
        }
        public static System.Windows.Media.ImageSource RotateAnticlockwise
        {
            get => GetDPIMatchingImageSource("RotateAnticlockwise");
        }
        public static System.Windows.Media.ImageSource RotateClockwise
        {
            get => GetDPIMatchingImageSource("RotateClockwise");
        }
        /// <summary>
        /// Run, RunFaster and RunSlower each come with a Filled form, six keys in all; RunFilled is
        /// listed before RunFaster, which again shows that order is irrelevant.
        /// </summary>
        public static System.Windows.Media.ImageSource Run
        {
            get => GetDPIMatchingImageSource("Run");
        }
        public static System.Windows.Media.ImageSource RunFilled
        {
            get => GetDPIMatchingImageSource("RunFilled");
        }
        public static System.Windows.Media.ImageSource RunFaster
        {
            get => GetDPIMatchingImageSource("RunFaster");
        }
        public static System.Windows.Media.ImageSource RunFasterFilled
        {
            get => GetDPIMatchingImageSource("RunFasterFilled");
        }
        public static System.Windows.Media.ImageSource RunSlower
        {
            get => GetDPIMatchingImageSource("RunSlower");
        }
        public static System.Windows.Media.ImageSource RunSlowerFilled
        {
            get => GetDPIMatchingImageSource("RunSlowerFilled");
        }
        /// <summary>
        /// Save and its four variants, such as "BKIconSaveToProject", are each searched for only
        /// when their own property is read.
        /// </summary>
        public static System.Windows.Media.ImageSource Save
        {
            get => GetDPIMatchingImageSource("Save");
        }
        public static System.Windows.Media.ImageSource SaveFunction
        {
            get => GetDPIMatchingImageSource("SaveFunction");
        }
        public static System.Windows.Media.ImageSource SavePath
        {
            get => GetDPIMatchingImageSource("SavePath");
        }
        public static System.Windows.Media.ImageSource SaveTable
        {
            get => GetDPIMatchingImageSource("SaveTable");
        }
        public static System.Windows.Media.ImageSource SaveToProject
        {
            get => GetDPIMatchingImageSource("SaveToProject");
        }
        public static System.Windows.Media.ImageSource Search
        {
            get => GetDPIMatchingImageSource("Search");
        }
        /// <summary>
        /// Select, SelectAll, SelectInvert, SelectItem and SelectNone each have their own key;
        /// SelectionCursor below is separate again.
        /// </summary>
        public static System.Windows.Media.ImageSource Select
        {
            get => GetDPIMatchingImageSource("Select");
        }
        public static System.Windows.Media.ImageSource SelectAll
        {
            get => GetDPIMatchingImageSource("SelectAll");
        }
        public static System.Windows.Media.ImageSource SelectInvert
        {
            get => GetDPIMatchingImageSource("SelectInvert");
        }
        public static System.Windows.Media.ImageSource SelectItem
        {
            get => GetDPIMatchingImageSource("SelectItem");
        }
        public static System.Windows.Media.ImageSource SelectNone
        {
            get => GetDPIMatchingImageSource("SelectNone");
        }
        /// <summary>
        /// The three DOFS entries keep the upper-case suffix in their ids, for example
        /// "BKIconSelectReferenceDOFS", so the resources have to use the same spelling.
        /// </summary>
        public static System.Windows.Media.ImageSource SelectReferenceAndResponseDOFS
        {
            get => GetDPIMatchingImageSource("SelectReferenceAndResponseDOFS");
        }
        public static System.Windows.Media.ImageSource SelectReferenceDOFS
        {
            get => GetDPIMatchingImageSource("SelectReferenceDOFS");
        }
        public static System.Windows.Media.ImageSource SelectResponseDOFS
        {
            get => GetDPIMatchingImageSource("SelectResponseDOFS");
        }
        public static System.Windows.Media.ImageSource SelectionCursor
        {
            get => GetDPIMatchingImageSource("SelectionCursor");
        }
        public static System.Windows.Media.ImageSource Shaker
        {
            get => GetDPIMatchingImageSource("Shaker");
        }
        public static System.Windows.Media.ImageSource SidePanelLeft
        {
            get => GetDPIMatchingImageSource("SidePanelLeft");
        }
        public static System.Windows.Media.ImageSource SidePanelRight
        {
            get => GetDPIMatchingImageSource("SidePanelRight");
        }
        public static System.Windows.Media.ImageSource SignalMonitor
        {
            get => GetDPIMatchingImageSource("SignalMonitor");
        }
        public static System.Windows.Media.ImageSource SimpleDatabase
        {
            get => GetDPIMatchingImageSource("SimpleDatabase");
        }
        public static System.Windows.Media.ImageSource Sleep
        {
            get => GetDPIMatchingImageSource("Sleep");
        }
        /// <summary>
        /// SLM here and AddSLM near the top are separate keys; "BKIconSLM" and "BKIconAddSLM" never
        /// share a resource.
        /// </summary>
        public static System.Windows.Media.ImageSource SLM
        {
            get => GetDPIMatchingImageSource("SLM");
        }
        public static System.Windows.Media.ImageSource SLMDataTransfer
        {
            get => GetDPIMatchingImageSource("SLMDataTransfer");
        }
        public static System.Windows.Media.ImageSource SortAz
        {
            get => GetDPIMatchingImageSource("SortAz");
        }
        public static System.Windows.Media.ImageSource SortZa
        {
            get => GetDPIMatchingImageSource("SortZa");
        }
        public static System.Windows.Media.ImageSource Spectrum
        {
            get => GetDPIMatchingImageSource("Spectrum");
        }
        public static System.Windows.Media.ImageSource Stop
        {
            get => GetDPIMatchingImageSource("Stop");
        }
        public static System.Windows.Media.ImageSource StopFilled
        {
            get => GetDPIMatchingImageSource("StopFilled");
        }
        public static System.Windows.Media.ImageSource SwPackage
        {
            get => GetDPIMatchingImageSource("SwPackage");
        }
        public static System.Windows.Media.ImageSource TableView
        {
            get => GetDPIMatchingImageSource("TableView");
        }
        public static System.Windows.Media.ImageSource TabsHorizontallyOriented
        {
            get => GetDPIMatchingImageSource("TabsHorizontallyOriented");
        }
        public static System.Windows.Media.ImageSource TabsVerticallyOriented
        {
            get => GetDPIMatchingImageSource("TabsVerticallyOriented");
        }
        public static System.Windows.Media.ImageSource TabView
        {
            get => GetDPIMatchingImageSource("TabView");
        }
        public static System.Windows.Media.ImageSource Tacho
        {
            get => GetDPIMatchingImageSource("Tacho");
        }
        public static System.Windows.Media.ImageSource TaskArea
        {
            get => GetDPIMatchingImageSource("TaskArea");
        }
        public static System.Windows.Media.ImageSource TaskSelector
        {
            get => GetDPIMatchingImageSource("TaskSelector");
        }
        /// <summary>
        /// TestPlan comes before the four test-state entries and is separate from AddTestPlan near
        /// the top; the state entries, Failure, Ready, Running and Success, give a caller one image
        /// per state, chosen by the caller.
        /// </summary>
        public static System.Windows.Media.ImageSource TestPlan
        {
            get => GetDPIMatchingImageSource("TestPlan");
        }
        public static System.Windows.Media.ImageSource TestFailure
        {
            get => GetDPIMatchingImageSource("TestFailure");
        }
        public static System.Windows.Media.ImageSource TestReady
        {
            get => GetDPIMatchingImageSource("TestReady");
        }
        public static System.Windows.Media.ImageSource TestRunning
        {
            get => GetDPIMatchingImageSource("TestRunning");
        }
        public static System.Windows.Media.ImageSource TestSuccess
        {
            get => GetDPIMatchingImageSource("TestSuccess");
        }
        public static System.Windows.Media.ImageSource Text
        {
            get => GetDPIMatchingImageSource("Text");
        }
        public static System.Windows.Media.ImageSource Thermometer
        {
            get => GetDPIMatchingImageSource("Thermometer");
        }
        public static System.Windows.Media.ImageSource TileView
        {
            get => GetDPIMatchingImageSource("TileView");
        }
        public static System.Windows.Media.ImageSource TimeDataRecord
        {
            get => GetDPIMatchingImageSource("TimeDataRecord");
        }
        public static System.Windows.Media.ImageSource ToggleArrayFrontView
        {
            get => GetDPIMatchingImageSource("ToggleArrayFrontView");
        }
        public static System.Windows.Media.ImageSource ToggleNodeLabels
        {
            get => GetDPIMatchingImageSource("ToggleNodeLabels");
        }
        public static System.Windows.Media.ImageSource TreeView
        {
            get => GetDPIMatchingImageSource("TreeView");
        }
        public static System.Windows.Media.ImageSource TTLSignal
        {
            get => GetDPIMatchingImageSource("TTLSignal");
        }
        public static System.Windows.Media.ImageSource TutorialMovies
        {
            get => GetDPIMatchingImageSource("TutorialMovies");
        }
        public static System.Windows.Media.ImageSource Undo
        {
            get => GetDPIMatchingImageSource("Undo");
        }
        public static System.Windows.Media.ImageSource Undock
        {
            get => GetDPIMatchingImageSource("Undock");
        }
        public static System.Windows.Media.ImageSource Unlock
        {
            get => GetDPIMatchingImageSource("Unlock");
        }
        public static System.Windows.Media.ImageSource Unsorted
        {
            get => GetDPIMatchingImageSource("Unsorted");
        }
        public static System.Windows.Media.ImageSource VibrationController
        {
            get => GetDPIMatchingImageSource("VibrationController");
        }
        public static System.Windows.Media.ImageSource VirtualFrontends
        {
            get => GetDPIMatchingImageSource("VirtualFrontends");
        }
        public static System.Windows.Media.ImageSource Voice
        {
            get => GetDPIMatchingImageSource("Voice");
        }
        /// <summary>
        /// Volume0 to Volume3 follow the FanSpeed pattern: the digit is part of the literal, so a
        /// level of 3 reaches "BKIconVolume3" only if the caller reads Volume3. VolumeLeft and
        /// VolumeRight are separate keys.
        /// </summary>
        public static System.Windows.Media.ImageSource Volume0
        {
            get => GetDPIMatchingImageSource("Volume0");
        }
        public static System.Windows.Media.ImageSource Volume1
        {
            get => GetDPIMatchingImageSource("Volume1");
        }
        public static System.Windows.Media.ImageSource Volume2
        {
            get => GetDPIMatchingImageSource("Volume2");
        }
        public static System.Windows.Media.ImageSource Volume3
        {
            get => GetDPIMatchingImageSource("Volume3");
        }
        public static System.Windows.Media.ImageSource VolumeLeft
        {
            get => GetDPIMatchingImageSource("VolumeLeft");
        }
        public static System.Windows.Media.ImageSource VolumeRight
        {
            get => GetDPIMatchingImageSource("VolumeRight");
        }
        public static System.Windows.Media.ImageSource WindTunnel
        {
            get => GetDPIMatchingImageSource("WindTunnel");
        }
        /// <summary>
        /// The five zoom entries are listed out of name order, with ZoomArea and ZoomAreaAll after
        /// ZoomOut, which has no effect on lookup.
        /// </summary>
        public static System.Windows.Media.ImageSource ZoomAll
        {
            get => GetDPIMatchingImageSource("ZoomAll");
        }
        public static System.Windows.Media.ImageSource ZoomIn
        {
            get => GetDPIMatchingImageSource("ZoomIn");
        }
        public static System.Windows.Media.ImageSource ZoomOut
        {
            get => GetDPIMatchingImageSource("ZoomOut");
        }
        public static System.Windows.Media.ImageSource ZoomArea
        {
            get => GetDPIMatchingImageSource("ZoomArea");
        }
        public static System.Windows.Media.ImageSource ZoomAreaAll
        {
            get => GetDPIMatchingImageSource("ZoomAreaAll");
        }

        /// <summary>
        /// Returns the key that the image helper would search for but performs no search, so it
        /// needs no Application.Current and does not throw when the resource is absent. For "Add"
        /// the key carries typeof(BKIcons) and "BKIconAdd". Having no access modifier, the method
        /// is private to this class.
        /// </summary>
        static System.Windows.ComponentResourceKey GetDPIMatchingKey(string ShortID)
        {
            // The prefix here must stay identical to the one in GetDPIMatchingImageSource; if the
            // two differed, this key would no longer name the resource that the properties load.
            var IconKey = new System.Windows.ComponentResourceKey(typeof(BKIcons), "BKIcon" + ShortID);

            return IconKey;
        }

        /// <summary>
        /// Central lookup behind each property: it turns a short id into a component key, searches
        /// the current application's resources, and returns the found image frozen. Nothing here
        /// inspects DPI or chooses among sizes; whatever single resource is registered under the
        /// key is what comes back.
        /// </summary>
        static System.Windows.Media.ImageSource GetDPIMatchingImageSource(string ShortID)
        {
            // The key is built here again rather than taken from GetDPIMatchingKey; both use
            // typeof(BKIcons) with "BKIcon" + ShortID, so for "ZoomIn" each produces the id
            // "BKIconZoomIn". Tying the key to the BKIcons type also lets WPF's system-level
            // search look in theme dictionaries of the assembly that holds this class.
            var IconKey = new System.Windows.ComponentResourceKey(typeof(BKIcons), "BKIcon" + ShortID);

            // FindResource searches the application's resource dictionaries and then system-level
            // resources, and throws ResourceReferenceKeyNotFoundException instead of returning
            // null when nothing matches. The explicit cast then throws InvalidCastException if the
            // entry is not an ImageSource. Both failures happen on the calling thread at the
            // moment the property is read.
            System.Windows.Media.ImageSource image = (System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource(IconKey);
            // Freezing makes the image immutable, which allows it to be used from threads other
            // than the one that created it; it throws InvalidOperationException if the object
            // cannot be frozen, for example while it is animated or data bound. When the
            // dictionary hands out a shared instance, that shared instance is the one that gets
            // frozen.
            image.Freeze();
            // No copy is made here; a caller that needs a version it can modify has to call Clone
            // on the returned image.
            return image;
        }
    }
}
