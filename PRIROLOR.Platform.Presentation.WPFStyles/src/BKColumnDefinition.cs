using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	/// <summary>
	/// Column definition that keeps its default minimum and maximum widths, its persisted sizes and
	/// its collapse, visibility and splitter state alongside the standard Width, MinWidth and
	/// MaxWidth.
	/// </summary>
	public class BKColumnDefinition : ColumnDefinition
	{
		/// <summary>
		/// handledEventsToo is true, so OnLoaded still runs when another handler has already marked
		/// Loaded as handled.
		/// </summary>
		public BKColumnDefinition()
		{
			// To be able to set up the starting column width and MinWith and MaxWidth,
			// we need to go over those settings again in the loaded event.
			AddHandler(LoadedEvent, new RoutedEventHandler(OnLoaded), true);
		}

		protected void OnLoaded(object sender, RoutedEventArgs e)
		{
			// if the minwidth was specified, store it as default min with.
			if (MinWidth > 0 && (DefaultMinWidth == 0
				|| DependencyPropertyHelper.GetValueSource(this, DefaultMinWidthProperty).BaseValueSource == BaseValueSource.Default))
			{
				// MinWidth is copied here when DefaultMinWidth still holds its default of 78 or
				// was explicitly set to 0. The DefaultMinWidth callback then
				// writes the same value back into MinWidth.
				DefaultMinWidth = MinWidth;
			}

			// to collapse the column we need to store the min width of the column in a property
			// so we can retrieve it when we want to uncollapse the column.
			if ((IsVisible) && (!IsSplitter) && (IsExpanded))
			{
				// This runs after markup and styles have been applied, so the stored minimum takes
				// precedence over any MinWidth they set.
				MinWidth = DefaultMinWidth;
			}
			else
			{
				if ((IsVisible) && (!IsSplitter) && (!IsExpanded))
				{
					// A collapsed column can shrink to nothing. A hidden column (IsVisible false)
					// matches neither branch and keeps whatever MinWidth it had.
					MinWidth = 0;
				}
			}

			// the MinWidth of a splitter shouldn't have an influence on the MinWidth of 
			// the BKColumnDefinition that is hosts, neigher should it's width have influence
			// on the length of the column defintion

			if (IsSplitter)
			{
				// The MinWidth block above already skips splitters. The DefaultMinWidth callback
				// also ignores splitters, so this changes only the stored value and leaves the
				// splitter's MinWidth as it was.
				DefaultMinWidth = 0;
			}

			// if the maxwidth was specified, store it as default max width.
			if (MaxWidth > 0)
			{
				// ColumnDefinition.MaxWidth defaults to positive infinity, so unless a limit was
				// given this stores infinity, which is also DefaultMaxWidth's own default.
				DefaultMaxWidth = MaxWidth;
			}

			// now that the minwidth and maxwidth have been set the second time (normally
			// they are specified in the style) we are going to update the width of the framework
			// as per the settings.

			// set the Width of the gridcol ONLY if it has been has not been set yet via proper column
			// initialize. The proper intialization requires the "InitialUnitType" of the column to be set (means
			// by default but also requires the width itself to be NOT set.
			// If the width itself has beet specified, we can ignore this whole IF block.

			if ((IsVisible && IsExpanded) && (!IsSplitter))
			{
				// here we are handling the situation where a fit star has been set for a column
				// fit star configuration requires the InitialUnit=Fit and the Width=Auto
				// the intent here is to measure the width of the content and divide the difference between 
				// the neighboring columns based on their star factor.
				if (InitialUnit == GridUnitType.Auto && IsVisible)
				{
					// A Width that is already star-sized is left alone, so a star column with
					// InitialUnit Auto keeps its factor.
					if (Width.GridUnitType != GridUnitType.Star)
					{
						//this width will be truly found in the update column Width method that happens
						//later in the AdjustColumnWidth method. we need to set it to Auto because AdjustColumnWidth
						//bails without doing and work if the width is set to Pixel or Auto
						Width = new GridLength(1, GridUnitType.Auto);
					}
				}

				// here we handle the situation where a Star configuration setting has been indicated
				// Star configuration is marked by the column being set to InitialUnit=Star and Width=1*
				// the 1 is actually the star factor but it is not used as it is assumed to be 1.

				if (((InitialUnit == GridUnitType.Star && IsVisible && IsExpanded) && (IsSplitter == false)))
				{
					// Only non-star widths are replaced. An existing factor such as 2* survives,
					// while pixel and Auto widths become 1*.
					if (Width.GridUnitType != GridUnitType.Star)
					{
						// register size in star width after the initial measure of the content is done.
						// we had to measure the columns to ensure they are large enough to fit intheir contents.
						// once done, we switch them back to star's for following star resize events.
						Width = new GridLength(1, GridUnitType.Star);
					}
				}

				//here we handle the situation where a pixel width has been specified used for INITIAL column width assignment
				// the pixel size configuration is recognized when the InitialUnit = Pixel and the Width belongs to non-star size.
				// all other columns that are not fixed width and not star size should get Width=DefaultMinWidth assigned.
				// SplitterResizing takes over if a splitter resize is undergoing.

				if (InitialUnit == GridUnitType.Pixel)
				{
					// has to be no star and perssisted width not zero to initialze to persisted width assignment
					if (Width.GridUnitType != GridUnitType.Star && (IsExpanded))
					{
						// InitialUnit defaults to Pixel, so this branch also runs for columns that
						// never set it. Any non-star Width from markup, Auto included, is replaced
						// by the persisted width or the default minimum.
						if (PersistedWidth > 0)
						{
							// should be the fastest way to initialize, this one assigns the width from the persisted value if this can be found.
							if (PersistedWidth > MinWidth)
							{
								// MinWidth was set to DefaultMinWidth just above, so the
								// comparison is effectively against DefaultMinWidth. With
								// DefaultMinWidth 78: PersistedWidth 200 gives 200px, while
								// PersistedWidth 50 or exactly 78 gives 78px.
								Width = new GridLength(PersistedWidth, GridUnitType.Pixel);
							}
							else
							{
								// if the persisted value is lower than the minimum width set for the column, the we can assign
								// with one such as the default min width.
								Width = new GridLength(DefaultMinWidth, GridUnitType.Pixel);
							}
						}
						else
						{
							// A PersistedWidth of 0 means no width was stored. The setter also
							// turns negative values into 0, so they end up here as well.
							Width = new GridLength(DefaultMinWidth, GridUnitType.Pixel);
						}
					}
				}
			}
		}


		#region SqueezedWidth Property

		/// <summary>
		/// This is plain storage with no callback or coercion. The non-negative rule in the summary
		/// has to be kept by whoever writes the value.
		/// </summary>
		internal static readonly DependencyProperty SqueezedWidthProperty =
			DependencyProperty.Register("SqueezedWidth", typeof(double), typeof(BKColumnDefinition), 
			new FrameworkPropertyMetadata(0.0));

		/// <summary>
		/// The amount of space that has been taken away from this column during squeezing operation
		/// This is always going to be a non-negative value
		/// </summary>
		/// 
		public double SqueezedWidth
		{
			get { return (double)GetValue(SqueezedWidthProperty); }
			set { SetValue(SqueezedWidthProperty, value); }
		}

		#endregion

		#region SqueezeOverflow Property

		/// <summary>
		/// This is plain storage, like SqueezedWidth. Nothing in this class redistributes the
		/// overflow or keeps it non-negative.
		/// </summary>
		internal static readonly DependencyProperty SqueezeOverflowProperty =
			DependencyProperty.Register("SqueezeOverflow", typeof(double), typeof(BKColumnDefinition), 
			new FrameworkPropertyMetadata(0.0));

		/// <summary>
		/// The left over value when the amount of space taken away from a squeezed column cannot be reduced due to MinWidth constraint of that column.
		/// This left over value gets distributed to the other columns so that we have no left over value left.
		/// This is always a non-negative value
		/// </summary>
		public double SqueezeOverflow
		{
			get { return (double)GetValue(SqueezeOverflowProperty); }
			set { SetValue(SqueezeOverflowProperty, value); }
		}

		#endregion

		#region IsSqueezed Property

		/// <summary>
		/// This flag is set and cleared only by its writer. This class never derives it from
		/// ActualWidth or MinWidth.
		/// </summary>
		internal static readonly DependencyProperty CantSqueezeFurtherProperty =
			DependencyProperty.Register("CantSqueezeFurther", typeof(bool), typeof(BKColumnDefinition), 
			new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Returns if this column cannot be squeezed further 
		/// This is yes, if the column has already been squeezed to its minimum width
		/// </summary>
		public bool CantSqueezeFurther
		{
			get { return (bool)GetValue(CantSqueezeFurtherProperty); }
			set { SetValue(CantSqueezeFurtherProperty, value); }
		}

		#endregion

		#region PersistedWidth Property ( Framework definition width in pixels )

		/// <summary>
		/// The PersistedWidth property
		/// Holds the persisted width in pixels the splitter should look for in order to plan the column width re-assignment.
		/// If the width has been changed the event handler will update the Width property on the ColumnDefinition.
		/// The default metadata registration is for the Width property belongin to the dependecy object, but
		/// this can be effected by the network and there for can degrade quickly. The better choice is for other classes to bind
		/// directly to this persisted width dependency property.
		/// The POD 'persisted' always means that it is not ephemeral and can be stored in persistence.
		/// The POD has TwoWay Binding: PropertyChanged to allow for direct binding without triggers and other external events.
		/// </summary>
		public static readonly DependencyProperty PersistedWidthProperty =
			DependencyProperty.Register("PersistedWidth", typeof(double), typeof(BKColumnDefinition),
				new FrameworkPropertyMetadata(
					0.0,
					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
					new PropertyChangedCallback(OnPersistedWidthPropertyChanged)));

		/// <summary>
		/// Raised to cause the ColumnDefinition width value to be updated.
		/// </summary>
		private static void OnPersistedWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKColumnDefinition column = d as BKColumnDefinition;
			double newWidth = (double)e.NewValue;

			// Only a loaded, visible, expanded, non-splitter column announces the change. Before
			// Loaded, OnLoaded reads PersistedWidth directly instead. No event is raised when the
			// new value equals the current ActualWidth, so writing back the width from layout does
			// not trigger another round.
			if (column != null && column.IsLoaded
				&& !column.IsSplitter && column.IsExpanded && column.IsVisible 
				&& newWidth != (double)column.ActualWidth)
			{
				// The callback never sets Width itself. Applying the new width is left to whoever
				// handles PersistedWidthChanged up the tree.
				column.RaiseEvent(new RoutedEventArgs(PersistedWidthChangedEvent, column));
			}
		}

		/// <summary>
		/// Persisted width in pixels
		/// </summary>
		public double PersistedWidth
		{
			get
			{
				return (double)GetValue(PersistedWidthProperty);
			}
			// The clamp applies only through this accessor. Bindings, styles and direct SetValue
			// calls write the property without passing through it.
			set
			{
				//lets default to zero so that we dont register a negative width.
				if (value < 0) { value = 0; }
				SetValue(PersistedWidthProperty, value);
			}
		}

		#endregion

		#region PersistedPercentage Property ( Percentage of the total width )

		/// <summary>
		/// The PersistedPercentage property
		/// Holds the persisted percentage width we should use for planning the width re-assignment.
		/// If the percentage width has been changed the event handler will update the Width property on the ColumnDefinition.
		/// The POD 'persisted' always means that it is not ephemeral and can be stored in persistence.
		/// The POD 'percentage' always sets the percentage of the total width that the splitter width calculation should use when 
		/// reassigning the width. This percentage is a proportional setting and actual pixels values can only be calculated
		/// if an existing width is specified on the BKSplitter
		/// The POD has TwoWay Binding: PropertyChanged to allow for direct binding without triggers and other external events.
		/// </summary>
		public static readonly DependencyProperty PersistedPercentageProperty =
			DependencyProperty.Register("PersistedPercentage", typeof(double), typeof(BKColumnDefinition),
				new FrameworkPropertyMetadata(
					0.0,
					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// Persisted percentage width
		/// </summary>
		public double PersistedPercentage
		{
			get
			{
				return (double)GetValue(PersistedPercentageProperty);
			}
			set
			{
				SetValue(PersistedPercentageProperty, value);
			}
		}

		#endregion

		#region PersistedStarSize Property ( holds star value )

		/// <summary>
		/// The PersistedStarSize property
		/// Holds the persisted star size we should use when planning width re-assignment.
		/// If the star size has been changed the event handler will update the Width property on the ColumnDefinition.
		/// The POD 'persisted' always means that it is not ephemeral and can be stored in persistence.
		/// The POD 'percentage' always sets the percentage of the total width that the splitter width calculation should use when 
		/// reassigning the width. This percentage is a proportional setting and actual pixels values can only be calculated
		/// if an existing width is specified on the BKSplitter
		/// The POD has TwoWay Binding: PropertyChanged to allow for direct binding without triggers and other external events.
		/// </summary>
		public static readonly DependencyProperty PersistedStarSizeProperty =
			DependencyProperty.Register("PersistedStarSize", typeof(double), typeof(BKColumnDefinition),
				new FrameworkPropertyMetadata(
					1.0,
					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// Persisted star size
		/// </summary>
		public double PersistedStarSize
		{
			get
			{
				return (double)GetValue(PersistedStarSizeProperty);
			}
			set
			{
				SetValue(PersistedStarSizeProperty, value);
			}
		}

		#endregion

		#region PersistedUnit Property ( selects between pixel and star size, percentage is not yet supported )

		/// <summary>
		/// The PersistedUnit property
		/// Holds the persisted unit type we should use when planning width re-assignment.
		/// If the unit type has changed, the event handler will update the Width property on the ColumnDefinition.
		/// Havening these properties helps us avoid unnessesary evaluation of the Width ColumnDefinition
		/// The POD 'persisted' always means that it is not ephemeral and can be stored in persistence.
		/// The POD has TwoWay Binding: PropertyChanged to allow for direct binding without triggers and other external events.
		/// </summary>
		internal static readonly DependencyProperty PersistedUnitProperty =
			DependencyProperty.Register("PersistedUnit", typeof(GridUnitType), typeof(BKColumnDefinition),
				new FrameworkPropertyMetadata(
					GridUnitType.Auto,
					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// The default is Auto, unlike InitialUnit, which defaults to Pixel. The two properties are
		/// independent of each other.
		/// </summary>
		internal GridUnitType PersistedUnit
		{
			get
			{
				return (GridUnitType)GetValue(PersistedUnitProperty);
			}
			set
			{
				SetValue(PersistedUnitProperty, value);
			}
		}

		#endregion

		#region InitialUnit Property ( used for initial width assignment )

		/// <summary>
		/// The InitialUnit property
		/// Holds the initial unit type we should use when 
		/// initializing the width of a column that has not been initialized yet
		/// This property exists along with the ISizeInitialized property so that we know
		/// whether the column has been initialized or not. This is critical as the column "knows" whether
		/// it was measured or whether it was set exactly by a star or a fixed value.
		/// </summary>
		public static readonly DependencyProperty InitialUnitProperty =
			DependencyProperty.Register("InitialUnit", typeof(GridUnitType), typeof(BKColumnDefinition),
				new PropertyMetadata(GridUnitType.Pixel));


		/// <summary>
		/// This class reads InitialUnit only in OnLoaded and registers no change callback for it,
		/// so a later change does nothing here.
		/// </summary>
		public GridUnitType InitialUnit
		{
			get
			{
				return (GridUnitType)GetValue(InitialUnitProperty);
			}
			set
			{
				SetValue(InitialUnitProperty, value);
			}
		}

		/// <summary>
		/// The IsInitialUnitSet property
		/// This property exists along with the InitialUnit property so that we know
		/// whether the InitialUnit has been set or skipped. If it has been skipped, we will
		/// use ActualWidth of the ColumnDefinition to get the initial width*.
		/// </summary>
		internal static readonly DependencyProperty IsInitialUnitTypeSetProperty =
			DependencyProperty.Register("IsInitialUnitTypeSet", typeof(bool), typeof(BKColumnDefinition), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		internal bool IsInitialUnitTypeSet
		{
			get
			{
				return (bool)GetValue(IsInitialUnitTypeSetProperty);
			}
			set
			{
				SetValue(IsInitialUnitTypeSetProperty, value);
			}
		}

		/// <summary>
		/// Routed event that is raised when InitialUnit of a BKColumnDefinition gets changed.
		/// The container gridview definition listens to this event so it can assign
		/// an appropriate column width setting at this point whether thats a pixel to star 
		/// or an actual pixel assignment.
		/// </summary>
		internal static readonly RoutedEvent InitialUnitChangedEvent = EventManager.RegisterRoutedEvent("InitialUnitChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKColumnDefinition));

		// Provide CLR accessors for the event   
		internal event RoutedEventHandler InitialUnitChanged
		{
			add { AddHandler(InitialUnitChangedEvent, value); }
			remove { RemoveHandler(InitialUnitChangedEvent, value); }
		}

		#endregion

		#region DefaultMinWidth Property

		/// <summary>
		/// The DefaultMinWidth property.
		/// when setting the minwidth on a grid column, the minwidth is changed to 0 in case 
		/// the column does not allow for collapsing and should remain expanded. On the other
		/// hand, the user might ask a host class to collpase a column, in order to do the collapse,
		/// the column minwidth will need to set to zero and a default mechanism that will mimic collapsing
		/// shall be used. In such case, DefaultMinWidth restores the uncollapsed value.
		/// The issue we are trying to resolve here is that in case of mimic collapsing, the minwidth of the
		/// BKColumnDefinition gets to be zero, and the user does not know what the actual minimum width of the column should be
		/// for the next time she needs to collapse/expand the column.
		/// </summary>
		public static readonly DependencyProperty DefaultMinWidthProperty =
			DependencyProperty.Register("DefaultMinWidth", typeof(double), typeof(BKColumnDefinition),
				new FrameworkPropertyMetadata(78.0,
					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
					new PropertyChangedCallback(OnDefaultMinWidthPropertyChanged)));

		/// <summary>
		/// Raised when DefaultMindWidth gets changed.
		/// The default min width is set to MinWidth when DefaultMinWidth has changed.
		/// </summary>
		private static void OnDefaultMinWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKColumnDefinition column = d as BKColumnDefinition;
			if (column != null)
			{
				// in the case of a splitter column the min width has to be 0
				// as defined by the rules of the grid in case the MinWidth is set to 
				// anything higher than zero (even splitter requires being set to zero explicitly)**
				if (!column.IsSplitter && column.IsVisible && column.IsExpanded)
				{
					// Only this branch pushes the new value into MinWidth. Collapsed, hidden and
					// splitter columns just store it, so a collapsed column keeps its MinWidth of
					// 0.
					column.MinWidth = (double)e.NewValue;
				}

			}
		}

		/// <summary>
		/// Holds the default Min Width. This is a property which determines the value which will be set to MinWidth property. 
		/// More importantly, it also denotes column which have "Particles/Quarks" with Minwidth not respected* ever - columns having this property false
		/// will have their widths' consumed during the "Squeeze" operation even if the "Particle/Quark" has space left in it, and that
		/// same width consumed with respect to this property or the actual user-defined one. 
		/// * Columns consume the space from the left side first. So the first column will hit a breaking point first, and then the second column and so on.
		/// </summary>
		public double DefaultMinWidth
		{
			get
			{
				return (double)GetValue(DefaultMinWidthProperty);
			}
			set
			{
				SetValue(DefaultMinWidthProperty, value);
			}
		}

		/// <summary>
		/// The DefaultMaxWidth property holds the default max width whether its just an un-initialized value or
		/// the maximum allowed.
		/// </summary>
		public static readonly DependencyProperty DefaultMaxWidthProperty =
			DependencyProperty.Register("DefaultMaxWidth", typeof(double), typeof(BKColumnDefinition),
			new FrameworkPropertyMetadata(double.PositiveInfinity,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// This is stored only. This class never writes it back into MaxWidth.
		/// </summary>
		public double DefaultMaxWidth
		{
			get
			{
				return (double)GetValue(DefaultMaxWidthProperty);
			}
			set
			{
				SetValue(DefaultMaxWidthProperty, value);
			}
		}

		#endregion

		#region Rank Property

		/// <summary>
		/// The Rank property
		/// Cumulative rank of the BKColumnDefinition. Rank increases from left to right (same direction as the grid column increase) 
		/// even if the Column Definition defined by this struct is not being displayed.
		/// </summary>
		public static readonly DependencyProperty RankProperty =
			DependencyProperty.Register("Rank", typeof(int), typeof(BKColumnDefinition),
				new PropertyMetadata(-1, new PropertyChangedCallback(OnRankPropertyChanged)));

		/// <summary>
		/// A rank change reuses VisibilityChangedEvent, so a reorder reaches the same handlers as a
		/// visibility change. The event args do not say which property changed.
		/// </summary>
		private static void OnRankPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKColumnDefinition column = d as BKColumnDefinition;
			if (column != null)
			{
				column.RaiseEvent(new RoutedEventArgs(BKColumnDefinition.VisibilityChangedEvent, column));
			}
		}

		/// <summary>
		/// Rank of the column definition across the whole grid, columnn definition objects should be sorted by rank at all times.
		/// </summary>
		public int Rank
		{
			get
			{
				return (int)GetValue(RankProperty);
			}
			set
			{
				SetValue(RankProperty, value);
			}
		}

		#endregion

		#region IsFixed Property

		/// <summary>
		/// The IsFixed property
		/// </summary>
		public static readonly DependencyProperty IsFixedProperty =
			DependencyProperty.Register("IsFixed", typeof(bool), typeof(BKColumnDefinition),
				new PropertyMetadata(false, new PropertyChangedCallback(OnIsFixedPropertyChanged)));

		private static void OnIsFixedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKColumnDefinition column = d as BKColumnDefinition;

			if (column != null)
			{
				// if the column definition is set to fixed, lets make sure that is not collapsible.
				if ((bool)e.NewValue==true)
				{
					// Setting IsFixed locks out collapsing and toggling. Clearing it later does
					// not restore IsCollapsible or CanBeToggled; both stay false until set again.
					column.IsCollapsible = false;
					// disable togglability so even programmatically set fixed columns stay put...
					column.CanBeToggled = false;
				}
				else
				{
					// VisibilityChanged is raised only when IsFixed is cleared, never when it is
					// set.
					column.RaiseEvent(new RoutedEventArgs(BKColumnDefinition.VisibilityChangedEvent, column));
				}
			}
		}

		/// <summary>
		/// Determines if a column is fixed with max width and doesnt resize at all or doesnt reveal this ability.
		/// </summary>
		public bool IsFixed
		{
			get
			{
				return (bool)GetValue(IsFixedProperty);
			}
			set
			{
				SetValue(IsFixedProperty, value);
			}
		}

		#endregion

		#region IsSplitter

		/// <summary>
		/// The IsSplitter property
		/// </summary>
		public static readonly DependencyProperty IsSplitterProperty =
			DependencyProperty.Register("IsSplitter", typeof(bool), typeof(BKColumnDefinition),
				new PropertyMetadata(false, new PropertyChangedCallback(OnIsSplitterPropertyChanged)));

		private static void OnIsSplitterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKColumnDefinition column = d as BKColumnDefinition;

			// Turning the flag off does nothing. IsCollapsible, CanBeToggled and the 1px Width set
			// while it was true all remain.
			if ((bool)e.NewValue)
			{
				// A Width applied after this flag, for example later in markup, replaces the 1px
				// value. OnLoaded never touches a splitter's Width.
				column.IsCollapsible = false;
				column.CanBeToggled = false;
				// splitters store the split push until splitter is unchecked (released by mouse up)
				// so do not listen for visibility/toggling changes. this can get out of hand pretty quickly.
				// lets make this a certain pixel size so that the user can at least start resizing from
				// a non-zero point.
				column.Width = new GridLength(1, GridUnitType.Pixel);
			}
		}

		/// <summary>
		/// Is splitter gridview column definition
		/// </summary>
		public bool IsSplitter
		{
			get
			{
				return (bool)GetValue(IsSplitterProperty);
			}
			set
			{
				SetValue(IsSplitterProperty, value);
			}
		}

		#endregion

		#region CanBeToggled property  ( hints a toggle button exists to allow for collapsed state )

		/// <summary>
		/// The CanBeToggled property
		/// </summary>
		public static readonly DependencyProperty CanBeToggledProperty =
			DependencyProperty.Register("CanBeToggled", typeof(bool), typeof(BKColumnDefinition),
				new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// Can be toggled, the value of this property determines whether the toggle button will be displayed.
		/// </summary>
		public bool CanBeToggled
		{
			// The default is true and it binds two-way. IsFixed and IsSplitter force it to false.
			get
			{
				return (bool)GetValue(CanBeToggledProperty);
			}
			set
			{
				SetValue(CanBeToggledProperty, value);
			}
		}

		#endregion

		#region IsCollapsible property ( hints the column can be collapsed )
		
		/// <summary>
		/// The IsCollapsible property
		/// </summary>
		public static readonly DependencyProperty IsCollapsibleProperty =
			DependencyProperty.Register("IsCollapsible", typeof(bool), typeof(BKColumnDefinition),
				new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// Is collapsible gridview column definition
		/// </summary>
		public bool IsCollapsible
		{
			// The default is true and it binds two-way. IsFixed and IsSplitter force it to false.
			get
			{
				return (bool)GetValue(IsCollapsibleProperty);
			}
			set
			{
				SetValue(IsCollapsibleProperty, value);
			}
		}

		#endregion

		#region IsExpanded Property  ( opens up the column to show the actual documents' content ) 

		/// <summary>
		/// The IsExpanded property
		/// </summary>
		public static readonly DependencyProperty IsExpandedProperty =
			DependencyProperty.Register("IsExpanded", typeof(bool), typeof(BKColumnDefinition),
				new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnIsExpandedPropertyChanged)));

		/// <summary>
		/// Raises the Expanded event when the value becomes true and the Collapsed event otherwise.
		/// Remember that the Column Definition is always there, its just pushed all the way right so that you can not see it.
		/// </summary>
		private static void OnIsExpandedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKColumnDefinition column = d as BKColumnDefinition;
			if (column != null)
			{
				// This callback only raises events and changes no width. Within this class,
				// MinWidth follows IsExpanded only in OnLoaded and in the DefaultMinWidth
				// callback.
				if ((bool)e.NewValue)
				{
					column.RaiseEvent(new RoutedEventArgs(BKColumnDefinition.ExpandedEvent, column));
				}
				else
				{
					column.RaiseEvent(new RoutedEventArgs(BKColumnDefinition.CollapsedEvent, column));
				}
			}
		}

		/// <summary>
		/// Is expanded, changing this property raises the Expanded or Collapsed event.
		/// </summary>
		public bool IsExpanded
		{
			get
			{
				return (bool)GetValue(IsExpandedProperty);
			}
			set
			{
				SetValue(IsExpandedProperty, value);
			}
		}

		#endregion

		#region IsSplitterResized property

		public static readonly DependencyProperty IsSplitterResizedProperty =
			DependencyProperty.Register("IsSplitterResized", typeof(bool), typeof(BKColumnDefinition),
			new PropertyMetadata(false));

		/// <summary>
		/// Is actively being resized with the splitter, in other words its affecting splitter, as splitters
		/// should not be allowed to impact IsResized of other columns.
		/// </summary>
		public bool IsSplitterResized
		{
			get
			{
				return (bool)GetValue(IsSplitterResizedProperty);
			}
			set
			{
				SetValue(IsSplitterResizedProperty, value);
			}
		}

		#endregion

		#region IsVisible and Visibility properties

		/// <summary>
		/// The IsVisible property
		/// </summary>
		public static readonly DependencyProperty IsVisibleProperty =
			DependencyProperty.Register("IsVisible", typeof(bool), typeof(BKColumnDefinition),
				new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnIsVisiblePropertyChanged)));

		/// <summary>
		/// This IsVisible is declared here and Grid layout does not read it, so false hides nothing
		/// by itself. It is independent of Visibility: setting one does not update the other, and
		/// OnLoaded consults only IsVisible.
		/// </summary>
		private static void OnIsVisiblePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKColumnDefinition column = d as BKColumnDefinition;
			if (column != null)
			{
				column.RaiseEvent(new RoutedEventArgs(BKColumnDefinition.VisibilityChangedEvent, column));
			}
		}

		/// <summary>
		/// Whether the column is visible
		/// </summary>
		public bool IsVisible
		{
			get
			{
				return (bool)GetValue(IsVisibleProperty);
			}
			set
			{
				SetValue(IsVisibleProperty, value);
			}
		}

		#endregion

		#region Visibility property

		/// <summary>
		/// The Visibility property
		/// </summary>
		public static readonly DependencyProperty VisibilityProperty =
			DependencyProperty.Register("Visibility", typeof(Visibility), typeof(BKColumnDefinition),
				new FrameworkPropertyMetadata(Visibility.Visible, new PropertyChangedCallback(OnVisibilityPropertyChanged)));

		/// <summary>
		/// This raises the same event as IsVisible, but OnLoaded and the other callbacks in this
		/// class never consult Visibility.
		/// </summary>
		private static void OnVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKColumnDefinition column = d as BKColumnDefinition;
			if (column != null)
			{
				column.RaiseEvent(new RoutedEventArgs(BKColumnDefinition.VisibilityChangedEvent, column));
			}
		}

		/// <summary>
		/// The visibility of the column
		/// </summary>
		public Visibility Visibility
		{
			get
			{
				return (Visibility)GetValue(VisibilityProperty);
			}
			set
			{
				SetValue(VisibilityProperty, value);
			}
		}

		#endregion

		#region VisibilityChanged routed event ( used for reshuffling the gridview columns )

		/// <summary>
		/// Routed event that is raised when the visibility of the grid view column definition object
		/// changes. Raising the event causes the Grid View to recalculate the column distribution
		/// including all the squeezing and star stuff.
		/// </summary>
		public static readonly RoutedEvent VisibilityChangedEvent = EventManager.RegisterRoutedEvent("VisibilityChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKColumnDefinition));

		// Provide CLR accessors for the event   
		public event RoutedEventHandler VisibilityChanged
		{
			// This is a bubbling event raised on the column, so handlers attached on an ancestor
			// receive it. It is raised by IsVisible, Visibility and Rank changes and when IsFixed
			// is cleared.
			add { AddHandler(VisibilityChangedEvent, value); }
			remove { RemoveHandler(VisibilityChangedEvent, value); }
		}

		#endregion

		#region Expanded event ( raised when the column got expanded either by toggle or programmatically )

		/// <summary>
		/// Expanded event for gridstyle definition view columns.
		/// </summary>
		public static readonly RoutedEvent ExpandedEvent = EventManager.RegisterRoutedEvent("Expanded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKColumnDefinition));

		// Provide CLR accessors for the event   
		public event RoutedEventHandler Expanded
		{
			// This is raised from the IsExpanded callback each time the value becomes true.
			add { AddHandler(ExpandedEvent, value); }
			remove { RemoveHandler(ExpandedEvent, value); }
		}

		#endregion

		#region Collapsed event ( raised when the column is collapsed either by toggle or programmatically )

		/// <summary>
		/// Collapsed event for the gridstyle definition view columns
		/// </summary>
		public static readonly RoutedEvent CollapsedEvent = EventManager.RegisterRoutedEvent("Collapsed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKColumnDefinition));

		// Provide CLR accessors for the event   
		public event RoutedEventHandler Collapsed
		{
			// This is raised from the IsExpanded callback each time the value becomes false.
			add { AddHandler(CollapsedEvent, value); }
			remove { RemoveHandler(CollapsedEvent, value); }
		}

		#endregion

		#region PersistedWidthChanged event ( RoutedEvent raised when the SharedSizeGroupManager wants to perform a width assignment )

		/// <summary>
		/// PersistedWidthChanged event for the gridstyle definition view columns
		/// </summary>
		internal static readonly RoutedEvent PersistedWidthChangedEvent = EventManager.RegisterRoutedEvent("PersistedWidthChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKColumnDefinition));

		// Provide CLR accessors for the event   
		internal event RoutedEventHandler PersistedWidthChanged
		{
			// This is raised only by the PersistedWidth callback, under the conditions checked
			// there.
			add { AddHandler(PersistedWidthChangedEvent, value); }
			remove { RemoveHandler(PersistedWidthChangedEvent, value); }
		}

		#endregion
	}
}
