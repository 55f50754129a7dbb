using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System;
using System.Windows.Interop;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	/// <summary>
	/// Displays child elements in rows and columns
	/// </summary>
	public partial class BKDisplayGrid : BKGridBase
	{
		#region CrossPoint GridSplitter Methods

		private void OnCrossPointSplitterDragStarted(object sender, RoutedEventArgs e)
		{
			// Only splitters placed directly in this grid are handled; drags bubbling up from
			// nested grids are ignored.
			if (e.Source is BKCrossPointGridSplitter && ((BKCrossPointGridSplitter)e.Source).Parent == sender)
			{
				// Flag that the splitter drag has begun in case Loaded is raised and must be
				// handled differently based upon this dragging state.
				splitDragInProgress = true;

				BKCrossPointGridSplitter splitter = (BKCrossPointGridSplitter)e.Source;
				bool canChangeSizes = false;
				bool canChangeHeights = false;

				// First, get the columns flanking the splitter and make adjustments in case the splitter is in the first or last cell
				int splitterColumn = Grid.GetColumn(splitter);
				// A splitter in the first or last column has no column on one side, so no column
				// resizing is possible.
				if (splitterColumn > 0 && splitterColumn < ColumnDefinitions.Count - 1)
				{
					// See if splitter is in column that can be changed
					BKColumnDefinition columnLeft = (BKColumnDefinition)ColumnDefinitions[splitterColumn - 1];
					BKColumnDefinition columnRight = (BKColumnDefinition)ColumnDefinitions[splitterColumn + 1];
					if (columnLeft.IsVisible && columnLeft.IsExpanded && columnLeft.Width.GridUnitType != GridUnitType.Auto
						&& columnRight.IsVisible && columnRight.IsExpanded && columnRight.Width.GridUnitType != GridUnitType.Auto)
					{
						changingColumnLeft = columnLeft;
						changingColumnRight = columnRight;
						canChangeSizes = true;
					}
					else if (!columnLeft.IsVisible || !columnLeft.IsExpanded || columnLeft.Width.GridUnitType == GridUnitType.Auto
						|| !columnRight.IsVisible || !columnRight.IsExpanded || columnRight.Width.GridUnitType == GridUnitType.Auto)
					{
						// When a neighbour is hidden, collapsed or Auto, the nearest resizable
						// column on each side is used instead; if either side has none, the
						// columns are not resized.
						changingColumnLeft = GetFirstFlexibleColumnLeft(splitterColumn);
						changingColumnRight = GetFirstFlexibleColumnRight(splitterColumn);
						if (changingColumnLeft != null && changingColumnRight != null)
						{
							canChangeSizes = true;
						}
						else
						{
							changingColumnLeft = null;
							changingColumnRight = null;
						}
					}
				}
				if (canChangeSizes)
				{
					// Get initial width fractions for the columns being resized
					if (changingColumnLeft.Width.GridUnitType == GridUnitType.Star)
					{
						initialFractionOfStarsLeft = changingColumnLeft.Width.Value;
					}
					if (changingColumnRight.Width.GridUnitType == GridUnitType.Star)
					{
						initialFractionOfStarsRight = changingColumnRight.Width.Value;
					}

					// Get sum of star fractions for all visible star columns;  this is used for computing resizing percentages later
					foreach (BKColumnDefinition column in ColumnDefinitions)
					{
						if (column.Width.GridUnitType == GridUnitType.Star && column.IsExpanded && column.IsVisible)
						{
							initialSumOfStarsX += column.Width.Value;
						}
					}

					// Get width of columns being resized
					initialWidthLeft = changingColumnLeft.ActualWidth;
					initialWidthRight = changingColumnRight.ActualWidth;

					// Store which direction flags for changed columns
					changingColumnLeft.IsSplitterResized = true;
					changingColumnRight.IsSplitterResized = true;
				}

				// Second, get the rows flanking the splitter and make adjustments in case the splitter is in the first or last cell
				int splitterRow = Grid.GetRow(splitter);
				if (splitterRow > 0 && splitterRow < RowDefinitions.Count - 1)
				{
					// See if splitter is in row that can be changed
					BKRowDefinition rowAbove = (BKRowDefinition)RowDefinitions[splitterRow - 1];
					BKRowDefinition rowBelow = (BKRowDefinition)RowDefinitions[splitterRow + 1];
					if (rowAbove.IsVisible && rowAbove.IsExpanded && rowAbove.Height.GridUnitType != GridUnitType.Auto
						&& rowBelow.IsVisible && rowBelow.IsExpanded && rowBelow.Height.GridUnitType != GridUnitType.Auto)
					{
						changingRowAbove = rowAbove;
						changingRowBelow = rowBelow;
						canChangeHeights = true;
					}
					else
					{
						changingRowAbove = GetFirstFlexibleRowAbove(splitterRow);
						changingRowBelow = GetFirstFlexibleRowBelow(splitterRow);
						if (changingRowAbove != null && changingRowBelow != null)
						{
							canChangeHeights = true;
						}
						else
						{
							changingRowAbove = null;
							changingRowBelow = null;
						}
					}
				}
				if (canChangeHeights)
				{
					// Get initial height fractions for the rows being resized
					if (changingRowAbove.Height.GridUnitType == GridUnitType.Star)
					{
						initialFractionOfStarsAbove = changingRowAbove.Height.Value;
					}
					if (changingRowBelow.Height.GridUnitType == GridUnitType.Star)
					{
						initialFractionOfStarsBelow = changingRowBelow.Height.Value;
					}

					// Get sum of star fractions for all visible star rows;  this is used for computing resizing percentages later
					foreach (BKRowDefinition row in RowDefinitions)
					{
						if (row.Height.GridUnitType == GridUnitType.Star && row.IsExpanded && row.IsVisible)
						{
							initialSumOfStarsY += row.Height.Value;
						}
					}

					// Get height of rows being resized
					initialHeightAbove = changingRowAbove.ActualHeight;
					initialHeightBelow = changingRowBelow.ActualHeight;

					// Store which direction flags for changed rows
					changingRowAbove.IsSplitterResized = true;
					changingRowBelow.IsSplitterResized = true;
				}

				// Now, if the splitter meets at least the basic conditions to be dragged, add the crosspoint
				// splitter DragDelta handler.  This will call the column adjusting and star adjusting code.
				if (canChangeSizes || canChangeHeights)
				{
					// Set initial star sizes, which are based upon star ratios at drag completion
					InitializeStarColumnsAndRows();

					// The DragDelta handler is attached only after a resizable pair is found, so
					// the adjust methods never see null definitions. It is added with
					// handledEventsToo set to true, so it still runs if something else already
					// handled the event.
					AddHandler(BKCrossPointGridSplitter.DragDeltaEvent, new RoutedEventHandler(OnCrossPointSplitterDragDelta), true);

					// Get initial position of splitter
					Point pt = Mouse.GetPosition(this);
					initialSplitterX = pt.X;
					initialSplitterY = pt.Y;
				}
			}
		}

		private void OnCrossPointSplitterDragDelta(object sender, RoutedEventArgs e)
		{
			// The event is marked handled so that outer grids do not react to this splitter.
			e.Handled = true;

			// In preview mode, sizes are applied only when the drag completes.
			if (e.Source is BKCrossPointGridSplitter && ((BKCrossPointGridSplitter)e.Source).Parent == sender 
				&& !((BKCrossPointGridSplitter)e.Source).ShowsPreview)
			{
				// Get position information for use in both column and rows adjustment
				Point pt = Mouse.GetPosition(this);
				double deltaX = pt.X - initialSplitterX;
				double deltaY = pt.Y - initialSplitterY;

				// Define columns based in changed position
				if (changingColumnLeft != null && changingColumnRight != null)
				{
					AdjustColumnWidth(deltaX, false);
				}

				// Define rows based in changed position
				if (changingRowAbove != null && changingRowBelow != null)
				{
					AdjustRowHeight(deltaY, false);
				}
			}
		}

		private void OnCrossPointSplitterDragCompleted(object sender, RoutedEventArgs e)
		{
			if (e.Source is BKCrossPointGridSplitter && ((BKCrossPointGridSplitter)e.Source).Parent == sender)
			{
				BKCrossPointGridSplitter splitter = (BKCrossPointGridSplitter)e.Source;

				// In preview mode the widths and heights are applied once here, and the computed
				// values are kept for persisting below.
				if (splitter.ShowsPreview)
				{
					// Get position information for use in both column and rows adjustment
					Point pt = Mouse.GetPosition(this);
					double deltaX = pt.X - initialSplitterX;
					double deltaY = pt.Y - initialSplitterY;

					// Define columns based in changed position
					if (changingColumnLeft != null && changingColumnRight != null)
					{
						AdjustColumnWidth(deltaX, true);
					}

					// Define rows based in changed position
					if (changingRowAbove != null && changingRowBelow != null)
					{
						AdjustRowHeight(deltaY, true);
					}
				}

				// After resize has been completed, update various properties
				AfterDraggingCrossSplitter(splitter);

				// Persist star column widths if the left or right column is a star
				if (changingColumnLeft != null && changingColumnLeft.InitialUnit == GridUnitType.Star)
				{
					// The preview value is used because the column's ActualWidth has not been
					// remeasured since the width was set.
					if (splitter.ShowsPreview)
					{
						SetStarWidth(changingColumnLeft, actualWidthLeft);
					}
					else
					{
						SetStarWidth(changingColumnLeft, changingColumnLeft.ActualWidth);
					}
				}
				if (changingColumnRight != null && changingColumnRight.InitialUnit == GridUnitType.Star)
				{
					if (splitter.ShowsPreview)
					{
						SetStarWidth(changingColumnRight, actualWidthRight);
					}
					else
					{
						SetStarWidth(changingColumnRight, changingColumnRight.ActualWidth);
					}
				}

				// Persist height for star rows 
				if (changingRowAbove != null && changingRowAbove.InitialUnit == GridUnitType.Star)
				{
					if (splitter.ShowsPreview)
					{
						SetStarHeight(changingRowAbove, actualHeightAbove);
					}
					else
					{
						SetStarHeight(changingRowAbove, changingRowAbove.ActualHeight);
					}
				}
				if (changingRowBelow != null && changingRowBelow.InitialUnit == GridUnitType.Star)
				{
					if (splitter.ShowsPreview)
					{
						SetStarHeight(changingRowBelow, actualHeightBelow);
					}
					else
					{
						SetStarHeight(changingRowBelow, changingRowBelow.ActualHeight);
					}
				}

				// Remove DragDelta handler for columns
				if (changingColumnLeft != null && changingColumnRight != null)
				{
					RemoveHandler(BKCrossPointGridSplitter.DragDeltaEvent, new RoutedEventHandler(OnCrossPointSplitterDragDelta));
					changingColumnLeft.IsSplitterResized = false;
					changingColumnRight.IsSplitterResized = false;
					changingColumnLeft = null;
					changingColumnRight = null;
				}

				// Remove DragDelta handler for rows
				if (changingRowAbove != null && changingRowBelow != null)
				{
					RemoveHandler(BKCrossPointGridSplitter.DragDeltaEvent, new RoutedEventHandler(OnCrossPointSplitterDragDelta));
					changingRowAbove.IsSplitterResized = false;
					changingRowBelow.IsSplitterResized = false;
					changingRowAbove = null;
					changingRowBelow = null;
				}

				// Reset flags and reset some temporary variables.
				initialFractionOfStarsAbove = 0.0d;
				initialFractionOfStarsBelow = 0.0d;
				initialFractionOfStarsLeft = 0.0d;
				initialFractionOfStarsRight = 0.0d;
				initialSumOfStarsX = 0.0d;
				initialSumOfStarsY = 0.0d;
				// Clearing this flag lets OnColumnPersistedWidthChanged apply persisted widths
				// again.
				splitDragInProgress = false;
			}
		}

		private void AfterDraggingCrossSplitter(BKCrossPointGridSplitter splitter)
		{
			AssignPersistedWidthAndPercentage(splitter.ShowsPreview);
			AssignPersistedHeightAndPercentage(splitter.ShowsPreview);
		}

		private void AdjustColumnWidth(double deltaX, bool showsPreview)
		{
			// Default to MinWidth in case the definition suggest that column is too narrow
			double newLeftWidth = changingColumnLeft.MinWidth;
			double newRightWidth = changingColumnRight.MinWidth;

			// If the new potential column widths are feasible, reset the new potential width values
			if (initialWidthLeft + deltaX > changingColumnLeft.MinWidth && initialWidthRight - deltaX > changingColumnRight.MinWidth)
			{
				newLeftWidth = initialWidthLeft + deltaX;
				newRightWidth = initialWidthRight - deltaX;
			}
			else
			{
				if (initialWidthLeft + deltaX <= changingColumnLeft.MinWidth)
				{
					newRightWidth = initialWidthLeft + initialWidthRight - changingColumnLeft.MinWidth;
				}
				else if (initialWidthRight - deltaX <= changingColumnRight.MinWidth)
				{
					newLeftWidth = initialWidthLeft + initialWidthRight - changingColumnRight.MinWidth;
				}
			}

			// The check covers the case where a MinWidth exceeds the combined starting width,
			// which would make the other column negative.
			if (newLeftWidth >= 0.0d && newRightWidth >= 0.0d)
			{
				// Only resize left or right column if it is in fixed or star units;  if it is in Auto units, keep
				// all attributes as is and do not respond to the dragging.
				if (changingColumnLeft.Width.GridUnitType == GridUnitType.Pixel || changingColumnLeft.Width.GridUnitType == GridUnitType.Star)
				{
					// Only at 96 or 192 DPI are widths rounded to whole pixels. At other scales,
					// rounding could push the total past the grid width. The vertical DPI value is
					// used here for widths.
					if (dpiY == 96 || dpiY == 192)
					{
						if (changingColumnLeft.Width.GridUnitType == GridUnitType.Star)
						{
							// Rounding star sized is necessary when at a normal DPI
							SetStarWidth(changingColumnLeft, Math.Round(newLeftWidth));
						}
						else
						{
							// Rounding start sizes is necessary when at a normal DPI
							SetPixelWidth(changingColumnLeft, Math.Round(newLeftWidth));
						}
					}
					else  // If not 100% DPI, do not round up to avoid unnecessary suppressing the last column
					{
						if (changingColumnLeft.Width.GridUnitType == GridUnitType.Star)
						{
							SetStarWidth(changingColumnLeft, newLeftWidth);
						}
						else
						{
							SetPixelWidth(changingColumnLeft, newLeftWidth);
						}
					}
					if (showsPreview)
					{
						actualWidthLeft = newLeftWidth;
					}
				}
			}

			if (newLeftWidth >= 0.0d && newRightWidth >= 0.0d)
			{
				// Only resize left or right column if it is in fixed or star units;  if it is in Auto units, keep
				// all attributes as is and do not respond to the dragging.
				if (changingColumnRight.Width.GridUnitType == GridUnitType.Pixel || changingColumnRight.Width.GridUnitType == GridUnitType.Star)
				{
					if (dpiY == 96 || dpiY == 192)
					{
						if (changingColumnRight.Width.GridUnitType == GridUnitType.Star)
						{
							// Rounding star sizes is necessary when at a standard DPI
							SetStarWidth(changingColumnRight, Math.Round(newRightWidth));
						}
						else
						{
							// Rounding star sizes is necessary when at a standard DPI
							SetPixelWidth(changingColumnRight, Math.Round(newRightWidth));
						}
					}
					else // If not 100% DPI, do not round up to avoid unnecessary suppressing the last column
					{
						if (changingColumnRight.Width.GridUnitType == GridUnitType.Star)
						{
							SetStarWidth(changingColumnRight, newRightWidth);
						}
						else
						{
							SetPixelWidth(changingColumnRight, newRightWidth);
						}
					}
					if (showsPreview)
					{
						actualWidthRight = newRightWidth;
					}
				}
			}

		}

		private void AdjustRowHeight(double deltaY, bool showsPreview)
		{
			// Default to MinHeight in case the definition suggest that row is too short
			double newTopHeight = changingRowAbove.MinHeight;
			double newBottomHeight = changingRowBelow.MinHeight;

			// If the new potential row heights are feasible, reset the new potential height values
			if (initialHeightAbove + deltaY > changingRowAbove.MinHeight && initialHeightBelow - deltaY > changingRowBelow.MinHeight)
			{
				newTopHeight = initialHeightAbove + deltaY;
				newBottomHeight = initialHeightBelow - deltaY;
			}
			else
			{
				if (initialHeightAbove + deltaY <= changingRowAbove.MinHeight)
				{
					newBottomHeight = initialHeightAbove + initialHeightBelow - changingRowAbove.MinHeight;
				}
				else if (initialHeightBelow - deltaY <= changingRowBelow.MinHeight)
				{
					newTopHeight = initialHeightAbove + initialHeightBelow - changingRowBelow.MinHeight;
				}
			}

			if (newTopHeight >= 0.0d && newBottomHeight >= 0.0d)
			{
				// Only resize top or bottom row if it is in fixed or star units;  if it is in Auto units, keep
				// all attributes as is and do not respond to the dragging.
				if (changingRowAbove.Height.GridUnitType == GridUnitType.Pixel || changingRowAbove.Height.GridUnitType == GridUnitType.Star)
				{
					// Heights use the horizontal DPI value to decide on rounding, mirroring the
					// column code.
					if (dpiX == 96 || dpiX == 192)
					{
						if (changingRowAbove.Height.GridUnitType == GridUnitType.Star)
						{
							// Rounding star sized is necessary when at a normal DPI
							SetStarHeight(changingRowAbove, Math.Round(newTopHeight));
						}
						else
						{
							// Rounding start sizes is necessary when at a normal DPI
							SetPixelHeight(changingRowAbove, Math.Round(newTopHeight));
						}
					}
					else  // If not 100% DPI, do not round up to avoid unnecessary suppressing the last row
					{
						if (changingRowAbove.Height.GridUnitType == GridUnitType.Star)
						{
							SetStarHeight(changingRowAbove, newTopHeight);
						}
						else
						{
							SetPixelHeight(changingRowAbove, newTopHeight);
						}
					}
					if (showsPreview)
					{
						actualHeightAbove = newTopHeight;
					}
				}
			}

			if (newTopHeight >= 0.0d && newBottomHeight >= 0.0d)
			{
				// Only resize top or bottom row if it is in fixed or star units;  if it is in Auto units, keep
				// all attributes as is and do not respond to the dragging.
				if (changingRowBelow.Height.GridUnitType == GridUnitType.Pixel || changingRowBelow.Height.GridUnitType == GridUnitType.Star)
				{
					if (dpiX == 96 || dpiX == 192)
					{
						if (changingRowBelow.Height.GridUnitType == GridUnitType.Star)
						{
							// Rounding star sizes is necessary when at a standard DPI
							SetStarHeight(changingRowBelow, Math.Round(newBottomHeight));
						}
						else
						{
							// Rounding star sizes is necessary when at a standard DPI
							SetPixelHeight(changingRowBelow, Math.Round(newBottomHeight));
						}
					}
					else // If not 100% DPI, do not round up to avoid unnecessary suppressing the last row
					{
						if (changingRowBelow.Height.GridUnitType == GridUnitType.Star)
						{
							SetStarHeight(changingRowBelow, newBottomHeight);
						}
						else
						{
							SetPixelHeight(changingRowBelow, newBottomHeight);
						}
					}
					if (showsPreview)
					{
						actualHeightBelow = newBottomHeight;
					}
				}
			}

		}

		#endregion CrossPoint GridSplitter Methods

		protected void OnLoaded(object sender, RoutedEventArgs e)
		{
			double percentageTotal = 0.0;
			double percentageTotalY = 0.0;
			int numberPersisted = 0;
			int numberPersistedY = 0;
			int numberMissing = 0;
			int numberMissingY = 0;
			int numberStarColumns = 0;
			int numberStarRows = 0;
			double adjust;
			double adjustY;
			
			// Check for empty grid and add a column of star unit and 100 percent if none
			if (ColumnDefinitions.Count == 0)
			{
				// Create new column definition to add
				BKColumnDefinition cd = new BKColumnDefinition()
				{
					InitialUnit = GridUnitType.Star,
					Width = new GridLength(1.0, GridUnitType.Star),
					PersistedPercentage = 100.0,
					DefaultMinWidth = 72
				};
				ColumnDefinitions.Add(cd);
			}

			// Check for all persisted percentage of zero, set missing percentages to equal shares, add to 100, and modify persisted percentages elsewhere to maintain ratios
			// Only consider regular star columns (ignore splitters and other units)
			foreach (BKColumnDefinition cd in ColumnDefinitions)
			{
				if (!(cd.IsSplitter) && cd.InitialUnit == GridUnitType.Star)
				{
					if (cd.PersistedPercentage <= 0.0)
					{
						numberMissing++;
					}
					else
					{
						percentageTotal += cd.PersistedPercentage;
					}
					numberStarColumns++;
				}

			}
			// When every star column has a saved percentage, all percentages are scaled so they
			// total 100; for example 30 and 50 become 37.5 and 62.5. Non-star columns are scaled
			// too, since the loop does not filter by unit.
			if (numberMissing == 0 && numberStarColumns > 0 && percentageTotal != 100.0)
			{
				adjust = 100.0 / percentageTotal;
				foreach (BKColumnDefinition cd in ColumnDefinitions)
				{
					cd.PersistedPercentage *= adjust;
				}
			}
			// When some star columns lack a percentage and the rest total under 100, the remainder
			// is split evenly among the missing ones; for example 60 saved with two missing gives
			// each 20.
			if (numberMissing > 0 && numberStarColumns > 0 && percentageTotal < 100.0)
			{
				double together = 100 - percentageTotal;
				foreach (BKColumnDefinition cd in ColumnDefinitions)
				{
					if (cd.PersistedPercentage <= 0.0)
					{
						cd.PersistedPercentage = together / numberMissing;
					}
				}
				// Resetting the counters keeps the following branch from also running on the same
				// columns.
				numberMissing = 0;
				percentageTotal = 100.0;
			}
			// When some columns are missing and the saved ones already total 100 or more, each
			// missing column gets 5 percent and the others shrink to make room; for example two
			// missing with saved 40 and 60 gives 5, 5, 36 and 54. The result totals 100 only when
			// the saved values total exactly 100.
			if (numberMissing > 0 && numberStarColumns > 0 && percentageTotal >= 100.0)
			{
				double allPercent = numberMissing * 5.0;
				adjust = (100.0 - allPercent) / 100.0;
				foreach (BKColumnDefinition cd in ColumnDefinitions)
				{
					if (cd.PersistedPercentage <= 0)
					{
						cd.PersistedPercentage = allPercent / numberMissing;
					}
					else
					{
						cd.PersistedPercentage = cd.PersistedPercentage * adjust;
					}
				}
				numberMissing = 0;
				percentageTotal = 100.0;
			}

			// Check for empty grid and add a row of star unit and 100 percent if none
			if (RowDefinitions.Count == 0)
			{
				// Create new row definition to add
				BKRowDefinition rd = new BKRowDefinition()
				{
					InitialUnit = GridUnitType.Star,
					Height = new GridLength(1.0, GridUnitType.Star),
					PersistedPercentage = 100.0,
					DefaultMinHeight = 32
				};
				RowDefinitions.Add(rd);
			}

			// Check for all persisted percentage of zero, set missing percentages to equal shares, add to 100, and modify persisted percentages elsewhere to maintain ratios
			// Only consider regular star rows (ignore splitters and other units)
			foreach (BKRowDefinition rd in RowDefinitions)
			{
				if (!(rd.IsSplitter) && rd.InitialUnit == GridUnitType.Star)
				{
					if (rd.PersistedPercentage <= 0.0)
					{
						numberMissingY++;
					}
					else
					{
						percentageTotalY += rd.PersistedPercentage;
					}
					numberStarRows++;
				}

			}
			// Rows follow the same three normalization rules as columns: rescale when none are
			// missing, share out the remainder when under 100, and take 5 percent each when the
			// saved ones total 100 or more.
			if (numberMissingY == 0 && numberStarRows > 0 && percentageTotalY != 100.0)
			{
				adjustY = 100.0 / percentageTotalY;
				foreach (BKRowDefinition rd in RowDefinitions)
				{
					rd.PersistedPercentage *= adjustY;
				}
			}
			if (numberMissingY > 0 && numberStarRows > 0 && percentageTotalY < 100.0)
			{
				double together = 100 - percentageTotalY;
				foreach (BKRowDefinition rd in RowDefinitions)
				{
					if (rd.PersistedPercentage <= 0.0)
					{
						rd.PersistedPercentage = together / numberMissingY;
					}
				}
				numberMissingY = 0;
				percentageTotalY = 100.0;
			}
			if (numberMissingY > 0 && numberStarRows > 0 && percentageTotalY >= 100.0)
			{
				double allPercent = numberMissingY * 5.0;
				adjustY = (100.0 - allPercent) / 100.0;
				foreach (BKRowDefinition rd in RowDefinitions)
				{
					if (rd.PersistedPercentage <= 0.0)
					{
						rd.PersistedPercentage = allPercent / numberMissingY;
					}
					else
					{
						rd.PersistedPercentage = rd.PersistedPercentage * adjustY;
					}
				}
				numberMissingY = 0;
				percentageTotalY = 100.0;
			}
			UpdatePersistedWidthAndStarSizeOnLoading();
		}

		private void OnChildMaximized(object sender, RoutedEventArgs e)
		{
			// Set MaximizedChild to the view that sent the maximized notification.
			// It is a coding flaw to have two maximized children at the same time.
			if (!(e.Source is BKPanelBase) || ((BKPanelBase)e.Source).Parent != sender)
			{
				return;
			}

			// Set the element that is maximized
			MaximizedChild = (BKPanelBase)e.Source;

			// Now rearrange the children
			RearrangeChildren();
		}

		private void OnChildRestored(object sender, RoutedEventArgs e)
		{
			// Only handle restore notifications from immediate children
			if (!(e.Source is BKPanelBase) || ((BKPanelBase)e.Source).Parent != sender)
			{
				return;
			}

			// Indicate no child is maximized
			MaximizedChild = null;

			// Now rearrange the children
			RearrangeChildren();
		}

		private void OnPanelClose(object sender, RoutedEventArgs e)
		{
			// Determine whether the PanelClosed message was from an immediate child of our main grid and
			// if so, remember the panel to delete and the cells it occupied.
			BKPanelBase pb = e.Source as BKPanelBase;
			// The panel and its cells are stored for a later step; this handler does not remove
			// anything itself.
			if (pb != null && pb.Parent == this)
			{
				panelToDelete = pb;

				// Retrieve the current panel's column, row, column span, and row span
				columnToFillAfterClose = GetInitialColumn(pb);
				rowToFillAfterClose = GetInitialRow(pb);
				columnSpanToFillAfterClose = GetInitialColumnSpan(pb);
				rowSpanToFillAfterClose = GetInitialRowSpan(pb);

				// Set IsInUserSelectionState to true
				IsInUserSelectionState = true;
			}
		}

		private void OnColumnVisibilityChanged(object sender, RoutedEventArgs e)
		{
			// A direct cast throws if the source is not a BKColumnDefinition, so the null check
			// only catches a missing source.
			BKColumnDefinition cd = (BKColumnDefinition)e.OriginalSource;
			if (cd == null || !(cd.Parent == sender))
			{
				return;
			}

			// Only the column that was updated needs to be adjusted - not any other column
			if (!cd.IsSplitter && DoneLoading)
			{
				// If column is no longer visible, set its width to zero and reset minwidth and maxwidth to zero
				if (!cd.IsVisible)
				{
					SetPixelWidth(cd, 0.0d); //  Setting the width will suppress the width if the window if too narrow
					cd.MinWidth = 0;
					cd.MaxWidth = 0;
				}

				// If column is visible but currently not expanded, show just the splitter unless there is just one
				// visible column in which case it should always take up the space
				else if (!cd.IsExpanded)
				{
					// With other columns visible, a collapsed column keeps only its content width.
					// With no other visible column, it is expanded to fill the grid.
					if (HasMoreThanOneVisibleColumn)
					{
						// Set the width to AUTO so that animation to this state is unnecessary
						SetAutoWidth(cd);
						cd.MinWidth = 0;
						cd.MaxWidth = cd.DefaultMaxWidth;
					}
					else
					{
						// First pull down any hidden star columns' widths, minwidths and maxwidths to zero
						foreach (BKColumnDefinition column in ColumnDefinitions)
						{
							if (!column.IsVisible && column.Width.GridUnitType == GridUnitType.Star)
							{
								SetPixelWidth(column, 0.0d); //  Setting the width will suppress the width if the window if too narrow
								column.MinWidth = 0;
								column.MaxWidth = 0;
							}
						}

						// Now set the width of the toggling column equal to the actual grid width in pixels
						// and expand it.
						SetPixelWidth(cd, this.ActualWidth);
						// Setting this raises OnColumnExpanded, which does the rearranging again.
						cd.IsExpanded = true;  // Triggers OnColumnExpanded to rearrange the columns without current width being an issue
					}
				}

				// Column is visible and currently expanded
				else
				{
					// First pull down any hidden star columns' widths, minwidths and maxwidths to zero
					// before rearranging columns
					foreach (BKColumnDefinition column in ColumnDefinitions)
					{
						if (!column.IsVisible && column.Width.GridUnitType == GridUnitType.Star)
						{
							SetPixelWidth(column, 0.0d); //  Setting the width will suppress the width if the window if too narrow
							column.MinWidth = 0;
							column.MaxWidth = 0;
						}
					}

					// Get count of visible columns, which will fully inform what to do with this cell
					int cols = 0;
					foreach (BKColumnDefinition column in ColumnDefinitions)
					{
						if (column.IsVisible && !column.IsSplitter && !column.IsFixed)
						{
							cols++;
						}
					}

					// A lone flexible column takes the whole grid width.
					if (cols == 1)
					{
						// Set single star unit column as entire width and let others reset when showing
						SetStarWidth(cd, ActualWidth);
					}
					else if (cd.InitialUnit == GridUnitType.Auto)
					{
						SetAutoWidth(cd);
					}
					else if (cd.InitialUnit == GridUnitType.Pixel)
					{
						if (cd.PersistedWidth != 0.0d)
						{
							// Explicitly set this column's width according to persisted width
							SetPixelWidth(cd, cd.PersistedWidth);
						}
						else
						{
							// Explicitly set this column's width according to minimum width property
							SetPixelWidth(cd, cd.DefaultMinWidth);
						}

					}
					else  // Star units
					{
						ResizeStarColumnsFromPercentages(cd);
					}

					// This is necessary because it may have been set below for another column
					cd.MinWidth = cd.DefaultMinWidth;
					cd.MaxWidth = cd.DefaultMaxWidth;
				}
				// While a rearrange is running, the change is only counted, so RearrangeChildren
				// is not re-entered.
				if (!isRearranging)
				{
					RearrangeChildren();
				}
				else
				{
					cuedColumns++;
				}

				// Ensure the left-right Tabbing arrows are setup properly
				SetCanToggleColumns();

				// This call is necessary to update the suppression code which may be based upon which columns are now invisible
				UpdateMinWidth();

				// Squeeze the columns unless a squeeze is already in progress
				if (!IsSqueezingWidth)
				{
					SqueezeColumns();
				}
			}
		}

		private void OnColumnExpanded(object sender, RoutedEventArgs e)
		{
			BKColumnDefinition cd = (BKColumnDefinition)e.OriginalSource;
			if (cd == null || !(cd.Parent == sender))
			{
				return;
			}

			// Take care of column being expanded 
			if (cd.IsVisible)
			{
				// If there is only one column, make it ActualWidth so animations don't look stupid.
				if (!HasMoreThanOneVisibleColumn)
				{
					// Set column's width in pixels equal to the total grid width.
					SetPixelWidth(cd, ActualWidth);
				}

				// Auto unit column
				else if (cd.InitialUnit == GridUnitType.Auto)
				{
					SetAutoWidth(cd);
				}

				// Pixel unit column
				else if (cd.InitialUnit == GridUnitType.Pixel)
				{
					if (cd.PersistedWidth != 0.0)
					{
						// Explicitly set this column's width according to persisted width
						SetPixelWidth(cd, cd.PersistedWidth);
					}
					else
					{
						// Explicitly set this column's width according to minimum width property
						SetPixelWidth(cd, cd.DefaultMinWidth);
					}
				}

				// Star units
				else
				{
					ResizeStarColumnsFromPercentages(cd);
				}

				// This is necessary because it may have been set below for another column
				if (!cd.IsSplitter)
				{
					cd.MinWidth = cd.DefaultMinWidth;
				}
			}

			// Now rearrange columns
			if (!isRearranging)
			{
				RearrangeChildren();
			}
			else
			{
				cuedColumns++;
			}

			// Ensure the left-right Tabbing arrows are setup properly
			SetCanToggleColumns();

			// This call is necessary to update the suppression code which may be based upon which columns are now invisible
			UpdateMinWidth();

			// Squeeze the columns unless a squeeze is already in progress
			if (!IsSqueezingWidth)
			{
				SqueezeColumns();
			}
		}

		private void OnColumnCollapsed(object sender, RoutedEventArgs e)
		{
			BKColumnDefinition cd = (BKColumnDefinition)e.OriginalSource;
			if (cd == null || !(cd.Parent == sender))
			{
				return;
			}

			// Set column to Auto
			if (!cd.IsSplitter)
			{
				// A collapsed column shrinks to its content width; splitter columns keep their
				// size.
				SetAutoWidth(cd);
				cd.MinWidth = 0;
			}

			if (!isRearranging)
			{
				RearrangeChildren();
			}
			else
			{
				cuedColumns++;
			}

			// Ensure the left-right Tabbing arrows are setup properly
			SetCanToggleColumns();

			// This call is necessary to update the suppression code which may be based upon which columns are now invisible
			UpdateMinWidth();

			// Squeeze the columns unless a squeeze is already in progress
			if (!IsSqueezingWidth)
			{
				SqueezeColumns();
			}
		}

		private void OnColumnInitialUnitChanged(object sender, RoutedEventArgs e)
		{
			// Only respond to notifications from immediate children of this grid
			if (!(e.Source is BKPanelBase) || ((BKPanelBase)e.Source).Parent != sender)
			{
				return;
			}

			RearrangeChildren();
		}

		private void OnColumnPersistedWidthChanged(object sender, RoutedEventArgs e)
		{
			BKColumnDefinition cd = (BKColumnDefinition)e.OriginalSource;
			if (cd == null || !(cd.Parent == sender))
			{
				return;
			}

			// When PersistedWidth is set in code, follow it by setting the width.  This is only done while the
			// control is loaded and the splitter is not being dragged.
			if (this.IsLoaded && !splitDragInProgress && !cd.IsSplitter && cd.IsExpanded && cd.IsVisible && cd.InitialUnit == GridUnitType.Pixel)
			{
				if (cd.Width.GridUnitType == GridUnitType.Pixel &&
					cd.ActualWidth != cd.PersistedWidth)
				{
					SetPixelWidth(cd, cd.PersistedWidth);
					if (!IsSqueezingWidth)
					{
						SqueezeColumns();
					}
				}
			}
		}

		private void ResizeStarColumnsFromPercentages(BKColumnDefinition column)
		{
			double spaceForStarColumns = 0.0d;
			double spaceForFixedColumns = 0.0d;
			double defaultStarColumns = 0.0d;
			double percentageAvailable = 0.0d;
			foreach (BKColumnDefinition column2 in ColumnDefinitions)
			{
				if (!column2.IsSplitter && column2.InitialUnit == GridUnitType.Star)
				{
					// If the column is expanded, take its size.  Otherwise, take its persisted percentage.
					if (column2.IsVisible && column2.IsExpanded)
					{
						spaceForStarColumns += column2.ActualWidth;
					}
					else
					{
						defaultStarColumns += column2.PersistedPercentage;
					}
				}
				else
				{
					// If the column is visible, just take its size
					if (column2.IsVisible)
					{
						spaceForFixedColumns += column2.ActualWidth;
					}
				}
			}
			// If hidden star columns hold 100 percent or more, this is zero or negative and the
			// widths computed below are not meaningful.
			percentageAvailable = 100.0d - defaultStarColumns;

			// When no star column currently takes space, the space not used by fixed columns is
			// treated as star space, so the new widths are not all computed as zero.
			if (spaceForStarColumns == 0.0d && spaceForFixedColumns > 0.0d && spaceForFixedColumns < this.ActualWidth)
			{
				// If there are no star columns but there are fixed columns, set the star width to be the free space left over.
				spaceForStarColumns = (double)this.ActualWidth - spaceForFixedColumns;
			}

			// Persist PersistedWidth values for star columns, which will be the basis for resizing.
			foreach (BKColumnDefinition cc in ColumnDefinitions)
			{
				if (!cc.IsSplitter && cc.InitialUnit == GridUnitType.Star && cc.IsVisible && cc.IsExpanded)
				{
					// Each visible expanded star column gets its share of the measured star space,
					// scaled by the percentage not held by hidden or collapsed star columns. For
					// example, with 600 pixels of star space, a 30 percent column and 40 percent
					// held by hidden columns, the column gets 600 * 30 / 60 = 300.
					cc.PersistedWidth = Math.Round((spaceForStarColumns * cc.PersistedPercentage) / percentageAvailable);
				}
			}

			// Now set the calculated star widths for star columns.
			foreach (BKColumnDefinition cc in ColumnDefinitions)
			{
				if (!cc.IsSplitter && cc.InitialUnit == GridUnitType.Star && cc.IsVisible && cc.IsExpanded)
				{
					SetStarWidth(cc, cc.PersistedWidth);
				}
			}
		}

		private void OnRowVisibilityChanged(object sender, RoutedEventArgs e)
		{
			// As with columns, a direct cast throws on a wrong source type, so the null check only
			// catches a missing source.
			BKRowDefinition cd = (BKRowDefinition)e.OriginalSource;
			if (cd == null || !(cd.Parent == sender))
			{
				return;
			}

			// Only the row that was updated needs to be adjusted - not any other row
			if (!cd.IsSplitter && DoneLoading)
			{
				// If row is no longer visible, set its height to zero and reset minheight and maxheight to zero
				if (!cd.IsVisible)
				{
					// Set height to 0 pixels to ensure the splitter can move this to zero.
					SetPixelHeight(cd, 0.0d);
					cd.MinHeight = 0;
					cd.MaxHeight = 0;

				}

				// If row is visible but currently not expanded, show just the splitter unless there is just one
				// visible row in which case it should always take up the space
				else if (!cd.IsExpanded)
				{
					if (HasMoreThanOneVisibleRow)
					{
						// Set the height to AUTO so that animation to this state is unnecessary
						SetAutoHeight(cd);
						cd.MinHeight = 0;
						cd.MaxHeight = cd.DefaultMaxHeight; 
					}
					else
					{
						// First pull down any hidden star rows' heights, minheights and maxheights to zero
						foreach (BKRowDefinition column in RowDefinitions)
						{
							if (!column.IsVisible && column.Height.GridUnitType == GridUnitType.Star)
							{
								SetPixelHeight(column, 0.0d); //  Setting the height will suppress the height if the window if too short
								column.MinHeight = 0;
								column.MaxHeight = 0;
							}
						}

						// Now set the star height of the toggling row equal to the actual grid height and expand it.
						SetStarHeight(cd, ActualHeight);
						// Setting this raises OnRowExpanded, which rearranges the rows again.
						cd.IsExpanded = true;  // Triggers OnRowExpanded to rearrange the rows without current height being an issue
					}
				}

				// Row is visible and currently expanded
				else
				{
					// First pull down any hidden star rows' heights, minheights and maxheights to zero
					// before rearranging rows
					foreach (BKRowDefinition column in RowDefinitions)
					{
						if (!column.IsVisible && column.Height.GridUnitType == GridUnitType.Star)
						{
							SetPixelHeight(column, 0.0d); //  Setting the height will suppress the height if the window if too short
							column.MinHeight = 0;
							column.MaxHeight = 0;
						}
					}

					// Get count of visible rows, which will fully inform what to do with this cell
					int rows = 0;
					foreach (BKRowDefinition column in RowDefinitions)
					{
						if (column.IsVisible && !column.IsSplitter && !column.IsFixed)
						{
							rows++;
						}
					}

					// A lone flexible row takes the whole grid height.
					if (rows == 1)
					{
						// Set single star unit row as entire height and let others reset when showing
						SetStarHeight(cd, ActualHeight);
					}
					else if (cd.InitialUnit == GridUnitType.Auto)
					{
						SetAutoHeight(cd);
					}
					else if (cd.InitialUnit == GridUnitType.Pixel)
					{
						if (cd.PersistedHeight != 0.0d)
						{
							// Explicitly set this row's height according to persisted height
							SetPixelHeight(cd, cd.PersistedHeight);
						}
						else
						{
							// Explicitly set this row's height according to minimum height property
							SetPixelHeight(cd, cd.DefaultMinHeight);
						}

					}
					else
					{
						ResizeStarRowsFromPercentages(cd);
					}

					// This is necessary because it may have been set below for another row
					cd.MinHeight = cd.DefaultMinHeight;
					cd.MaxHeight = cd.DefaultMaxHeight;
				}
				// While a rearrange is running, the change is only counted, so RearrangeChildren
				// is not re-entered.
				if (!isRearranging)
				{
					RearrangeChildren();
				}
				else
				{
					cuedRows++;
				}

				// Ensure the up-down Tabbing arrows are setup properly
				SetCanToggleRows();

				// This call is necessary to update the suppression code which may be based upon which rows are now invisible
				UpdateMinHeight();

				// Squeeze the rows unless a squeeze is already in progress
				if (!IsSqueezingHeight)
				{
					SqueezeRows();
				}

			}

		}

		private void OnRowExpanded(object sender, RoutedEventArgs e)
		{
			BKRowDefinition cd = (BKRowDefinition)e.OriginalSource;
			if (cd == null || !(cd.Parent == sender))
			{
				return;
			}

			// Take care of row being expanded 
			if (cd.IsVisible)
			{
				// If there is only one row, make it ActualHeight so animations don't look stupid.
				if (!HasMoreThanOneVisibleRow)
				{
					// Set row's star height equal to the total grid height.
					SetStarHeight(cd, ActualHeight);
				}

				// Auto unit row
				else if (cd.InitialUnit == GridUnitType.Auto)
				{
					SetAutoHeight(cd);

				}

				// Pixel unit row
				else if (cd.InitialUnit == GridUnitType.Pixel)
				{
					if (cd.PersistedHeight != 0.0)
					{
						// Explicitly set this row's height according to persisted height
						SetPixelHeight(cd, cd.PersistedHeight);
					}
					else
					{
						// Explicitly set this row's height according to minimum height property
						SetPixelHeight(cd, cd.DefaultMinHeight);
					}
				}

				// Star units
				else
				{
					ResizeStarRowsFromPercentages(cd);
				}

				// This is necessary because it may have been set below for another row
				if (!cd.IsSplitter)
				{
					cd.MinHeight = cd.DefaultMinHeight;
				}
			}

			// Now rearrange rows
			if (!isRearranging)
			{
				RearrangeChildren();
			}
			else
			{
				cuedRows++;
			}

			// Ensure the up-down Tabbing arrows are setup properly
			SetCanToggleRows();

			// This call is necessary to update the suppression code which may be based upon which rows are now invisible
			UpdateMinHeight();

			// Squeeze the rows unless a squeeze is already in progress
			if (!IsSqueezingHeight)
			{
				SqueezeRows();
			}
		}
	}
}
