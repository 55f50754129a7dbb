/*
 * Exposes the theme's brushes as static properties, and each property looks its brush up in the
 * application resources when it is read. Every getter passes a short ID to one of two helpers,
 * which put a solid-colour or gradient prefix in front of it and wrap it in a ComponentResourceKey
 * owned by this type. The helper then looks the key up through Application.Current, freezes the
 * result and returns it. Nothing is cached, so each read repeats the lookup and gets whatever
 * entry the loaded dictionaries hold at that moment. Without a current Application the helpers
 * return black and look nothing up.
 */
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Holds no state: the class is a table of static getters plus two lookup helpers, and it
    /// serves as the owner type in every key they build.
    /// </summary>
    public class BKBrushes
    {
        /// <summary>
        /// Resolves to the key "BKColorBrushText". Only the ID string has to match the key in the
        /// resource dictionary, so renaming the property is harmless, but changing the string
        /// breaks the lookup.
        /// </summary>
        public static Brush Text { get { return ColorKeyToBrush("Text"); } }
        public static Brush TextInverted { get { return ColorKeyToBrush("TextInverted"); } }
        public static Brush TextSelected { get { return ColorKeyToBrush("TextSelected"); } }
        /// <summary>
        /// The ID is ordered differently from the property name, so the key is
        /// "BKColorBrushTextSelectedBackground", not "...SelectedTextBackground".
        /// </summary>
        public static Brush SelectedTextBackground { get { return ColorKeyToBrush("TextSelectedBackground"); } }
        /// <summary>
        /// Title, subtitle, footnote and disabled text put "Text" first in the ID. For example,
        /// TitleText reads "BKColorBrushTextTitle" and DisabledText reads
        /// "BKColorBrushTextDisabled".
        /// </summary>
        public static Brush TitleText { get { return ColorKeyToBrush("TextTitle"); } }
        public static Brush SubtitleText { get { return ColorKeyToBrush("TextSubtitle"); } }
        public static Brush FootnoteText { get { return ColorKeyToBrush("TextFootnote"); } }
        public static Brush DisabledText { get { return ColorKeyToBrush("TextDisabled"); } }
        public static Brush WindowBorder { get { return ColorKeyToBrush("WindowBorder"); } }
        public static Brush WindowBackground { get { return ColorKeyToBrush("WindowBackground"); } }
        public static Brush PanelBorder { get { return ColorKeyToBrush("PanelBorder"); } }
        /// <summary>
        /// The ID puts "Passive" last, so the key looked up is "BKColorBrushPanelBorderPassive".
        /// </summary>
        public static Brush PassivePanelBorder { get { return ColorKeyToBrush("PanelBorderPassive"); } }
        public static Brush PanelBackground { get { return ColorKeyToBrush("PanelBackground"); } }
        public static Brush SidePanelBackground { get { return ColorKeyToBrush("SidePanelBackground"); } }
        public static Brush SidePanelBackgroundDimmed { get { return ColorKeyToBrush("SidePanelBackgroundDimmed"); } }
        public static Brush InvertedPanelBackground { get { return ColorKeyToBrush("InvertedPanelBackground"); } }
        /// <summary>
        /// Uses the same ID "PanelBackground" as the solid PanelBackground property above. The
        /// gradient helper builds "BKGradientBrushPanelBackground" from it, so the two properties
        /// read separate resources and can return different brushes.
        /// </summary>
        public static Brush PanelWithToolBarBackground { get { return GradientKeyToBrush("PanelBackground"); } }
        /// <summary>
        /// Focused variants have IDs of their own, so a focused key that is missing throws on its
        /// own even when the unfocused key exists.
        /// </summary>
        public static Brush FocusedPanelWithToolBarBackground { get { return GradientKeyToBrush("FocusedPanelBackground"); } }
        public static Brush PanelWithLargeToolBarBackground { get { return GradientKeyToBrush("PanelWithLargeToolBarBackground"); } }
        public static Brush FocusedPanelWithLargeToolBarBackground { get { return GradientKeyToBrush("FocusedPanelWithLargeToolBarBackground"); } }
        /// <summary>
        /// Same pairing as PanelWithToolBarBackground: the ID "SidePanelBackground" matches the
        /// solid SidePanelBackground property, but the gradient prefix makes the key
        /// "BKGradientBrushSidePanelBackground".
        /// </summary>
        public static Brush SidePanelWithToolBarBackground { get { return GradientKeyToBrush("SidePanelBackground"); } }
        public static Brush FocusedSidePanelWithToolBarBackground { get { return GradientKeyToBrush("FocusedSidePanelBackground"); } }
        public static Brush SidePanelWithLargeToolBarBackground { get { return GradientKeyToBrush("SidePanelWithLargeToolBarBackground"); } }
        public static Brush FocusedSidePanelWithLargeToolBarBackground { get { return GradientKeyToBrush("FocusedSidePanelWithLargeToolBarBackground"); } }
        /// <summary>
        /// The ID "InvertedPanelBackground" is shared with InvertedPanelBackground in the same way,
        /// and the prefix keeps the two keys apart.
        /// </summary>
        public static Brush InvertedPanelWithToolBarBackground { get { return GradientKeyToBrush("InvertedPanelBackground"); } }
        public static Brush FocusedInvertedPanelWithToolBarBackground { get { return GradientKeyToBrush("FocusedInvertedPanelBackground"); } }
        public static Brush InvertedPanelWithLargeToolBarBackground { get { return GradientKeyToBrush("InvertedPanelWithLargeToolBarBackground"); } }
        public static Brush FocusedInvertedPanelWithLargeToolBarBackground { get { return GradientKeyToBrush("FocusedInvertedPanelWithLargeToolBarBackground"); } }
        public static Brush PropertyGroupBackground { get { return GradientKeyToBrush("PropertyGroupBackground"); } }
        public static Brush ControlBorder { get { return ColorKeyToBrush("ControlBorder"); } }
        public static Brush InvertedControlBorder { get { return ColorKeyToBrush("InvertedControlBorder"); } }
        /// <summary>
        /// The declared type is only Brush, so callers cannot count on a particular brush subclass.
        /// Going through the gradient helper sets only the key prefix, not which kind of brush the
        /// dictionary entry holds.
        /// </summary>
        public static Brush ButtonBackground { get { return GradientKeyToBrush("ButtonBackground"); } }
        public static Brush ControlBackground { get { return ColorKeyToBrush("ControlBackground"); } }
        public static Brush ControlBackgroundAlternating { get { return ColorKeyToBrush("ControlBackgroundAlternating"); } }
        public static Brush ControlBackgroundDisabled { get { return ColorKeyToBrush("ControlBackgroundDisabled"); } }
        public static Brush ControlBackgroundInverted { get { return ColorKeyToBrush("ControlBackgroundInverted"); } }
        public static Brush ControlBackgroundError { get { return ColorKeyToBrush("ControlBackgroundError"); } }
        public static Brush ControlBackgroundWarning { get { return ColorKeyToBrush("ControlBackgroundWarning"); } }
        /// <summary>
        /// The normal, paused and error states are three separate keys. Showing a different state
        /// means reading a different property, because the brush each getter returns is frozen and
        /// cannot be recoloured in place.
        /// </summary>
        public static Brush ProgressBarForeground { get { return GradientKeyToBrush("ProgressBarForeground"); } }
        public static Brush ProgressBarForegroundPaused { get { return GradientKeyToBrush("ProgressBarForegroundPaused"); } }
        public static Brush ProgressBarForegroundError { get { return GradientKeyToBrush("ProgressBarForegroundError"); } }
        public static Brush ButtonShadow { get { return ColorKeyToBrush("ButtonShadow"); } }
        public static Brush SpecialButtonShadow { get { return ColorKeyToBrush("SpecialButtonShadow"); } }
        public static Brush KeyboardFocus { get { return ColorKeyToBrush("KeyboardFocus"); } }
        public static Brush SplitterFocus { get { return ColorKeyToBrush("SplitterFocus"); } }
        public static Brush BackgroundSelected { get { return ColorKeyToBrush("BackgroundSelected"); } }
        public static Brush BackgroundSelectedFocused { get { return ColorKeyToBrush("BackgroundSelectedFocused"); } }
        public static Brush BackgroundHover { get { return ColorKeyToBrush("BackgroundHover"); } }
        public static Brush BackgroundPressed { get { return ColorKeyToBrush("BackgroundPressed"); } }
        public static Brush FlatProgressBarBackground { get { return ColorKeyToBrush("FlatProgressBarBackground"); } }
        public static Brush FlatProgressBarForeground { get { return ColorKeyToBrush("FlatProgressBarForeground"); } }
        public static Brush ScrollPanelTopButtonBackground { get { return GradientKeyToBrush("ScrollPanelTopButtonBackground"); } }
        public static Brush ScrollPanelBottomButtonBackground { get { return GradientKeyToBrush("ScrollPanelBottomButtonBackground"); } }
        public static Brush ScrollPanelLeftButtonBackground { get { return GradientKeyToBrush("ScrollPanelLeftButtonBackground"); } }
        public static Brush ScrollPanelRightButtonBackground { get { return GradientKeyToBrush("ScrollPanelRightButtonBackground"); } }
        /// <summary>
        /// The overlay brushes are plain colour lookups. Any transparency has to come from the
        /// dictionary entry itself, because nothing here changes colour or opacity.
        /// </summary>
        public static Brush OverlayDark { get { return ColorKeyToBrush("OverlayDark"); } }
        public static Brush OverlayDarken { get { return ColorKeyToBrush("OverlayDarken"); } }
        public static Brush OverlayLight { get { return ColorKeyToBrush("OverlayLight"); } }
        public static Brush OverlayLighten { get { return ColorKeyToBrush("OverlayLighten"); } }
        public static Brush OverlayShadow { get { return ColorKeyToBrush("OverlayShadow"); } }
        public static Brush StatusOK { get { return ColorKeyToBrush("StatusOK"); } }
        public static Brush StatusWarning { get { return ColorKeyToBrush("StatusWarning"); } }
        public static Brush StatusIndetermined { get { return ColorKeyToBrush("StatusIndetermined"); } }
        public static Brush StatusCritical { get { return ColorKeyToBrush("StatusCritical"); } }
        public static Brush StatusGenerator { get { return ColorKeyToBrush("StatusGenerator"); } }
        public static Brush DialogBackground { get { return GradientKeyToBrush("DialogBackground"); } }
        /// <summary>
        /// The ID does not follow the property name, so the key is
        /// "BKGradientBrushDialogExBackground".
        /// </summary>
        public static Brush ExtendedDialogBackground { get { return GradientKeyToBrush("DialogExBackground"); } }
        /// <summary>
        /// Both header edges carry a "Main" prefix in their IDs, giving
        /// "BKGradientBrushMainWindowHeaderEdge" here and
        /// "BKGradientBrushMainInvertedWindowHeaderEdge" on the next line.
        /// </summary>
        public static Brush WindowHeaderEdge { get { return GradientKeyToBrush("MainWindowHeaderEdge"); } }
        public static Brush InvertedWindowHeaderEdge { get { return GradientKeyToBrush("MainInvertedWindowHeaderEdge"); } }
        public static Brush StatusBarBackground { get { return GradientKeyToBrush("StatusBarBackground"); } }
        public static Brush VerticalPanelBorder { get { return GradientKeyToBrush("VerticalPanelBorder"); } }
        public static Brush DefaultButtonBackground { get { return GradientKeyToBrush("DefaultButtonBackground"); } }
        public static Brush DefaultButtonBorder { get { return ColorKeyToBrush("DefaultButtonBorder"); } }
        public static Brush CriticalActionButtonBackground { get { return GradientKeyToBrush("CriticalActionButtonBackground"); } }
        public static Brush CriticalActionButtonBorder { get { return ColorKeyToBrush("CriticalActionButtonBorder"); } }
        public static Brush SpecialActionButtonBackground { get { return GradientKeyToBrush("SpecialActionButtonBackground"); } }
        public static Brush SpecialActionButtonBorder { get { return ColorKeyToBrush("SpecialActionButtonBorder"); } }
        public static Brush DefaultButtonShadow { get { return ColorKeyToBrush("DefaultButtonShadow"); } }
        public static Brush ComboBoxToggleButtonBackgroundHover { get { return GradientKeyToBrush("ComboBoxToggleButtonBackgroundHover"); } }
        public static Brush ListViewAlternatingBackgroundOdd { get { return ColorKeyToBrush("ListViewAlternatingBackgroundOdd"); } }
        public static Brush ListViewAlternatingBackgroundEven { get { return ColorKeyToBrush("ListViewAlternatingBackgroundEven"); } }
        public static Brush TableHeaderBackground { get { return GradientKeyToBrush("TableHeaderBackground"); } }
        public static Brush TableHeaderBackgroundHover { get { return GradientKeyToBrush("TableHeaderBackgroundHover"); } }
        public static Brush TableHeaderSeparator { get { return GradientKeyToBrush("TableHeaderSeparator"); } }
        public static Brush SelectedRowBackground { get { return ColorKeyToBrush("SelectedRowBackground"); } }
        public static Brush SelectedRowBackgroundHover { get { return ColorKeyToBrush("SelectedRowBackgroundHover"); } }
        public static Brush SelectedRowBackgroundLight { get { return ColorKeyToBrush("SelectedRowBackgroundLight"); } }
        public static Brush SelectedInactiveRowBackground { get { return ColorKeyToBrush("SelectedInactiveRowBackground"); } }
        public static Brush SelectedInactiveRowBackgroundHover { get { return ColorKeyToBrush("SelectedInactiveRowBackgroundHover"); } }
        public static Brush InactiveSelectionBackground { get { return ColorKeyToBrush("InactiveSelectionBackground"); } }
        public static Brush InactiveSelectionBackgroundHover { get { return ColorKeyToBrush("InactiveSelectionBackgroundHover"); } }
        public static Brush InactiveSelectionBackgroundText { get { return ColorKeyToBrush("InactiveSelectionBackgroundText"); } }
        public static Brush InactiveSelectionBorder { get { return ColorKeyToBrush("InactiveSelectionBorder"); } }
        public static Brush RowBackgroundHover { get { return ColorKeyToBrush("RowBackgroundHover"); } }
        public static Brush MainMenuButtonBackground { get { return GradientKeyToBrush("MainMenuButtonBackground"); } }
        public static Brush MainMenuButtonBorder { get { return ColorKeyToBrush("MainMenuButtonBorder"); } }
        public static Brush TopPanelBackground { get { return GradientKeyToBrush("TopPanelBackground"); } }
        public static Brush TopInvertedPanelBackground { get { return GradientKeyToBrush("TopInvertedPanelBackground"); } }
        public static Brush TopSidePanelBackground { get { return GradientKeyToBrush("TopSidePanelBackground"); } }
        public static Brush MenuBackground { get { return GradientKeyToBrush("MenuBackground"); } }
        public static Brush MenuItemBackgroundHover { get { return ColorKeyToBrush("MenuItemBackgroundHover"); } }
        public static Brush ToggledButtonBackground { get { return ColorKeyToBrush("ToggledButtonBackground"); } }
        public static Brush LeftAlignedSeparator { get { return GradientKeyToBrush("LeftAlignedSeparator"); } }
        public static Brush RightAlignedSeparator { get { return GradientKeyToBrush("RightAlignedSeparator"); } }
        public static Brush BottomAlignedSeparator { get { return GradientKeyToBrush("BottomAlignedSeparator"); } }
        public static Brush Wave { get { return GradientKeyToBrush("Wave"); } }
        public static Brush ScrollButtonBackgroundHover { get { return ColorKeyToBrush("ScrollButtonBackgroundHover"); } }
        public static Brush ScrollButtonBackgroundPressed { get { return ColorKeyToBrush("ScrollButtonBackgroundPressed"); } }
        public static Brush ScrollBarBackground { get { return ColorKeyToBrush("ScrollBarBackground"); } }
        public static Brush ScrollThumbBackground { get { return ColorKeyToBrush("ScrollThumbBackground"); } }
        public static Brush ScrollThumbBackgroundHover { get { return ColorKeyToBrush("ScrollThumbBackgroundHover"); } }
        public static Brush InvertedScrollButtonBackgroundHover { get { return ColorKeyToBrush("InvertedScrollButtonBackgroundHover"); } }
        public static Brush InvertedScrollButtonBackgroundPressed { get { return ColorKeyToBrush("InvertedScrollButtonBackgroundPressed"); } }
        public static Brush InvertedScrollBarBackground { get { return ColorKeyToBrush("InvertedScrollBarBackground"); } }
        public static Brush InvertedScrollThumbBackground { get { return ColorKeyToBrush("InvertedScrollThumbBackground"); } }
        public static Brush SelectedTabBackground { get { return GradientKeyToBrush("SelectedTabBackground"); } }
        public static Brush SelectedTaskTabBackground { get { return GradientKeyToBrush("SelectedTaskTabBackground"); } }
        public static Brush SubTaskTabPanelBackground { get { return GradientKeyToBrush("SubTaskTabPanelBackground"); } }
        public static Brush ToolBarButtonBackground { get { return GradientKeyToBrush("ToolBarButtonBackground"); } }
        public static Brush InvertedToolBarButtonBackground { get { return GradientKeyToBrush("InvertedToolBarButtonBackground"); } }
        public static Brush ToggledButtonBorder { get { return ColorKeyToBrush("ToggledButtonBorder"); } }
        public static Brush HeaderText { get { return ColorKeyToBrush("HeaderText"); } }
        public static Brush HyperLink { get { return ColorKeyToBrush("HyperLink"); } }
        public static Brush InnerControlShadow { get { return GradientKeyToBrush("InnerControlShadow"); } }
        public static Brush InnerInvertedControlShadow { get { return GradientKeyToBrush("InnerInvertedControlShadow"); } }
        public static Brush InnerControlShadowError { get { return GradientKeyToBrush("InnerControlShadowError"); } }
        public static Brush ToolBarBottomEdge { get { return GradientKeyToBrush("ToolBarBottomEdge"); } }
        public static Brush FocusedPanelToolBarBottomEdge { get { return GradientKeyToBrush("FocusedPanelToolBarBottomEdge"); } }
        public static Brush HorizontalSplitter { get { return GradientKeyToBrush("HorizontalSplitter"); } }
        public static Brush CenteredSeparator { get { return GradientKeyToBrush("CenteredSeparator"); } }
        public static Brush TopAlignedSeparator { get { return GradientKeyToBrush("TopAlignedSeparator"); } }
        public static Brush InvertedToggledButtonBackground { get { return ColorKeyToBrush("InvertedToggledButtonBackground"); } }
        public static Brush InvertedToggledButtonBorder { get { return ColorKeyToBrush("InvertedToggledButtonBorder"); } }
        public static Brush InvertedCenteredSeparator { get { return GradientKeyToBrush("InvertedCenteredSeparator"); } }
        public static Brush InvertedTopAlignedSeparator { get { return GradientKeyToBrush("InvertedTopAlignedSeparator"); } }
        public static Brush InvertedBottomAlignedSeparator { get { return GradientKeyToBrush("InvertedBottomAlignedSeparator"); } }
        public static Brush InvertedRightAlignedSeparator { get { return GradientKeyToBrush("InvertedRightAlignedSeparator"); } }
        public static Brush Glow { get { return ColorKeyToBrush("Glow"); } }
        public static Brush WindowTitle { get { return ColorKeyToBrush("WindowTitle"); } }
        public static Brush TabHeaderEdge { get { return GradientKeyToBrush("TabHeaderEdge"); } }
        public static Brush MainWindowBackground { get { return GradientKeyToBrush("MainWindowBackground"); } }
        /// <summary>
        /// To add a brush, add a property here and also a dictionary entry under the matching
        /// prefixed key; if the entry is missing, reading the new property throws.
        /// </summary>
        public static Brush MainMenuTopEdge { get { return GradientKeyToBrush("MainMenuTopEdge"); } }

        /// <summary>
        /// Builds the key as "BKGradientBrush" + ShortID (for example "Wave" becomes
        /// "BKGradientBrushWave") inside a ComponentResourceKey whose owner type is BKBrushes. An
        /// entry is found only if it is declared with that same type and string.
        /// </summary>
        private static Brush GradientKeyToBrush(string ShortID)
        {
            // Application.Current is null when no WPF Application object exists in the process,
            // such as in a plain unit test. Checking it first keeps the lookup from failing on a
            // null reference.
            Application app = System.Windows.Application.Current;

            if (app != null)
            {
                // FindResource throws ResourceReferenceKeyNotFoundException when no entry has the
                // key, and the cast throws InvalidCastException when the entry is not a Brush.
                // Neither exception is caught, so a wrong ID surfaces as an exception from the
                // property getter.
                var resource = (Brush)app.FindResource(new ComponentResourceKey(typeof(BKBrushes), "BKGradientBrush" + ShortID));

                // Freezing makes the brush read-only and lets threads other than its creator use
                // it. Freeze throws InvalidOperationException if the brush cannot be frozen, for
                // example when it carries animations or data bindings. Callers who need to change
                // the brush must work on a Clone.
                resource.Freeze();

                return resource;
            }
            else
            {
                // Brushes.Black is a predefined frozen brush, so this fallback is read-only just
                // like a brush from the lookup path.
                return Brushes.Black;
            }
        }

        /// <summary>
        /// Follows the same steps as GradientKeyToBrush and differs only in the prefix. For
        /// example, "Glow" becomes "BKColorBrushGlow", so a colour entry and a gradient entry never
        /// collide even when they share a short ID.
        /// </summary>
        private static Brush ColorKeyToBrush(string ShortID)
        {
            Application app = System.Windows.Application.Current;

            if (app != null)
            {
                var resource = (Brush)app.FindResource(new ComponentResourceKey(typeof(BKBrushes), "BKColorBrush" + ShortID));

                resource.Freeze();

                return resource;
            }
            else
            {
                return Brushes.Black;
            }
        }
    }
}
