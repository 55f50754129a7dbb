/*
 * Extends BKGridBase with the resizing behaviour of a dockable grid layout. It listens, even for
 * events already marked handled, to row and column visibility, expand, collapse and persisted-size
 * changes, to panel maximize and restore, and to splitter mouse and drag events raised by its
 * direct children and definitions. Each structural change recomputes which definition holds star
 * width 1 and which are Auto or pixel sized, then calls RearrangeChildren, whose isRearranging
 * flag and cued counters turn nested changes into extra passes. A splitter drag uses mouse-down to
 * pin fixed tracks, DragStarted to pick the two tracks and record the start point, DragDelta or,
 * for preview splitters, DragCompleted to apply the offset, and mouse-up to unpin and persist
 * pixel sizes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	public class BKGrid : BKGridBase
	{
		#region Fields

		/// <summary>
		/// True from a splitter's DragStarted on this grid until its DragCompleted. While it is
		/// set, the persisted-size handlers skip their work, so PersistedWidth or PersistedHeight
		/// written during a drag is not applied back to the layout.
		/// </summary>
		private bool splitDragInProgress = false;
		/// <summary>
		/// Re-entry guard for RearrangeChildren. Visibility and expand/collapse handlers that fire
		/// while it is true only increment cuedColumns or cuedRows instead of rearranging again.
		/// </summary>
		private bool isRearranging = false;
		/// <summary>
		/// Counts of column and row changes that arrived during a rearrange. Only whether either is
		/// above zero matters: that makes RearrangeChildren reset both to zero and run another
		/// pass.
		/// </summary>
		private int cuedColumns = 0;
		private int cuedRows = 0;

		/// <summary>
		/// The two column definitions resized by the current drag of a Vertical splitter: either
		/// the splitter's immediate neighbours or the nearest flexible ones on each side. Both are
		/// null when no column drag is tracked, and OnSplitterDragCompleted relies on that to
		/// decide what to clean up.
		/// </summary>
		private BKColumnDefinition changingColumnLeft;
		private BKColumnDefinition changingColumnRight;
		/// <summary>
		/// Row counterparts of the changing columns, set by a Horizontal splitter drag and cleared
		/// when it completes.
		/// </summary>
		private BKRowDefinition changingRowAbove;
		private BKRowDefinition changingRowBelow;
		/// <summary>
		/// Mouse position relative to this grid when the drag started. Deltas are measured from
		/// here, not from the Thumb event data, so both X and Y are recorded whichever way the
		/// splitter runs.
		/// </summary>
		private double initialSplitterX = 0;
		private double initialSplitterY = 0;
		/// <summary>
		/// Sizes of the tracked tracks at drag start. Every delta is applied to these originals,
		/// never to the current sizes, so successive DragDelta steps do not compound.
		/// </summary>
		private double initialWidthLeft;
		private double initialWidthRight;
		/// <summary>
		/// Sizes produced by the final adjustment of a preview splitter. They are written only when
		/// AdjustColumnWidth or AdjustRowHeight runs with showsPreview true, and are read right
		/// after in OnSplitterDragCompleted to set the persisted sizes.
		/// </summary>
		private double actualWidthLeft;
		private double actualWidthRight;
		private double initialHeightAbove;
		private double initialHeightBelow;
		private double actualHeightAbove;
		private double actualHeightBelow;

		#endregion //Fields
		#region Constructors

		/// <summary>
		/// Every handler except the two preview mouse handlers is registered with handledEventsToo
		/// set to true, so definitions, panels and splitters that mark their events handled still
		/// reach the grid. Each handler compares the source's Parent with the sender, because these
		/// routed events can also arrive from elements further down the tree. Maximize and restore
		/// share one handler pair whether raised as a panel event or as the grid-level child event.
		/// </summary>
		public BKGrid()
		{
			this.AddHandler(BKColumnDefinition.VisibilityChangedEvent, new RoutedEventHandler(this.OnColumnVisibilityChanged), true);
			this.AddHandler(BKColumnDefinition.ExpandedEvent, new RoutedEventHandler(this.OnColumnExpanded), true);
			this.AddHandler(BKColumnDefinition.CollapsedEvent, new RoutedEventHandler(this.OnColumnCollapsed), true);
			this.AddHandler(BKColumnDefinition.InitialUnitChangedEvent, new RoutedEventHandler(this.OnColumnInitialUnitChanged), true);
			this.AddHandler(BKColumnDefinition.PersistedWidthChangedEvent, new RoutedEventHandler(this.OnColumnPersistedWidthChanged), true);

			this.AddHandler(BKRowDefinition.VisibilityChangedEvent, new RoutedEventHandler(this.OnRowVisibilityChanged), true);
			this.AddHandler(BKRowDefinition.ExpandedEvent, new RoutedEventHandler(this.OnRowExpanded), true);
			this.AddHandler(BKRowDefinition.CollapsedEvent, new RoutedEventHandler(this.OnRowCollapsed), true);
			this.AddHandler(BKRowDefinition.InitialUnitChangedEvent, new RoutedEventHandler(this.OnRowInitialUnitChanged), true);
			this.AddHandler(BKRowDefinition.PersistedHeightChangedEvent, new RoutedEventHandler(this.OnRowPersistedHeightChanged), true);

			this.AddHandler(BKPanelBase.MaximizedEvent, new RoutedEventHandler(this.OnChildMaximized), true);
			this.AddHandler(BKPanelBase.RestoredEvent, new RoutedEventHandler(this.OnChildRestored), true);

			this.AddHandler(BKGridBase.ChildMaximizedEvent, new RoutedEventHandler(this.OnChildMaximized), true);
			this.AddHandler(BKGridBase.ChildRestoredEvent, new RoutedEventHandler(this.OnChildRestored), true);

			// Mouse-down and mouse-up are handled in the tunnelling phase, so track sizes are
			// pinned before the splitter itself sees the mouse-down.
			this.AddHandler(UIElement.PreviewMouseDownEvent, new RoutedEventHandler(this.BeforeDraggingSplitter), false);

			this.AddHandler(UIElement.PreviewMouseUpEvent, new RoutedEventHandler(this.AfterDraggingSplitter), false);

			this.AddHandler(Thumb.DragStartedEvent, new RoutedEventHandler(this.OnSplitterDragStarted), true);
			this.AddHandler(Thumb.DragCompletedEvent, new RoutedEventHandler(this.OnSplitterDragCompleted), true);
		}

		#endregion //Constructors
		#region Event Handlers

		/// <summary>
		/// Runs for any mouse-down inside the grid and acts only when it lands on a splitter that
		/// is a direct child. It pins every visible non-splitter row and column that is collapsed
		/// or whose initial unit is Auto by setting its minimum and maximum to its current actual
		/// size. The drag can then only move star or pixel tracks. Example: a collapsed column 24
		/// wide gets MinWidth = MaxWidth = 24 until the button is released.
		/// </summary>
		private void BeforeDraggingSplitter(object sender, RoutedEventArgs e)
		{
			if (!((e.Source is BKGridSplitter) || (e.Source is System.Windows.Controls.GridSplitter)))
				return;

			if (((System.Windows.Controls.GridSplitter)e.Source).Parent != (DependencyObject)sender)
				return;

			BKGrid splitterParent = (BKGrid)sender;

			foreach (BKRowDefinition row in splitterParent.RowDefinitions)
			{
				if (!row.IsSplitter)
				{
					if (row.IsVisible && !row.IsExpanded)
					{
						row.MinHeight = row.ActualHeight;
						row.MaxHeight = row.ActualHeight;
					}
					else if (row.IsVisible && row.InitialUnit == GridUnitType.Auto)
					{
						row.MinHeight = row.ActualHeight;
						row.MaxHeight = row.ActualHeight;
					}
				}
			}

			foreach (BKColumnDefinition column in splitterParent.ColumnDefinitions)
			{
				if (!column.IsSplitter)
				{
					if (column.IsVisible && !column.IsExpanded)
					{
						column.MinWidth = column.ActualWidth;
						column.MaxWidth = column.ActualWidth;
					}
					else if (column.IsVisible && (column.InitialUnit == GridUnitType.Auto))
					{
						column.MinWidth = column.ActualWidth;
						column.MaxWidth = column.ActualWidth;
					}
				}
			}
		}

		/// <summary>
		/// Mouse-up counterpart of BeforeDraggingSplitter, with the same source checks. Rows are
		/// processed before columns, and each pass persists pixel sizes and releases the pins.
		/// </summary>
		private void AfterDraggingSplitter(object sender, RoutedEventArgs e)
		{
			if (!((e.Source is BKGridSplitter) || (e.Source is System.Windows.Controls.GridSplitter)))
				return;

			if (((System.Windows.Controls.GridSplitter)e.Source).Parent != (DependencyObject)sender)
				return;

			BKGrid splitterParent = (BKGrid)sender;

			this.AfterDraggingSplitterCalcRows(splitterParent, e);
			this.AfterDraggingSplitterCalcColumns(splitterParent, e);
		}

		/// <summary>
		/// For each non-splitter column whose initial unit is Pixel and that is expanded and
		/// visible, the rounded actual width becomes PersistedWidth; for example, 187.4 becomes
		/// 187. This is skipped when the column currently has star width, when its actual width is
		/// 0, or when the splitter shows a preview, because the preview path persists in
		/// OnSplitterDragCompleted instead. Pinned columns are then released: collapsed ones return
		/// to Auto with MinWidth 0, and Auto ones return to Auto with their default limits.
		/// </summary>
		private void AfterDraggingSplitterCalcColumns(BKGrid splitterParent, RoutedEventArgs e)
		{
			foreach (BKColumnDefinition column in splitterParent.ColumnDefinitions)
			{
				if (!column.IsSplitter)
				{
					if ((column.InitialUnit == GridUnitType.Pixel) && column.IsExpanded && column.IsVisible)
					{
						if ((column.Width.GridUnitType != GridUnitType.Star) && !((System.Windows.Controls.GridSplitter)e.Source).ShowsPreview && column.ActualWidth > 0.0)
						{
							column.PersistedWidth = Math.Round(column.ActualWidth);
						}
					}

					if (column.IsVisible && !column.IsExpanded)
					{
						column.MinWidth = 0;
						column.MaxWidth = column.DefaultMaxWidth;
						SetAutoWidth(column);
					}
					else if (column.IsVisible && (column.InitialUnit == GridUnitType.Auto))
					{
						column.MinWidth = column.DefaultMinWidth;
						column.MaxWidth = column.DefaultMaxWidth;
						SetAutoWidth(column);
					}
				}
			}
		}

		/// <summary>
		/// Row version of the column pass with the same conditions. Collapsed rows get MinHeight 0
		/// and Auto rows get DefaultMinHeight, both with DefaultMaxHeight.
		/// </summary>
		private void AfterDraggingSplitterCalcRows(BKGrid splitterParent, RoutedEventArgs e)
		{
			foreach (BKRowDefinition row in splitterParent.RowDefinitions)
			{
				if (!row.IsSplitter)
				{
					if ((row.InitialUnit == GridUnitType.Pixel) && row.IsExpanded && row.IsVisible)
					{
						if ((row.Height.GridUnitType != GridUnitType.Star) && !((System.Windows.Controls.GridSplitter)e.Source).ShowsPreview && (row.ActualHeight > 0.0))
						{
							row.PersistedHeight = Math.Round(row.ActualHeight);
						}
					}

					if (row.IsVisible && !row.IsExpanded)
					{
						row.MinHeight = 0;
						row.MaxHeight = row.DefaultMaxHeight;
						SetAutoHeight(row);
					}
					else if (row.IsVisible && (row.InitialUnit == GridUnitType.Auto))
					{
						row.MinHeight = row.DefaultMinHeight;
						row.MaxHeight = row.DefaultMaxHeight;
						SetAutoHeight(row);
					}
				}
			}
		}

		/// <summary>
		/// Starts tracking a drag, but only for a BKGridSplitter that is a direct child. A Vertical
		/// splitter resizes the columns beside it and any other orientation resizes rows.
		/// splitDragInProgress is set even when no pair of tracks is found.
		/// </summary>
		private void OnSplitterDragStarted(object sender, RoutedEventArgs e)
		{
			if (!(e.Source is BKGridSplitter) || (((BKGridSplitter)e.Source).Parent != (DependencyObject)sender))
			{
				return;
			}

			this.splitDragInProgress = true;

			BKGridSplitter splitter = (BKGridSplitter)e.Source;
			if (splitter.Orientation == Orientation.Vertical)
			{
				this.OnSplitterDragStartedHorizontal(splitter, e);
			}
			else
			{
				this.OnSplitterDragStartedVertical(splitter);
			}
		}

		/// <summary>
		/// Chooses the two columns this drag will resize, using the splitter's own column index as
		/// reference. At index 0 or the last index there is no column on one side, so nothing is
		/// tracked. When both immediate neighbours are visible, expanded and not Auto, they are
		/// used directly; otherwise the nearest flexible column on each side is searched for. Once
		/// a pair is found, a DragDelta handler is attached and both columns are flagged
		/// IsSplitterResized.
		/// </summary>
		private void OnSplitterDragStartedHorizontal(BKGridSplitter splitter, RoutedEventArgs e)
		{
			int splitterPosition = Grid.GetColumn(splitter);
			if ((splitterPosition <= 0) || (splitterPosition >= this.ColumnDefinitions.Count - 1))
			{
				// Can't do anything to either side of the outermost splitters
				return;
			}

			BKColumnDefinition left = (BKColumnDefinition)this.ColumnDefinitions[splitterPosition - 1];
			BKColumnDefinition right = (BKColumnDefinition)this.ColumnDefinitions[splitterPosition + 1];

			if (left.IsVisible && left.IsExpanded && (left.Width.GridUnitType != GridUnitType.Auto)
				&& right.IsVisible && right.IsExpanded && (right.Width.GridUnitType != GridUnitType.Auto))
			{
				// Change the widths on both immediate neighbors because they are visible and expanded
				this.changingColumnLeft = left;
				this.changingColumnRight = right;

				// The DragDelta handler is added only for the length of a tracked drag and removed
				// in OnSplitterDragCompleted, so deltas are processed only while a pair exists.
				this.AddHandler(Thumb.DragDeltaEvent, new RoutedEventHandler(this.OnSplitterDragDelta), true);
				Point mousePosition = Mouse.GetPosition(this);
				this.initialSplitterX = mousePosition.X;
				this.initialSplitterY = mousePosition.Y;
				this.initialWidthLeft = changingColumnLeft.ActualWidth;
				this.initialWidthRight = changingColumnRight.ActualWidth;
			}
			else if (!left.IsVisible || !left.IsExpanded || (left.Width.GridUnitType == GridUnitType.Auto)
				|| !right.IsVisible || !right.IsExpanded || (right.Width.GridUnitType == GridUnitType.Auto))
			{
				// Find a flexible column to the left and to the right of the splitterPosition that can be shrunk,
				// and make sure they won't both be 0 width while actually dragging
				this.changingColumnLeft = this.GetFirstFlexibleColumnLeft(splitterPosition);
				this.changingColumnRight = this.GetFirstFlexibleColumnRight(splitterPosition);

				if (changingColumnLeft != null && changingColumnRight != null)
				{
					this.AddHandler(Thumb.DragDeltaEvent, new RoutedEventHandler(this.OnSplitterDragDelta), true);
					Point mousePosition = Mouse.GetPosition(this);
					this.initialSplitterX = mousePosition.X;
					this.initialSplitterY = mousePosition.Y;
					this.initialWidthLeft = changingColumnLeft.ActualWidth;
					this.initialWidthRight = changingColumnRight.ActualWidth;
				}
				else
				{
					// Both sides are needed, because the adjustment moves width from one column to
					// the other. With either side missing, neither column is tracked and the drag
					// changes nothing here.
					this.changingColumnLeft = null;
					this.changingColumnRight = null;
				}
			}

			if (this.changingColumnLeft != null && this.changingColumnRight != null)
			{
				this.changingColumnLeft.IsSplitterResized = true;
				this.changingColumnRight.IsSplitterResized = true;
			}
		}

		/// <summary>
		/// Row equivalent of the column selection, keyed on the splitter's row index and the rows
		/// directly above and below it.
		/// </summary>
		private void OnSplitterDragStartedVertical(BKGridSplitter splitter)
		{
			int splitterPosition = Grid.GetRow(splitter);
			if ((splitterPosition <= 0) || (splitterPosition >= this.RowDefinitions.Count - 1))
			{
				// Can't do anything to either side of the outermost splitters
				return;
			}

			BKRowDefinition above = (BKRowDefinition)this.RowDefinitions[splitterPosition - 1];
			BKRowDefinition below = (BKRowDefinition)this.RowDefinitions[splitterPosition + 1];

			if (above.IsVisible && above.IsExpanded && (above.Height.GridUnitType != GridUnitType.Auto)
				&& below.IsVisible && below.IsExpanded && (below.Height.GridUnitType != GridUnitType.Auto))
			{
				// Change the heights on both immediate neighbors because they are visible and expanded
				this.changingRowAbove = above;
				this.changingRowBelow = below;

				this.AddHandler(Thumb.DragDeltaEvent, new RoutedEventHandler(this.OnSplitterDragDelta), true);
				Point mousePosition = Mouse.GetPosition(this);
				this.initialSplitterX = mousePosition.X;
				this.initialSplitterY = mousePosition.Y;
				this.initialHeightAbove = changingRowAbove.ActualHeight;
				this.initialHeightBelow = changingRowBelow.ActualHeight;
			}
			else if (!above.IsVisible || !above.IsExpanded || (above.Height.GridUnitType == GridUnitType.Auto)
				|| !below.IsVisible || !below.IsExpanded || (below.Height.GridUnitType == GridUnitType.Auto))
			{
				// Find a flexible row above and below the splitterPosition that can be shrunk,
				// and make sure they won't both be 0 height while actually dragging
				this.changingRowAbove = this.GetFirstFlexibleRowAbove(splitterPosition);
				this.changingRowBelow = this.GetFirstFlexibleRowBelow(splitterPosition);

				if (changingRowAbove != null && changingRowBelow != null)
				{
					this.AddHandler(Thumb.DragDeltaEvent, new RoutedEventHandler(this.OnSplitterDragDelta), true);
					Point mousePosition = Mouse.GetPosition(this);
					this.initialSplitterX = mousePosition.X;
					this.initialSplitterY = mousePosition.Y;
					this.initialHeightAbove = changingRowAbove.ActualHeight;
					this.initialHeightBelow = changingRowBelow.ActualHeight;
				}
				else
				{
					this.changingRowAbove = null;
					this.changingRowBelow = null;
				}
			}

			if (this.changingRowAbove != null && this.changingRowBelow != null)
			{
				this.changingRowAbove.IsSplitterResized = true;
				this.changingRowBelow.IsSplitterResized = true;
			}
		}

		/// <summary>
		/// For a preview splitter no delta was applied during the drag, so the final mouse offset
		/// is applied once here and the resulting pixel sizes are written as PersistedWidth or
		/// PersistedHeight. splitDragInProgress is still true at that point, so those writes are
		/// not re-applied by the persisted-size handlers. Then, whatever the splitter type, the
		/// DragDelta handler is removed, the IsSplitterResized flags are cleared and the tracked
		/// pair is reset.
		/// </summary>
		private void OnSplitterDragCompleted(object sender, RoutedEventArgs e)
		{
			if (!(e.Source is BKGridSplitter) || (((BKGridSplitter)e.Source).Parent != (DependencyObject)sender))
			{
				return;
			}

			BKGridSplitter splitter = (BKGridSplitter)e.Source;
			if (splitter.ShowsPreview)
			{
				if (splitter.Orientation == Orientation.Vertical && this.changingColumnLeft != null && this.changingColumnRight != null)
				{
					Point currentPosition = Mouse.GetPosition(this);
					double deltaX = currentPosition.X - this.initialSplitterX;
					// Example: the drag started at X 400 and ends at X 430, giving deltaX 30; a
					// left column of 200 and a right column of 300 become 230 and 270.
					this.AdjustColumnWidth(deltaX, true);
					// changingColumnLeft/Right are set here, because the drag start found a
					// flexible pair.
					if (changingColumnLeft.Width.GridUnitType == GridUnitType.Pixel)
					{
						// Make sure the column definition properties have been set
						changingColumnLeft.PersistedWidth = actualWidthLeft;
					}
					if (changingColumnRight.Width.GridUnitType == GridUnitType.Pixel)
					{
						// Make sure the column definition properties have been set
						changingColumnRight.PersistedWidth = actualWidthRight;
					}
				}
				else if (splitter.Orientation == Orientation.Horizontal && this.changingRowAbove != null && this.changingRowBelow != null)
				{
					// Make sure the row definition properties have been set
					Point currentPosition = Mouse.GetPosition(this);
					double deltaY = currentPosition.Y - this.initialSplitterY;
					this.AdjustRowHeight(deltaY, true);
					if (changingRowAbove.Height.GridUnitType == GridUnitType.Pixel)
					{
						changingRowAbove.PersistedHeight = actualHeightAbove;
					}
					if (changingRowBelow.Height.GridUnitType == GridUnitType.Pixel)
					{
						changingRowBelow.PersistedHeight = actualHeightBelow;
					}
				}
			}
			if (this.changingColumnLeft != null && this.changingColumnRight != null)
			{
				// Removing with a new delegate works because delegates that target the same method
				// on the same instance compare equal.
				this.RemoveHandler(Thumb.DragDeltaEvent, new RoutedEventHandler(this.OnSplitterDragDelta));
				this.changingColumnLeft.IsSplitterResized = false;
				this.changingColumnRight.IsSplitterResized = false;
				this.changingColumnLeft = null;
				this.changingColumnRight = null;
			}
			if (this.changingRowAbove != null && this.changingRowBelow != null)
			{
				this.RemoveHandler(Thumb.DragDeltaEvent, new RoutedEventHandler(this.OnSplitterDragDelta));
				this.changingRowAbove.IsSplitterResized = false;
				this.changingRowBelow.IsSplitterResized = false;
				this.changingRowAbove = null;
				this.changingRowBelow = null;
			}
			this.splitDragInProgress = false;
		}

		/// <summary>
		/// Marks every DragDelta that reaches the grid as handled before checking its source. Only
		/// non-preview splitters resize live; preview splitters wait for DragCompleted. The offset
		/// is the current mouse position minus the position stored at drag start.
		/// </summary>
		private void OnSplitterDragDelta(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			if (!(e.Source is BKGridSplitter) || ((BKGridSplitter)e.Source).Parent != (DependencyObject)sender)
			{
				return;
			}

			BKGridSplitter splitter = (BKGridSplitter)e.Source;
			if (!splitter.ShowsPreview)
			{
				if (splitter.Orientation == Orientation.Vertical)
				{
					Point currentPosition = Mouse.GetPosition(this);
					double deltaX = currentPosition.X - this.initialSplitterX;
					this.AdjustColumnWidth(deltaX, false);
				}
				else if (splitter.Orientation == Orientation.Horizontal)
				{
					Point currentPosition = Mouse.GetPosition(this);
					double deltaY = currentPosition.Y - this.initialSplitterY;
					this.AdjustRowHeight(deltaY, false);
				}
			}
		}

		/// <summary>
		/// Moves deltaX pixels from one tracked column to the other, keeping their combined width
		/// and clamping at each column's MinWidth. Example with left 200, right 300 and both
		/// minimums 50: deltaX 40 gives 240 and 260. deltaX -180 would make the left 20, so it is
		/// held at 50 and the right gets 500 - 50 = 450. deltaX 280 holds the right at 50 and gives
		/// the left 450. Only columns currently in pixel units are written, and widths are not
		/// rounded.
		/// </summary>
		private void AdjustColumnWidth(double deltaX, bool showsPreview)
		{
			double newWidthLeft = changingColumnLeft.MinWidth;
			double newWidthRight = changingColumnRight.MinWidth;

			if ((this.initialWidthLeft + deltaX > changingColumnLeft.MinWidth) && (this.initialWidthRight - deltaX > changingColumnRight.MinWidth))
			{
				newWidthLeft = this.initialWidthLeft + deltaX;
				newWidthRight = this.initialWidthRight - deltaX;
			}
			else if (this.initialWidthLeft + deltaX <= changingColumnLeft.MinWidth)
			{
				newWidthLeft = changingColumnLeft.MinWidth;
				newWidthRight = (this.initialWidthLeft + this.initialWidthRight) - changingColumnLeft.MinWidth;
			}
			else if (this.initialWidthRight - deltaX <= changingColumnRight.MinWidth)
			{
				newWidthLeft = (this.initialWidthLeft + this.initialWidthRight) - changingColumnRight.MinWidth;
				newWidthRight = changingColumnRight.MinWidth;
			}

			if (changingColumnLeft.Width.GridUnitType == GridUnitType.Pixel)
			{
				this.SetPixelWidth(changingColumnLeft, newWidthLeft);
				if (showsPreview)
				{
					this.actualWidthLeft = newWidthLeft;
				}
			}
			if (changingColumnRight.Width.GridUnitType == GridUnitType.Pixel)
			{
				this.SetPixelWidth(changingColumnRight, newWidthRight);
				if (showsPreview)
				{
					this.actualWidthRight = newWidthRight;
				}
			}
		}

		/// <summary>
		/// Same arithmetic as AdjustColumnWidth for the two tracked rows, except that the heights
		/// passed to SetPixelHeight are rounded while the stored preview heights keep the unrounded
		/// value. Example: above 120.5, below 80, minimums 20 and deltaY 10 give 130.5 and 70,
		/// applied as 130 and 70, since Math.Round rounds halves to even.
		/// </summary>
		private void AdjustRowHeight(double deltaY, bool showsPreview)
		{
			double newMinHeightAbove = changingRowAbove.MinHeight;
			double newMinHeightBelow = changingRowBelow.MinHeight;

			if ((this.initialHeightAbove + deltaY > changingRowAbove.MinHeight) && (this.initialHeightBelow - deltaY > changingRowBelow.MinHeight))
			{
				newMinHeightAbove = this.initialHeightAbove + deltaY;
				newMinHeightBelow = this.initialHeightBelow - deltaY;
			}
			else if (this.initialHeightAbove + deltaY <= changingRowAbove.MinHeight)
			{
				newMinHeightAbove = changingRowAbove.MinHeight;
				newMinHeightBelow = (this.initialHeightAbove + this.initialHeightBelow) - changingRowAbove.MinHeight;
			}
			else if (this.initialHeightBelow - deltaY <= changingRowBelow.MinHeight)
			{
				newMinHeightAbove = (this.initialHeightAbove + this.initialHeightBelow) - changingRowBelow.MinHeight;
				newMinHeightBelow = changingRowBelow.MinHeight;
			}

			if (changingRowAbove.Height.GridUnitType == GridUnitType.Pixel)
			{
				this.SetPixelHeight(changingRowAbove, Math.Round(newMinHeightAbove));
				if (showsPreview)
				{
					this.actualHeightAbove = newMinHeightAbove;
				}
			}

			if (changingRowBelow.Height.GridUnitType == GridUnitType.Pixel)
			{
				SetPixelHeight(changingRowBelow, Math.Round(newMinHeightBelow));
				if (showsPreview)
				{
					this.actualHeightBelow = newMinHeightBelow;
				}
			}
		}

		/// <summary>
		/// Accepts only a direct child that is a BKPanel or carries the panel behaviour. It records
		/// that child as MaximizedChild and rearranges, so RedistributeChildren can stretch it
		/// across the grid.
		/// </summary>
		private void OnChildMaximized(object sender, RoutedEventArgs e)
		{
			FrameworkElement source;
			if ((source = e.Source as FrameworkElement) == null || (!((source is BKPanel) ||
				GetHasPanelBehavior(source)) || source.Parent != (DependencyObject) sender))
			{
				return;
			}

			this.MaximizedChild = source;
			this.RearrangeChildren();
		}

		/// <summary>
		/// Clears MaximizedChild for a qualifying direct child and rearranges, so the children
		/// return to their own cells through ResetChild.
		/// </summary>
		private void OnChildRestored(object sender, RoutedEventArgs e)
		{
			FrameworkElement source;
			if ((source = e.Source as FrameworkElement) == null || (!((source is BKPanel) ||
				GetHasPanelBehavior(source)) || source.Parent != (DependencyObject) sender))
			{
				return;
			}

			this.MaximizedChild = null;
			this.RearrangeChildren();
		}

		/// <summary>
		/// Recomputes sizing when a column is shown or hidden, ignoring splitter columns and any
		/// change before DoneLoading. There are three cases: hidden, shown but collapsed, and shown
		/// and expanded. Every path ends by rearranging or queueing a pass, refreshing toggle
		/// availability and minimum width, and squeezing columns unless a squeeze is already
		/// running.
		/// </summary>
		private void OnColumnVisibilityChanged(object sender, RoutedEventArgs e)
		{
			BKColumnDefinition column = (BKColumnDefinition)e.OriginalSource;
			if (column == null || column.Parent != sender)
				return;
	
			if (!column.IsSplitter && this.DoneLoading)
			{
				if (!column.IsVisible)
				{
					// A hidden column that held star sizing, either now or by its initial unit,
					// hands the star share to the column returned by
					// VisibleExpandedColumnWithHighestRank(true). That column is expanded first if
					// needed. The hidden column is then pinned to zero width with MinWidth and
					// MaxWidth 0.
					if (column.Width.GridUnitType != GridUnitType.Pixel || column.InitialUnit == GridUnitType.Star)
					{
						if ((column.Width.GridUnitType == GridUnitType.Star) || (column.InitialUnit == GridUnitType.Star))
						{
							BKColumnDefinition currentStarColumn = VisibleExpandedColumnWithHighestRank(true);
							if (currentStarColumn != null)
							{
								if (!currentStarColumn.IsExpanded)
									currentStarColumn.IsExpanded = true;

								this.SetStarWidth(currentStarColumn, 1);
							}
						}
					}
					this.SetPixelWidth(column, 0);
					column.MinWidth = 0;
					column.MaxWidth = 0;
				}
				else if (!column.IsExpanded)
				{
					// A shown but collapsed column takes Auto width when other columns are
					// visible. If it is the only visible one, the current star column is zeroed
					// and this column takes star width, so the grid is still filled.
					if (this.NumberOfVisibleColumns() > 1)
					{
						this.SetAutoWidth(column);
						column.MinWidth = 0;
						column.MaxWidth = column.DefaultMaxWidth;
					}
					else
					{
						BKColumnDefinition currentColumn = this.CurrentColumnWithStarSize();
						if (currentColumn != null)
						{
							this.SetPixelWidth(currentColumn, 0);
							currentColumn.MinWidth = 0;
							currentColumn.MaxWidth = 0;
						}
						this.SetStarWidth(column, 1);
					}
				}
				else
				{
					// A shown, expanded column that ranks highest takes star width. The previous
					// star holder gets a size from its state: zero if hidden, Auto if initially
					// Auto, its PersistedWidth if initially Pixel with a positive persisted value,
					// otherwise its DefaultMinWidth. Other columns get Auto, their persisted width
					// or DefaultMinWidth, chosen in that order.
					if (column == this.VisibleExpandedColumnWithHighestRank(true))
					{
						BKColumnDefinition previousWithStarSize = CurrentColumnWithStarSize();
						if (previousWithStarSize != null)
						{
							if (!previousWithStarSize.IsVisible)
							{
								this.SetPixelWidth(previousWithStarSize, 0);
								previousWithStarSize.MinWidth = 0;
								previousWithStarSize.MaxWidth = 0;
							}
							else if (previousWithStarSize.InitialUnit == GridUnitType.Auto)
							{
								this.SetAutoWidth(previousWithStarSize);
							}
							else if ((previousWithStarSize.InitialUnit == GridUnitType.Pixel) && previousWithStarSize.IsVisible && (previousWithStarSize.PersistedWidth > 0))
							{
								this.SetPixelWidth(previousWithStarSize, previousWithStarSize.PersistedWidth);
							}
							else if (previousWithStarSize.InitialUnit == GridUnitType.Pixel)
							{
								this.SetPixelWidth(previousWithStarSize, previousWithStarSize.DefaultMinWidth);
							}
						}

						this.SetStarWidth(column, 1);
					}
					else if (column.InitialUnit == GridUnitType.Auto) 
					{
						this.SetAutoWidth(column);
					}
					else if (column.PersistedWidth != 0)
					{
						this.SetPixelWidth(column, column.PersistedWidth);
					}
					else
					{
						this.SetPixelWidth(column, column.DefaultMinWidth);
					}

					column.MinWidth = column.DefaultMinWidth;
					column.MaxWidth = column.DefaultMaxWidth;
				}

				// While RearrangeChildren is already running, this change is only counted;
				// RearrangeChildren sees the count after its pass and runs again.
				if (!this.isRearranging)
				{
					this.RearrangeChildren();
				}
				else
				{
					this.cuedColumns += 1;
				}

				this.SetCanToggleColumns();
				UpdateMinWidth();

				// IsSqueezingWidth keeps a squeeze from starting inside another.
				if (!this.IsSqueezingWidth)
					this.SqueezeColumns();
			}
		}

		/// <summary>
		/// Gives an expanded, visible column its working width by the same rules as the expanded
		/// branch of OnColumnVisibilityChanged. Here, though, a hidden previous star holder is not
		/// zeroed, only MinWidth is restored, and there is no DoneLoading check. The rearrange,
		/// toggle, minimum-width and squeeze steps run even when the column is hidden.
		/// </summary>
		private void OnColumnExpanded(object sender, RoutedEventArgs e)
		{
			BKColumnDefinition column = (BKColumnDefinition)e.OriginalSource;
			if (column == null || column.Parent != sender)
				return;

			if (column.IsVisible)
			{
				if (column == this.VisibleExpandedColumnWithHighestRank(true))
				{
					BKColumnDefinition previousWithStarSize = CurrentColumnWithStarSize();
					if (previousWithStarSize != null)
					{
						if (previousWithStarSize.InitialUnit == GridUnitType.Auto)
						{
							this.SetAutoWidth(previousWithStarSize);
						}
						else if ((previousWithStarSize.InitialUnit == GridUnitType.Pixel) && previousWithStarSize.IsVisible && (previousWithStarSize.PersistedWidth > 0))
						{
							this.SetPixelWidth(previousWithStarSize, previousWithStarSize.PersistedWidth);
						}
						else if (previousWithStarSize.InitialUnit == GridUnitType.Pixel)
						{
							this.SetPixelWidth(previousWithStarSize, previousWithStarSize.DefaultMinWidth);
						}
					}

					this.SetStarWidth(column, 1);
				}
				else if (column.InitialUnit == GridUnitType.Auto)
				{
					this.SetAutoWidth(column);
				}
				else if (column.PersistedWidth != 0)
				{
					this.SetPixelWidth(column, column.PersistedWidth);
				}
				else
				{
					this.SetPixelWidth(column, column.DefaultMinWidth);
				}

				if (!column.IsSplitter)
				{
					column.MinWidth = column.DefaultMinWidth;
				}
			}

			if (!this.isRearranging)
			{
				this.RearrangeChildren();
			}
			else
			{
				this.cuedColumns += 1;
			}

			this.SetCanToggleColumns();
			UpdateMinWidth();

			if (!this.IsSqueezingWidth)
				this.SqueezeColumns();
		}

		/// <summary>
		/// If the collapsing column is the current star holder and still has width, star sizing
		/// moves to VisibleExpandedColumnWithHighestRank(false), so the remaining columns keep
		/// filling the grid. The collapsed column itself takes Auto width with MinWidth 0, so it
		/// sizes to its content.
		/// </summary>
		private void OnColumnCollapsed(object sender, RoutedEventArgs e)
		{
			BKColumnDefinition column = (BKColumnDefinition)e.OriginalSource;
			if (column == null || column.Parent != sender)
				return;
	
			if (!column.IsSplitter && (column.ActualWidth != 0) && (column == this.CurrentColumnWithStarSize()))
			{
				BKColumnDefinition lastVisibleExpanded = this.VisibleExpandedColumnWithHighestRank(false);
				if (lastVisibleExpanded != null)
				{
					this.SetStarWidth(lastVisibleExpanded, 1);
				}
			}
			if (!column.IsSplitter)
			{
				this.SetAutoWidth(column);
				column.MinWidth = 0;
			}
			if (!this.isRearranging)
			{
				this.RearrangeChildren();
			}
			else
			{
				this.cuedColumns += 1;
			}
			this.SetCanToggleColumns();
			UpdateMinWidth();

			if (!this.IsSqueezingWidth)
				this.SqueezeColumns();
		}

		/// <summary>
		/// Only triggers a rearrange, and only for a BKPanel source that is a direct child.
		/// </summary>
		private void OnColumnInitialUnitChanged(object sender, RoutedEventArgs e)
		{
			if (!(e.Source is BKPanel) || ((BKPanel)e.Source).Parent != (DependencyObject)sender)
				return;
	
			this.RearrangeChildren();
		}

		/// <summary>
		/// Pushes an externally changed PersistedWidth into the layout. It acts only once the grid
		/// is loaded, outside a splitter drag, for a visible, expanded, non-splitter column whose
		/// initial and current units are Pixel, and only when the value differs from the actual
		/// width. Example: PersistedWidth set to 250 while the column is 200 wide calls
		/// SetPixelWidth with 250 and then squeezes the columns.
		/// </summary>
		private void OnColumnPersistedWidthChanged(object sender, RoutedEventArgs e)
		{
			BKColumnDefinition column = (BKColumnDefinition)e.OriginalSource;
			if (column == null || column.Parent != sender)
				return;
	
			if (this.IsLoaded && 
				!this.splitDragInProgress && 
				!column.IsSplitter && 
				column.IsExpanded && 
				column.IsVisible && 
				column.InitialUnit == GridUnitType.Pixel)
			{
				if ((column.Width.GridUnitType == GridUnitType.Pixel) && (column.ActualWidth != column.PersistedWidth))
				{
					SetPixelWidth(column, column.PersistedWidth);
					if ((!this.IsSqueezingWidth))
					{
						this.SqueezeColumns();
					}
				}
			}
		}

		/// <summary>
		/// Row counterpart of OnColumnVisibilityChanged with the same three cases. In the expanded
		/// case, the previous star holder is adjusted only when it is a different row.
		/// </summary>
		private void OnRowVisibilityChanged(object sender, RoutedEventArgs e)
		{
			BKRowDefinition row = (BKRowDefinition)e.OriginalSource;
			if (row == null || row.Parent != sender)
				return;
	
			if (!row.IsSplitter && this.DoneLoading)
			{
				if (!row.IsVisible)
				{
					if (row.Height.GridUnitType != GridUnitType.Pixel || row.InitialUnit == GridUnitType.Star)
					{
						if ((row.Height.GridUnitType == GridUnitType.Star) || (row.InitialUnit == GridUnitType.Star))
						{
							BKRowDefinition currentStarRow = VisibleExpandedRowWithHighestRank(true);
							if (currentStarRow != null)
							{
								if (!currentStarRow.IsExpanded)
									currentStarRow.IsExpanded = true;

								this.SetStarHeight(currentStarRow, 1);
							}
						}
					}
					this.SetPixelHeight(row, 0);
					row.MinHeight = 0;
					row.MaxHeight = 0;
				}
				else if (!row.IsExpanded)
				{
					if (this.NumberOfVisibleRows() > 1)
					{
                        this.SetAutoHeight(row);
						row.MinHeight = 0;
						row.MaxHeight = row.DefaultMaxHeight;
					}
					else
					{
						BKRowDefinition currentRow = this.CurrentRowWithStarSize();
						if (currentRow != null)
						{
							this.SetPixelHeight(currentRow, 0);
							currentRow.MinHeight = 0;
							currentRow.MaxHeight = 0;
						}
						this.SetStarHeight(row, 1);
					}
				}
				else
				{
					if (row == this.VisibleExpandedRowWithHighestRank(true))
					{
						BKRowDefinition previousWithStarSize = CurrentRowWithStarSize();
						if (previousWithStarSize != null && row != previousWithStarSize)
						{
							if (!previousWithStarSize.IsVisible)
							{
								this.SetPixelHeight(previousWithStarSize, 0);
								previousWithStarSize.MinHeight = 0;
								previousWithStarSize.MaxHeight = 0;
							}
							else if (previousWithStarSize.InitialUnit == GridUnitType.Auto)
							{
								this.SetAutoHeight(previousWithStarSize);
							}
							else if ((previousWithStarSize.InitialUnit == GridUnitType.Pixel) && previousWithStarSize.IsVisible && (previousWithStarSize.PersistedHeight > 0))
							{
								this.SetPixelHeight(previousWithStarSize, previousWithStarSize.PersistedHeight);
							}
							else if (previousWithStarSize.InitialUnit == GridUnitType.Pixel)
							{
								this.SetPixelHeight(previousWithStarSize, previousWithStarSize.DefaultMinHeight);
							}
						}

						this.SetStarHeight(row, 1);
					}
					else if (row.InitialUnit == GridUnitType.Auto)
					{
						this.SetAutoHeight(row);
					}
					else if (row.PersistedHeight != 0)
					{
						this.SetPixelHeight(row, row.PersistedHeight);
					}
					else
					{
						this.SetPixelHeight(row, row.DefaultMinHeight);
					}
					row.MinHeight = row.DefaultMinHeight;
					row.MaxHeight = row.DefaultMaxHeight;
				}

				if (!this.isRearranging)
				{
					this.RearrangeChildren();
				}
				else
				{
					this.cuedRows += 1;
				}

				this.SetCanToggleRows();
				UpdateMinHeight();

				if (!this.IsSqueezingHeight)
					this.SqueezeRows();
			}
		}

		/// <summary>
		/// Row counterpart of OnColumnExpanded, with the same rules applied to heights.
		/// </summary>
		private void OnRowExpanded(object sender, RoutedEventArgs e)
		{
			BKRowDefinition row = (BKRowDefinition)e.OriginalSource;
			if (row == null || row.Parent != sender)
				return;
	
			if (row.IsVisible)
			{
				if (row == this.VisibleExpandedRowWithHighestRank(true))
				{
					BKRowDefinition previousWithStarSize = CurrentRowWithStarSize();
					if (previousWithStarSize != null)
					{
						if (previousWithStarSize.InitialUnit == GridUnitType.Auto)
						{
							this.SetAutoHeight(previousWithStarSize);
						}
						else if ((previousWithStarSize.InitialUnit == GridUnitType.Pixel) && previousWithStarSize.IsVisible && (previousWithStarSize.PersistedHeight > 0))
						{
							this.SetPixelHeight(previousWithStarSize, previousWithStarSize.PersistedHeight);
						}
						else if (previousWithStarSize.InitialUnit == GridUnitType.Pixel)
						{
							this.SetPixelHeight(previousWithStarSize, previousWithStarSize.DefaultMinHeight);
						}
					}

					this.SetStarHeight(row, 1);
				}
				else if (row.InitialUnit == GridUnitType.Auto)
				{
					this.SetAutoHeight(row);
				}
				else if (row.PersistedHeight != 0)
				{
					this.SetPixelHeight(row, row.PersistedHeight);
				}
				else
				{
					this.SetPixelHeight(row, row.DefaultMinHeight);
				}

				if (!row.IsSplitter)
				{
					row.MinHeight = row.DefaultMinHeight;
				}
			}
			
			if (!this.isRearranging)
			{
				this.RearrangeChildren();
			}
			else
			{
				this.cuedRows += 1;
			}

			this.SetCanToggleRows();
			UpdateMinHeight();

			if (!this.IsSqueezingHeight)
				this.SqueezeRows();
		}

		/// <summary>
		/// Row counterpart of OnColumnCollapsed: star sizing moves away from a collapsing star row,
		/// and the row itself becomes Auto with MinHeight 0.
		/// </summary>
		private void OnRowCollapsed(object sender, RoutedEventArgs e)
		{
			BKRowDefinition row = (BKRowDefinition)e.OriginalSource;
			if (row == null || row.Parent != sender)
				return;
	
			if (!row.IsSplitter && (row.ActualHeight != 0) && (row == this.CurrentRowWithStarSize()))
			{
				BKRowDefinition lastVisibleExpanded = this.VisibleExpandedRowWithHighestRank(false);
				if (lastVisibleExpanded != null)
				{
					this.SetStarHeight(lastVisibleExpanded, 1);
				}
			}
			
			if (!row.IsSplitter)
			{
					this.SetAutoHeight(row);
				row.MinHeight = 0;
			}

			if (!this.isRearranging)
			{
				this.RearrangeChildren();
			}
			else
			{
				this.cuedRows += 1;
			}

			this.SetCanToggleRows();
			UpdateMinHeight();

			if (!this.IsSqueezingHeight)
				this.SqueezeRows();
		}

		/// <summary>
		/// Row counterpart of OnColumnInitialUnitChanged.
		/// </summary>
		private void OnRowInitialUnitChanged(object sender, RoutedEventArgs e)
		{
			if (!(e.Source is BKPanel) || ((BKPanel)e.Source).Parent != (DependencyObject)sender)
				return;
	
			this.RearrangeChildren();
		}

		/// <summary>
		/// Row counterpart of OnColumnPersistedWidthChanged with the same conditions; the new
		/// height is applied through SetPixelHeight, and no squeeze pass follows.
		/// </summary>
		private void OnRowPersistedHeightChanged(object sender, RoutedEventArgs e)
		{
			BKRowDefinition row = (BKRowDefinition)e.OriginalSource;
			if (row == null || row.Parent != sender)
				return;
	
			if (this.IsLoaded && 
				!this.splitDragInProgress && 
				!row.IsSplitter && 
				row.IsExpanded && 
				row.IsVisible && 
				row.InitialUnit == GridUnitType.Pixel)
			{
				if ((row.Height.GridUnitType == GridUnitType.Pixel) && (row.ActualHeight != row.PersistedHeight))
				{
					SetPixelHeight(row, row.PersistedHeight);
				}
			}
		}

		#endregion //Event Handlers
		#region Methods

		/// <summary>
		/// Runs ToggleChildren and then ToggleSplitters with isRearranging set, so handlers they
		/// trigger only count a queued change. After the flag is cleared, any queued change resets
		/// both counters and runs the whole method again, repeating until a pass queues nothing.
		/// Each level then calls RedistributeChildren, so that can run more than once per outer
		/// call. A call made while a pass is in progress does nothing.
		/// </summary>
		private void RearrangeChildren()
		{
			if (this.isRearranging == false)
			{
				this.isRearranging = true;

				this.ToggleChildren();
				this.ToggleSplitters();

				this.isRearranging = false;

				if (this.cuedColumns > 0 || this.cuedRows > 0)
				{
					// Process any queued column and row visibility changes
					this.cuedColumns = 0;
					this.cuedRows = 0;
					this.RearrangeChildren();
				}

				this.RedistributeChildren();
			}
		}

		/// <summary>
		/// Assigns grid cells after a rearrange. Docking indicators and the splitters matched by
		/// the check below keep their cells. While a child is maximized, a maximized BKPanel spans
		/// all columns from column 0 when its direction is Horizontal, all rows from row 0 when
		/// Vertical, and the whole grid otherwise. A maximized element with panel behaviour spans
		/// the whole grid, and every other child goes through ResetChild.
		/// </summary>
		private void RedistributeChildren()
		{
			// Loop through the non-maximized children and reset their row/column values
			foreach (UIElement child in this.Children)
			{
				if (child is BKDockingAreaIndicator)
				{
					continue;
				}
				if (child is BKGridSplitter && (child is System.Windows.Controls.GridSplitter || child.Visibility != Visibility.Visible))
				{
					continue;
				}
				if (this.HasMaximizedChild)
				{
					if (child is BKPanel && ((BKPanel) child).IsMaximized)
					{
						if (((BKPanel) child).MaximizeDirection == MaximizeDirection.Horizontal)
						{
							Grid.SetColumn(child, 0);
							// Grid spans must be at least 1, so a span is only set when
							// definitions exist. Example: with 5 columns, the panel gets column 0
							// and column span 5.
							if (this.ColumnDefinitions.Count > 0)
							{
								Grid.SetColumnSpan(child, this.ColumnDefinitions.Count);
							}
						}
						else if (((BKPanel) child).MaximizeDirection == MaximizeDirection.Vertical)
						{
							Grid.SetRow(child, 0);
							if (this.RowDefinitions.Count > 0)
							{
								Grid.SetRowSpan(child, this.RowDefinitions.Count);
							}
						}
						else
						{
							Grid.SetRow(child, 0);
							Grid.SetColumn(child, 0);
							if (this.RowDefinitions.Count > 0)
							{
								Grid.SetRowSpan(child, this.RowDefinitions.Count);
							}
							if (this.ColumnDefinitions.Count > 0)
							{
								Grid.SetColumnSpan(child, this.ColumnDefinitions.Count);
							}
						}
					}
					else if (GetHasPanelBehavior(child) && GetIsMaximized(child))
					{
						Grid.SetRow(child, 0);
						Grid.SetColumn(child, 0);
						if (this.RowDefinitions.Count > 0)
						{
							Grid.SetRowSpan(child, this.RowDefinitions.Count);
						}
						if (this.ColumnDefinitions.Count > 0)
						{
							Grid.SetColumnSpan(child, this.ColumnDefinitions.Count);
						}
					}
					else
					{
						this.ResetChild(child);
					}
				}
				else
				{
					this.ResetChild(child);
				}
			}
		}

		#endregion //Methods
	}
}
