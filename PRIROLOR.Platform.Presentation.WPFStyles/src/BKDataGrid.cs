using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	/// <summary>
	/// DataGrid that exposes its selection as a bindable property and adds display flags for its
	/// style.
	/// </summary>
	public class BKDataGrid : DataGrid
	{
		/// <summary>
		/// The value is null until the first SelectionChanged, and afterwards it is whatever
		/// SelectedItems returned at the last change.
		/// </summary>
		public static readonly DependencyProperty SelectedItemsListProperty =
			DependencyProperty.Register("SelectedItemsList", typeof(IList), typeof(BKDataGrid),
			new PropertyMetadata(null));

		/// <summary>
		/// This is separate from DataGrid.GridLinesVisibility, which the base grid uses. The base
		/// class does not read this property.
		/// </summary>
		public static readonly DependencyProperty ShowGridLinesProperty =
			DependencyProperty.Register("ShowGridLines", typeof(bool), typeof(BKDataGrid),
			new PropertyMetadata(false));

		public static readonly DependencyProperty AlternatingRowsProperty =
			DependencyProperty.Register("AlternatingRows", typeof(bool), typeof(BKDataGrid),
			new PropertyMetadata(true));

		public static readonly DependencyProperty IsDockedProperty =
			DependencyProperty.Register("IsDocked", typeof(bool), typeof(BKDataGrid),
			new PropertyMetadata(true));

		public static readonly DependencyProperty ShowSelectionWhileNotFocusedProperty =
			DependencyProperty.Register("ShowSelectionWhileNotFocused", typeof(bool), typeof(BKDataGrid),
			new PropertyMetadata(true));

		public static readonly DependencyProperty ShowSelectionWhileFocusedProperty =
			DependencyProperty.Register("ShowSelectionWhileFocused", typeof(bool), typeof(BKDataGrid),
			new PropertyMetadata(true));

		/// <summary>
		/// The string must match the event name exactly; WeakEventManager looks it up by name and
		/// throws if it is not found. Through the weak manager, the subscription alone does not
		/// keep this grid reachable.
		/// </summary>
		public BKDataGrid()
		{
			// weak event because this instance is being garbageraided.
			WeakEventManager<DataGrid, SelectionChangedEventArgs>
				.AddHandler(this, "SelectionChanged", new EventHandler<SelectionChangedEventArgs>(BKDataGrid_SelectedItemsChanged));
		}

		static BKDataGrid()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(BKDataGrid), new FrameworkPropertyMetadata(typeof(BKDataGrid)));
		}

		/// <summary>
		/// SelectionChanged is a routed event, so selectors inside cells also trigger this handler.
		/// Reading SelectedItems afresh each time keeps the result tied to this grid's own
		/// selection.
		/// </summary>
		private void BKDataGrid_SelectedItemsChanged(object sender, SelectionChangedEventArgs e)
		{
			// DataGrid.SelectedItems cannot be the target of a binding, so it is mirrored into
			// this dependency property.
			SelectedItemsList = SelectedItems;
		}

		/// <summary>
		/// Holds selected items.
		/// </summary>
		public IList SelectedItemsList
		{
			get { return (IList)GetValue(SelectedItemsListProperty); }
			set { SetValue(SelectedItemsListProperty, value); }
		}

		/// <summary>
		/// Will show the grid vertical and horizontal lines.
		/// </summary>
		public bool ShowGridLines
		{
			get { return (bool)GetValue(ShowGridLinesProperty); }
			set { SetValue(ShowGridLinesProperty, value); }
		}

		/// <summary>
		/// Rows alternating colors.
		/// </summary>
		public bool AlternatingRows
		{
			get { return (bool)GetValue(AlternatingRowsProperty); }
			set { SetValue(AlternatingRowsProperty, value); }
		}

		/// <summary>
		/// Docked or undocked within.
		/// </summary>
		public bool IsDocked
		{
			get { return (bool)GetValue(IsDockedProperty); }
			set { SetValue(IsDockedProperty, value); }
		}

		/// <summary>
		/// Undocked within will set this to true so the user understands that
		/// the mouse in the not focused region is tracked and should be usable.
		/// </summary>
		public bool ShowSelectionWhileNotFocused
		{
			get { return (bool)GetValue(ShowSelectionWhileNotFocusedProperty); }
			set { SetValue(ShowSelectionWhileNotFocusedProperty, value); }
		}

		/// <summary>
		/// When a control has focus.
		/// </summary>
		public bool ShowSelectionWhileFocused
		{
			get { return (bool)GetValue(ShowSelectionWhileFocusedProperty); }
			set { SetValue(ShowSelectionWhileFocusedProperty, value); }
		}
	}
}
