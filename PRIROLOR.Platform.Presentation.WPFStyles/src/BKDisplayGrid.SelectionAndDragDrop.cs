/*
 * Handles how panels hosted in the grid are resized, collapsed and rearranged by the user. Row
 * events from the grid's own row definitions trigger rearranging, height squeezing and the
 * conversion of persisted percentages into star heights. Dragging a child BKPanelBase over the
 * grid shows a docking preview. On drop, the panel is swapped with another, split into a target,
 * inserted at a splitter or docked to a whole edge. An edge dock records the panel's old cell in
 * rowToFillAfterClose and its sibling fields, briefly fills that cell while splitters are built,
 * and enters a selection state whose overlay buttons let the user choose which neighbours grow
 * into the vacated cell; the chosen button, or an automatic click when only one choice exists,
 * applies the growth, leaves the selection state, trims redundant rows and columns and raises
 * PanelsRearrangedEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public partial class BKDisplayGrid : BKGridBase
    {
        #region Event Handlers

        /// <summary>
        /// Runs when a row definition reports that it collapsed. The cast throws for a source that
        /// is not a BKRowDefinition. The Parent check ignores rows that belong to other grids whose
        /// events reach this handler.
        /// </summary>
        private void OnRowCollapsed(object sender, RoutedEventArgs e)
        {
            BKRowDefinition bkRow = (BKRowDefinition)e.OriginalSource;
            if (bkRow == null || bkRow.Parent != sender)
                return;

            // Non-splitter rows give up their fixed size and their minimum height, so the
            // collapsed row can shrink; splitter rows keep their height settings.
            if (!bkRow.IsSplitter)
            {
              
                SetAutoHeight(bkRow);
                bkRow.MinHeight = 0;
                
            }
            // While a rearrange is in progress, the collapse is only counted in cuedRows instead
            // of starting another RearrangeChildren pass.
            if (!isRearranging)
                RearrangeChildren();
            else
                cuedRows++;

            SetCanToggleRows();
            UpdateMinHeight();    

            
            // Squeezing is skipped when IsSqueezingHeight is already set, so a collapse raised
            // during a squeeze does not start a nested one.
            if (!IsSqueezingHeight) {
                SqueezeRows();
            }
        }

        /// <summary>
        /// Rearranges when a directly hosted BKPanelBase reports a changed initial unit. Sources
        /// that are not panels, and panels of another grid, are ignored.
        /// </summary>
        private void OnRowInitialUnitChanged(object sender, RoutedEventArgs e)
        {
            if (e.Source is BKPanelBase == false ||
                ((BKPanelBase)e.Source).Parent != sender)
                return;

            RearrangeChildren();
        }

        
        /// <summary>
        /// Reapplies a row's persisted height as a pixel height. This happens only when the grid is
        /// loaded and no splitter drag is running, and only for a visible, expanded, non-splitter
        /// row whose initial unit is Pixel.
        /// </summary>
        private void OnRowPersistedHeightChanged(object sender, RoutedEventArgs e)
        {
            BKRowDefinition bkRow = (BKRowDefinition)e.OriginalSource;
            if (bkRow == null || bkRow.Parent != sender)
                return;

            if (IsLoaded &&
                !splitDragInProgress &&
                 !bkRow.IsSplitter &&
                 bkRow.IsExpanded &&
                 bkRow.IsVisible &&
                 bkRow.InitialUnit == GridUnitType.Pixel
                 )
            {
                // The row must currently be pixel-sized and already laid out at exactly its
                // persisted height; otherwise nothing is set.
                if (bkRow.Height.GridUnitType == GridUnitType.Pixel && bkRow.ActualHeight == bkRow.PersistedHeight)
                    SetPixelHeight(bkRow, bkRow.PersistedHeight);
            
            }
        }

        #endregion

        /// <summary>
        /// Turns each star row's PersistedPercentage into a pixel PersistedHeight and applies it as
        /// a star height. Percentages of collapsed or hidden star rows are taken out of the 100
        /// total, so the visible rows share the whole star space. Example: star rows at 50, 30 and
        /// 20 percent with the last one collapsed give a total of 80. If the two visible rows are
        /// 300 and 200 pixels high, the 500 pixels become Math.Round(312.5) = 312 and
        /// Math.Round(187.5) = 188, because Math.Round rounds halves to even.
        /// </summary>
        private void ResizeStarRowsFromPercentages(BKRowDefinition row)
        {
            // calculate available height
            double availableHeight = 0;
            double pixelStaticHeights = 0;
            double hiddenPercentage = 0;

            foreach (BKRowDefinition persistedRow in RowDefinitions)
            {
                // A shown star row adds its current height to the space to be shared; a hidden or
                // collapsed star row adds its percentage to hiddenPercentage.
                if (persistedRow.IsSplitter == false && persistedRow.InitialUnit == GridUnitType.Star)
                {
                    if (persistedRow.IsVisible && persistedRow.IsExpanded)
                        availableHeight += persistedRow.ActualHeight;
                    else
                        hiddenPercentage += persistedRow.PersistedPercentage;
                }
                else if (persistedRow.IsVisible)
                {
                    // Every other visible row counts as fixed height that the star rows cannot
                    // use, whether it is a splitter, a pixel row or an auto row.
                    pixelStaticHeights += persistedRow.ActualHeight;
                }
            }

            // If every star row is hidden this is 0, but then the later loops change no row, so
            // the division is never reached.
            double totalPercentage = 100 - hiddenPercentage;



            // if the available height is zero, then we need to estimate it
            if (availableHeight == 0 &&
                pixelStaticHeights > 0 &&
                pixelStaticHeights < ActualHeight)
            {
                // When no visible star row has any height, the star space is estimated as the grid
                // height minus the fixed rows, provided the fixed rows leave some room. For
                // example, a grid 600 pixels high with 150 fixed pixels gives 450.
                availableHeight = ActualHeight - pixelStaticHeights;
            }



            // All persisted heights are computed first, from the same availableHeight and
            // totalPercentage, and only then applied in a second pass.
            foreach (BKRowDefinition persitedRow in RowDefinitions)
            {
                if (persitedRow.IsSplitter == false  &&
                    persitedRow.InitialUnit == GridUnitType.Star &&
                    persitedRow.IsVisible      &&
                    persitedRow.IsExpanded)
                    persitedRow.PersistedHeight = Math.Round(availableHeight * persitedRow.PersistedPercentage / totalPercentage);
            }

            // Applies each computed height through SetStarHeight, to the same set of rows chosen
            // by the first pass.
            foreach (BKRowDefinition persitedRow in RowDefinitions)
            {
                if (persitedRow.IsSplitter == false &&
                    persitedRow.InitialUnit == GridUnitType.Star &&
                    persitedRow.IsVisible &&
                    persitedRow.IsExpanded)
                    SetStarHeight(persitedRow, persitedRow.PersistedHeight);
            }
        }


        #region Rearrangment Options

        /// <summary>
        /// Immovable turns off dropping onto the grid. Any other option turns dropping on and also
        /// sets AutoGenerateSplitters to true.
        /// </summary>
        private static void OnRearrangmentOptionsChanged(DependencyObject d,
                                         DependencyPropertyChangedEventArgs e)
        {
            BKDisplayGrid bkDisplayGrid = (BKDisplayGrid)d;
            if (bkDisplayGrid == null)
                return;

            if ((BKRearrangmentOptions)e.NewValue == BKRearrangmentOptions.Immovable)
            {
                bkDisplayGrid.AllowDrop = false;
            }
            else
            {
                bkDisplayGrid.AllowDrop = true;
                bkDisplayGrid.AutoGenerateSplitters = true;
            }
        }

        public BKRearrangmentOptions RearrangmentOptions
        {
            get { return (BKRearrangmentOptions)GetValue(RearrangmentOptionsProperty); }
            set { SetValue(RearrangmentOptionsProperty, value);
                
            }
            
        }

        /// <summary>
        /// Set to true when a rearranging drag enters the grid, and back to false when a swap or a
        /// selection-state choice completes. Only code inside the assembly can set it.
        /// </summary>
        public bool UserIsRearranging
        {
            get { return (bool)GetValue(UserIsRearrangingProperty); }
            internal set { SetValue(UserIsRearrangingProperty, value); }
        }

        /// <summary>
        /// True for every rearrangement option except Immovable, so SwapOnly still accepts drops,
        /// which OnDrop then limits to swaps.
        /// </summary>
        internal bool CanUserRearrange
        {
            get
            {
                if (RearrangmentOptions == BKRearrangmentOptions.Immovable )
                    return false;
                else
                    return true;
            }
        }

        #endregion

        #region IsInUserSelectionState

        /// <summary>
        /// Entering the selection state builds the overlays; leaving it removes them and
        /// regenerates the splitters. Nothing happens while the grid is not loaded.
        /// </summary>
        private static void OnIsInUserSelectionStateChanged(DependencyObject d,
                                                            DependencyPropertyChangedEventArgs e)
        {
            BKDisplayGrid bkDisplayGrid = (BKDisplayGrid)d;
            if (bkDisplayGrid == null || !bkDisplayGrid.IsLoaded)
                return;

            if ((bool)e.NewValue)
                bkDisplayGrid.CreateSelectionOverlays();
            else
            {
                bkDisplayGrid.RemoveSelectionOverlays();
                bkDisplayGrid.CreateSplitters();

            }

        }

        /// <summary>
        /// Readable by anyone but set only inside the assembly. PrepareSelectionState sets it to
        /// true and OverlayButton_Click sets it back to false.
        /// </summary>
        public bool IsInUserSelectionState
        {
            get { return (bool)GetValue(IsInUserSelectionStateProperty); }
            internal set { SetValue(IsInUserSelectionStateProperty, value); }
        }

        /// <summary>
        /// Covers the whole grid with a translucent black shield, then adds the button grid over
        /// the cell that is being refilled.
        /// </summary>
        private void CreateSelectionOverlays()
        {
            // create overlay shield covering all the cells

            overlayShield = new Border();
            overlayShield.Background = new SolidColorBrush(Color.FromArgb(64, 0, 0, 0));
            Grid.SetRow(overlayShield, 0);
            // A span must be at least 1, so an empty definition collection still gives a span of
            // one row or column.
            Grid.SetRowSpan(overlayShield, (Math.Max(RowDefinitions.Count,1)));
            Grid.SetColumn(overlayShield, 0);
            Grid.SetColumnSpan(overlayShield, (Math.Max(ColumnDefinitions.Count, 1)));
            Children.Add(overlayShield);

            CreateOverlayButtonGrid();

        }

        /// <summary>
        /// Builds a grid of 6 columns by 5 rows. The star tracks on the outer edges keep the four
        /// auto columns and three auto rows centred over the vacated cell. Each button sits on the
        /// side of the neighbour it serves: the left-neighbour button at row 2, column 1; the
        /// above-neighbour button along the top; the right one on the right; the below one along
        /// the bottom; and the two share buttons in the centre. A side gets a button only when its
        /// HasExpandableChild check passes.
        /// </summary>
        private void CreateOverlayButtonGrid()
        {

            overlayGrid = new Grid();
            overlayGrid.Background = new SolidColorBrush(Color.FromArgb(96, 0, 0, 0));

            ColumnDefinition colDef = new ColumnDefinition();
            colDef.Width = new GridLength(1, GridUnitType.Star);
            overlayGrid.ColumnDefinitions.Add(colDef);

            RowDefinition rowDef = new RowDefinition();
            rowDef.Height = new GridLength(1, GridUnitType.Star);
            overlayGrid.RowDefinitions.Add(rowDef);


            CreateOverlayGridColumns(4);
            CreateOverlayGridRows(3);



            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(1, GridUnitType.Star);
            overlayGrid.ColumnDefinitions.Add(colDef);

            rowDef = new RowDefinition();
            rowDef.Height = new GridLength(1, GridUnitType.Star);
            overlayGrid.RowDefinitions.Add(rowDef);



            if (HasExpandableChildToTheLeft(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose))
                CreateAndAddOverlayButton(btnExpandRight, 2, 1, 1, 1);
            if (HasExpandableChildAbove(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose))
                CreateAndAddOverlayButton(btnExpandDown, 1, 2, 1, 2);
            if (HasExpandableChildToTheRight(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose))
                CreateAndAddOverlayButton(btnExpandLeft, 2, 4, 1, 1);
            if (HasExpandableChildBelow(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose))
                CreateAndAddOverlayButton(btnExpandUp, 3, 2, 1, 2);
            // Sharing horizontally needs expandable neighbours on both the left and the right;
            // sharing vertically needs them both above and below.
            if (HasExpandableChildToTheLeft(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose) &&
                 HasExpandableChildToTheRight(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose))
                CreateAndAddOverlayButton(btnExpandShareHorizontally, 2, 2, 1, 1);
            if (HasExpandableChildAbove(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose) &&
                 HasExpandableChildBelow(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose))
                CreateAndAddOverlayButton(btnExpandShareVertically, 2, 3, 1, 1);

            // The button grid is positioned with the same initial row, column and span values as
            // the panels, so it lies over the cell that is to be refilled.
            SetInitialRow(overlayGrid, rowToFillAfterClose);
            SetInitialColumn(overlayGrid, columnToFillAfterClose);
            SetInitialRowSpan(overlayGrid, rowSpanToFillAfterClose);
            SetInitialColumnSpan(overlayGrid, columnSpanToFillAfterClose);
            Children.Add(overlayGrid);


            // With exactly one button there is only one possible choice, so it is applied at once
            // by calling the click handler directly, with that button as the sender.
            if (overlayGrid.Children.Count == 1)
                OverlayButton_Click(overlayGrid.Children[0], new RoutedEventArgs());

        }

        /// <summary>
        /// Adds n auto-width columns, each sized by the buttons placed in it.
        /// </summary>
        private void CreateOverlayGridColumns(int n)
        {
            for (int i = 0; i < n; i++)
            {
                ColumnDefinition colDef = new ColumnDefinition();
                colDef.Width = new GridLength(1, GridUnitType.Auto);
                overlayGrid.ColumnDefinitions.Add(colDef);
            }
        }

        /// <summary>
        /// Adds n auto-height rows, each sized by the buttons placed in it.
        /// </summary>
        private void CreateOverlayGridRows(int n)
        {
            for (int i = 0; i < n; i++)
            {
                RowDefinition rowDef = new RowDefinition();
                rowDef.Height = new GridLength(1, GridUnitType.Auto);
                overlayGrid.RowDefinitions.Add(rowDef);
            }
        }

        /// <summary>
        /// Places a button in the overlay grid and subscribes OverlayButton_Click. The buttons are
        /// fields that this code does not recreate, so each subscription here must be undone by
        /// RemoveOverlayButton before the next selection; otherwise one click would run the handler
        /// more than once.
        /// </summary>
        private void CreateAndAddOverlayButton(BKOverlayButton overlayButton, int row, int column, int rowSpan, int columnSpan)
        {
            Grid.SetRow(overlayButton, row);
            Grid.SetRowSpan(overlayButton, rowSpan);
            Grid.SetColumn(overlayButton, column);
            Grid.SetColumnSpan(overlayButton, columnSpan);
            overlayGrid.Children.Add(overlayButton);

            overlayButton.Click += new RoutedEventHandler(OverlayButton_Click);
        }

        /// <summary>
        /// Completes the selection state. It removes the panel pending deletion if that panel is
        /// still a child, grows the neighbours chosen by the clicked button into the vacated cell,
        /// and leaves the selection state. It then calls RemoveRedundantColumns and
        /// RemoveRedundantRows and raises PanelsRearrangedEvent. The sender picks the growth; any
        /// other sender grows nothing but still runs the remaining steps.
        /// </summary>
        private void OverlayButton_Click(object sender, RoutedEventArgs e)
        {
            if (panelToDelete != null)
            {
                if (panelToDelete.Parent == this)
                    Children.Remove(panelToDelete);
                panelToDelete = null;
            }
            if (sender == btnExpandDown)
                ExpandPanelsDown(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose);
            else if (sender == btnExpandLeft)
                ExpandPanelsToTheLeft(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose);
            else if (sender == btnExpandRight)
                ExpandPanelsToTheRight(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose);
            else if (sender == btnExpandUp)
                ExpandPanelsUp(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose);
            else if (sender == btnExpandShareHorizontally)
                DistributeColumnSpaceToNeighbours(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose);
            else if (sender == btnExpandShareVertically)
                DistributeRowSpaceToNeighbours(rowToFillAfterClose, columnToFillAfterClose, rowSpanToFillAfterClose, columnSpanToFillAfterClose);

            IsInUserSelectionState = false;

            RemoveRedundantColumns();
            RemoveRedundantRows();
            UserIsRearranging = false;
            RaiseEvent(new RoutedEventArgs(PanelsRearrangedEvent));
        }

        /// <summary>
        /// Puts a temporary red border in the vacated cell so that CreateSplitters runs with a
        /// child occupying that cell. The border is removed straight afterwards, and the grid
        /// enters the selection state. SetRowsAndColumnsToFill must have recorded the cell before
        /// this runs.
        /// </summary>
        private void PrepareSelectionState()
        {
            dummyPanel = new Border();
            dummyPanel.Background = new SolidColorBrush(Color.FromRgb(255, 0, 0));
            Grid.SetRow(dummyPanel, rowToFillAfterClose);
            Grid.SetRowSpan(dummyPanel, rowSpanToFillAfterClose);
            Grid.SetColumn(dummyPanel, columnToFillAfterClose);
            Grid.SetColumnSpan(dummyPanel, columnSpanToFillAfterClose);
            Children.Add(dummyPanel);

            CreateSplitters();

            Children.Remove(dummyPanel);
            dummyPanel = null;

            IsInUserSelectionState = true;
        }

        /// <summary>
        /// Removes the shield and the button grid when they exist. Each part is checked for null,
        /// so a second call after removal does nothing.
        /// </summary>
        private void RemoveSelectionOverlays()
        {
            if (overlayShield != null)
            {
                if (overlayShield.Parent == this)
                    Children.Remove(overlayShield);
                overlayShield = null;
            }

            if (overlayGrid != null)
            {
                // Every button is detached and unsubscribed before the grid itself is removed,
                // including buttons that were never added.
                RemoveOverlayButton(btnExpandDown);
                RemoveOverlayButton(btnExpandLeft);
                RemoveOverlayButton(btnExpandRight);
                RemoveOverlayButton(btnExpandUp);
                RemoveOverlayButton(btnExpandShareHorizontally);
                RemoveOverlayButton(btnExpandShareVertically);
                Children.Remove(overlayGrid);
                overlayGrid = null;
            }

        }

        /// <summary>
        /// Removes the button only when this overlay grid is its parent, because a button whose
        /// neighbour check failed was never added. Unsubscribing matches handlers by target and
        /// method, so the new delegate removes the earlier one, and it does nothing if none was
        /// added.
        /// </summary>
        private void RemoveOverlayButton(BKOverlayButton overlayButton)
        {
            if (overlayButton.Parent == overlayGrid)
                overlayGrid.Children.Remove(overlayButton);
            overlayButton.Click -= new RoutedEventHandler(OverlayButton_Click);
        }

        /// <summary>
        /// Checks whether the vacated block can be filled from the left. The arithmetic leaves one
        /// column between a neighbour and the block, so a left neighbour ends exactly at column -
        /// 1: a panel at column 0 with span 1 gives 0 + 1 = 1, which matches a block at column 2.
        /// The result is true when at least one such panel lies wholly within the block's rows and
        /// none of them starts above the block and reaches into it, or starts inside it and runs
        /// past its end.
        /// </summary>
        private bool HasExpandableChildToTheLeft(int row, int column, int rowSpan, int columnSpan)
        {
            bool isCollapsable = false;
            bool hasImmovableChildren = false;

            foreach (UIElement child in Children)
            {
                if (child is BKPanelBase)
                {
                    int childInitialRow = GetInitialRow(child);
                    int childInitialColumn = GetInitialColumn(child);
                    int childInitialRowSpan = GetInitialRowSpan(child);
                    int childInitialColumnSpan = GetInitialColumnSpan(child);

                    if (childInitialColumn + childInitialColumnSpan == (column - 1))
                    {
                        if ((childInitialRow >= row) && (childInitialRow + childInitialRowSpan <= (row + rowSpan)))
                            isCollapsable = true;
                        else if ((childInitialRow < row && childInitialRow + childInitialRowSpan > row) ||
                                 (childInitialRow > row && childInitialRow < row + rowSpan && childInitialRow + childInitialRowSpan > row + rowSpan))
                            hasImmovableChildren = true;
                    }
                }
            }
            if (!hasImmovableChildren && isCollapsable)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Mirror of the left check. A right neighbour must start exactly at column + columnSpan +
        /// 1, for example column 4 for a block at column 2 with span 1; the rule for rows is the
        /// same.
        /// </summary>
        private bool HasExpandableChildToTheRight(int row, int column, int rowSpan, int columnSpan)
        {
            bool isCollapsable = false;
            bool hasImmovableChildren = false;

            foreach (UIElement child in Children)
            {
                if (child is BKPanelBase)
                {
                    int childInitialRow = GetInitialRow(child);
                    int childInitialColumn = GetInitialColumn(child);
                    int childInitialRowSpan = GetInitialRowSpan(child);

                    if (childInitialColumn == (column + columnSpan + 1))
                    {
                        if ((childInitialRow >= row) && (childInitialRow + childInitialRowSpan <= (row + rowSpan)))
                            isCollapsable = true;
                        else if ((childInitialRow < row && childInitialRow + childInitialRowSpan > row) ||
                                 (childInitialRow > row && childInitialRow < row + rowSpan && childInitialRow + childInitialRowSpan > row + rowSpan))
                            hasImmovableChildren = true;
                    }
                }
            }

            if (!hasImmovableChildren && isCollapsable)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The same test along rows. A panel above must end exactly at row - 1 and lie within the
        /// block's columns, and no panel on that row may cross the block's left or right edge in
        /// the way defined for the left check.
        /// </summary>
        private bool HasExpandableChildAbove(int row, int column, int rowSpan, int columnSpan)
        {
            bool isCollapsable = false;
            bool hasImmovableChildren = false;

            foreach (UIElement child in Children)
            {
                if (child is BKPanelBase)
                {
                    int childInitialRow = GetInitialRow(child);
                    int childInitialColumn = GetInitialColumn(child);
                    int childInitialRowSpan = GetInitialRowSpan(child);
                    int childInitialColumnSpan = GetInitialColumnSpan(child);

                    if (childInitialRow + childInitialRowSpan == (row - 1))
                    {
                        if ((childInitialColumn >= column) && (childInitialColumn + childInitialColumnSpan <= (column + columnSpan)))
                            isCollapsable = true;
                        else if ((childInitialColumn < column && childInitialColumn + childInitialColumnSpan > column) ||
                                 (childInitialColumn > column && childInitialColumn < column + columnSpan && childInitialColumn + childInitialColumnSpan > column + columnSpan))
                            hasImmovableChildren = true;
                    }
                }
            }
            if (!hasImmovableChildren && isCollapsable)
                return true;
            else
                return false;
        }

        /// <summary>
        /// A panel below must start exactly at row + rowSpan + 1; otherwise the rule matches
        /// HasExpandableChildAbove.
        /// </summary>
        private bool HasExpandableChildBelow(int row, int column, int rowSpan, int columnSpan)
        {
            bool isCollapsable = false;
            bool hasImmovableChildren = false;

            foreach (UIElement child in Children)
            {
                if (child is BKPanelBase)
                {
                    int childInitialRow = GetInitialRow(child);
                    int childInitialColumn = GetInitialColumn(child);
                    int childInitialColumnSpan = GetInitialColumnSpan(child);

                    if (childInitialRow == (row + rowSpan + 1))
                    {
                        if ((childInitialColumn >= column) && (childInitialColumn + childInitialColumnSpan <= (column + columnSpan)))
                            isCollapsable = true;
                        else if ((childInitialColumn < column && childInitialColumn + childInitialColumnSpan > column) ||
                                 (childInitialColumn > column && childInitialColumn < column + columnSpan && childInitialColumn + childInitialColumnSpan > column + columnSpan))
                            hasImmovableChildren = true;
                    }
                }
            }
            if (!hasImmovableChildren && isCollapsable)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Grows each panel directly above the block and within its columns downward over the gap
        /// and the block, adding rowSpan + 1 to its span. Example: a panel at row 0 with span 1,
        /// above a block at row 2 with span 1, gets span 3 and covers rows 0 to 2. Splitters and
        /// the overlay grid are not changed.
        /// </summary>
        private void ExpandPanelsDown(int row, int column, int rowSpan, int columnSpan)
        {
            foreach (UIElement child in Children)
            {
                if (ChildIsNotSplitter(child) && child != overlayGrid)
                {
                    int childInitialRow = GetInitialRow(child);
                    int childInitialColumn = GetInitialColumn(child);
                    int childInitialRowSpan = GetInitialRowSpan(child);
                    int childInitialColumnSpan = GetInitialColumnSpan(child);


                    if ((childInitialRow + childInitialRowSpan == (row - 1)) &&
                        childInitialColumn >= column &&
                        (childInitialColumn + childInitialColumnSpan <= (column + columnSpan)))
                        SetInitialRowSpan(child, childInitialRowSpan + rowSpan + 1);
                }
            }
        }

        /// <summary>
        /// Moves each panel directly right of the block to the block's column and widens it by
        /// columnSpan + 1. Example: a panel at column 4 with span 1, beside a block at column 2
        /// with span 1, moves to column 2 with span 3 and covers columns 2 to 4.
        /// </summary>
        private void ExpandPanelsToTheLeft(int row, int column, int rowSpan, int columnSpan)
        {
            foreach (UIElement child in Children)
            {
                if (ChildIsNotSplitter(child) && child != overlayGrid)
                {
                    int childInitialRow = GetInitialRow(child);
                    int childInitialColumn = GetInitialColumn(child);
                    int childInitialRowSpan = GetInitialRowSpan(child);
                    int childInitialColumnSpan = GetInitialColumnSpan(child);


                    if (childInitialColumn == (column + columnSpan + 1) &&
                        childInitialRow >= row &&
                        ((childInitialRow + childInitialRowSpan) <= row + rowSpan))
                    {
                        SetInitialColumn(child, column);
                        SetInitialColumnSpan(child, childInitialColumnSpan + columnSpan + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Widens each panel that ends directly left of the block by columnSpan + 1 without moving
        /// it. For a block at column 2 with span 1, a panel at column 0 with span 1 gets span 3.
        /// </summary>
        private void ExpandPanelsToTheRight(int row, int column, int rowSpan, int columnSpan)
        {
            foreach (UIElement child in Children)
            {
                if (ChildIsNotSplitter(child) && child != overlayGrid)
                {
                    int childInitialRow = GetInitialRow(child);
                    int childInitialColumn = GetInitialColumn(child);
                    int childInitialRowSpan = GetInitialRowSpan(child);
                    int childInitialColumnSpan = GetInitialColumnSpan(child);


                    if ((childInitialColumn + childInitialColumnSpan) == (column - 1) &&
                         (childInitialRow >= row) &&
                         ((childInitialRow + childInitialRowSpan) <= row + rowSpan))
                        SetInitialColumnSpan(child, childInitialColumnSpan + columnSpan + 1);
                }
            }
        }

        /// <summary>
        /// Moves each panel that starts directly below the block up to the block's row and adds
        /// rowSpan + 1 to its span; it is the vertical counterpart of ExpandPanelsToTheLeft.
        /// </summary>
        private void ExpandPanelsUp(int row, int column, int rowSpan, int columnSpan)
        {
            foreach (UIElement child in Children)
            {
                if (ChildIsNotSplitter(child) && child != overlayGrid)
                {
                    int childInitialRow = GetInitialRow(child);
                    int childInitialColumn = GetInitialColumn(child);
                    int childInitialRowSpan = GetInitialRowSpan(child);
                    int childInitialColumnSpan = GetInitialColumnSpan(child);


                    if ((childInitialRow == (row + rowSpan + 1)) &&
                        (childInitialColumn >= column) &&
                        (childInitialColumn + childInitialColumnSpan <= (column + columnSpan)))
                    {
                        SetInitialRow(child, row);
                        SetInitialRowSpan(child, childInitialRowSpan + rowSpan + 1);
                    }

                }
            }
        }


        #endregion

        #region Drag and Drop

        /// <summary>
        /// Accepts only a BKPanelBase of this grid that is marked as dragging. For such a panel it
        /// sets the move effect, shows the docking preview and flags the user as rearranging. A
        /// panel from elsewhere gets no effect; other data is left to the base handling.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            BKPanelBase myBKPanel = null;
            DataObject data = e.Data as DataObject;
            if (data.GetDataPresent(typeof(BKPanelBase)))
                myBKPanel = data.GetData(typeof(BKPanelBase)) as BKPanelBase;


            if (myBKPanel != null &&
                  myBKPanel.Parent == this &&
                  myBKPanel.IsDragging)
            {

                e.Effects = DragDropEffects.Move;

                showDockTarget = true;
                // Adding an element that already has a parent throws, so the preview is added only
                // when it has none.
                if (BKGridDockingAreaPreview.Parent == null)
                {
                    Children.Add(BKGridDockingAreaPreview);
                    Grid.SetRow(BKGridDockingAreaPreview, 0);
                    Grid.SetColumn(BKGridDockingAreaPreview, 0);
                }

                UserIsRearranging = true;

                e.Handled = true;

            }
            else if (myBKPanel != null)
                e.Effects = DragDropEffects.None;
        }

        protected override void OnDragLeave(DragEventArgs e)
        {
            base.OnDragLeave(e);
        }

        /// <summary>
        /// Unlike OnDragEnter, this requires CanUserRearrange and does not check IsDragging. The
        /// preview is updated on each move.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            BKPanelBase myBKPanel = null;
            DataObject data = e.Data as DataObject;
            if (data.GetDataPresent(typeof(BKPanelBase)))
                myBKPanel = data.GetData(typeof(BKPanelBase)) as BKPanelBase;


            if (myBKPanel != null &&
                  myBKPanel.Parent == this &&
                  CanUserRearrange
                  )
            {

                e.Effects = DragDropEffects.Move;

                UpdateDockingAreaPreview(e);

                e.Handled = true;
            }
            else if (myBKPanel != null)
                e.Effects = DragDropEffects.None;

        }

        /// <summary>
        /// Performs the rearrangement when a panel of this grid is dropped and rearranging is
        /// allowed. The preview is hidden and persisted sizes are updated before any layout change.
        /// The drop point decides between docking to a grid edge and acting on the child under the
        /// pointer. SwapOnly forces the centre case both here and relative to the target panel, so
        /// the only possible result is a swap.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);

            DataObject data = e.Data as DataObject;
            BKPanelBase myBKPanel = data.GetData(typeof(BKPanelBase)) as BKPanelBase;


            BKPanelBase panelBeingMoved = myBKPanel;
            if (myBKPanel != null &&
                panelBeingMoved.Parent == this &&
                CanUserRearrange)
            {
                

                HideDockingAreaPreview();

                UpdatePersistedWidthAndStarSizeBeforeDragging();

                Point dropPosition = e.GetPosition(this);

                BKDockApproachOnDrop dropTargetEdge = DropTargetEdge(dropPosition);
                if (this.RearrangmentOptions == BKRearrangmentOptions.SwapOnly) {
                    dropTargetEdge = BKDockApproachOnDrop.Center;
                }

                // An edge dock adds a new row or column on that edge, then records the panel's
                // current cell, as it stands after the insertion, as the cell to refill. It then
                // moves the panel to span the whole new edge track and enters the selection state,
                // where the user chooses how neighbours fill the old cell.
                switch (dropTargetEdge)
                {

                    case (BKDockApproachOnDrop.Left):
                        CreateNewColumnAtIndex(0);
                        SetRowsAndColumnsToFill(panelBeingMoved);
                        MovePanelTo(panelBeingMoved, 0, 0, RowDefinitions.Count, 1);
                        PrepareSelectionState();
                        break;
                    case (BKDockApproachOnDrop.Top):
                        CreateNewRowAtIndex(0);
                        SetRowsAndColumnsToFill(panelBeingMoved);
                        MovePanelTo(panelBeingMoved, 0, 0, 1, ColumnDefinitions.Count);
                        PrepareSelectionState();
                        break;
                    case (BKDockApproachOnDrop.Right):
                        CreateNewColumnAtIndex(ColumnDefinitions.Count);
                        SetRowsAndColumnsToFill(panelBeingMoved);
                        // After inserting at the end, the new column is the last one, at index
                        // Count - 1; the same holds for the new bottom row.
                        MovePanelTo(panelBeingMoved, 0, ColumnDefinitions.Count - 1, RowDefinitions.Count, 1);
                        PrepareSelectionState();
                        break;
                    case (BKDockApproachOnDrop.Bottom):
                        CreateNewRowAtIndex(RowDefinitions.Count);
                        SetRowsAndColumnsToFill(panelBeingMoved);
                        MovePanelTo(panelBeingMoved, RowDefinitions.Count - 1, 0, 1, ColumnDefinitions.Count);
                        PrepareSelectionState();
                        break;

                    case (BKDockApproachOnDrop.Center):

                        // A drop onto the dragged panel itself, or onto a splitter, does nothing.
                        UIElement childUnderMousePosition = ChildUnderMousePosition(e);
                        if (((data.GetData(typeof(BKPanelBase))) as BKPanelBase) != childUnderMousePosition &&
                            !(childUnderMousePosition is GridSplitter))
                        {
                            BKPanelBase dropTargetPanel;
                            if ((dropTargetPanel = childUnderMousePosition as BKPanelBase) != null)
                            {
                                // The position is taken again, relative to the target panel, to
                                // decide which part of that panel the drop landed on.
                                dropPosition = e.GetPosition(childUnderMousePosition);
                                BKDockApproachOnDrop relativeDropTarget = DropTargetRelativeToChild(dropPosition, dropTargetPanel);
                                if (RearrangmentOptions == BKRearrangmentOptions.SwapOnly) {
                                    relativeDropTarget = BKDockApproachOnDrop.Center;
                                }

                                int newColumn = 0;
                                int newColumnSpan = 1;
                                int newRow = 0;
                                int newRowSpan = 1;

                                switch (relativeDropTarget)
                                {
                                    // Only a swap completes within this method, clearing
                                    // UserIsRearranging and raising PanelsRearrangedEvent; the
                                    // other cases do neither here.
                                    case (BKDockApproachOnDrop.Center):
                                        SwapPanels(panelBeingMoved, dropTargetPanel);
                                        UserIsRearranging = false;
                                        RaiseEvent(new RoutedEventArgs(BKDisplayGrid.PanelsRearrangedEvent, this));
                                        break;
                                    case (BKDockApproachOnDrop.Bottom):
                                        SplitPanelAndInsertNewPanelBottom(dropTargetPanel, panelBeingMoved);
                                        break;
                                    case (BKDockApproachOnDrop.Left):
                                        SplitPanelAndInsertNewPanelLeft(dropTargetPanel, panelBeingMoved);
                                        break;
                                    case (BKDockApproachOnDrop.Right):
                                        SplitPanelAndInsertNewPanelRight(dropTargetPanel, panelBeingMoved);
                                        break;
                                    case (BKDockApproachOnDrop.Top):
                                        SplitPanelAndInsertNewPanelTop(dropTargetPanel, panelBeingMoved);
                                        break;
                                    // Inserts between the target and its left neighbour. The new
                                    // column is the one just left of the target, and the rows run
                                    // from the first to the last common row found; for example, a
                                    // first row of 0 and a last row of 2 give a span of 3.
                                    case (BKDockApproachOnDrop.BetweenLeft):
                                        newColumn = GetInitialColumn(childUnderMousePosition) - 1;
                                        newRow = FindFirstCommonRowForNeighbourLeft(childUnderMousePosition, newColumn);
                                        newRowSpan = FindLastCommonRowForNeighbourLeft(childUnderMousePosition, newColumn) - newRow + 1;
                                        InsertPanelAtVerticalSplitter(panelBeingMoved, newColumn, newRow, newRowSpan);
                                        break;
                                    // Uses the column right after the target's span, so a target
                                    // at column 2 with span 1 gives column 3. The rows are found
                                    // as in the left case.
                                    case (BKDockApproachOnDrop.BetweenRight):
                                        newColumn = GetInitialColumn(childUnderMousePosition) + GetInitialColumnSpan(childUnderMousePosition);
                                        newRow = FindFirstCommonRowForNeighbourRight(childUnderMousePosition, newColumn);
                                        newRowSpan = FindLastCommonRowForNeighbourRight(childUnderMousePosition, newColumn) - newRow + 1;
                                        InsertPanelAtVerticalSplitter(panelBeingMoved, newColumn, newRow, newRowSpan);
                                        break;
                                    // Horizontal counterparts of the two cases above: the row just
                                    // above the target, or just below its span, with the
                                    // neighbour's common columns found in the same way.
                                    case (BKDockApproachOnDrop.BetweenTop):
                                        newRow = GetInitialRow(childUnderMousePosition) - 1;
                                        newColumn = FindFirstCommonColumnForNeighbourAbove(childUnderMousePosition, newRow);
                                        newColumnSpan = FindLastCommonColumnForNeighbourAbove(childUnderMousePosition, newRow) - newColumn + 1;
                                        InsertPanelAtHorizontalSplitter(panelBeingMoved, newRow, newColumn, newColumnSpan);
                                        break;
                                    case (BKDockApproachOnDrop.BetweenBottom):
                                        newRow = GetInitialRow(childUnderMousePosition) + GetInitialRowSpan(childUnderMousePosition);
                                        newColumn = FindFirstCommonColumnForNeighbourBelow(childUnderMousePosition, newRow);
                                        newColumnSpan = FindLastCommonColumnForNeighbourBelow(childUnderMousePosition, newRow) - newColumn + 1;
                                        InsertPanelAtHorizontalSplitter(panelBeingMoved, newRow, newColumn, newColumnSpan);
                                        break;
                                }
                            }
                        }
                        break;
                }

                // Every accepted drop clears the panel's dragging flag, whichever case ran.
                panelBeingMoved.IsDragging = false;
                e.Handled = true;

            }

        }
        
        #endregion

 
        /// <summary>
        /// Records the panel's current cell as the block to refill. The overlay, neighbour checks
        /// and expansion calls all read these four fields.
        /// </summary>
        private void SetRowsAndColumnsToFill(BKPanelBase panel)
        {
            rowToFillAfterClose = GetInitialRow(panel);
            columnToFillAfterClose = GetInitialColumn(panel);
            rowSpanToFillAfterClose = GetInitialRowSpan(panel);
            columnSpanToFillAfterClose = GetInitialColumnSpan(panel);
        }

        /// <summary>
        /// Places the panel by its initial row, column and spans, the same values that the
        /// neighbour checks and expansions read.
        /// </summary>
        private void MovePanelTo(BKPanelBase panel, int row, int column, int rowSpan, int columnSpan)
        {
            SetInitialRow(panel, row);
            SetInitialRowSpan(panel, rowSpan);
            SetInitialColumn(panel, column);
            SetInitialColumnSpan(panel, columnSpan);
        }

        /// <summary>
        /// Does nothing unless the preview is shown. Otherwise it clears the flag, then hides the
        /// preview and removes it from the children if it is one of them.
        /// </summary>
        internal void HideDockingAreaPreview()
        {
            if (showDockTarget)
            {
                showDockTarget = false;

                bool childFound = false;
                foreach (var child in Children)
                {
                    if ((UIElement)child == BKGridDockingAreaPreview)
                    {
                        childFound = true;
                        break;
                    }

                }
                if (childFound)
                {
                    BKGridDockingAreaPreview.Visibility = System.Windows.Visibility.Hidden;
                    Children.Remove(BKGridDockingAreaPreview);
                }
            }
        }

        /// <summary>
        /// Positions the docking preview for the current pointer position. A negative coordinate
        /// means the pointer is left of or above the grid; that hides the preview and clears
        /// showDockTarget, so the rest is skipped.
        /// </summary>
        private void UpdateDockingAreaPreview(DragEventArgs e)
        {
            Point dropPosition = e.GetPosition(this);
            if (dropPosition.X < 0 || dropPosition.Y < 0)
                HideDockingAreaPreview();


            if (showDockTarget)
            {
                DataObject data = e.Data as DataObject;

                bool visible = true;

                BKDockApproachOnDrop dropTargetEdge = DropTargetEdge(dropPosition);
                if (RearrangmentOptions == BKRearrangmentOptions.SwapOnly) {
                    dropTargetEdge = BKDockApproachOnDrop.Center;
                }

                switch (dropTargetEdge)
                {
                    case (BKDockApproachOnDrop.Left):
                     
                        ShowDropTargetLeftEdge();
                        break;
                    case (BKDockApproachOnDrop.Top):
                        ShowDropTargetTopEdge();
                        break;
                    case (BKDockApproachOnDrop.Right):
                        ShowDropTargetRightEdge();
                        break;
                    case (BKDockApproachOnDrop.Bottom):
                        ShowDropTargetBottomEdge();
                        break;
                    // Over a splitter or over another panel, the preview is placed on that child;
                    // over the dragged panel itself, the preview is hidden.
                    case (BKDockApproachOnDrop.Center):

                        UIElement childUnderMousePosition = ChildUnderMousePosition(e);
                        if (((data.GetData(typeof(BKPanelBase))) as BKPanelBase) != childUnderMousePosition)
                        {
                            if (childUnderMousePosition is GridSplitter)
                                ShowDroptargetOnSplitter(childUnderMousePosition as GridSplitter);
                            else if (childUnderMousePosition is BKPanelBase)
                                ShowDroptargetOnChild(childUnderMousePosition, e);
                        }
                        else
                            visible = false;

                        break;
                }

                if (visible)
                    BKGridDockingAreaPreview.Visibility = System.Windows.Visibility.Visible;
                else
                    BKGridDockingAreaPreview.Visibility = Visibility.Hidden;
            }
        }
    }
}
