/*
 * An Expander that groups property items, keeping two summary values up to date by walking the
 * visual tree under its inline or popup content presenter: whether any descendant BKPropertyItem
 * is visible (HasVisibleItems) and the combined favorite state of the items (GroupFavoriteState).
 * Items raise IsFavoriteChanged and VisibilityChanged routed events that bubble up to this
 * control, and its handlers recompute both values. Setting GroupFavoriteState, for example from
 * the favorites button, pushes the new value down to every item, and isGroupToggling keeps the
 * handlers from recomputing while that happens. On Loaded the control binds IsInFavoritesEditMode,
 * and IsInIconMode as the inverse of IsExpanded, from the nearest BKPropertiesPanel ancestor. In
 * icon mode the content is reached through a popup toggled by the icon radio button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using PRIROLOR.Platform.Presentation.WPFStyles.Converters;
namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// IBKEditable is satisfied through IsEditableTestTarget, which returns true for every
    /// instance.
    /// </summary>
    public class BKPropertyGroupExpander : Expander, IBKEditable
    {
        /// <summary>
        /// All of these are registered in the static constructor. HasContentMargin,
        /// HasVisibleItems, IsFavorite and ShowGroupHeader default to true, GroupFavoriteState
        /// defaults to AllChecked, and the other flags default to false.
        /// </summary>
        public static readonly DependencyProperty HasContentMarginProperty;
        public static readonly DependencyProperty HasVisibleItemsProperty;
        public static readonly DependencyProperty IconProperty;
        public static readonly DependencyProperty IsInIconModeProperty;
        public static readonly DependencyProperty IsPopupOpenProperty;
        public static readonly DependencyProperty IsFavoriteProperty;
        public static readonly DependencyProperty GroupFavoriteStateProperty;
        public static readonly DependencyProperty HasFavoritizablePropertiesProperty;
        public static readonly DependencyProperty IsInFavoritesEditModeProperty;
        public static readonly DependencyProperty ShowGroupHeaderProperty;
        public static readonly DependencyProperty TitleProperty;
        /// <summary>
        /// Both events bubble and are raised from the popup's Opened and Closed handlers, with the
        /// popup as the event source.
        /// </summary>
        internal static readonly RoutedEvent PopupOpenedEvent;
        internal static readonly RoutedEvent PopupClosedEvent;

        /// <summary>
        /// Template parts are looked up in OnApplyTemplate and stay null when the template does not
        /// define them, so every use of a part checks for null first.
        /// </summary>
        private RadioButton part_IconButton;

        private Button part_FavoritesButton;

        private ContentPresenter part_ContentPresenter;

        private ContentPresenter part_PopupContentPresenter;

        private Popup part_Popup;

        /// <summary>
        /// Set on preview mouse-down when the icon button is already checked, then used in the
        /// Click handler to uncheck it. A second click on a checked RadioButton would otherwise
        /// leave it checked.
        /// </summary>
        private bool closePopup;

        /// <summary>
        /// Set when the popup opens and cleared only when icon mode turns off. While it is set,
        /// HasVisibleItems is not recomputed.
        /// </summary>
        private bool freezeHasVisibleItems;

        /// <summary>
        /// True only while OnGroupFavoriteStateChanged is setting IsFavorite on the items, so the
        /// favorite and visibility handlers skip recomputing state in the middle of the push.
        /// </summary>
        private bool isGroupToggling;

        public bool IsEditableTestTarget
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// The handlers are registered with handledEventsToo set to true, so item events still
        /// arrive here after an inner element marks them handled. Weak subscriptions mean the
        /// application and the control itself do not keep this instance alive through these
        /// handlers.
        /// </summary>
        public BKPropertyGroupExpander()
        {
            this.AddHandler(BKPropertyItem.IsFavoriteChangedEvent, new RoutedEventHandler(this.OnIsFavoriteChanged), true);
            this.AddHandler(BKPropertyItem.VisibilityChangedEvent, new RoutedEventHandler(this.OnVisibilityChanged), true);
            WeakEventManager<Application, EventArgs>.AddHandler(Application.Current, "Deactivated", this.CurrentApplication_Deactivated);
            WeakEventManager<Expander, RoutedEventArgs>.AddHandler(this, "Loaded", this.BKPropertyGroupExpander_Loaded);
        }

        /// <summary>
        /// The DefaultStyleKey override makes WPF look up the theme style keyed by this type, which
        /// supplies the PART_ template elements used below.
        /// </summary>
        static BKPropertyGroupExpander()
        {
            BKPropertyGroupExpander.HasContentMarginProperty = DependencyProperty.Register("HasContentMargin", typeof(bool), typeof(BKPropertyGroupExpander), new PropertyMetadata(true));
            BKPropertyGroupExpander.HasVisibleItemsProperty = DependencyProperty.Register("HasVisibleItems", typeof(bool), typeof(BKPropertyGroupExpander), new PropertyMetadata(true));
            BKPropertyGroupExpander.IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BKPropertyGroupExpander), new PropertyMetadata(BKIcons.Attach));
            BKPropertyGroupExpander.IsInIconModeProperty = DependencyProperty.Register("IsInIconMode", typeof(bool), typeof(BKPropertyGroupExpander), new PropertyMetadata(false, new PropertyChangedCallback(OnIsInIconModePropertyChanged)));
            BKPropertyGroupExpander.IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(BKPropertyGroupExpander), new PropertyMetadata(false));
            BKPropertyGroupExpander.IsFavoriteProperty = DependencyProperty.Register("IsFavorite", typeof(bool), typeof(BKPropertyGroupExpander), new PropertyMetadata(true));
            BKPropertyGroupExpander.GroupFavoriteStateProperty = DependencyProperty.Register("GroupFavoriteState", typeof(GroupFavoriteState), typeof(BKPropertyGroupExpander), new PropertyMetadata(GroupFavoriteState.AllChecked, new PropertyChangedCallback(OnGroupFavoriteStateChanged)));
            BKPropertyGroupExpander.HasFavoritizablePropertiesProperty = DependencyProperty.Register("HasFavoritizableProperties", typeof(bool), typeof(BKPropertyGroupExpander), new PropertyMetadata(false));
            BKPropertyGroupExpander.IsInFavoritesEditModeProperty = DependencyProperty.Register("IsInFavoritesEditMode", typeof(bool), typeof(BKPropertyGroupExpander), new PropertyMetadata(false, new PropertyChangedCallback(OnIsInFavoritesEditModePropertyChanged)));
            BKPropertyGroupExpander.ShowGroupHeaderProperty = DependencyProperty.Register("ShowGroupHeader", typeof(bool), typeof(BKPropertyGroupExpander), new PropertyMetadata(true));
            BKPropertyGroupExpander.TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(BKPropertyGroupExpander), new PropertyMetadata(""));
            BKPropertyGroupExpander.PopupOpenedEvent = EventManager.RegisterRoutedEvent("PopupOpened", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKPropertyGroupExpander));
            BKPropertyGroupExpander.PopupClosedEvent = EventManager.RegisterRoutedEvent("PopupClosed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKPropertyGroupExpander));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPropertyGroupExpander), new FrameworkPropertyMetadata(typeof(BKPropertyGroupExpander)));
        }

        /// <summary>
        /// Weak subscriptions are used for the parts' events. A part that is missing is skipped,
        /// and the matching feature (icon toggling, favorites button, popup notifications) does
        /// nothing.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.part_IconButton = (this.GetTemplateChild("PART_IconButton") as RadioButton);
            this.part_FavoritesButton = (this.GetTemplateChild("PART_FavoriteButton") as Button);
            this.part_ContentPresenter = this.GetTemplateChild("PART_Content") as ContentPresenter;
            this.part_PopupContentPresenter = this.GetTemplateChild("PART_PopupContent") as ContentPresenter;
            this.part_Popup = (this.GetTemplateChild("PART_Popup") as Popup);
            if (this.part_IconButton != null)
            {
                WeakEventManager<RadioButton, MouseButtonEventArgs>.AddHandler(this.part_IconButton, "PreviewMouseLeftButtonDown", new EventHandler<MouseButtonEventArgs>(this.Part_IconButton_PreviewMouseLeftButtonDown));
                WeakEventManager<RadioButton, RoutedEventArgs>.AddHandler(this.part_IconButton, "Click", new EventHandler<RoutedEventArgs>(this.Part_IconButton_Click));
            }
            if (this.part_FavoritesButton != null)
            {
                WeakEventManager<Button, RoutedEventArgs>.AddHandler(this.part_FavoritesButton, "Click", new EventHandler<RoutedEventArgs>(this.Part_FavoritesButton_Click));
            }
            if (this.part_Popup != null)
            {
                WeakEventManager<Popup, EventArgs>.AddHandler(this.part_Popup, "Opened", new EventHandler<EventArgs>(this.Part_Popup_Opened));
                WeakEventManager<Popup, EventArgs>.AddHandler(this.part_Popup, "Closed", new EventHandler<EventArgs>(this.Part_Popup_Closed));
            }
        }

        /// <summary>
        /// Marking the event handled stops it from bubbling past this group, so an enclosing group
        /// does not also react to the same change.
        /// </summary>
        private void OnVisibilityChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ContentPresenter contentPresenter;
            // The popup presenter is scanned only when the group is in icon mode and the icon
            // button is checked. In every other case the inline presenter is used.
            if (this.IsInIconMode && this.part_IconButton != null && this.part_IconButton.IsChecked == true)
            {
                contentPresenter = this.part_PopupContentPresenter;
            }
            else
            {
                contentPresenter = this.part_ContentPresenter;
            }
            // Recomputation is skipped before load, during a group-wide favorite push, and while
            // the popup freeze is active, so HasVisibleItems keeps its last value in those states.
            if (base.IsLoaded && contentPresenter != null && !this.isGroupToggling && !this.freezeHasVisibleItems)
            {
                this.HasVisibleItems = this.HasVisiblePorpertyItems(contentPresenter);
            }
        }

        /// <summary>
        /// Unlike the visibility handler, this picks the popup presenter whenever the icon button
        /// is checked, whatever IsInIconMode is.
        /// </summary>
        private void OnIsFavoriteChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ContentPresenter contentPresenter;
            if (this.part_IconButton != null && this.part_IconButton.IsChecked == true)
            {
                contentPresenter = this.part_PopupContentPresenter;
            }
            else
            {
                contentPresenter = this.part_ContentPresenter;
            }
            // The favorite state is recomputed even in favorites edit mode. Only the
            // HasVisibleItems update below is held back in that mode and while frozen.
            if (base.IsLoaded && contentPresenter != null && !this.isGroupToggling)
            {
                this.GroupFavoriteState = this.PorpertyItemsState(contentPresenter);
            }
            if (base.IsLoaded && contentPresenter != null && !this.isGroupToggling && !this.IsInFavoritesEditMode && !this.freezeHasVisibleItems)
            {
                this.HasVisibleItems = this.HasVisiblePorpertyItems(contentPresenter);
            }
        }

        /// <summary>
        /// A depth-first search that returns true at the first BKPropertyItem whose own Visibility
        /// is Visible. An ancestor's collapsed visibility is not taken into account. A child that
        /// is not a FrameworkElement becomes null and its subtree counts as having no visible
        /// items.
        /// </summary>
        private bool HasVisiblePorpertyItems(FrameworkElement parent)
        {
            if (parent != null)
            {
                int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < childrenCount; i++)
                {
                    FrameworkElement frameworkElement = VisualTreeHelper.GetChild(parent, i) as FrameworkElement;
                    BKPropertyItem propertyItem;
                    if ((propertyItem = (frameworkElement as BKPropertyItem)) != null && propertyItem.Visibility == Visibility.Visible)
                    {
                        return true;
                    }
                    // The recursion also descends into BKPropertyItem children that are not
                    // visible, so a visible item nested inside a hidden one still makes the result
                    // true.
                    if (this.HasVisiblePorpertyItems(frameworkElement))
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Only items that are both IsVisibleInContext and IsFavoritizable are counted. For
        /// example, one favorite item followed by one non-favorite item returns MixedState as soon
        /// as the second one is seen. A tree with no qualifying items returns NotAvailable.
        /// </summary>
        private GroupFavoriteState PorpertyItemsState(FrameworkElement parent)
        {
            bool hasFavorite = false;
            bool hasNonFavorite = false;
            if (parent != null)
            {
                int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < childrenCount; i++)
                {
                    FrameworkElement frameworkElement = VisualTreeHelper.GetChild(parent, i) as FrameworkElement;
                    BKPropertyItem propertyItem;
                    if ((propertyItem = (frameworkElement as BKPropertyItem)) != null && propertyItem.IsVisibleInContext && propertyItem.IsFavoritizable)
                    {
                        if (((BKPropertyItem)frameworkElement).IsFavorite)
                        {
                            hasFavorite = true;
                        }
                        else
                        {
                            hasNonFavorite = true;
                        }
                        if (hasFavorite && hasNonFavorite)
                        {
                            return GroupFavoriteState.MixedState;
                        }
                    }
                    // Each child's subtree is folded in as well: AllChecked counts as a favorite,
                    // NoneChecked counts as a non-favorite, and NotAvailable adds nothing. For
                    // example, a favorite item next to a panel whose items are all non-favorites
                    // gives MixedState.
                    switch (this.PorpertyItemsState(frameworkElement))
                    {
                        case GroupFavoriteState.MixedState:
                            return GroupFavoriteState.MixedState;
                        case GroupFavoriteState.AllChecked:
                            hasFavorite = true;
                            break;
                        case GroupFavoriteState.NoneChecked:
                            hasNonFavorite = true;
                            break;
                    }
                    if (hasFavorite && hasNonFavorite)
                    {
                        return GroupFavoriteState.MixedState;
                    }
                }
                // The early returns above mean both flags are never true here together, so the
                // order of these two checks does not change the result.
                if (hasNonFavorite)
                {
                    return GroupFavoriteState.NoneChecked;
                }
                if (hasFavorite)
                {
                    return GroupFavoriteState.AllChecked;
                }
                return GroupFavoriteState.NotAvailable;
            }
            return GroupFavoriteState.NotAvailable;
        }

        /// <summary>
        /// The search starts at the expander itself and walks up the visual tree. If no
        /// BKPropertiesPanel is found, both properties keep their current values. Loaded can fire
        /// more than once, and SetBinding replaces any earlier binding.
        /// </summary>
        private void BKPropertyGroupExpander_Loaded(object sender, RoutedEventArgs e)
        {
            DependencyObject dependencyObject = (DependencyObject)sender;
            while (dependencyObject != null && !(dependencyObject is BKPropertiesPanel))
            {
                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }
            if (dependencyObject is BKPropertiesPanel)
            {
                Binding binding = new Binding();
                binding.Source = (BKPropertiesPanel)dependencyObject;
                binding.Path = new PropertyPath("IsInFavoritesEditMode", new object[0]);
                binding.Mode = BindingMode.OneWay;
                this.SetBinding(BKPropertyGroupExpander.IsInFavoritesEditModeProperty, binding);
                binding = new Binding();
                binding.Source = (BKPropertiesPanel)dependencyObject;
                binding.Path = new PropertyPath("IsExpanded", new object[0]);
                // The inverted binding turns the group into icon mode whenever the panel is
                // collapsed. A change in that value runs OnIsInIconModePropertyChanged.
                binding.Converter = new BooleanInverterConverter();
                binding.Mode = BindingMode.OneWay;
                this.SetBinding(BKPropertyGroupExpander.IsInIconModeProperty, binding);
            }
        }

        /// <summary>
        /// Freezing here keeps later visibility or favorite events from changing HasVisibleItems
        /// while the popup is shown, until icon mode is left.
        /// </summary>
        private void Part_Popup_Opened(object sender, EventArgs e)
        {
            if (this.part_Popup != null)
            {
                this.IsPopupOpen = true;
                this.freezeHasVisibleItems = true;
                base.RaiseEvent(new RoutedEventArgs(BKPropertyGroupExpander.PopupOpenedEvent, this.part_Popup));
            }
        }

        private void Part_Popup_Closed(object sender, EventArgs e)
        {
            if (this.part_Popup != null)
            {
                this.IsPopupOpen = false;
                base.RaiseEvent(new RoutedEventArgs(BKPropertyGroupExpander.PopupClosedEvent, this.part_Popup));
            }
        }

        /// <summary>
        /// NoneChecked and MixedState both go to AllChecked, AllChecked goes to NoneChecked, and
        /// NotAvailable stays unchanged. The assignment runs OnGroupFavoriteStateChanged, which
        /// applies the new state to the items.
        /// </summary>
        private void Part_FavoritesButton_Click(object sender, RoutedEventArgs e)
        {
            GroupFavoriteState groupFavoriteState = this.GroupFavoriteState;
            if (groupFavoriteState != GroupFavoriteState.NoneChecked && groupFavoriteState != GroupFavoriteState.MixedState)
            {
                if (groupFavoriteState == GroupFavoriteState.AllChecked)
                {
                    this.GroupFavoriteState = GroupFavoriteState.NoneChecked;
                }
            }
            else
            {
                this.GroupFavoriteState = GroupFavoriteState.AllChecked;
            }
        }

        /// <summary>
        /// Preview mouse-down runs before the RadioButton handles the click, so this records
        /// whether the button was already checked before the click lands.
        /// </summary>
        private void Part_IconButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.part_IconButton.IsChecked == true)
            {
                this.closePopup = true;
            }
        }

        /// <summary>
        /// Clearing the flag after unchecking means the next click on the unchecked button checks
        /// it again normally.
        /// </summary>
        private void Part_IconButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.closePopup)
            {
                this.part_IconButton.IsChecked = new bool?(false);
                this.closePopup = false;
            }
        }

        /// <summary>
        /// Losing application focus puts the icon button into the same unchecked state a second
        /// click would produce.
        /// </summary>
        private void CurrentApplication_Deactivated(object sender, EventArgs e)
        {
            if (this.part_IconButton != null && this.part_IconButton.IsChecked == true)
            {
                this.part_IconButton.IsChecked = new bool?(false);
            }
        }

        /// <summary>
        /// The check is made before calling the base method, so normal property-change processing
        /// still runs for every property, including IsVisible.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == UIElement.IsVisibleProperty && this.part_IconButton != null && !(bool)e.NewValue && this.part_IconButton.IsChecked == true)
            {
                this.part_IconButton.IsChecked = new bool?(false);
            }
            base.OnPropertyChanged(e);
        }

        public bool HasContentMargin
        {
            get
            {
                return (bool)base.GetValue(BKPropertyGroupExpander.HasContentMarginProperty);
            }
            set
            {
                base.SetValue(BKPropertyGroupExpander.HasContentMarginProperty, value);
            }
        }

        public bool HasVisibleItems
        {
            get
            {
                return (bool)base.GetValue(BKPropertyGroupExpander.HasVisibleItemsProperty);
            }
            set
            {
                base.SetValue(BKPropertyGroupExpander.HasVisibleItemsProperty, value);
            }
        }

        public ImageSource Icon
        {
            get
            {
                return (ImageSource)base.GetValue(BKPropertyGroupExpander.IconProperty);
            }
            set
            {
                base.SetValue(BKPropertyGroupExpander.IconProperty, value);
            }
        }

        /// <summary>
        /// The handler acts only after load and only when icon mode turns off. It unchecks the icon
        /// button and lifts the HasVisibleItems freeze set when the popup opened.
        /// </summary>
        private static void OnIsInIconModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKPropertyGroupExpander expander = (BKPropertyGroupExpander)d;
            if (expander != null && expander.IsLoaded && expander.part_IconButton != null && !(bool)e.NewValue)
            {
                expander.part_IconButton.IsChecked = new bool?(false);
                expander.freezeHasVisibleItems = false;
            }
        }

        public bool IsInIconMode
        {
            get
            {
                return (bool)base.GetValue(BKPropertyGroupExpander.IsInIconModeProperty);
            }
            set
            {
                base.SetValue(BKPropertyGroupExpander.IsInIconModeProperty, value);
            }
        }

        public bool IsPopupOpen
        {
            get
            {
                return (bool)base.GetValue(BKPropertyGroupExpander.IsPopupOpenProperty);
            }
            set
            {
                base.SetValue(BKPropertyGroupExpander.IsPopupOpenProperty, value);
            }
        }

        public bool IsFavorite
        {
            get
            {
                return (bool)base.GetValue(BKPropertyGroupExpander.IsFavoriteProperty);
            }
            set
            {
                base.SetValue(BKPropertyGroupExpander.IsFavoriteProperty, value);
            }
        }

        /// <summary>
        /// MixedState and NotAvailable push nothing to the items. Before load, the value is stored
        /// but not applied to any item.
        /// </summary>
        private static void OnGroupFavoriteStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKPropertyGroupExpander expander;
            if ((expander = (d as BKPropertyGroupExpander)) != null && expander.IsLoaded)
            {
                // Raised around both walks so the IsFavoriteChanged events fired by each item do
                // not recompute GroupFavoriteState partway through the loop.
                expander.isGroupToggling = true;
                GroupFavoriteState groupFavoriteState = expander.GroupFavoriteState;
                if (groupFavoriteState != GroupFavoriteState.NoneChecked)
                {
                    if (groupFavoriteState == GroupFavoriteState.AllChecked)
                    {
                        // Both the inline and the popup content presenters are walked, so items
                        // shown in the popup are switched as well.
                        expander.TogglePorpertyItems(true, expander.part_ContentPresenter);
                        expander.TogglePorpertyItems(true, expander.part_PopupContentPresenter);
                    }
                }
                else
                {
                    // NoneChecked clears IsFavorite on the items under both presenters.
                    expander.TogglePorpertyItems(false, expander.part_ContentPresenter);
                    expander.TogglePorpertyItems(false, expander.part_PopupContentPresenter);
                }
                expander.isGroupToggling = false;
            }
        }

        /// <summary>
        /// Every BKPropertyItem in the subtree is set, including hidden or non-favoritizable ones,
        /// unlike PorpertyItemsState, which filters on both. The recursion also continues into each
        /// item's own children.
        /// </summary>
        private void TogglePorpertyItems(bool isFavorite, FrameworkElement parent)
        {
            if (parent != null)
            {
                int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < childrenCount; i++)
                {
                    FrameworkElement frameworkElement = VisualTreeHelper.GetChild(parent, i) as FrameworkElement;
                    if (frameworkElement is BKPropertyItem)
                    {
                        ((BKPropertyItem)frameworkElement).IsFavorite = isFavorite;
                    }
                    this.TogglePorpertyItems(isFavorite, frameworkElement);
                }
            }
        }

        public GroupFavoriteState GroupFavoriteState
        {
            get
            {
                return (GroupFavoriteState)base.GetValue(BKPropertyGroupExpander.GroupFavoriteStateProperty);
            }
            set
            {
                base.SetValue(BKPropertyGroupExpander.GroupFavoriteStateProperty, value);
            }
        }

        public bool HasFavoritizableProperties
        {
            get
            {
                return (bool)base.GetValue(BKPropertyGroupExpander.HasFavoritizablePropertiesProperty);
            }
            set
            {
                base.SetValue(BKPropertyGroupExpander.HasFavoritizablePropertiesProperty, value);
            }
        }

        /// <summary>
        /// Recomputes HasFavoritizableProperties on every edit-mode change by scanning the
        /// expander's whole visual subtree, not just one content presenter.
        /// </summary>
        private static void OnIsInFavoritesEditModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement frameworkElement = (FrameworkElement)d;
            BKPropertyGroupExpander expander = (BKPropertyGroupExpander)d;
            if (frameworkElement != null && expander != null)
            {
                expander.HasFavoritizableProperties = expander.ChildIsFavoritizable(frameworkElement);
                return;
            }
            expander.HasFavoritizableProperties = false;
        }

        /// <summary>
        /// Returns true at the first BKPropertyItem with IsFavoritizable set, regardless of
        /// visibility. The search does not descend into items, only into other elements that have
        /// children.
        /// </summary>
        private bool ChildIsFavoritizable(FrameworkElement parent)
        {
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                FrameworkElement frameworkElement = VisualTreeHelper.GetChild(parent, i) as FrameworkElement;
                BKPropertyItem propertyItem;
                if ((propertyItem = (frameworkElement as BKPropertyItem)) != null)
                {
                    if (propertyItem.IsFavoritizable)
                    {
                        return true;
                    }
                }
                else if (VisualTreeHelper.GetChildrenCount(frameworkElement) > 0 && this.ChildIsFavoritizable(frameworkElement))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsInFavoritesEditMode
        {
            get
            {
                return (bool)base.GetValue(BKPropertyGroupExpander.IsInFavoritesEditModeProperty);
            }
            set
            {
                base.SetValue(BKPropertyGroupExpander.IsInFavoritesEditModeProperty, value);
            }
        }

        public bool ShowGroupHeader
        {
            get
            {
                return (bool)base.GetValue(BKPropertyGroupExpander.ShowGroupHeaderProperty);
            }
            set
            {
                base.SetValue(BKPropertyGroupExpander.ShowGroupHeaderProperty, value);
            }
        }

        public string Title
        {
            get
            {
                return (string)base.GetValue(BKPropertyGroupExpander.TitleProperty);
            }
            set
            {
                base.SetValue(BKPropertyGroupExpander.TitleProperty, value);
            }
        }

        /// <summary>
        /// A CLR wrapper over the internal routed event. Because the event bubbles, ancestors can
        /// also handle it with AddHandler.
        /// </summary>
        public event RoutedEventHandler PopupOpened
        {
            add
            {
                this.AddHandler(BKPropertyGroupExpander.PopupOpenedEvent, value);
            }
            remove
            {
                this.RemoveHandler(BKPropertyGroupExpander.PopupOpenedEvent, value);
            }
        }


        /// <summary>
        /// The closing counterpart of PopupOpened. It is raised from the popup's Closed handler and
        /// leaves the HasVisibleItems freeze in place.
        /// </summary>
        public event RoutedEventHandler PopupClosed
        {
            add
            {
                this.AddHandler(BKPropertyGroupExpander.PopupClosedEvent, value);
            }
            remove
            {
                this.RemoveHandler(BKPropertyGroupExpander.PopupClosedEvent, value);
            }
        }
    }
}
