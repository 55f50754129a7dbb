/*
 * Provides WPF control subclasses and a grid row definition for a styles library, plus a small
 * text lookup service. Most of the control classes only point DefaultStyleKey at their own type so
 * a theme can give them their own style, and several also implement IBKEditable by returning true.
 * BKPropertyTextBlock sets its text wrapping from its Text value. BKRowDefinition adds dependency
 * properties for minimum and maximum height, initial and persisted size, expansion, splitter and
 * visibility state. Its Loaded handler reconciles MinHeight and Height from those properties, and
 * its change callbacks raise bubbling routed events. LocalizationService turns enum keys into
 * strings through a replaceable delegate that starts out reading a built-in default table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	/// <summary>
	/// Has no logic beyond its style key; IsEditableTestTarget returns a constant true whatever the
	/// control's state.
	/// </summary>
	public class BKPropertyLabel : BKLabel, IBKEditable
	{
		public bool IsEditableTestTarget
		{
			get
			{
				return true;
			}
		}

		static BKPropertyLabel()
		{
			// Registering the type itself as DefaultStyleKey makes WPF look up a theme style keyed
			// by typeof(BKPropertyLabel) instead of reusing the base control's style; the other
			// classes below repeat this pattern for their own types.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertyLabel), new FrameworkPropertyMetadata(typeof(BKPropertyLabel)));
		}
	}
	public class BKPropertyListBox : BKListBox
	{
		static BKPropertyListBox()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertyListBox), new FrameworkPropertyMetadata(typeof(BKPropertyListBox)));
		}
	}
	/// <summary>
	/// Same pattern as BKPropertyLabel: its own style key plus a constant true for IBKEditable.
	/// </summary>
	public class BKPropertyLockToggleButton : BKChangingIconToggleButton, IBKEditable
	{
		public bool IsEditableTestTarget
		{
			get
			{
				return true;
			}
		}

		static BKPropertyLockToggleButton()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertyLockToggleButton), new FrameworkPropertyMetadata(typeof(BKPropertyLockToggleButton)));
		}
	}
	public class BKPropertyNumericUpDown : BKNumericUpDown
	{
		static BKPropertyNumericUpDown()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertyNumericUpDown), new FrameworkPropertyMetadata(typeof(BKPropertyNumericUpDown)));
		}
	}
	public class BKPropertyNumericUpDownBox : BKNumericUpDownBox, IBKEditable
	{
		public bool IsEditableTestTarget
		{
			get
			{
				return true;
			}
		}

		static BKPropertyNumericUpDownBox()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertyNumericUpDownBox), new FrameworkPropertyMetadata(typeof(BKPropertyNumericUpDownBox)));
		}
	}
	public class BKPropertyRadioButton : BKRadioButton, IBKEditable
	{
		public bool IsEditableTestTarget
		{
			get
			{
				return true;
			}
		}

		static BKPropertyRadioButton()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertyRadioButton), new FrameworkPropertyMetadata(typeof(BKPropertyRadioButton)));
		}
	}
	public class BKPropertySeparator : Separator
	{
		static BKPropertySeparator()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertySeparator), new FrameworkPropertyMetadata(typeof(BKPropertySeparator)));
		}
	}
	public class BKPropertySpinButton : BKSpinButton, IBKEditable
	{
		public bool IsEditableTestTarget
		{
			get
			{
				return true;
			}
		}

		static BKPropertySpinButton()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertySpinButton), new FrameworkPropertyMetadata(typeof(BKPropertySpinButton)));
		}
	}
	public class BKPropertySplitButton : BKToolBarSplitButton
	{
		static BKPropertySplitButton()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertySplitButton), new FrameworkPropertyMetadata(typeof(BKPropertySplitButton)));
		}
	}
	/// <summary>
	/// Text block whose wrapping follows its content: multi-line text wraps, single-line text does
	/// not.
	/// </summary>
	public class BKPropertyTextBlock : BKAutomatableTextBlock
	{
		static BKPropertyTextBlock()
		{
			// Overriding Text metadata keeps the empty-string default and attaches
			// OnTextPropertyChanged for this type only, leaving plain TextBlock instances
			// unaffected.
			TextBlock.TextProperty.OverrideMetadata(typeof(BKPropertyTextBlock), new FrameworkPropertyMetadata("", new PropertyChangedCallback(OnTextPropertyChanged)));
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertyTextBlock), new FrameworkPropertyMetadata(typeof(BKPropertyTextBlock)));
		}

		/// <summary>
		/// Runs on every Text change and sets TextWrapping from the new text alone, overwriting any
		/// TextWrapping set in markup or a style.
		/// </summary>
		private static void OnTextPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			BKPropertyTextBlock bKPropertyTextBlock = (BKPropertyTextBlock)dependencyObject;
			string value = e.NewValue as string;
			// A null new value leaves TextWrapping as it was.
			if (value != null && bKPropertyTextBlock != null)
			{
				// Contains looks for the whole Environment.NewLine sequence, "\r\n" on Windows, so
				// "a\r\nb" wraps while "a\nb" stays NoWrap.
				if (value.Contains(Environment.NewLine))
				{
					bKPropertyTextBlock.TextWrapping = TextWrapping.Wrap;
					return;
				}
				bKPropertyTextBlock.TextWrapping = TextWrapping.NoWrap;
			}
		}
	}
	public class BKPropertyTextBox : BKTextBox, IBKEditable
	{
		public bool IsEditableTestTarget
		{
			get
			{
				return true;
			}
		}

		static BKPropertyTextBox()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertyTextBox), new FrameworkPropertyMetadata(typeof(BKPropertyTextBox)));
		}
	}
	public class BKPropertyToggleButton : BKToggleButton, IBKEditable
	{
		public bool IsEditableTestTarget
		{
			get
			{
				return true;
			}
		}

		static BKPropertyToggleButton()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertyToggleButton), new FrameworkPropertyMetadata(typeof(BKPropertyToggleButton)));
		}
	}
	public class BKRichTextBox : RichTextBox
	{
		static BKRichTextBox()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKRichTextBox), new FrameworkPropertyMetadata(typeof(BKRichTextBox)));
		}
	}
	/// <summary>
	/// RowDefinition with extra per-row state. Being a FrameworkContentElement, it can raise routed
	/// events that bubble to ancestor elements.
	/// </summary>
	public class BKRowDefinition : RowDefinition
	{
		/// <summary>
		/// The squeeze values default to 0 and false and have no callbacks, so writing them
		/// triggers nothing inside this class.
		/// </summary>
		internal static readonly DependencyProperty SqueezedHeightProperty = DependencyProperty.Register("SqueezedHeight", typeof(double), typeof(BKRowDefinition), new FrameworkPropertyMetadata(0.0));

		internal static readonly DependencyProperty SqueezeOverflowProperty = DependencyProperty.Register("SqueezeOverflow", typeof(double), typeof(BKRowDefinition), new FrameworkPropertyMetadata(0.0));

		internal static readonly DependencyProperty CantSqueezeFurtherProperty = DependencyProperty.Register("CantSqueezeFurther", typeof(bool), typeof(BKRowDefinition), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Binds two-way by default, so a plain binding writes changes back to its source; the
		/// callback may raise PersistedHeightChanged.
		/// </summary>
		public static readonly DependencyProperty PersistedHeightProperty = DependencyProperty.Register("PersistedHeight", typeof(double), typeof(BKRowDefinition), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnPersistedHeightPropertyChanged)));

		/// <summary>
		/// Has no callback; negative values are clamped only by the CLR setter below.
		/// </summary>
		public static readonly DependencyProperty PersistedPercentageProperty = DependencyProperty.Register("PersistedPercentage", typeof(double), typeof(BKRowDefinition), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// Defaults to a weight of 1.0 and has no callback; nothing in this class reads it.
		/// </summary>
		public static readonly DependencyProperty PersistedStarSizeProperty = DependencyProperty.Register("PersistedStarSize", typeof(double), typeof(BKRowDefinition), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// Defaults to Auto and has no callback; nothing in this class reads it.
		/// </summary>
		internal static readonly DependencyProperty PersistedUnitProperty = DependencyProperty.Register("PersistedUnit", typeof(GridUnitType), typeof(BKRowDefinition), new FrameworkPropertyMetadata(GridUnitType.Auto, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// Defaults to Pixel; OnLoaded uses it to pick the Height unit, and a change to Star or
		/// Auto clears PersistedHeight.
		/// </summary>
		public static readonly DependencyProperty InitialUnitProperty = DependencyProperty.Register("InitialUnit", typeof(GridUnitType), typeof(BKRowDefinition), new FrameworkPropertyMetadata(GridUnitType.Pixel, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnInitialUnitPropertyChanged)));

		/// <summary>
		/// Plain flag with no callback; this class never reads or writes it.
		/// </summary>
		internal static readonly DependencyProperty IsInitialUnitTypeSetProperty = DependencyProperty.Register("IsInitialUnitTypeSet", typeof(bool), typeof(BKRowDefinition), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// The default of 32 is what OnLoaded applies as MinHeight unless markup supplies a
		/// MinHeight. Changes flow into MinHeight through OnDefaultMinHeightPropertyChanged.
		/// </summary>
		public static readonly DependencyProperty DefaultMinHeightProperty = DependencyProperty.Register("DefaultMinHeight", typeof(double), typeof(BKRowDefinition), new FrameworkPropertyMetadata(32.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnDefaultMinHeightPropertyChanged)));

		/// <summary>
		/// OnLoaded overwrites this with MaxHeight whenever MaxHeight is positive.
		/// </summary>
		public static readonly DependencyProperty DefaultMaxHeightProperty = DependencyProperty.Register("DefaultMaxHeight", typeof(double), typeof(BKRowDefinition), new FrameworkPropertyMetadata(double.PositiveInfinity, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// Defaults to -1; any change raises VisibilityChanged rather than an event of its own.
		/// </summary>
		public static readonly DependencyProperty RankProperty = DependencyProperty.Register("Rank", typeof(int), typeof(BKRowDefinition), new PropertyMetadata(-1, new PropertyChangedCallback(OnRankPropertyChanged)));

		/// <summary>
		/// Setting true switches off IsCollapsible and CanBeToggled through its callback.
		/// </summary>
		public static readonly DependencyProperty IsFixedProperty = DependencyProperty.Register("IsFixed", typeof(bool), typeof(BKRowDefinition), new PropertyMetadata(false, new PropertyChangedCallback(OnIsFixedPropertyChanged)));

		/// <summary>
		/// Setting true forces a 1-pixel, non-collapsible, non-toggleable row through its callback.
		/// </summary>
		public static readonly DependencyProperty IsSplitterProperty = DependencyProperty.Register("IsSplitter", typeof(bool), typeof(BKRowDefinition), new PropertyMetadata(false, new PropertyChangedCallback(OnIsSplitterPropertyChanged)));

		public static readonly DependencyProperty CanBeToggledProperty = DependencyProperty.Register("CanBeToggled", typeof(bool), typeof(BKRowDefinition), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public static readonly DependencyProperty IsCollapsibleProperty = DependencyProperty.Register("IsCollapsible", typeof(bool), typeof(BKRowDefinition), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		/// <summary>
		/// Defaults to true; each change raises Expanded or Collapsed, and OnLoaded reads it to
		/// choose MinHeight and Height.
		/// </summary>
		public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(BKRowDefinition), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnIsExpandedPropertyChanged)));

		public static readonly DependencyProperty IsSplitterResizedProperty = DependencyProperty.Register("IsSplitterResized", typeof(bool), typeof(BKRowDefinition), new PropertyMetadata(false));

		/// <summary>
		/// IsVisible and Visibility are independent: setting one never updates the other, but each
		/// raises VisibilityChanged.
		/// </summary>
		public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(BKRowDefinition), new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnIsVisiblePropertyChanged)));

		public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register("Visibility", typeof(Visibility), typeof(BKRowDefinition), new FrameworkPropertyMetadata(System.Windows.Visibility.Visible, new PropertyChangedCallback(OnVisibilityPropertyChanged)));

		/// <summary>
		/// All five events bubble from the row to its ancestors, so a handler placed higher in the
		/// tree can react to every row at once.
		/// </summary>
		public static readonly RoutedEvent VisibilityChangedEvent = EventManager.RegisterRoutedEvent("VisibilityChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKRowDefinition));

		public static readonly RoutedEvent ExpandedEvent = EventManager.RegisterRoutedEvent("Expanded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKRowDefinition));

		public static readonly RoutedEvent CollapsedEvent = EventManager.RegisterRoutedEvent("Collapsed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKRowDefinition));

		internal static readonly RoutedEvent InitialUnitChangedEvent = EventManager.RegisterRoutedEvent("InitialUnitChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKRowDefinition));

		internal static readonly RoutedEvent PersistedHeightChangedEvent = EventManager.RegisterRoutedEvent("PersistedHeightChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKRowDefinition));

		public double SqueezedHeight
		{
			get {
				return (double)this.GetValue(BKRowDefinition.SqueezedHeightProperty);
			}
			set {
				this.SetValue(BKRowDefinition.SqueezedHeightProperty, value);
			}
		}

		public double SqueezeOverflow
		{
			get {
				return (double)this.GetValue(BKRowDefinition.SqueezeOverflowProperty);
			}
			set {
				this.SetValue(BKRowDefinition.SqueezeOverflowProperty, value);
			}
		}

		public bool CantSqueezeFurther
		{
			get {
				return (bool)this.GetValue(BKRowDefinition.CantSqueezeFurtherProperty);
			}
			set {
				this.SetValue(BKRowDefinition.CantSqueezeFurtherProperty, value);
			}
		}

		public double PersistedHeight
		{
			get {
				return (double)this.GetValue(BKRowDefinition.PersistedHeightProperty);
			}
			set {
				this.SetValue(BKRowDefinition.PersistedHeightProperty, value);
			}
		}

		public double PersistedPercentage
		{
			get {
				return (double)this.GetValue(BKRowDefinition.PersistedPercentageProperty);
			}
			// The clamp lives only in this CLR setter, so -5 becomes 0 here, while SetValue or a
			// binding writing the property directly stores -5 unchanged.
			set {
				if (value < 0.0)
				{
					value = 0.0;
				}
				this.SetValue(BKRowDefinition.PersistedPercentageProperty, value);
			}
		}

		public double PersistedStarSize
		{
			get {
				return (double)this.GetValue(BKRowDefinition.PersistedStarSizeProperty);
			}
			set {
				this.SetValue(BKRowDefinition.PersistedStarSizeProperty, value);
			}
		}

		internal GridUnitType PersistedUnit
		{
			get {
				return (GridUnitType)this.GetValue(BKRowDefinition.PersistedUnitProperty);
			}
			set {
				this.SetValue(BKRowDefinition.PersistedUnitProperty, value);
			}
		}

		public GridUnitType InitialUnit
		{
			get {
				return (GridUnitType)this.GetValue(BKRowDefinition.InitialUnitProperty);
			}
			set {
				this.SetValue(BKRowDefinition.InitialUnitProperty, value);
			}
		}

		internal bool IsInitialUnitTypeSet
		{
			get {
				return (bool)this.GetValue(BKRowDefinition.IsInitialUnitTypeSetProperty);
			}
			set {
				this.SetValue(BKRowDefinition.IsInitialUnitTypeSetProperty, value);
			}
		}

		public double DefaultMinHeight
		{
			get {
				return (double)this.GetValue(BKRowDefinition.DefaultMinHeightProperty);
			}
			set {
				this.SetValue(BKRowDefinition.DefaultMinHeightProperty, value);
			}
		}

		public double DefaultMaxHeight
		{
			get {
				return (double)this.GetValue(BKRowDefinition.DefaultMaxHeightProperty);
			}
			set {
				this.SetValue(BKRowDefinition.DefaultMaxHeightProperty, value);
			}
		}

		public int Rank
		{
			get {
				return (int)this.GetValue(BKRowDefinition.RankProperty);
			}
			set {
				this.SetValue(BKRowDefinition.RankProperty, value);
			}
		}

		public bool IsFixed
		{
			get {
				return (bool)this.GetValue(BKRowDefinition.IsFixedProperty);
			}
			set {
				this.SetValue(BKRowDefinition.IsFixedProperty, value);
			}
		}

		public bool IsSplitter
		{
			get {
				return (bool)this.GetValue(BKRowDefinition.IsSplitterProperty);
			}
			set {
				this.SetValue(BKRowDefinition.IsSplitterProperty, value);
			}
		}

		public bool CanBeToggled
		{
			get {
				return (bool)this.GetValue(BKRowDefinition.CanBeToggledProperty);
			}
			set {
				this.SetValue(BKRowDefinition.CanBeToggledProperty, value);
			}
		}

		public bool IsCollapsible
		{
			get {
				return (bool)this.GetValue(BKRowDefinition.IsCollapsibleProperty);
			}
			set {
				this.SetValue(BKRowDefinition.IsCollapsibleProperty, value);
			}
		}

		public bool IsExpanded
		{
			get {
				return (bool)this.GetValue(BKRowDefinition.IsExpandedProperty);
			}
			set {
				this.SetValue(BKRowDefinition.IsExpandedProperty, value);
			}
		}

		public bool IsSplitterResized
		{
			get {
				return (bool)this.GetValue(BKRowDefinition.IsSplitterResizedProperty);
			}
			set {
				this.SetValue(BKRowDefinition.IsSplitterResizedProperty, value);
			}
		}

		public bool IsVisible
		{
			get {
				return (bool)this.GetValue(BKRowDefinition.IsVisibleProperty);
			}
			set {
				this.SetValue(BKRowDefinition.IsVisibleProperty, value);
			}
		}

		public Visibility Visibility
		{
			get {
				return (Visibility)this.GetValue(BKRowDefinition.VisibilityProperty);
			}
			set {
				this.SetValue(BKRowDefinition.VisibilityProperty, value);
			}
		}

		public event RoutedEventHandler VisibilityChanged
		{
			add {
				base.AddHandler(BKRowDefinition.VisibilityChangedEvent, value);
			}
			remove {
				base.RemoveHandler(BKRowDefinition.VisibilityChangedEvent, value);
			}
		}

		public event RoutedEventHandler Expanded
		{
			add {
				base.AddHandler(BKRowDefinition.ExpandedEvent, value);
			}
			remove {
				base.RemoveHandler(BKRowDefinition.ExpandedEvent, value);
			}
		}

		public event RoutedEventHandler Collapsed
		{
			add {
				base.AddHandler(BKRowDefinition.CollapsedEvent, value);
			}
			remove {
				base.RemoveHandler(BKRowDefinition.CollapsedEvent, value);
			}
		}

		internal event RoutedEventHandler InitialUnitChanged
		{
			add {
				base.AddHandler(BKRowDefinition.InitialUnitChangedEvent, value);
			}
			remove {
				base.RemoveHandler(BKRowDefinition.InitialUnitChangedEvent, value);
			}
		}

		internal event RoutedEventHandler PersistedHeightChanged
		{
			add {
				base.AddHandler(BKRowDefinition.PersistedHeightChangedEvent, value);
			}
			remove {
				base.RemoveHandler(BKRowDefinition.PersistedHeightChangedEvent, value);
			}
		}

		/// <summary>
		/// handledEventsToo is true, so OnLoaded still runs when another handler has already marked
		/// Loaded as handled.
		/// </summary>
		public BKRowDefinition()
		{
			base.AddHandler(FrameworkContentElement.LoadedEvent, new RoutedEventHandler(this.OnLoaded), true);
		}

		/// <summary>
		/// Applies the row's settings once it is loaded. The order matters: DefaultMinHeight is
		/// settled first, then MinHeight, then DefaultMaxHeight, then Height, so that the Pixel
		/// branch can compare PersistedHeight against the MinHeight just set.
		/// </summary>
		protected virtual void OnLoaded(object sender, RoutedEventArgs e)
		{
			// A MinHeight set in markup becomes the default while DefaultMinHeight still holds its
			// registered default of 32 or was explicitly set to 0.
			if (this.MinHeight > 0.0 && (this.DefaultMinHeight == 0.0
				|| DependencyPropertyHelper.GetValueSource(this, DefaultMinHeightProperty).BaseValueSource == BaseValueSource.Default))
			{
				this.DefaultMinHeight = this.MinHeight;
			}
			// For a visible, expanded, non-splitter row, DefaultMinHeight becomes the enforced
			// MinHeight.
			if ((this.IsVisible) && (!this.IsSplitter) && (this.IsExpanded))
			{
				this.MinHeight = this.DefaultMinHeight;
			}
			else if ((this.IsVisible) && (!this.IsSplitter) && (!this.IsExpanded))
			{
				// A visible but collapsed row gets MinHeight 0, so it can shrink below
				// DefaultMinHeight.
				this.MinHeight = 0.0;
			}
			// Splitter rows skipped both MinHeight branches above. Zeroing DefaultMinHeight here
			// does not reach MinHeight, because OnDefaultMinHeightPropertyChanged ignores
			// splitters.
			if (this.IsSplitter)
			{
				this.DefaultMinHeight = 0.0;
			}
			// RowDefinition's MaxHeight defaults to PositiveInfinity, which passes this test, so
			// an unset MaxHeight copies infinity; only an explicit 0 is skipped.
			if (this.MaxHeight > 0.0)
			{
				this.DefaultMaxHeight = this.MaxHeight;
			}
			// Only visible, expanded, non-splitter rows get their Height rewritten; every other
			// row keeps its current Height.
			if (((this.IsVisible) && (this.IsExpanded)) && (!this.IsSplitter))
			{
				if (this.InitialUnit == GridUnitType.Auto && this.IsVisible)
				{
					// An existing star height is kept, so a weight such as 2* survives; any other
					// height becomes Auto, and the 1.0 value has no effect for Auto.
					if (this.Height.GridUnitType != GridUnitType.Star)
					{
						this.Height = new GridLength(1.0, GridUnitType.Auto);
					}
				}
				else if (this.InitialUnit == GridUnitType.Star && this.IsVisible && this.IsExpanded)
				{
					// A pixel or Auto height becomes 1*, while an existing star weight is left
					// alone.
					if (this.Height.GridUnitType != GridUnitType.Star)
					{
						this.Height = new GridLength(1.0, GridUnitType.Star);
					}
				}
				else if (this.InitialUnit == GridUnitType.Pixel && this.Height.GridUnitType != GridUnitType.Star && this.IsExpanded)
				{
					// MinHeight equals DefaultMinHeight here. With DefaultMinHeight 32, a
					// PersistedHeight of 180 gives 180 px, while 0, 25 or exactly 32 fail the
					// strict tests and fall through to 32 px.
					if ((this.PersistedHeight > 0.0) && (this.PersistedHeight > this.MinHeight))
					{
						this.Height = new GridLength(this.PersistedHeight, GridUnitType.Pixel);
						return;
					}
					this.Height = new GridLength(this.DefaultMinHeight, GridUnitType.Pixel);
				}
			}
		}

		/// <summary>
		/// Raises PersistedHeightChanged only after the row has loaded, and only for a visible,
		/// expanded, non-splitter row whose new value differs from ActualHeight. With ActualHeight
		/// 120, setting 120 raises nothing and setting 150 raises the event.
		/// </summary>
		private static void OnPersistedHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKRowDefinition bKRowDefinition = (BKRowDefinition)d;
			double num = (double)e.NewValue;
			if (bKRowDefinition != null && bKRowDefinition.IsLoaded && !bKRowDefinition.IsSplitter && bKRowDefinition.IsExpanded && bKRowDefinition.IsVisible && num != bKRowDefinition.ActualHeight)
			{
				bKRowDefinition.RaiseEvent(new RoutedEventArgs(BKRowDefinition.PersistedHeightChangedEvent, bKRowDefinition));
			}
		}

		/// <summary>
		/// Switching to Star or Auto resets PersistedHeight to 0. Unless something writes it again,
		/// a later switch back to Pixel then starts from DefaultMinHeight on the next load, because
		/// 0 fails the PersistedHeight &gt; 0 test.
		/// </summary>
		private static void OnInitialUnitPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKRowDefinition bKRowDefinition = (BKRowDefinition)d;
			GridUnitType unitType = (GridUnitType)e.NewValue;
			if (bKRowDefinition != null && (unitType == GridUnitType.Star || unitType == GridUnitType.Auto))
			{
				bKRowDefinition.PersistedHeight = 0.0;
			}
		}

		/// <summary>
		/// Pushes the new value into MinHeight only for a visible, expanded, non-splitter row;
		/// collapsed, hidden and splitter rows keep their current MinHeight.
		/// </summary>
		private static void OnDefaultMinHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKRowDefinition bKRowDefinition = (BKRowDefinition)d;
			if (bKRowDefinition != null && !bKRowDefinition.IsSplitter && bKRowDefinition.IsVisible && bKRowDefinition.IsExpanded)
			{
				bKRowDefinition.MinHeight = (double)e.NewValue;
			}
		}

		/// <summary>
		/// Reuses VisibilityChanged, so a single handler on that event sees rank changes as well.
		/// </summary>
		private static void OnRankPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKRowDefinition bKRowDefinition = (BKRowDefinition)d;
			if (bKRowDefinition != null)
			{
				bKRowDefinition.RaiseEvent(new RoutedEventArgs(BKRowDefinition.VisibilityChangedEvent, bKRowDefinition));
			}
		}

		/// <summary>
		/// On true, collapsing and toggling are disabled and no event is raised. On false,
		/// VisibilityChanged is raised, but IsCollapsible and CanBeToggled keep whatever values
		/// they hold.
		/// </summary>
		private static void OnIsFixedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKRowDefinition bKRowDefinition = (BKRowDefinition)d;
			if (bKRowDefinition != null)
			{
				if ((bool)e.NewValue)
				{
					bKRowDefinition.IsCollapsible = false;
					bKRowDefinition.CanBeToggled = false;
					return;
				}
				bKRowDefinition.RaiseEvent(new RoutedEventArgs(BKRowDefinition.VisibilityChangedEvent, bKRowDefinition));
			}
		}

		/// <summary>
		/// Only the change to true acts: the row becomes a fixed 1-pixel line that cannot collapse
		/// or toggle. Setting it back to false restores none of those values.
		/// </summary>
		private static void OnIsSplitterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKRowDefinition bKRowDefinition = (BKRowDefinition)d;
			if ((bool)e.NewValue)
			{
				bKRowDefinition.IsCollapsible = false;
				bKRowDefinition.CanBeToggled = false;
				bKRowDefinition.Height = new GridLength(1.0, GridUnitType.Pixel);
			}
		}

		/// <summary>
		/// Turns the new value into exactly one event, Expanded or Collapsed. MinHeight and Height
		/// are not adjusted here.
		/// </summary>
		private static void OnIsExpandedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKRowDefinition bKRowDefinition = (BKRowDefinition)d;
			if (bKRowDefinition != null)
			{
				if ((bool)e.NewValue)
				{
					bKRowDefinition.RaiseEvent(new RoutedEventArgs(BKRowDefinition.ExpandedEvent, bKRowDefinition));
					return;
				}
				bKRowDefinition.RaiseEvent(new RoutedEventArgs(BKRowDefinition.CollapsedEvent, bKRowDefinition));
			}
		}

		/// <summary>
		/// Any change raises VisibilityChanged without touching Visibility, MinHeight or Height.
		/// </summary>
		private static void OnIsVisiblePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKRowDefinition bKRowDefinition = (BKRowDefinition)d;
			if (bKRowDefinition != null)
			{
				bKRowDefinition.RaiseEvent(new RoutedEventArgs(BKRowDefinition.VisibilityChangedEvent, bKRowDefinition));
			}
		}

		/// <summary>
		/// Same event as for IsVisible, so a handler cannot tell from the event alone which of the
		/// two properties changed.
		/// </summary>
		private static void OnVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKRowDefinition bKRowDefinition = (BKRowDefinition)d;
			if (bKRowDefinition != null)
			{
				bKRowDefinition.RaiseEvent(new RoutedEventArgs(BKRowDefinition.VisibilityChangedEvent, bKRowDefinition));
			}
		}
	}
	/// <summary>
	/// Adds an IsInverted flag, false by default, with no callback. The static constructor
	/// registers it before overriding the style key.
	/// </summary>
	public class BKScrollBar : ScrollBar
	{
		public static readonly DependencyProperty IsInvertedProperty;

		public bool IsInverted
		{
			get {
				return (bool)base.GetValue(BKScrollBar.IsInvertedProperty);
			}
			set {
				base.SetValue(BKScrollBar.IsInvertedProperty, value);
			}
		}

		static BKScrollBar()
		{
			BKScrollBar.IsInvertedProperty = DependencyProperty.Register("IsInverted", typeof(bool), typeof(BKScrollBar), new PropertyMetadata(false));
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKScrollBar), new FrameworkPropertyMetadata(typeof(BKScrollBar)));
		}
	}
	/// <summary>
	/// Adds a HorizontalExpandingDirection property, Left by default and with no callback, on top
	/// of its own style key.
	/// </summary>
	public class BKSidePanelExpandCollapseButton : BKToolBarToggleButton
	{
		public static readonly DependencyProperty HorizontalExpandingDirectionProperty;

		public HorizontalExpandingDirection HorizontalExpandingDirection
		{
			get {
				return (HorizontalExpandingDirection)base.GetValue(BKSidePanelExpandCollapseButton.HorizontalExpandingDirectionProperty);
			}
			set {
				base.SetValue(BKSidePanelExpandCollapseButton.HorizontalExpandingDirectionProperty, value);
			}
		}

		static BKSidePanelExpandCollapseButton()
		{
			BKSidePanelExpandCollapseButton.HorizontalExpandingDirectionProperty = DependencyProperty.Register("HorizontalExpandingDirection", typeof(HorizontalExpandingDirection), typeof(BKSidePanelExpandCollapseButton), new PropertyMetadata(HorizontalExpandingDirection.Left));
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKSidePanelExpandCollapseButton), new FrameworkPropertyMetadata(typeof(BKSidePanelExpandCollapseButton)));
		}
	}
	/// <summary>
	/// Resolves message keys to display strings. Reads go through a single delegate, which starts
	/// out reading the built-in English table and can be swapped for any other lookup.
	/// </summary>
	internal class LocalizationService : INotifyPropertyChanged
	{
		/// <summary>
		/// Filled once by DefineDefaultTexts, with one entry for each of the five TextEnums
		/// members.
		/// </summary>
		private Dictionary<LocalizationService.TextEnums, string> m_DefaultText = new Dictionary<LocalizationService.TextEnums, string>();

		/// <summary>
		/// The active lookup; it is GetDefaultText until SetCallbackDelegate replaces it, and every
		/// indexer read calls it anew with no caching.
		/// </summary>
		private Func<LocalizationService.TextEnums, string> m_GetString;

		public string this[LocalizationService.TextEnums key]
		{
			get {
				return this.m_GetString(key);
			}
		}

		/// <summary>
		/// Starts with an empty handler so FirePropertyChanged can invoke the event without
		/// checking it for null.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged = delegate(object a, PropertyChangedEventArgs d)
		{
		};

		/// <summary>
		/// The delegate is assigned before the table is filled; this is harmless because the table
		/// is only read when the indexer is used.
		/// </summary>
		public LocalizationService()
		{
			this.m_GetString = new Func<LocalizationService.TextEnums, string>(this.GetDefaultText);
			this.DefineDefaultTexts();
		}

		/// <summary>
		/// Replaces the lookup entirely, so the default table is no longer consulted unless the new
		/// callback does so itself. A null argument throws ArgumentException and keeps the previous
		/// delegate. No PropertyChanged is raised.
		/// </summary>
		public void SetCallbackDelegate(Func<LocalizationService.TextEnums, string> getString)
		{
			if (getString == null)
			{
				throw new ArgumentException("null is not allowed");
			}
			this.m_GetString = getString;
		}

		private void DefineDefaultTexts()
		{
			this.m_DefaultText[LocalizationService.TextEnums.MissingRightParenthes] = "Missing right )";
			this.m_DefaultText[LocalizationService.TextEnums.OperatorTooMuch] = "Probably an operator too much.";
			this.m_DefaultText[LocalizationService.TextEnums.MissingOperator] = "Missing operator.";
			this.m_DefaultText[LocalizationService.TextEnums.MissingLeftParenthes] = "No Left (.";
			this.m_DefaultText[LocalizationService.TextEnums.SelectAll] = "Select all.";
		}

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for a missing key. All five declared
		/// members have entries, so only a value cast from outside the enum's range would throw.
		/// </summary>
		private string GetDefaultText(LocalizationService.TextEnums key)
		{
			return this.m_DefaultText[key];
		}

		private void FirePropertyChanged(string property)
		{
			this.PropertyChanged(this, new PropertyChangedEventArgs(property));
		}

		public enum TextEnums
		{
			MissingLeftParenthes,
			MissingRightParenthes,
			OperatorTooMuch,
			MissingOperator,
			SelectAll
		}
	}
}
