/*
 * Makes a grid whose splitters resize neighboring columns and rows, and whose BKColumnDefinition,
 * BKRowDefinition and BKPanelBase children report their changes through routed events that the
 * constructor subscribes to. A splitter drag runs in a fixed order. The PreviewMouseDown handlers
 * read the screen scale, persist sizes and may cut a splitter into pieces. OnSplitterDragStarted
 * picks the two definitions to resize and stores their sizes and star values in fields;
 * OnSplitterDragDelta resizes live or tears the splitter off; OnSplitterDragCompleted applies a
 * preview result, writes star sizes back and clears the drag state. The changing* and initial*
 * fields are meaningful only between drag start and drag completion.
 */
namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Markup;

    public partial class BKDisplayGrid : BKGridBase
    {
        #region constructors
        /// <summary>
        /// Subscribes each handler once per instance. Passing true as handledEventsToo lets the
        /// grid see these events even after a child has marked them handled. The two
        /// PreviewMouseDown handlers pass false, so they are skipped once an element earlier in the
        /// tunnel has handled the press. The DragDelta handler is not added here; it is attached
        /// only while a resizable drag is running.
        /// </summary>
        public BKDisplayGrid()
            : base()
        {
            AddHandler(Grid.LoadedEvent, new RoutedEventHandler(OnLoaded), true);
            AddHandler(BKColumnDefinition.VisibilityChangedEvent, new RoutedEventHandler(OnColumnVisibilityChanged), true);
            AddHandler(BKColumnDefinition.ExpandedEvent, new RoutedEventHandler(OnColumnExpanded), true);
            AddHandler(BKColumnDefinition.CollapsedEvent, new RoutedEventHandler(OnColumnCollapsed), true);
            AddHandler(BKColumnDefinition.InitialUnitChangedEvent, new RoutedEventHandler(OnColumnInitialUnitChanged), true);
            AddHandler(BKColumnDefinition.PersistedWidthChangedEvent, new RoutedEventHandler(OnColumnPersistedWidthChanged), true);
            AddHandler(BKRowDefinition.VisibilityChangedEvent, new RoutedEventHandler(OnRowVisibilityChanged), true);
            AddHandler(BKRowDefinition.ExpandedEvent, new RoutedEventHandler(OnRowExpanded), true);
            AddHandler(BKRowDefinition.CollapsedEvent, new RoutedEventHandler(OnRowCollapsed), true);
            AddHandler(BKRowDefinition.InitialUnitChangedEvent, new RoutedEventHandler(OnRowInitialUnitChanged), true);
            AddHandler(BKRowDefinition.PersistedHeightChangedEvent, new RoutedEventHandler(OnRowPersistedHeightChanged), true);
            AddHandler(BKPanelBase.MaximizedEvent, new RoutedEventHandler(OnChildMaximized), true);
            AddHandler(BKPanelBase.RestoredEvent, new RoutedEventHandler(OnChildRestored), true);
            AddHandler(BKPanelBase.CloseEvent, new RoutedEventHandler(OnPanelClose), true);
            // Both handlers run for every preview mouse press, and each one filters on its own
            // splitter type and on that splitter being a direct child of this grid.
            AddHandler(UIElement.PreviewMouseDownEvent, new RoutedEventHandler(BeforeDraggingSplitter), false);
            AddHandler(UIElement.PreviewMouseDownEvent, new RoutedEventHandler(BeforeDraggingCrossSplitter), false);
            // GridSplitter derives from Thumb, so its drag start and completion events bubble up
            // to the grid and reach these handlers.
            AddHandler(Thumb.DragStartedEvent, new RoutedEventHandler(OnSplitterDragStarted), true);
            AddHandler(Thumb.DragCompletedEvent, new RoutedEventHandler(OnSplitterDragCompleted), true);
            AddHandler(BKCrossPointGridSplitter.DragStartedEvent, new RoutedEventHandler(OnCrossPointSplitterDragStarted), true);
            AddHandler(BKCrossPointGridSplitter.DragCompletedEvent, new RoutedEventHandler(OnCrossPointSplitterDragCompleted), true);
        }

        /// <summary>
        /// Runs once per type; overriding DefaultStyleKey makes WPF look up the theme style keyed
        /// by typeof(BKDisplayGrid) rather than the base class's style.
        /// </summary>
        static BKDisplayGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKDisplayGrid), new FrameworkPropertyMetadata(typeof(BKDisplayGrid)));
        }
        #endregion constructors


        #region private fields
        /// <summary>
        /// Indices of the definitions resized by the current splitter drag, and -1 before any drag.
        /// OnSplitterDragStarted first sets them to the splitter's immediate neighbors, then moves
        /// them to the flexible definitions it finds. The minimum-size search compares children's
        /// starting positions against them.
        /// </summary>
        private int idxColumnLeft = -1;
        private int idxColumnRight = -1;
        private int idxRowAbove = -1;
        private int idxRowBelow = -1;
        /// <summary>
        /// True from OnSplitterDragStarted until OnSplitterDragCompleted for a BKGridSplitter
        /// placed directly in this grid, whether or not a resizable pair was found.
        /// </summary>
        private bool splitDragInProgress = false;
        private bool isRearranging = false;
        private int cuedColumns = 0;                              // for potential rearrangments
        private int cuedRows = 0;                                 // for potential rearrangments
        private BKColumnDefinition changingColumnLeft = null;     // to use while splitter is being dragged
        private BKColumnDefinition changingColumnRight = null;    // to use while splitter is being dragged
        private BKRowDefinition changingRowAbove = null;          // to use while splitter is being dragged
        private BKRowDefinition changingRowBelow = null;          // to use while splitter is being dragged
        private double initialSplitterX;                          // to allow calculation of delta while dragging
        private double initialSplitterY;                          // to allow calculation of delta while dragging
        private double initialWidthLeft;                          // to allow calculation of delta while dragging
        private double initialWidthRight;                         // to allow calculation of delta while dragging
        private double actualWidthLeft;                           // works around lack of actual width inside drag completed handler
        private double actualWidthRight;                          // works around lack of actual width inside drag completed handler
        private double initialHeightAbove;                        // to allow calculation of delta while dragging
        private double initialHeightBelow;                        // to allow calculation of delta while dragging
        private double actualHeightAbove;                         // works around lack of actual height inside drag completed handler
        private double actualHeightBelow;                         // works around lack of actual height inside drag completed handler
        private double initialSumOfStarsX;                        // to allow calculation of relative widths while dragging
        private double initialFractionOfStarsLeft;                // to allow calculation of relative widths while dragging
        private double initialFractionOfStarsRight;               // to allow calculation of relative widths while dragging
        private double initialSumOfStarsY;                        // to allow calculation of relative heights while dragging
        private double initialFractionOfStarsAbove;               // to allow calculation of relative heights while dragging
        private double initialFractionOfStarsBelow;               // to allow calculation of relative heights while dragging
        private bool tearOffSplitter = false;                     // to alter drag behavior while dragging
        /// <summary>
        /// 96 is the number of WPF device-independent units per inch. The press handlers rescale
        /// these from the current screen transform; without a presentation source they keep their
        /// previous value, which is 96 at first.
        /// </summary>
        private double dpiX = 96.0;                               // to enable accurate sizing when using DragPreview
        private double dpiY = 96.0;                               // to enable accurate sizing when using DragPreview
        private BKPanelBase panelToDelete;                        // the panel that is marked for deletion
        private Border overlayShield;                             // the shield to allow the doomed panel to be delicately destroyed
        private Border dummyPanel;                                // the new panel to reside in Column(lastChild).Row(0)
        private Grid overlayGrid;                                 // the overlay grid to hold the shield and dummy panel
        private int columnToFillAfterClose;                       // column number for the new dummy panel in overlayGrid
        private int rowToFillAfterClose;                          // row number for the new dummy panel in overlayGrid
        private int columnSpanToFillAfterClose;                   // columnspan for the new dummy panel in overlayGrid
        private int rowSpanToFillAfterClose;                      // rowspan for the new dummy panel in overlayGrid
        private bool showDockTarget;
        private Border overlaySnap;
        #endregion private fields


        #region dependency properties
        /// <summary>
        /// Defaults to None. While it is None, a Ctrl press never splits a splitter and a drag
        /// never tears one off, because both paths check this value first.
        /// OnRearrangmentOptionsChanged runs on every change.
        /// </summary>
        public static readonly DependencyProperty RearrangmentOptionsProperty = DependencyProperty.Register(
            "RearrangmentOptions",
            typeof(BKRearrangmentOptions),
            typeof(BKDisplayGrid),
            new PropertyMetadata(BKRearrangmentOptions.None, OnRearrangmentOptionsChanged)
        );
        public static readonly DependencyProperty UserIsRearrangingProperty = DependencyProperty.Register(
            "UserIsRearranging",
            typeof(bool),
            typeof(BKDisplayGrid),
            new PropertyMetadata(false)
        );
        internal static readonly DependencyProperty CanUserRearrangeProperty = DependencyProperty.Register(
            "CanUserRearrange",
            typeof(bool),
            typeof(BKDisplayGrid),
            new PropertyMetadata(false)
        );
        /// <summary>
        /// Defaults to false; OnIsInUserSelectionStateChanged runs whenever the value changes.
        /// </summary>
        public static readonly DependencyProperty IsInUserSelectionStateProperty = DependencyProperty.Register(
            "IsInUserSelectionState",
            typeof(bool),
            typeof(BKDisplayGrid),
            new PropertyMetadata(false, OnIsInUserSelectionStateChanged)
        );
        #endregion dependency properties


        #region event properties
        /// <summary>
        /// Registered as a bubbling event on this type, so handlers on any ancestor of the grid can
        /// listen for it.
        /// </summary>
        public static readonly RoutedEvent PanelsRearrangedEvent = EventManager.RegisterRoutedEvent("PanelsRearranged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKDisplayGrid));
        #endregion event properties


        #region control template nodes
        /// <summary>
        /// Each grid instance builds its own overlay buttons, each from a separate
        /// BKWidgetResources entry.
        /// </summary>
        private BKOverlayButton btnExpandDown = new BKOverlayButton(BKWidgetResources.ExpandPanelDown);
        private BKOverlayButton btnExpandLeft = new BKOverlayButton(BKWidgetResources.ExpandPanelLeft);
        private BKOverlayButton btnExpandRight = new BKOverlayButton(BKWidgetResources.ExpandPanelRight);
        private BKOverlayButton btnExpandUp = new BKOverlayButton(BKWidgetResources.ExpandPanelUp);
        private BKOverlayButton btnExpandShareHorizontally = new BKOverlayButton(BKWidgetResources.ExpandPanelShareHorizontally);
        private BKOverlayButton btnExpandShareVertically = new BKOverlayButton(BKWidgetResources.ExpandPanelShareVertically);
        #endregion control template nodes


        #region rearrangment support nodes
        private BKDockingAreaIndicator BKGridDockingAreaPreview = new BKDockingAreaIndicator();
        #endregion rearrangment support nodes


        #region handlers
        #region splitters
        /// <summary>
        /// Runs on the tunneling mouse press, before the thumb starts its drag, so sizes and
        /// splitter layout are settled by the time OnSplitterDragStarted reads them. The Parent ==
        /// sender test limits it to splitters placed directly in this grid, which leaves splitters
        /// in nested grids to their own grid.
        /// </summary>
        private void BeforeDraggingSplitter(object sender, RoutedEventArgs e)
        {
            if ((e.Source is BKGridSplitter || e.Source is GridSplitter) && ((GridSplitter)e.Source).Parent == sender)
            {
                PresentationSource ps = PresentationSource.FromVisual(this);
                if (ps != null)
                {
                    // TransformToDevice holds the screen scale. At 150% scaling M11 is 1.5, so
                    // dpiX becomes 96 × 1.5 = 144.
                    dpiX = 96.0 * ps.CompositionTarget.TransformToDevice.M11;
                    dpiY = 96.0 * ps.CompositionTarget.TransformToDevice.M22;
                }
                // Sizes are persisted before any splitter is cut up and before Auto definitions
                // are prepared for the drag.
                UpdatePersistedWidthAndStarSizeBeforeDragging();
                // Holding Ctrl when pressing a BKGridSplitter cuts the splitter down to the
                // stretch under the mouse, but only while rearrangement is enabled. A plain
                // GridSplitter is never cut.
                if (RearrangmentOptions != BKRearrangmentOptions.None)
                {
                    BKGridSplitter split = e.Source as BKGridSplitter;
                    if (split != null)
                    {
                        if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                        {
                            SplitUpSplitters(split);
                        }
                    }
                }
                // Runs for every qualifying press, after any split, so it works on the final
                // splitter layout.
                PrepareAutoColumnAndRowsBeforeDragging();
            }
        }
        /// <summary>
        /// Does the same preparation as BeforeDraggingSplitter for a cross-point splitter, but
        /// without the Ctrl split step.
        /// </summary>
        private void BeforeDraggingCrossSplitter(object sender, RoutedEventArgs e)
        {
            if (e.Source is BKCrossPointGridSplitter && ((BKCrossPointGridSplitter)e.Source).Parent == sender)
            {
                PresentationSource ps = PresentationSource.FromVisual(this);
                if (ps != null)
                {
                    dpiX = 96.0 * ps.CompositionTarget.TransformToDevice.M11;
                    dpiY = 96.0 * ps.CompositionTarget.TransformToDevice.M22;
                }
                UpdatePersistedWidthAndStarSizeBeforeDragging();
                PrepareAutoColumnAndRowsBeforeDragging();
            }
        }
        /// <summary>
        /// Shrinks a splitter to the segment under the mouse and adds new splitters for the leading
        /// and trailing parts it no longer covers, so that segment can then be dragged on its own.
        /// The segment bounds come from the constraint helpers, applied to the first spanned
        /// non-splitter definition whose far edge lies past the mouse. If the mouse lies beyond
        /// every spanned definition, the loop ends without changing anything.
        /// </summary>
        private void SplitUpSplitters(BKGridSplitter splitter)
        {
            // The mouse position is taken relative to this grid, which is the same coordinate
            // space as the ActualWidth and ActualHeight offsets summed below.
            Point pt = Mouse.GetPosition(this);
            if (splitter.Orientation == Orientation.Horizontal)
            {
                int column = Grid.GetColumn(splitter);
                int columnSpan = Grid.GetColumnSpan(splitter);
                int row = Grid.GetRow(splitter);
                // xx starts at the left edge of the splitter's first column, which is the sum of
                // the widths of every column before it.
                double xx = 0;
                for (int x = 0; x < column; x++)
                {
                    xx += ColumnDefinitions[x].ActualWidth;
                }
                // After each column's width is added, xx is that column's right edge, so the first
                // non-splitter column whose right edge passes the mouse X is the one under the
                // mouse. Only BKColumnDefinition entries add to xx.
                for (int j = column; j < column + columnSpan; j++)
                {
                    BKColumnDefinition cd;
                    if ((cd = ColumnDefinitions[j] as BKColumnDefinition) != null)
                    {
                        xx += cd.ActualWidth;
                        if (!cd.IsSplitter && xx > pt.X)
                        {
                            // Example: a splitter at column 0 spanning 7 columns, with startCol 2
                            // and endCol 4, is moved to column 2 with span 4 - 2 + 1 = 3.
                            int startCol = GetStartingConstraintColumnAlongHorizontalSplitter(j, row);
                            int endCol = GetEndingConstraintColumnAlongHorizontalSplitter(j, row);
                            Grid.SetColumn(splitter, startCol);
                            Grid.SetColumnSpan(splitter, endCol - startCol + 1);
                            // The leading remainder, from column to startCol - 1, gets its own
                            // splitter; in the example that is column 0 with span 2.
                            if (startCol > column)
                            {
                                BKGridSplitter split = new BKGridSplitter
                                {
                                    Orientation = Orientation.Horizontal,
                                    FadeOut = FadeOutSplitters
                                };
                                Grid.SetRow(split, row);
                                Grid.SetColumn(split, column);
                                Grid.SetColumnSpan(split, startCol - column);
                                Children.Add(split);
                            }
                            // The trailing remainder runs from endCol + 1 to the end of the
                            // original span. In the example 4 < 0 + 7 - 2, so a splitter goes at
                            // column 5 with span 7 - (4 - 0) - 1 = 2. With endCol 5, only column 6
                            // would remain; the test 5 < 5 fails and no trailing splitter is
                            // added.
                            if (endCol < column + columnSpan - 2)
                            {
                                BKGridSplitter split = new BKGridSplitter
                                {
                                    Orientation = Orientation.Horizontal,
                                    FadeOut = FadeOutSplitters
                                };
                                Grid.SetRow(split, row);
                                Grid.SetColumn(split, endCol + 1);
                                Grid.SetColumnSpan(split, columnSpan - (endCol - column) - 1);
                                Children.Add(split);
                            }
                            // Only the first column that matches is used.
                            break;
                        }
                    }
                }
            }
            else
            {
                // A vertical splitter goes through the same steps along rows, using the mouse Y
                // and row heights, and each new piece keeps the original column.
                int column = Grid.GetColumn(splitter);
                int row = Grid.GetRow(splitter);
                int rowSpan = Grid.GetRowSpan(splitter);
                double yy = 0;
                for (int y = 0; y < row; y++)
                {
                    yy += RowDefinitions[y].ActualHeight;
                }
                for (int i = row; i < row + rowSpan; i++)
                {
                    BKRowDefinition rd;
                    if ((rd = RowDefinitions[i] as BKRowDefinition) != null)
                    {
                        yy += rd.ActualHeight;
                        if (!rd.IsSplitter && yy > pt.Y)
                        {
                            int startRow = GetStartingConstraintRowAlongVerticalSplitter(i, column);
                            int endRow = GetEndingConstraintRowAlongVerticalSplitter(i, column);
                            Grid.SetRow(splitter, startRow);
                            Grid.SetRowSpan(splitter, endRow - startRow + 1);
                            if (startRow > row)
                            {
                                BKGridSplitter split = new BKGridSplitter
                                {
                                    Orientation = Orientation.Vertical,
                                    FadeOut = FadeOutSplitters
                                };
                                Grid.SetColumn(split, column);
                                Grid.SetRow(split, row);
                                Grid.SetRowSpan(split, startRow - row);
                                Children.Add(split);
                            }
                            if (endRow < row + rowSpan - 2)
                            {
                                BKGridSplitter split = new BKGridSplitter
                                {
                                    Orientation = Orientation.Vertical,
                                    FadeOut = FadeOutSplitters
                                };
                                Grid.SetColumn(split, column);
                                Grid.SetRow(split, endRow + 1);
                                Grid.SetRowSpan(split, rowSpan - (endRow - row) - 1);
                                Children.Add(split);
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Chooses the two definitions the drag will resize and stores their starting sizes, their
        /// star values and the mouse position, which OnSplitterDragDelta and
        /// OnSplitterDragCompleted measure against. A vertical splitter resizes columns and a
        /// horizontal one resizes rows. When no pair is found, OnSplitterDragDelta is never
        /// attached, so no live resizing happens.
        /// </summary>
        private void OnSplitterDragStarted(object sender, RoutedEventArgs e)
        {
            if (e.Source is BKGridSplitter && ((BKGridSplitter)e.Source).Parent == sender)
            {
                splitDragInProgress = true;
                BKGridSplitter splitter = (BKGridSplitter)e.Source;
                if (splitter.Orientation == Orientation.Vertical)
                {
                    // determine columns for resizing
                    int col = Grid.GetColumn(splitter);
                    // The indices default to the neighbors on each side of the splitter's column;
                    // at column 0, idxColumnLeft is -1.
                    idxColumnLeft = col - 1;
                    idxColumnRight = col + 1;
                    // A splitter in the first or last column lacks a neighbor on one side, so no
                    // pair is chosen. changingColumnLeft and changingColumnRight then keep their
                    // values, which OnSplitterDragCompleted reset to null at the end of the
                    // previous drag.
                    if (col > 0 && col < ColumnDefinitions.Count - 1)
                    {
                        BKColumnDefinition left = (BKColumnDefinition)ColumnDefinitions[col - 1];
                        BKColumnDefinition right = (BKColumnDefinition)ColumnDefinitions[col + 1];
                        // The neighbors are used directly only if both are visible, expanded and
                        // not Auto-sized; otherwise the nearest flexible column on each side is
                        // looked up. The casts expect every column definition to be a
                        // BKColumnDefinition.
                        if (left.IsVisible && left.IsExpanded && left.Width.GridUnitType != GridUnitType.Auto && right.IsVisible && right.IsExpanded && right.Width.GridUnitType != GridUnitType.Auto)
                        {
                            changingColumnLeft = left;
                            changingColumnRight = right;
                        }
                        else
                        {
                            changingColumnLeft = GetFirstFlexibleColumnLeft(col);
                            changingColumnRight = GetFirstFlexibleColumnRight(col);
                            if (changingColumnLeft != null && changingColumnRight != null)
                            {
                                // Finds the positions of the two chosen columns, so the index
                                // fields match them rather than the immediate neighbors.
                                int y = 0;
                                foreach (ColumnDefinition cd in ColumnDefinitions)
                                {
                                    if (cd == changingColumnLeft)
                                    {
                                        idxColumnLeft = y;
                                    }
                                    else if (cd == changingColumnRight)
                                    {
                                        idxColumnRight = y;
                                    }
                                    ++y;
                                }
                            }
                            else
                            {
                                // If either side has no flexible column, both references are
                                // cleared, so a half pair is never used.
                                changingColumnLeft = null;
                                changingColumnRight = null;
                            }
                        }
                    }

                    // store initial info about changing columns
                    if (changingColumnLeft != null && changingColumnRight != null)
                    {
                        // Attached with handledEventsToo, and only while a pair exists;
                        // OnSplitterDragCompleted removes it again.
                        AddHandler(Thumb.DragDeltaEvent, new RoutedEventHandler(OnSplitterDragDelta), true);
                        // The delta handlers measure from this press position instead of using the
                        // thumb's per-event change, so each delta is the total movement since the
                        // drag began.
                        Point pt = Mouse.GetPosition(this);
                        initialSplitterX = pt.X;
                        initialSplitterY = pt.Y;
                        initialWidthLeft = changingColumnLeft.ActualWidth;
                        initialWidthRight = changingColumnRight.ActualWidth;
                        // Star values are captured only for star-sized columns. A pixel-sized
                        // column leaves its initialFractionOfStars field at the 0 set by the last
                        // reset.
                        if (changingColumnLeft.Width.GridUnitType == GridUnitType.Star)
                        {
                            initialFractionOfStarsLeft = changingColumnLeft.Width.Value;
                        }
                        if (changingColumnRight.Width.GridUnitType == GridUnitType.Star)
                        {
                            initialFractionOfStarsRight = changingColumnRight.Width.Value;
                        }
                        // Sums the star values of every visible, expanded star column; for
                        // example, 1*, 2* and a collapsed 3* give 3. The += depends on
                        // initialSumOfStarsX being 0 when the drag starts, which the reset in
                        // OnSplitterDragCompleted provides.
                        foreach (BKColumnDefinition cd in ColumnDefinitions)
                        {
                            if (cd.Width.GridUnitType == GridUnitType.Star && cd.IsExpanded && cd.IsVisible)
                            {
                                initialSumOfStarsX += cd.Width.Value;
                            }
                        }
                        // search for Minimum Widths
                        {
                            // A column counts as holding content only if a non-splitter child
                            // starts in it with span 1; a child spanning several columns doesn't
                            // count for either side.
                            bool containsChildInColumnLeft = false;
                            bool containsChildInColumnRight = false;
                            foreach (UIElement child in Children)
                            {
                                if (ChildIsNotSplitter(child))
                                {
                                    int column = GetInitialColumn(child);

                                    int columnSpan = GetInitialColumnSpan(child);
                                    if (column == idxColumnLeft && columnSpan == 1)
                                    {
                                        containsChildInColumnLeft = true;
                                    }
                                    else if (column == idxColumnRight && columnSpan == 1)
                                    {
                                        containsChildInColumnRight = true;
                                    }
                                }
                            }
                            // Without such a child, MinWidth drops to 0 so the splitter can drag
                            // the column fully shut. A column that holds a child keeps its
                            // MinWidth.
                            if (!containsChildInColumnLeft)
                            {
                                changingColumnLeft.MinWidth = 0;
                            }
                            if (!containsChildInColumnRight)
                            {
                                changingColumnRight.MinWidth = 0;
                            }
                        }
                        // Marks both columns as being resized by a splitter until
                        // OnSplitterDragCompleted clears the flag.
                        changingColumnLeft.IsSplitterResized = true;
                        changingColumnRight.IsSplitterResized = true;
                    }
                }
                else
                {
                    // determine rows for resizing
                    int row = Grid.GetRow(splitter);
                    // Rows are chosen the same way, with Above and Below in place of Left and
                    // Right and the same rule for a splitter in the first or last row.
                    idxRowAbove = row - 1;
                    idxRowBelow = row + 1;
                    if (row > 0 && row < RowDefinitions.Count - 1)
                    {
                        BKRowDefinition top = (BKRowDefinition)RowDefinitions[row - 1];
                        BKRowDefinition bottom = (BKRowDefinition)RowDefinitions[row + 1];
                        if (top.IsVisible && top.IsExpanded && top.Height.GridUnitType != GridUnitType.Auto && bottom.IsVisible && bottom.IsExpanded && bottom.Height.GridUnitType != GridUnitType.Auto)
                        {
                            changingRowAbove = top;
                            changingRowBelow = bottom;
                        }
                        else
                        {
                            changingRowAbove = GetFirstFlexibleRowAbove(row);
                            changingRowBelow = GetFirstFlexibleRowBelow(row);
                            if (changingRowAbove != null && changingRowBelow != null)
                            {
                                int z = 0;
                                foreach (RowDefinition rd in RowDefinitions)
                                {
                                    if (rd == changingRowAbove)
                                    {
                                        idxRowAbove = z;
                                    }
                                    else if (rd == changingRowBelow)
                                    {
                                        idxRowBelow = z;
                                    }
                                    ++z;
                                }
                            }
                            else
                            {
                                changingRowAbove = null;
                                changingRowBelow = null;
                            }
                        }
                    }

                    // store initial info about changing rows
                    if (changingRowAbove != null && changingRowBelow != null)
                    {
                        AddHandler(Thumb.DragDeltaEvent, new RoutedEventHandler(OnSplitterDragDelta), true);
                        Point pt = Mouse.GetPosition(this);
                        initialSplitterX = pt.X;
                        initialSplitterY = pt.Y;
                        initialHeightAbove = changingRowAbove.ActualHeight;
                        initialHeightBelow = changingRowBelow.ActualHeight;
                        if (changingRowAbove.Height.GridUnitType == GridUnitType.Star)
                        {
                            initialFractionOfStarsAbove = changingRowAbove.Height.Value;
                        }
                        if (changingRowBelow.Height.GridUnitType == GridUnitType.Star)
                        {
                            initialFractionOfStarsBelow = changingRowBelow.Height.Value;
                        }
                        // Sums star values over visible, expanded star rows only, and likewise
                        // depends on the reset to 0 at drag completion.
                        foreach (BKRowDefinition rd in RowDefinitions)
                        {
                            if (rd.Height.GridUnitType == GridUnitType.Star && rd.IsExpanded && rd.IsVisible)
                            {
                                initialSumOfStarsY += rd.Height.Value;
                            }
                        }
                        // search for Minimum Heights
                        {
                            bool containsChildInRowAbove = false;
                            bool containsChildInRowBelow = false;
                            foreach (UIElement child in Children)
                            {
                                if (ChildIsNotSplitter(child))
                                {
                                    int r = GetInitialRow(child);
                                    int rSpan = GetInitialRowSpan(child);
                                    if (r == idxRowAbove && rSpan == 1)
                                    {
                                        containsChildInRowAbove = true;
                                    }
                                    else if (r == idxRowBelow && rSpan == 1)
                                    {
                                        containsChildInRowBelow = true;
                                    }
                                }
                            }
                            // A row without a single-row child may likewise shrink to height 0.
                            if (!containsChildInRowAbove)
                            {
                                changingRowAbove.MinHeight = 0;
                            }
                            if (!containsChildInRowBelow)
                            {
                                changingRowBelow.MinHeight = 0;
                            }
                        }
                        changingRowAbove.IsSplitterResized = true;
                        changingRowBelow.IsSplitterResized = true;
                    }
                }
            }
        }
        /// <summary>
        /// Resizes live on each thumb move, but only for splitters without a drag preview; with a
        /// preview the resize waits for OnSplitterDragCompleted. Handled is set first, so the event
        /// arrives marked handled at handlers further up the route, even for sources this handler
        /// then ignores.
        /// </summary>
        private void OnSplitterDragDelta(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (e.Source is BKGridSplitter && ((BKGridSplitter)e.Source).Parent == sender)
            {
                BKGridSplitter sp = (BKGridSplitter)e.Source;
                // only process completion of this event when it's not part of a DragPreview
                if (!sp.ShowsPreview)
                {
                    if (sp.Orientation == Orientation.Vertical)
                    {
                        Point pt = Mouse.GetPosition(this);
                        // This is the total movement since the press recorded at drag start; for
                        // example, a press at X 300 with the mouse now at 340 gives 40.
                        double xDelta = pt.X - initialSplitterX;
                        // When rearrangement is enabled, this decides whether the splitter tears
                        // off. A splitter with no adjacent vertical splitters that doesn't span
                        // every row tears off without Ctrl; one with adjacent splitters tears off
                        // only with Ctrl held; a lone splitter spanning all rows never does. The
                        // test is skipped once tearOffSplitter is set, so Ctrl is read on each
                        // delta only until then.
                        if (!tearOffSplitter && RearrangmentOptions != BKRearrangmentOptions.None)
                        {
                            if (!HasAdjacentVerticalSplitters(sp) && Grid.GetRowSpan(sp) != RowDefinitions.Count && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
                            {
                                tearOffSplitter = true;
                            }
                            else if (HasAdjacentVerticalSplitters(sp))
                            {
                                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                                {
                                    tearOffSplitter = true;
                                }
                            }
                        }
                        if (tearOffSplitter)
                        {
                            // A torn-off splitter may move into another column, and the delta
                            // returned here is the one AdjustColumnWidth applies.
                            xDelta = CheckIfSplitterShouldSwitchColumns(sp, xDelta);
                        }
                        // false marks this as a live step; the preview path in
                        // OnSplitterDragCompleted passes true.
                        AdjustColumnWidth(xDelta, false);
                        ToggleSnapArea(sp);
                    }
                    else if (sp.Orientation == Orientation.Horizontal)
                    {
                        // Horizontal splitters mirror the vertical case, working along Y with rows
                        // and column span.
                        Point pt = Mouse.GetPosition(this);
                        double yDelta = pt.Y - initialSplitterY;
                        if (!tearOffSplitter && RearrangmentOptions != BKRearrangmentOptions.None)
                        {
                            if (!HasAdjacentHorizontalSplitters(sp) && Grid.GetColumnSpan(sp) != ColumnDefinitions.Count && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
                            {
                                tearOffSplitter = true;
                            }
                            else if (HasAdjacentHorizontalSplitters(sp))
                            {
                                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                                {
                                    tearOffSplitter = true;
                                }
                            }
                        }
                        if (tearOffSplitter)
                        {
                            yDelta = CheckIfSplitterShouldSwitchRows(sp, yDelta);
                        }
                        AdjustRowHeight(yDelta, false);
                        ToggleSnapArea(sp);
                    }
                }
            }
        }
        /// <summary>
        /// Finishes a drag. For a preview splitter it first applies the final movement once. It
        /// then calls AfterDraggingSplitter, turns each resized definition that started as star
        /// back into a star size, and clears the drag state. It runs whether or not a pair was
        /// found; with no pair the changing fields are null, and only AfterDraggingSplitter and the
        /// resets take effect.
        /// </summary>
        private void OnSplitterDragCompleted(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (e.Source is BKGridSplitter && ((BKGridSplitter)e.Source).Parent == sender)
            {
                BKGridSplitter sp = (BKGridSplitter)e.Source;
                // determine changes in widths since initial position
                if (sp.ShowsPreview)
                {
                    // The null checks skip a drag that found no pair. The clamping and
                    // SetStarWidth below read actualWidthLeft and actualWidthRight after this
                    // call.
                    if (sp.Orientation == Orientation.Vertical && changingColumnLeft != null && changingColumnRight != null)
                    {
                        Point pt = Mouse.GetPosition(this);
                        double xDelta = pt.X - initialSplitterX;
                        AdjustColumnWidth(xDelta, true);
                        // A negative width is clamped to 0 and the overshoot is moved to the other
                        // side, so the total stays the same. For example, left -20 and right 220
                        // become left 0 and right 200.
                        if (actualWidthLeft < 0)
                        {
                            actualWidthRight += actualWidthLeft;
                            actualWidthLeft = 0;
                        }
                        if (actualWidthRight < 0)
                        {
                            actualWidthLeft += actualWidthRight;
                            actualWidthRight = 0;
                        }
                    }
                    else if (sp.Orientation == Orientation.Horizontal && changingRowAbove != null && changingRowBelow != null)
                    {
                        Point pt = Mouse.GetPosition(this);
                        double yDelta = pt.Y - initialSplitterY;
                        AdjustRowHeight(yDelta, true);
                        // Rows are clamped the same way; for example, above -15 and below 115
                        // become 0 and 100.
                        if (actualHeightAbove < 0)
                        {
                            actualHeightBelow += actualHeightAbove;
                            actualHeightAbove = 0;
                        }
                        if (actualHeightBelow < 0)
                        {
                            actualHeightAbove += actualHeightBelow;
                            actualHeightBelow = 0;
                        }
                    }
                }
                // Called before the star sizes are written back, for every splitter that reaches
                // this point, whether or not a pair was found.
                AfterDraggingSplitter(sp);
                // Only definitions whose InitialUnit is Star get a star size. A preview drag
                // passes the pixel width computed above, while a live drag passes the column's
                // current Width value.
                if (changingColumnLeft != null && changingColumnLeft.InitialUnit == GridUnitType.Star)
                {
                    if (sp.ShowsPreview)
                    {
                        SetStarWidth(changingColumnLeft, actualWidthLeft);
                    }
                    else
                    {
                        SetStarWidth(changingColumnLeft, changingColumnLeft.Width.Value);
                    }
                }
                if (changingColumnRight != null && changingColumnRight.InitialUnit == GridUnitType.Star)
                {
                    if (sp.ShowsPreview)
                    {
                        SetStarWidth(changingColumnRight, actualWidthRight);
                    }
                    else
                    {
                        SetStarWidth(changingColumnRight, changingColumnRight.Width.Value);
                    }
                }
                // Rows are written back the same way as columns.
                if (changingRowAbove != null && changingRowAbove.InitialUnit == GridUnitType.Star)
                {
                    if (sp.ShowsPreview)
                    {
                        SetStarHeight(changingRowAbove, actualHeightAbove);
                    }
                    else
                    {
                        SetStarHeight(changingRowAbove, changingRowAbove.Height.Value);
                    }
                }
                if (changingRowBelow != null && changingRowBelow.InitialUnit == GridUnitType.Star)
                {
                    if (sp.ShowsPreview)
                    {
                        SetStarHeight(changingRowBelow, actualHeightBelow);
                    }
                    else
                    {
                        SetStarHeight(changingRowBelow, changingRowBelow.Height.Value);
                    }
                }
                // clean up event handlers
                if (changingColumnLeft != null && changingColumnRight != null)
                {
                    // A new delegate for the same method and target removes the one added at drag
                    // start, because delegates compare equal by target and method. Clearing the
                    // references means a later drag on an edge splitter finds null instead of a
                    // stale pair.
                    RemoveHandler(Thumb.DragDeltaEvent, new RoutedEventHandler(OnSplitterDragDelta));
                    changingColumnLeft.IsSplitterResized = false;
                    changingColumnRight.IsSplitterResized = false;
                    changingColumnLeft = null;
                    changingColumnRight = null;
                }
                if (changingRowAbove != null && changingRowBelow != null)
                {
                    RemoveHandler(Thumb.DragDeltaEvent, new RoutedEventHandler(OnSplitterDragDelta));
                    changingRowAbove.IsSplitterResized = false;
                    changingRowBelow.IsSplitterResized = false;
                    changingRowAbove = null;
                    changingRowBelow = null;
                }
                // reset initial values
                initialFractionOfStarsAbove = 0;
                initialFractionOfStarsBelow = 0;
                initialFractionOfStarsLeft = 0;
                initialFractionOfStarsRight = 0;
                // These sums are built with += at drag start, so they must be zero before the next
                // drag begins.
                initialSumOfStarsX = 0;
                initialSumOfStarsY = 0;
                splitDragInProgress = false;
            }
        }
        #endregion splitters
        #endregion handlers
    }
}
