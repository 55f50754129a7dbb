using System;
using System.Xaml;
using System.Windows;
using System.Windows.Baml2006;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Annotations;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Threading;
using System.Windows.Interop;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// This class primarily takes care of ensuring that at no point
    /// there is a state of the grid that is invalid. E.g. when dropping
    /// a new unmanaged column to the area between two panles, we need
    /// to directy add a star column and at least two splitters, such that
    /// all there is never a state where the grid contains a managed star panel
    /// and a unmanaged star panel adjacent to each other.
    /// 
    /// Valid states are:
    /// - Row 0 has splitters above and below, all other rows have splitters or panels adjacent
    /// - Column 0 has splitters to the left and right, all other columns have splitters or panels adjacent
    /// - Every 2nd column is a spliter and has an initial size of auto, all other columns have the same size
    ///   or stretch fill 
    /// - Every 2nd row is a spliter and has an initial size of auto, all other rows have the same size
    ///   or stretch fill
    /// </summary>
    public partial class BKDisplayGrid : BKGridBase
    {
        /// <summary>
        /// Inserts a new column at the specified column index and an adjacent splitter. The width
        /// of the new column is taken from its share of the star columns.
        /// </summary>
        private void CreateNewColumnAtIndex(int index)
        {
            // Save the current star sizes:
            double visibleStarColumnPixels = VisibleStarColumnPixels();

            // Calculate the new percentages (also used for width of new column)
            double visiblePercentage = 0.0;
            double newPercentage = 0.0;
            // Both operands are integers, so this division truncates before the result is stored
            // as a double. With 3 star columns the new share is 100 / 4 = 25; with 2 it is 100 / 3
            // = 33, not 33.33. A share of 100 would only occur with no star columns at all.
            newPercentage = 100 / (CountStarColumns(false) + 1);
            // The existing percentages are squeezed into whatever the new column leaves. With 25
            // for the new column, they are scaled to total 75, and the returned visible part plus
            // 25 becomes the divisor for turning percentages into pixels.
            visiblePercentage = RescalePercentageColumns(100.0, (100.0 - newPercentage));
            visiblePercentage += newPercentage;

            // Update the star widths for the visible columns
            UpdatePersistedWidth(visibleStarColumnPixels, visiblePercentage);

            // Create the new col
            BKColumnDefinition newCol = new BKColumnDefinition();
            newCol.InitialUnit = GridUnitType.Star;
            newCol.PersistedPercentage = newPercentage;
            // The pixel width is the new column's share of the pixels the visible star columns
            // used to cover. For example, 900 px * 25 / 100 gives 225 px. The visible columns are
            // resized together, so the total star space stays about the same.
            newCol.PersistedWidth = Math.Round((visibleStarColumnPixels * newPercentage / visiblePercentage));

            // Create a new splitter
            BKColumnDefinition newSplitter = new BKColumnDefinition();
            newSplitter.IsSplitter = true;

            // Two inserts at the same index put the column first and then the splitter directly
            // after it. This keeps every second definition a splitter. Appending at the end adds
            // the splitter first, so the splitter ends up before the column.
            if (index < this.ColumnDefinitions.Count)
            {
                this.ColumnDefinitions.Insert(index, newSplitter);
                this.ColumnDefinitions.Insert(index, newCol);
            }
            else
            {
                this.ColumnDefinitions.Add(newSplitter);
                this.ColumnDefinitions.Add(newCol);
            }

            // Assign the star widths to the visible columns
            AssignPersistedWidthToWidth();

            // Make room if necessary
            if (index < (this.ColumnDefinitions.Count - 1))
            {
                ShiftChildrenRight(index);
            }
        }

        /// <summary>
        /// Inserts a new row at the specified row index and an adjacent splitter. The height
        /// of the new row is taken from its share of the star rows.
        /// </summary>
        private void CreateNewRowAtIndex(int index)
        {
            // Save the current star sizes:
            double visibleStarRowPixels = VisibleStarRowPixels();

            // Calculate the new percentages (also used for height of new column)
            double visiblePercentage = 0.0;
            double newPercentage = 0.0;
            // This is the same truncating integer division as for columns. With 2 star rows the
            // new row gets 33 percent.
            newPercentage = 100 / (CountStarRows(false) + 1);
            visiblePercentage = RescalePercentageRows(100.0, (100.0 - newPercentage));
            visiblePercentage += newPercentage;

            // Update the star widths for the visible columns
            UpdatePersistedHeight(visibleStarRowPixels, visiblePercentage);

            // Create the new row
            BKRowDefinition newRow = new BKRowDefinition();
            newRow.InitialUnit = GridUnitType.Star;
            newRow.PersistedPercentage = newPercentage;
            newRow.PersistedHeight = Math.Round((visibleStarRowPixels * newPercentage / visiblePercentage));

            // Create a new splitter
            BKRowDefinition newSplitter = new BKRowDefinition();
            newSplitter.IsSplitter = true;

            // As with columns, the row ends up before its splitter when inserted, and after it
            // when appended.
            if (index < this.RowDefinitions.Count)
            {
                this.RowDefinitions.Insert(index, newSplitter);
                this.RowDefinitions.Insert(index, newRow);
            }
            else
            {
                this.RowDefinitions.Add(newSplitter);
                this.RowDefinitions.Add(newRow);
            }

            // Make sure visible stars have width:
            AssignPersistedHeightToHeight();

            //Make room if necessary
            if (index < (this.RowDefinitions.Count - 1))
            {
                ShiftChildrenDown(index);
            }
        }

        /// <summary>
        /// Low level method to count the maximum number of columns.
        /// Takes the InitialUnit or Star columns for this.
        /// </summary>
        /// <param name="onlyVisibleAndExpanded">if true, only the number of columns is considered that are visible and expanded</param>
        private int CountStarColumns(bool onlyVisibleAndExpanded)
        {
            // Splitters and rows or columns that are not star-sized are never counted. Passing
            // false counts hidden and collapsed ones too, which matters because their percentages
            // are still reserved.
            int result = 0;
            foreach (BKColumnDefinition col in ColumnDefinitions)
            {
                if (!col.IsSplitter && (col.InitialUnit == GridUnitType.Star))
                {
                    if (!onlyVisibleAndExpanded)
                    {
                        result += 1;
                    }
                    else if (col.IsVisible && col.IsExpanded)
                    {
                        result += 1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Low level method to count the maximum number of rows.
        /// Takes the InitialUnit or Star rows for this.
        /// </summary>
        /// <param name="onlyVisibleAndExpanded">if true, only the number of columns is considered that are visible and expanded</param>
        private int CountStarRows(bool onlyVisibleAndExpanded)
        {
            int result = 0;
            foreach (BKRowDefinition row in RowDefinitions)
            {
                if (!row.IsSplitter && (row.InitialUnit == GridUnitType.Star))
                {
                    if (!onlyVisibleAndExpanded)
                    {
                        result += 1;
                    }
                    else if (row.IsVisible && row.IsExpanded)
                    {
                        result += 1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Plain calculates the total number of pixels for visible star columns and returns it.
        /// </summary>
        private double VisibleStarColumnPixels()
        {
            // ActualWidth comes from the last layout pass. A column added since then reports 0
            // until the grid has been measured again.
            double result = 0.0;
            foreach (BKColumnDefinition col in ColumnDefinitions)
            {
                if (!col.IsSplitter && (col.InitialUnit == GridUnitType.Star) && col.IsVisible && col.IsExpanded)
                {
                    result += col.ActualWidth;
                }
            }
            return result;
        }

        /// <summary>
        /// Plain calculates the total number of pixels for visible star rows and returns it.
        /// </summary>
        private double VisibleStarRowPixels()
        {
            double result = 0.0;
            foreach (BKRowDefinition row in RowDefinitions)
            {
                if (!row.IsSplitter && (row.InitialUnit == GridUnitType.Star) && row.IsVisible && row.IsExpanded)
                {
                    result += row.ActualHeight;
                }
            }
            return result;
        }

        /// <summary>
        /// Assigne new width values to the column, based on its percentage of the total.
        /// </summary>
        private void UpdatePersistedWidth(double totalActualWidth, double visiblePercentage)
        {
            foreach (BKColumnDefinition col in ColumnDefinitions)
            {
                if (!col.IsSplitter && (col.InitialUnit == GridUnitType.Star) && (col.IsVisible) && col.IsExpanded)
                {
                    // For example, with 900 px, a 25 percent column and a visible total of 100,
                    // the column gets 225 px. If visiblePercentage is 0, the result is not a
                    // finite number.
                    col.PersistedWidth = Math.Round((totalActualWidth * col.PersistedPercentage / visiblePercentage));
                }
            }
        }

        /// <summary>
        /// Assigne new height values to the rows, based on their percentage of the total.
        /// </summary>
        private void UpdatePersistedHeight(double totalActualHeight, double visiblePercentage)
        {
            foreach (BKRowDefinition row in RowDefinitions)
            {
                if (!row.IsSplitter && (row.InitialUnit == GridUnitType.Star) && row.IsVisible && row.IsExpanded)
                {
                    row.PersistedHeight = Math.Round((totalActualHeight * row.PersistedPercentage / visiblePercentage));
                }
            }
        }

        /// <summary>
        /// Assignes the persisted width of each column to its width, based on the used unit.
        /// </summary>
        private void AssignPersistedWidthToWidth()
        {
            foreach (BKColumnDefinition col in ColumnDefinitions)
            {
                if (!col.IsSplitter && (col.InitialUnit == GridUnitType.Star) && (col.IsVisible) && col.IsExpanded)
                {
                    SetStarWidth(col, col.PersistedWidth);
                }
            }
        }

        /// <summary>
        /// Assignes the persisted height of each row to its height, based on the used unit.s
        /// </summary>
        private void AssignPersistedHeightToHeight()
        {
            foreach (BKRowDefinition row in RowDefinitions)
            {
                if (!row.IsSplitter && (row.InitialUnit == GridUnitType.Star) && row.IsVisible && row.IsExpanded)
                {
                    SetStarHeight(row, row.PersistedHeight);
                }
            }
        }

        /// <summary>
        /// Adds a new panel to this grid.
        /// To do so, a new first row needs to be added.
        /// </summary>
        public void AddPanel(BKPanelBase panel)
        {
            // Sizes are captured before the panel is added and the row is inserted, so the
            // proportions come from the layout the user currently sees.
            UpdatePersistedWidthAndStarSizeBeforeDragging();

            Children.Add(panel);

            // Make room in a new first row
            CreateNewRowAtIndex(0);

            // Move the panel to the first row
            MovePanelTo(panel, 0, 0, 1, ColumnDefinitions.Count);

            // Splitters are created last, once the new row and the panel are in place.
            CreateSplitters();
        }

        /// <summary>
        /// If the grid does some rearrangment, this runs at the end. It
        /// removes empty splitters and collapses empty columns and rows.
        /// </summary>
        private void RearrangeChildren()
        {
            // The flag stops calls that come back in from ToggleChildren or ToggleSplitters from
            // running the pass again while one is still going.
            if (!isRearranging)
            {
                // Rearranging may already have taken place in a recursive
                // call. If so, don't do it again.

                isRearranging = true;
                ToggleChildren();
                ToggleSplitters();
                isRearranging = false;

                // If something has been rearranged since we last ran RearrangeChildren
                if ((cuedColumns > 0) || (cuedRows > 0))
                {
                    cuedColumns = 0;
                    cuedRows = 0;
                    // Let's run it again
                    RearrangeChildren();
                }

                // Spans and maximised panels are applied once, after the toggling has settled.
                RedistributeChildren();
            }

        }

        /// <summary>
        /// Turns current column widths into persisted pixels and percentages of the visible star
        /// space. While a splitter preview is shown, the two columns next to the splitter use the
        /// preview widths actualWidthLeft and actualWidthRight instead of Width.
        /// </summary>
        private void AssignPersistedWidthAndPercentage(bool splitterShowsPreview)
        {
            double visibleWidth = 0;
            double visiblePercentage = 0;
            double invisiblePercentage = 0;
            int visibleOrAutoCount = 0;
            int visibleCount = 0;

            // First determine visible width and percentage
            foreach (BKColumnDefinition col in ColumnDefinitions)
            {
                if (!col.IsSplitter && (col.InitialUnit == GridUnitType.Star))
                {
                    if (col.IsVisible && col.IsExpanded)
                    {
                        // We are showing the preview by the splitter, the new width is already assigned, use it!
                        if (splitterShowsPreview && (col == changingColumnLeft))
                        {
                            visibleWidth += actualWidthLeft;
                        }
                        // We are showing the preview by the splitter, the new width is already assigned, use it!
                        else if (splitterShowsPreview && (col == changingColumnRight))
                        {
                            visibleWidth += actualWidthRight;
                        }
                        else
                        {
                            // Width.Value is read as pixels here. This works because star columns
                            // hold their pixel size as the star factor, as set by SetStarWidth
                            // with PersistedWidth.
                            visibleWidth += col.Width.Value;
                        }

                        visibleCount += 1;
                    }
                    else
                    {
                        // Hidden or collapsed star columns keep their percentage, so the visible
                        // ones share only what is left. For example, a hidden column at 20 leaves
                        // 80.
                        invisiblePercentage += col.PersistedPercentage;
                    }
                    // A percentage is recalculated only when there is more than one star column. A
                    // single column keeps its stored value, because it would always work out to
                    // the full visible share.
                    visibleOrAutoCount += 1;
                }
            }
            visiblePercentage = 100.0 - invisiblePercentage;

            // Now update the persisted width and percentage
            foreach (BKColumnDefinition col in ColumnDefinitions)
            {
                if (!col.IsSplitter)
                {
                    // Update the persisted width
                    if (col.IsVisible && col.IsExpanded && col.InitialUnit != GridUnitType.Auto)
                    {
                        // Update user sizes of the two columns which are changing due to splitter drag
                        if (splitterShowsPreview && (col == changingColumnLeft))
                        {
                            if (col.InitialUnit == GridUnitType.Pixel)
                            {
                                col.PersistedWidth = Math.Round(actualWidthLeft);
                            }
                            else if (col.InitialUnit == GridUnitType.Star && visibleOrAutoCount > 1)
                            {
                                col.PersistedWidth = Math.Round(actualWidthLeft);
                                // For example, with a left column of 300 px, a visible width of
                                // 900 and a visible share of 80, the percentage is 300 / 900 * 80,
                                // about 26.7.
                                col.PersistedPercentage = (actualWidthLeft / visibleWidth) * visiblePercentage;
                            }
                        }
                        else if (splitterShowsPreview && (col == changingColumnRight))
                        {
                            if (col.InitialUnit == GridUnitType.Pixel)
                            {
                                col.PersistedWidth = Math.Round(actualWidthRight);
                            }
                            else if (col.InitialUnit == GridUnitType.Star && visibleOrAutoCount > 1)
                            {
                                col.PersistedWidth = Math.Round(actualWidthRight);
                                col.PersistedPercentage = (actualWidthRight / visibleWidth) * visiblePercentage;
                            }
                        }
                        else
                        {
                            // A pixel column with width 0 keeps its previous PersistedWidth, so a
                            // zero from a collapse does not overwrite the size the user chose.
                            if (col.InitialUnit == GridUnitType.Pixel && col.Width.Value > 0)
                            {
                                col.PersistedWidth = Math.Round(col.Width.Value);
                            }
                            else if (col.InitialUnit == GridUnitType.Star && visibleOrAutoCount > 1)
                            {
                                col.PersistedWidth = Math.Round(col.Width.Value);
                                col.PersistedPercentage = (col.Width.Value / visibleWidth) * visiblePercentage;
                            }
                        }
                    }

                    //Update the columns Width to Auto
                    if (col.IsVisible && !col.IsExpanded)
                    {
                        col.MinWidth = 0;
                        col.MaxWidth = col.DefaultMaxWidth;
                        SetAutoWidth(col);
                    }
                    else if (col.IsVisible && col.InitialUnit == GridUnitType.Auto)
                    {
                        col.MinWidth = col.DefaultMinWidth;
                        col.MaxWidth = col.DefaultMaxWidth;
                        SetAutoWidth(col);
                    }
                }
            }
        }

        /// <summary>
        /// This mirrors AssignPersistedWidthAndPercentage for rows, using changingRowAbove and
        /// changingRowBelow with their preview heights.
        /// </summary>
        private void AssignPersistedHeightAndPercentage(bool splitterShowsPreview)
        {
            double visibleHeight = 0;
            double visiblePercentage = 0;
            double invisiblePercentage = 0;
            int visibleOrAutoCount = 0;
            int visibleCount = 0;

            // First determine visible width and percentage
            foreach (BKRowDefinition row in RowDefinitions)
            {
                if (!row.IsSplitter && (row.InitialUnit == GridUnitType.Star))
                {
                    if (row.IsVisible && row.IsExpanded)
                    {
                        // We are showing the preview by the splitter, the new height is already assigned, use it!
                        if (splitterShowsPreview && (row == changingRowAbove))
                        {
                            visibleHeight += actualHeightAbove;
                        }
                        // We are showing the preview by the splitter, the new height is already assigned, use it!
                        else if (splitterShowsPreview && (row == changingRowBelow))
                        {
                            visibleHeight += actualHeightBelow;
                        }
                        else
                        {
                            visibleHeight += row.Height.Value;
                        }
                        visibleCount += 1;
                        visibleOrAutoCount += 1;
                    }
                    else
                    {
                        visibleOrAutoCount += 1;
                        invisiblePercentage += row.PersistedPercentage;
                    }
                }
            }
            visiblePercentage = 100.0 - invisiblePercentage;

            // Now update the persisted width and percentage
            foreach (BKRowDefinition row in RowDefinitions)
            {
                if (!row.IsSplitter)
                {
                    // Update the persisted width
                    if (row.IsVisible && row.IsExpanded && row.InitialUnit != GridUnitType.Auto)
                    {
                        // Update user sizes of the two columns which are changing due to splitter drag
                        if (splitterShowsPreview && (row == changingRowAbove))
                        {
                            if (row.InitialUnit == GridUnitType.Pixel)
                            {
                                row.PersistedHeight = Math.Round(actualHeightAbove);
                            }
                            else if (row.InitialUnit == GridUnitType.Star && visibleOrAutoCount > 1)
                            {
                                row.PersistedHeight = Math.Round(actualHeightAbove);
                                row.PersistedPercentage = (actualHeightAbove / visibleHeight) * visiblePercentage;
                            }
                        }
                        else if (splitterShowsPreview && (row == changingRowBelow))
                        {
                            if (row.InitialUnit == GridUnitType.Pixel)
                            {
                                row.PersistedHeight = Math.Round(actualHeightBelow);
                            }
                            else if (row.InitialUnit == GridUnitType.Star && visibleOrAutoCount > 1)
                            {
                                row.PersistedHeight = Math.Round(actualHeightBelow);
                                row.PersistedPercentage = (actualHeightBelow / visibleHeight) * visiblePercentage;
                            }
                        }
                        else
                        {
                            if (row.InitialUnit == GridUnitType.Pixel && row.Height.Value > 0)
                            {
                                row.PersistedHeight = Math.Round(row.Height.Value);
                            }
                            else if (row.InitialUnit == GridUnitType.Star && visibleOrAutoCount > 1)
                            {
                                row.PersistedHeight = Math.Round(row.Height.Value);
                                row.PersistedPercentage = (row.Height.Value / visibleHeight) * visiblePercentage;
                            }
                        }
                    }

                    //Update the rows Height to Auto
                    if (row.IsVisible && !row.IsExpanded)
                    {
                        row.MinHeight = 0;
                        row.MaxHeight = row.DefaultMaxHeight;
                        SetAutoHeight(row);
                    }
                    else if (row.IsVisible && row.InitialUnit == GridUnitType.Auto)
                    {
                        row.MinHeight = row.DefaultMinHeight;
                        row.MaxHeight = row.DefaultMaxHeight;
                        SetAutoHeight(row);
                    }
                }
            }
        }

        /// <summary>
        /// Persists the actual sizes of all visible and expanded star columns and rows
        /// and assigns them as their star sizes.
        /// </summary>
        private void InitializeStarColumnsAndRows()
        {
            //Update persisted columns widths
            foreach (BKColumnDefinition col in ColumnDefinitions)
            {
                // All widths are persisted before any are applied. Setting star sizes between
                // reads could change the ActualWidth of columns not yet read.
                if (!col.IsSplitter && col.IsVisible && col.IsExpanded && col.InitialUnit == GridUnitType.Star)
                {
                    col.PersistedWidth = Math.Round(col.ActualWidth);
                }
            }
            //Update the columns width
            foreach (BKColumnDefinition col in ColumnDefinitions)
            {
                if (!col.IsSplitter && col.IsVisible && col.IsExpanded && col.InitialUnit == GridUnitType.Star)
                {
                    SetStarWidth(col, col.PersistedWidth);
                }
            }
            //Update the persisted rows heights
            foreach (BKRowDefinition row in RowDefinitions)
            {
                if (!(row.IsSplitter) && row.IsVisible && row.IsExpanded && row.InitialUnit == GridUnitType.Star)
                {
                    row.PersistedHeight = Math.Round(row.ActualHeight);
                }
            }
            //Update the rows height
            foreach (BKRowDefinition row in RowDefinitions)
            {
                if (!(row.IsSplitter) && row.IsVisible && row.IsExpanded && row.InitialUnit == GridUnitType.Star)
                {
                    SetStarHeight(row, row.PersistedHeight);
                }
            }
        }

        /// <summary>
        /// Do this at the very end of the filter stage to get all issues fixed.
        /// </summary>
        private void RedistributeChildren()
        {
            foreach (UIElement child in Children)
            {
                // Splitters are skipped, so that every non-splitter child is repositioned.
                if (!(child is BKGridSplitter) || (!(child is GridSplitter) && child.Visibility == Visibility.Visible))
                {
                    // Need to maximize?
                    if (HasMaximizedChild)
                    {
                        if (child is BKPanelBase && ((BKPanelBase)child).IsMaximized)
                        {
                            if (((BKPanelBase)child).MaximizeDirection == MaximizeDirection.Horizontal)
                            {
                                // Span column, use first row
                                BKGridBase.SetColumn(child, 0);
                                // With no definitions the grid is a single cell, and a span of 1
                                // is kept.
                                if (ColumnDefinitions.Count > 0)
                                {
                                    BKGridBase.SetColumnSpan(child, ColumnDefinitions.Count);
                                }
                            }
                            else if (((BKPanelBase)child).MaximizeDirection == MaximizeDirection.Vertical)
                            {
                                // Span row, use first column
                                BKGridBase.SetRow(child, 0);
                                if (RowDefinitions.Count > 0)
                                {
                                    BKGridBase.SetRowSpan(child, RowDefinitions.Count);
                                }
                            }
                            else
                            {
                                // Maximize in both directions
                                BKGridBase.SetRow(child, 0);
                                BKGridBase.SetColumn(child, 0);
                                if (RowDefinitions.Count > 0)
                                {
                                    BKGridBase.SetRowSpan(child, RowDefinitions.Count);
                                }
                                if (ColumnDefinitions.Count > 0)
                                {
                                    BKGridBase.SetColumnSpan(child, ColumnDefinitions.Count);
                                }
                            }
                        }
                        else
                        {
                            // Other panels are left to ResetChild while one panel is maximised.
                            ResetChild(child);
                        }
                    }
                    else
                    {
                        ResetChild(child);
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether the specified row can receive a new splitter and a new column at the given index.
        /// This requires that this row does not have a managed star panel,
        /// if the row above is undefined or consists only of splitters and visible panels
        ///       
        /// It returns true if
        /// - the specified row contains at least one managed panel and and does not have managed panels immediately above
        /// - the specified row does noc contain any managed panel
        /// 
        /// This doesn't take into account if this is an auto row, as we can convert any auto panel to a star panel.
        /// </summary>
        private Boolean CanInsertRowAbove(Int32 referenceRow)
        {
            // The row must not contain managed panel at the left
            if (referenceRow == 1)
            {
                BKRowDefinition rowAbove = RowDefinitions[referenceRow - 1] as BKRowDefinition;
                if (!rowAbove.IsSplitter && rowAbove.IsVisible)
                {
                    return true;
                }
            }
            else if (referenceRow > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks whether the specified row can receive a new splitter and a new column at the given index.
        /// This requires that this row does not have a managed star panel, 
        /// if the row above is undefined or consists only of splitters and visible panels
        ///       
        /// It returns true if
        /// - the specified row contains at least one managed panel and and does not have managed panels immediately below
        /// - the specified row does noc contain any managed panel
        /// 
        /// This doesn't take into account if this is an auto row, as we can convert any auto panel to a star panel.
        /// </summary>
        private Boolean CanInsertRowBelow(Int32 referenceRow)
        {
            // The row must not contain managed panel at the left
            if (referenceRow == RowDefinitions.Count - 2)
            {
                BKRowDefinition rowBelow = RowDefinitions[RowDefinitions.Count - 1] as BKRowDefinition;
                if (!rowBelow.IsSplitter && rowBelow.IsVisible)
                {
                    return true;
                }
            }
            else if (referenceRow < RowDefinitions.Count - 2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks whether the specified coumn can receive a new splitter and a new column at the given index.
        /// This requires that this column does not have a managed star panel
        /// if the column to the left is undefined or consists only of splitters and visible panels.
        /// 
        /// It returns true if
        /// - the specified column contains at least one managed panel and and does not have managed panels immediately left
        /// - the specified column does noc contain any managed panel
        /// 
        /// This doesn't take into account if this is an auto column, as we can convert any auto panel to a star panel.
        /// </summary>
        private Boolean CanInsertColumnToTheLeft(Int32 referenceColumn)
        {
            // The column must not contain managed panels on the left
            if (referenceColumn == 1)
            {
                BKColumnDefinition columnLeft = ColumnDefinitions[referenceColumn - 1] as BKColumnDefinition;
                if (!columnLeft.IsSplitter && columnLeft.IsVisible)
                {
                    return true;
                }
            }
            else if (referenceColumn > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks whether the specified coumn can receive a new splitter and a new column at the given index.
        /// This requires that this column does not have a managed star panel
        /// if the column to the right is undefined or consists only of splitters and visible panels.
        /// 
        /// It returns true if
        /// - the specified column contains at least one managed panel and and does not have managed panels immediately right
        /// - the specified column does noc contain any managed panel
        /// 
        /// This doesn't take into account if this is an auto column, as we can convert any auto panel to a star panel.
        /// </summary>
        private Boolean CanInsertColumnToTheRight(Int32 referenceColumn)
        {
            // The column must not contain managed panels on the right
            if (referenceColumn == ColumnDefinitions.Count - 2)
            {
                BKColumnDefinition columnRight = ColumnDefinitions[ColumnDefinitions.Count - 1] as BKColumnDefinition;
                if (!columnRight.IsSplitter && columnRight.IsVisible)
                {
                    return true;
                }
            }
            else if (referenceColumn < ColumnDefinitions.Count - 2)
            {
                return true;
            }
            return false;
        }

        private UIElement ChildUnderMousePosition(DragEventArgs e)
        {
            // Find the child we're dropping on
            foreach (UIElement child in Children)
            {
                FrameworkElement childFE = child as FrameworkElement;
                // The preview element itself is skipped, so it never counts as the drop target.
                // The first visible child whose bounds contain the point wins, following the order
                // of Children.
                if (childFE != null && childFE != BKGridDockingAreaPreview && childFE.IsVisible)
                {
                    Point dropPosition = e.GetPosition(childFE);
                    Rect dropTargetBounds = new Rect(0, 0, childFE.ActualWidth, childFE.ActualHeight);
                    if (dropTargetBounds.Contains(dropPosition))
                    {
                        return child;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The same triangle split as DropTargetRelativeToChild, measured against this grid with a
        /// fixed 32 pixel band. In the right band the diagonals are measured with ActualWidth - X.
        /// </summary>
        private BKDockApproachOnDrop DropTargetEdge(Point position)
        {
            // If the position is near the left edge
            if (position.X <= 32)
            {
                // Upper left triangle => top
                if (position.Y <= position.X)
                {
                    return BKDockApproachOnDrop.Top;
                }
                // Lower left triangle => bottom
                else if (position.Y > position.X && position.Y < (ActualHeight - position.X))
                {
                    return BKDockApproachOnDrop.Left;
                }
                return BKDockApproachOnDrop.Bottom;
            }

            // If the position is in the center
            else if (position.X > 32 && position.X < (ActualWidth - 32))
            {
                if (position.Y <= 32)
                {
                    return BKDockApproachOnDrop.Top;
                }
                else if (position.Y > 32 && position.Y < (ActualHeight - 32))
                {
                    return BKDockApproachOnDrop.Center;
                }
                return BKDockApproachOnDrop.Bottom;
            }

            //If the position is near the right edge
            if (position.Y <= (ActualWidth - position.X))
            {
                return BKDockApproachOnDrop.Top;
            }
            // Lower right triangle => bottom
            if (position.Y > (ActualWidth - position.X) && position.Y < (ActualHeight - (
                ActualWidth - position.X)))
            {
                return BKDockApproachOnDrop.Right;
            }
            return BKDockApproachOnDrop.Bottom;
        }

        private BKDockApproachOnDrop DropTargetRelativeToChild(Point position, FrameworkElement child)
        {
            Double childHeight = child.ActualHeight;
            Double childWidth = child.ActualWidth;

            // Inside a 16 pixel band along any edge the drop may become a "Between" target. Where
            // the matching CanInsert check refuses, control falls through to the thirds test
            // further down, so the drop still lands as Top, Left, Right, Bottom or Center.
            if ((position.X <= 16 || (childWidth - position.X) <= 16)
                 || (position.Y <= 16 || (childHeight - position.Y) <= 16))
            {
                Int32 referenceColumn = BKGridBase.GetColumn(child);
                Int32 referenceRow = BKGridBase.GetRow(child);

                // We want a new row, column or none
                if (position.X <= 16)
                {
                    if (position.Y <= position.X)
                    {
                        if (CanInsertRowAbove(referenceRow))
                        {
                            return BKDockApproachOnDrop.BetweenTop;
                        }
                    }
                    else if (position.Y > position.X && position.Y < (childHeight - position.X))
                    {
                        if (CanInsertColumnToTheLeft(referenceColumn))
                        {
                            return BKDockApproachOnDrop.BetweenLeft;
                        }
                    }
                    else
                    {
                        if (CanInsertRowBelow(referenceRow))
                        {
                            return BKDockApproachOnDrop.BetweenBottom;
                        }
                    }
                }
                else if (position.X > 16 && position.X < (childWidth - 16))
                {
                    if (position.Y <= 16)
                    {
                        if (CanInsertRowAbove(referenceRow))
                        {
                            return BKDockApproachOnDrop.BetweenTop;
                        }
                    }
                    else if (position.Y >= (childHeight - 16))
                    {
                        if (CanInsertRowBelow(referenceRow))
                        {
                            return BKDockApproachOnDrop.BetweenBottom;
                        }
                    }
                }
                else
                {
                    if (position.Y <= (childWidth - position.X))
                    {
                        if (CanInsertRowAbove(referenceRow))
                        {
                            return BKDockApproachOnDrop.BetweenTop;
                        }
                    }
                    else if (position.Y > (position.X - childWidth) && position.Y < (childHeight -
                        (childWidth - position.X)))
                    {
                        if (CanInsertColumnToTheRight(referenceColumn))
                        {
                            return BKDockApproachOnDrop.BetweenRight;
                        }
                    }
                    else
                    {
                        if (CanInsertRowBelow(referenceRow))
                        {
                            return BKDockApproachOnDrop.BetweenBottom;
                        }
                    }
                }
            }
            // Else if the position is in the left third
            if (position.X <= childWidth * 1 / 3)
            {
                // The diagonal runs from the top left corner towards the middle, scaled to the
                // child's aspect ratio. For a child 300 wide and 150 high, at X = 60 this gives m
                // = 60 * 150 / 300 = 30, so Y <= 30 means Top, Y below 120 means Left, and
                // anything lower means Bottom.
                double m = position.X * childHeight / childWidth;

                // Upper left triangle => top
                if (position.Y <= m)
                {
                    return BKDockApproachOnDrop.Top;
                }

                // Lower left triangle => bottom
                else if (position.Y > m && position.Y < (childHeight - m))
                {
                    return BKDockApproachOnDrop.Left;
                }

                return BKDockApproachOnDrop.Bottom;
            }

            // Else if the position is in the center third
            else if (position.X > childWidth * 1 / 3 && position.X < (childWidth * 2 / 3))
            {
                if (position.Y <= childHeight * 1 / 3)
                {
                    return BKDockApproachOnDrop.Top;
                }
                else if (position.Y > childHeight * 1 / 3 && position.Y < (childHeight *
                    2 / 3))
                {
                    return BKDockApproachOnDrop.Center;
                }
                return BKDockApproachOnDrop.Bottom;
            }

            // Else if the position is in the right third
            else
            {
                // This mirrors the left third, measuring from the right edge. For a 300 by 150
                // child at X = 240, m = 60 * 150 / 300 = 30.
                double m = (childWidth - position.X) * childHeight / childWidth;
                if (position.Y <= m)
                {
                    return BKDockApproachOnDrop.Top;
                }

                // Lower right triangle => bottom
                else if (position.Y > m && position.Y < (childHeight - m))
                {
                    return BKDockApproachOnDrop.Right;
                }

                return BKDockApproachOnDrop.Bottom;
            }
        }

        /// <summary>
        /// A wrapper to recursively call this with all child elements of parent.
        /// If one of the child elements is a BKDisplayGrid object, this returns true,
        /// if its visible and the drag position is over this child
        /// </summary>
        private Boolean MouseIsOverChildGrid(FrameworkElement parent, DragEventArgs e)
        {
            // This searches the whole visual subtree depth first. A nested grid counts only if it
            // is visible, allows rearranging, and contains the drag point.
            if (parent != null)
            {
                // Count the visual children:
                int numberChildren = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < numberChildren; ++i)
                {
                    // Get the child object:
                    DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                    FrameworkElement childFrameWorkElement = child as FrameworkElement;
                    BKDisplayGrid displayGrid = null;
                    if ((displayGrid = childFrameWorkElement as BKDisplayGrid) != null)
                    {
                        Point dropPosition = e.GetPosition(displayGrid);
                        Rect dropTargetBounds = new Rect(0, 0, displayGrid.ActualWidth, displayGrid.ActualHeight);
                        if (dropTargetBounds.Contains(dropPosition)
                            && displayGrid.IsVisible
                            && displayGrid.CanUserRearrange)
                        {
                            return true;
                        }
                    }
                    // The search continues into elements that are not FrameworkElements too. The
                    // null check at the start of this method ends each such branch.
                    if (MouseIsOverChildGrid(childFrameWorkElement, e))
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        private void ShowDroptargetOnSplitter(GridSplitter splitter)
        {
            BKGridDockingAreaPreview.HorizontalAlignment = splitter.HorizontalAlignment;
            BKGridDockingAreaPreview.VerticalAlignment = splitter.VerticalAlignment;

            // A stretched splitter is taken as horizontal. The 65 pixel preview with margins of
            // minus 32 stays centred on the splitter line.
            if (splitter.HorizontalAlignment == HorizontalAlignment.Stretch)
            {
                BKGridDockingAreaPreview.Width = double.NaN;
                BKGridDockingAreaPreview.Height = 65;
                BKGridDockingAreaPreview.Margin = new Thickness(0, -32, 0, -32);
            }
            else
            {
                BKGridDockingAreaPreview.Width = 65;
                BKGridDockingAreaPreview.Height = double.NaN;
                BKGridDockingAreaPreview.Margin = new Thickness(-32, 0, -32, 0);
            }
            BKGridBase.SetRow(BKGridDockingAreaPreview, BKGridBase.GetRow(splitter));
            BKGridBase.SetColumn(BKGridDockingAreaPreview, BKGridBase.GetColumn(splitter));
            BKGridBase.SetRowSpan(BKGridDockingAreaPreview, BKGridBase.GetRowSpan(splitter));
            BKGridBase.SetColumnSpan(BKGridDockingAreaPreview, BKGridBase.GetColumnSpan(splitter));
        }

        private void ShowDroptargetOnChild(UIElement child, DragEventArgs e)
        {
            Point dropPosition = e.GetPosition(child);
            FrameworkElement childFE = child as FrameworkElement;
            if (childFE == null)
                return;

            // Call the next method to find the position relative to the borders of 'child',
            // where the dragged grid will be positioned; left, right, at the top or at the bottom
            // depending on the distance from border of 'child' to the mouseDrag position of 'e'
            BKDockApproachOnDrop approachOnDrop = DropTargetRelativeToChild(dropPosition, childFE);

            // With SwapOnly, the edge the pointer hits is ignored and every drop is shown as a
            // whole-cell swap.
            if (RearrangmentOptions == BKRearrangmentOptions.SwapOnly)
            {
                approachOnDrop = BKDockApproachOnDrop.Center;
            }
            BKGridDockingAreaPreview.DockApproachOnDrop = approachOnDrop;

            // Positions come from the Initial attached values. The effective Row and Column may
            // have been overwritten by maximising.
            Int32 initialRow = BKGridBase.GetInitialRow(child);
            Int32 initialRowSpan = BKGridBase.GetInitialRowSpan(child);
            Int32 initialColumn = BKGridBase.GetInitialColumn(child);
            Int32 initialColumnSpan = BKGridBase.GetInitialColumnSpan(child);

            Int32 row = initialRow;
            Int32 rowSpan = initialRowSpan;
            Int32 column = initialColumn;
            Int32 columnSpan = initialColumnSpan;

            if (approachOnDrop == BKDockApproachOnDrop.Center)
            {
                BKGridDockingAreaPreview.HorizontalAlignment = HorizontalAlignment.Stretch;
                BKGridDockingAreaPreview.VerticalAlignment = VerticalAlignment.Stretch;
                BKGridDockingAreaPreview.Width = double.NaN;
                BKGridDockingAreaPreview.Height = double.NaN;
                BKGridDockingAreaPreview.Margin = new Thickness(0);
            }

            else if (approachOnDrop == BKDockApproachOnDrop.Left || approachOnDrop == BKDockApproachOnDrop.Right)
            {
                BKGridDockingAreaPreview.VerticalAlignment = VerticalAlignment.Stretch;
                BKGridDockingAreaPreview.Height = double.NaN;
                BKGridDockingAreaPreview.Width = Math.Round(childFE.ActualWidth / 2);
                BKGridDockingAreaPreview.Margin = new Thickness(0);
                if (approachOnDrop == BKDockApproachOnDrop.Left)
                    BKGridDockingAreaPreview.HorizontalAlignment = HorizontalAlignment.Left;
                else if (approachOnDrop == BKDockApproachOnDrop.Right)
                    BKGridDockingAreaPreview.HorizontalAlignment = HorizontalAlignment.Right;

            }

            else if (approachOnDrop == BKDockApproachOnDrop.Top || approachOnDrop == BKDockApproachOnDrop.Bottom)
            {
                BKGridDockingAreaPreview.HorizontalAlignment = HorizontalAlignment.Stretch;
                BKGridDockingAreaPreview.Width = double.NaN;
                BKGridDockingAreaPreview.Height = Math.Round(childFE.ActualHeight / 2);
                BKGridDockingAreaPreview.Margin = new Thickness(0);
                if (approachOnDrop == BKDockApproachOnDrop.Top)
                    BKGridDockingAreaPreview.VerticalAlignment = VerticalAlignment.Top;
                else
                    BKGridDockingAreaPreview.VerticalAlignment = VerticalAlignment.Bottom;
            }

            else if (approachOnDrop == BKDockApproachOnDrop.BetweenLeft ||
                approachOnDrop == BKDockApproachOnDrop.BetweenRight)
            {
                if (approachOnDrop == BKDockApproachOnDrop.BetweenLeft)
                {
                    // The preview sits on the splitter column just to the left. Its rows cover
                    // only the range shared with the left neighbour.
                    column = initialColumn - 1;
                    columnSpan = 1;
                    row = FindFirstCommonRowForNeighbourLeft(child, column);
                    rowSpan = FindLastCommonRowForNeighbourLeft(child, column) - row + 1;
                }
                else if (approachOnDrop == BKDockApproachOnDrop.BetweenRight)
                {
                    column = initialColumn + initialColumnSpan;
                    columnSpan = 1;
                    row = FindFirstCommonRowForNeighbourRight(child, column);
                    rowSpan = FindLastCommonRowForNeighbourRight(child, column) - row + 1;
                }
                BKGridDockingAreaPreview.HorizontalAlignment = HorizontalAlignment.Stretch;
                BKGridDockingAreaPreview.Height = double.NaN;
                // The 33 pixel bar with margins of minus 16 is centred on the splitter and matches
                // the 16 pixel detection band.
                BKGridDockingAreaPreview.Width = 33;
                BKGridDockingAreaPreview.VerticalAlignment = VerticalAlignment.Stretch;
                BKGridDockingAreaPreview.Margin = new Thickness(-16, 0, -16, 0);
            }

            else if (approachOnDrop == BKDockApproachOnDrop.BetweenTop ||
                approachOnDrop == BKDockApproachOnDrop.BetweenBottom)
            {
                if (approachOnDrop == BKDockApproachOnDrop.BetweenTop)
                {
                    row = initialRow - 1;
                    rowSpan = 1;
                    column = FindFirstCommonColumnForNeighbourAbove(child, row);
                    columnSpan = FindLastCommonColumnForNeighbourAbove(child, row) - column + 1;
                }
                else if (approachOnDrop == BKDockApproachOnDrop.BetweenBottom)
                {
                    // Index initialRow + initialRowSpan is the splitter row directly below the
                    // child.
                    row = initialRow + initialRowSpan;
                    rowSpan = 1;
                    column = FindFirstCommonColumnForNeighbourBelow(child, row);
                    columnSpan = FindLastCommonColumnForNeighbourBelow(child, row) - column + 1;
                }
                BKGridDockingAreaPreview.HorizontalAlignment = HorizontalAlignment.Stretch;
                BKGridDockingAreaPreview.Width = double.NaN;
                BKGridDockingAreaPreview.Height = 33;
                BKGridDockingAreaPreview.VerticalAlignment = VerticalAlignment.Stretch;
                BKGridDockingAreaPreview.Margin = new Thickness(0, -16, 0, -16);
            }

            BKGridBase.SetRow(BKGridDockingAreaPreview, row);
            BKGridBase.SetColumn(BKGridDockingAreaPreview, column);
            BKGridBase.SetRowSpan(BKGridDockingAreaPreview, rowSpan);
            BKGridBase.SetColumnSpan(BKGridDockingAreaPreview, columnSpan);
        }

        private void ShowDropTargetSwapping()
        {
            int rowSpan = 1;
            int columnSpan = 1;
            // With no row definitions the span stays 1. Otherwise the preview covers every row and
            // column for a whole-grid swap.
            if (RowDefinitions.Count > 1)
            {
                rowSpan = RowDefinitions.Count;
            }
            if (ColumnDefinitions.Count > 1)
            {
                columnSpan = ColumnDefinitions.Count;
            }
            BKGridDockingAreaPreview.HorizontalAlignment = HorizontalAlignment.Stretch;
            BKGridDockingAreaPreview.VerticalAlignment = VerticalAlignment.Stretch;
            BKGridDockingAreaPreview.Width = double.NaN;
            BKGridDockingAreaPreview.Height = double.NaN;
            BKGridDockingAreaPreview.Margin = new Thickness(0);
            BKGridBase.SetRow(BKGridDockingAreaPreview, 0);
            BKGridBase.SetColumn(BKGridDockingAreaPreview, 0);
            BKGridBase.SetRowSpan(BKGridDockingAreaPreview, rowSpan);
            BKGridBase.SetColumnSpan(BKGridDockingAreaPreview, columnSpan);
        }

    }
}
