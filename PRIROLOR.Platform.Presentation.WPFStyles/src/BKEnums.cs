namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    // Choices of the controls' dependency properties, with the members the controls use.

    public enum BKToolBarButtonSize { Large }

    public enum BKDockApproachOnDrop { Left, Right, Top, Bottom, Center, BetweenLeft, BetweenRight, BetweenTop, BetweenBottom }

    public enum SearchMode { Standard, Instant, OnEnter }

    public enum HorizontalExpandingDirection { Left }

    public enum GroupFavoriteState { NotAvailable, AllChecked, MixedState, NoneChecked }

    public enum BKTabStyle { Default }

    public enum BKTabSize { Equal }

    public enum TileSpacing { Spaced }

    public enum TileMode { Neutral }

    public enum TileIconSize { Auto }

    public enum ThumbType { Round }

    public enum SliderButtonMode { Label }

    public enum RowStyle { Alternating }

    public enum ReadOnlyRenderMode { Background }

    public enum MaximizeDirection { Both, Horizontal, Vertical }

    public enum BKWindowButtonVisibility { WhileMouseIsOverCaptionArea }

    public enum BKSplitButtonMode { Action }

    public enum BKRearrangmentOptions { None, Immovable, SwapOnly }

    public enum BKProgressBarValueChangeMode { Jump, Smooth }

    public enum BKProgressBarMode { Normal }

    public enum BKPanelAppearance { Default }

    public enum BKMediaElementMode { Audio, Video, VideoThumbnail }

    public enum BKListViewPanelType { StackPanel }

    public enum BKInteractiveElementVisibility { OnHover }

    public enum BKDateTimePickerPrecision { Milliseconds, Microseconds, Nanoseconds, Picoseconds, Femtoseconds }

    public enum BKDateTimePickerMode { DateTime }

    public enum BKControlAppearance { Default }

    public enum BKComboBoxEditMode { Default }
}
