/*
 * Handles the snapping and tearing off of BKGridSplitter dividers in a BKDisplayGrid, for column
 * and for row splitters. CheckIfSplitterShouldSwitchColumns and CheckIfSplitterShouldSwitchRows
 * take a drag delta and return it adjusted. They either insert a fresh splitter column or row plus
 * a zero-width star track, so that a splitter sharing its track with others can move alone, or
 * they merge a collapsed neighbour away through the four Snap methods. All of these read and
 * rewrite shared per-drag state: the changing column and row definitions, their initial sizes,
 * their indices and the initial splitter position. Children keep their old attached indices until
 * each method walks Children and shifts or widens them by two. ToggleSnapArea shows or removes a
 * translucent overlay on the track a splitter would snap to, and AfterDraggingSplitter finishes a
 * drag by snapping leftovers, restoring minimum sizes, clearing the per-drag indices and
 * persisting sizes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation.Peers;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public partial class BKDisplayGrid : BKGridBase
    {
        /// <summary>
        /// Finishes a drag. A neighbour that may collapse (MinWidth or MinHeight 0) and ended under
        /// 36 px wide or 16 px high is merged away; the delta returned by the Snap call is
        /// discarded here.
        /// </summary>
        private void AfterDraggingSplitter(GridSplitter splitter)
        {
            if (splitter == null) return;

            // Column snapping is checked only when both changing columns are set; otherwise the
            // row pair is checked instead.
            if (splitter is BKGridSplitter && changingColumnLeft != null && changingColumnRight != null)
            {
                if (changingColumnLeft.MinWidth == 0 && changingColumnLeft.ActualWidth < 36)
                {
                    // Passing minus the left column's star width as the delta mirrors a drag that
                    // has pushed the splitter fully across that column.
                    SnapVerticalSplitterToNearestLeftNeighbour(splitter as BKGridSplitter, -changingColumnLeft.Width.Value);
                }

                else if (changingColumnRight.MinWidth == 0 && changingColumnRight.ActualWidth < 36)
                {
                    SnapVerticalSplitterToNearestRightNeighbour(splitter as BKGridSplitter, changingColumnRight.Width.Value);
                }
            }

            else if (splitter is BKGridSplitter && changingRowAbove != null && changingRowBelow != null)
            {
                if (changingRowAbove.MinHeight == 0 && changingRowAbove.ActualHeight < 16)
                {
                    SnapHorizontalSplitterToNearestNeighbourAbove(splitter as BKGridSplitter, -changingRowAbove.Height.Value);
                }
                
                // This check is not chained with an else to the one above, so both the upper and
                // the lower row can be snapped in the same call.
                if (changingRowBelow.MinHeight == 0 && changingRowBelow.ActualHeight < 16)
                {
                    SnapHorizontalSplitterToNearestNeighbourBelow(splitter as BKGridSplitter, changingRowAbove.Height.Value);
                }
            }

            // Restores the after-drag minimum sizes: 72 px for columns where HasSingleColumnChild
            // is true and 36 px otherwise. During a switch these were set to 0 so that tracks
            // could collapse.
            for (int i = 0; i < ColumnDefinitions.Count; i++)
            {
                BKColumnDefinition colDef = ColumnDefinitions[i] as BKColumnDefinition;

                if (!colDef.IsSplitter) 
                {
                    colDef.DefaultMinWidth = HasSingleColumnChild(i) ? 72 : 36;
                }
                
            }

            // Same restore for rows, with 32 and 16 px.
            for (int i = 0; i < RowDefinitions.Count; i++)
            {
                BKRowDefinition rowDef = RowDefinitions[i] as BKRowDefinition;
                
                if (!rowDef.IsSplitter)
                {
                    rowDef.DefaultMinHeight = HasSingleRowChild(i) ? 32 : 16;
                }
                               
            }

            // The snap preview only lives for the length of a drag.
            if (overlaySnap != null)
            {
                Children.Remove(overlaySnap);
                overlaySnap = null; 
            }

            // When the flag is set, it is cleared and CreateSplitters runs to rebuild the
            // splitters.
            if (tearOffSplitter)
            {
                tearOffSplitter = false;
                CreateSplitters();
            }

            // A value of -1 marks that no drag is in progress for the index fields the switch
            // methods rely on.
            idxColumnLeft = -1;
            idxColumnRight = -1;
            idxRowAbove = -1;
            idxRowBelow = -1;

            // Persisting runs last, after every column and row removal and insertion above, so the
            // stored widths and percentages match the final layout.
            AssignPersistedWidthAndPercentage(splitter.ShowsPreview);
            AssignPersistedHeightAndPercentage(splitter.ShowsPreview);
        }


        /// <summary>
        /// Adjusts a horizontal drag delta and may restructure the columns. If other vertical
        /// splitters share this splitter's column, any nonzero move tears this splitter off into a
        /// newly inserted column. Otherwise, when the delta would shrink a collapsible neighbour to
        /// zero or less, the splitter is merged onto the next splitter beyond it. The returned
        /// delta is the one the caller should keep applying.
        /// </summary>
        private double CheckIfSplitterShouldSwitchColumns(BKGridSplitter splitter, double deltaX)
        {
            bool switched = false;

            int rowSplitter = Grid.GetRow(splitter);
            int rowSpanSplitter = Grid.GetRowSpan(splitter);
            int columnSplitter = Grid.GetColumn(splitter);

            // Tear-off path: one new star column starting with a zero minimum, which becomes the
            // growing side, and one new splitter column.
            if (HasVerticalSplittersInSameColumn(splitter) && deltaX != 0)
            {
                BKColumnDefinition colDefChanging = new BKColumnDefinition();
                colDefChanging.InitialUnit = GridUnitType.Star;
                colDefChanging.DefaultMinWidth = 0;
                BKColumnDefinition colDefSplitter = new BKColumnDefinition();
                colDefSplitter.IsSplitter = true;
                
                // Moving left. Example with the left column at 2, the splitter at 3 and the right
                // column at 4: after both inserts at 3, the dragged splitter owns the new column
                // 3, the new changing column is 4, the old splitter column is 5 and the old right
                // column is 6.
                if (deltaX < 0)
                {
                    columnSplitter = idxColumnLeft + 1;
                    ColumnDefinitions.Insert(columnSplitter, colDefChanging);
                    ColumnDefinitions.Insert(columnSplitter, colDefSplitter);
                    // The old right column's width is fixed at its rounded starting width before
                    // the new zero-width column replaces it as the changing right side.
                    SetStarWidth(changingColumnRight, Math.Round(initialWidthRight));
                    changingColumnRight = colDefChanging;
                    initialWidthRight = 0;
                    SetStarWidth(changingColumnLeft, Math.Round(initialWidthLeft));
                    idxColumnRight = columnSplitter + 1;

                    SetInitialColumn(splitter, columnSplitter);

                    // Child indices still refer to the layout before the insert. Within the
                    // splitter's rows, the child in the old right column (4 in the example) spans
                    // two more so it covers 4 to 6. Children further right shift by two.
                    foreach (UIElement child in Children)
                    {
                        int col = Grid.GetColumn(child);
                        int colSpan = Grid.GetColumnSpan(child);
                        int row = Grid.GetRow(child);
                        int rowSpan = Grid.GetRowSpan(child);

                        // Content and horizontal splitters are repositioned here; other vertical
                        // splitters fall to the final branch.
                        if (ChildIsNotSplitter(child)
                            || ((child is BKGridSplitter) && (((BKGridSplitter)child).Orientation == Orientation.Horizontal) && child != overlaySnap))
                        {
                            if (row >= rowSplitter && row + rowSpan <= rowSplitter + rowSpanSplitter)
                            {
                                if (col == columnSplitter + 1)
                                {
                                    SetInitialColumnSpan(child, colSpan + 2);
                                }
                                else if (col > columnSplitter)
                                {
                                    SetInitialColumn(child, col + 2);
                                }
                            }
                            else
                            {
                                // Outside the splitter's rows nothing was split, so children right
                                // of the splitter shift by two, and those crossing it grow by two.
                                if (col > columnSplitter) SetInitialColumn(child, col + 2);
                                else if (col < columnSplitter && (col + colSpan) >= columnSplitter)
                                {
                                    SetInitialColumnSpan(child, colSpan + 2);
                                }
                            }
                        }
                        else if (child != splitter && child != overlaySnap && col >= columnSplitter)
                        {
                            // The remaining vertical splitters at or right of the old splitter
                            // column shift by two. That keeps them in the old splitter column, now
                            // 5 in the example.
                            SetInitialColumn(child, col + 2);
                        }
                    }
                }
                else if (deltaX > 0)
                {
                    // Moving right. Both are inserted at idxColumnRight, so the changing column
                    // comes first. Example with the splitter at 3 and the right column at 4: the
                    // changing column is 4, the new splitter column 5, the old right column 6, and
                    // idxColumnLeft and idxColumnRight become 4 and 6.
                    ColumnDefinitions.Insert(idxColumnRight, colDefSplitter);
                    ColumnDefinitions.Insert(idxColumnRight, colDefChanging);
                    columnSplitter = idxColumnRight + 1;
                    idxColumnRight = columnSplitter + 1;
                    idxColumnLeft = columnSplitter - 1;

                    changingColumnLeft = colDefChanging;
                    // One unit is taken off the right column's starting width, but never below
                    // zero.
                    if (initialWidthRight >= 1) 
                    { 
                        initialWidthRight--;
                    }
                    SetStarWidth(changingColumnRight, Math.Round(initialWidthRight));
                    initialWidthLeft = 0;

                    SetInitialColumn(splitter, columnSplitter);

                    // In the splitter's rows, a child ending just before the old splitter column
                    // (column 2 in the example) spans two more, covering 2 to 4. Children from the
                    // old right column on shift by two.
                    foreach (UIElement child in Children)
                    {
                        int col = Grid.GetColumn(child);
                        int colSpan = Grid.GetColumnSpan(child);
                        int row = Grid.GetRow(child);
                        int rowSpan = Grid.GetRowSpan(child);

                        if (ChildIsNotSplitter(child)
                            || ((child is BKGridSplitter) && (((BKGridSplitter)child).Orientation == Orientation.Horizontal) && child != overlaySnap))
                        {
                            if (row >= rowSplitter && row + rowSpan <= rowSplitter + rowSpanSplitter)
                            {
                                if (col + colSpan == columnSplitter - 2)
                                {
                                    SetInitialColumnSpan(child, colSpan + 2);
                                }
                                else if (col > columnSplitter - 2)
                                {
                                    SetInitialColumn(child, col + 2);
                                }
                            }
                            else
                            {
                                if (col == columnSplitter - 1 || (col < columnSplitter - 2 && col + colSpan > columnSplitter - 2)) SetInitialColumnSpan(child, colSpan + 2);
                                else if (col > columnSplitter) SetInitialColumn(child, col + 2);
                            }
                        }
                        else if (child != splitter && child != overlaySnap && col > columnSplitter - 2)
                        {
                            // Vertical splitters right of the old splitter column shift by two;
                            // those in the old splitter column stay there.
                            SetInitialColumn(child, col + 2);
                        }
                    }
                }
                switched = true;                
            }
            else if (!HasVerticalSplittersInSameColumn(splitter) && changingColumnLeft.MinWidth == 0 && initialWidthLeft + deltaX <= 0)
            {
                // Without stacked splitters, a left neighbour that may collapse and would reach
                // zero width is merged, and the delta is rebased onto the next column to the left.
                deltaX = SnapVerticalSplitterToNearestLeftNeighbour(splitter, deltaX);
                switched = true;
            }
            else if (!HasVerticalSplittersInSameColumn(splitter) && changingColumnRight.MinWidth == 0 && initialWidthRight - deltaX <= 0)
            {
                deltaX = SnapVerticalSplitterToNearestRightNeighbour(splitter, deltaX);
                switched = true;
            }
            // After any restructuring, non-splitter columns get a 0 minimum, or 72 for
            // single-child columns, so the moved splitter can keep collapsing tracks during the
            // drag.
            if (switched)
            {
                for (int i = 0; i < ColumnDefinitions.Count; i++)
                {
                    BKColumnDefinition colDef = ColumnDefinitions[i] as BKColumnDefinition;
                    if (!colDef.IsSplitter) colDef.DefaultMinWidth = HasSingleColumnChild(i) ? 72 : 0;
                }
            }
            return deltaX;
        }


        /// <summary>
        /// Row counterpart of CheckIfSplitterShouldSwitchColumns, with a vertical delta, horizontal
        /// splitters and vertical splitters swapped. The tear-off, snap and child-shifting rules
        /// mirror the column version.
        /// </summary>
        private double CheckIfSplitterShouldSwitchRows(BKGridSplitter splitter, double deltaY)
        {
            bool switched = false;

            int rowSplitter = Grid.GetRow(splitter);
            int colSplitter = Grid.GetColumn(splitter);
            int colSpanSplitter = Grid.GetColumnSpan(splitter);

            // Tear-off path for rows: a new star row starting with a zero minimum and a new
            // splitter row.
            if (HasHorizontalSplittersInSameRow(splitter) && deltaY != 0)
            {
                BKRowDefinition rowDefChanging = new BKRowDefinition();
                rowDefChanging.InitialUnit = GridUnitType.Star;
                rowDefChanging.DefaultMinHeight = 0;
                BKRowDefinition rowDefSplitter = new BKRowDefinition();
                rowDefSplitter.IsSplitter = true;
                
                if (deltaY < 0)
                {
                    // Moving up: the splitter row and the new changing row go in right after the
                    // row above, so the dragged splitter sits directly below that row.
                    rowSplitter = idxRowAbove + 1;
                    RowDefinitions.Insert(rowSplitter, rowDefChanging);
                    RowDefinitions.Insert(rowSplitter, rowDefSplitter);
                    SetStarHeight(changingRowBelow, Math.Round(initialHeightBelow));
                    changingRowBelow = rowDefChanging;
                    initialHeightBelow = 0;
                    // This path also reduces the upper row's starting height by one before
                    // applying it.
                    initialHeightAbove -= 1;
                    SetStarHeight(changingRowAbove, Math.Round(initialHeightAbove));
                    idxRowBelow = rowSplitter + 1;

                    SetInitialRow(splitter, rowSplitter);

                    foreach (UIElement child in Children)
                    {
                        int col = Grid.GetColumn(child);
                        int colSpan = Grid.GetColumnSpan(child);
                        int row = Grid.GetRow(child);
                        int rowSpan = Grid.GetRowSpan(child);

                        if (ChildIsNotSplitter(child)
                            || ((child is BKGridSplitter) && (((BKGridSplitter)child).Orientation == Orientation.Vertical)))
                        {
                            if (col >= colSplitter && col + colSpan <= colSplitter + colSpanSplitter)
                            {
                                if (row == rowSplitter + 1)
                                {
                                    SetInitialRowSpan(child, rowSpan + 2);
                                }
                                else if (row > rowSplitter)
                                {
                                    SetInitialRow(child, row + 2);
                                }
                            }
                            else
                            {
                                if (row > rowSplitter) SetInitialRow(child, row + 2);
                                else if (row < rowSplitter && (row + rowSpan) >= rowSplitter) SetInitialRowSpan(child, rowSpan + 2);
                            }
                        }
                        else if (child != splitter && row >= rowSplitter) SetInitialRow(child, row + 2);
                    }
                }
                else if (deltaY > 0)
                {
                    // Moving down: the changing row is placed first at idxRowBelow, then the new
                    // splitter row, so the old lower row ends two further down.
                    RowDefinitions.Insert(idxRowBelow, rowDefSplitter);
                    RowDefinitions.Insert(idxRowBelow, rowDefChanging);
                    rowSplitter = idxRowBelow + 1;
                    idxRowBelow = rowSplitter + 1;
                    idxRowAbove = rowSplitter - 1;

                    changingRowAbove = rowDefChanging;
                    // One unit is taken off the lower row's starting height, but never below zero.
                    if (initialHeightBelow >= 1)
                    {
                        initialHeightBelow--;
                    }
                    SetStarHeight(changingRowBelow, Math.Round(initialHeightBelow));
                    initialHeightAbove = 0;

                    SetInitialRow(splitter, rowSplitter);

                    foreach (UIElement child in Children)
                    {
                        int col = Grid.GetColumn(child);
                        int colSpan = Grid.GetColumnSpan(child);
                        int row = Grid.GetRow(child);
                        int rowSpan = Grid.GetRowSpan(child);

                        if (ChildIsNotSplitter(child)
                            || ((child is BKGridSplitter) && (((BKGridSplitter)child).Orientation == Orientation.Vertical)))
                        {
                            if (col >= colSplitter && col + colSpan <= colSplitter + colSpanSplitter)
                            {
                                if (row + rowSpan == rowSplitter - 2)
                                {
                                    SetInitialRowSpan(child, rowSpan + 2);
                                }
                                else if (row > rowSplitter - 2)
                                {
                                    SetInitialRow(child, row + 2);
                                }
                            }
                            else
                            {
                                if (row == rowSplitter - 1 || (row < rowSplitter - 2 && row + rowSpan > rowSplitter - 2)) SetInitialRowSpan(child, rowSpan + 2);
                                else if (row > rowSplitter) SetInitialRow(child, row + 2);
                            }
                        }
                        else if (child != splitter && row > rowSplitter - 2)
                        {
                            SetInitialRow(child, row + 2);
                        }
                    }
                }
                switched = true;                
            }
            else if (!HasHorizontalSplittersInSameRow(splitter) && changingRowAbove.MinHeight == 0 && initialHeightAbove + deltaY <= 0)
            {
                // A collapsible upper row that would reach zero height is merged, and the delta is
                // rebased onto the next row up.
                deltaY = SnapHorizontalSplitterToNearestNeighbourAbove(splitter, deltaY);
                switched = true;
            }
            else if (!HasHorizontalSplittersInSameRow(splitter) && changingRowBelow.MinHeight == 0 && initialHeightBelow - deltaY <= 0)
            {
                deltaY = SnapHorizontalSplitterToNearestNeighbourBelow(splitter, deltaY);
                switched = true;
            }
            if (switched)
            {
                // Minimum heights drop to 0, or 32 for single-child rows, while the drag
                // continues.
                for (int i = 0; i < RowDefinitions.Count; i++)
                {
                    BKRowDefinition rowDef = RowDefinitions[i] as BKRowDefinition;
                    if (!rowDef.IsSplitter) rowDef.DefaultMinHeight = HasSingleRowChild(i) ? 32 : 0;
                }
            }
            return deltaY;
        }


        /// <summary>
        /// Merges the collapsed column left of the splitter, together with the splitter's own
        /// column, into the right column, and moves the splitter onto the neighbour splitter column
        /// two to the left. Example: initialWidthLeft 10, initialWidthRight 200, deltaX -15 gives a
        /// right width of 211, initialSplitterX 11 less and a returned delta of -5. The column left
        /// of the new position becomes the changing left column.
        /// </summary>
        private double SnapVerticalSplitterToNearestLeftNeighbour(BKGridSplitter splitter, double deltaX)
        {
            int row = Grid.GetRow(splitter);
            int rowSpan = Grid.GetRowSpan(splitter);
            int column = Grid.GetColumn(splitter);

            SetInitialColumn(splitter, column - 2);
            // The one extra unit counts the splitter column that is removed along with the left
            // column.
            initialWidthRight = initialWidthLeft + 1 + initialWidthRight;
            SetStarWidth(changingColumnLeft, 0);
            SetStarWidth(changingColumnRight, Math.Round(initialWidthRight));
            changingColumnRight.PersistedWidth = initialWidthRight;
            changingColumnRight.PersistedPercentage = changingColumnLeft.PersistedPercentage + changingColumnRight.PersistedPercentage;
            // Removing index column - 1 twice deletes the collapsed left column and then the
            // splitter's former column, which has slid into that index.
            ColumnDefinitions.Remove(ColumnDefinitions[column - 1]);
            ColumnDefinitions.Remove(ColumnDefinitions[column - 1]);
            // Rebasing the start position by the removed width keeps start plus delta at the same
            // pointer position.
            initialSplitterX -= initialWidthLeft + 1;
            deltaX += initialWidthLeft;
            // Index column - 3 is unchanged by the removals and is the column left of the
            // neighbour splitter; its persisted width becomes the new starting width.
            changingColumnLeft = ColumnDefinitions[column - 3] as BKColumnDefinition;
            initialWidthLeft = changingColumnLeft.PersistedWidth;
            idxColumnLeft = column - 3;
            idxColumnRight = column - 1;

            // Indices are still the values from before the removal. In the splitter's rows, a
            // child ending at the collapsed column loses two from its span and children right of
            // the splitter shift left by two. Elsewhere, children crossing the splitter column
            // shrink and those to its right shift.
            foreach (UIElement child in Children)
            {
                int col = Grid.GetColumn(child);
                int colSpan = Grid.GetColumnSpan(child);
                int rw = Grid.GetRow(child);
                int rwSpan = Grid.GetRowSpan(child);

                if (ChildIsNotSplitter(child)
                    || ((child is BKGridSplitter) && (((BKGridSplitter)child).Orientation == Orientation.Horizontal) && child != overlaySnap))
                {
                    if (rw >= row && rw + rwSpan <= row + rowSpan)
                    {
                        if (col + colSpan == column)
                        {
                            SetInitialColumnSpan(child, colSpan - 2);
                        }
                        else if (col > column)
                        {
                            SetInitialColumn(child, col - 2);
                        }
                    }
                    else
                    {
                        if (col < column && col + colSpan > column) SetInitialColumnSpan(child, colSpan - 2);
                        else if (col > column) SetInitialColumn(child, col - 2);
                    }
                }
                else if (child != splitter && child != overlaySnap && col > column - 2) 
                {
                    // Vertical splitters right of the neighbour splitter column shift two to the
                    // left.
                    SetInitialColumn(child, col - 2);
                }
            }
            return deltaX;
        }


        /// <summary>
        /// Mirror of the left snap. The collapsed right column and the neighbour splitter column
        /// are merged into the left column, so the splitter keeps its index. The column after that
        /// becomes the new changing right column.
        /// </summary>
        private double SnapVerticalSplitterToNearestRightNeighbour(BKGridSplitter splitter, double deltaX)
        {
            int row = Grid.GetRow(splitter);
            int rowSpan = Grid.GetRowSpan(splitter);
            int column = Grid.GetColumn(splitter);

            // The one extra unit counts the removed splitter column.
            initialWidthLeft = initialWidthRight + 1 + initialWidthLeft;
            SetStarWidth(changingColumnRight, 0);
            SetStarWidth(changingColumnLeft, Math.Round(initialWidthLeft));
            changingColumnLeft.PersistedWidth = initialWidthLeft;
            changingColumnLeft.PersistedPercentage = changingColumnRight.PersistedPercentage + changingColumnLeft.PersistedPercentage;
            // Removing index column twice deletes the splitter's former column and the collapsed
            // right column that slides into it. The neighbour splitter's column then takes index
            // column.
            ColumnDefinitions.Remove(ColumnDefinitions[column]);
            ColumnDefinitions.Remove(ColumnDefinitions[column]);
            // The start moves right by the merged width, and the delta drops by the same amount so
            // the pointer position is unchanged.
            initialSplitterX += initialWidthRight + 1;
            deltaX -= initialWidthRight;
            // Index column + 1 now holds what was three columns to the right of the splitter.
            changingColumnRight = ColumnDefinitions[column + 1] as BKColumnDefinition;
            initialWidthRight = changingColumnRight.PersistedWidth;
            idxColumnLeft = column - 1;
            idxColumnRight = column + 1;

            foreach (UIElement child in Children)
            {
                int col = Grid.GetColumn(child);
                int colSpan = Grid.GetColumnSpan(child);
                int rw = Grid.GetRow(child);
                int rwSpan = Grid.GetRowSpan(child);

                if (ChildIsNotSplitter(child)
                    || ((child is BKGridSplitter) && (((BKGridSplitter)child).Orientation == Orientation.Horizontal) && child != overlaySnap))
                {
                    // In the splitter's rows, a child in the collapsed right column spans two
                    // fewer, and children beyond it shift left by two.
                    if (rw >= row && rw + rwSpan <= row + rowSpan)
                    {
                        if (col == column + 1)
                        {
                            SetInitialColumnSpan(child, colSpan - 2);
                        }
                        else if (col > column + 1)
                        {
                            SetInitialColumn(child, col - 2);
                        }
                    }
                    else
                    {
                        if (col < column && col + colSpan > column) SetInitialColumnSpan(child, colSpan - 2);
                        else if (col > column + 1) SetInitialColumn(child, col - 2);
                    }
                }
                else if (child != splitter && child != overlaySnap && col > column - 0) 
                {
                    // Other vertical splitters right of the splitter's column shift left by two,
                    // which puts the neighbour splitter onto the dragged splitter's index.
                    SetInitialColumn(child, col - 2);
                }
            }
            return deltaX;
        }


        /// <summary>
        /// Row form of the left snap. It moves the splitter up onto the neighbour splitter row,
        /// folds the collapsed upper row plus one unit into the lower row, removes both rows and
        /// makes the row above the new position the changing upper row.
        /// </summary>
        private double SnapHorizontalSplitterToNearestNeighbourAbove(BKGridSplitter splitter, double deltaY)
        {
            int row = Grid.GetRow(splitter);
            int column = Grid.GetColumn(splitter);
            int colSpan = Grid.GetColumnSpan(splitter);

            SetInitialRow(splitter, row - 2);
            initialHeightBelow = initialHeightAbove + 1 + initialHeightBelow;
            SetStarHeight(changingRowAbove, Math.Round(initialHeightBelow));
            SetStarHeight(changingRowAbove, 0);
            SetStarHeight(changingRowBelow, Math.Round(initialHeightBelow));
            changingRowBelow.PersistedHeight = initialHeightBelow;
            changingRowBelow.PersistedPercentage = changingRowAbove.PersistedPercentage + changingRowBelow.PersistedPercentage;
            // Removing row - 1 twice deletes the collapsed upper row and then the splitter's
            // former row.
            RowDefinitions.Remove(RowDefinitions[row - 1]);
            RowDefinitions.Remove(RowDefinitions[row - 1]);
            // The start and the delta are rebased by the removed height so their sum is unchanged.
            initialSplitterY -= initialHeightAbove + 1;
            deltaY += initialHeightAbove;
            // Index row - 3 is unaffected by the removals and is the row above the neighbour
            // splitter.
            changingRowAbove = RowDefinitions[row - 3] as BKRowDefinition;
            initialHeightAbove = changingRowAbove.PersistedHeight;
            idxRowAbove = row - 3;
            idxRowBelow = row - 1;

            foreach (UIElement child in Children)
            {
                int col = Grid.GetColumn(child);
                int colSp = Grid.GetColumnSpan(child);
                int rw = Grid.GetRow(child);
                int rwSpan = Grid.GetRowSpan(child);

                // Same shifting rules as the column snap, with rows and columns swapped and
                // vertical splitters treated as content.
                if (ChildIsNotSplitter(child)
                    || ((child is BKGridSplitter) && (((BKGridSplitter)child).Orientation == Orientation.Vertical) && child != overlaySnap))
                {
                    if (col >= column && col + colSp <= column + colSpan)
                    {
                        if (rw + rwSpan == row)
                        {
                            SetInitialRowSpan(child, rwSpan - 2);
                        }
                        else if (rw > row)
                        {
                            SetInitialRow(child, rw - 2);
                        }
                    }
                    else
                    {
                        if (rw < row && rw + rwSpan > row) SetInitialRowSpan(child, rwSpan - 2);
                        else if (rw > row) SetInitialRow(child, rw - 2);
                    }
                }
                else if (child != splitter && child != overlaySnap && rw > row - 2) 
                {
                    SetInitialRow(child, rw - 2);
                }
            }
            return deltaY;
        }


        /// <summary>
        /// Row form of the right snap. The collapsed lower row and the neighbour splitter row fold
        /// into the upper row, and the splitter keeps its index.
        /// </summary>
        private double SnapHorizontalSplitterToNearestNeighbourBelow(BKGridSplitter splitter, double deltaY)
        {
            int row = Grid.GetRow(splitter);
            int column = Grid.GetColumn(splitter);
            int colSpan = Grid.GetColumnSpan(splitter);

            initialHeightAbove = initialHeightBelow + 1 + initialHeightAbove;
            SetStarHeight(changingRowBelow, 0);
            SetStarHeight(changingRowAbove, Math.Round(initialHeightAbove));
            changingRowAbove.PersistedHeight = initialHeightAbove;
            changingRowAbove.PersistedPercentage = changingRowBelow.PersistedPercentage + changingRowAbove.PersistedPercentage;
            // The splitter's former row goes first, and then the collapsed lower row that has
            // moved into its index.
            RowDefinitions.Remove(RowDefinitions[row]);
            RowDefinitions.Remove(RowDefinitions[row]);
            initialSplitterY += initialHeightBelow + 1;
            deltaY -= initialHeightBelow;
            // Index row + 1 now holds the row three below the splitter's former row.
            changingRowBelow = RowDefinitions[row + 1] as BKRowDefinition;
            initialHeightBelow = changingRowBelow.PersistedHeight;
            idxRowAbove = row - 1;
            idxRowBelow = row + 1;

            foreach (UIElement child in Children)
            {
                int col = Grid.GetColumn(child);
                int colSp = Grid.GetColumnSpan(child);
                int rw = Grid.GetRow(child);
                int rwSpan = Grid.GetRowSpan(child);

                if (ChildIsNotSplitter(child)
                    || ((child is BKGridSplitter) && (((BKGridSplitter)child).Orientation == Orientation.Vertical) && child != overlaySnap))
                {
                    if (col >= column && col + colSp <= column + colSpan)
                    {
                        if (rw == row + 1)
                        {
                            SetInitialRowSpan(child, rwSpan - 2);
                        }
                        else if (rw > row + 1)
                        {
                            SetInitialRow(child, rw - 2);
                        }
                    }
                    else
                    {
                        if (rw < row && rw + rwSpan > row) SetInitialRowSpan(child, rwSpan - 2);
                        else if (rw > row + 1) SetInitialRow(child, rw - 2);
                    }
                }
                else if (child != splitter && child != overlaySnap && rw > row) 
                {
                    // Other horizontal splitters below the splitter row shift up by two.
                    SetInitialRow(child, rw - 2);
                }
            }
            return deltaY;
        }


        /// <summary>
        /// Shows the snap preview on the splitter track two steps toward a neighbour that may
        /// collapse (minimum 0) and is already narrower than 36 px or lower than 16 px. The first
        /// matching case wins, checked right, left, above, then below. If none match, any existing
        /// overlay is removed.
        /// </summary>
        private void ToggleSnapArea(BKGridSplitter splitter)
        {
            int rw = Grid.GetRow(splitter);
            int rwSpan = Grid.GetRowSpan(splitter);
            int col = Grid.GetColumn(splitter);
            int colSpan = Grid.GetColumnSpan(splitter);

            if (changingColumnRight != null && changingColumnRight.MinWidth == 0 && changingColumnRight.Width.Value < 36)
            {
                CreateSnapOverlay();
                // A negative margin of 36 on each side widens the highlight past the thin splitter
                // column, and it spans every row.
                overlaySnap.Margin = new Thickness(-36, 0, -36, 0);
                SetRow(overlaySnap, 0);
                SetRowSpan(overlaySnap, RowDefinitions.Count);
                // Two columns to the right is the neighbour splitter that
                // SnapVerticalSplitterToNearestRightNeighbour would merge onto.
                SetColumn(overlaySnap, col + 2);
                SetColumnSpan(overlaySnap, 1);
            }

            else if (changingColumnLeft != null && changingColumnLeft.MinWidth == 0 && changingColumnLeft.Width.Value < 36)
            {
                CreateSnapOverlay();
                overlaySnap.Margin = new Thickness(-36, 0, -36, 0);
                SetRow(overlaySnap, 0);
                SetRowSpan(overlaySnap, RowDefinitions.Count);
                // Two columns to the left is the splitter position that the left snap moves the
                // dragged splitter to.
                SetColumn(overlaySnap, col - 2);
                SetColumnSpan(overlaySnap, 1);
            }

            else if (changingRowAbove != null && changingRowAbove.MinHeight == 0 && changingRowAbove.Height.Value < 16)
            {
                CreateSnapOverlay();
                // Horizontal form: the band grows 16 px up and down and spans every column.
                overlaySnap.Margin = new Thickness(0, -16, 0, -16);
                SetRow(overlaySnap, rw - 2);
                SetRowSpan(overlaySnap, 1);
                SetColumn(overlaySnap, 0);
                SetColumnSpan(overlaySnap, ColumnDefinitions.Count);
            }

            else if (changingRowBelow != null && changingRowBelow.MinHeight == 0 && changingRowBelow.Height.Value < 16)
            {
                CreateSnapOverlay();
                overlaySnap.Margin = new Thickness(0, -16, 0, -16);
                SetRow(overlaySnap, rw + 2);
                SetRowSpan(overlaySnap, 1);
                SetColumn(overlaySnap, 0);
                SetColumnSpan(overlaySnap, ColumnDefinitions.Count);
            }
            else if (overlaySnap != null)
            {
                // Clearing the field lets CreateSnapOverlay build a new overlay for the next
                // preview.
                Children.Remove(overlaySnap);
                overlaySnap = null;
            }
        }


        /// <summary>
        /// Builds the overlay only once per drag and reuses it, so repeated previews never add a
        /// second Border.
        /// </summary>
        private void CreateSnapOverlay()
        {
            if (overlaySnap == null)
            {
                overlaySnap = new Border();
                overlaySnap.Background = new SolidColorBrush(BKColors.LightBlueCombi);
                overlaySnap.Opacity = 0.15;
                // A disabled Border at 15% opacity shows a tint without handling input itself.
                overlaySnap.IsEnabled = false;
                Children.Add(overlaySnap);
            }
        }
    }
}
