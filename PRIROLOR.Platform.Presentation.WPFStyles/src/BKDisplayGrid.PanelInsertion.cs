/*
 * Rearranges panels in a grid whose row and column definitions alternate between content tracks at
 * even indices and splitter tracks at odd ones, so each structural change inserts or removes
 * definitions in pairs and moves children by two or four. Insertion and split methods add
 * definitions, divide the persisted size of the affected track, then walk the children to stretch
 * spans that cross the cut and shift those after it. Removal methods fold a content track into a
 * neighbour and shrink spans back. Placement goes through the Initial row, column and span values.
 * The insertion and split entry points end with PrepareSelectionState, and the removal methods end
 * by setting minimum sizes and calling CreateSplitters.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	public partial class BKDisplayGrid : BKGridBase
	{
	    /// <summary>
	    /// CLR wrapper over the routed event PanelsRearrangedEvent: subscriptions go into the
	    /// element's routed handler store rather than into a delegate field, so handlers run when
	    /// that routed event reaches this grid.
	    /// </summary>
	    public event RoutedEventHandler PanelsRearranged
	    {
	        add { AddHandler(PanelsRearrangedEvent, value); }
	        remove { RemoveHandler(PanelsRearrangedEvent, value); }
	    }

	    /// <summary>
	    /// row is the index of a horizontal splitter track, with its neighbouring content rows at
	    /// row - 1 and row + 1, and the new panel ends up in freshly inserted tracks there, across
	    /// columnSpan columns from column. Which layout is built depends on whether another
	    /// horizontal splitter shares that row outside the panel's column range.
	    /// </summary>
	    private void InsertPanelAtHorizontalSplitter(BKPanelBase panel, int row, int column, int columnSpan)
	    {
	        // Becomes true when a horizontal BKGridSplitter in the same row starts left of column
	        // or right of column + columnSpan. This scan reads the live Grid row and column, not
	        // the Initial values used further down.
	        var hasSibling = false;
	        foreach (UIElement child in Children)
	        {
	            var childRow = GetRow(child);
	            var childCol = GetColumn(child);
	            if (child is BKGridSplitter && ((BKGridSplitter)child).Orientation == Orientation.Horizontal)
	            {
	                if (childRow == row)
	                {
	                    var childCols = childCol;
	                    if (childCols < column || childCols > (column + columnSpan))
	                    {
	                        hasSibling = true;
	                    }
	                }
	            }
	        }
	        // With such a sibling, four tracks are inserted (splitter, new row, splitter, new
	        // row), each neighbour gives a third to its own new row, and the panel spans the
	        // middle three. Otherwise only a splitter and one new row are inserted, and both
	        // neighbours feed that row.
	        if (hasSibling)
	        {
	            // Need to add two rows, above and below. First calculate the heights.
	            var newRow1 = new BKRowDefinition();
	            var newRow2 = new BKRowDefinition();

	            newRow1.InitialUnit = GridUnitType.Star;
	            newRow2.InitialUnit = GridUnitType.Star;

                // Grab the original rows
	            var originalTopRow = (BKRowDefinition)RowDefinitions[row - 1];
	            // Both neighbours are held by reference, so they can still be updated and passed
	            // to SetStarHeight after the inserts below shift their indices.
	            var originalLowerRow = (BKRowDefinition)RowDefinitions[row + 1];

	            // Each new row takes a rounded third of its neighbour, less one unit of height,
	            // and the neighbour keeps the rest, less one more. A top row of height 300 and 30
	            // percent yields a new row of 99 and 10 and leaves the top row at 200 and 20, so
	            // together they hold 299.
	            newRow1.PersistedPercentage = Math.Round(originalTopRow.PersistedPercentage / 3);
	            newRow1.PersistedHeight = Math.Round(originalTopRow.PersistedHeight / 3) - 1;

	            originalTopRow.PersistedPercentage = originalTopRow.PersistedPercentage - (Math.Round(originalTopRow.PersistedPercentage / 3));
	            originalTopRow.PersistedHeight = originalTopRow.PersistedHeight - newRow1.PersistedHeight - 1;

	            newRow2.PersistedPercentage = Math.Round(originalLowerRow.PersistedPercentage / 3);
	            newRow2.PersistedHeight = Math.Round(originalLowerRow.PersistedHeight / 3) - 1;

	            originalLowerRow.PersistedPercentage = originalLowerRow.PersistedPercentage - (Math.Round(originalLowerRow.PersistedPercentage / 3));
	            originalLowerRow.PersistedHeight = originalLowerRow.PersistedHeight - newRow2.PersistedHeight - 1;

                // Add the new rows
	            BKRowDefinition newColumn = new BKRowDefinition();
	            BKRowDefinition newColumn2 = new BKRowDefinition();
	            newColumn.IsSplitter = true;
	            newColumn2.IsSplitter = true;
	            // Inserting each at the same index in reverse order leaves row = splitter, row + 1
	            // = newRow1, row + 2 = splitter and row + 3 = newRow2, with the original splitter
	            // pushed to row + 4 and the lower neighbour to row + 5. Only the four content rows
	            // get a star height afterwards.
	            RowDefinitions.Insert(row, newRow2);
	            RowDefinitions.Insert(row, newColumn2);
	            RowDefinitions.Insert(row, newRow1);
	            RowDefinitions.Insert(row, newColumn);

                // Now recalculate the percentages/heights of the new and original rows
                // Match heights to percentages, will let everything resize just be calculations from now on.
	            SetStarHeight(originalTopRow, originalTopRow.PersistedHeight);
                SetStarHeight(newRow1, newRow1.PersistedHeight);
                SetStarHeight(originalLowerRow, originalLowerRow.PersistedHeight);
                SetStarHeight(newRow2, newRow2.PersistedHeight);
                
                // Go through and recalculate Spans spanning over the width where the insertion is happening
                foreach (UIElement child in Children)
	            {
	                // Splitter children are skipped. Each other child is classified by its Initial
	                // values: a child wholly left of column, or starting right of column +
	                // columnSpan, lies beside the insertion and has its row span stretched over
	                // the new tracks instead of being cut by them.
	                if (ChildIsNotSplitter(child))
	                {
	                    var childrenRow = GetInitialRow(child);
	                    var childrenCol = GetInitialColumn(child);
	                    var childrenRowSpan = GetInitialRowSpan(child);
	                    var childrenColSpan = GetInitialColumnSpan(child);

                        // Test if the child starts before the new column
		                if ((childrenCol < column && (childrenCol + childrenColSpan < column)) 
                            || childrenCol > (column + columnSpan))
		                {
                            // Test if child is above the horizontal split
		                    if (childrenRow < row && (childrenRow + childrenRowSpan == row))
		                    {
                                // A child beside the insertion that ends on the top neighbour (row
                                // 2 span 3 with row 5, since 2 + 3 = 5) grows by two to take in
                                // the splitter and newRow1. One that crosses the split row grows
                                // by four to cover all inserted tracks.
                                SetInitialRowSpan(child, childrenRowSpan + 2);
		                    }
		                    else if (childrenRow < row && (childrenRow + childrenRowSpan > row))
		                    {
                                SetInitialRowSpan(child, childrenRowSpan + 4);
		                    }
                            // Then test if the child is below the horizontal split
		                    else if (childrenRow == (row + 1))
		                    {
		                        // A child starting on the lower neighbour moves down two onto
		                        // newRow2 and grows by two, so it still reaches the lower
		                        // neighbour, which is now at row + 5. Anything further down moves
		                        // by the full four.
		                        SetInitialRow(child, (childrenRow + 2));
		                        SetInitialRowSpan(child, childrenRowSpan + 2);
		                    }
		                    else if (childrenRow > row)
		                    {
		                        SetInitialRow(child, (childrenRow + 4));
		                    }
		                }
                        // If we get here, the child we are in between two columns
		                else
		                {
		                    // Inside the column range only children below the split move. Those
		                    // above keep their indices because every insertion happens at or after
		                    // row.
		                    if (childrenRow > row)
		                    {
                                SetInitialRow(child, (childrenRow + 4));
		                    }
		                }

		                // If the panel is already a child, SetRowsAndColumnsToFill runs on it
		                // here. Its placement is still overwritten by the assignments that follow
		                // the loop.
		                if (child == panel)
		                {
		                    SetRowsAndColumnsToFill(panel);
		                }
	                }
	            }

                // Now actually set the new panel into position.
                SetInitialColumn(panel, column);
                SetInitialColumnSpan(panel, columnSpan);
                // newRow1 is at row + 1, and a span of 3 covers newRow1, the inner splitter and
                // newRow2.
                SetInitialRow(panel, (row + 1));
                SetInitialRowSpan(panel, 3);
	        }
	        else
	        {
                // Need to add one row between. First calculate the heights.
                // Create a new row
	            var newRow1 = new BKRowDefinition();
	            newRow1.InitialUnit = GridUnitType.Star;

	            // Each neighbour gives a rounded third to the new row. A top row of 300 high and
	            // 30 percent and a lower row of 600 and 60 give the new row 299 and 30, while the
	            // top keeps 199 and 20 and the lower keeps 400 and 40. Unlike the top row, the
	            // lower row loses no extra unit.
	            var originalTopRow = (BKRowDefinition)RowDefinitions[row - 1];
	            var originalLowerRow = (BKRowDefinition)RowDefinitions[row + 1];

                // Calculate the percentages/heights of the new and original rows
	            newRow1.PersistedPercentage = Math.Round(originalTopRow.PersistedPercentage / 3) + Math.Round(originalLowerRow.PersistedPercentage / 3);
	            newRow1.PersistedHeight = Math.Round(originalTopRow.PersistedHeight / 3) + Math.Round(originalLowerRow.PersistedHeight / 3) - 1;

	            originalTopRow.PersistedPercentage = originalTopRow.PersistedPercentage - Math.Round(originalTopRow.PersistedPercentage / 3);
	            originalTopRow.PersistedHeight = originalTopRow.PersistedHeight - Math.Round(originalTopRow.PersistedHeight / 3) - 1;

	            originalLowerRow.PersistedPercentage = originalLowerRow.PersistedPercentage - Math.Round(originalLowerRow.PersistedPercentage / 3);
	            originalLowerRow.PersistedHeight = originalLowerRow.PersistedHeight - Math.Round(originalLowerRow.PersistedHeight / 3);

                // Add a new row
	            BKRowDefinition newColumn = new BKRowDefinition();
	            newColumn.IsSplitter = true;
	            // After these two inserts, row is the splitter and row + 1 is newRow1. The
	            // original splitter and the lower neighbour move to row + 2 and row + 3.
	            RowDefinitions.Insert(row, newRow1);
	            RowDefinitions.Insert(row, newColumn);


                // Now recalculate the percentages/heights of the new and original rows
                // This will let everything resize just be calculations from now on.
	            SetStarHeight(newRow1, newRow1.PersistedHeight);
	            SetStarHeight(originalTopRow, originalTopRow.PersistedHeight);
	            SetStarHeight(originalLowerRow, originalLowerRow.PersistedHeight);

                // Go through and recalculate Spans spanning over the width where the insertion is happening
                foreach (UIElement child in Children)
	            {
	                if (ChildIsNotSplitter(child))
	                {
	                    var childrenRow = GetInitialRow(child);
	                    var childrenCol = GetInitialColumn(child);
	                    var childrenRowSpan = GetInitialRowSpan(child);
	                    var childrenColSpan = GetInitialColumnSpan(child);

                        // Test if the child starts before the new row
	                    if ((childrenCol < column && (childrenCol + childrenColSpan < column))
		                    || childrenCol > (column + columnSpan))
	                    {
                            // Only needs to be expanded if the row is plainly in between two spans
		                    if (childrenRow < row && (childrenRow + childrenRowSpan > row))
		                    {
		                        // Beside the insertion only a child crossing the split row widens,
		                        // by two. A child ending exactly on the top neighbour keeps its
		                        // span, unlike in the four-track case, and a child below moves
		                        // down two.
		                        SetInitialRowSpan(child, childrenRowSpan + 2);
		                    }
		                    else if (childrenRow > row)
		                    {
		                        SetInitialRow(child, (childrenRow + 2));
		                    }
		                }
                        // If we get here, the child we are in between two columns
		                else
		                {
		                    // Children within the column range only move down two, and only when
		                    // they start below row.
		                    if (childrenRow > row)
		                    {
                                SetInitialRow(child, (childrenRow + 2));
		                    }
		                }

		                if (child == panel)
		                {
		                    SetRowsAndColumnsToFill(panel);
		                }
	                }
	            }

                // Now actually set the new panel into position.
                SetInitialColumn(panel, column);
                SetInitialColumnSpan(panel, columnSpan);
                SetInitialRow(panel, (row + 1));
                // Here the panel fills just the single new row.
                SetInitialRowSpan(panel, 1);
            }

                // Select the new column/let the user move it around directly.
            PrepareSelectionState();
	    }

        /// <summary>
        /// Merges away content columns that bound children on one side only, that is, columns where
        /// children start but none end, or end but none start. Each such column is folded, together
        /// with its splitter, into the neighbour on the side those children extend toward. After
        /// that, a three-track grid whose content all spans the full width collapses to one column,
        /// and minimum widths and splitters are reset.
        /// </summary>
        private void RemoveRedundantColumns()
        {
            if (ColumnDefinitions.Count > 3)
            {
                // Walks content indices from Count - 3 down to 2 in steps of two, so neither the
                // first nor the last column is ever a candidate. Going downward means a
                // RemoveRange at i leaves the indices still to visit untouched. With 7 definitions
                // it visits 4, then 2.
                for (int i = (ColumnDefinitions.Count - 3); i > 0; i -= 2)
                {

                    if (!((BKColumnDefinition)ColumnDefinitions[i]).IsSplitter)
                    {
                        bool hasChildrenToLeft = false;
                        bool hasChildrenToRight = false;

                        // hasChildrenToLeft marks a child starting at i, and hasChildrenToRight
                        // marks a child ending at i (column + span == i + 1). Splitter children
                        // are ignored.
                        foreach (UIElement child in Children)
                        {
                            if (child is GridSplitter || child is BKCrossPointGridSplitter)
                            {
                                continue;
                            }

                            var childColumn = GetInitialColumn(child);
                            var childColSpan = GetInitialColumnSpan(child);

                            if (childColumn == i)
                            {
                                hasChildrenToLeft = true;
                            }
                            if (childColumn + childColSpan == i + 1)
                            {
                                hasChildrenToRight = true;
                            }
                        }

                        // Proceeds only when exactly one flag holds. In that case no child both
                        // starts and ends at i, so a child starting there spans at least three
                        // tracks and can lose two. A span-1 child at i sets both flags and blocks
                        // the merge.
                        if ((!hasChildrenToRight && hasChildrenToLeft) || (!hasChildrenToLeft && hasChildrenToRight))
                        {
                            bool isLeft = false;
                            bool isRight = false;

                            foreach (UIElement child in Children)
                            {
                                if (child is GridSplitter || child is BKCrossPointGridSplitter)
                                {
                                    continue;
                                }

                                var childColumn = GetInitialColumn(child);
                                var childColSpan = GetInitialColumnSpan(child);

                                // isRight and isLeft recompute the flags above under the other
                                // names, so exactly one of them is true here and columnBefore gets
                                // a value.
                                if (childColumn == i)
                                {
                                    isRight = true;
                                }
                                if (childColumn + childColSpan == i + 1)
                                {
                                    isLeft = true;
                                }

                                // A child that starts at i, ends at i, or reaches across both i
                                // and its splitter loses two from its span. A child at column 2
                                // span 5 with i = 4 becomes span 3.
                                if (childColumn == i || childColumn + childColSpan == i + 1 ||
                                    (childColumn < i && (childColumn + childColSpan > i + 1)))
                                {
                                    SetInitialColumnSpan(child, childColSpan - 2);
                                }
                            }

                            foreach (UIElement child in Children)
                            {
                                if (child is GridSplitter || child is BKCrossPointGridSplitter)
                                {
                                    continue;
                                }

                                var childColumn = GetInitialColumn(child);
                                // Children starting after i move left two to follow the removal of
                                // column i and its splitter at i + 1.
                                if (childColumn > i)
                                {
                                    SetInitialColumn(child, childColumn - 2);
                                }
                            }
                            BKColumnDefinition columnBefore = null;

                            // The absorbing neighbour is read before RemoveRange, so i + 2 still
                            // names the next content column. It takes column i's persisted
                            // percentage and width in full.
                            if (isLeft)
                            {
                                columnBefore = ((BKColumnDefinition)ColumnDefinitions[i - 2]);
                            }
                            else if (isRight)
                            {
                                columnBefore = ((BKColumnDefinition)ColumnDefinitions[i + 2]);
                            }

                            columnBefore.PersistedPercentage = columnBefore.PersistedPercentage +
                                                               ((BKColumnDefinition)ColumnDefinitions[i]).PersistedPercentage;
                            columnBefore.PersistedWidth = columnBefore.PersistedWidth +
                                                          ((BKColumnDefinition)ColumnDefinitions[i]).PersistedWidth;

                            // Removes column i and the splitter after it.
                            ColumnDefinitions.RemoveRange(i, 2);

                            // A visible, expanded pixel neighbour gets its new width set directly.
                            // Any other case goes through AssignPersistedWidthToWidth instead.
                            if (columnBefore.InitialUnit == GridUnitType.Pixel && columnBefore.IsVisible &&
                                columnBefore.IsExpanded)
                            {
                                SetPixelWidth(columnBefore, columnBefore.PersistedWidth);
                            }
                            else
                            {
                                AssignPersistedWidthToWidth();
                            }
                        }
                    }
                }
            }

            // With three definitions left, any content child spanning fewer than three columns
            // means the split is in use. If none does, including when there are no content
            // children at all, every content child is set to span 1 and definitions 1 and 2 are
            // removed.
            if (ColumnDefinitions.Count == 3)
            {
                bool hasNoContent = true;

                foreach (UIElement child in Children)
                {
                    if (child is GridSplitter || child is BKCrossPointGridSplitter)
                    {
                        continue;
                    }

                    if (GetInitialColumnSpan(child) < 3)
                    {
                        hasNoContent = false;
                    }
                }
                if (hasNoContent)
                {
                    foreach (UIElement child in Children)
                    {
                        if (child is GridSplitter || child is BKCrossPointGridSplitter)
                        {
                            continue;
                        }

                        SetInitialColumnSpan(child, 1);
                    }
                    ColumnDefinitions.RemoveRange(1, 2);
                }
            }

            // Need to mark max min sections now.
            for (int i = 0; i < ColumnDefinitions.Count; i++)
            {
                // Splitter columns get a minimum width of 1. Content columns get 72 when
                // HasSingleColumnChild reports true for them and 36 otherwise. Definitions that
                // are not BKColumnDefinition keep their values.
                var split = ColumnDefinitions[i] as BKColumnDefinition;
                if (split != null && split.IsSplitter)
                {
                    split.DefaultMinWidth = 1.0;
                }
                else if (split != null)
                {
                    if (HasSingleColumnChild(i))
                    {
                        split.DefaultMinWidth = 72.0;
                    }
                    else
                    {
                        split.DefaultMinWidth = 36.0;
                    }
                }
            }

            CreateSplitters();
        }

        /// <summary>
        /// Mirrors RemoveRedundantColumns for rows. hasChildrenAbove marks a child starting at row
        /// i and hasChildrenBelow one ending there. When exactly one holds, row i and its splitter
        /// are merged into the row above (i - 2) or the row below (i + 2).
        /// </summary>
        private void RemoveRedundantRows()
        {        
            if (RowDefinitions.Count > 3)
            {
                // Same downward walk over content rows as for columns: with 9 definitions it
                // visits 6, 4 and 2.
                for (int i = (RowDefinitions.Count - 3); i > 0; i -= 2)
                {
                    if (!((BKRowDefinition)RowDefinitions[i]).IsSplitter)
                    {
                        bool hasChildrenAbove = false;
                        bool hasChildrenBelow = false;

                        foreach (UIElement child in Children)
                        {
                            if (child is GridSplitter || child is BKCrossPointGridSplitter)
                            {
                                continue;
                            }

                            var childRow = GetInitialRow(child);
                            var childRowSpan = GetInitialRowSpan(child);

                            if (childRow == i)
                            {
                                hasChildrenAbove = true;
                            }
                            if (childRow + childRowSpan == i + 1)
                            {
                                hasChildrenBelow = true;
                            }
                        }

                        if ((!hasChildrenBelow && hasChildrenAbove) || (!hasChildrenAbove && hasChildrenBelow))
                        {
                            bool isBelow = false;
                            bool isAbove = false;

                            foreach (UIElement child in Children)
                            {
                                if (child is GridSplitter || child is BKCrossPointGridSplitter)
                                {
                                    continue;
                                }

                                var childRow = GetInitialRow(child);
                                var childRowSpan = GetInitialRowSpan(child);

                                if (childRow == i)
                                {
                                    isAbove = true;
                                }
                                if (childRow + childRowSpan == i + 1)
                                {
                                    isBelow = true;
                                }

                                // Example with i = 4: a child at row 4 span 3 (rows 4 to 6)
                                // shrinks to span 1. Because it starts at i it is not shifted, so
                                // after the removal it sits on what was row 6.
                                if (childRow == i || childRow + childRowSpan == i + 1 ||
                                    (childRow < i && (childRow + childRowSpan > i + 1)))
                                {
                                    SetInitialRowSpan(child, childRowSpan - 2);
                                }
                            }

                            foreach (UIElement child in Children)
                            {
                                if (child is GridSplitter || child is BKCrossPointGridSplitter)
                                {
                                    continue;
                                }

                                var childRow = GetInitialRow(child);
                                if (childRow > i)
                                {
                                    SetInitialRow(child, childRow - 2);
                                }
                            }
                            BKRowDefinition rowBefore = null;

                            // rowBefore is read before RemoveRange, so i + 2 is still the content
                            // row after the splitter. It absorbs row i's persisted percentage and
                            // height.
                            if (isBelow)
                            {
                                rowBefore = ((BKRowDefinition)RowDefinitions[i - 2]);
                            }
                            else if (isAbove)
                            {
                                rowBefore = ((BKRowDefinition)RowDefinitions[i + 2]);
                            }

                            rowBefore.PersistedPercentage = (rowBefore.PersistedPercentage) +
                                                            ((BKRowDefinition)RowDefinitions[i]).PersistedPercentage;
                            rowBefore.PersistedHeight = (rowBefore.PersistedHeight) +
                                                        ((BKRowDefinition)RowDefinitions[i]).PersistedHeight;

                            RowDefinitions.RemoveRange(i, 2);

                            // A visible, expanded pixel row keeps a pixel height. Otherwise
                            // AssignPersistedHeightToHeight is called instead.
                            if (rowBefore.InitialUnit == GridUnitType.Pixel && rowBefore.IsVisible &&
                                rowBefore.IsExpanded)
                            {
                                SetPixelHeight(rowBefore, rowBefore.PersistedHeight);
                            }
                            else
                            {
                                AssignPersistedHeightToHeight();
                            }
                        }
                    }
                }
            }
            
            // Same collapse as for columns: if no content child spans fewer than three rows, each
            // is set to span 1 and rows 1 and 2 are removed.
            if (RowDefinitions.Count == 3)
            {
                bool hasNoContent = true;

                foreach (UIElement child in Children)
                {
                    if (child is GridSplitter || child is BKCrossPointGridSplitter)
                    {
                        continue;
                    }

                    if (GetInitialRowSpan(child) < 3)
                    {
                        hasNoContent = false;
                    }
                }
                if (hasNoContent)
                {
                    foreach (UIElement child in Children)
                    {
                        if (child is GridSplitter || child is BKCrossPointGridSplitter)
                        {
                            continue;
                        }

                        SetInitialRowSpan(child, 1);
                    }
                    RowDefinitions.RemoveRange(1, 2);
                }
            }

            // Need to mark max min sections now.
            for (int i = 0; i < RowDefinitions.Count; i++)
            {
                var split = RowDefinitions[i] as BKRowDefinition;
                if (split != null && split.IsSplitter)
                {
                    split.DefaultMinHeight = 1.0;
                }
                else if (split != null)
                {
                    // Splitter rows get a minimum of 1. A content row gets 32 when some
                    // non-splitter child sits in it alone with row span 1, and 16 otherwise. The
                    // search stops at the first such child.
                    var isWideChild = false;
                    foreach (UIElement child in Children)
                    {
                        if (!ChildIsNotSplitter(child))
                        {
                            continue;
                        }

                        var initialRow = GetInitialRow(child);
                        var initialRowSpan = GetInitialRowSpan(child);

                        if (initialRow == i && initialRowSpan == 1)
                        {
                            isWideChild = true;
                            break;
                        }
                    }
                    split.DefaultMinHeight = isWideChild ? 32.0 : 16.0;
                }
            }

            CreateSplitters();
        }

        /// <summary>
        /// Multiplies the persisted percentage of each non-splitter star column by endTotal /
        /// startTotal. It returns the new sum over the visible, expanded ones only. From 80 to 100
        /// the factor is 1.25, so 40 becomes 50. A startTotal of zero gives an infinite or NaN
        /// factor, since double division does not throw. The foreach cast requires every definition
        /// to be a BKColumnDefinition.
        /// </summary>
        private double RescalePercentageColumns(double startTotal, double endTotal)
        {
            var scalingFactor = (endTotal) / startTotal;

            var tally = 0.0;

            foreach (BKColumnDefinition column in ColumnDefinitions)
            {
                if (!column.IsSplitter && column.InitialUnit == GridUnitType.Star)
                {
                    column.PersistedPercentage = column.PersistedPercentage * scalingFactor;
                    if (column.IsVisible && column.IsExpanded)
                    {
                        tally += column.PersistedPercentage;
                    }
                }
            }

            return tally;
        }

        /// <summary>
        /// Unlike the column version, this scales every row, splitters and non-star rows included.
        /// The returned sum covers all non-splitter star rows, whether visible or not.
        /// </summary>
        private double RescalePercentageRows(double startTotal, double endTotal)
        {
            var scalingFactor = (endTotal) / startTotal;

            var tally = 0.0;

            foreach (BKRowDefinition row in RowDefinitions)
            {
                row.PersistedPercentage = row.PersistedPercentage*scalingFactor;
                if (!row.IsSplitter && row.InitialUnit == GridUnitType.Star)
                {
                    tally += row.PersistedPercentage;
                }
            }

            return tally;
        }

        /// <summary>
        /// Moves every child, splitters included, whose Initial column is at or past startingColumn
        /// right by two, which is room for one content track and its splitter. No definitions are
        /// touched here.
        /// </summary>
        private void ShiftChildrenRight(int startingColumn)
        {
            foreach (UIElement child in Children)
            {
                if (GetInitialColumn(child) >= startingColumn)
                {
                    SetInitialColumn(child, GetInitialColumn(child) + 2);
                }
            }
        }

        /// <summary>
        /// Row counterpart: children at or below startingRow move down two.
        /// </summary>
        private void ShiftChildrenDown(int startingRow)
        {
            foreach (UIElement child in Children)
            {
                if (GetInitialRow(child) >= startingRow)
                {
                    SetInitialRow(child, GetInitialRow(child) + 2);
                }
            }
        }

        /// <summary>
        /// Splits the column at index column into a new content column, a splitter and the
        /// original, then fixes up every other child's Initial column and span. row and rowSpan
        /// give the vertical range of the panel being split, which this method skips and leaves for
        /// its caller to place.
        /// </summary>
        private void SplitAndRedistributeChildrenAroundColumnSplitPanel(BKPanelBase panelToSplit, BKPanelBase panelToInsert, int row, int column, int rowSpan)
        {
            BKColumnDefinition columnToSplit = ((BKColumnDefinition)ColumnDefinitions[column]);

            BKColumnDefinition newColumn = new BKColumnDefinition();

            // The new column takes half the width less one and half the percentage, both rounded,
            // and the old column keeps the rest, less one more unit of width. A width of 400 and
            // 25 percent gives 199 and 12 to the new column and leaves 200 and 13, because
            // Math.Round sends 12.5 to the even 12.
            newColumn.PersistedWidth = Math.Round(columnToSplit.PersistedWidth/2) - 1;
            newColumn.PersistedPercentage = Math.Round(columnToSplit.PersistedPercentage / 2);

            columnToSplit.PersistedWidth = columnToSplit.PersistedWidth - newColumn.PersistedWidth - 1;
            columnToSplit.PersistedPercentage = columnToSplit.PersistedPercentage - newColumn.PersistedPercentage;
            
            BKColumnDefinition newSplitter = new BKColumnDefinition();
            newSplitter.IsSplitter = true;
            // Inserting the splitter and then the new column at the same index leaves the new
            // column at column, the splitter at column + 1 and the original at column + 2.
            ColumnDefinitions.Insert(column, newSplitter);
            ColumnDefinitions.Insert(column, newColumn);
            SetStarWidth(newColumn, newColumn.PersistedWidth);
            SetStarWidth(columnToSplit, columnToSplit.PersistedWidth);

            // Go through and recalculate Spans spanning over the width where the insertion is happening
            foreach (UIElement child in Children)
            {
                if (ChildIsNotSplitter(child) && child != panelToSplit)
                {
                    var childrenRow = GetInitialRow(child);
                    var childrenCol = GetInitialColumn(child);
                    var childrenRowSpan = GetInitialRowSpan(child);
                    var childrenColSpan = GetInitialColumnSpan(child);

                    // Test if the child starts above the split point
                    if ((childrenRow < row && (childrenRow + childrenRowSpan < row) || childrenRow > row + rowSpan))
                    {
                        // Beside the split (wholly above it, or starting below row + rowSpan), a
                        // child covering column widens by two across the new pair, and one
                        // starting to its right moves right two.
                        if (childrenCol == column || childrenCol + childrenColSpan == column + 1 ||
                            (childrenCol < column && (childrenCol + childrenColSpan > column + 1)))
                        {
                            // Only needs to be expanded if the column is plainly in between two spans
                            SetInitialColumnSpan(child, childrenColSpan + 2);
                        }
                        else if (childrenCol > column)
                        {
                            SetInitialColumn(child, (childrenCol + 2));
                        }
                    }
                    else
                    {
                        // Children sharing rows with the split panel are never stretched, and only
                        // those right of column move. A child starting exactly at column therefore
                        // stays on the new left column.
                        if (childrenCol > column)
                        {
                            // Just move the child right.
                            SetInitialColumn(child, (childrenCol + 2));
                        }
                    }

                    if (child == panelToInsert)
                    {
                        SetRowsAndColumnsToFill(panelToInsert);
                    }
                }
            }
        }



        /// <summary>
        /// Row counterpart of the column split: the row at index row becomes a new row, a splitter
        /// and then the original. column and columnSpan give the horizontal range of the panel
        /// being split.
        /// </summary>
        private void SplitAndRedistributeChildrenAroundRowSplitPanel(BKPanelBase panelToSplit, BKPanelBase panelToInsert, int row, int column,
                int columnSpan)
        {
            BKRowDefinition rowToSplit = ((BKRowDefinition)RowDefinitions[row]);

            BKRowDefinition newRow = new BKRowDefinition();

            // Halving works as for columns: a height of 300 and 50 percent gives the new row 149
            // and 25 and leaves the old row 150 and 25.
            newRow.PersistedHeight = Math.Round(rowToSplit.PersistedHeight / 2) - 1;
            newRow.PersistedPercentage = Math.Round(rowToSplit.PersistedPercentage /2);

            rowToSplit.PersistedHeight = rowToSplit.PersistedHeight - newRow.PersistedHeight - 1;
            rowToSplit.PersistedPercentage = rowToSplit.PersistedPercentage - newRow.PersistedPercentage;

            BKRowDefinition newSplitter = new BKRowDefinition();
            newSplitter.IsSplitter = true;
            RowDefinitions.Insert(row, newSplitter);
            RowDefinitions.Insert(row, newRow);
            SetStarHeight(newRow, newRow.PersistedHeight);
            SetStarHeight(rowToSplit, rowToSplit.PersistedHeight);

            // Go through and recalculate Spans spanning over the width where the insertion is happening
            foreach (UIElement child in Children)
            {
                if (ChildIsNotSplitter(child) && child != panelToSplit)
                {
                    var childrenRow = GetInitialRow(child);
                    var childrenCol = GetInitialColumn(child);
                    var childrenRowSpan = GetInitialRowSpan(child);
                    var childrenColSpan = GetInitialColumnSpan(child);

                    // Test if the child starts before the new row
                    if ((childrenCol < column && (childrenCol + childrenColSpan < column)) ||
                        (childrenCol > (column + columnSpan)))
                    {
                        // Only needs to be expanded if the row is plainly in between two spans
                        if (childrenRow == row || childrenRow + childrenRowSpan == row + 1 ||
                            (childrenRow < row && (childrenRow + childrenRowSpan > row + 1)))
                        {
                            // A child beside the split that starts at, ends at or crosses row
                            // widens by two. One that lies entirely below moves down two.
                            SetInitialRowSpan(child, childrenRowSpan + 2);
                        }
                        else if (childrenRow > row)
                        {
                            SetInitialRow(child, (childrenRow + 2));
                        }
                    }
                    else
                    {
                        // Children overlapping the split panel's columns only move down, and only
                        // when they start below row.
                        if (childrenRow > row)
                        {
                            SetInitialRow(child, (childrenRow + 2));
                        }
                    }

                    if (child == panelToInsert)
                    {
                        SetRowsAndColumnsToFill(panelToInsert);
                    }
                }
            }
        }

        /// <summary>
        /// Puts panelToInsert in the leftmost column of panelToSplit, over the same rows. A span of
        /// 3 or more lets the panel give up its first column and splitter without new tracks: a
        /// panel at column 2 span 5 becomes column 4 span 3 and the new panel sits at 2. Smaller
        /// spans need a new column from SplitAndRedistributeChildrenAroundColumnSplitPanel.
        /// </summary>
        private void SplitPanelAndInsertNewPanelLeft(BKPanelBase panelToSplit, BKPanelBase panelToInsert)
        {
            var row = GetInitialRow(panelToSplit);
            var column = GetInitialColumn(panelToSplit);
            var rowSpan = GetInitialRowSpan(panelToSplit);
            var columnSpan = GetInitialColumnSpan(panelToSplit);

            if (columnSpan > 2)
            {
                // The panel we are splitting is wide enough that we just need to shorten it by one column and insert our new panel
                SetRowsAndColumnsToFill(panelToInsert);
                SetInitialColumn(panelToSplit, column + 2);
                SetInitialColumnSpan(panelToSplit, columnSpan - 2);
                SetInitialRow(panelToInsert, row);
                SetInitialRowSpan(panelToInsert, rowSpan);
                SetInitialColumn(panelToInsert, column);
                SetInitialColumnSpan(panelToInsert, 1);
            }
            else
            {
                // The helper skips panelToSplit, so it is moved here, two to the right onto its
                // original track at column + 2. The new panel takes the new column at column.
                SplitAndRedistributeChildrenAroundColumnSplitPanel(panelToSplit, panelToInsert, row, column, rowSpan);

                SetInitialColumn(panelToSplit, column + 2);
                SetInitialRow(panelToInsert, row);
                SetInitialRowSpan(panelToInsert, rowSpan);
                SetInitialColumn(panelToInsert, column);
                SetInitialColumnSpan(panelToInsert, 1);
            }

            // Select the new column/let the user move it around directly.
            PrepareSelectionState();
        }

        /// <summary>
        /// Puts panelToInsert in the rightmost column of panelToSplit. With a span of 3 or more the
        /// panel drops its last two tracks and the new panel takes the last one: column 2 span 5
        /// becomes span 3, and the new panel goes to 2 + 5 - 1 = 6.
        /// </summary>
        private void SplitPanelAndInsertNewPanelRight(BKPanelBase panelToSplit, BKPanelBase panelToInsert)
        {
            var row = GetInitialRow(panelToSplit);
            var column = GetInitialColumn(panelToSplit);
            var rowSpan = GetInitialRowSpan(panelToSplit);
            var columnSpan = GetInitialColumnSpan(panelToSplit);

            if (columnSpan > 2)
            {
                // The panel we are splitting is wide enough that we just need to shorten it by one column and insert our new panel
                SetRowsAndColumnsToFill(panelToInsert);
                SetInitialColumnSpan(panelToSplit, columnSpan - 2);
                SetInitialRow(panelToInsert, row);
                SetInitialRowSpan(panelToInsert, rowSpan);
                SetInitialColumn(panelToInsert, column + columnSpan - 1);
                SetInitialColumnSpan(panelToInsert, 1);
            }
            else
            {
                // panelToSplit is not moved after the split, so it now sits on the new column at
                // column. The new panel takes the original track at column + 2.
                SplitAndRedistributeChildrenAroundColumnSplitPanel(panelToSplit, panelToInsert, row, column, rowSpan);

                SetInitialRow(panelToInsert, row);
                SetInitialRowSpan(panelToInsert, rowSpan);
                SetInitialColumn(panelToInsert, column + 2);
                SetInitialColumnSpan(panelToInsert, 1);
            }

            

            // Select the new column/let the user move it around directly.
            PrepareSelectionState();
        }

        /// <summary>
        /// Row counterpart of the left insertion: the new panel takes the top row of panelToSplit
        /// across its columns. A panel of three or more rows is shortened from the top, and a
        /// smaller one gets a new row inserted above it.
        /// </summary>
        private void SplitPanelAndInsertNewPanelTop(BKPanelBase panelToSplit, BKPanelBase panelToInsert)
        {
            var row = GetInitialRow(panelToSplit);
            var column = GetInitialColumn(panelToSplit);
            var rowSpan = GetInitialRowSpan(panelToSplit);
            var columnSpan = GetInitialColumnSpan(panelToSplit);

            if (rowSpan > 2)
            {
                SetRowsAndColumnsToFill(panelToInsert);
                SetInitialRow(panelToSplit, row + 2);
                SetInitialRowSpan(panelToSplit, rowSpan - 2);
                SetInitialRow(panelToInsert, row);
                SetInitialRowSpan(panelToInsert, 1);
                SetInitialColumn(panelToInsert, column);
                SetInitialColumnSpan(panelToInsert, columnSpan);
            }
            else
            {
                // panelToSplit moves down two onto its original row, now at row + 2, leaving the
                // new row at row to the inserted panel with span 1.
                SplitAndRedistributeChildrenAroundRowSplitPanel(panelToSplit, panelToInsert, row, column, columnSpan);

                SetInitialRow(panelToSplit, row + 2);
                SetInitialRow(panelToInsert, row);
                SetInitialRowSpan(panelToInsert, 1);
                SetInitialColumn(panelToInsert, column);
                SetInitialColumnSpan(panelToInsert, columnSpan);
            }

            // Select the new column/let the user move it around directly.
            PrepareSelectionState();
        }

        /// <summary>
        /// The new panel takes the bottom row of panelToSplit. A panel at row 0 span 3 shrinks to
        /// span 1 and the new panel goes to row 2. A smaller panel stays on the new row at row
        /// while the new panel takes the original at row + 2.
        /// </summary>
        private void SplitPanelAndInsertNewPanelBottom(BKPanelBase panelToSplit, BKPanelBase panelToInsert)
        {
            var row = GetInitialRow(panelToSplit);
            var column = GetInitialColumn(panelToSplit);
            var rowSpan = GetInitialRowSpan(panelToSplit);
            var columnSpan = GetInitialColumnSpan(panelToSplit);

            if (rowSpan > 2)
            {
                SetRowsAndColumnsToFill(panelToInsert);
                SetInitialRowSpan(panelToSplit, rowSpan - 2);
                SetInitialRow(panelToInsert, row + rowSpan - 1);
                SetInitialRowSpan(panelToInsert, 1);
                SetInitialColumn(panelToInsert, column);
                SetInitialColumnSpan(panelToInsert, columnSpan);
            }
            else
            {
                SplitAndRedistributeChildrenAroundRowSplitPanel(panelToSplit, panelToInsert, row, column, columnSpan);

                SetInitialRow(panelToInsert, row + 2);
                SetInitialRowSpan(panelToInsert, 1);
                SetInitialColumn(panelToInsert, column);
                SetInitialColumnSpan(panelToInsert, columnSpan);
            }

            // Select the new column/let the user move it around directly.
            PrepareSelectionState();
        }

        /// <summary>
        /// Exchanges grid position, spans and Associate between the two panels. All eight position
        /// values and both associates are read before any write, because the first writes would
        /// overwrite what the second panel needs. No definitions change, so each panel simply takes
        /// the other's footprint.
        /// </summary>
        private void SwapPanels(BKPanelBase droppedPanel, BKPanelBase targetPanel)
        {
            var droppedPanelRow = GetInitialRow(droppedPanel);
            var droppedPanelColumn = GetInitialColumn(droppedPanel);
            var droppedPanelRowSpan = GetInitialRowSpan(droppedPanel);
            var droppedPanelColumnSpan = GetInitialColumnSpan(droppedPanel);
            var droppedPanelAssociate = droppedPanel.Associate;

            var targetPanelRow = GetInitialRow(targetPanel);
            var targetPanelColumn = GetInitialColumn(targetPanel);
            var targetPanelRowSpan = GetInitialRowSpan(targetPanel);
            var targetPanelColumnSpan = GetInitialColumnSpan(targetPanel);
            var targetPanelAssociate = targetPanel.Associate;

            SetInitialRow(droppedPanel, targetPanelRow);
            SetInitialColumn(droppedPanel, targetPanelColumn);
            SetInitialRowSpan(droppedPanel, targetPanelRowSpan);
            SetInitialColumnSpan(droppedPanel, targetPanelColumnSpan);
            droppedPanel.Associate = targetPanelAssociate;

            SetInitialRow(targetPanel, droppedPanelRow);
            SetInitialColumn(targetPanel, droppedPanelColumn);
            SetInitialRowSpan(targetPanel, droppedPanelRowSpan);
            SetInitialColumnSpan(targetPanel, droppedPanelColumnSpan);
            targetPanel.Associate = droppedPanelAssociate;
        }
    }
}
