/*
 * Extends the WPF Grid into a layout host whose BK row and column definitions can be hidden,
 * collapsed, fixed, ranked or reserved as splitter tracks, and whose children carry attached
 * initial placements. After loading, generated splitters fill the splitter tracks when
 * AutoGenerateSplitters is true, and the Toggle methods show, hide or disable splitters and
 * children as definitions change. MeasureOverride records the constraint that arrange, size-change
 * handling and the Squeeze methods use to shrink or restore pixel tracks. MaximizedChild fixes a
 * cell range that toggling hides, and the Find and Get constraint methods locate where panels on
 * both sides of a splitter line up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKGridBase : Grid
    {
        #region DependencyProperty Declarations

        /// <summary>
        /// Defaults to false. The change callback builds splitters when it becomes true and removes
        /// them when it becomes false, but both CreateSplitters and RemoveAllSplitters return at
        /// once while the grid is not loaded. A true value set before loading is therefore acted on
        /// by BKGridBase_Loaded instead.
        /// </summary>
        public static readonly DependencyProperty AutoGenerateSplittersProperty =
            DependencyProperty.Register(
                "AutoGenerateSplitters", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Boolean) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new PropertyMetadata(
                default(Boolean) , OnAutoGenerateSplittersPropertyChanged) // /*CatID:GEN#4#*/
                        );

        /// <summary>
        /// Defaults to false. Its callback only adjusts ColumnDefinitions: turning it on marks
        /// every content column collapsible, and turning it off re-expands the highest-ranked
        /// visible column when none is expanded. Row definitions, IsHorizontallyExpanded and
        /// IsVerticallyExpanded follow the setting the next time SetCanToggleColumns or
        /// SetCanToggleRows runs.
        /// </summary>
        public static readonly DependencyProperty CollapseWhenAllChildrenAreCollapsedProperty =
            DependencyProperty.Register(
                "CollapseWhenAllChildrenAreCollapsed", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Boolean) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new PropertyMetadata(
                default(Boolean) , OnCollapseWhenAllChildrenAreCollapsedPropertyChanged) // /*CatID:GEN#4#*/
                        );

        /// <summary>
        /// Has no change callback. CreateSplitters copies it into each new splitter's FadeOut, and
        /// for horizontal splitters also sets IsPanelSplitter to its inverse, so splitters that
        /// already exist keep the values they were created with until splitters are generated
        /// again.
        /// </summary>
        public static readonly DependencyProperty FadeOutSplittersProperty =
            DependencyProperty.Register(
                "FadeOutSplitters", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Boolean) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new PropertyMetadata(
                default(Boolean) )
                        );

        /// <summary>
        /// FocusedChild Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty FocusedChildProperty =
            DependencyProperty.Register(
                "FocusedChild", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(UIElement) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new PropertyMetadata(
                null) // /*CatID:GEN#4#*/
                        );

        /// <summary>
        /// HasMoreThanOneVisibleColumn Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty HasMoreThanOneVisibleColumnProperty =
            DependencyProperty.Register(
                "HasMoreThanOneVisibleColumn", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Boolean) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new PropertyMetadata(
                default(Boolean) )
                        );

        /// <summary>
        /// HasMoreThanOneVisibleRow Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty HasMoreThanOneVisibleRowProperty =
            DependencyProperty.Register(
                "HasMoreThanOneVisibleRow", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Boolean) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new PropertyMetadata(
                default(Boolean) )
                        );

        /// <summary>
        /// IsHorizontallyExpanded Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsHorizontallyExpandedProperty =
            DependencyProperty.Register(
                "IsHorizontallyExpanded", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Boolean) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new PropertyMetadata(
                true /*CatID:GEN#3#*/, OnIsHorizontallyExpandedPropertyChanged) // /*CatID:GEN#4#*/
                        );

        /// <summary>
        /// IsVerticallyExpanded Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsVerticallyExpandedProperty =
            DependencyProperty.Register(
                "IsVerticallyExpanded", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Boolean) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new PropertyMetadata(
                true /*CatID:GEN#3#*/, OnIsVerticallyExpandedPropertyChanged) // /*CatID:GEN#4#*/
                        );

        /// <summary>
        /// Internal and two-way by default. Any change, including back to null, reruns
        /// UpdateMaximizedChildRowAndColumn, which recomputes the cached maximized row and column
        /// range and sets this grid's own attached IsMaximized; ToggleChildren and ToggleSplitters
        /// read that range.
        /// </summary>
        internal static readonly DependencyProperty MaximizedChildProperty =
            DependencyProperty.Register(
                "MaximizedChild", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(FrameworkElement) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new FrameworkPropertyMetadata(
                null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnMaximizedChildPropertyChanged));

        /// <summary>
        /// Defaults to 250 and binds two-way by default, so a binding in markup carries changes
        /// back to its source without stating a mode. Unlike the per-definition PersistedWidth used
        /// by the squeeze methods, this grid-level value is not read in this file.
        /// </summary>
        public static readonly DependencyProperty PersistedWidthProperty =
            DependencyProperty.Register(
                "PersistedWidth", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Double) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new FrameworkPropertyMetadata(
                (double)250,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                        );

        /// <summary>
        /// Height counterpart of PersistedWidth, with the same default of 250 and the same two-way
        /// binding by default.
        /// </summary>
        public static readonly DependencyProperty PersistedHeightProperty =
            DependencyProperty.Register(
                "PersistedHeight", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Double) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new FrameworkPropertyMetadata(
                (double)250,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                        );

        /// <summary>
        /// ShowProperties Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ShowPropertiesProperty =
            DependencyProperty.Register(
                "ShowProperties", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Boolean) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new PropertyMetadata(
                default(Boolean) )
                        );

        /// <summary>
        /// When set, CreateSplitters assigns this same ContextMenu instance to every horizontal
        /// splitter it generates; vertical and cross-point splitters are created without it. There
        /// is no change callback, so a new menu reaches only splitters generated afterwards.
        /// </summary>
        public static readonly DependencyProperty SplitterContextMenuProperty =
            DependencyProperty.Register(
                "SplitterContextMenu", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(System.Windows.Controls.ContextMenu) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new PropertyMetadata(
                null) // /*CatID:GEN#4#*/
                        );

        /// <summary>
        /// AutoToggle Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty AutoToggleProperty =
            DependencyProperty.RegisterAttached(
                "AutoToggle", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Boolean) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new FrameworkPropertyMetadata(
                true /*CatID:GEN#3#*/, FrameworkPropertyMetadataOptions.AffectsRender) // /*CatID:GEN#4#*/
                        );

        /// <summary>
        /// HasPanelBehavior Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty HasPanelBehaviorProperty =
            DependencyProperty.RegisterAttached(
                "HasPanelBehavior", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Boolean) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new FrameworkPropertyMetadata(
                default(Boolean) /*CatID:GEN#3#*/, FrameworkPropertyMetadataOptions.AffectsRender, OnHasPanelBehaviorPropertyChanged) // /*CatID:GEN#4#*/
                        );

        /// <summary>
        /// IsMaximized Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsMaximizedProperty =
            DependencyProperty.RegisterAttached(
                "IsMaximized", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Boolean) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new FrameworkPropertyMetadata(
                default(Boolean) /*CatID:GEN#3#*/, FrameworkPropertyMetadataOptions.AffectsRender, OnIsMaximizedPropertyChanged) // /*CatID:GEN#4#*/
                        );

        /// <summary>
        /// IsExpanded Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.RegisterAttached(
                "IsExpanded", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Boolean) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new FrameworkPropertyMetadata(
                true /*CatID:GEN#3#*/, FrameworkPropertyMetadataOptions.AffectsRender, OnIsExpandedPropertyChanged) // /*CatID:GEN#4#*/
                        );

        /// <summary>
        /// InitialRow Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty InitialRowProperty =
            DependencyProperty.RegisterAttached(
                "InitialRow", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Int32) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new FrameworkPropertyMetadata(
                0, FrameworkPropertyMetadataOptions.AffectsRender, OnInitialRowPropertyChanged) // /*CatID:GEN#4#*/
                        );

        /// <summary>
        /// InitialRowSpan Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty InitialRowSpanProperty =
            DependencyProperty.RegisterAttached(
                "InitialRowSpan", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Int32) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new FrameworkPropertyMetadata(
                1, FrameworkPropertyMetadataOptions.AffectsRender, OnInitialRowSpanPropertyChanged) // /*CatID:GEN#4#*/
                        );

        /// <summary>
        /// InitialColumn Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty InitialColumnProperty =
            DependencyProperty.RegisterAttached(
                "InitialColumn", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Int32) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new FrameworkPropertyMetadata(
                0, FrameworkPropertyMetadataOptions.AffectsRender, OnInitialColumnPropertyChanged) // /*CatID:GEN#4#*/
                        );

        /// <summary>
        /// InitialColumnSpan Read-Write DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty InitialColumnSpanProperty =
            DependencyProperty.RegisterAttached(
                "InitialColumnSpan", // /*CatID:GEN#0#*/ Register(having generation code with parameter)
                typeof(Int32) /*CatID:GEN#1#*/, // /*CatID:GEN#1#*/ (having generation code with parameter)
                typeof(BKGridBase) /*CatID:GEN#2#*/,
                new FrameworkPropertyMetadata(
                1, FrameworkPropertyMetadataOptions.AffectsRender, OnInitialColumnSpanPropertyChanged) // /*CatID:GEN#4#*/
                        );

        #endregion DependencyProperty Declarations

        #region Routed Event Handler Declarations

        /// <summary>
        /// Bubbling event raised by OnIsMaximizedPropertyChanged from the element whose attached
        /// IsMaximized turned true, so handlers on this grid or any ancestor see maximizing
        /// anywhere below them. A grid also raises it from itself when it gains a maximized child,
        /// because UpdateMaximizedChildRowAndColumn sets the grid's own IsMaximized.
        /// </summary>
        public static readonly RoutedEvent ChildMaximizedEvent = EventManager.RegisterRoutedEvent("ChildMaximized", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKGridBase));

        /// <summary>
        /// Event alias for <see cref="ChildMaximized">ChildMaximized</see> event.
        /// </summary>
        public event RoutedEventHandler ChildMaximized
        {
            // The CLR event only wraps the routed event's handler store, so a handler added here
            // also receives instances bubbling up from descendants, with e.Source telling which
            // element was maximized.
            add { AddHandler(ChildMaximizedEvent, value); }
            remove { RemoveHandler(ChildMaximizedEvent, value); }
        }

        /// <summary>
        /// Counterpart of ChildMaximizedEvent, raised when an element's attached IsMaximized
        /// changes to false; a grid raises it from itself when its MaximizedChild is cleared.
        /// </summary>
        public static readonly RoutedEvent ChildRestoredEvent = EventManager.RegisterRoutedEvent("ChildRestored", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKGridBase));

        /// <summary>
        /// Event alias for <see cref="ChildRestored">ChildRestored</see> event.
        /// </summary>
        public event RoutedEventHandler ChildRestored
        {
            add { AddHandler(ChildRestoredEvent, value); }
            remove { RemoveHandler(ChildRestoredEvent, value); }
        }

        /// <summary>
        /// Raised by OnChildGotFocus with this grid as source, only after FocusedChild has been
        /// changed to a different direct child, so moving focus within the same child raises
        /// nothing. It bubbles, so an enclosing grid's handlers also see inner grids' changes.
        /// </summary>
        public static readonly RoutedEvent FocusedChildChangedEvent = EventManager.RegisterRoutedEvent("Restored", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKGridBase));

        /// <summary>
        /// Event alias for <see cref="FocusedChildChanged">FocusedChildChanged</see> event.
        /// </summary>
        public event RoutedEventHandler FocusedChildChanged
        {
            add { AddHandler(FocusedChildChangedEvent, value); }
            remove { RemoveHandler(FocusedChildChangedEvent, value); }
        }

        #endregion Routed Event Handler Declarations

        #region Constructors

        /// <summary>
        /// Overrides the DefaultStyleKey.
        /// </summary>
        static BKGridBase()
        {
            // Points DefaultStyleKey at this type, so WPF looks for a theme style keyed by
            // BKGridBase rather than using the one for Grid.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKGridBase), new FrameworkPropertyMetadata(typeof(BKGridBase)));
        }

        /// <summary>
        /// Overrides the constructor.
        /// </summary>
        public BKGridBase()
        {
            // Registered with handledEventsToo true, so OnLoaded still runs when another handler
            // has marked Loaded handled. OnLoaded and BKGridBase_Loaded are separate subscriptions
            // and both run on each Loaded.
            AddHandler(LoadedEvent, new RoutedEventHandler(OnLoaded), true);
            // SizeChanged and Loaded are also hooked through WeakEventManager, which holds the
            // handlers weakly. BKGridBase_SizeChanged squeezes tracks after load, and
            // BKGridBase_Loaded generates splitters once IsLoaded is true.
            WeakEventManager<Grid, SizeChangedEventArgs>.AddHandler(this, "SizeChanged", this.BKGridBase_SizeChanged);
            WeakEventManager<Grid, RoutedEventArgs>.AddHandler(this, "Loaded", this.BKGridBase_Loaded);
            // On panel got focus
            AddHandler(GotFocusEvent, new RoutedEventHandler(OnChildGotFocus), true);
        }

        /// <summary>
        /// CreateSplitters does nothing while IsLoaded is false, so this handler is where a true
        /// AutoGenerateSplitters set during initialization first produces splitters. Each later
        /// Loaded event regenerates them, since CreateSplitters starts by removing the existing
        /// ones.
        /// </summary>
        private void BKGridBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.AutoGenerateSplitters)
                CreateSplitters();
        }

        #endregion Constructors

        #region Method Declarations
        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
        }

        /// <summary>
        /// Keeps FocusedChild pointing at the direct child of the grid that holds focus and raises
        /// FocusedChildChangedEvent once per change. It is registered with handledEventsToo and
        /// never marks the event handled, so GotFocus keeps bubbling to outer grids, which each
        /// update their own FocusedChild. A focused WindowsFormsHost is resolved by climbing the
        /// visual tree from e.Source; any other focus change is resolved by scanning Children for
        /// keyboard focus.
        /// </summary>
        private void OnChildGotFocus(object sender, RoutedEventArgs e)
        {
            bool isWindowsFormsHost = false;
            // Only the FocusManager GotFocus routed event is examined for a host, and only when
            // its original source still reports IsFocused at the moment the handler runs.
            if (e.RoutedEvent == FocusManager.GotFocusEvent)
            {
                var originalSource = e.OriginalSource as UIElement;
                if (originalSource != null && originalSource.IsFocused)
                {
                    // The runtime type name is compared as a string against two fully qualified
                    // WindowsFormsHost type names, so a subclass with any other name takes the
                    // keyboard-focus scan path instead.
                    var originalSourceTypeName = originalSource.GetType().ToString();
                    isWindowsFormsHost = (originalSourceTypeName == "PRIROLOR.Platform.Presentation.WindowsFormsHost"
                        || originalSourceTypeName == "System.Windows.Forms.Integration.WindowsFormsHost");
                }
            }

            // Every branch of the walk below that finds the owning child returns at once, so the
            // scan further down runs only when no host was detected, or when the walk ended
            // without meeting a direct child.
            bool shouldSetFocus = true;
            if (isWindowsFormsHost)
            {
                // If we have a winformshost, we need to scan ouselves to find what child we will set as focused
                UIElement start = e.Source as UIElement;
                while (start != null)
                {
                    // Children holds only direct children, so the walk stops at the first ancestor
                    // that belongs to this grid; nested grids resolve their own level in their own
                    // handler.
                    if (this.Children.Contains(start))
                    {
                        shouldSetFocus = false;
                        if (this.FocusedChild == start)
                        {
                            return;
                        }
                        else
                        {
                            this.FocusedChild = start;
                            this.RaiseEvent(new RoutedEventArgs(FocusedChildChangedEvent, this));
                            return;
                        }
                    }
                    // VisualTreeHelper.GetParent returns a DependencyObject; a parent that is not
                    // a UIElement, or the top of the tree, ends the walk with start null.
                    start = VisualTreeHelper.GetParent(start) as UIElement;
                }
            }

            if (shouldSetFocus)
            {
                // Don't call e.Handled, otherwise it doesn't bubble
                foreach (UIElement child in this.Children)
                {
                    // The first child in Children order whose subtree contains keyboard focus is
                    // chosen. If none does, FocusedChild keeps its old value and no event is
                    // raised.
                    if (child.IsKeyboardFocusWithin)
                    {
                        // Same guard as in the host path: an unchanged FocusedChild raises no
                        // event.
                        if (this.FocusedChild == child)
                            return;

                        this.FocusedChild = child;
                        this.RaiseEvent(new RoutedEventArgs(FocusedChildChangedEvent, this));
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Called when the Load event occurs.
        /// </summary>
        /// <param name="sender">
        /// The control that registered the OnLoaded event handler.
        /// </param>
        /// <param name="e">
        /// The event that triggered this event.
        /// </param>
        /// <remarks>
        /// We use a load event to allow for non-hierarchical loading of controls.
        /// This way we can load all controls before we do the neccesary updates
        /// to the parents based on what we loaded.
        /// </remarks>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Set on Loaded and not cleared anywhere in this file, so it tells other code that the
            // grid has completed at least one load.
            DoneLoading = true;

            //Update children properties that depend completely on the children's cached AVMs.
            foreach (ColumnDefinition viewModel in ColumnDefinitions)
            {
                ((BKColumnDefinition)viewModel).RaiseEvent(new RoutedEventArgs(BKColumnDefinition.VisibilityChangedEvent, viewModel));
            }
            // Runs after the whole grid has loaded, so listeners on each definition's
            // VisibilityChangedEvent can work from the final state of all children. The casts
            // require every row and column definition to be a BK definition; a plain one throws
            // InvalidCastException here.
            foreach (RowDefinition rowDefinition in RowDefinitions)
            {
                ((BKRowDefinition)rowDefinition).RaiseEvent(new RoutedEventArgs(BKRowDefinition.VisibilityChangedEvent, rowDefinition));
            }
        }

        #endregion Method Declarations

        #region Properties

        /// <summary>
        /// Read-write bool property crudely having GET, SET 
        /// with <see cref="OnAutoGenerateSplittersPropertyChanged"/> method call and 
        /// Registered as DependencyProperty, with backing field AutoGenerateSplitters
        /// <seealso cref="AutoGenerateSplittersProperty"/>
        /// </summary>
        public bool AutoGenerateSplitters
        {
            get { return (bool)GetValue(AutoGenerateSplittersProperty); }
            set { SetValue(AutoGenerateSplittersProperty, value); }
        }

        /// <summary>
        /// Both calls go through the grid's loaded check, so a change before loading does nothing
        /// here and, for true, BKGridBase_Loaded generates the splitters later. Setting it true
        /// while loaded removes any existing splitters first, because CreateSplitters begins with
        /// RemoveAllSplitters.
        /// </summary>
        private static void OnAutoGenerateSplittersPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as BKGridBase;
            if (grid != null)
            {
                if ((bool)e.NewValue)
                {
                    grid.CreateSplitters();
                }
                else
                {
                    grid.RemoveAllSplitters();
                }
            }
        }

        /// <summary>
        /// Read-write bool property crudely having GET, SET 
        /// with <see cref="OnCollapseWhenAllChildrenAreCollapsedPropertyChanged"/> method call and 
        /// Registered as DependencyProperty, with backing field CollapseWhenAllChildrenAreCollapsed
        /// <seealso cref="CollapseWhenAllChildrenAreCollapsedProperty"/>
        /// </summary>
        public bool CollapseWhenAllChildrenAreCollapsed
        {
            get { return (bool)GetValue(CollapseWhenAllChildrenAreCollapsedProperty); }
            set { SetValue(CollapseWhenAllChildrenAreCollapsedProperty, value); }
        }

        /// <summary>
        /// Keeps the column definitions consistent with the new setting. Turning it off guarantees
        /// that at least one visible content column stays expanded; turning it on marks every
        /// content column collapsible. A target that is not a BKGridBase is ignored.
        /// </summary>
        private static void OnCollapseWhenAllChildrenAreCollapsedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as BKGridBase;
            var collapseWhenAllChildrenAreCollapsed = (bool)e.NewValue;

            if (grid != null)
            {
                if (!collapseWhenAllChildrenAreCollapsed)
                {
                    // Check that al least one column is expanded and metal the one with the highest rank
                    var allChildrenAreCollapsed = true;
                    // Scans only visible content columns, recording the highest Rank and whether
                    // any is expanded. Ties keep the earlier column because the comparison is
                    // strictly greater; for example ranks 2, 5 and 5 with none expanded pick the
                    // first rank-5 column, which is then expanded.
                    BKColumnDefinition columnWithHighestRank = null;
                    foreach (BKColumnDefinition column in grid.ColumnDefinitions)
                    {
                        if (!column.IsSplitter && column.IsVisible)
                        {
                            if (columnWithHighestRank == null || column.Rank > columnWithHighestRank.Rank)
                                columnWithHighestRank = column;
                            if (column.IsExpanded)
                                allChildrenAreCollapsed = false;
                        }
                    }
                    // With no visible content columns the candidate stays null and nothing is
                    // expanded; when at least one column is already expanded nothing changes
                    // either.
                    if (allChildrenAreCollapsed && columnWithHighestRank != null)
                        columnWithHighestRank.IsExpanded = true;
                }
                else
                {
                    //Set all columns as collapsible => Splitters will collapse adjacent columns
                    foreach (BKColumnDefinition column in grid.ColumnDefinitions)
                    {
                        // Splitter tracks are skipped. Columns are not set back to non-collapsible
                        // when the setting is later turned off; SetCanToggleColumns recomputes
                        // IsCollapsible for the visible expanded columns instead.
                        if (!column.IsSplitter)
                            column.IsCollapsible = true;
                    }
                }
            }
        }

        /// <summary>
        /// FadeOutSplitters Read-Write Property.
        /// <seealso cref="FadeOutSplittersProperty"/>
        /// </summary>
        public bool FadeOutSplitters
        {
            get { return (bool)GetValue(FadeOutSplittersProperty); }
            set { SetValue(FadeOutSplittersProperty, value); }
        }

        /// <summary>
        /// FocusedChild Read-Write Property.
        /// </summary>
        public System.Windows.UIElement FocusedChild
        {
            get { return (System.Windows.UIElement)GetValue(FocusedChildProperty); }
            set { SetValue(FocusedChildProperty, value); }
        }


        /// <summary>
        /// HasMoreThanOneVisibleColumn Read-Write Property.
        /// </summary>
        public bool HasMoreThanOneVisibleColumn
        {
            get { return (bool)GetValue(HasMoreThanOneVisibleColumnProperty); }
            set { SetValue(HasMoreThanOneVisibleColumnProperty, value); }
        }

        /// <summary>
        /// HasMoreThanOneVisibleRow Read-Write Property.
        /// </summary>
        public bool HasMoreThanOneVisibleRow
        {
            get { return (bool)GetValue(HasMoreThanOneVisibleRowProperty); }
            set { SetValue(HasMoreThanOneVisibleRowProperty, value); }
        }

        /// <summary>
        /// IsHorizontallyExpanded Read-Write Property.
        /// </summary>
        public bool IsHorizontallyExpanded
        {
            get { return (bool)GetValue(IsHorizontallyExpandedProperty); }
            set { SetValue(IsHorizontallyExpandedProperty, value); }
        }

        /// <summary>
        /// Maps the flag onto HorizontalAlignment: Stretch fills the slot the parent gives, Left
        /// lets the grid take only the width it needs. SetCanToggleColumns drives it to false when
        /// CollapseWhenAllChildrenAreCollapsed is on and every visible content column is collapsed.
        /// </summary>
        private static void OnIsHorizontallyExpandedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as BKGridBase;
            var isHorizontallyExpanded = (bool)e.NewValue;

            if (grid != null)
            {
                if (isHorizontallyExpanded)
                    grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                else
                    grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }
        }

        /// <summary>
        /// IsVerticallyExpanded Read-Write Property.
        /// </summary>
        public bool IsVerticallyExpanded
        {
            get { return (bool)GetValue(IsVerticallyExpandedProperty); }
            set { SetValue(IsVerticallyExpandedProperty, value); }
        }

        /// <summary>
        /// Vertical counterpart: Stretch when expanded and Top otherwise, driven by
        /// SetCanToggleRows.
        /// </summary>
        private static void OnIsVerticallyExpandedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as BKGridBase;
            var isVerticallyExpanded = (bool)e.NewValue;

            if (grid != null)
            {
                if (isVerticallyExpanded)
                    grid.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                else
                    grid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            }
        }

        /// <summary>
        /// Delegates to UpdateMaximizedChildRowAndColumn for every change, including clearing to
        /// null, so the cached range and the grid's own IsMaximized follow MaximizedChild.
        /// </summary>
        private static void OnMaximizedChildPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as BKGridBase;

            if (grid != null)
            {
                grid.UpdateMaximizedChildRowAndColumn();
            }
        }

        internal FrameworkElement MaximizedChild
        {
            get { return (FrameworkElement)GetValue(MaximizedChildProperty); }
            set { SetValue(MaximizedChildProperty, value); }
        }

        public double PersistedWidth
        {
            get { return (double)GetValue(PersistedWidthProperty); }
            set { SetValue(PersistedWidthProperty, value); }
        }

        public double PersistedHeight
        {
            get { return (double)GetValue(PersistedHeightProperty); }
            set { SetValue(PersistedHeightProperty, value); }
        }


        /// <summary>
        /// ShowProperties Read-Write Property.
        /// </summary>
        public bool ShowProperties
        {
            get { return (bool)GetValue(ShowPropertiesProperty); }
            set { SetValue(ShowPropertiesProperty, value); }
        }

        public System.Windows.Controls.ContextMenu SplitterContextMenu
        {
            get { return (System.Windows.Controls.ContextMenu)GetValue(SplitterContextMenuProperty); }
            set { SetValue(SplitterContextMenuProperty, value); }
        }



        /// <summary>
        /// AutoToggle defaults to true, so every child takes part in ToggleChildren unless this is
        /// set to false on it; a child with false is skipped by ToggleChildren's per-child loop,
        /// even while another child is maximized.
        /// </summary>
        public static void SetAutoToggle(UIElement element, Boolean value)
        {
            element.SetValue(AutoToggleProperty, value);
        }

        public static Boolean GetAutoToggle(UIElement element)
        {
            return (Boolean)element.GetValue(AutoToggleProperty);
        }


        /// <summary>
        /// HasPanelBehavior Getter/Setter.
        /// </summary>

        private static void OnHasPanelBehaviorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
        }

        /// <summary>
        /// Lets an element that is not a BKPanel be maximized like one: ToggleChildren keeps such
        /// an element visible while its attached IsMaximized is true, and clears that flag when it
        /// has lost its visible rows or columns.
        /// </summary>
        public static void SetHasPanelBehavior(UIElement element, Boolean value)
        {
            element.SetValue(HasPanelBehaviorProperty, value);
        }

        public static Boolean GetHasPanelBehavior(UIElement element)
        {
            return (Boolean)element.GetValue(HasPanelBehaviorProperty);
        }

        /// <summary>
        /// IsMaximized Getter/Setter.
        /// </summary>

        private static void OnIsMaximizedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Converts each change of the attached IsMaximized into a bubbling ChildMaximized (new
            // value true) or ChildRestored (false) event raised from the element itself. Property
            // callbacks run only when the value actually changes, so setting the same value twice
            // raises nothing.
            var element = (UIElement)d;
            var isMaximized = (bool)e.NewValue;

            if (element != null && isMaximized)
            {
                element.RaiseEvent(new System.Windows.RoutedEventArgs(ChildMaximizedEvent, element));
            }
            else if (element != null)
            {
                element.RaiseEvent(new System.Windows.RoutedEventArgs(ChildRestoredEvent, element));
            }
        }

        /// <summary>
        /// A value set on a grid from outside is overwritten whenever its MaximizedChild changes,
        /// because UpdateMaximizedChildRowAndColumn sets it from whether a child is maximized.
        /// </summary>
        public static void SetIsMaximized(UIElement element, Boolean value)
        {
            element.SetValue(IsMaximizedProperty, value);
        }

        public static Boolean GetIsMaximized(UIElement element)
        {
            return (Boolean)element.GetValue(IsMaximizedProperty);
        }

        /// <summary>
        /// IsExpanded Getter/Setter.
        /// </summary>
        private static void OnIsExpandedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
        }

        public static void SetIsExpanded(UIElement element, Boolean value)
        {
            element.SetValue(IsExpandedProperty, value);
        }

        public static Boolean GetIsExpanded(UIElement element)
        {
            return (Boolean)element.GetValue(IsExpandedProperty);
        }

        /// <summary>
        /// InitialRow Getter/Setter.
        /// </summary>
        private static void OnInitialRowPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Writes the initial row straight into Grid.Row, so setting InitialRow also places the
            // child. Later Grid.SetRow calls do not touch InitialRow, which is how ResetChild and
            // the neighbour searches recover the original placement. The callback runs only on a
            // change, so a child left at the default 0 never has Grid.Row written from here.
            var element = (UIElement)d;
            int value = (int)e.NewValue;
            Grid.SetRow(element, value);
        }

        public static void SetInitialRow(System.Windows.UIElement element, int value)
        {
            element.SetValue(InitialRowProperty, value);
        }

        public static int GetInitialRow(System.Windows.UIElement element)
        {
            return (int)element.GetValue(InitialRowProperty);
        }

        /// <summary>
        /// InitialRowSpan Getter/Setter.
        /// </summary>
        private static void OnInitialRowSpanPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Same for the row span, whose default is 1; CreateSplitters widens a merged vertical
            // splitter through SetInitialRowSpan and relies on this callback to stretch its
            // Grid.RowSpan too.
            var element = (UIElement)d;
            int value = (int)e.NewValue;
            Grid.SetRowSpan(element, value);
        }

        public static void SetInitialRowSpan(System.Windows.UIElement element, int value)
        {
            element.SetValue(InitialRowSpanProperty, value);
        }

        public static int GetInitialRowSpan(System.Windows.UIElement element)
        {
            return (int)element.GetValue(InitialRowSpanProperty);
        }

        /// <summary>
        /// InitialColumn Getter/Setter.
        /// </summary>
        private static void OnInitialColumnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Column counterpart of OnInitialRowPropertyChanged, writing Grid.Column.
            var element = (UIElement)d;
            int value = (int)e.NewValue;
            Grid.SetColumn(element, value);
        }

        public static void SetInitialColumn(System.Windows.UIElement element, int value)
        {
            element.SetValue(InitialColumnProperty, value);
        }

        public static int GetInitialColumn(System.Windows.UIElement element)
        {
            return (int)element.GetValue(InitialColumnProperty);
        }

        /// <summary>
        /// InitialColumnSpan Getter/Setter.
        /// </summary>
        private static void OnInitialColumnSpanPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Writes Grid.ColumnSpan; CreateSplitters widens merged horizontal splitters through
            // SetInitialColumnSpan, and this callback applies the new span.
            var element = (UIElement)d;
            int value = (int)e.NewValue;
            Grid.SetColumnSpan(element, value);
        }

        public static void SetInitialColumnSpan(System.Windows.UIElement element, int value)
        {
            element.SetValue(InitialColumnSpanProperty, value);
        }

        public static int GetInitialColumnSpan(System.Windows.UIElement element)
        {
            return (int)element.GetValue(InitialColumnSpanProperty);
        }

        #endregion Properties

        /// <summary>
        /// Turned on by the first MeasureOverride and not turned off in this file. Until then both
        /// squeeze methods return without changing anything, because CurrentConstraints holds no
        /// measured value yet.
        /// </summary>
        internal bool ConstraintsSet { get; set; }
        /// <summary>
        /// Last constraint passed to MeasureOverride. The squeeze methods treat its width or height
        /// as the space to share out, and ArrangeOverride compares it with the actual size from the
        /// previous pass.
        /// </summary>
        internal Size CurrentConstraints { get; set; }
        internal bool DoneLoading { get; set; }
        /// <summary>
        /// Set by SqueezeRows while it runs. ArrangeOverride and BKGridBase_SizeChanged check it so
        /// that layout passes triggered by the row heights the squeeze writes do not start another
        /// row squeeze.
        /// </summary>
        internal bool IsSqueezingHeight { get; set; }
        /// <summary>
        /// Width counterpart, set by SqueezeColumns and checked before squeezing columns.
        /// </summary>
        internal bool IsSqueezingWidth { get; set; }

        /// <summary>
        /// Records the constraint before delegating; the size reported to the parent is exactly
        /// what Grid measures.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            CurrentConstraints = constraint;

            if (!ConstraintsSet)
            {
                ConstraintsSet = true;
            }

            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// Before Grid arranges, compares the size from the previous layout with the last measure
        /// constraint. If the grid is wider or taller than its constraint by more than one pixel
        /// after rounding, the matching pixel tracks are squeezed. Example: ActualWidth 812.4
        /// against width 800 rounds to 12 and squeezes; 801.4 rounds to 1 and does not. An infinite
        /// constraint gives a negative infinite difference and never squeezes here.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            double changeInWidth = Math.Round(ActualWidth - CurrentConstraints.Width);
            double changeInHeight = Math.Round(ActualHeight - CurrentConstraints.Height);

            if (!IsSqueezingWidth)
                if (changeInWidth > 1)
                    SqueezeColumns();

            if (!IsSqueezingHeight)
                if (changeInHeight > 1)
                    SqueezeRows();

            var result = base.ArrangeOverride(arrangeSize);

            return result;
        }

        /// <summary>
        /// After load, each width or height change reruns the matching squeeze unless one is
        /// already running, so resizing the window redistributes the pixel tracks. SizeChanged is
        /// raised directly on the element, so OriginalSource is this grid.
        /// </summary>
        private void BKGridBase_SizeChanged(object sender, SizeChangedEventArgs args)
        {
            var grid = (BKGridBase)args.OriginalSource;
            if (grid != null && grid.IsLoaded)
            {
                if (args.WidthChanged)
                    if (!IsSqueezingWidth)
                        grid.SqueezeColumns();

                if (args.HeightChanged)
                    if (!IsSqueezingHeight)
                        grid.SqueezeRows();
            }
        }

        /// <summary>
        /// Sets MinWidth to the narrowest width the current columns allow. Every splitter column
        /// adds its ActualWidth with no visibility test; a visible expanded Pixel or Star column
        /// adds its MinWidth; a visible Auto column adds its MinWidth even when collapsed; other
        /// columns add nothing. Example: a 1-pixel splitter between expanded Star columns with
        /// MinWidth 100 and 50 gives 151.
        /// </summary>
        internal void UpdateMinWidth()
        {
            var width = (double)0;
            foreach (var ColumnDefinition in ColumnDefinitions)
            {
                var column = ColumnDefinition as BKColumnDefinition;
                if (column.IsSplitter)
                {
                    width += column.ActualWidth;
                }
                else
                {
                    // not !IsFixed
                    if ((column.IsVisible & column.IsExpanded
                        & (column.Width.GridUnitType == GridUnitType.Pixel | column.Width.GridUnitType == GridUnitType.Star)))
                    {
                        width += column.MinWidth;
                    }
                    else if (column.IsVisible & (column.Width.GridUnitType == GridUnitType.Auto))
                    {
                        width += column.MinWidth;
                    }
                }
            }
            MinWidth = width;
        }

        /// <summary>
        /// Row counterpart of UpdateMinWidth, summing into MinHeight by the same rules.
        /// </summary>
        internal void UpdateMinHeight()
        {
            var height = (double)0;
            foreach (var RowDefinition in RowDefinitions)
            {
                var row = RowDefinition as BKRowDefinition;
                if (row.IsSplitter)
                {
                    height += row.ActualHeight;
                }
                else
                {
                    // not !IsFixed
                    if ((row.IsVisible & row.IsExpanded
                        & (row.Height.GridUnitType == GridUnitType.Pixel | row.Height.GridUnitType == GridUnitType.Star)))
                    {
                        height += row.MinHeight;
                    }
                    else if (row.IsVisible & (row.Height.GridUnitType == GridUnitType.Auto))
                    {
                        height += row.MinHeight;
                    }
                }
            }
            MinHeight = height;
        }

        /// <summary>
        /// Shares the measured height among visible expanded Pixel rows. The first loop subtracts
        /// every other visible row's share from the constraint height and totals the Pixel rows'
        /// persisted and minimum heights. Then one case applies: all Pixel rows drop to MinHeight
        /// when their minimums do not fit, all return to PersistedHeight when there is more room
        /// than they want and one is short, or they are squeezed in proportion to PersistedHeight.
        /// Star rows are charged only their MinHeight, so whatever is left stays with them.
        /// </summary>
        internal void SqueezeRows()
        {
            var availableHeight = (double)0;
            var sqeezableHeight = (double)0;
            var minimumSqeezableHeight = (double)0;
            var countPixel = 0;
            var needReallocation = false;

            // Without a measured constraint there is no space to share, so the method returns
            // before setting IsSqueezingHeight.
            if (ConstraintsSet)
            {
                Size constraint = CurrentConstraints;
                availableHeight = constraint.Height;
            }
            else
                return;

            // Held for the rest of the method so that the row heights written below, which start
            // new layout passes, do not start a nested squeeze.
            IsSqueezingHeight = true;

            // We must leave Pixel, Auto, Star, and auto-GridUinitType probably inhibits risizing if all rows are Auto (?).
            foreach (BKRowDefinition row in RowDefinitions)
            {
                // Visible splitter rows consume their rendered height; hidden splitter rows fall
                // through to the else branch, where every test needs IsVisible, so they consume
                // nothing.
                if (row.IsVisible & row.IsSplitter)
                {
                    availableHeight -= row.ActualHeight;
                }
                else
                {
                    // not !IsFixed
                    if (row.IsVisible & row.IsExpanded & row.Height.GridUnitType == GridUnitType.Auto)
                    {
                        // Expanded Auto rows are charged their current rendered height, expanded
                        // Star rows only their MinHeight, and each visible collapsed row the fixed
                        // 32 further down.
                        availableHeight -= row.ActualHeight;
                    }
                    else if (row.IsVisible & row.IsExpanded & row.Height.GridUnitType == GridUnitType.Star)
                    {
                        availableHeight -= row.MinHeight;
                    }
                    else if (row.IsVisible && !row.IsExpanded)
                    {
                        // The 7 steps for the row title (32px) must be substracted from the availableHeight,
                        //  minus whatever amount of pixels are required
                        //  for any auto-GridUnitType sized rows because the height is the Heigth of the Window minus
                        //  how ever much is used for the auto-GridUnitType.
                        availableHeight -= 32; /* whatever the callapsed size plus any padding size is */
                    }
                    else if (row.IsVisible && row.IsExpanded)
                    {
                        // Each visible expanded Pixel row adds its PersistedHeight to the space
                        // wanted and its MinHeight to the floor, and is counted in countPixel for
                        // the squeeze loop.
                        if (row.Height.GridUnitType == GridUnitType.Pixel)
                        {
                            sqeezableHeight += row.PersistedHeight;
                            minimumSqeezableHeight += row.MinHeight;
                            countPixel++;
                            // needReallocation marks a Pixel row rendered shorter than its
                            // persisted height that was not resized with a splitter. Only such a
                            // row can trigger the MaxSize case, though that case then restores
                            // every Pixel row, splitter-resized ones included.
                            if (!row.IsSplitterResized && row.ActualHeight < row.PersistedHeight) needReallocation = true;
                        }
                    }
                }
            }

            // MinSize case: the space left cannot hold more than the Pixel rows' minimums, so
            // every one is set to its MinHeight. Equality lands here too, since the minimums then
            // fill the space exactly. Example: 140 left for two Pixel rows with MinHeight 80 and
            // 60 sets them to 80 and 60.
            if (availableHeight <= minimumSqeezableHeight)
            {
                // MinSize Case
                foreach (BKRowDefinition row in RowDefinitions)
                {
                    if (!row.IsSplitter && row.IsVisible && row.IsExpanded)
                    {
                        // Rows already rendering at exactly MinHeight are skipped, so their Height
                        // is not rewritten.
                        if (row.Height.GridUnitType == GridUnitType.Pixel && row.ActualHeight != row.MinHeight)
                        {
                            SetPixelHeight(row, row.MinHeight);
                        }
                    }
                }
            }
            else if (availableHeight > sqeezableHeight && needReallocation)
            {
                // MaxSize Case
                foreach (BKRowDefinition row in RowDefinitions)
                {
                    // MaxSize case: more space than the Pixel rows want and at least one eligible
                    // row short of it, so each Pixel row returns to its PersistedHeight. Space
                    // exactly equal to the wanted total matches neither this case nor the squeeze
                    // case, and more room with no short row changes nothing.
                    if (!row.IsSplitter && row.IsVisible && row.IsExpanded)
                    {
                        if (row.Height.GridUnitType == GridUnitType.Pixel)
                        {
                            SetPixelHeight(row, row.PersistedHeight);
                        }
                    }
                }
            }
            else if (availableHeight < sqeezableHeight)
            {
                // Squeeze Case

                double totalHeight = availableHeight;
                // Squeeze case: each unpinned Pixel row gets PersistedHeight / sqeezableHeight *
                // totalHeight, rounded. A row whose share would not exceed its MinHeight is pinned
                // there and leaves the pool, lowering both totals at once, so later rows in the
                // same pass already divide the smaller space. Passes repeat until one pins nothing
                // or every row is pinned.
                var needWork = true;

                while (needWork)
                {
                    var found = false;

                    foreach (BKRowDefinition row in RowDefinitions)
                    {
                        if (!row.CantSqueezeFurther && !row.IsSplitter && row.IsVisible && row.IsExpanded)
                        {
                            if (row.Height.GridUnitType == GridUnitType.Pixel)
                            {
                                // Example: 300 left for Pixel rows persisted at 200, 200 and 100
                                // with MinHeight 50, 50 and 80. The first pass gives 120, 120 and
                                // 60; 60 is below 80, so that row is pinned and the pool becomes
                                // 220 over 400. The second pass gives 110 and 110 and pins
                                // nothing, so 110, 110 and 80 are committed, adding up to 300.
                                row.SqueezedHeight = Math.Round(row.PersistedHeight / sqeezableHeight * totalHeight);

                                // Less than or equal: a share exactly at MinHeight also pins the
                                // row, so it is not recomputed in later passes.
                                if (row.SqueezedHeight <= row.MinHeight)
                                {
                                    row.SqueezedHeight = row.MinHeight;
                                    row.CantSqueezeFurther = true;
                                    totalHeight -= row.MinHeight;
                                    sqeezableHeight -= row.PersistedHeight;
                                    countPixel--;
                                    found = true;
                                }
                            }
                        }
                    }

                    // The loop ends when a whole pass pins nothing, meaning the remaining shares
                    // are final, or when every Pixel row is pinned.
                    if (!found || countPixel == 0)
                        needWork = false;
                }

                // commit Squeezing
                foreach (BKRowDefinition row in RowDefinitions)
                {
                    // Commit writes each visible expanded Pixel row's SqueezedHeight as its
                    // Height, then clears SqueezedHeight and CantSqueezeFurther so the next
                    // squeeze starts from a clean state.
                    if (!row.IsSplitter && row.IsVisible && row.IsExpanded)
                    {
                        if (row.Height.GridUnitType == GridUnitType.Pixel)
                        {
                            SetPixelHeight(row, row.SqueezedHeight);
                            row.SqueezedHeight = 0;
                            row.CantSqueezeFurther = false;
                        }
                    }
                }
            }
            IsSqueezingHeight = false;
        }

        /// <summary>
        /// Column counterpart of SqueezeRows with the same three cases, but it rounds the widths it
        /// writes and compares with Math.Floor and Math.Ceiling of the available width, so a
        /// shortfall below one pixel changes nothing. Example: 499.6 available against 500 wanted
        /// neither restores, since floor 499 is below 500, nor squeezes, since ceiling 500 is not
        /// below 500.
        /// </summary>
        internal void SqueezeColumns()
        {
            // This algorithm complexity probably came into existence because we can have columns using pixels and star measurements.
            // I believe the algorithm was considering Pixels and ignoring sizes in the star measurements so the code could perhaps be
            // updated to work proportionally between the two types of column unit types.

            var availableWidth = (double)0;
            var sqeezableWidth = (double)0;
            var minimumSqeezableWidth = (double)0;
            var countPixel = 0;
            var needReallocation = false;

            // Returns before setting IsSqueezingWidth when MeasureOverride has not run yet.
            if (ConstraintsSet)
            {
                Size constraint = CurrentConstraints;
                availableWidth = constraint.Width;
            }
            else
                return;

            IsSqueezingWidth = true;

            // Leave pixel, auto, star, auto. Auto might be needeed ober there even if currently unused ...
            foreach (BKColumnDefinition column in ColumnDefinitions)
            {
                // Hidden splitter columns fall to the else branch and, failing every IsVisible
                // test there, consume nothing.
                if (column.IsVisible & column.IsSplitter)
                {
                    availableWidth -= column.ActualWidth;
                }
                else
                {
                    // not !IsFixed
                    if (column.IsVisible & column.IsExpanded & column.Width.GridUnitType == GridUnitType.Auto)
                    {
                        availableWidth -= column.ActualWidth;
                    }
                    else if (column.IsVisible & column.IsExpanded & column.Width.GridUnitType == GridUnitType.Star)
                    {
                        availableWidth -= column.MinWidth;
                    }
                    else if (column.IsVisible && !column.IsExpanded)
                    {
                        // Each visible collapsed column is charged a fixed 32, whatever its real
                        // rendered width.
                        availableWidth -= 32; /* whatever the callapsed size plus any padding size is */
                    }
                    else if (column.IsVisible && column.IsExpanded)
                    {
                        if (column.Width.GridUnitType == GridUnitType.Pixel)
                        {
                            sqeezableWidth += column.PersistedWidth;
                            minimumSqeezableWidth += column.MinWidth;
                            countPixel++;

                            // Same trigger as for rows: a Pixel column narrower than its
                            // PersistedWidth that was not resized with a splitter allows the
                            // MaxSize case to restore all Pixel columns.
                            if (!column.IsSplitterResized && column.ActualWidth < column.PersistedWidth) needReallocation = true;
                        }
                    }
                }
            }

            // MinSize case, entered when the space left is at most the sum of the Pixel columns'
            // MinWidth; each is set to its MinWidth rounded to a whole pixel unless it already
            // renders at exactly MinWidth.
            if (availableWidth <= minimumSqeezableWidth)
            {
                // MinSize Case
                foreach (BKColumnDefinition column in ColumnDefinitions)
                {
                    if (!column.IsSplitter && column.IsVisible && column.IsExpanded)
                    {
                        if (column.Width.GridUnitType == GridUnitType.Pixel && column.ActualWidth != column.MinWidth)
                        {
                            SetPixelWidth(column, Math.Round(column.MinWidth));
                        }
                    }
                }
            }
            else if (Math.Floor(availableWidth) >= sqeezableWidth && needReallocation)
            {
                // MaxSize Case
                foreach (BKColumnDefinition column in ColumnDefinitions)
                {
                    // MaxSize case. Unlike rows, a floored available width equal to the wanted
                    // total also qualifies, so 500.7 available against 500 wanted restores the
                    // persisted widths, each rounded to a whole pixel.
                    if (!column.IsSplitter && column.IsVisible && column.IsExpanded)
                    {
                        if (column.Width.GridUnitType == GridUnitType.Pixel)
                        {
                            SetPixelWidth(column, Math.Round(column.PersistedWidth));
                        }
                    }
                }
            }
            else if (Math.Ceiling(availableWidth) < sqeezableWidth)
            {
                // Squeeze Case

                double totalWidth = availableWidth;
                // Same iterative proportional squeeze as for rows, using PersistedWidth shares of
                // totalWidth; SqueezeRows carries a worked example.
                var needWork = true;

                while (needWork)
                {
                    var found = false;
                    foreach (BKColumnDefinition column in ColumnDefinitions)
                    {
                        if (!column.CantSqueezeFurther && !column.IsSplitter && column.IsVisible && column.IsExpanded)
                        {
                            if (column.Width.GridUnitType == GridUnitType.Pixel)
                            {
                                // Each share is rounded, so the committed widths can miss
                                // totalWidth by about a pixel per column. Example: 301 shared by
                                // three Pixel columns persisted at 200 each gives 100.33, rounded
                                // to 100, so the three add up to 300, one short.
                                column.SqueezedWidth = Math.Round(column.PersistedWidth / sqeezableWidth * totalWidth);

                                if (column.SqueezedWidth <= column.MinWidth)
                                {
                                    column.SqueezedWidth = column.MinWidth;
                                    column.CantSqueezeFurther = true;
                                    totalWidth -= column.MinWidth;
                                    sqeezableWidth -= column.PersistedWidth;
                                    countPixel--;
                                    found = true;
                                }
                            }

                        }
                    }

                    // Same stopping rule as for rows: a pass that pins nothing, or no unpinned
                    // Pixel column left.
                    if (!found || countPixel == 0)
                        needWork = false;

                }

                // commit Squeezing

                foreach (BKColumnDefinition column in ColumnDefinitions)
                {
                    if (!column.IsSplitter && column.IsVisible && column.IsExpanded)
                    {
                        if (column.Width.GridUnitType == GridUnitType.Pixel)
                        {
                            // Rounded again on commit, because a pinned column stores its MinWidth
                            // unrounded.
                            SetPixelWidth(column, Math.Round(column.SqueezedWidth));
                            column.SqueezedWidth = 0;
                            column.CantSqueezeFurther = false;
                        }
                    }
                }
            }
            IsSqueezingWidth = false;
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
        }
        #region AutoToggle    

        /// <summary>
        /// Recomputes the visibility of the content children. First, a maximized child that has
        /// lost all its usable rows or columns is collapsed and un-maximized. Then each
        /// auto-toggled non-splitter child is shown or hidden: with a maximized child, the
        /// maximized one stays on screen and others are hidden according to the maximize direction;
        /// without one, a child shows only if its initial span still has a visible, non-fixed
        /// content row and column.
        /// </summary>
        internal void ToggleChildren()
        {
            if (HasMaximizedChild)
            {
                if (!ChildHasVisibleColumns(MaximizedChild) || !ChildHasVisibleRows(MaximizedChild))
                {
                    // CollapseChild resets the maximized child to its initial cells and hides it;
                    // the maximized flag is then cleared through BKPanel.IsMaximized for a
                    // BKPanel, or through the attached IsMaximized for an element marked with
                    // panel behaviour.
                    CollapseChild(MaximizedChild);

                    if (MaximizedChildIsPanel)
                    {
                        ((BKPanel)MaximizedChild).IsMaximized = false;
                    }
                    else if (GetHasPanelBehavior(MaximizedChild))
                    {
                        SetIsMaximized(MaximizedChild, false);
                    }
                }
            }

            foreach (UIElement child in Children)
            {
                // Docking-area indicators, children with AutoToggle false and all three splitter
                // kinds are skipped; ToggleSplitters handles the splitters.
                if (!(child is BKDockingAreaIndicator) && GetAutoToggle(child) && !(child is BKGridSplitter) && !(child is GridSplitter) && !(child is BKCrossPointGridSplitter))
                {
                    // Have to change the logic here. Seemed to think a panel would not be maximized if widh/height = 0.

                    if (this.HasMaximizedChild)
                    {
                        // Any BKPanelBase child reporting IsMaximized is kept on screen, switching
                        // Collapsed to Visible, whatever its remaining rows and columns.
                        if (child is BKPanelBase && ((BKPanelBase)child).IsMaximized)
                        {
                            // Leave them all alone.
                            // Reason: We could have cases where we maximize a panel, set the maximized panel width and height to 1 pixel, using
                            // logo or invisble ui to show that this panel is maximized.   It could happen that there are no visible panels above, below,
                            // to the right, and left since this is a show window within a window concept.  To expect panels to have visible rows and columns
                            // in this case is therefore unexpected.

                            // CAREFULL! keep the visibility Collapsed or winformhosts might lose the focus
                            if (child.Visibility == Visibility.Collapsed)
                                child.Visibility = Visibility.Visible;
                        }
                        else if (GetHasPanelBehavior(child) && GetIsMaximized(child))
                        {
                            // CAREFULL! keep the visibility Collapsed or winformhosts might lose the focus
                            if (child.Visibility == Visibility.Collapsed)
                                child.Visibility = Visibility.Visible;
                        }
                        else if (child.Visibility == Visibility.Visible & GetAutoToggle(child))
                        {
                            // Only children that are currently Visible are hidden in this mode.
                            // When the maximized child is not a BKPanel, or is a BKPanel maximized
                            // in both directions, it owns the whole grid, so every other child is
                            // reset to its initial cells and hidden.
                            if ((MaximizedChildIsPanel && ((BKPanel)MaximizedChild).MaximizeDirection == MaximizeDirection.Both) || !MaximizedChildIsPanel)
                            {   // entire grid maximized
                                CollapseChild(child);
                            }
                            else
                                if (MaximizedChildIsPanel && ((BKPanelBase)MaximizedChild).HideAllWhileMaximizedInOneDirection)
                            {
                                // With HideAllWhileMaximizedInOneDirection, a horizontally
                                // maximized panel hides every child whose initial column or column
                                // span differs from its own, and a vertically maximized one
                                // compares initial row and row span. Example: a panel at
                                // InitialColumn 0 with span 2 maximized horizontally hides a child
                                // at column 0 with span 1. These children are hidden without
                                // resetting their placement.
                                var childInitialColumn = GetInitialColumn(child);
                                var childInitialColumnSpan = GetInitialColumnSpan(child);
                                var childInitialRow = GetInitialRow(child);
                                var childInitialRowSpan = GetInitialRowSpan(child);
                                // The comparison uses the attached initial placement of both
                                // children, not their current Grid values.
                                if (((BKPanelBase)MaximizedChild).MaximizeDirection == MaximizeDirection.Horizontal)
                                {
                                    if (childInitialColumn != GetInitialColumn(MaximizedChild) ||
                                       childInitialColumnSpan != GetInitialColumnSpan(MaximizedChild))
                                    {
                                        child.Visibility = Visibility.Hidden;
                                    }
                                }
                                else if (((BKPanelBase)MaximizedChild).MaximizeDirection == MaximizeDirection.Vertical)
                                {
                                    if (childInitialRow != GetInitialRow(MaximizedChild) ||
                                       childInitialRowSpan != GetInitialRowSpan(MaximizedChild))
                                    {
                                        child.Visibility = Visibility.Hidden;
                                    }
                                }
                            }
                            else// child is a bit hidden behind the MaximizedChild - i.e. column &/|| row spanning
                            {
                                // Otherwise only children whose current cells lie wholly inside
                                // the maximized range are hidden. Example: a panel at row 2, span
                                // 1, maximized horizontally in a five-column grid covers rows 2 to
                                // 2 and columns 0 to 4; a child at row 2, column 3 is hidden,
                                // while one spanning rows 1 to 2 overlaps only partly and stays
                                // visible.
                                int colStart = Grid.GetColumn(child);
                                int colEnd = colStart + Grid.GetColumnSpan(child) - 1;
                                int rowStart = Grid.GetRow(child);
                                int rowEnd = rowStart + Grid.GetRowSpan(child) - 1;

                                // Each range is inclusive: a span of 1 makes start and end the
                                // same index.
                                if (colStart >= this.MaximizedChildColumn && colEnd <= this.MaximizedChildEndColumn
                                    && rowStart >= this.MaximizedChildRow && rowEnd <= this.MaximizedChildEndRow)
                                {
                                    child.Visibility = Visibility.Hidden;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a maximized child, a child needs at least one visible, non-fixed
                        // content row and column inside its initial span; one with none is reset
                        // and hidden, and a Collapsed child that has them is made Visible.
                        var hasVisibleColumns = this.ChildHasVisibleColumns(child);
                        var hasVisibleRows = this.ChildHasVisibleRows(child);

                        if (hasVisibleColumns & hasVisibleRows)
                        {
                            // CAREFULL! keep the visibility Collapsed or winformhosts might lose the focus
                            if (child.Visibility == Visibility.Collapsed)
                                child.Visibility = Visibility.Visible;
                        }
                        else if (child.Visibility == Visibility.Visible)
                        {
                            this.CollapseChild(child);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// ToggleChildren and ToggleSplitters test this to choose between maximized and normal
        /// handling.
        /// </summary>
        public bool HasMaximizedChild
        {
            get { return (MaximizedChild != null); }
        }

        /// <summary>
        /// True only for a BKPanel. Other BKPanelBase types and elements with panel behaviour count
        /// as non-panels, which ToggleChildren and ToggleSplitters treat as maximized over the
        /// whole grid, so their MaximizeDirection is not consulted.
        /// </summary>
        internal bool MaximizedChildIsPanel
        {
            get
            {
                if (MaximizedChild == null)
                {
                    return false;
                }
                else
                {
                    if (MaximizedChild is BKPanel)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Inclusive cell range treated as covered by MaximizedChild, all zero when no child is
        /// maximized. They are set by UpdateMaximizedChildRowAndColumn when MaximizedChild changes,
        /// so later changes to the definitions or to the child's Grid.Row do not move them.
        /// </summary>
        public int MaximizedChildRow { get; private set; }
        public int MaximizedChildEndRow { get; private set; }
        public int MaximizedChildColumn { get; private set; }
        public int MaximizedChildEndColumn { get; private set; }

        /// <summary>
        /// Recomputes the inclusive range MaximizedChild covers and sets this grid's own attached
        /// IsMaximized, which raises ChildMaximized or ChildRestored from the grid when the value
        /// changes. A null child resets all four bounds to 0. A BKPanel maximized horizontally or
        /// vertically keeps its current rows or columns and spans the rest; any other child covers
        /// the whole grid.
        /// </summary>
        private void UpdateMaximizedChildRowAndColumn()
        {
            if (MaximizedChild == null)
            {
                MaximizedChildRow = 0;// call this StartingRow for the MaximizedChild in this grid
                MaximizedChildEndRow = 0;// EndRow
                MaximizedChildColumn = 0;// StartingColumn
                MaximizedChildEndColumn = 0;// EndColumn

                // Use setter here to never change the value again.
                BKGridBase.SetIsMaximized(this, false);
            }
            else
            {
                // A BKPanel's MaximizeDirection decides the range; any other element is treated as
                // covering every row and column.
                if (MaximizedChild is BKPanel)
                {
                    var maximizedChildPanel = MaximizedChild as BKPanel;

                    // Use setter here to never change the value again.
                    BKGridBase.SetIsMaximized(this, true);

                    // Horizontal keeps the panel's own current rows and spans all columns.
                    // Example: a panel at Grid.Row 1, RowSpan 2 in a four-column grid gives rows 1
                    // to 2 and columns 0 to 3.
                    if (maximizedChildPanel.MaximizeDirection == MaximizeDirection.Horizontal)
                    {
                        MaximizedChildColumn = 0;
                        // With no column definitions the grid has one implicit column, hence an
                        // end index of 0 rather than -1.
                        if (this.ColumnDefinitions.Count > 0)
                            MaximizedChildEndColumn = this.ColumnDefinitions.Count - 1;
                        else
                            MaximizedChildEndColumn = 0;

                        MaximizedChildRow = Grid.GetRow(maximizedChildPanel);
                        MaximizedChildEndRow = MaximizedChildRow + Grid.GetRowSpan(maximizedChildPanel) - 1;
                    }
                    else if (maximizedChildPanel.MaximizeDirection == MaximizeDirection.Vertical)
                    {
                        // Vertical is the mirror: all rows, and the panel's own current columns
                        // and span.
                        MaximizedChildRow = 0;
                        if (this.RowDefinitions.Count > 0)
                            MaximizedChildEndRow = this.RowDefinitions.Count - 1;
                        else
                            MaximizedChildEndRow = 0;

                        MaximizedChildColumn = Grid.GetColumn(maximizedChildPanel);
                        MaximizedChildEndColumn = MaximizedChildColumn + Grid.GetColumnSpan(maximizedChildPanel) - 1;
                    }
                    else// (maximizedChildPanel.MaximizeDirection == MaximizeDirection.Both)
                    {
                        // Both, or any other direction value, covers the whole grid.
                        MaximizedChildRow = 0;
                        if (this.RowDefinitions.Count > 0)
                            MaximizedChildEndRow = this.RowDefinitions.Count - 1;
                        else
                            MaximizedChildEndRow = 0;

                        MaximizedChildColumn = 0;
                        if (this.ColumnDefinitions.Count > 0)
                            MaximizedChildEndColumn = this.ColumnDefinitions.Count - 1;
                        else
                            MaximizedChildEndColumn = 0;
                    }
                }
                else
                {
                    // Use setter here to never change the value again.
                    BKGridBase.SetIsMaximized(this, true);

                    MaximizedChildRow = 0;
                    if (this.RowDefinitions.Count > 0)
                        MaximizedChildEndRow = this.RowDefinitions.Count - 1;
                    else
                        MaximizedChildEndRow = 0;

                    MaximizedChildColumn = 0;
                    if (this.ColumnDefinitions.Count > 0)
                        MaximizedChildEndColumn = this.ColumnDefinitions.Count - 1;
                    else
                        MaximizedChildEndColumn = 0;
                }

            }
        }

        /// <summary>
        /// Moves a child back to its attached initial row, column and spans, clamped to the current
        /// definitions. A start beyond the last track puts the child in the last track with span 1,
        /// and a span running past the end is cut to reach the last track. With no row definitions
        /// Grid.Row and RowSpan are left untouched, and likewise for columns.
        /// </summary>
        internal void ResetChild(UIElement child)
        {
            var childInitialRow = GetInitialRow(child);
            var childInitialRowSpan = GetInitialRowSpan(child);
            var childInitialColumn = GetInitialColumn(child);
            var childInitialColumnSpan = GetInitialColumnSpan(child);

            if (RowDefinitions.Count > 0)
            {
                // Example for the else branch: InitialRow 6 in a four-row grid places the child in
                // row 3 with span 1.
                if (childInitialRow < RowDefinitions.Count)
                {
                    // We set Row and RowSpan
                    Grid.SetRow(child, childInitialRow);

                    // Example: InitialRow 2 with span 3 in a four-row grid overflows, because 2 +
                    // 3 > 4, and gets RowSpan 2, reaching the last row.
                    if (childInitialRow + childInitialRowSpan <= RowDefinitions.Count)
                    {
                        Grid.SetRowSpan(child, childInitialRowSpan);
                    }
                    else
                    {
                        // overflow, we reduce to maximize
                        Grid.SetRowSpan(child, RowDefinitions.Count - childInitialRow);
                    }
                }
                else
                {
                    // We place the child at the final row
                    Grid.SetRow(child, RowDefinitions.Count - 1);
                    Grid.SetRowSpan(child, 1);
                }
            }

            if (ColumnDefinitions.Count > 0)
            {
                if (childInitialColumn < ColumnDefinitions.Count)
                {
                    // We set Column and ColumnSpan
                    Grid.SetColumn(child, childInitialColumn);

                    if (childInitialColumn + childInitialColumnSpan <= ColumnDefinitions.Count)
                    {
                        Grid.SetColumnSpan(child, childInitialColumnSpan);
                    }
                    else
                    {
                        // overflow, we reduce to maximize
                        Grid.SetColumnSpan(child, ColumnDefinitions.Count - childInitialColumn);
                    }
                }
                else
                {
                    // We place the child at the final column
                    Grid.SetColumn(child, ColumnDefinitions.Count - 1);
                    Grid.SetColumnSpan(child, 1);
                }
            }
        }

        /// <summary>
        /// Hidden, unlike Collapsed, still takes part in layout. The placement is reset first, so a
        /// child moved to other cells is back in its initial cells before it disappears.
        /// </summary>
        internal void CollapseChild(UIElement child)
        {
            ResetChild(child);
            child.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Reports whether any row in the child's initial row span, clamped to the current
        /// definitions, is a visible, non-fixed content row. With no row definitions the grid has
        /// one implicit row, so the answer is true.
        /// </summary>
        internal bool ChildHasVisibleRows(UIElement child)
        {
            // not visible if no remaining rows  i.e. child is hidden behind the visible MaximizedChild
            if (RowDefinitions.Count == 0) // also deal with IsSplitter from end of this 
            {
                return true;
            }
            else
            {
                // Works from the initial placement, not the current Grid.Row, so a child whose
                // cells were changed is judged by its original ones.
                var childInitialRow = GetInitialRow(child);
                var childInitialRowSpan = GetInitialRowSpan(child);
                // Clamping mirrors ResetChild: a start past the end moves to the last row, and a
                // span running past the end is cut. Example: InitialRow 5 with span 2 in a
                // four-row grid is checked over row 3 only.
                if (childInitialRow > RowDefinitions.Count - 1)
                    childInitialRow = RowDefinitions.Count - 1;
                if (childInitialRow + childInitialRowSpan > RowDefinitions.Count)
                    childInitialRowSpan = RowDefinitions.Count - childInitialRow;

                // Returns on the first qualifying row; collapsed rows count, because IsExpanded is
                // not tested.
                for (int i = childInitialRow; i < childInitialRow + childInitialRowSpan; i++)
                {
                    var rowDefinition = (BKRowDefinition)RowDefinitions[i];
                    if (!rowDefinition.IsSplitter && !rowDefinition.IsFixed && rowDefinition.IsVisible)
                    {   // This child still has rows to use to maximize itself.
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Column counterpart of ChildHasVisibleRows, with the same clamping and the same true
        /// answer when there are no column definitions.
        /// </summary>
        internal bool ChildHasVisibleColumns(UIElement child)
        {
            // not visible if no remaining Columns    i.e. child is hidden behind the visible MaximizedChild
            if (ColumnDefinitions.Count == 0) // also deal with IsSplitter from end of this
            {
                return true;
            }
            else
            {
                var childInitialColumn = GetInitialColumn(child);
                var childInitialColumnSpan = GetInitialColumnSpan(child);
                if (childInitialColumn > ColumnDefinitions.Count - 1)
                    childInitialColumn = ColumnDefinitions.Count - 1;
                if (childInitialColumn + childInitialColumnSpan > ColumnDefinitions.Count)
                    childInitialColumnSpan = ColumnDefinitions.Count - childInitialColumn;

                for (int i = childInitialColumn; i < childInitialColumn + childInitialColumnSpan; i++)
                {
                    var columnDefinition = (ColumnDefinitions[i] as BKColumnDefinition);

                    if (!columnDefinition.IsSplitter && !columnDefinition.IsFixed && columnDefinition.IsVisible)
                    {   // This child still has columns to use to maximize itself.
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the nearest visible, non-fixed content row above rowIndex, or null when rowIndex
        /// is 0 or none qualifies. Collapsed rows count; definitions that are not BKRowDefinition
        /// give null from the cast and are skipped.
        /// </summary>
        internal BKRowDefinition GetFirstVisibleRowAbove(int rowIndex)
        {
            var row = default(BKRowDefinition);
            if (rowIndex > 0)
            {
                // Find the first visible Row above us.
                for (int r = (rowIndex - 1); r >= 0; r += -1)
                {
                    row = RowDefinitions[r] as BKRowDefinition;
                    if (row != null && !row.IsSplitter && !row.IsFixed && row.IsVisible)
                    {
                        return row;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Scans downward from rowIndex + 1; for the last row or beyond, the scan is skipped and
        /// null is returned. IsExpanded is not tested, so a collapsed row qualifies.
        /// </summary>
        internal BKRowDefinition GetFirstVisibleRowBelow(int rowIndex)
        {
            var row = default(BKRowDefinition);
            if ((rowIndex < (RowDefinitions.Count - 1)))
            {
                // Find the first visible and unexpanded Row below us.
                for (int r = (rowIndex + 1); r < RowDefinitions.Count; r++)
                {
                    row = RowDefinitions[r] as BKRowDefinition;
                    if (row != null && !row.IsSplitter && !row.IsFixed && row.IsVisible)
                    {
                        return row;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Like GetFirstVisibleRowAbove but also requires the row to be expanded and not initially
        /// Auto-sized; these flexible rows are what EnableRowSplitter and EnableCrossSplitter look
        /// for on each side of a splitter.
        /// </summary>
        internal BKRowDefinition GetFirstFlexibleRowAbove(int rowIndex)
        {
            var row = default(BKRowDefinition);
            if (rowIndex > 0)
            {
                // Find the first visible Row above us.
                for (int r = (rowIndex - 1); r >= 0; r += -1)
                {
                    row = RowDefinitions[r] as BKRowDefinition;
                    if (row != null && !row.IsSplitter && !row.IsFixed && row.IsVisible && row.IsExpanded && row.InitialUnit != GridUnitType.Auto)
                    {
                        return row;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Downward counterpart: null for the last row, or when no expanded, non-Auto, visible
        /// content row lies below.
        /// </summary>
        internal BKRowDefinition GetFirstFlexibleRowBelow(int rowIndex)
        {
            var row = default(BKRowDefinition);
            if ((rowIndex < (RowDefinitions.Count - 1)))
            {
                // Find the first visible and unexpanded Row below us.
                for (int r = (rowIndex + 1); r < RowDefinitions.Count; r++)
                {
                    row = RowDefinitions[r] as BKRowDefinition;
                    if (row != null && !row.IsSplitter && !row.IsFixed && row.IsVisible && row.IsExpanded && row.InitialUnit != GridUnitType.Auto)
                    {
                        return row;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Nearest visible, non-fixed content column to the left of colIndex, collapsed ones
        /// included, or null.
        /// </summary>
        internal BKColumnDefinition GetFirstVisibleColumnLeft(int colIndex)
        {
            var col = default(BKColumnDefinition);
            if (colIndex > 0)
            {
                // Find the first visible Column to our left.
                for (int dc = (colIndex - 1); dc >= 0; dc += -1)
                {
                    col = ColumnDefinitions[dc] as BKColumnDefinition;
                    if (col != null && !col.IsSplitter && !col.IsFixed && col.IsVisible)
                    {
                        return col;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Nearest visible, non-fixed content column to the right of colIndex, collapsed ones
        /// included, or null when none is found.
        /// </summary>
        internal BKColumnDefinition GetFirstVisibleColumnRight(int colIndex)
        {
            var col = default(BKColumnDefinition);
            if ((colIndex < (ColumnDefinitions.Count - 2)))
            {
                // Find the first visible and unexpanded Column to our right.
                for (int dc = (colIndex + 1); dc < ColumnDefinitions.Count; dc++)
                {
                    col = ColumnDefinitions[dc] as BKColumnDefinition;
                    if (col != null && !col.IsSplitter && !col.IsFixed && col.IsVisible)
                    {
                        return col;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Left-hand flexible search: the column must also be expanded and not initially
        /// Auto-sized. EnableColumnSplitter and EnableCrossSplitter disable a splitter when this
        /// returns null.
        /// </summary>
        internal BKColumnDefinition GetFirstFlexibleColumnLeft(int colIndex)
        {
            var col = default(BKColumnDefinition);
            if (colIndex > 0)
            {
                // Find the first visible Column to our left.
                for (int dc = (colIndex - 1); dc >= 0; dc += -1)
                {
                    col = ColumnDefinitions[dc] as BKColumnDefinition;
                    if (col != null && !col.IsSplitter && !col.IsFixed && col.IsVisible && col.IsExpanded && col.InitialUnit != GridUnitType.Auto)
                    {
                        return col;
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// Right-hand counterpart of GetFirstFlexibleColumnLeft, searched from colIndex + 1 to the
        /// last column.
        /// </summary>
        internal BKColumnDefinition GetFirstFlexibleColumnRight(int colIndex)
        {
            var col = default(BKColumnDefinition);
            if (colIndex < (ColumnDefinitions.Count - 1))
            {
                // Find the first visible and unexpanded Column to our right.
                for (int dc = (colIndex + 1); dc < ColumnDefinitions.Count; dc++)
                {
                    col = ColumnDefinitions[dc] as BKColumnDefinition;
                    if (col != null && !col.IsSplitter && !col.IsFixed && col.IsVisible && col.IsExpanded && col.InitialUnit != GridUnitType.Auto)
                    {
                        return col;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Turns each visible expanded Star column's PersistedPercentage into a pixel
        /// PersistedWidth, then uses that pixel value as its star weight; rows follow with heights.
        /// The space shared out is the grid's actual size minus every non-Star definition's actual
        /// size, splitters and hidden tracks included. Example: ActualWidth 1000, a 200-pixel Auto
        /// column and a 1-pixel splitter leave 799 for the Star columns.
        /// </summary>
        internal void UpdatePersistedWidthAndStarSizeOnLoading()
        {
            // substract Auto and Pixel from available size
            var availableWidth = this.ActualWidth;
            var availableHeight = this.ActualHeight;
            foreach (var ColumnDefinition in ColumnDefinitions)
            {
                var column = ColumnDefinition as BKColumnDefinition;
                if (column != null && column.InitialUnit != GridUnitType.Star)
                {
                    availableWidth -= column.ActualWidth;
                }
            }

            // Assume we measure only GridUnitType.Star columns now: we can assume their Width=* (a StarUnitType)
            foreach (var ColumnDefinition in ColumnDefinitions)
            {
                var column = ColumnDefinition as BKColumnDefinition;
                if (column != null && !column.IsSplitter && column.InitialUnit == GridUnitType.Star && ((column.IsExpanded) & column.IsVisible))
                {
                    // PersistedPercentage is taken as a percentage of the space left for Star
                    // columns. Example: 799 left and 25 percent give round(199.75) = 200.
                    column.PersistedWidth = Math.Round((availableWidth * column.PersistedPercentage) / 100);
                }
            }

            // set measured PersistedWidth
            foreach (var ColumnDefinition in ColumnDefinitions)
            {
                var column = ColumnDefinition as BKColumnDefinition;
                if (column != null && !column.IsSplitter && column.InitialUnit == GridUnitType.Star && ((column.IsExpanded) & column.IsVisible))
                {
                    // The pixel width becomes the star weight; Grid shares Star space in
                    // proportion to the weights, so the columns keep the ratios their percentages
                    // set.
                    SetStarWidth(column, column.PersistedWidth);
                }
            }

            // substract Auto and Pixel from available size
            foreach (var RowDefinition in RowDefinitions)
            {
                var row = RowDefinition as BKRowDefinition;
                if (row != null && (row.InitialUnit != GridUnitType.Star))
                {
                    // Every non-Star row is subtracted, including splitter rows and hidden rows,
                    // at their rendered height.
                    availableHeight -= row.ActualHeight;
                }
            }

            // Assume we measure only GridUnitType.Star rows now: we can assume their Width=* (a StarUnitType)
            foreach (var RowDefinition in RowDefinitions)
            {
                var row = RowDefinition as BKRowDefinition;
                if (row != null && !row.IsSplitter && row.InitialUnit == GridUnitType.Star && ((row.IsExpanded) & row.IsVisible))
                {
                    // Rows get the same percentage-to-pixel conversion as columns, from the height
                    // left for Star rows.
                    row.PersistedHeight = Math.Round((availableHeight * row.PersistedPercentage) / 100);
                }
            }

            // set measured PersistedHeight
            foreach (var RowDefinition in RowDefinitions)
            {
                var row = RowDefinition as BKRowDefinition;
                if (row != null && !row.IsSplitter && row.InitialUnit == GridUnitType.Star && ((row.IsExpanded) & row.IsVisible))
                {
                    SetStarHeight(row, row.PersistedHeight);
                }
            }
        }

        /// <summary>
        /// Snapshots the current rendered size of every visible expanded content column and row
        /// into PersistedWidth and PersistedHeight, then, for tracks that started as Star, rewrites
        /// the star weight to that pixel value.
        /// </summary>
        internal void UpdatePersistedWidthAndStarSizeBeforeDragging()
        {
            foreach (var ColumnDefinition in ColumnDefinitions)
            {
                var column = ColumnDefinition as BKColumnDefinition;
                if (column != null && !column.IsSplitter && (column.IsExpanded) && column.IsVisible)
                {
                    // Every visible expanded content column records its rendered width, Pixel and
                    // Auto columns included; for Pixel columns this becomes the size the squeeze
                    // methods restore.
                    column.PersistedWidth = column.ActualWidth;
                }
            }

            foreach (var ColumnDefinition in ColumnDefinitions)
            {
                var column = ColumnDefinition as BKColumnDefinition;
                if (column != null && !column.IsSplitter && column.InitialUnit == GridUnitType.Star && ((column.IsExpanded) & column.IsVisible))
                {
                    // Only columns that started as Star get their weight rewritten. Weights equal
                    // to the rendered widths keep the current proportions among the Star columns.
                    SetStarWidth(column, column.PersistedWidth);
                }
            }

            foreach (var RowDefinition in RowDefinitions)
            {
                var row = RowDefinition as BKRowDefinition;
                if (row != null && !row.IsSplitter && ((row.IsExpanded) & row.IsVisible))
                {
                    // Rows get the same snapshot of rendered heights, followed by star weights for
                    // rows that started as Star.
                    row.PersistedHeight = row.ActualHeight;
                }
            }

            foreach (var RowDefinition in RowDefinitions)
            {
                var row = RowDefinition as BKRowDefinition;
                if (row != null && !row.IsSplitter && row.InitialUnit == GridUnitType.Star && ((row.IsExpanded) & row.IsVisible))
                {
                    SetStarHeight(row, row.PersistedHeight);
                }
            }
        }

        /// <summary>
        /// Pins every visible collapsed track and every visible track that started as Auto by
        /// setting both its minimum and maximum to its current rendered size, so a GridSplitter
        /// drag cannot resize them and only the other tracks absorb the movement.
        /// </summary>
        internal void PrepareAutoColumnAndRowsBeforeDragging()
        {
            foreach (var RowDefinition in RowDefinitions)
            {
                var row = RowDefinition as BKRowDefinition;
                if (row != null && !row.IsSplitter)
                {
                    if ((row.IsVisible && !row.IsExpanded) || (row.IsVisible && row.InitialUnit == GridUnitType.Auto))
                    {
                        // MinHeight and MaxHeight both equal to the rendered height freeze the
                        // row; the earlier limits are overwritten and not restored here.
                        row.MinHeight = row.ActualHeight;
                        row.MaxHeight = row.ActualHeight;
                    }
                }
            }

            foreach (var ColumnDefinition in ColumnDefinitions)
            {
                var column = ColumnDefinition as BKColumnDefinition;
                if (column != null && !column.IsSplitter)
                {
                    if ((column.IsVisible && !column.IsExpanded) || (column.IsVisible && column.InitialUnit == GridUnitType.Auto))
                    {
                        column.MinWidth = column.ActualWidth;
                        column.MaxWidth = column.ActualWidth;
                    }
                }
            }
        }

        /// <summary>
        /// A column splitter is usable only when there is a flexible column somewhere on each side
        /// of it; ToggleColumnSplitter disables it otherwise.
        /// </summary>
        internal bool EnableColumnSplitter(int colIndex)
        {
            if (GetFirstFlexibleColumnLeft(colIndex) == null ||
                GetFirstFlexibleColumnRight(colIndex) == null)
            {
                return false; // disable splitter
            }
            return true;
        }

        /// <summary>
        /// Row counterpart: a row splitter is disabled unless flexible rows exist both above and
        /// below it.
        /// </summary>
        internal bool EnableRowSplitter(int rowIndex)
        {
            if (GetFirstFlexibleRowAbove(rowIndex) == null ||
                GetFirstFlexibleRowBelow(rowIndex) == null)
            {
                return false; // disable splitter
            }
            return true;
        }

        /// <summary>
        /// adapted to CrossPointGridSplitter
        /// </summary>
        /// <param name="colIndex"></param>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        internal bool EnableCrossSplitter(int colIndex, int rowIndex)
        {
            // Needs flexible tracks on all four sides; any one missing side makes it false.
            if (GetFirstFlexibleColumnLeft(colIndex) == null ||
                GetFirstFlexibleColumnRight(colIndex) == null ||
                GetFirstFlexibleRowAbove(rowIndex) == null ||
                GetFirstFlexibleRowBelow(rowIndex) == null)
                return false; // disable splitter

            return true;
        }

        /// <summary>
        /// Walks the columns once, updating CanBeToggled on visible non-fixed content columns,
        /// IsCollapsible, and HasMoreThanOneVisibleColumn. It ends by setting
        /// IsHorizontallyExpanded, which is false only when collapsing everything is allowed and
        /// every visible content column is collapsed.
        /// </summary>
        internal void SetCanToggleColumns()
        {
            BKColumnDefinition firstFlexibleVisibleColumn = null;
            BKColumnDefinition secondFlexibleVisibleColumn = null;
            var allChildrenAreCollapsed = true;

            foreach (BKColumnDefinition column in ColumnDefinitions)
            {
                if (column.IsVisible && !column.IsSplitter && !column.IsFixed)
                {
                    // The first qualifying column is marked not togglable and the flag false; when
                    // a second appears, both it and the first become togglable and the flag turns
                    // true, and every later one is togglable too. With no qualifying column the
                    // flag keeps its previous value, as do hidden, fixed and splitter columns
                    // their CanBeToggled.
                    if (firstFlexibleVisibleColumn != null)
                    {
                        column.CanBeToggled = true;
                        firstFlexibleVisibleColumn.CanBeToggled = true;
                        this.HasMoreThanOneVisibleColumn = true;
                    }
                    else
                    {
                        firstFlexibleVisibleColumn = column;
                        firstFlexibleVisibleColumn.CanBeToggled = false;
                        this.HasMoreThanOneVisibleColumn = false;
                    }
                }

                // With CollapseWhenAllChildrenAreCollapsed on, every column, splitters and hidden
                // ones included, is marked collapsible, and the loop tracks whether any visible
                // content column is still expanded.
                if (this.CollapseWhenAllChildrenAreCollapsed)
                {
                    column.IsCollapsible = true;

                    if (column.IsVisible && column.IsExpanded && !column.IsSplitter && !column.IsFixed)
                        allChildrenAreCollapsed = false;
                }
                else
                {
                    // Otherwise collapsibility depends on how many visible expanded content
                    // columns exist: a single one is marked not collapsible, while two or more are
                    // all collapsible. Collapsed columns keep their previous IsCollapsible.
                    // Example: one expanded column beside two collapsed ones gets false.
                    if (column.IsVisible && column.IsExpanded && !column.IsSplitter && !column.IsFixed)
                    {
                        if (secondFlexibleVisibleColumn != null)
                        {
                            // its expanded: collapsing it is possible
                            column.IsCollapsible = true;
                            secondFlexibleVisibleColumn.IsCollapsible = true;
                        }
                        else
                        {
                            secondFlexibleVisibleColumn = column;
                            // Set it is expanded (expanded: collapsing it is possible)
                            secondFlexibleVisibleColumn.IsCollapsible = false;
                        }
                    }
                }
            }

            // Its callback turns a false value into Left alignment, so the grid stops stretching
            // across its slot.
            if (this.CollapseWhenAllChildrenAreCollapsed && allChildrenAreCollapsed)
            {
                this.IsHorizontallyExpanded = false;
            }
            else
            {
                this.IsHorizontallyExpanded = true;
            }
        }

        /// <summary>
        /// Row counterpart of SetCanToggleColumns, updating CanBeToggled, IsCollapsible and
        /// HasMoreThanOneVisibleRow, then IsVerticallyExpanded.
        /// </summary>
        internal void SetCanToggleRows()
        {
            BKRowDefinition firstFlexibleVisibleRow = null;
            BKRowDefinition secondFlexibleVisibleRow = null;
            var allChildrenAreCollapsed = true;

            foreach (BKRowDefinition row in RowDefinitions)
            {
                if (row.IsVisible && !row.IsSplitter && !row.IsFixed)
                {
                    if (firstFlexibleVisibleRow != null)
                    {
                        row.CanBeToggled = true;
                        firstFlexibleVisibleRow.CanBeToggled = true;
                        this.HasMoreThanOneVisibleRow = true;
                    }
                    else
                    {
                        firstFlexibleVisibleRow = row;
                        firstFlexibleVisibleRow.CanBeToggled = false;
                        this.HasMoreThanOneVisibleRow = false;
                    }
                }

                if (this.CollapseWhenAllChildrenAreCollapsed)
                {
                    row.IsCollapsible = true;

                    if (row.IsVisible && row.IsExpanded && !row.IsSplitter && !row.IsFixed)
                        allChildrenAreCollapsed = false;
                }
                else
                {
                    if (row.IsVisible && row.IsExpanded && !row.IsSplitter && !row.IsFixed)
                    {
                        if (secondFlexibleVisibleRow != null)
                        {
                            // its expanded: collapsing it is possible
                            row.IsCollapsible = true;
                            secondFlexibleVisibleRow.IsCollapsible = true;
                        }
                        else
                        {
                            secondFlexibleVisibleRow = row;
                            // Set it is expanded (expanded: collapsing it is possible)
                            secondFlexibleVisibleRow.IsCollapsible = false;
                        }
                    }
                }
            }

            if (this.CollapseWhenAllChildrenAreCollapsed && allChildrenAreCollapsed)
            {
                this.IsVerticallyExpanded = false;
            }
            else
            {
                this.IsVerticallyExpanded = true;
            }
        }

        /// <summary>
        /// Decides whether the vertical splitter in splitter column colIndex is shown, with its
        /// column set to 1 pixel when shown and 0 when hidden. When both neighbours are visible it
        /// is shown; when only one is, it is shown only if some visible content column on the other
        /// side has a higher Rank than that neighbour. A shown splitter is enabled only if flexible
        /// columns exist on both sides.
        /// </summary>
        internal void ToggleColumnSplitter(UIElement splitter, int colIndex, bool hasVisibleRows)
        {
            // Splitters in the first or last column, or for which the caller reports no visible
            // rows, are always collapsed and their column set to 0 pixels.
            if (colIndex == 0 || colIndex == ColumnDefinitions.Count - 1 || !hasVisibleRows)
            {
                splitter.Visibility = Visibility.Collapsed;
                SetPixelWidth((BKColumnDefinition)ColumnDefinitions[colIndex], 0);
                return;
            }
            var columnLeft = (BKColumnDefinition)ColumnDefinitions[colIndex - 1];
            var columnRight = (BKColumnDefinition)ColumnDefinitions[colIndex + 1];

            // Both neighbours visible: the splitter is shown, its column is 1 pixel wide, and it
            // is enabled only when flexible columns exist on both sides.
            if (columnLeft.IsVisible && columnRight.IsVisible)
            {
                // Both columns left and right are visible, allow the splitter to be shown.
                splitter.Visibility = Visibility.Visible;
                SetPixelWidth((BKColumnDefinition)ColumnDefinitions[colIndex], 1);
                splitter.IsEnabled = EnableColumnSplitter(colIndex);
            }
            else if (!columnLeft.IsVisible && !columnRight.IsVisible)
            {
                // Both columns are not visible so hide the splitter.
                splitter.Visibility = Visibility.Collapsed;
                SetPixelWidth((BKColumnDefinition)ColumnDefinitions[colIndex], 0);
            }
            else if (columnLeft.IsVisible)
            {
                // We need to see how many columns on the right are visible (elligible for reallocating free space at the time after we set columnLeft".Height = GridUnitType.Auto",
                // but not yet in the column "Height = GridUnitType.Star" mode.  If there are none in this mode, then we should not display the NEIGHBOR splitter.
                if (IsColumnWithHigherRankVisible(colIndex + 1, ColumnDefinitions.Count - 1, columnLeft.Rank))
                {
                    // Only the left neighbour is visible: the splitter stays only if some visible
                    // content column to the right, collapsed or not, outranks it. Example: A (rank
                    // 1), a splitter at index 1, hidden B, another splitter, then C (rank 3); C
                    // outranks A, so the splitter at index 1 is shown.
                    splitter.Visibility = Visibility.Visible;
                    SetPixelWidth((BKColumnDefinition)ColumnDefinitions[colIndex], 1);
                    splitter.IsEnabled = EnableColumnSplitter(colIndex);
                }
                else
                {
                    splitter.Visibility = Visibility.Collapsed;
                    SetPixelWidth((BKColumnDefinition)ColumnDefinitions[colIndex], 0);
                }
            }
            else if (columnRight.IsVisible)
            {
                // We need to see how many columns on the left are visible.
                if (IsColumnWithHigherRankVisible(0, colIndex - 1, columnRight.Rank))
                {
                    // Mirror case for a visible right neighbour, searching the columns to the left
                    // for a higher Rank.
                    splitter.Visibility = Visibility.Visible;
                    SetPixelWidth((BKColumnDefinition)ColumnDefinitions[colIndex], 1);
                    splitter.IsEnabled = EnableColumnSplitter(colIndex);
                }
                else
                {
                    splitter.Visibility = Visibility.Collapsed;
                    SetPixelWidth((BKColumnDefinition)ColumnDefinitions[colIndex], 0);
                }
            }
        }

        /// <summary>
        /// Same decision as ToggleColumnSplitter applied to the rows above and below rowIndex; when
        /// shown, the splitter row is set to 1 pixel high and enabled only if flexible rows exist
        /// above and below, and the one-sided cases set it to 0 pixels when hidden.
        /// </summary>
        internal void ToggleRowSplitter(UIElement splitter, int rowIndex, bool hasVisibleColumns)
        {
            if (rowIndex == 0 || rowIndex == RowDefinitions.Count - 1 || !hasVisibleColumns)
            {
                splitter.Visibility = Visibility.Collapsed;
                return;
            }
            var rowTop = (BKRowDefinition)RowDefinitions[rowIndex - 1];
            var rowBottom = (BKRowDefinition)RowDefinitions[rowIndex + 1];

            // Both neighbours visible: shown at 1 pixel high and enabled only with flexible rows
            // above and below.
            if (rowTop.IsVisible && rowBottom.IsVisible)
            {
                // Both rows Top and Bottom are visible, allow the splitter to be shown.
                splitter.Visibility = Visibility.Visible;
                SetPixelHeight((BKRowDefinition)RowDefinitions[rowIndex], 1);
                splitter.IsEnabled = EnableRowSplitter(rowIndex);
            }
            else if (!rowTop.IsVisible && !rowBottom.IsVisible)
            {
                // Both rows are not visible so hide the splitter.
                splitter.Visibility = Visibility.Collapsed;
            }
            else if (rowTop.IsVisible)
            {
                // We need to see how many rows on the Bottom are visible (elligible for reallocating free space at the time after we set rowTop".Height = GridUnitType.Auto",
                // but not yet in the row "Height = GridUnitType.Star" mode.  If there are none in this mode, then we should not display the NEIGHBOR splitter.
                if (IsRowWithHigherRankVisible(rowIndex + 1, RowDefinitions.Count - 1, rowTop.Rank))
                {
                    splitter.Visibility = Visibility.Visible;
                    SetPixelHeight((BKRowDefinition)RowDefinitions[rowIndex], 1);
                    splitter.IsEnabled = EnableRowSplitter(rowIndex);
                }
                else
                {
                    splitter.Visibility = Visibility.Collapsed;
                    SetPixelHeight((BKRowDefinition)RowDefinitions[rowIndex], 0);
                }
            }
            else if (rowBottom.IsVisible)
            {
                // We need to see how many rows on the Top are visible.
                if (IsRowWithHigherRankVisible(0, rowIndex - 1, rowBottom.Rank))
                {
                    splitter.Visibility = Visibility.Visible;
                    SetPixelHeight((BKRowDefinition)RowDefinitions[rowIndex], 1);
                    splitter.IsEnabled = EnableRowSplitter(rowIndex);
                }
                else
                {
                    splitter.Visibility = Visibility.Collapsed;
                    SetPixelHeight((BKRowDefinition)RowDefinitions[rowIndex], 0);
                }
            }
        }

        /// <summary>
        /// Cross-point splitters on the outer rows or columns are collapsed. Elsewhere visibility
        /// follows EnableCrossSplitter directly, so instead of being shown disabled like row and
        /// column splitters, one lacking a flexible track on any side is collapsed.
        /// </summary>
        internal void ToggleCrossPointSplitter(UIElement splitter, int colIndex, int rowIndex)
        {
            // The edge test uses the splitter's current Grid.Column and Grid.Row as passed in by
            // ToggleSplitters.
            if (colIndex == 0 || (colIndex == (ColumnDefinitions.Count - 1) || rowIndex == 0 || (rowIndex == (RowDefinitions.Count - 1))))
            {
                splitter.Visibility = Visibility.Collapsed;
                return;
            }

            if (!EnableCrossSplitter(colIndex, rowIndex))
            {
                splitter.Visibility = Visibility.Collapsed;
            }
            else
            {
                splitter.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Updates every child of the three splitter kinds. With a maximized child, visible
        /// splitters are hidden, either all of them or only those inside the maximized range, and
        /// none is shown again in that mode. Without one, each kind is routed to its own Toggle
        /// method using its current Grid.Column or Grid.Row.
        /// </summary>
        internal void ToggleSplitters()
        {
            foreach (UIElement splitter in Children)
            {
                if (splitter is BKGridSplitter || splitter is GridSplitter || splitter is BKCrossPointGridSplitter)
                {
                    if (this.HasMaximizedChild)
                    {
                        // A BKPanel will never be maximized horizontally and vertically so the BKPanel should never have any splitters either.
                        if (splitter.Visibility == Visibility.Visible)
                        {
                            // A whole-grid maximize hides every visible splitter; for a
                            // one-direction BKPanel maximize, only splitters whose current cells
                            // lie wholly inside the maximized range are hidden.
                            if ((MaximizedChildIsPanel && ((BKPanel)MaximizedChild).MaximizeDirection == MaximizeDirection.Both) || !MaximizedChildIsPanel)
                            {   // entire grid maximized
                                splitter.Visibility = Visibility.Hidden;
                            }
                            else // child is a bit hidden behind the MaximizedChild - i.e. column &/|| row spanning
                            {
                                // Calculate how many rows and columns have been affected
                                int colStart = Grid.GetColumn(splitter);
                                int colEnd = colStart + Grid.GetColumnSpan(splitter) - 1;
                                int rowStart = Grid.GetRow(splitter);
                                int rowEnd = rowStart + Grid.GetRowSpan(splitter) - 1;

                                // Current Grid positions are compared with the maximized range,
                                // which is inclusive at both ends.
                                if (colStart >= this.MaximizedChildColumn && colEnd <= this.MaximizedChildEndColumn
                                    && rowStart >= this.MaximizedChildRow && rowEnd <= this.MaximizedChildEndRow)
                                {
                                    splitter.Visibility = Visibility.Hidden;
                                }
                            }

                        }
                    }
                    else if (splitter is BKCrossPointGridSplitter)
                    {
                        // Cross-point splitters use their current Grid.Column and Grid.Row.
                        var colIndex = Grid.GetColumn(splitter);
                        var rowIndex = Grid.GetRow(splitter);
                        ToggleCrossPointSplitter(splitter, colIndex, rowIndex);
                    }
                    else if (splitter is BKGridSplitter && ((BKGridSplitter)splitter).Orientation == Orientation.Vertical)
                    {
                        // Splitter is also visible when it touches another splitter in the same column.
                        int colIndex = Grid.GetColumn(splitter);
                        // Skipped when the column index lies past the definitions, because
                        // ToggleColumnSplitter indexes ColumnDefinitions directly. The
                        // visible-rows test reads the splitter's attached initial row and span.
                        if (colIndex < ColumnDefinitions.Count)
                            ToggleColumnSplitter(splitter, colIndex, ChildHasVisibleRows(splitter));
                    }
                    else if (splitter is BKGridSplitter && ((BKGridSplitter)splitter).Orientation == Orientation.Horizontal)
                    {
                        // Splitter is also visible when it touches another splitter in the same row.
                        int rowIndex = Grid.GetRow(splitter);
                        // Row counterpart, skipped when the row index is past the definitions.
                        if (rowIndex < RowDefinitions.Count)
                            ToggleRowSplitter(splitter, rowIndex, ChildHasVisibleColumns(splitter));
                    }
                }
            }
        }

        /// <summary>
        /// Checks if there are any columns visible/expanded that have a higher rank
        /// to the one currently being hit.
        /// </summary>
        /// <returns></returns>
        internal bool IsColumnWithHigherRankVisible(int colStart, int colStop, int rank)
        {
            // The bounds are clamped to the definitions, so callers can pass colIndex + 1 or
            // colIndex - 1 without checking; a range whose start ends up past its stop returns
            // false. Splitters, fixed and hidden columns are ignored, and because IsExpanded is
            // not tested, a visible collapsed column with a higher rank also returns true.
            if (colStart < 0) { colStart = 0; }
            if (colStop > (ColumnDefinitions.Count - 1)) { colStop = ColumnDefinitions.Count - 1; }
            // Find first visible column that is still expanded AND has a Rank
            // higher than the one we currently are looking at
            for (int c = colStart; c <= colStop; c++)
            {
                var col = ColumnDefinitions[c] as BKColumnDefinition;
                if (col != null && !col.IsSplitter && !col.IsFixed && col.IsVisible && col.Rank > rank)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Row counterpart with the same clamping; a visible collapsed row of higher rank also
        /// counts.
        /// </summary>
        internal bool IsRowWithHigherRankVisible(int rowStart, int rowStop, int rank)
        {
            if (rowStart < 0) { rowStart = 0; }
            if (rowStop > (RowDefinitions.Count - 1)) { rowStop = RowDefinitions.Count - 1; }
            // Find first visible Row that is still expanded AND has a Rank
            // higher than the one we currently are looking at
            for (int r = rowStart; r <= rowStop; r++)
            {
                var row = RowDefinitions[r] as BKRowDefinition;
                if (row != null && !row.IsSplitter && !row.IsFixed && row.IsVisible && row.Rank > rank)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the highest-ranked visible, non-fixed content column that is expanded; if none
        /// is expanded, returns the highest-ranked visible one when acceptCollapsed is true and
        /// null otherwise. Ties keep the earliest column.
        /// </summary>
        internal BKColumnDefinition VisibleExpandedColumnWithHighestRank(bool acceptCollapsed)
        {
            // Find first visible Column that is expanded and has highest Rank
            // Otherwise accept expanded column
            BKColumnDefinition expandedVisibleColumnWithHighestRank = null;
            BKColumnDefinition visibleColumnWithHighestRank = null;

            foreach (ColumnDefinition columnDefinition in ColumnDefinitions)
            {
                var column = columnDefinition as BKColumnDefinition;
                if (column != null && !column.IsSplitter && !column.IsFixed && column.IsVisible)
                {
                    // The first expanded column starts the expanded candidate, and a later
                    // expanded column replaces it only with a strictly higher Rank. Columns not
                    // taken as the expanded candidate feed the fallback candidate instead.
                    if (expandedVisibleColumnWithHighestRank == null && column.IsExpanded)
                    {
                        expandedVisibleColumnWithHighestRank = column;
                    }
                    else if (expandedVisibleColumnWithHighestRank != null &&
                            expandedVisibleColumnWithHighestRank.Rank < column.Rank && column.IsExpanded)
                    {
                        expandedVisibleColumnWithHighestRank = column;
                    }
                    else if (visibleColumnWithHighestRank == null)
                    {
                        visibleColumnWithHighestRank = column;
                    }
                    else if (visibleColumnWithHighestRank.Rank < column.Rank)
                    {
                        visibleColumnWithHighestRank = column;
                    }
                }
            }
            // The fallback is used only when no expanded column exists; in that case every
            // qualifying column went through the fallback comparison, so it is the highest-ranked
            // visible column.
            if (expandedVisibleColumnWithHighestRank != null)
                return expandedVisibleColumnWithHighestRank;

            if (acceptCollapsed)
                return visibleColumnWithHighestRank;

            return null;
        }

        /// <summary>
        /// Row counterpart of VisibleExpandedColumnWithHighestRank.
        /// </summary>
        internal BKRowDefinition VisibleExpandedRowWithHighestRank(bool acceptCollapsed)
        {
            // Find first visible Row that is expanded and has highest Rank
            // Otherwise accept expanded row
            BKRowDefinition expandedVisibleRowWithHighestRank = null;
            BKRowDefinition visibleRowWithHighestRank = null;

            foreach (RowDefinition rowDefinition in RowDefinitions)
            {
                var row = rowDefinition as BKRowDefinition;
                if (row != null && !row.IsSplitter && !row.IsFixed && row.IsVisible)
                {
                    if (expandedVisibleRowWithHighestRank == null && row.IsExpanded)
                    {
                        expandedVisibleRowWithHighestRank = row;
                    }
                    else if (expandedVisibleRowWithHighestRank != null &&
                            expandedVisibleRowWithHighestRank.Rank < row.Rank && row.IsExpanded)
                    {
                        expandedVisibleRowWithHighestRank = row;
                    }
                    else if (visibleRowWithHighestRank == null)
                    {
                        visibleRowWithHighestRank = row;
                    }
                    else if (visibleRowWithHighestRank.Rank < row.Rank)
                    {
                        visibleRowWithHighestRank = row;
                    }
                }
            }

            if (expandedVisibleRowWithHighestRank != null)
                return expandedVisibleRowWithHighestRank;

            if (acceptCollapsed)
                return visibleRowWithHighestRank;

            return null;
        }

        /// <summary>
        /// Returns the first visible content column whose current Width is Star-sized, whatever its
        /// InitialUnit or IsExpanded, or null.
        /// </summary>
        internal BKColumnDefinition CurrentColumnWithStarSize()
        {
            foreach (ColumnDefinition columnDefinition in ColumnDefinitions)
            {
                var column = columnDefinition as BKColumnDefinition;
                if (column != null && !column.IsSplitter && column.IsVisible)
                {
                    // it's not collapsed
                    if (column.Width.GridUnitType == GridUnitType.Star)
                    {
                        return column;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Row counterpart: the first visible content row whose current Height is Star, or null.
        /// </summary>
        internal BKRowDefinition CurrentRowWithStarSize()
        {
            foreach (RowDefinition rowDefinition in RowDefinitions)
            {
                var row = rowDefinition as BKRowDefinition;
                if (row != null && !row.IsSplitter && row.IsVisible)
                {
                    // it's not collapsed
                    if (row.Height.GridUnitType == GridUnitType.Star)
                    {
                        return row;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Counts visible columns that are not splitters; fixed and collapsed columns are included,
        /// unlike in the flexible-track searches.
        /// </summary>
        internal int NumberOfVisibleColumns()
        {
            var cols = 0;
            foreach (ColumnDefinition columnDefinition in ColumnDefinitions)
            {
                var column = columnDefinition as BKColumnDefinition;
                if (column != null && column.IsVisible && !column.IsSplitter)
                {
                    cols += 1;
                }
            }
            return cols;
        }

        /// <summary>
        /// Row counterpart, counting visible rows that are not splitters.
        /// </summary>
        internal int NumberOfVisibleRows()
        {
            var rows = 0;
            foreach (RowDefinition rowDefinition in RowDefinitions)
            {
                var row = rowDefinition as BKRowDefinition;
                if (row != null && row.IsVisible && !row.IsSplitter)
                {
                    rows += 1;
                }
            }
            return rows;
        }

        /// <summary>
        /// Does nothing before the grid is loaded. Removes every GridSplitter child and every
        /// cross-point splitter, walking from the end so removals do not shift the indices still to
        /// be visited. Splitters declared directly in markup match the same tests and are removed
        /// along with generated ones.
        /// </summary>
        public void RemoveAllSplitters()
        {
            if (!IsLoaded)
                return;

            // Remove all spliiters now. Go backwards, we are deleting from visual tree.
            for (var i = Children.Count - 1; i >= 0; i--)
            {
                var child = Children[i];
                if (child is GridSplitter || child is BKCrossPointGridSplitter)
                {
                    Children.Remove(child);
                    child = null;
                }
            }
        }

        /// <summary>
        /// Rebuilds the generated splitters in three passes after removing the old ones. First,
        /// free cells of splitter rows under content columns get horizontal splitters; then free
        /// cells of splitter columns in content rows get vertical ones; finally each intersection
        /// of a splitter row and a splitter column merges the splitters touching it and gets a
        /// cross-point splitter when both kinds touch it.
        /// </summary>
        public void CreateSplitters()
        {
            if (!IsLoaded)
                return;

            // Starting from a clean set keeps repeated calls from stacking duplicate splitters in
            // the same cells.
            RemoveAllSplitters();

            // row and col are incremented at the start of each loop body, so starting them at -1
            // makes them match the definition index.
            int row = -1;
            int col;
            bool doNotUse; // if splitter overlapping content

            foreach (RowDefinition rowDefinition in this.RowDefinitions)
            {
                row++;
                var rowOfSplittersForHorizontalSlpitters = rowDefinition as BKRowDefinition;
                // Pass one: for each splitter row, every cell under a content column gets a
                // horizontal splitter unless a non-GridSplitter child covers it.
                if (rowOfSplittersForHorizontalSlpitters != null && rowOfSplittersForHorizontalSlpitters.IsSplitter)
                {
                    col = -1;
                    foreach (ColumnDefinition columnDefinition in this.ColumnDefinitions)
                    {
                        col++;
                        doNotUse = true;
                        var columnDefinitionContainer = columnDefinition as BKColumnDefinition;
                        // Only cells under content columns are tested; intersections with splitter
                        // columns are left to pass three.
                        if (columnDefinitionContainer != null && !columnDefinitionContainer.IsSplitter)
                        {
                            foreach (UIElement child in this.Children)
                            {
                                if (!(child is GridSplitter))
                                {
                                    int startRow = Grid.GetRow(child);
                                    int endRow = startRow + Grid.GetRowSpan(child) - 1;
                                    int startColumn = Grid.GetColumn(child);
                                    int endColumn = startColumn + Grid.GetColumnSpan(child) - 1;
                                    // A child covers the cell when its current row and column
                                    // ranges both include it; one covering child is enough.
                                    // Example: a child at row 0 with span 3 in column 0 covers the
                                    // splitter-row cell at row 1, column 0, so no splitter goes
                                    // there.
                                    if (startRow <= row && endRow >= row && startColumn <= col && endColumn >= col) 
                                    {
                                        doNotUse = false;
                                        break;
                                    }
                                }
                            }
                            if (doNotUse)
                            {
                                // Each generated horizontal splitter is its own instance; only the
                                // ContextMenu object is shared among them.
                                var newHorizontalSplitter = new BKGridSplitter() { Orientation = Orientation.Horizontal, IsPanelSplitter = !FadeOutSplitters, FadeOut = FadeOutSplitters };
                                if (SplitterContextMenu != null)
                                {
                                    newHorizontalSplitter.ContextMenu = SplitterContextMenu;
                                }
                                Children.Add(newHorizontalSplitter);
                                Grid.SetRow(newHorizontalSplitter, row);
                                Grid.SetColumn(newHorizontalSplitter, col);
                            }
                        }
                    }
                    // With no column definitions there is one implicit column, so the whole
                    // splitter row is tested as a single cell and gets at most one splitter, in
                    // column 0.
                    if (this.ColumnDefinitions.Count == 0)
                    {
                        doNotUse = true;
                        foreach (UIElement child in this.Children)
                        {
                            if (!(child is GridSplitter))
                            {
                                int startRow = Grid.GetRow(child);
                                int endRow = startRow + Grid.GetRowSpan(child) - 1;
                                if (startRow <= row && endRow >= row) 
                                {
                                    doNotUse = false;
                                    break;
                                }
                            }
                        }
                        if (doNotUse)
                        {
                            var newHorizontalSplitter = new BKGridSplitter() { Orientation = Orientation.Horizontal, IsPanelSplitter = !FadeOutSplitters, FadeOut = FadeOutSplitters };
                            if (SplitterContextMenu != null)
                            {
                                newHorizontalSplitter.ContextMenu = SplitterContextMenu;
                            }
                            Children.Add(newHorizontalSplitter);
                            Grid.SetRow(newHorizontalSplitter, row);
                            Grid.SetColumn(newHorizontalSplitter, 0);
                        }
                    }
                }
            }

            col = -1;
            foreach (ColumnDefinition columnDefinition in this.ColumnDefinitions)
            {
                var columnOfSplittersForVerticalSlpitters = columnDefinition as BKColumnDefinition;
                col++;
                // Pass two mirrors pass one for splitter columns. Horizontal splitters from pass
                // one sit only in splitter rows, which this pass skips, so they cannot block a
                // cell here.
                if (columnOfSplittersForVerticalSlpitters != null && columnOfSplittersForVerticalSlpitters.IsSplitter)
                {
                    row = -1;
                    foreach (RowDefinition rowDefinition in this.RowDefinitions)
                    {
                        var rowDefinitionContainer = rowDefinition as BKRowDefinition;

                        row++;
                        doNotUse = true;
                        if (rowDefinitionContainer != null && !rowDefinitionContainer.IsSplitter)
                        {
                            foreach (UIElement child in this.Children)
                            {
                                if (!(child is GridSplitter))
                                {
                                    int startRow = Grid.GetRow(child);
                                    int endRow = startRow + Grid.GetRowSpan(child) - 1;
                                    int startColumn = Grid.GetColumn(child);
                                    int endColumn = startColumn + Grid.GetColumnSpan(child) - 1;
                                    // Same coverage test as pass one, using the current Grid
                                    // placement.
                                    if (startRow <= row && endRow >= row && startColumn <= col && endColumn >= col) 
                                    {
                                        doNotUse = false;
                                        break;
                                    }
                                }
                            }
                            if (doNotUse)
                            {
                                // Vertical splitters get FadeOut but no context menu, and only the
                                // one in row 0 is marked IsPanelSplitter.
                                var newVerticalSplitter = new BKGridSplitter() { Orientation = Orientation.Vertical, FadeOut = FadeOutSplitters };
                                if (row == 0)
                                    newVerticalSplitter.IsPanelSplitter = true;
                                Children.Add(newVerticalSplitter);
                                Grid.SetRow(newVerticalSplitter, row);
                                Grid.SetColumn(newVerticalSplitter, col);
                            }
                        }
                    }
                    // With no row definitions the single implicit row is tested as one cell and at
                    // most one vertical splitter is placed, in row 0.
                    if (this.RowDefinitions.Count == 0)
                    {
                        doNotUse = true;
                        foreach (UIElement child in this.Children)
                        {
                            if (!(child is GridSplitter))
                            {
                                int startColumn = Grid.GetColumn(child);
                                int endColumn = startColumn + Grid.GetColumnSpan(child) - 1;
                                if (startColumn <= col && endColumn >= col)
                                {
                                    doNotUse = false;
                                    break;
                                }
                            }
                        }
                        if (doNotUse)
                        {
                            var newVerticalSplitter = new BKGridSplitter() { Orientation = Orientation.Vertical, FadeOut = FadeOutSplitters };
                            if (row == 0)
                                newVerticalSplitter.IsPanelSplitter = true;
                            Children.Add(newVerticalSplitter);
                            Grid.SetRow(newVerticalSplitter, 0);
                            Grid.SetColumn(newVerticalSplitter, col);
                        }
                    }
                }
            }

            if (this.ColumnDefinitions.Count == 0 || this.RowDefinitions.Count == 0)
            {
                // a horizontal or vertical splitter only
            }
            else
            { 
                // Set some splitters as splitter cross with initials row column endRow endColumn . Then fix the overlaps                             
                row = -1;
                // Pass three visits each intersection of a splitter row and a splitter column,
                // which the first two passes left empty, and collects the splitters touching it:
                // horizontal ones in this row ending just left or starting just right, and
                // vertical ones in this column ending just above or starting just below.
                foreach (RowDefinition rowDefinition in this.RowDefinitions)
                {
                    row++;
                    var rowOfSplittersForCrossSplitters = rowDefinition as BKRowDefinition;
                    if (rowOfSplittersForCrossSplitters != null && rowOfSplittersForCrossSplitters.IsSplitter)
                    {
                        col = -1;
                        foreach (ColumnDefinition columnDefinition in this.ColumnDefinitions)
                        {
                            col++;
                            doNotUse = true;
                            var columnDefinitionContainer = columnDefinition as BKColumnDefinition;
                            // Only intersections, where the column is also a splitter column, are
                            // considered.
                            if (columnDefinitionContainer != null && columnDefinitionContainer.IsSplitter)
                            {
                                // search crossing splitters
                                var alreadyCrossing = false;
                                var toMerge = false;
                                BKGridSplitter mergeLeftSplitterOfTheFuture = null;
                                BKGridSplitter mergeRightSplitterToBeMerged = null;
                                BKGridSplitter mergeBottomSplitterOfTheFuture = null;
                                BKGridSplitter mergeTopSplitterToBeMerged = null;
                                foreach (UIElement child in this.Children)
                                {
                                    var splitter = child as BKGridSplitter;
                                    if (splitter != null)
                                    {
                                        int startRow = Grid.GetRow(child);
                                        int endRow = startRow + Grid.GetRowSpan(child) - 1;
                                        int startColumn = Grid.GetColumn(child);
                                        int endColumn = startColumn + Grid.GetColumnSpan(child) - 1;
                                        // If several splitters touch the same side, the one met
                                        // last in Children wins, since each match overwrites the
                                        // variable.
                                        if (splitter.Orientation == Orientation.Horizontal && startRow == row)
                                        {
                                            if ((endColumn + 1 == col))
                                            {
                                                mergeLeftSplitterOfTheFuture = splitter;
                                                toMerge = true;
                                            }
                                            else if ((startColumn - 1 == col))
                                            {
                                                mergeRightSplitterToBeMerged = splitter;
                                                toMerge = true;
                                            }
                                        }
                                        else if (splitter.Orientation == Orientation.Vertical && startColumn == col)
                                        {
                                            if ((endRow + 1 == row))
                                            {
                                                mergeBottomSplitterOfTheFuture = splitter;
                                                alreadyCrossing = true;
                                            }
                                            else if ((startRow - 1 == row))
                                            {
                                                mergeTopSplitterToBeMerged = splitter;
                                                alreadyCrossing = true;
                                            }
                                        }
                                    }
                                }
                                // When both a horizontal and a vertical splitter touch the
                                // intersection, a cross-point splitter fills it. A horizontal pair
                                // on both sides is merged by widening the left one's
                                // InitialColumnSpan by 2 and removing the right one; a vertical
                                // pair by lengthening the upper one and removing the lower.
                                // Example: left at column 0 span 1, intersection at column 1,
                                // right at column 2; the left splitter gets span 3.
                                if (toMerge && alreadyCrossing)
                                {
                                    // The cross-point splitter gets both its Grid and initial row
                                    // and column, so ResetChild and the constraint searches see it
                                    // at the intersection.
                                    var newCrossPointSplitter = new BKCrossPointGridSplitter() {  FadeOut = FadeOutSplitters };

                                    Children.Add(newCrossPointSplitter);
                                    Grid.SetRow(newCrossPointSplitter, row);
                                    Grid.SetColumn(newCrossPointSplitter, col);
                                    SetInitialRow(newCrossPointSplitter, row);
                                    SetInitialColumn(newCrossPointSplitter, col);
                                    // The span change reaches Grid.ColumnSpan through
                                    // OnInitialColumnSpanPropertyChanged.
                                    if (mergeLeftSplitterOfTheFuture != null && mergeRightSplitterToBeMerged != null)
                                    {
                                        SetInitialColumnSpan(mergeLeftSplitterOfTheFuture, Grid.GetColumnSpan(mergeLeftSplitterOfTheFuture) + 2);
                                        Children.Remove(mergeRightSplitterToBeMerged);
                                        mergeRightSplitterToBeMerged = null;
                                    }
                                    if (mergeBottomSplitterOfTheFuture != null && mergeTopSplitterToBeMerged != null)
                                    {
                                        SetInitialRowSpan(mergeBottomSplitterOfTheFuture, Grid.GetRowSpan(mergeBottomSplitterOfTheFuture) + 2);
                                        Children.Remove(mergeTopSplitterToBeMerged);
                                        mergeTopSplitterToBeMerged = null;
                                    }
                                }
                                else if (toMerge)
                                {
                                    // Only horizontal splitters touch this intersection: the pair
                                    // is merged and no cross-point splitter is created.
                                    if (mergeLeftSplitterOfTheFuture != null && mergeRightSplitterToBeMerged != null)
                                    {
                                        SetInitialColumnSpan(mergeLeftSplitterOfTheFuture, Grid.GetColumnSpan(mergeLeftSplitterOfTheFuture) + 2);
                                        Children.Remove(mergeRightSplitterToBeMerged);
                                        mergeRightSplitterToBeMerged = null;
                                    }
                                }
                                else if (alreadyCrossing)
                                {
                                    // Only vertical splitters touch it: the upper one is
                                    // lengthened over the intersection and the lower one removed.
                                    if (mergeBottomSplitterOfTheFuture != null && mergeTopSplitterToBeMerged != null)
                                    {
                                        SetInitialRowSpan(mergeBottomSplitterOfTheFuture, Grid.GetRowSpan(mergeBottomSplitterOfTheFuture) + 2);
                                        Children.Remove(mergeTopSplitterToBeMerged);
                                        mergeTopSplitterToBeMerged = null;
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// A GridLength of 1 Auto equals GridLength.Auto; the number plays no part in sizing.
        /// </summary>
        internal void SetAutoHeight(BKRowDefinition row)
        {
            row.Height = new GridLength(1, GridUnitType.Auto);
        }

        /// <summary>
        /// Values below zero, and NaN, which fails the &gt;= test, are written as a 0-pixel height.
        /// </summary>
        internal void SetPixelHeight(BKRowDefinition row, double newHeight)
        {
            if (newHeight >= 0.0)
            {
                row.Height = new GridLength(newHeight, GridUnitType.Pixel);
            }
            else
            {
                row.Height = new GridLength(0, GridUnitType.Pixel);
            }
        }

        /// <summary>
        /// A star height is a proportion; callers pass persisted pixel heights so the weights keep
        /// the rows' pixel ratios. Negative and NaN values become a weight of 0.
        /// </summary>
        internal void SetStarHeight(BKRowDefinition row, double newHeight)
        {
            if (newHeight >= 0.0)
            {
                row.Height = new GridLength(newHeight, GridUnitType.Star);
            }
            else
            {
                row.Height = new GridLength(0, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Same as SetAutoHeight, for a column width.
        /// </summary>
        internal void SetAutoWidth(BKColumnDefinition column)
        {
            column.Width = new GridLength(1, GridUnitType.Auto);
        }

        /// <summary>
        /// Negative and NaN widths are written as 0 pixels.
        /// </summary>
        internal void SetPixelWidth(BKColumnDefinition column, double newWidth)
        {
            if (newWidth >= 0.0)
            {
                column.Width = new GridLength(newWidth, GridUnitType.Pixel);
            }
            else
            {
                column.Width = new GridLength(0, GridUnitType.Pixel);
            }
        }

        /// <summary>
        /// Star weight for a column; negative and NaN values become 0.
        /// </summary>
        internal void SetStarWidth(BKColumnDefinition column, double newWidth)
        {
            if (newWidth >= 0.0)
            {
                column.Width = new GridLength(newWidth, GridUnitType.Star);
            }
            else
            {
                column.Width = new GridLength(0, GridUnitType.Star);
            }
        }

        #endregion
        #region Shared Constraints internals

        /// <summary>
        /// Starting from a panel beside the horizontal splitter at splitterRow, finds the leftmost
        /// column where a panel above and a panel below start together. If a panel above starts at
        /// the reference's start column, that column is returned; otherwise a panel above that
        /// starts further left but covers it becomes the reference for the search below, and the
        /// two searches alternate leftwards. With no neighbour the reference's own start column is
        /// returned.
        /// </summary>
        internal int FindFirstCommonColumnForNeighbourAbove(UIElement referencePanel, int splitterRow)
        {
            var referencePanelStartingRow = GetInitialRow(referencePanel);
            var referencePanelEndingRow = referencePanelStartingRow + GetInitialRowSpan(referencePanel) - 1;
            var referencePanelStartingColumn = GetInitialColumn(referencePanel);
            var referencePanelEndingColumn = referencePanelStartingColumn + GetInitialColumnSpan(referencePanel) - 1;

            // Always continue straight ahead until you see we are neighbours vertically
            foreach (UIElement neighbourCandidate in this.Children)
            {
                // Splitters, docking-area indicators and the reference itself are never neighbour
                // candidates; positions come from the attached initial placement, not from current
                // Grid values.
                if (ChildIsNotSplitter(neighbourCandidate) && (neighbourCandidate != referencePanel) && !(neighbourCandidate is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidate);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidate) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidate);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidate) - 1;

                    // Example with splitter row 2: reference P below at columns 2 to 3; above, Q
                    // covers columns 0 to 2 and R column 3. No panel above starts at column 2, but
                    // Q starts left of it and covers it, so the search continues below from Q, and
                    // a panel below starting at column 0 makes 0 the answer.
                    if (neighbourEndingRow + 1 == splitterRow  // neighbourEndingRow = (splitterRow - 1)
                        && neighbourStartingColumn == referencePanelStartingColumn)
                    {
                        return referencePanelStartingColumn;
                    }
                }
            }
            // Else Query for a neighbour which is a corner case; then recurse with it at the end when you find it
            foreach (UIElement neighbourCandidateCornerCase in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidateCornerCase) && (neighbourCandidateCornerCase != referencePanel) && !(neighbourCandidateCornerCase is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidateCornerCase);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidateCornerCase) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidateCornerCase);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidateCornerCase) - 1;

                    if (neighbourEndingRow + 1 == splitterRow  // neighbourEndingRow = (splitterRow - 1)
                        && neighbourStartingColumn < referencePanelStartingColumn
                        && neighbourEndingColumn >= referencePanelStartingColumn)
                    {
                        return FindFirstCommonColumnForNeighbourBelow(neighbourCandidateCornerCase, splitterRow);
                    }
                }
            }
            return referencePanelStartingColumn;
        }

        /// <summary>
        /// Mirror of FindFirstCommonColumnForNeighbourAbove: looks below the splitter for a panel
        /// starting at the reference's start column, else for one starting further left and
        /// covering it, then continues above from that panel.
        /// </summary>
        internal int FindFirstCommonColumnForNeighbourBelow(UIElement referencePanel, int splitterRow)
        {
            var referencePanelStartingRow = GetInitialRow(referencePanel);
            var referencePanelEndingRow = referencePanelStartingRow + GetInitialRowSpan(referencePanel) - 1;
            var referencePanelStartingColumn = GetInitialColumn(referencePanel);
            var referencePanelEndingColumn = referencePanelStartingColumn + GetInitialColumnSpan(referencePanel) - 1;

            // Always continue straight below until you see we are neighbours vertically
            foreach (UIElement neighbourCandidate in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidate) && (neighbourCandidate != referencePanel) && !(neighbourCandidate is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidate);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidate) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidate);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidate) - 1;

                    // Below the splitter means an initial start row of splitterRow + 1.
                    if (neighbourStartingRow == splitterRow + 1
                        && neighbourStartingColumn == referencePanelStartingColumn)
                    {
                        return referencePanelStartingColumn;
                    }
                }
            }
            // Else Query for a neighbour which is a corner case; then recurse with it at the end when you find it
            foreach (UIElement neighbourCandidateCornerCase in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidateCornerCase) && (neighbourCandidateCornerCase != referencePanel) && !(neighbourCandidateCornerCase is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidateCornerCase);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidateCornerCase) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidateCornerCase);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidateCornerCase) - 1;

                    if (neighbourStartingRow == splitterRow + 1
                        && neighbourStartingColumn < referencePanelStartingColumn
                        && neighbourEndingColumn >= referencePanelStartingColumn)
                    {
                        return FindFirstCommonColumnForNeighbourAbove(neighbourCandidateCornerCase, splitterRow);
                    }
                }
            }
            return referencePanelStartingColumn;
        }

        /// <summary>
        /// Right-end counterpart of the first-column searches: returns the rightmost column where a
        /// panel above the splitter and the reference end together, moving to a panel above that
        /// extends further right and continuing the search below from it.
        /// </summary>
        internal int FindLastCommonColumnForNeighbourAbove(UIElement referencePanel, int splitterRow)
        {
            var referencePanelStartingRow = GetInitialRow(referencePanel);
            var referencePanelEndingRow = referencePanelStartingRow + GetInitialRowSpan(referencePanel) - 1;
            var referencePanelStartingColumn = GetInitialColumn(referencePanel);
            var referencePanelEndingColumn = referencePanelStartingColumn + GetInitialColumnSpan(referencePanel) - 1;

            foreach (UIElement neighbourCandidate in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidate) && (neighbourCandidate != referencePanel) && !(neighbourCandidate is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidate);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidate) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidate);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidate) - 1;

                    // Straight match: a panel above the splitter ending at the same column as the
                    // reference.
                    if ((neighbourEndingRow + 1 == splitterRow) // neighbourEndingRow = (splitterRow - 1)
                        && neighbourEndingColumn == referencePanelEndingColumn)
                    {
                        return referencePanelEndingColumn;
                    }
                }
            }

            // Else Query for a neighbour which is a corner case; then recurse with it at the end when you find it
            foreach (UIElement neighbourCandidateCornerCase in this.Children)  // comment this and it will not recurse.
            {
                if (ChildIsNotSplitter(neighbourCandidateCornerCase) && (neighbourCandidateCornerCase != referencePanel) && !(neighbourCandidateCornerCase is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidateCornerCase);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidateCornerCase) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidateCornerCase);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidateCornerCase) - 1;

                    // Corner case: a panel above that covers the reference's end column and
                    // extends past it. Example: the reference ends at column 3 and a panel above
                    // spans 2 to 5, so the search looks below for a panel ending at column 5.
                    if (neighbourEndingRow + 1 == splitterRow
                        && neighbourStartingColumn <= referencePanelEndingColumn
                        && neighbourEndingColumn > referencePanelEndingColumn)
                    {
                        return FindLastCommonColumnForNeighbourBelow(neighbourCandidateCornerCase, splitterRow);
                    }
                }
            }
            return referencePanelEndingColumn;
        }

        /// <summary>
        /// Mirror of FindLastCommonColumnForNeighbourAbove, looking below the splitter first and
        /// continuing above.
        /// </summary>
        internal int FindLastCommonColumnForNeighbourBelow(UIElement referencePanel, int splitterRow)
        {
            var referencePanelStartingRow = GetInitialRow(referencePanel);
            var referencePanelEndingRow = referencePanelStartingRow + GetInitialRowSpan(referencePanel) - 1;
            var referencePanelStartingColumn = GetInitialColumn(referencePanel);
            var referencePanelEndingColumn = referencePanelStartingColumn + GetInitialColumnSpan(referencePanel) - 1;

            // Always continue straight below until you see we are neighbours vertically
            foreach (UIElement neighbourCandidate in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidate) && (neighbourCandidate != referencePanel) && !(neighbourCandidate is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidate);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidate) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidate);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidate) - 1;

                    if (neighbourStartingRow == splitterRow + 1
                        && neighbourEndingColumn == referencePanelEndingColumn)
                    {
                        return referencePanelEndingColumn;
                    }
                }
            }
            // Else Query for a neighbour which is a corner case; then recurse with it at the end when you find it
            foreach (UIElement neighbourCandidate in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidate) && (neighbourCandidate != referencePanel) && !(neighbourCandidate is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidate);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidate) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidate);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidate) - 1;

                    if (neighbourStartingRow == splitterRow + 1
                        && neighbourStartingColumn <= referencePanelEndingColumn
                        && neighbourEndingColumn > referencePanelEndingColumn)
                    {
                        return FindLastCommonColumnForNeighbourAbove(neighbourCandidate, splitterRow);
                    }
                }
            }
            return referencePanelEndingColumn;
        }

        /// <summary>
        /// Vertical-splitter analogue of the column searches: from a reference panel beside the
        /// splitter column, finds the topmost row where a panel on the left and a panel on the
        /// right start together, alternating with FindFirstCommonRowForNeighbourRight as it moves
        /// up. The reference's start row is returned when no neighbour decides it.
        /// </summary>
        internal int FindFirstCommonRowForNeighbourLeft(UIElement referencePanel, int splitterColumn)
        {
            var referencePanelStartingRow = GetInitialRow(referencePanel);
            var referencePanelEndingRow = referencePanelStartingRow + GetInitialRowSpan(referencePanel) - 1;
            var referencePanelStartingColumn = GetInitialColumn(referencePanel);
            var referencePanelEndingColumn = referencePanelStartingColumn + GetInitialColumnSpan(referencePanel) - 1;

            // Always continue straight ahead until you see we are neighbours vertically
            foreach (UIElement neighbourCandidate in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidate) && (neighbourCandidate != referencePanel) && !(neighbourCandidate is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidate);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidate) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidate);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidate) - 1;

                    // Example with splitter column 2: the reference covers rows 3 to 4 on the
                    // right; on the left, a panel spans rows 1 to 4. It does not start at row 3
                    // but covers it, so the search continues on the right from that panel, looking
                    // for one starting at row 1.
                    if (neighbourEndingColumn + 1 == splitterColumn  // neighbourEndingColumn = (splitterColumn - 1)
                        && neighbourStartingRow == referencePanelStartingRow)
                    {
                        return referencePanelStartingRow;
                    }
                }
            }
            // else switch to the only other case and start over: need to seek new neighbour containing the current referencePanelStartingRow even if it is not spanning entirely (check also start)
            foreach (UIElement neighbourCandidateCornerCase in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidateCornerCase) && (neighbourCandidateCornerCase != referencePanel) && !(neighbourCandidateCornerCase is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidateCornerCase);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidateCornerCase) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidateCornerCase);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidateCornerCase) - 1;

                    // Corner case: a left panel that starts above the reference's start row and
                    // covers it.
                    if (neighbourEndingColumn + 1 == splitterColumn
                        && neighbourStartingRow < referencePanelStartingRow
                        && neighbourEndingRow >= referencePanelStartingRow)
                    {
                        return FindFirstCommonRowForNeighbourRight(neighbourCandidateCornerCase, splitterColumn);
                    }
                }
            }
            return referencePanelStartingRow;
        }

        /// <summary>
        /// Mirror of FindFirstCommonRowForNeighbourLeft, looking to the right of the splitter, at
        /// an initial start column of splitterColumn + 1, and continuing on the left.
        /// </summary>
        internal int FindFirstCommonRowForNeighbourRight(UIElement referencePanel, int splitterColumn)
        {
            var referencePanelStartingRow = GetInitialRow(referencePanel);
            var referencePanelEndingRow = referencePanelStartingRow + GetInitialRowSpan(referencePanel) - 1;
            var referencePanelStartingColumn = GetInitialColumn(referencePanel);
            var referencePanelEndingColumn = referencePanelStartingColumn + GetInitialColumnSpan(referencePanel) - 1;

            // Always continue straight ahead until you see we are neighbours vertically
            foreach (UIElement neighbourCandidate in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidate) && (neighbourCandidate != referencePanel) && !(neighbourCandidate is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidate);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidate) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidate);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidate) - 1;

                    if (neighbourStartingColumn == splitterColumn + 1  // neighbourStartingColumn = (splitterRow + 1)
                        && neighbourStartingRow == referencePanelStartingRow)
                    {
                        return referencePanelStartingRow;
                    }
                }
            }
            // else switch to the only other case and start over: need to seek new neighbour containing the current referencePanelStartingRow even if it is not spanning entirely (check also end)
            foreach (UIElement neighbourCandidateCornerCase in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidateCornerCase) && (neighbourCandidateCornerCase != referencePanel) && !(neighbourCandidateCornerCase is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidateCornerCase);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidateCornerCase) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidateCornerCase);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidateCornerCase) - 1;

                    // Corner case on the right: a panel starting above the reference's start row
                    // and covering it; the search continues on the left from that panel.
                    if (neighbourStartingColumn == splitterColumn + 1
                        && neighbourStartingRow < referencePanelStartingRow
                        && neighbourEndingRow >= referencePanelStartingRow)
                    {
                        return FindFirstCommonRowForNeighbourLeft(neighbourCandidateCornerCase, splitterColumn);
                    }
                }
            }
            return referencePanelStartingRow;
        }

        /// <summary>
        /// Finds the bottom row where panels on both sides of a vertical splitter end together,
        /// starting on the left and alternating with FindLastCommonRowForNeighbourRight when a left
        /// panel covers the reference's end row and extends below it.
        /// </summary>
        internal int FindLastCommonRowForNeighbourLeft(UIElement referencePanel, int splitterColumn)
        {
            var referencePanelStartingRow = GetInitialRow(referencePanel);
            var referencePanelEndingRow = referencePanelStartingRow + GetInitialRowSpan(referencePanel) - 1;
            var referencePanelStartingColumn = GetInitialColumn(referencePanel);
            var referencePanelEndingColumn = referencePanelStartingColumn + GetInitialColumnSpan(referencePanel) - 1;

            foreach (UIElement neighbourCandidate in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidate) && (neighbourCandidate != referencePanel) && !(neighbourCandidate is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidate);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidate) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidate);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidate) - 1;

                    if (neighbourEndingColumn + 1 == splitterColumn  // neighbourEndingColumn= (splitterColumn - 1)
                        && neighbourEndingRow == referencePanelEndingRow)
                    {
                        return referencePanelEndingRow;
                    }
                }
            }

            // Else Query for a neighbour which is a corner case; then recurse with it at the end when you find it
            foreach (UIElement neighbourCandidateCornerCase in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidateCornerCase) && (neighbourCandidateCornerCase != referencePanel) && !(neighbourCandidateCornerCase is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidateCornerCase);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidateCornerCase) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidateCornerCase);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidateCornerCase) - 1;

                    // Corner case: a left panel that covers the reference's end row and extends
                    // below it; the search continues on the right from that panel.
                    if (neighbourEndingColumn + 1 == splitterColumn
                        && neighbourStartingRow <= referencePanelEndingRow
                        && neighbourEndingRow > referencePanelEndingRow)
                    {
                        return FindLastCommonRowForNeighbourRight(neighbourCandidateCornerCase, splitterColumn);
                    }
                }
            }
            return referencePanelEndingRow;
        }

        /// <summary>
        /// Mirror of FindLastCommonRowForNeighbourLeft, checking panels whose initial start column
        /// is splitterColumn + 1.
        /// </summary>
        internal int FindLastCommonRowForNeighbourRight(UIElement referencePanel, int splitterColumn)
        {
            var referencePanelStartingRow = GetInitialRow(referencePanel);
            var referencePanelEndingRow = referencePanelStartingRow + GetInitialRowSpan(referencePanel) - 1;
            var referencePanelStartingColumn = GetInitialColumn(referencePanel);
            var referencePanelEndingColumn = referencePanelStartingColumn + GetInitialColumnSpan(referencePanel) - 1;

            foreach (UIElement neighbourCandidate in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidate) && (neighbourCandidate != referencePanel) && !(neighbourCandidate is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidate);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidate) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidate);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidate) - 1;

                    if (neighbourStartingColumn == splitterColumn + 1
                        && neighbourEndingRow == referencePanelEndingRow)
                    {
                        return referencePanelEndingRow;
                    }
                }
            }
            // else switch to the only other case and start over: no neighbour spanning our referencePanelEndingRow so far so seek only containing neighbour
            foreach (UIElement neighbourCandidateCornerCase in this.Children)
            {
                if (ChildIsNotSplitter(neighbourCandidateCornerCase) && (neighbourCandidateCornerCase != referencePanel)&& !(neighbourCandidateCornerCase is BKDockingAreaIndicator))
                {
                    var neighbourStartingRow = GetInitialRow(neighbourCandidateCornerCase);
                    var neighbourEndingRow = neighbourStartingRow + GetInitialRowSpan(neighbourCandidateCornerCase) - 1;
                    var neighbourStartingColumn = GetInitialColumn(neighbourCandidateCornerCase);
                    var neighbourEndingColumn = neighbourStartingColumn + GetInitialColumnSpan(neighbourCandidateCornerCase) - 1;

                    // Corner case on the right: a panel covering the reference's end row and
                    // extending below it continues the search on the left.
                    if (neighbourStartingColumn == splitterColumn + 1
                        && neighbourStartingRow <= referencePanelEndingRow
                        && neighbourEndingRow > referencePanelEndingRow)
                    {
                        return FindLastCommonRowForNeighbourLeft(neighbourCandidateCornerCase, splitterColumn);
                    }
                }
            }
            return referencePanelEndingRow;
        }

        /// <summary>
        /// Finds the first content child directly above or below the splitter cell, ending at
        /// splitterRow - 1 or starting at splitterRow + 1, whose initial columns include
        /// splitterColumn, and follows the alternating first-common-column search from it. Children
        /// are checked in Children order and the first match decides.
        /// </summary>
        internal int GetStartingConstraintColumnAlongHorizontalSplitter(int splitterColumn, int splitterRow)
        {
            foreach (UIElement panel in this.Children)
            {
                if (ChildIsNotSplitter(panel))
                {
                    var panelStartingRow = GetInitialRow(panel);
                    var panelEndingRow = panelStartingRow + GetInitialRowSpan(panel) - 1;
                    var panelStartingColumn = GetInitialColumn(panel);
                    var panelEndingColumn = panelStartingColumn + GetInitialColumnSpan(panel) - 1;

                    //   /*  CF: First Case  .........*/
                    // /* Start search by spanning panel above the splitter. */
                    if (panelEndingRow + 1 == splitterRow  //  panelEndingRow = (splitterRow -1)   
                        && panelStartingColumn <= splitterColumn && panelEndingColumn >= splitterColumn)
                    {
                        // We have found the most top right panel, its StartingColumn is the StartConstraint
                        // We need to seek the most left and bottom panel now to deduce its available width
                        // (how many columns the StartConstraint will have).
                        return FindFirstCommonColumnForNeighbourBelow(panel, splitterRow);
                    }

                    //  /*  CF: Second Case  .........*/
                    // /* Start search by spanning panel below the splitter. */
                    else if (panelStartingRow == splitterRow + 1
                        && panelStartingColumn <= splitterColumn && panelEndingColumn >= splitterColumn)
                    {
                        // We have found the most bottom left panel, its StartingColumn is the StartConstraint
                        // We need to seek the most left and top panel now to deduce its available width
                        // (how many columns the StartConstraint will have).
                        return FindFirstCommonColumnForNeighbourAbove(panel, splitterRow);
                    }
                }
            }
            // No content child is directly above or below the splitter cell at this column, so the
            // splitter's own column is the start.
            return splitterColumn;
        }

        /// <summary>
        /// Right-end counterpart: from the first panel above or below the splitter cell that covers
        /// splitterColumn, follows the last-common-column searches to the column where the panels
        /// on both sides end together, falling back to splitterColumn.
        /// </summary>
        internal int GetEndingConstraintColumnAlongHorizontalSplitter(int splitterColumn, int splitterRow)
        {
            foreach (UIElement panel in this.Children)
            {
                if (ChildIsNotSplitter(panel))
                {
                    var panelStartingRow = GetInitialRow(panel);
                    var panelEndingRow = panelStartingRow + GetInitialRowSpan(panel) - 1;
                    var panelStartingColumn = GetInitialColumn(panel);
                    var panelEndingColumn = panelStartingColumn + GetInitialColumnSpan(panel) - 1;

                    // /* Now inverse, end search by spanning panel above the splitter. */
                    if (panelEndingRow + 1 == splitterRow  // panelEndingRow = (splitterRow -1   )
                        && panelStartingColumn <= splitterColumn && panelEndingColumn >= splitterColumn)
                    {
                        // We have found the most bottom right panel, its EndingColumn is the EndConstraint
                        // We need to seek the most right and top panel now to deduce its available width
                        // (how many columns the EndConstraint will have).
                        return FindLastCommonColumnForNeighbourBelow(panel, splitterRow);
                    }

                    // /* Now inverse, start search by spanning panel below the splitter. */
                    else if (panelStartingRow == splitterRow + 1
                        && panelStartingColumn <= splitterColumn && panelEndingColumn >= splitterColumn)
                    {
                        // We have found the most top right panel, its EndingColumn is the EndConstraint
                        // We need to seek the most right and bottom panel now to deduce its available width
                        // (how many columns the EndConstraint will have) which is the very first panel, the bottomleft most panel.
                        return FindLastCommonColumnForNeighbourAbove(panel, splitterRow);
                    }
                }
            }
            return splitterColumn;
        }

        /// <summary>
        /// Finds the top row of the run along a vertical splitter at splitterColumn: the first
        /// panel directly left or right of it covering splitterRow starts the alternating
        /// first-common-row search, and splitterRow is returned when no panel touches the splitter
        /// cell.
        /// </summary>
        internal int GetStartingConstraintRowAlongVerticalSplitter(int splitterRow, int splitterColumn)
        {
            foreach (UIElement panel in this.Children)
            {
                if (ChildIsNotSplitter(panel))
                {
                    var panelStartingRow = GetInitialRow(panel);
                    var panelEndingRow = panelStartingRow + GetInitialRowSpan(panel) - 1;
                    var panelStartingColumn = GetInitialColumn(panel);
                    var panelEndingColumn = panelStartingColumn + GetInitialColumnSpan(panel) - 1;

                    // /* First Case - assuming panel is to the left of the splitter. */
                    if (panelEndingColumn + 1 == splitterColumn  //   panelEndingColumn = (splitterColumn - 1)
                        && panelStartingRow <= splitterRow && panelEndingRow >= splitterRow)
                    {
                        // We have found the most left bottom panel, its StartingRow is the StartConstraint
                        // We need to seek the most top right panel now to deduce its available height
                        // (how many rows the StartConstraint will have) which is the very first panel, the topleft most panel.
                        return FindFirstCommonRowForNeighbourRight(panel, splitterColumn);
                    }
                    // /* Second Case - assuming panel is to the right of the splitter. */
                    else if (panelStartingColumn == splitterColumn + 1
                        && panelStartingRow <= splitterRow && panelEndingRow >= splitterRow)
                    {
                        // We have found the most right top panel, its StartingRow is the StartConstraint
                        // We need to seek the most right and bottom panel now to deduce its available height
                        // (how many columns the StartConstraint will have).
                        return FindFirstCommonRowForNeighbourLeft(panel, splitterColumn);
                    }
                }
            }
            return splitterRow;
        }

        /// <summary>
        /// Bottom-row counterpart using the last-common-row searches, falling back to splitterRow.
        /// </summary>
        internal int GetEndingConstraintRowAlongVerticalSplitter(int splitterRow, int splitterColumn)
        {
            int ret = splitterRow;
            foreach (UIElement panel in this.Children)
            {
                if (ChildIsNotSplitter(panel))
                {
                    var panelStartingRow = GetInitialRow(panel);
                    var panelEndingRow = panelStartingRow + GetInitialRowSpan(panel) - 1;
                    var panelStartingColumn = GetInitialColumn(panel);
                    var panelEndingColumn = panelStartingColumn + GetInitialColumnSpan(panel) - 1;

                    // /* First Case - assuming panel is to the left of the splitter. */
                    if (panelEndingColumn + 1 == splitterColumn  //  panelEndingColumn = (splitterColumn - 1)
                        && panelStartingRow <= splitterRow && panelEndingRow >= splitterRow)
                    {
                        // We have found the most left bottom panel, its StartingRow is the StartConstraint
                        // We need to seek the most top right panel now to deduce its available heigth
                        // (how many rows the EndConstraint will have) which is the very first panel, the topleft most panel.
                        return FindLastCommonRowForNeighbourRight(panel, splitterColumn);
                    }

                    // /* Second Case - assuming panel is to the right of the splitter. */
                    else if (panelStartingColumn == splitterColumn + 1
                        && panelStartingRow <= splitterRow && panelEndingRow >= splitterRow)
                    {
                        // We have found the most left bottom panel, its EndingRow is the EndConstraint
                        // We need to seek the most right and bottom panel now to deduce its available heigth
                        // (how many rows the EndConstraint will have).
                        return FindLastCommonRowForNeighbourLeft(panel, splitterColumn);
                    }
                }
            }
            return ret;
        }

        #endregion
        #region Helpers to handle column and row splitters in series / repeated columns and rows

        /// <summary>
        /// Looks for another GridSplitter child in the same current column whose rows end directly
        /// before this splitter or one row earlier, or begin directly after it or one row later;
        /// orientation is not checked. Example: a splitter at row 4 with span 1 counts neighbours
        /// at rows 2, 3, 5 or 6, each with span 1, as adjacent.
        /// </summary>
        internal bool HasAdjacentVerticalSplitters(UIElement splitter)
        {
            var splitterRow = Grid.GetRow(splitter);
            var splitterRowSpan = Grid.GetRowSpan(splitter);
            var splitterColumn = Grid.GetColumn(splitter);

            foreach (UIElement neighbourSplitter in Children)
            {
                if (neighbourSplitter is GridSplitter && neighbourSplitter != splitter)
                {
                    var neighbourSplitterRow = Grid.GetRow(neighbourSplitter);
                    var neighbourSplitterRowSpan = Grid.GetRowSpan(neighbourSplitter);

                    // Only the current Grid.Column is compared, so a splitter spanning several
                    // columns is matched by its first one.
                    if (Grid.GetColumn(neighbourSplitter) == splitterColumn)
                    {
                        if ((neighbourSplitterRow + neighbourSplitterRowSpan == splitterRow - 1) // this.PreviousInTabOrder  
                        || (neighbourSplitterRow + neighbourSplitterRowSpan == splitterRow) ///  = this  and not BKGridSplitter.GetStartConstraint(this))
                        || (splitterRow + splitterRowSpan == neighbourSplitterRow - 1) // this.NextInTabOrder
                        || (splitterRow + splitterRowSpan == neighbourSplitterRow)) //  = this == BKGridSplitter.GetEndConstraint(this))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Column counterpart: another GridSplitter child in the same row whose columns end at or
        /// one before this splitter's start, or begin at or one after its end; orientation is not
        /// checked.
        /// </summary>
        internal bool HasAdjacentHorizontalSplitters(UIElement splitter)
        {
            var splitterRow = Grid.GetRow(splitter);
            var splitterColumn = Grid.GetColumn(splitter);
            var splitterColumnSpan = Grid.GetColumnSpan(splitter);

            foreach (UIElement neighbourSplitter in Children)
            {
                if (neighbourSplitter is GridSplitter && neighbourSplitter != splitter)
                {
                    var neighbourSplitterRow = Grid.GetRow(neighbourSplitter);
                    var neighbourSplitterColumn = Grid.GetColumn(neighbourSplitter);
                    var neighbourSplitterColumnSpan = Grid.GetColumnSpan(neighbourSplitter);

                    if (neighbourSplitterRow == splitterRow)
                    {
                        if ((neighbourSplitterColumn + neighbourSplitterColumnSpan == splitterColumn - 1) // this.PreviousInTabOrder
                        || (neighbourSplitterColumn + neighbourSplitterColumnSpan == splitterColumn) ///  = this  and not BKGridSplitter.GetStartConstraint(this))
                        || (splitterColumn + splitterColumnSpan == neighbourSplitterColumn - 1) // this.NextInTabOrder
                        || (splitterColumn + splitterColumnSpan == neighbourSplitterColumn)) //  = this == BKGridSplitter.GetEndConstraint(this))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True for a splitter column, or when some content child starts at columnIndex with an
        /// initial span of exactly 1; a child reaching columnIndex from further left, or wider than
        /// one column, does not count. ColumnDefinitions is indexed directly, so columnIndex must
        /// be in range.
        /// </summary>
        internal bool HasSingleColumnChild(int columnIndex)
        {
            var col = ColumnDefinitions[columnIndex] as BKColumnDefinition;
            if (col != null && col.IsSplitter)
            {
                return true;
            }
            else if (col != null)
            {
                foreach (UIElement child in this.Children)
                {
                    // Compares the attached initial column and span, not the current Grid.Column.
                    if (ChildIsNotSplitter(child) && GetInitialColumn(child) == columnIndex && GetInitialColumnSpan(child) == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Row counterpart: true for a splitter row or when a content child starts at rowIndex with
        /// an initial span of 1.
        /// </summary>
        internal bool HasSingleRowChild(int rowIndex)
        {
            var row = RowDefinitions[rowIndex] as BKRowDefinition;
            if (row != null && row.IsSplitter)
            {
                return true;
            }
            else if (row != null)
            {
                foreach (UIElement child in this.Children)
                {
                    if (ChildIsNotSplitter(child) && GetInitialRow(child) == rowIndex && GetInitialRowSpan(child) == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Any other GridSplitter child whose current Grid.Column matches counts, whatever its
        /// orientation or rows.
        /// </summary>
        internal bool HasVerticalSplittersInSameColumn(UIElement splitter)
        {
            var column = Grid.GetColumn(splitter);
            foreach (UIElement siblingSplitter in this.Children)
            {
                if ((siblingSplitter is GridSplitter) && (siblingSplitter != splitter) && (Grid.GetColumn(siblingSplitter) == column))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Row counterpart, matching on the current Grid.Row.
        /// </summary>
        internal bool HasHorizontalSplittersInSameRow(UIElement splitter)
        {
            var row = Grid.GetRow(splitter);
            foreach (UIElement siblingSplitter in this.Children)
            {
                if ((siblingSplitter is GridSplitter) && (siblingSplitter != splitter) && (Grid.GetRow(siblingSplitter) == row))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Treats GridSplitter children and cross-point splitters as splitters; docking-area
        /// indicators pass this test, so the neighbour searches exclude them separately.
        /// </summary>
        internal bool ChildIsNotSplitter(UIElement child)
        {
            // both kinds of splitter children should be ignored when testing fo shared constraints.
            if (child is GridSplitter || child is BKCrossPointGridSplitter)
            {
                return false;
            }
            return true;
        }

    }
}
