/*
 * Lays out one row of a property list around a hosted editor, with the row's name, unit, lock and
 * favorites parts coming from the control template. When the row loads, it walks up the visual
 * tree to the enclosing BKPropertyGroupExpander and BKPropertiesPanel. From them it binds its
 * group expansion, popup state, favorites edit mode and filter string. MeasureOverride records the
 * layout constraint, and later size changes call CheckColumnWidth, which narrows the name column
 * and shows the full name as a tooltip when space runs short. Keyboard focus binds the panel's
 * description headline and body to this row, and those bindings are cleared when focus leaves or
 * visibility changes. MatchesFilter is recomputed on name or filter changes by a case-insensitive
 * substring test against the name and tags.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Most state lives in dependency properties so the template and the ancestor bindings made in
    /// BKPropertyItem_Loaded can drive it; the private fields at the end only cache template parts
    /// and layout state.
    /// </summary>
    public class BKPropertyItem : ContentControl
    {

        #region Bindable properties and events

        /// <summary>
        /// The four shared group name properties only hold strings with distinct defaults; no code
        /// in this class reads them, so their use rests with whatever binds to them.
        /// </summary>
        public static readonly DependencyProperty SharedGroupNamePropertyNameColumnProperty = DependencyProperty.Register("SharedGroupNamePropertyNameColumn", typeof(string), typeof(BKPropertyItem), new PropertyMetadata("PropertyNameColumn"));
        public string SharedGroupNamePropertyNameColumn
        {
            get { return (string)GetValue(SharedGroupNamePropertyNameColumnProperty); }
            set { SetValue(SharedGroupNamePropertyNameColumnProperty, value); }
        }

        public static readonly DependencyProperty SharedGroupNameUnitColumnProperty = DependencyProperty.Register("SharedGroupNameUnitColumn", typeof(string), typeof(BKPropertyItem), new PropertyMetadata("UnitColumn"));
        public string SharedGroupNameUnitColumn
        {
            get { return (string)GetValue(SharedGroupNameUnitColumnProperty); }
            set { SetValue(SharedGroupNameUnitColumnProperty, value); }
        }

        public static readonly DependencyProperty SharedGroupNameEditableColumnProperty = DependencyProperty.Register("SharedGroupNameEditableColumn", typeof(string), typeof(BKPropertyItem), new PropertyMetadata("LockToggleButtonColumn"));
        public string SharedGroupNameEditableColumn
        {
            get { return (string)GetValue(SharedGroupNameEditableColumnProperty); }
            set { SetValue(SharedGroupNameEditableColumnProperty, value); }
        }

        public static readonly DependencyProperty SharedGroupNameFavoritesColumnProperty = DependencyProperty.Register("SharedGroupNameFavoritesColumn", typeof(string), typeof(BKPropertyItem), new PropertyMetadata("FavoritesToggleButtonColumn"));
        public string SharedGroupNameFavoritesColumn
        {
            get { return (string)GetValue(SharedGroupNameFavoritesColumnProperty); }
            set { SetValue(SharedGroupNameFavoritesColumnProperty, value); }
        }

        /// <summary>
        /// Public minimum for the editor column. CheckColumnWidth copies it into
        /// ContentColumnMinWidth unless the name column gets too narrow.
        /// </summary>
        public static readonly DependencyProperty ContentMinWidthProperty = DependencyProperty.Register("ContentMinWidth", typeof(double), typeof(BKPropertyItem), new PropertyMetadata(130.0));
        public double ContentMinWidth
        {
            get { return (double)GetValue(ContentMinWidthProperty); }
            set { SetValue(ContentMinWidthProperty, value); }
        }

        /// <summary>
        /// Effective editor-column minimum. It is written only by CheckColumnWidth, which sets it
        /// to ContentMinWidth or to 32 when space is very tight.
        /// </summary>
        internal static readonly DependencyProperty ContentColumnMinWidthProperty = DependencyProperty.Register("ContentColumnMinWidth", typeof(double), typeof(BKPropertyItem), new PropertyMetadata(130.0));
        internal double ContentColumnMinWidth
        {
            get { return (double)GetValue(ContentColumnMinWidthProperty); }
            set { SetValue(ContentColumnMinWidthProperty, value); }
        }

        public static readonly DependencyProperty PropertyNameProperty = DependencyProperty.Register("PropertyName", typeof(string), typeof(BKPropertyItem), new PropertyMetadata("", OnPropertyNamePropertyChanged));
        /// <summary>
        /// Shared by PropertyName and PropertyDescription. Before Loaded it does nothing, so
        /// MatchesFilter keeps its default of true until a later change.
        /// </summary>
        private static void OnPropertyNamePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKPropertyItem _this = d as BKPropertyItem;
            if (_this != null && _this.IsLoaded)
            {
                _this.ComparePropertyNameToFilter();
            }
        }
        public string PropertyName
        {
            get { return (string)GetValue(PropertyNameProperty); }
            set { SetValue(PropertyNameProperty, value); }
        }

        public static readonly DependencyProperty PropertyNameAutomationIdProperty = DependencyProperty.Register("PropertyNameAutomationId", typeof(string), typeof(BKPropertyItem), new PropertyMetadata(""));
        public string PropertyNameAutomationId 
        { 
            get { return (string)GetValue(PropertyNameAutomationIdProperty); }
            set { SetValue(PropertyNameAutomationIdProperty, value); }
        }

        public static readonly DependencyProperty PropertyDescriptionHeaderProperty = DependencyProperty.Register("PropertyDescriptionHeader", typeof(string), typeof(BKPropertyItem), new PropertyMetadata(""));
        public string PropertyDescriptionHeader
        {
            get { return (string)GetValue(PropertyDescriptionHeaderProperty); }
            set { SetValue(PropertyDescriptionHeaderProperty, value); }
        }

        /// <summary>
        /// Registered with the same callback as PropertyName, so a description change also
        /// recomputes MatchesFilter, even though ComparePropertyNameToFilter never reads the
        /// description.
        /// </summary>
        public static readonly DependencyProperty PropertyDescriptionProperty = DependencyProperty.Register("PropertyDescription", typeof(string), typeof(BKPropertyItem), new PropertyMetadata("", OnPropertyNamePropertyChanged));
        public string PropertyDescription
        {
            get { return (string)GetValue(PropertyDescriptionProperty); }
            set { SetValue(PropertyDescriptionProperty, value); }
        }

        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(BKPropertyItem), new PropertyMetadata(""));
        public string Unit
        {
            get { return (string)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        public static readonly DependencyProperty IsLockedProperty = DependencyProperty.Register("IsLocked", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(false));
        public bool IsLocked
        {
            get { return (bool)GetValue(IsLockedProperty); }
            set { SetValue(IsLockedProperty, value); }
        }

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(false));
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Defaults to true. Once loaded, every change raises the bubbling IsFavoriteChanged event,
        /// and BKPropertyItem_Loaded also raises it once on each load, so listeners see the initial
        /// state.
        /// </summary>
        public static readonly DependencyProperty IsFavoriteProperty = DependencyProperty.Register("IsFavorite", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(true, OnIsFavoritePropertyChanged));
        private static void OnIsFavoritePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKPropertyItem _this = d as BKPropertyItem;
            if (_this != null && _this.IsLoaded)
            {
                _this.RaiseEvent(new RoutedEventArgs(BKPropertyItem.IsFavoriteChangedEvent, _this));            
            }
        }
        public bool IsFavorite
        {
            get { return (bool)GetValue(IsFavoriteProperty); }
            set { SetValue(IsFavoriteProperty, value); }
        }

        public static readonly DependencyProperty ContentSpansEntireWidthProperty = DependencyProperty.Register("ContentSpansEntireWidth", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(false));
        public bool ContentSpansEntireWidth
        {
            get { return (bool)GetValue(ContentSpansEntireWidthProperty); }
            set { SetValue(ContentSpansEntireWidthProperty, value); }
        }

        public static readonly DependencyProperty CanBeLockedProperty = DependencyProperty.Register("CanBeLocked", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(false));
        public bool CanBeLocked
        {
            get { return (bool)GetValue(CanBeLockedProperty); }
            set { SetValue(CanBeLockedProperty, value); }
        }

        public static readonly DependencyProperty CanBeReadOnlyProperty = DependencyProperty.Register("CanBeReadOnly", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(false));
        public bool CanBeReadOnly
        {
            get { return (bool)GetValue(CanBeReadOnlyProperty); }
            set { SetValue(CanBeReadOnlyProperty, value); }
        }

        public static readonly DependencyProperty IsFavoritizableProperty = DependencyProperty.Register("IsFavoritizable", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(false));
        public bool IsFavoritizable
        {
            get { return (bool)GetValue(IsFavoritizableProperty); }
            set { SetValue(IsFavoritizableProperty, value); }
        }

        /// <summary>
        /// Bound to the panel's IsInFavoritesEditMode on load. While it is true, CheckColumnWidth
        /// also subtracts the favorites column width from the space left for the name.
        /// </summary>
        public static readonly DependencyProperty EditFavoriteProperty = DependencyProperty.Register("EditFavorite", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(false, OnEditFavoritePropertyChanged));
        private static void OnEditFavoritePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKPropertyItem _this = d as BKPropertyItem;
        }
        public bool EditFavorite
        {
            get { return (bool)GetValue(EditFavoriteProperty); }
            set { SetValue(EditFavoriteProperty, value); }
        }

        /// <summary>
        /// Filled from the panel's FilterString through a binding set in BKPropertyItem_Loaded;
        /// each change re-runs the filter comparison once the item is loaded.
        /// </summary>
        public static readonly DependencyProperty FilterStringProperty = DependencyProperty.Register("FilterString", typeof(string), typeof(BKPropertyItem), new PropertyMetadata("", OnFilterStringPropertyChanged));
        private static void OnFilterStringPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKPropertyItem _this = d as BKPropertyItem;
            if (_this != null && _this.IsLoaded)
            {
                _this.ComparePropertyNameToFilter();
            }
        }
        public string FilterString
        {
            get { return (string)GetValue(FilterStringProperty); }
            set { SetValue(FilterStringProperty, value); }
        }

        /// <summary>
        /// Has no change callback, so changing only the tags leaves MatchesFilter stale until the
        /// name, description or filter string changes.
        /// </summary>
        public static readonly DependencyProperty FilterTagsProperty = DependencyProperty.Register("FilterTags", typeof(string), typeof(BKPropertyItem), new PropertyMetadata(""));
        public string FilterTags
        {
            get { return (string)GetValue(FilterTagsProperty); }
            set { SetValue(FilterTagsProperty, value); }
        }

        /// <summary>
        /// Starts true, so every item counts as matching until ComparePropertyNameToFilter runs.
        /// </summary>
        public static readonly DependencyProperty MatchesFilterProperty = DependencyProperty.Register("MatchesFilter", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(true));
        public bool MatchesFilter
        {
            get { return (bool)GetValue(MatchesFilterProperty); }
            set { SetValue(MatchesFilterProperty, value); }
        }

        public static readonly DependencyProperty IsVisibleInContextProperty = DependencyProperty.Register("IsVisibleInContext", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(true));
        public bool IsVisibleInContext
        {
            get { return (bool)GetValue(IsVisibleInContextProperty); }
            set { SetValue(IsVisibleInContextProperty, value); }
        }

        internal static readonly DependencyProperty IsGroupExpandedProperty = DependencyProperty.Register("IsGroupExpanded", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(true, OnIsGroupExpandedPropertyChanged));
        /// <summary>
        /// An item is hidden only when its group is both collapsed and has no open popup. For
        /// example, expanded=false with popup=false gives IsHidden=true, while expanded=false with
        /// popup=true gives false.
        /// </summary>
        private static void OnIsGroupExpandedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKPropertyItem _this = d as BKPropertyItem;
            if (!(bool)e.NewValue && !_this.IsGroupPopupOpen)
            {
                _this.IsHidden = true;
            }
            else { _this.IsHidden = false; }
        }
        internal bool IsGroupExpanded
        {
            get { return (bool)GetValue(IsGroupExpandedProperty); }
            set { SetValue(IsGroupExpandedProperty, value); }
        }

        internal static readonly DependencyProperty IsGroupPopupOpenProperty = DependencyProperty.Register("IsGroupPopupOpen", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(false, OnIsGroupPopupOpenPropertyChanged));
        /// <summary>
        /// Mirrors the expansion callback, so either property can flip IsHidden. Both read the
        /// other's current value, which keeps the result consistent whichever binding updates
        /// first.
        /// </summary>
        private static void OnIsGroupPopupOpenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKPropertyItem _this = d as BKPropertyItem;
            if (!(bool)e.NewValue && !_this.IsGroupExpanded)
            {
                _this.IsHidden = true;
            }
            else { _this.IsHidden = false; }
        }
        internal bool IsGroupPopupOpen
        {
            get { return (bool)GetValue(IsGroupPopupOpenProperty); }
            set { SetValue(IsGroupPopupOpenProperty, value); }
        }

        /// <summary>
        /// When true, all CheckColumnWidth callers skip the column check, so a collapsed group does
        /// no layout work.
        /// </summary>
        internal static readonly DependencyProperty IsHiddenProperty = DependencyProperty.Register("IsHidden", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(false));
        internal bool IsHidden
        {
            get { return (bool)GetValue(IsHiddenProperty); }
            set { SetValue(IsHiddenProperty, value); }
        }
        
        public static readonly DependencyProperty FavoriteToolTipProperty = DependencyProperty.Register("FavoriteToolTip", typeof(string), typeof(BKPropertyItem), new PropertyMetadata(null, OnFavoriteToolTipPropertyChanged));
        /// <summary>
        /// HasFavoriteToolTip is true only for a non-null value with non-whitespace content. For
        /// example, null or "   " gives false, while "Pin" gives true.
        /// </summary>
        private static void OnFavoriteToolTipPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKPropertyItem _this = d as BKPropertyItem;
            if (_this != null)
            {
                if (e.NewValue != null && ((string)e.NewValue).Trim() != "") { _this.HasFavoriteToolTip = true; }
                else { _this.HasFavoriteToolTip = false; }
            }
        }
        public string FavoriteToolTip
        {
            get { return (string)GetValue(FavoriteToolTipProperty); }
            set { SetValue(FavoriteToolTipProperty, value); }
        }

        internal static readonly DependencyProperty HasFavoriteToolTipProperty = DependencyProperty.Register("HasFavoriteToolTip", typeof(bool), typeof(BKPropertyItem), new PropertyMetadata(false));
        internal bool HasFavoriteToolTip
        {
            get { return (bool)GetValue(HasFavoriteToolTipProperty); }
            set { SetValue(HasFavoriteToolTipProperty, value); }
        }

        /// <summary>
        /// Bubbles so an ancestor can catch it from any row beneath it without subscribing to each
        /// one.
        /// </summary>
        internal static readonly RoutedEvent IsFavoriteChangedEvent = EventManager.RegisterRoutedEvent("IsFavoriteChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKPropertyItem));
        internal event RoutedEventHandler IsFavoriteChanged
        {
            add { AddHandler(IsFavoriteChangedEvent, value); }
            remove { RemoveHandler(IsFavoriteChangedEvent, value); }
        }

        /// <summary>
        /// Raised from OnVisibilityPropertyChanged after load for every Visibility change, in
        /// either direction.
        /// </summary>
        internal static readonly RoutedEvent VisibilityChangedEvent = EventManager.RegisterRoutedEvent("VisibilityChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKPropertyItem));
        internal event RoutedEventHandler VisibilityChanged
        {
            add { AddHandler(VisibilityChangedEvent, value); }
            remove { RemoveHandler(VisibilityChangedEvent, value); }
        }

        #endregion


        /// <summary>
        /// Subscribes to its own events by name through WeakEventManager. Each string must match
        /// the CLR event name exactly, or AddHandler fails at run time.
        /// </summary>
        public BKPropertyItem()
        {
            WeakEventManager<ContentControl, SizeChangedEventArgs>.AddHandler(this, "SizeChanged", new EventHandler<SizeChangedEventArgs>(PropertyItem_SizeChanged));
            WeakEventManager<ContentControl, RoutedEventArgs>.AddHandler(this, "Loaded", new EventHandler<RoutedEventArgs>(BKPropertyItem_Loaded));
            WeakEventManager<ContentControl, KeyboardFocusChangedEventArgs>.AddHandler(this, "GotKeyboardFocus", new EventHandler<KeyboardFocusChangedEventArgs>(BKPropertyItem_GotKeyboardFocus));
            WeakEventManager<ContentControl, KeyboardFocusChangedEventArgs>.AddHandler(this, "LostKeyboardFocus", new EventHandler<KeyboardFocusChangedEventArgs>(BKPropertyItem_LostKeyboardFocus));
            WeakEventManager<ContentControl, MouseButtonEventArgs>.AddHandler(this, "MouseDown", new EventHandler<MouseButtonEventArgs>(BKPropertyItem_MouseDown));
        }


        /// <summary>
        /// Points the default style key at this type so a theme style for BKPropertyItem is
        /// applied. It also adds a Visibility callback without changing the Visible default.
        /// </summary>
        static BKPropertyItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertyItem), new FrameworkPropertyMetadata(typeof(BKPropertyItem)));
            VisibilityProperty.OverrideMetadata(typeof(BKPropertyItem), new FrameworkPropertyMetadata(Visibility.Visible, OnVisibilityPropertyChanged));
        }

        /// <summary>
        /// Runs on every Loaded, so a row moved under a different expander or panel is rebound to
        /// the new ancestors.
        /// </summary>
        private void BKPropertyItem_Loaded(object sender, RoutedEventArgs e)
        {
            DependencyObject parent = sender as DependencyObject;
            // Walks up from this item until it reaches the nearest BKPropertyGroupExpander or runs
            // off the root, leaving null.
            while (parent != null && !(parent is BKPropertyGroupExpander))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            if (parent is BKPropertyGroupExpander)
            {
                // The default binding mode for these properties is one-way, so the row follows the
                // expander's state and never writes back to it.
                Binding expandBinding = new Binding();
                expandBinding.Source = parent as BKPropertyGroupExpander;
                expandBinding.Path = new PropertyPath("IsExpanded");
                SetBinding(IsGroupExpandedProperty, expandBinding);

                Binding openBinding = new Binding();
                openBinding.Source = parent as BKPropertyGroupExpander;
                openBinding.Path = new PropertyPath("IsPopupOpen");
                SetBinding(IsGroupPopupOpenProperty, openBinding);
            }

            // This search starts from the expander found above rather than from the item. When no
            // expander is an ancestor, parent is already null here, and no panel bindings are
            // made.
            while (parent != null && !(parent is BKPropertiesPanel))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            // Panel hookups happen only when AutoBindDescription is on, so without it edit mode
            // and filtering stay at their local values.
            if (parent is BKPropertiesPanel && (parent as BKPropertiesPanel).AutoBindDescription)
            {
                // A change in panel width can change the space left for the name even when this
                // row's own size is unchanged, so it also triggers the column check.
                WeakEventManager<FrameworkElement, EventArgs>.AddHandler(parent as BKPropertiesPanel, "SizeChanged",
                    new EventHandler<EventArgs>(BKPropertyPanel_SizeChanged));
                
                Binding editBinding = new Binding();
                editBinding.Source = parent as BKPropertiesPanel;
                editBinding.Path = new PropertyPath("IsInFavoritesEditMode");
                SetBinding(EditFavoriteProperty, editBinding);

                Binding filterBinding = new Binding();
                filterBinding.Source = parent as BKPropertiesPanel;
                filterBinding.Path = new PropertyPath("FilterString");
                SetBinding(FilterStringProperty, filterBinding);
            }

            RaiseEvent(new RoutedEventArgs(IsFavoriteChangedEvent, this));

            // Uses the same guard as the size handlers. A measure must already have happened,
            // because CheckColumnWidth needs currentConstraint.
            if(Visibility == Visibility.Visible && isConstraintSet && IsHidden == false && adjusting == false)
            {
                CheckColumnWidth();
            }
        }

        /// <summary>
        /// Any part may be null if the template lacks it, and every later use checks for null.
        /// Resetting maxUnitColumnWidth stops a unit width from an earlier template from carrying
        /// over.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            part_Property = GetTemplateChild("PART_Property") as ContentPresenter;
            part_PropertyName = GetTemplateChild("PART_PropertyName") as BKPropertyTextBlock;
            part_NameAndLock = GetTemplateChild("PART_NameAndLock") as DockPanel;
            part_LockButton = GetTemplateChild("PART_LockButton") as BKPropertyLockToggleButton;
            part_UnitColumn = GetTemplateChild("PART_UnitColumn") as ColumnDefinition;
            part_FavoriteColumn = GetTemplateChild("PART_FavoritesColumn") as ColumnDefinition;

            maxUnitColumnWidth = 0;

            if (Visibility == Visibility.Visible && isConstraintSet && IsHidden == false && adjusting == false)
            {
                CheckColumnWidth();
            }
        }
        
        /// <summary>
        /// Stores the available size for CheckColumnWidth. Setting isConstraintSet here opens the
        /// guard that all column checks need.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            isConstraintSet = true;
            currentConstraint = availableSize;
           
            Size measureSize = base.MeasureOverride(availableSize);

            return measureSize;
        }
        protected override Size ArrangeOverride(Size finalSize)
        {
            Size arrangeSize = base.ArrangeOverride(finalSize);

            return arrangeSize;
        }

        /// <summary>
        /// Re-runs the column check after this row's own size changes. The guard keeps it from
        /// starting while CheckColumnWidth is already running.
        /// </summary>
        private void PropertyItem_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (Visibility == Visibility.Visible && isConstraintSet && IsHidden == false && adjusting == false)
            {
                CheckColumnWidth();
            }
        }

        private void BKPropertyPanel_SizeChanged(object sender, EventArgs e)
        {
            if (Visibility == Visibility.Visible && isConstraintSet && IsHidden == false && adjusting == false)
            {
                CheckColumnWidth();
            }
        }

        /// <summary>
        /// Splits the row width. The space left for the name is the constraint minus
        /// ContentMinWidth, the widest unit column seen and the favorites column in edit mode. For
        /// example, with width 400, ContentMinWidth 130 and unit 30, 240 is left. A 150-wide name
        /// fits and stretches with no tooltip. At width 250 only 90 is left, so the name panel is
        /// fixed to 90, left-aligned, with a tooltip. At width 190 only 30 is left, which is under
        /// 40, so the editor minimum drops to 32.
        /// </summary>
        private void CheckColumnWidth()
        {
            if (IsLoaded == true && ContentSpansEntireWidth == false && Visibility == Visibility.Visible && isConstraintSet && part_NameAndLock != null && part_PropertyName != null)
            {
                // Set for the duration of the adjustment, and checked by every caller's guard, so
                // a call that arrives mid-adjustment does not start a second pass.
                adjusting = true;

                // Measures the name in a fixed font through StringSize, not in the control's
                // actual font, so the fit test is an estimate.
                double minimumPropertyNameColumnWidth = StringSize(PropertyName).Width;
                if(CanBeLocked == true && part_LockButton != null)
                {
                    // Counts the lock button only when locking is allowed, since otherwise it
                    // takes no room beside the name.
                    minimumPropertyNameColumnWidth += part_LockButton.ActualWidth;
                }

                double lockedPropertyNameColumnWidth = currentConstraint.Width - ContentMinWidth;

                if (part_UnitColumn != null)
                {
                    // Keeps the widest unit column seen since the last template apply, so rows do
                    // not reflow when a narrower unit appears.
                    if (part_UnitColumn.ActualWidth > maxUnitColumnWidth)
                    {
                        maxUnitColumnWidth = part_UnitColumn.ActualWidth;
                    }
                    lockedPropertyNameColumnWidth -= maxUnitColumnWidth;
                }

                if (EditFavorite == true && part_FavoriteColumn != null)
                {
                    lockedPropertyNameColumnWidth -= part_FavoriteColumn.ActualWidth;
                }

                // Below 40 pixels for the name, the editor minimum is reduced instead, and the
                // name panel's width and tooltip are left as they were.
                if (lockedPropertyNameColumnWidth < 40)
                {
                    // Only lowers the minimum when ContentMinWidth exceeds 32. A smaller
                    // configured minimum is left as it is, and the check against 32 avoids
                    // rewriting an equal value.
                    if (ContentMinWidth > 32 && ContentColumnMinWidth != 32)
                    {
                        ContentColumnMinWidth = 32;
                    }
                }
                else if (lockedPropertyNameColumnWidth < minimumPropertyNameColumnWidth)
                {
                    if (ContentColumnMinWidth != ContentMinWidth)
                    {
                        ContentColumnMinWidth = ContentMinWidth;
                    }
                    part_NameAndLock.Visibility = Visibility.Visible;
                    part_NameAndLock.HorizontalAlignment = HorizontalAlignment.Left;
                    // Fixing the width clips the name, and the tooltip then shows the full text.
                    part_NameAndLock.Width = lockedPropertyNameColumnWidth;
                    part_PropertyName.ToolTip = PropertyName;
                }
                else
                {
                    if (ContentColumnMinWidth != ContentMinWidth)
                    {
                        ContentColumnMinWidth = ContentMinWidth;
                    }
                    part_NameAndLock.Visibility = Visibility.Visible;
                    part_NameAndLock.HorizontalAlignment = HorizontalAlignment.Stretch;
                    // NaN returns the panel to automatic sizing, undoing a fixed width set by the
                    // branch above.
                    part_NameAndLock.Width = Double.NaN;
                    part_PropertyName.ToolTip = null;
                }

                adjusting = false;
                return;
            }
            else
            {
                // Rows whose content spans the full width skip the split but still restore the
                // editor minimum, in case it was lowered to 32 earlier.
                if (ContentSpansEntireWidth == true && ContentColumnMinWidth != ContentMinWidth)
                { 
                    ContentColumnMinWidth = ContentMinWidth; 
                }
            }
        }

        /// <summary>
        /// A click on the row's label area moves focus into the editor. This only happens when
        /// focus is not already inside the row, so clicking within an editor that already has focus
        /// does nothing here.
        /// </summary>
        private void BKPropertyItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IsKeyboardFocusWithin == false)
            {
                if (part_Property != null)
                {
                    // The presenter stays non-focusable unless the disabled-child branch below
                    // needs it as a focus target; LostKeyboardFocus sets it back to false.
                    part_Property.Focusable = false;

                    FrameworkElement focusableChild = FocusableChild(part_Property);
                    // FocusableChild does not test IsEnabled, so the enabled state is checked
                    // here. An enabled child is focused directly.
                    if (focusableChild != null && focusableChild.Focusable == true && focusableChild.Visibility == Visibility.Visible && focusableChild.IsEnabled == true)
                    {
                        // Add a delay, so the GotKeyboardFocus event can be caught and the linking with the description panel can take place succesfully
                        Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(delegate ()
                        {
                            focusableChild.Focus();
                        }));
                    }
                    else if (focusableChild != null && focusableChild.Focusable == true && focusableChild.Visibility == Visibility.Visible && focusableChild.IsEnabled == false)
                    {
                        part_Property.Focusable = true;

                        // Add a delay, so the GotKeyboardFocus event can be caught and the linking with the description panel can take place succesfully
                        Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(delegate ()
                        {
                            part_Property.Focus();
                        }));
                    }
                }
                else
                {
                    // With no PART_Property in the template, the row itself takes focus.
                    Keyboard.Focus(this);
                }
            }
        }
        /// <summary>
        /// Depth-first, pre-order search for the first visible, focusable FrameworkElement below
        /// parent, not counting parent itself. Hidden or collapsed branches and
        /// non-FrameworkElement children are skipped along with their subtrees, and it returns null
        /// when nothing qualifies.
        /// </summary>
        private FrameworkElement FocusableChild(FrameworkElement parent)
        {
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                FrameworkElement child = VisualTreeHelper.GetChild(parent, i) as FrameworkElement;
                if (child != null && child.Visibility == Visibility.Visible && child.Focusable == true)
                {
                    return child;
                }
                else if (child != null && child.Visibility == Visibility.Visible)
                {
                    FrameworkElement focusableGrandchild = FocusableChild(child);
                    if (focusableGrandchild != null)
                    {
                        return focusableGrandchild;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// GotKeyboardFocus bubbles, so focus landing on any descendant editor also runs this
        /// handler.
        /// </summary>
        private void BKPropertyItem_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            DependencyObject parent = sender as DependencyObject;
            while (parent != null && !(parent is BKPropertiesPanel))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            // Binding instead of copying means later edits to this row's description or header
            // reach the panel while the row has focus. Setting the binding replaces the one left
            // by the previously focused row.
            if (parent is BKPropertiesPanel && (parent as BKPropertiesPanel).AutoBindDescription)
            {
                Binding descriptionBodyBinding = new Binding();
                descriptionBodyBinding.Source = this;
                descriptionBodyBinding.Path = new PropertyPath("PropertyDescription");
                (parent as BKPropertiesPanel).SetBinding(BKPropertiesPanel.DescriptionBodyProperty, descriptionBodyBinding);

                Binding descriptionHeadlineBinding = new Binding();
                descriptionHeadlineBinding.Source = this;
                descriptionHeadlineBinding.Path = new PropertyPath("PropertyDescriptionHeader");
                (parent as BKPropertiesPanel).SetBinding(BKPropertiesPanel.DescriptionHeadlineProperty, descriptionHeadlineBinding);
            }
        }

        private void BKPropertyItem_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Moving focus between controls inside the same row also raises this bubbling event.
            // The IsKeyboardFocusWithin check keeps the description in place in that case.
            if (IsKeyboardFocusWithin == false)
            {
                DependencyObject parent = sender as DependencyObject;
                while (parent != null && !(parent is BKPropertiesPanel))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }
                if (parent is BKPropertiesPanel && (parent as BKPropertiesPanel).AutoBindDescription)
                {
                    // WPF raises LostKeyboardFocus on the old element before GotKeyboardFocus on
                    // the new one, so clearing here runs before the next row sets its own
                    // bindings.
                    BindingOperations.ClearBinding(parent, BKPropertiesPanel.DescriptionBodyProperty);
                    BindingOperations.ClearBinding(parent, BKPropertiesPanel.DescriptionHeadlineProperty);
                }

                if (part_Property != null)
                {
                    part_Property.Focusable = false;
                }
            }
        }

        /// <summary>
        /// Applies only after load. If the row changes visibility while it holds focus, the panel's
        /// description is unbound from it before VisibilityChanged bubbles up.
        /// </summary>
        private static void OnVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKPropertyItem _this = d as BKPropertyItem;
            if (_this != null && _this.IsLoaded)
            {
                if (_this.IsKeyboardFocusWithin)
                {
                    _this.ClearDescriptionBinding(_this);
                }
                _this.RaiseEvent(new RoutedEventArgs(BKPropertyItem.VisibilityChangedEvent, _this));
            }
        }
        /// <summary>
        /// Uses the same upward search and AutoBindDescription check as the focus handlers, so the
        /// binding is cleared only from a panel that could have set it.
        /// </summary>
        private void ClearDescriptionBinding(DependencyObject item)
        {
            if (item != null)
            {
                DependencyObject parent = item;
                while (parent != null && !(parent is BKPropertiesPanel))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }
                if (parent is BKPropertiesPanel && (parent as BKPropertiesPanel).AutoBindDescription)
                {
                    BindingOperations.ClearBinding(parent, BKPropertiesPanel.DescriptionBodyProperty);
                    BindingOperations.ClearBinding(parent, BKPropertiesPanel.DescriptionHeadlineProperty);
                }
            }
        }

        #region Helper methods =========================================================================================

        /// <summary>
        /// Measures text as 12-point Segoe UI at normal weight and style, scaled for the current
        /// DPI. The width is padded by 8 device-independent pixels times PixelsPerDip, so at 150%
        /// scaling the padding is 12. An empty string still returns one line's height.
        /// </summary>
        private Size StringSize(string textToFormat)
        {
            if (string.IsNullOrEmpty(textToFormat))
            {
                textToFormat = "";
            }

            Typeface ourTypeface = new Typeface(new FontFamily("Segoe UI"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            double pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            FormattedText ourText = new FormattedText(textToFormat, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, ourTypeface, 12, BKBrushes.Text, null, TextFormattingMode.Display, pixelsPerDip);
            return new Size(ourText.Width + pixelsPerDip * 8, ourText.Height);
        }

        /// <summary>
        /// An empty filter matches every row. Otherwise the filter must be a substring of the name
        /// or the tags, compared after ToUpper in the current culture. For example, "len" matches
        /// "Length", and a row whose tags contain "size" matches "SIZE".
        /// </summary>
        private void ComparePropertyNameToFilter()
        {
            if (FilterString.Length == 0)
            {
                MatchesFilter = true;
            }
            else if (PropertyName != null && PropertyName.ToUpper().Contains(FilterString.ToUpper()))
            {
                MatchesFilter = true;
            }
            else if (FilterTags != null && FilterTags.ToUpper().Contains(FilterString.ToUpper()))
            {
                MatchesFilter = true;
            }
            else { MatchesFilter = false; }
        }

        #endregion

        #region State variables =============================================================================================

        /// <summary>
        /// Template parts from OnApplyTemplate. They are null before the template is applied or
        /// when the template lacks them.
        /// </summary>
        private ContentPresenter part_Property;
        private BKPropertyTextBlock part_PropertyName;
        private DockPanel part_NameAndLock;
        private ColumnDefinition part_UnitColumn;
        private ColumnDefinition part_FavoriteColumn;
        private BKPropertyLockToggleButton part_LockButton;
        /// <summary>
        /// Only grows between template applies; OnApplyTemplate resets it to 0.
        /// </summary>
        private double maxUnitColumnWidth;

        /// <summary>
        /// False until the first measure. Until then currentConstraint holds no real size, so every
        /// column check is skipped.
        /// </summary>
        private bool isConstraintSet = false;
        private Size currentConstraint;

        /// <summary>
        /// Checked by every CheckColumnWidth caller and set only while that method adjusts the
        /// columns.
        /// </summary>
        private bool adjusting = false;

        #endregion
    }
}
