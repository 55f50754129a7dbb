/*
 * Reshapes a grid whose content columns and rows alternate with splitter definitions (IsSplitter
 * set, counted as one unit of size), so neighbouring content definitions sit two indexes apart.
 * The edge methods lay the docking-area preview as a 32-unit strip along one side of the whole
 * grid. The Distribute methods give a region's space to its neighbours, either by removing a
 * definition pair or by splitting a definition near the region's middle.
 * InsertPanelAtVerticalSplitter carves room for a panel from the columns beside a splitter. Each
 * change sets persisted sizes and percentages, then calls SetStarWidth or SetStarHeight, then
 * re-indexes children's Initial row, column and span values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PRIROLOR.Platform.Presentation.WPFStyles;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public partial class BKDisplayGrid : BKGridBase
    {
        #region methods to recalculate and redistribute sizes and positions of children when Grid is dynamically split into more parts or assimilates less parts than it had before

        /// <summary>
        /// Docks the preview to the left edge as a 32-unit-wide strip with auto height, stretched
        /// vertically, anchored at cell 0,0 and spanning every row and column so the whole left
        /// side is covered whatever the current split.
        /// </summary>
        private void ShowDropTargetLeftEdge()
        {
            // Spans start at 1 because a Grid with no explicit definitions still has one implicit
            // row and column, and WPF rejects a row or column span below 1; counts above 1 replace
            // the default.
            int numberOfRows = 1;
            int numberOfColumns = 1;

            if (RowDefinitions.Count > 1)
            {
                numberOfRows = RowDefinitions.Count;
            }

            if (ColumnDefinitions.Count > 1)
            {
                numberOfColumns = ColumnDefinitions.Count;
            }

            BKGridDockingAreaPreview.HorizontalAlignment = HorizontalAlignment.Left;
            BKGridDockingAreaPreview.VerticalAlignment = VerticalAlignment.Stretch;
            BKGridDockingAreaPreview.Width = 32;
            // NaN is WPF's Auto size, so together with Stretch the strip takes the full height of
            // the spanned cells.
            BKGridDockingAreaPreview.Height = Double.NaN;
            BKGridDockingAreaPreview.Margin = new Thickness(0d);
            // Row, column and both spans are rewritten on every call, so a placement from an
            // earlier call does not carry over.
            Grid.SetRow(BKGridDockingAreaPreview, 0);
            Grid.SetColumn(BKGridDockingAreaPreview, 0);
            Grid.SetRowSpan(BKGridDockingAreaPreview, numberOfRows);
            Grid.SetColumnSpan(BKGridDockingAreaPreview, numberOfColumns);
        }

        /// <summary>
        /// Same placement as the left edge, but anchored to the right side of the full grid span.
        /// </summary>
        private void ShowDropTargetRightEdge()
        {
            int numberOfRows = 1;
            int numberOfColumns = 1;

            if (RowDefinitions.Count > 1)
            {
                numberOfRows = RowDefinitions.Count;
            }

            if (ColumnDefinitions.Count > 1)
            {
                numberOfColumns = ColumnDefinitions.Count;
            }

            BKGridDockingAreaPreview.HorizontalAlignment = HorizontalAlignment.Right;
            BKGridDockingAreaPreview.VerticalAlignment = VerticalAlignment.Stretch;
            BKGridDockingAreaPreview.Width = 32;
            BKGridDockingAreaPreview.Height = Double.NaN;
            BKGridDockingAreaPreview.Margin = new Thickness(0d);
            Grid.SetRow(BKGridDockingAreaPreview, 0);
            Grid.SetColumn(BKGridDockingAreaPreview, 0);
            Grid.SetRowSpan(BKGridDockingAreaPreview, numberOfRows);
            Grid.SetColumnSpan(BKGridDockingAreaPreview, numberOfColumns);
        }

        /// <summary>
        /// Horizontal counterpart: a 32-unit-high strip across the full width at the top, with
        /// Width left as Auto (NaN) so Stretch fills it.
        /// </summary>
        private void ShowDropTargetTopEdge()
        {
            int numberOfRows = 1;
            int numberOfColumns = 1;

            if (RowDefinitions.Count > 1)
            {
                numberOfRows = RowDefinitions.Count;
            }

            if (ColumnDefinitions.Count > 1)
            {
                numberOfColumns = ColumnDefinitions.Count;
            }

            BKGridDockingAreaPreview.HorizontalAlignment = HorizontalAlignment.Stretch;
            BKGridDockingAreaPreview.VerticalAlignment = VerticalAlignment.Top;
            BKGridDockingAreaPreview.Width = Double.NaN;
            BKGridDockingAreaPreview.Height = 32;
            BKGridDockingAreaPreview.Margin = new Thickness(0d);
            Grid.SetRow(BKGridDockingAreaPreview, 0);
            Grid.SetColumn(BKGridDockingAreaPreview, 0);
            Grid.SetRowSpan(BKGridDockingAreaPreview, numberOfRows);
            Grid.SetColumnSpan(BKGridDockingAreaPreview, numberOfColumns);
        }

        /// <summary>
        /// Same as the top strip, but anchored to the bottom of the full grid span.
        /// </summary>
        private void ShowDropTargetBottomEdge()
        {
            int numberOfRows = 1;
            int numberOfColumns = 1;

            if (RowDefinitions.Count > 1)
            {
                numberOfRows = RowDefinitions.Count;
            }

            if (ColumnDefinitions.Count > 1)
            {
                numberOfColumns = ColumnDefinitions.Count;
            }

            BKGridDockingAreaPreview.HorizontalAlignment = HorizontalAlignment.Stretch;
            BKGridDockingAreaPreview.VerticalAlignment = VerticalAlignment.Bottom;
            BKGridDockingAreaPreview.Width = Double.NaN;
            BKGridDockingAreaPreview.Height = 32;
            BKGridDockingAreaPreview.Margin = new Thickness(0d);
            Grid.SetRow(BKGridDockingAreaPreview, 0);
            Grid.SetColumn(BKGridDockingAreaPreview, 0);
            Grid.SetRowSpan(BKGridDockingAreaPreview, numberOfRows);
            Grid.SetColumnSpan(BKGridDockingAreaPreview, numberOfColumns);
        }

        /// <summary>
        /// Gives the columns of the region at (row, column, rowSpan, columnSpan) to the columns
        /// around it. If the region spans every row, its content column and the following splitter
        /// are removed. If it is one column wide, a new column and splitter are inserted in front
        /// of it. Otherwise the method finds the point nearest the middle of the region's width and
        /// either reuses a splitter within 32 units of it or splits the column that crosses it.
        /// Neighbour children in the same row band are then stretched over the freed columns.
        /// </summary>
        private void DistributeColumnSpaceToNeighbours(int row, int column, int rowSpan, int columnSpan)
        {
            //If outer
            if (rowSpan == RowDefinitions.Count)
            {
                // Outer case: the region spans all rows, so its content column can be dropped
                // outright; content columns must exist at column - 2 and column + 2, otherwise the
                // indexer throws.
                BKColumnDefinition columnDefinition1 = (BKColumnDefinition)ColumnDefinitions[column - 2];
                BKColumnDefinition columnDefinition2 = (BKColumnDefinition)ColumnDefinitions[column + 2];
                BKColumnDefinition columnDefinition3 = (BKColumnDefinition)ColumnDefinitions[column];

                // The removed column's width goes half to each side, plus one unit on the left for
                // the splitter that disappears with it. For a width of 101, the left gains 50 + 1
                // = 51 and the right gains 51, totalling 102 = 101 + 1.
                columnDefinition1.PersistedWidth = columnDefinition1.PersistedWidth + Math.Floor(columnDefinition3.PersistedWidth / 2) + 1;
                columnDefinition2.PersistedWidth = columnDefinition2.PersistedWidth + Math.Ceiling(columnDefinition3.PersistedWidth / 2);

                // Percentages are split evenly with no rounding, so the two neighbours keep the
                // removed column's full percentage between them.
                columnDefinition1.PersistedPercentage = columnDefinition1.PersistedPercentage + columnDefinition3.PersistedPercentage / 2;
                columnDefinition2.PersistedPercentage = columnDefinition2.PersistedPercentage + columnDefinition3.PersistedPercentage / 2;

                // Removing columnDefinition3 shifts later definitions left, so index column now
                // holds the splitter that followed it; the second Remove deletes that splitter and
                // leaves columnDefinition2 at index column.
                ColumnDefinitions.Remove(columnDefinition3);
                ColumnDefinitions.Remove(ColumnDefinitions[column]);

                SetStarWidth(columnDefinition1, columnDefinition1.PersistedWidth);
                SetStarWidth(columnDefinition2, columnDefinition2.PersistedWidth);

                // Two definitions are gone, so each non-splitter child starting to the right of
                // the removed column moves two indexes left; spans are left unchanged.
                foreach (UIElement child in this.Children)
                {
                    if (ChildIsNotSplitter(child))
                    {
                        int gridColumn = BKGridBase.GetInitialColumn(child);

                        if (gridColumn > column)
                        {
                            BKGridBase.SetInitialColumn(child, gridColumn - 2);
                        }
                    }
                }
            }
            else
            {
                if (columnSpan == 1)//This one is already in focus, but we need to dock it to some other part
                {
                    // Single-column region: a new content column and splitter are inserted in
                    // front of the original, which ends up at column + 2 after the two inserts.
                    BKColumnDefinition originalColumnDefinition = (BKColumnDefinition)ColumnDefinitions[column];
                    BKColumnDefinition newColumnDefinition = new BKColumnDefinition();
                    BKColumnDefinition newColumnSpliterDefinition = new BKColumnDefinition();

                    newColumnDefinition.InitialUnit = GridUnitType.Star;

                    newColumnDefinition.PersistedPercentage = originalColumnDefinition.PersistedPercentage / 2;
                    // The width is halved, with one unit given up for the new splitter. For a
                    // width of 200, the new column gets round(100) - 1 = 99 and the original keeps
                    // 200 - 99 - 1 = 100, so 99 + 1 + 100 equals the old 200.
                    newColumnDefinition.PersistedWidth = Math.Round(originalColumnDefinition.PersistedWidth / 2) - 1;

                    // Subtracting rather than halving again keeps the two percentages summing to
                    // the original value.
                    originalColumnDefinition.PersistedPercentage = originalColumnDefinition.PersistedPercentage - newColumnDefinition.PersistedPercentage;
                    originalColumnDefinition.PersistedWidth = originalColumnDefinition.PersistedWidth - newColumnDefinition.PersistedWidth - 1;

                    newColumnSpliterDefinition.IsSplitter = true;

                    // Both inserts use the same index, so the later insert lands first: new column
                    // at column, new splitter at column + 1, original at column + 2.
                    ColumnDefinitions.Insert(column, newColumnSpliterDefinition);
                    ColumnDefinitions.Insert(column, newColumnDefinition);

                    // SetStarWidth receives the persisted widths just computed, so the sizes have
                    // to be settled before these calls.
                    SetStarWidth(newColumnDefinition, newColumnDefinition.PersistedWidth);
                    SetStarWidth(originalColumnDefinition, originalColumnDefinition.PersistedWidth);

                    // Re-index children so they keep pointing at the same definitions after the
                    // two inserts. Only the Initial attached values are read and written here, and
                    // splitter children are skipped.
                    foreach (UIElement child in this.Children)
                    {
                        if (ChildIsNotSplitter(child))
                        {
                            int gridRow = BKGridBase.GetInitialRow(child);
                            int gridColumn = BKGridBase.GetInitialColumn(child);
                            int gridRowSpan = BKGridBase.GetInitialRowSpan(child);
                            int gridColumnSpan = BKGridBase.GetInitialColumnSpan(child);

                            // Children whose rows fall before row or after row + rowSpan by these
                            // comparisons: one covering index column grows by 2 to take the
                            // inserted pair, and one further right moves 2 to the right.
                            if ((gridRow < row && (gridRow + gridRowSpan) < row) || gridRow > (row + rowSpan))
                            {
                                if (gridColumn <= column && (gridColumn + gridColumnSpan) >= column)
                                {
                                    BKGridBase.SetInitialColumnSpan(child, gridColumnSpan + 2);
                                }
                                else if (gridColumn > column)
                                {
                                    BKGridBase.SetInitialColumn(child, gridColumn + 2);
                                }
                            }
                            else if (gridRow == row && gridRowSpan == rowSpan)
                            {
                                // Same row band as the region: a child whose span ends at column -
                                // 1, the splitter left of the region, grows by 2 over the new
                                // column and splitter.
                                if (gridColumn + gridColumnSpan == column - 1)
                                {
                                    BKGridBase.SetInitialColumnSpan(child, gridColumnSpan + 2);
                                }
                                else if (gridColumn == (column + columnSpan + 1))
                                {
                                    // A same-band child starting just past the splitter that
                                    // closes the region also grows by 2, but keeps its start
                                    // index.
                                    BKGridBase.SetInitialColumnSpan(child, gridColumnSpan + 2);
                                }
                                else
                                {
                                    // Any other same-band child, including one sitting at column,
                                    // moves right by 2, which puts a child from column onto the
                                    // original definition now at column + 2.
                                    BKGridBase.SetInitialColumn(child, gridColumn + 2);
                                }
                            }
                            else if (gridColumn > column)
                            {
                                // Children in rows that overlap the band without matching it
                                // exactly only move right when they start after column.
                                BKGridBase.SetInitialColumn(child, gridColumn + 2);
                            }
                        }
                    }
                }
                else//Plugin is not in focus and is placed somewhere around the middle, so we need to reorganize
                {
                    // Wider region: first find where a split at the middle of its total width
                    // would land. indexForNewSplitter stays 0 if neither test in the loop below
                    // fires, which sends the split branch to column 0.
                    Boolean canWeRecreateSplitter = false;
                    int indexForNewSplitter = 0;
                    double columnsWidthForOneSmaller = 0;
                    double sumOnLeft = 0;
                    double columnsWidthForOneBigger = 0;

                    for (int i = column; i < column + columnSpan; i++)//Calculate the entire width
                    {
                        BKColumnDefinition columnDefinition = (BKColumnDefinition)ColumnDefinitions[i];

                        if (!columnDefinition.IsSplitter)
                        {
                            columnsWidthForOneSmaller = columnsWidthForOneSmaller + columnDefinition.PersistedWidth;
                        }
                        else
                        {
                            // Splitter columns count as one unit, matching the one unit subtracted
                            // wherever a splitter is inserted in this method. Widths 300,
                            // splitter, 100 give a total of 401 and a middle of 200.5.
                            columnsWidthForOneSmaller = columnsWidthForOneSmaller + 1;
                        }
                    }

                    // Walk the content columns left to right, accumulating sumOnLeft; splitters
                    // are skipped and add nothing to the sum here.
                    for (int i = column; i < column + columnSpan; i++)
                    {
                        BKColumnDefinition columnDefinition = (BKColumnDefinition)ColumnDefinitions[i];
                        if (!columnDefinition.IsSplitter)
                        {
                            sumOnLeft = sumOnLeft + columnDefinition.PersistedWidth;

                            // Within 32 units of the middle, an existing splitter is close enough
                            // to reuse. For widths 200, splitter, 200, the sum is 200 and the
                            // middle is 200.5, a distance of 0.5, so no new column is needed.
                            if (Math.Abs((double)((columnsWidthForOneSmaller / 2) - sumOnLeft)) < 32)
                            {
                                // Compare with also taking the next content column two indexes on.
                                // If that lands closer to the middle, the splitter after it (i +
                                // 3) is chosen; otherwise the splitter right after column i (i +
                                // 1) is chosen. For 200/200 the next distance is 199.5, so i + 1
                                // wins.
                                double nextColumnWidth = ((BKColumnDefinition)ColumnDefinitions[i + 2]).PersistedWidth;
                                if (Math.Abs((double)((columnsWidthForOneSmaller / 2) - sumOnLeft)) > Math.Abs((double)((columnsWidthForOneSmaller / 2) - (sumOnLeft + nextColumnWidth))))
                                {
                                    indexForNewSplitter = i + 3;
                                }
                                else
                                {
                                    indexForNewSplitter = i + 1;
                                }
                                canWeRecreateSplitter = true;
                                break;
                            }
                            else if (sumOnLeft > ((double)columnsWidthForOneSmaller / 2) + 32)
                            {
                                // The running sum passed the middle by more than 32, so column i
                                // crosses the middle and will be split; columnsWidthForOneBigger
                                // is the part of it lying past the middle. For 300, splitter, 100
                                // the sum is 300 against a middle of 200.5, and Math.Round(99.5)
                                // gives 100 because midpoints round to even.
                                indexForNewSplitter = i;
                                columnsWidthForOneBigger = Math.Round(Math.Abs((double)((columnsWidthForOneSmaller / 2) - sumOnLeft)));
                                break;
                            }
                        }
                    }
                    if (canWeRecreateSplitter == true)//This is the first case when we don't have to split the columns in two
                    {
                        // Reuse case: no definitions change. Only children with the same row band
                        // as the region are adjusted, and a child sitting at column is left where
                        // it is.
                        foreach (UIElement child in this.Children)
                        {
                            if (ChildIsNotSplitter(child))
                            {
                                int gridRow = BKGridBase.GetInitialRow(child);
                                int gridColumn = BKGridBase.GetInitialColumn(child);
                                int gridRowSpan = BKGridBase.GetInitialRowSpan(child);
                                int gridColumnSpan = BKGridBase.GetInitialColumnSpan(child);

                                if (gridRow == row && gridRowSpan == rowSpan)
                                {
                                    if (gridColumn + gridColumnSpan == column - 1)
                                    {
                                        // The left neighbour's exclusive end moves to
                                        // indexForNewSplitter. With column 4, columnSpan 3 and the
                                        // splitter at 5, a neighbour at 0 with span 3 (ending at
                                        // 3) grows by 2 to end at 5.
                                        BKGridBase.SetInitialColumnSpan(child, gridColumnSpan + (indexForNewSplitter - (gridColumn + gridColumnSpan)));
                                    }
                                    else if (gridColumn == (column + columnSpan + 1))
                                    {
                                        // The right neighbour starts right after the chosen
                                        // splitter and grows so its end stays put: one at 8 with
                                        // span 1 moves to 6 with span 3, still ending at 9.
                                        BKGridBase.SetInitialColumn(child, indexForNewSplitter + 1);
                                        BKGridBase.SetInitialColumnSpan(child, gridColumnSpan + (gridColumn - indexForNewSplitter - 1));
                                    }
                                }
                            }
                        }
                    }
                    else//Everything else
                    {
                        // Split case: the column at indexForNewSplitter is divided at the middle,
                        // with the new column inserted on its left.
                        BKColumnDefinition originalColumnDefinition = (BKColumnDefinition)ColumnDefinitions[indexForNewSplitter];
                        BKColumnDefinition newColumnDefinition = new BKColumnDefinition();
                        BKColumnDefinition newColumnSpliterDefinition = new BKColumnDefinition();

                        newColumnDefinition.InitialUnit = GridUnitType.Star;

                        // The new left part gets what lies before the middle, less one unit for
                        // the new splitter, and the original keeps the part past the middle. For
                        // width 300 and columnsWidthForOneBigger 100, the new column gets 199 and
                        // the original keeps 100.
                        newColumnDefinition.PersistedWidth = originalColumnDefinition.PersistedWidth - columnsWidthForOneBigger - 1;
                        // The percentage moves in proportion to width: in that example the new
                        // column takes 199/300 of the original's percentage, and the original
                        // keeps the rest.
                        newColumnDefinition.PersistedPercentage = (newColumnDefinition.PersistedWidth / originalColumnDefinition.PersistedWidth) * originalColumnDefinition.PersistedPercentage;

                        originalColumnDefinition.PersistedPercentage = originalColumnDefinition.PersistedPercentage - newColumnDefinition.PersistedPercentage;
                        originalColumnDefinition.PersistedWidth = columnsWidthForOneBigger;

                        newColumnSpliterDefinition.IsSplitter = true;

                        // As in the one-column case, the new column lands at indexForNewSplitter,
                        // the new splitter at + 1 and the original at + 2.
                        ColumnDefinitions.Insert(indexForNewSplitter, newColumnSpliterDefinition);
                        ColumnDefinitions.Insert(indexForNewSplitter, newColumnDefinition);

                        SetStarWidth(newColumnDefinition, newColumnDefinition.PersistedWidth);
                        SetStarWidth(originalColumnDefinition, originalColumnDefinition.PersistedWidth);

                        foreach (UIElement child in this.Children)
                        {
                            if (ChildIsNotSplitter(child))
                            {
                                int gridRow = BKGridBase.GetInitialRow(child);
                                int gridColumn = BKGridBase.GetInitialColumn(child);
                                int gridRowSpan = BKGridBase.GetInitialRowSpan(child);
                                int gridColumnSpan = BKGridBase.GetInitialColumnSpan(child);


                                // Children in other rows: one whose span covers
                                // indexForNewSplitter grows by 2, and one starting beyond it moves
                                // 2 right.
                                if ((gridRow < row && (gridRow + gridRowSpan) < row) || gridRow > (row + rowSpan))
                                {
                                    if (gridColumn <= indexForNewSplitter && (gridColumn + gridColumnSpan) >= indexForNewSplitter)
                                    {
                                        BKGridBase.SetInitialColumnSpan(child, gridColumnSpan + 2);
                                    }
                                    else if (gridColumn > indexForNewSplitter)
                                    {
                                        BKGridBase.SetInitialColumn(child, gridColumn + 2);
                                    }
                                }
                                else if (gridRow == row && gridRowSpan == rowSpan)
                                {
                                    if (gridColumn + gridColumnSpan == column - 1)
                                    {
                                        // The left neighbour now ends at indexForNewSplitter + 1,
                                        // so it takes the new column. With column 4, columnSpan 3
                                        // and split index 4, a neighbour ending at 3 grows by 2 to
                                        // end at 5.
                                        BKGridBase.SetInitialColumnSpan(child, gridColumnSpan + (indexForNewSplitter - (gridColumn + gridColumnSpan) + 1));
                                    }
                                    else if (gridColumn == (column + columnSpan + 1))
                                    {
                                        // The right neighbour starts at the original column's new
                                        // index, indexForNewSplitter + 2, and its span grows so
                                        // its end shifts by exactly 2, matching the two inserted
                                        // definitions. One at 8 with span 1 moves to 6 with span
                                        // 5, ending at 11.
                                        BKGridBase.SetInitialColumn(child, indexForNewSplitter + 2);
                                        BKGridBase.SetInitialColumnSpan(child, gridColumnSpan + (gridColumn - indexForNewSplitter));
                                    }
                                    else
                                    {
                                        // Other same-band children, such as one sitting at column,
                                        // shift 2 right.
                                        BKGridBase.SetInitialColumn(child, gridColumn + 2);
                                    }
                                }
                                else if (gridColumn > indexForNewSplitter)
                                {
                                    // Children in rows overlapping the band otherwise move only
                                    // when they start after the split index.
                                    BKGridBase.SetInitialColumn(child, gridColumn + 2);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Row-axis counterpart of DistributeColumnSpaceToNeighbours: the same three cases with
        /// rows, heights and sumAbove in place of columns, widths and sumOnLeft, and a columnSpan
        /// equal to the column count marking the outer case.
        /// </summary>
        private void DistributeRowSpaceToNeighbours(int row, int column, int rowSpan, int columnSpan)
        {
            //If outer
            if (columnSpan == ColumnDefinitions.Count)
            {
                // Outer case: rows must exist at row - 2 and row + 2. The row above gets
                // floor(h/2) + 1 to absorb the removed splitter, and the row below gets
                // ceiling(h/2).
                BKRowDefinition rowDefinition1 = (BKRowDefinition)RowDefinitions[row - 2];
                BKRowDefinition rowDefinition2 = (BKRowDefinition)RowDefinitions[row + 2];
                BKRowDefinition rowDefinition3 = (BKRowDefinition)RowDefinitions[row];

                rowDefinition1.PersistedHeight = rowDefinition1.PersistedHeight + Math.Floor(rowDefinition3.PersistedHeight / 2) + 1;
                rowDefinition2.PersistedHeight = rowDefinition2.PersistedHeight + Math.Ceiling(rowDefinition3.PersistedHeight / 2);

                rowDefinition1.PersistedPercentage = rowDefinition1.PersistedPercentage + rowDefinition3.PersistedPercentage / 2;
                rowDefinition2.PersistedPercentage = rowDefinition2.PersistedPercentage + rowDefinition3.PersistedPercentage / 2;

                // After the first Remove, the splitter that followed the removed row sits at index
                // row, so the second Remove deletes it.
                RowDefinitions.Remove(rowDefinition3);
                RowDefinitions.Remove(RowDefinitions[row]);

                SetStarHeight(rowDefinition1, rowDefinition1.PersistedHeight);
                SetStarHeight(rowDefinition2, rowDefinition2.PersistedHeight);

                foreach (UIElement child in this.Children)
                {
                    if (ChildIsNotSplitter(child))
                    {
                        int gridRow = BKGridBase.GetInitialRow(child);

                        if (gridRow > row)
                        {
                            BKGridBase.SetInitialRow(child, gridRow - 2);
                        }
                    }
                }
            }
            else
            {
                if (rowSpan == 1)//This one is already in focus, but we need to dock it to some other part
                {
                    BKRowDefinition originalRowDefinition = (BKRowDefinition)RowDefinitions[row];
                    BKRowDefinition newRowDefinition = new BKRowDefinition();
                    BKRowDefinition newRowSpliterDefinition = new BKRowDefinition();

                    newRowDefinition.InitialUnit = GridUnitType.Star;

                    newRowDefinition.PersistedPercentage = originalRowDefinition.PersistedPercentage / 2;
                    // A height of 150 gives the new row round(75) - 1 = 74 and leaves 150 - 74 - 1
                    // = 75 to the original.
                    newRowDefinition.PersistedHeight = Math.Round(originalRowDefinition.PersistedHeight / 2) - 1;

                    originalRowDefinition.PersistedPercentage = originalRowDefinition.PersistedPercentage - newRowDefinition.PersistedPercentage;
                    originalRowDefinition.PersistedHeight = originalRowDefinition.PersistedHeight - newRowDefinition.PersistedHeight - 1;

                    newRowSpliterDefinition.IsSplitter = true;

                    // Same-index inserts put the new row at row, its splitter at row + 1 and the
                    // original at row + 2.
                    RowDefinitions.Insert(row, newRowSpliterDefinition);
                    RowDefinitions.Insert(row, newRowDefinition);

                    SetStarHeight(newRowDefinition, newRowDefinition.PersistedHeight);
                    SetStarHeight(originalRowDefinition, originalRowDefinition.PersistedHeight);

                    foreach (UIElement child in this.Children)
                    {
                        if (ChildIsNotSplitter(child))
                        {
                            int gridRow = BKGridBase.GetInitialRow(child);
                            int gridColumn = BKGridBase.GetInitialColumn(child);
                            int gridRowSpan = BKGridBase.GetInitialRowSpan(child);
                            int gridColumnSpan = BKGridBase.GetInitialColumnSpan(child);

                            // Children in columns outside the region's columns stretch over or
                            // shift past the two new rows; same-band children are stretched or
                            // shifted exactly as in the column method.
                            if ((gridColumn < column && (gridColumn + gridColumnSpan) < column) || gridColumn > (column + columnSpan))
                            {
                                if (gridRow <= row && (gridRow + gridRowSpan) >= row)
                                {
                                    BKGridBase.SetInitialRowSpan(child, gridRowSpan + 2);
                                }
                                else if (gridRow > row)
                                {
                                    BKGridBase.SetInitialRow(child, gridRow + 2);
                                }
                            }
                            else if (gridColumn == column && gridColumnSpan == columnSpan)
                            {
                                if (gridRow + gridRowSpan == row - 1)
                                {
                                    BKGridBase.SetInitialRowSpan(child, gridRowSpan + 2);
                                }
                                else if (gridRow == (row + rowSpan + 1))
                                {
                                    BKGridBase.SetInitialRowSpan(child, gridRowSpan + 2);
                                }
                                else
                                {
                                    BKGridBase.SetInitialRow(child, gridRow + 2);
                                }
                            }
                            else if (gridRow > row)
                            {
                                BKGridBase.SetInitialRow(child, gridRow + 2);
                            }
                        }
                    }
                }
                else//Plugin is not in focus and is placed somewhere around the middle, so we need to reorganize
                {
                    Boolean canWeRecreateSplitter = false;
                    int indexForNewSplitter = 0;
                    double rowsHeightForOneSmaller = 0;
                    double sumAbove = 0;
                    double rowsHeightForOneBigger = 0;

                    for (int i = row; i < row + rowSpan; i++)//Calculate the entire height
                    {
                        BKRowDefinition rowDefinition = (BKRowDefinition)RowDefinitions[i];

                        if (!rowDefinition.IsSplitter)
                        {
                            rowsHeightForOneSmaller = rowsHeightForOneSmaller + rowDefinition.PersistedHeight;
                        }
                        else
                        {
                            rowsHeightForOneSmaller = rowsHeightForOneSmaller + 1;
                        }
                    }

                    for (int i = row; i < row + rowSpan; i++)
                    {
                        BKRowDefinition rowDefinition = (BKRowDefinition)RowDefinitions[i];
                        if (!rowDefinition.IsSplitter)
                        {
                            sumAbove = sumAbove + rowDefinition.PersistedHeight;

                            // Within 32 units of the middle, an existing splitter row is reused.
                            // The choice is between the splitter after row i and the one after the
                            // next content row, whichever leaves sumAbove closer to the middle.
                            if (Math.Abs((double)((rowsHeightForOneSmaller / 2) - sumAbove)) < 32)
                            {
                                double nextRowHeight = ((BKRowDefinition)RowDefinitions[i + 2]).PersistedHeight;
                                if (Math.Abs((double)((rowsHeightForOneSmaller / 2) - sumAbove)) > Math.Abs((double)((rowsHeightForOneSmaller / 2) - (sumAbove + nextRowHeight))))
                                {
                                    indexForNewSplitter = i + 3;
                                }
                                else
                                {
                                    indexForNewSplitter = i + 1;
                                }
                                canWeRecreateSplitter = true;
                                break;
                            }
                            else if (sumAbove > ((double)rowsHeightForOneSmaller / 2) + 32)
                            {
                                indexForNewSplitter = i;
                                // Row i crosses the middle by more than 32 units;
                                // rowsHeightForOneBigger is the height below the middle that the
                                // original row keeps after the split.
                                rowsHeightForOneBigger = Math.Round(Math.Abs((double)((rowsHeightForOneSmaller / 2) - sumAbove)));
                                break;
                            }
                        }
                    }

                    if (canWeRecreateSplitter == true)//This is the first case when we don't have to split the rows in two
                    {
                        foreach (UIElement child in this.Children)
                        {
                            if (ChildIsNotSplitter(child))
                            {
                                int gridRow = BKGridBase.GetInitialRow(child);
                                int gridColumn = BKGridBase.GetInitialColumn(child);
                                int gridRowSpan = BKGridBase.GetInitialRowSpan(child);
                                int gridColumnSpan = BKGridBase.GetInitialColumnSpan(child);

                                if (gridColumn == column && gridColumnSpan == columnSpan)
                                {
                                    if (gridRow + gridRowSpan == row - 1)
                                    {
                                        // Reuse case: the neighbour above ends at the chosen
                                        // splitter row, and the neighbour below starts just after
                                        // it while keeping its end.
                                        BKGridBase.SetInitialRowSpan(child, gridRowSpan + (indexForNewSplitter - (gridRow + gridRowSpan)));
                                    }
                                    else if (gridRow == (row + rowSpan + 1))
                                    {
                                        BKGridBase.SetInitialRow(child, indexForNewSplitter + 1);
                                        BKGridBase.SetInitialRowSpan(child, gridRowSpan + (gridRow - indexForNewSplitter - 1));
                                    }
                                }
                            }
                        }
                    }
                    else//Everything else
                    {
                        BKRowDefinition originalRowDefinition = (BKRowDefinition)RowDefinitions[indexForNewSplitter];
                        BKRowDefinition newRowDefinition = new BKRowDefinition();
                        BKRowDefinition newRowSpliterDefinition = new BKRowDefinition();

                        newRowDefinition.InitialUnit = GridUnitType.Star;

                        // The new upper row takes the height above the middle, less one unit for
                        // the new splitter; its percentage is scaled by the same height ratio.
                        newRowDefinition.PersistedHeight = originalRowDefinition.PersistedHeight - rowsHeightForOneBigger - 1;
                        newRowDefinition.PersistedPercentage = (newRowDefinition.PersistedHeight / originalRowDefinition.PersistedHeight) * originalRowDefinition.PersistedPercentage;

                        originalRowDefinition.PersistedPercentage = originalRowDefinition.PersistedPercentage - newRowDefinition.PersistedPercentage;
                        originalRowDefinition.PersistedHeight = rowsHeightForOneBigger;

                        newRowSpliterDefinition.IsSplitter = true;

                        RowDefinitions.Insert(indexForNewSplitter, newRowSpliterDefinition);
                        RowDefinitions.Insert(indexForNewSplitter, newRowDefinition);

                        SetStarHeight(newRowDefinition, newRowDefinition.PersistedHeight);
                        SetStarHeight(originalRowDefinition, originalRowDefinition.PersistedHeight);

                        foreach (UIElement child in this.Children)
                        {
                            if (ChildIsNotSplitter(child))
                            {
                                int gridRow = BKGridBase.GetInitialRow(child);
                                int gridColumn = BKGridBase.GetInitialColumn(child);
                                int gridRowSpan = BKGridBase.GetInitialRowSpan(child);
                                int gridColumnSpan = BKGridBase.GetInitialColumnSpan(child);


                                if ((gridColumn < column && (gridColumn + gridColumnSpan) < column) || gridColumn > (column + columnSpan))
                                {
                                    if (gridRow <= indexForNewSplitter && (gridRow + gridRowSpan) >= indexForNewSplitter)
                                    {
                                        BKGridBase.SetInitialRowSpan(child, gridRowSpan + 2);
                                    }
                                    else if (gridRow > indexForNewSplitter)
                                    {
                                        BKGridBase.SetInitialRow(child, gridRow + 2);
                                    }
                                }
                                else if (gridColumn == column && gridColumnSpan == columnSpan)
                                {
                                    if (gridRow + gridRowSpan == row - 1)
                                    {
                                        // The neighbour above extends to indexForNewSplitter + 1
                                        // to take the new row; the neighbour below starts at the
                                        // original row's new index, and its end shifts by 2.
                                        BKGridBase.SetInitialRowSpan(child, gridRowSpan + (indexForNewSplitter - (gridRow + gridRowSpan) + 1));
                                    }
                                    else if (gridRow == (row + rowSpan + 1))
                                    {
                                        BKGridBase.SetInitialRow(child, indexForNewSplitter + 2);
                                        BKGridBase.SetInitialRowSpan(child, gridRowSpan + (gridRow - indexForNewSplitter));
                                    }
                                    else
                                    {
                                        BKGridBase.SetInitialRow(child, gridRow + 2);
                                    }
                                }
                                else if (gridRow > indexForNewSplitter)
                                {
                                    BKGridBase.SetInitialRow(child, gridRow + 2);
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Vertical splitter

        /// <summary>
        /// Places panel at a vertical splitter, where column is the splitter's index, column - 1
        /// and column + 1 are the content columns beside it, and the rows run from row over
        /// rowSpan. If splitters of other rows share that column, two content columns and two
        /// splitters are inserted and the panel spans three of them. Otherwise one column and one
        /// splitter are inserted and the panel takes the single new column. In both branches about
        /// a third of the neighbouring widths moves into the new space, and PrepareSelectionState
        /// runs at the end.
        /// </summary>
        private void InsertPanelAtVerticalSplitter(BKPanelBase panel, int column, int row, int rowSpan)
        {
            #region check if another panel is also docked at the same place

            // The check reads the live Grid.Row and Grid.Column values of splitter children,
            // whereas the re-indexing below works on the Initial attached values.
            Boolean anotherPanelIsDocked = false;

            foreach (UIElement child in this.Children)
            {
                int gridRow = Grid.GetRow(child);
                int gridColumn = Grid.GetColumn(child);

                if (child is BKGridSplitter && (child as BKGridSplitter).Orientation == System.Windows.Controls.Orientation.Vertical && gridColumn == column)
                {
                    // A vertical splitter at this column lying outside the target row band means
                    // the column is shared with other rows.
                    if (gridRow < row || gridRow > row + rowSpan)
                    {
                        anotherPanelIsDocked = true;
                    }
                }
            }

            #endregion

            if (anotherPanelIsDocked == true)//if true, then we will just add panel inside the others panel
            {
                BKColumnDefinition leftColumnDefinition = new BKColumnDefinition();
                BKColumnDefinition rightColumnDefinition = new BKColumnDefinition();
                leftColumnDefinition.InitialUnit = GridUnitType.Star;
                rightColumnDefinition.InitialUnit = GridUnitType.Star;

                // Both neighbours must be content columns; each gives up about a third of its
                // width to a new column beside the panel.
                BKColumnDefinition panelBKColumnDefinitionLeft = (BKColumnDefinition)ColumnDefinitions[column - 1];
                BKColumnDefinition panelBKColumnDefinitionRight = (BKColumnDefinition)ColumnDefinitions[column + 1];

                leftColumnDefinition.PersistedPercentage = Math.Round(panelBKColumnDefinitionLeft.PersistedPercentage / 3);//We redistribute the width to columns
                // For a left width of 300, the new left column gets round(100) - 1 = 99 and the
                // neighbour keeps 300 - 99 - 1 = 200, so 200 + 1 + 99 still makes 300 with the new
                // splitter.
                leftColumnDefinition.PersistedWidth = Math.Round(panelBKColumnDefinitionLeft.PersistedWidth / 3) - 1;

                panelBKColumnDefinitionLeft.PersistedPercentage = panelBKColumnDefinitionLeft.PersistedPercentage - leftColumnDefinition.PersistedPercentage;
                panelBKColumnDefinitionLeft.PersistedWidth = panelBKColumnDefinitionLeft.PersistedWidth - leftColumnDefinition.PersistedWidth - 1;

                // Percentages are rounded to whole numbers: a right percentage of 50 gives the new
                // column 17 and leaves 33 to the neighbour.
                rightColumnDefinition.PersistedPercentage = Math.Round(panelBKColumnDefinitionRight.PersistedPercentage / 3);
                rightColumnDefinition.PersistedWidth = Math.Round(panelBKColumnDefinitionRight.PersistedWidth / 3) - 1;

                panelBKColumnDefinitionRight.PersistedPercentage = panelBKColumnDefinitionRight.PersistedPercentage - rightColumnDefinition.PersistedPercentage;
                panelBKColumnDefinitionRight.PersistedWidth = panelBKColumnDefinitionRight.PersistedWidth - rightColumnDefinition.PersistedWidth - 1;

                BKColumnDefinition newLeftColumnSpliterDefinition = new BKColumnDefinition();
                BKColumnDefinition newRightColumnSpliterDefinition = new BKColumnDefinition();

                newLeftColumnSpliterDefinition.IsSplitter = true;
                newRightColumnSpliterDefinition.IsSplitter = true;

                // Four inserts at the same index end up in reverse order: new splitter at column,
                // left part at column + 1, new splitter at column + 2, right part at column + 3,
                // and the original splitter at column + 4.
                ColumnDefinitions.Insert(column, rightColumnDefinition);
                ColumnDefinitions.Insert(column, newRightColumnSpliterDefinition);
                ColumnDefinitions.Insert(column, leftColumnDefinition);
                ColumnDefinitions.Insert(column, newLeftColumnSpliterDefinition);


                // Only the four content columns get star sizes here; the two new splitter
                // definitions are left as created.
                SetStarWidth(panelBKColumnDefinitionLeft, panelBKColumnDefinitionLeft.PersistedWidth);
                SetStarWidth(leftColumnDefinition, leftColumnDefinition.PersistedWidth);
                SetStarWidth(panelBKColumnDefinitionRight, panelBKColumnDefinitionRight.PersistedWidth);
                SetStarWidth(rightColumnDefinition, rightColumnDefinition.PersistedWidth);


                // Shift children past the four new definitions. A child that is the panel is
                // handed to SetRowsAndColumnsToFill inside the loop, and its Initial values are
                // overwritten after the loop.
                foreach (UIElement child in this.Children)
                {
                    if (ChildIsNotSplitter(child))
                    {
                        int gridRow = BKGridBase.GetInitialRow(child);
                        int gridColumn = BKGridBase.GetInitialColumn(child);
                        int gridRowSpan = BKGridBase.GetInitialRowSpan(child);
                        int gridColumnSpan = BKGridBase.GetInitialColumnSpan(child);

                        if ((gridRow < row && (gridRow + gridRowSpan) < row) || gridRow > (row + rowSpan))
                        {
                            // Children in other rows that end exactly at column grow by 2,
                            // covering the new splitter and the left part.
                            if (gridColumn < column && gridColumn + gridColumnSpan == column)
                            {
                                BKGridBase.SetInitialColumnSpan(child, gridColumnSpan + 2);
                            }
                            else if (gridColumn < column && gridColumn + gridColumnSpan > column)
                            {
                                // A child in other rows that crosses column grows by 4 to cover
                                // all four inserted definitions.
                                BKGridBase.SetInitialColumnSpan(child, gridColumnSpan + 4);
                            }
                            else if (gridColumn == column + 1)
                            {
                                // The right neighbour that started at column + 1 moves 2 right and
                                // grows by 2, so it begins on the right part at column + 3 and its
                                // end shifts by 4.
                                BKGridBase.SetInitialColumn(child, gridColumn + 2);
                                BKGridBase.SetInitialColumnSpan(child, gridColumnSpan + 2);
                            }
                            else if (gridColumn > column)
                            {
                                // Anything in other rows further right moves past all four
                                // inserted definitions.
                                BKGridBase.SetInitialColumn(child, gridColumn + 4);
                            }
                        }
                        else if (gridColumn > column)
                        {
                            // Children in the panel's rows move only when they start after the
                            // splitter.
                            BKGridBase.SetInitialColumn(child, gridColumn + 4);
                        }


                        if (child == panel)
                        {
                            SetRowsAndColumnsToFill(panel);
                        }
                    }
                }

                // The panel covers the left part, the middle splitter and the right part, columns
                // column + 1 to column + 3, over the requested rows.
                BKGridBase.SetInitialColumn(panel, column + 1);
                BKGridBase.SetInitialColumnSpan(panel, 3);
                BKGridBase.SetInitialRow(panel, row);
                BKGridBase.SetInitialRowSpan(panel, rowSpan);
            }
            else
            {
                // No other row uses this splitter: a single new column is inserted between the new
                // splitter at column and the original splitter, which moves to column + 2.
                BKColumnDefinition newColumnDefinition = new BKColumnDefinition();
                newColumnDefinition.InitialUnit = GridUnitType.Star;

                BKColumnDefinition panelBKColumnDefinitionLeft = (BKColumnDefinition)ColumnDefinitions[column - 1];
                BKColumnDefinition panelBKColumnDefinitionRight = (BKColumnDefinition)ColumnDefinitions[column + 1];

                newColumnDefinition.PersistedPercentage = Math.Round(panelBKColumnDefinitionLeft.PersistedPercentage / 3) + Math.Round(panelBKColumnDefinitionRight.PersistedPercentage / 3);//We redistribute the width to columns
                // Left and right widths of 300 give the new column 100 + 100 - 1 = 199, leave 300
                // - 100 - 1 = 199 on the left and leave 300 - 100 = 200 on the right.
                newColumnDefinition.PersistedWidth = Math.Round(panelBKColumnDefinitionLeft.PersistedWidth / 3) + Math.Round(panelBKColumnDefinitionRight.PersistedWidth / 3) - 1;

                panelBKColumnDefinitionLeft.PersistedPercentage = panelBKColumnDefinitionLeft.PersistedPercentage - Math.Round(panelBKColumnDefinitionLeft.PersistedPercentage / 3);
                panelBKColumnDefinitionLeft.PersistedWidth = panelBKColumnDefinitionLeft.PersistedWidth - Math.Round(panelBKColumnDefinitionLeft.PersistedWidth / 3) - 1;

                panelBKColumnDefinitionRight.PersistedPercentage = panelBKColumnDefinitionRight.PersistedPercentage - Math.Round(panelBKColumnDefinitionRight.PersistedPercentage / 3);
                panelBKColumnDefinitionRight.PersistedWidth = panelBKColumnDefinitionRight.PersistedWidth - Math.Round(panelBKColumnDefinitionRight.PersistedWidth / 3);

                BKColumnDefinition newColumnSpliterDefinition = new BKColumnDefinition();

                newColumnSpliterDefinition.IsSplitter = true;

                // Same-index inserts leave the new splitter at column and the new column at column
                // + 1.
                ColumnDefinitions.Insert(column, newColumnDefinition);
                ColumnDefinitions.Insert(column, newColumnSpliterDefinition);

                SetStarWidth(newColumnDefinition, newColumnDefinition.PersistedWidth);
                SetStarWidth(panelBKColumnDefinitionLeft, panelBKColumnDefinitionLeft.PersistedWidth);
                SetStarWidth(panelBKColumnDefinitionRight, panelBKColumnDefinitionRight.PersistedWidth);

                foreach (UIElement child in this.Children)
                {
                    if (ChildIsNotSplitter(child))
                    {
                        int gridRow = BKGridBase.GetInitialRow(child);
                        int gridColumn = BKGridBase.GetInitialColumn(child);
                        int gridRowSpan = BKGridBase.GetInitialRowSpan(child);
                        int gridColumnSpan = BKGridBase.GetInitialColumnSpan(child);

                        // Children in other rows: one crossing column grows by 2 and one further
                        // right moves 2, while a child ending exactly at column keeps its span.
                        if ((gridRow < row && (gridRow + gridRowSpan) < row) || gridRow > (row + rowSpan))
                        {
                            if (gridColumn < column && gridColumn + gridColumnSpan > column)
                            {
                                BKGridBase.SetInitialColumnSpan(child, gridColumnSpan + 2);
                            }
                            else if (gridColumn > column)
                            {
                                BKGridBase.SetInitialColumn(child, gridColumn + 2);
                            }
                        }
                        else if (gridColumn > column)
                        {
                            // Children overlapping the panel's rows move 2 right only when they
                            // start after the splitter.
                            BKGridBase.SetInitialColumn(child, gridColumn + 2);
                        }

                        // As in the shared-splitter branch, the panel itself is passed to
                        // SetRowsAndColumnsToFill before its Initial values are set below.
                        if (child == panel)
                        {
                            SetRowsAndColumnsToFill(panel);
                        }
                    }
                }
                // The panel takes the single new column at column + 1 with the requested row
                // range.
                BKGridBase.SetInitialColumn(panel, column + 1);
                BKGridBase.SetInitialRow(panel, row);
                BKGridBase.SetInitialColumnSpan(panel, 1);
                BKGridBase.SetInitialRowSpan(panel, rowSpan);
            }

            // Runs after all definitions and Initial values have been updated, in both branches.
            PrepareSelectionState();
        }

        #endregion

        #endregion
    }
}
