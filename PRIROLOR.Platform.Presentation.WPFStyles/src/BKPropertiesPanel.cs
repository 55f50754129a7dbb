using PRIROLOR.Platform.Presentation.WPFStyles.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// The Property-Panel is an extended <see cref="Expander"/>-Control, which can be bound to any collection in the MVVM-Pattern and 
    /// whose contents can be automatically grouped into an exclusive stack. It has a built-in search filter and a mode for marking properties as favorites.
    /// </summary>
    public class BKPropertiesPanel : Expander
    {
        /// <summary>
        /// Template parts are looked up in OnApplyTemplate and stay null when the applied template
        /// does not define them, so every use must allow for null.
        /// </summary>
        private BKAutomatableTextBlock part_Title;

        private BKSearchTextBox part_SearchBox;

        private ToggleButton part_ModeToggleButton;
        private ToggleButton part_SearchToggleButton;
        private ToggleButton part_FavoritesToggleButton;

        /// <summary>
        /// Group expanders found under the panel when it loads. It is null until then, and
        /// OnChildIsExpandedChanged does nothing while it is null.
        /// </summary>
        private List<BKPropertyGroupExpander> expanders;

        #region ::: VISIBLE REGIONS :::
        // These Regions divide the Visible Properties into multiple different Macro Groups, which are then made clearer to the User.

        /// <summary>
        /// If enabled, the bindings of the Description-Properties are cleared when the panel loses keyboard focus or its visibility changes. Default is enabled.
        /// </summary>
        public bool AutoBindDescription
        {
            // The getter casts straight to bool, which works because the property is registered as
            // bool with a default of true.
            get { return (bool)GetValue(AutoBindDescriptionProperty); }
            set { SetValue(AutoBindDescriptionProperty, value); }
        }
        /// <summary>
        /// Defaults to true, so the description bindings are cleared on focus loss and visibility
        /// changes unless a consumer turns this off.
        /// </summary>
        public static readonly DependencyProperty AutoBindDescriptionProperty =
            DependencyProperty.Register("AutoBindDescription", typeof(bool), typeof(BKPropertiesPanel), new PropertyMetadata(true));


        #region :: CustomHeaderContent ::
        /// <summary>
        /// Can be used to add custom Controls to the Header in the form of additional Buttons.
        /// </summary>
        public object CustomHeaderContent
        {
            get { return GetValue(CustomHeaderContentProperty); }
            set { SetValue(CustomHeaderContentProperty, value); }
        }
        public static readonly DependencyProperty CustomHeaderContentProperty =
            DependencyProperty.Register("CustomHeaderContent", typeof(object), typeof(BKPropertiesPanel), new PropertyMetadata(null));
        #endregion


        #region # DescriptionBody #
        /// <summary>
        /// Detailed Part of the Description. If Possible, use PropertyDescriptions to automatically fill this Property with content.
        /// </summary>
        public string DescriptionBody
        {
            get { return (string)GetValue(DescriptionBodyProperty); }
            set { SetValue(DescriptionBodyProperty, value); }
        }
        public static readonly DependencyProperty DescriptionBodyProperty =
            DependencyProperty.Register(
                "DescriptionBody",
                typeof(string),
                typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(string.Empty));
        #endregion # DESCRIPTION BODY #

        #region # DescriptionHeadline #
        /// <summary>
        /// Detailed Headline of the Description. Examples for use are "RestartRequired", "Warning!", "Use with Caution" or "CalculationExpprensive", which will help understand the applications. If Possible, use PropertyDisplayNames to automatically fill this Property with content
        /// </summary>
        public string DescriptionHeadline
        {
            get { return (string)GetValue(DescriptionHeadlineProperty); }
            set { SetValue(DescriptionHeadlineProperty, value); }
        }
        public static readonly DependencyProperty DescriptionHeadlineProperty =
            DependencyProperty.Register(
                "DescriptionHeadline",
                typeof(string),
                typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(string.Empty));
        #endregion # DESCRIPTION HEADLINE #

        #region # DescriptionPanelHeight #
        /// <summary>
        /// The Target height for the Description Panel (will showup on Bottom). May be overwritten by animation.
        /// </summary>
        public double DescriptionPanelHeight
        {
            // The setter stores the value locally. Any animation running on the property takes
            // precedence over it while the animation is active.
            get { return (double)GetValue(DescriptionPanelHeightProperty); }
            set { SetValue(DescriptionPanelHeightProperty, value); }
        }
        /// <summary>
        /// Binds two-way by default, so a bound source receives height changes made by the
        /// template, such as a resize, without the binding having to say so.
        /// </summary>
        public static readonly DependencyProperty DescriptionPanelHeightProperty =
            DependencyProperty.Register(
                "DescriptionPanelHeight",
                typeof(double),
                typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(120d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        #endregion # DESCRIPTION PANEL HEIGHT #

        #region # DescriptionTitle #
        /// <summary>
        /// The Title shown when showing Description. Defaults to "Description", should be changed when application is done in languages other than English
        /// </summary>
        public string DescriptionTitle
        {
            get { return (string)GetValue(DescriptionTitleProperty); }
            set { SetValue(DescriptionTitleProperty, value); }
        }
        public static readonly DependencyProperty DescriptionTitleProperty =
            DependencyProperty.Register("DescriptionTitle", typeof(string), typeof(BKPropertiesPanel), new FrameworkPropertyMetadata("Description"));
        #endregion # DESCRIPTION TITLE #


        #region # FilterEventTimeDelay #
        /// <summary>
        /// Describes a delay between typing and firing a filter event. Helps avoiding unnecessary callback-execution, increasing typing experience slightly.
        /// </summary>
        public Duration FilterEventTimeDelay
        {
            get { return (Duration)GetValue(FilterEventTimeDelayProperty); }
            set { SetValue(FilterEventTimeDelayProperty, value); }
        }
        /// <summary>
        /// The default delay is 500 milliseconds (0 days, 0 h, 0 min, 0 s, 500 ms). Its default
        /// FilterMode is Instant, so the delay has no effect until the mode is changed.
        /// </summary>
        public static readonly DependencyProperty FilterEventTimeDelayProperty =
            DependencyProperty.Register("FilterEventTimeDelay", typeof(Duration), typeof(BKPropertiesPanel), new FrameworkPropertyMetadata(new Duration(new TimeSpan(0, 0, 0, 0, 500))));
        #endregion # FILTER EVENT TIME DELAY #

        #region # FilterMode #
        /// <summary>
        /// Describes exectuion behavior of filter. <see cref="SearchMode.Instant"/> executes command as soon as possible, while <see cref="SearchMode.Standard"/> waits for the Property "FilterEventTimeDelay" to delay command execution. <see cref="SearchMode.OnEnter"/> waits for input confirmation in any way.
        /// </summary>
        public SearchMode FilterMode
        {
            get { return (SearchMode)GetValue(FilterModeProperty); }
            set { SetValue(FilterModeProperty, value); }
        }
        /// <summary>
        /// Defaults to Instant, so filtering reacts to each change unless a consumer picks another
        /// mode.
        /// </summary>
        public static readonly DependencyProperty FilterModeProperty =
            DependencyProperty.Register("FilterMode", typeof(SearchMode), typeof(BKPropertiesPanel), new PropertyMetadata(SearchMode.Instant));
        #endregion # FILTER MODE #

        #region # FilterString #
        /// <summary>
        /// Contains the Text from the SearchBox and thus, the FilterString for the current period of Time
        /// </summary>
        public string FilterString
        {
            get { return (string)GetValue(FilterStringProperty); }
            set { SetValue(FilterStringProperty, value); }
        }
        /// <summary>
        /// Defaults to an empty string rather than null, so bindings and template triggers that
        /// read it do not need a null check.
        /// </summary>
        public static readonly DependencyProperty FilterStringProperty =
            DependencyProperty.Register("FilterString", typeof(string), typeof(BKPropertiesPanel), new FrameworkPropertyMetadata(string.Empty));
        #endregion # FILTER STRING #


        #region # HasDescriptionPanel #
        /// <summary>
        /// Handles the Visibilitystatus of the description-Panel in the PRIROLOR-Default-Style
        /// </summary>
        public bool HasDescriptionPanel
        {
            get { return (bool)GetValue(HasDescriptionPanelProperty); }
            set { SetValue(HasDescriptionPanelProperty, value); }
        }
        /// <summary>
        /// Defaults to true, so the description area is shown unless a consumer turns it off. The
        /// favourites button below defaults to hidden.
        /// </summary>
        public static readonly DependencyProperty HasDescriptionPanelProperty =
            DependencyProperty.Register(
                "HasDescriptionPanel",
                typeof(bool),
                typeof(BKPropertiesPanel),
                new PropertyMetadata(true));
        #endregion # HAS DESCRIPTION PANEL #

        #region # HasFavoritesMode #
        /// <summary>
        /// Handles the Visibilitystatus of the Favoritesmode-ToggleButton in the PRIROLOR-Default-Style
        /// </summary>
        public bool HasFavoritesMode
        {
            get { return (bool)GetValue(HasFavoritesModeProperty); }
            set { SetValue(HasFavoritesModeProperty, value); }
        }
        /// <summary>
        /// Defaults to false, unlike the filter and icon mode buttons, so favourites must be turned
        /// on explicitly.
        /// </summary>
        public static readonly DependencyProperty HasFavoritesModeProperty =
            DependencyProperty.Register("HasFavoritesMode", typeof(bool), typeof(BKPropertiesPanel), new PropertyMetadata(false));
        #endregion # HAS FAVORITES MODE #

        #region # HasFilterMode #
        /// <summary>
        /// Handles the Visibilitystatus of the filtermode-ToggleButton in the PRIROLOR-Default-Style
        /// </summary>
        public bool HasFilterMode
        {
            get { return (bool)GetValue(HasFilterModeProperty); }
            set { SetValue(HasFilterModeProperty, value); }
        }
        public static readonly DependencyProperty HasFilterModeProperty =
            DependencyProperty.Register("HasFilterMode", typeof(bool), typeof(BKPropertiesPanel), new PropertyMetadata(true));
        #endregion # HAS FILTER MODE #

        #region # HasIconMode #
        /// <summary>
        /// Handles the Visibilitystatus of the iconmode-ToggleButton in the PRIROLOR-Default-Style
        /// </summary>
        public bool HasIconMode
        {
            get { return (bool)GetValue(HasIconModeProperty); }
            set { SetValue(HasIconModeProperty, value); }
        }
        public static readonly DependencyProperty HasIconModeProperty =
            DependencyProperty.Register("HasIconMode", typeof(bool), typeof(BKPropertiesPanel), new PropertyMetadata(true));
        #endregion # HAS ICON MODE #

        #region # HorizontalExpandingDirection #
        /// <summary>
        /// Defaults to Left. The template decides how the value affects layout.
        /// </summary>
        public HorizontalExpandingDirection HorizontalExpandingDirection
        {
            get { return (HorizontalExpandingDirection)GetValue(HorizontalExpandingDirectionProperty); }
            set { SetValue(HorizontalExpandingDirectionProperty, value); }
        }

        public static readonly DependencyProperty HorizontalExpandingDirectionProperty =
            DependencyProperty.Register("HorizontalExpandingDirection", typeof(HorizontalExpandingDirection), typeof(BKPropertiesPanel), new PropertyMetadata(HorizontalExpandingDirection.Left));

        #endregion # HORIZONTAL EXPANDING DIRECTION #

        #region # IsInAutoCollapseModel #
        private static void OnIsInAutoCollapseModeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }
        /// <summary>
        /// If enabled the panel expands the expander just clicked an closes all others indicating an exclusive or behavior. Default is disabled.
        /// </summary>
        public bool IsInAutoCollapseMode
        {
            get { return (bool)GetValue(IsInAutoCollapseModeProperty); }
            set { SetValue(IsInAutoCollapseModeProperty, value); }
        }
        /// <summary>
        /// Binds two-way by default, so a view model bound to it sees the mode change when the
        /// template's controls change it. It defaults to false, which allows several groups to be
        /// open at once.
        /// </summary>
        public static readonly DependencyProperty IsInAutoCollapseModeProperty =
            DependencyProperty.Register("IsInAutoCollapseMode", typeof(bool), typeof(BKPropertiesPanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsInAutoCollapseModeChanged));
        #endregion # IS IN AUTO COLLAPSE MODE #


        #region # IsInFavoritesEditMode #
        /// <summary>
        /// Describes an Edit-Mode, which is primairyl to let the user put different controls into the "Favorites"-Filter.
        /// If true, the property that is currently selected with the MouseWheel shows its Favorite Button and can then be added to the list of Favorites. If false, the favorite button is hidden.
        /// </summary>
        public bool IsInFavoritesEditMode
        {
            get { return (bool)GetValue(IsInFavoritesEditModeProperty); }
            set { SetValue(IsInFavoritesEditModeProperty, value); }
        }
        /// <summary>
        /// Reset to false whenever the panel collapses (see OnPropertyChanged), so reopening the
        /// panel never starts in edit mode.
        /// </summary>
        public static readonly DependencyProperty IsInFavoritesEditModeProperty =
            DependencyProperty.Register("IsInFavoritesEditMode", typeof(bool), typeof(BKPropertiesPanel), new PropertyMetadata(false));
        #endregion # IS IN FAVORITES EDIT MODE #


        #region # Title #
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(
                "Title",
                typeof(string),
                typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(""));
        #endregion # TITLE #
        #endregion :: VISIBLE REGIONS ::


        #region ::: TOOLTIPS :::
        #region # ToolTipDescriptionFavoritesButton #
        public string ToolTipDescriptionFavoritesButton
        {
            get { return (string)GetValue(ToolTipDescriptionFavoritesButtonProperty); }
            set { SetValue(ToolTipDescriptionFavoritesButtonProperty, value); }
        }
        public static readonly DependencyProperty ToolTipDescriptionFavoritesButtonProperty =
            DependencyProperty.Register(
                "ToolTipDescriptionFavoritesButton",
                typeof(string),
                typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(""));
        #endregion # TOOLTIP DESCRIPTION EDIT BUTTON #

        #region # ToolTipDisabledReasonFavoritesButton #
        public string ToolTipDisabledReasonFavoritesButton
        {
            get { return (string)GetValue(ToolTipDisabledReasonFavoritesButtonProperty); }
            set { SetValue(ToolTipDisabledReasonFavoritesButtonProperty, value); }
        }
        public static readonly DependencyProperty ToolTipDisabledReasonFavoritesButtonProperty =
            DependencyProperty.Register(
                "ToolTipDisabledReasonFavoritesButton",
                typeof(string), typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(""));
        #endregion # TOOLTIP DISABLED REASON ICON MODE BUTTON #

        #region # ToolTipHeaderFavoritesButton #
        public string ToolTipHeaderFavoritesButton
        {
            get { return (string)GetValue(ToolTipHeaderFavoritesButtonProperty); }
            set { SetValue(ToolTipHeaderFavoritesButtonProperty, value); }
        }
        public static readonly DependencyProperty ToolTipHeaderFavoritesButtonProperty =
            DependencyProperty.Register(
                "ToolTipHeaderFavoritesButton",
                typeof(string), typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(""));
        #endregion # TOOLTIP HEADER ICON MODE BUTTON #


        #region # ToolTipDescriptionIconModeButton #
        public string ToolTipDescriptionIconModeButton
        {
            get { return (string)GetValue(ToolTipDescriptionIconModeButtonProperty); }
            set { SetValue(ToolTipDescriptionIconModeButtonProperty, value); }
        }
        public static readonly DependencyProperty ToolTipDescriptionIconModeButtonProperty =
            DependencyProperty.Register(
                "ToolTipDescriptionIconModeButton",
                typeof(string),
                typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(""));
        #endregion # TOOLTIP DESCRIPTION EDIT BUTTON #

        #region # ToolTipDisabledReasonIconModeButton #
        public string ToolTipDisabledReasonIconModeButton
        {
            get { return (string)GetValue(ToolTipDisabledReasonIconModeButtonProperty); }
            set { SetValue(ToolTipDisabledReasonIconModeButtonProperty, value); }
        }
        public static readonly DependencyProperty ToolTipDisabledReasonIconModeButtonProperty =
            DependencyProperty.Register(
                "ToolTipDisabledReasonIconModeButton",
                typeof(string), typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(""));
        #endregion # TOOLTIP DISABLED REASON ICON MODE BUTTON #

        #region # ToolTipHeaderIconModeButton #
        public string ToolTipHeaderIconModeButton
        {
            get { return (string)GetValue(ToolTipHeaderIconModeButtonProperty); }
            set { SetValue(ToolTipHeaderIconModeButtonProperty, value); }
        }
        public static readonly DependencyProperty ToolTipHeaderIconModeButtonProperty =
            DependencyProperty.Register(
                "ToolTipHeaderIconModeButton",
                typeof(string), typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(""));
        #endregion # TOOLTIP HEADER ICON MODE BUTTON #


        #region # ToolTipDescriptionSearchButton #
        public string ToolTipDescriptionSearchButton
        {
            get { return (string)GetValue(ToolTipDescriptionSearchButtonProperty); }
            set { SetValue(ToolTipDescriptionSearchButtonProperty, value); }
        }
        public static readonly DependencyProperty ToolTipDescriptionSearchButtonProperty =
            DependencyProperty.Register(
                "ToolTipDescriptionSearchButton",
                typeof(string),
                typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(""));
        #endregion # TOOLTIP DESCRIPTION EDIT BUTTON #

        #region # ToolTipDisabledReasonSearchButton #
        public string ToolTipDisabledReasonSearchButton
        {
            get { return (string)GetValue(ToolTipDisabledReasonSearchButtonProperty); }
            set { SetValue(ToolTipDisabledReasonSearchButtonProperty, value); }
        }
        public static readonly DependencyProperty ToolTipDisabledReasonSearchButtonProperty =
            DependencyProperty.Register(
                "ToolTipDisabledReasonSearchButton",
                typeof(string), typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(""));
        #endregion # TOOLTIP DISABLED REASON SEARCH BUTTON #

        #region # ToolTipHeaderSearchButton #
        public string ToolTipHeaderSearchButton
        {
            get { return (string)GetValue(ToolTipHeaderSearchButtonProperty); }
            set { SetValue(ToolTipHeaderSearchButtonProperty, value); }
        }
        public static readonly DependencyProperty ToolTipHeaderSearchButtonProperty =
            DependencyProperty.Register(
                "ToolTipHeaderSearchButton",
                typeof(string), typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(""));
        #endregion # TOOLTIP HEADER SEARCH BUTTON #
        #endregion ::: TOOLTIPS :::



        #region :::: EVENT HANDLER :::
        #region # FILTER PROPERTIES EVENT - Catches the Event of the Searchfield and bubbles it up #
        /// <summary>
        /// Bubbles from the panel to its ancestors. It is raised by OnSearch each time the inner
        /// search box raises its own search event.
        /// </summary>
        public static readonly RoutedEvent FilterPropertiesEvent = EventManager.RegisterRoutedEvent(
            "FilterProperties", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKPropertiesPanel));
        #endregion # FILTER PROPERTIES EVENT #
        #endregion :::: EVENT HANDLER ::::



        /// <summary>
        /// Re-entrancy guard. Collapsing sibling groups fires OnChildIsExpandedChanged again for
        /// each of them, and this flag makes those nested calls return early.
        /// </summary>
        bool isRunningExpanded;

        public BKPropertiesPanel()
        {
            // Subscribed through the weak event manager, so this subscription on the panel itself
            // does not keep the panel alive through a strong handler reference.
            WeakEventManager<Expander, KeyboardFocusChangedEventArgs>.AddHandler(this, "LostKeyboardFocus", BKPropertiesPanel_LostKeyboardFocus);
            // Group expanders can only be found once the visual tree exists, so the search waits
            // for Loaded rather than running in the constructor.
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Becoming visible or hidden both count as a change here, so the description bindings
            // are cleared on every visibility toggle while AutoBindDescription is set.
            if (e.Property == IsVisibleProperty)
            {
                if (AutoBindDescription)
                {
                    this.ClearDescriptionBinding();
                }
            }
            else if (e.Property == IsExpandedProperty && IsExpanded == false)
            {
                // Leaving the panel collapsed must also leave favourites edit mode. Otherwise edit
                // mode would still be on when the panel reopens.
                IsInFavoritesEditMode = false;
            }
            // Base is called after the local handling, so Expander's own reaction to the change
            // still runs.
            base.OnPropertyChanged(e);
        }

        static BKPropertiesPanel()
        {
            // Points the default style key at this type, so the style for BKPropertiesPanel is
            // used instead of the plain Expander style.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKPropertiesPanel),
                new FrameworkPropertyMetadata(typeof(BKPropertiesPanel)));
        }


        public override void OnApplyTemplate()
        {
            // Base must run first so that the template's visual tree exists before template
            // children are looked up.
            base.OnApplyTemplate();

            this.part_Title = this.GetTemplateChild("PART_Title") as BKAutomatableTextBlock;
            this.part_SearchBox = this.GetTemplateChild("PART_SearchBox") as BKSearchTextBox;

            this.part_ModeToggleButton = this.GetTemplateChild("PART_ToggleIconMode") as ToggleButton;
            this.part_SearchToggleButton = this.GetTemplateChild("PART_ToggleSearch") as ToggleButton;
            this.part_FavoritesToggleButton = this.GetTemplateChild("PART_ToggleFavorites") as ToggleButton;

            // Search wiring depends on the search box part. A template without PART_SearchBox gets
            // neither the search forwarding nor the focus-on-toggle behaviour.
            if (this.part_SearchBox != null)
            {
                // handledEventsToo is true, so the search is still forwarded after an inner
                // element marks the event handled.
                this.AddHandler(BKSearchTextBox.SearchEvent, new RoutedEventHandler(this.OnSearch), true);

                // This runs only when the search box exists, and only for a toggle button that
                // the template defines.
                if (this.part_SearchToggleButton != null)
                {
                    WeakEventManager<ToggleButton, RoutedEventArgs>.AddHandler(this.part_SearchToggleButton, "Checked", Part_SearchToggleButton_Checked);
                }
            }
        }

        private void BKPropertiesPanel_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // LostKeyboardFocus also fires when focus moves between elements inside the panel.
            // Bindings are cleared only when focus has left the panel entirely.
            if (!this.IsKeyboardFocusWithin && AutoBindDescription)
            {
                this.ClearDescriptionBinding();
            }
        }

        /// <summary>
        /// CLears all the bindings of the Description-Properties so they cannot be accidentally declared in the XAML
        /// </summary>
        private void ClearDescriptionBinding()
        {
            // Clearing a binding drops the bound value and returns the property to its local or
            // default value, which is an empty string for both description properties.
            BindingOperations.ClearBinding(this, BKPropertiesPanel.DescriptionBodyProperty);
            BindingOperations.ClearBinding(this, BKPropertiesPanel.DescriptionHeadlineProperty);
        }

        private void Part_SearchToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            // Focus is deferred to Render priority, after the toggle's own click and layout
            // handling, so the search box can accept focus by then.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                Keyboard.Focus(this.part_SearchBox);
            }), System.Windows.Threading.DispatcherPriority.Render);
        }

        /// <summary>
        /// Catches the Search-Event of the internal search-field. Used to notiy a change in the TextBox, whether Binding is active or not.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnSearch(object sender, RoutedEventArgs e)
        {
            // A fresh args object is needed because the incoming event belongs to the search box's
            // routed event. Reusing it would re-raise the wrong event.
            RoutedEventArgs newArgs = new RoutedEventArgs(FilterPropertiesEvent);
            RaiseEvent(newArgs);
        }
        
        /// <summary>
        /// Catches the OnLoaded event and tries to find all <see cref="BKPropertyGroupExpander"/> childs.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                OnUnloaded(sender, e);
                // This is the only place the list is filled. Group expanders added after Loaded
                // are not tracked.
                this.expanders = TreeHelper.FindChildren<BKPropertyGroupExpander>(this).ToList();
                // The descriptor is for Expander.IsExpanded as seen on BKPropertyGroupExpander, so
                // it reports changes made by code, bindings or clicks alike.
                DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(IsExpandedProperty, typeof(BKPropertyGroupExpander));
                foreach (BKPropertyGroupExpander element in expanders)
                {
                    // AddValueChanged holds a strong reference to the handler until it is removed,
                    // which links the lifetime of each group to this panel.
                    descriptor.AddValueChanged(element, new EventHandler(this.OnChildIsExpandedChanged));
                }
                
                // Exactly one group starts open. It is the first already-expanded group, or else
                // the first group. For example, groups A, B and C with only C expanded leave C
                // open and close A and B.
                var expandedPanel = expanders.FirstOrDefault(p => p.IsExpanded);
                if (expandedPanel == null)
                {
                    expandedPanel = expanders.FirstOrDefault();
                }
                // No groups found means nothing is opened, and expandedPanel stays null.
                if(expandedPanel != null)
                {
                    expandedPanel.IsExpanded = true;
                }
             
                // Called directly because setting IsExpanded to a value it already has raises no
                // change notification. This way the siblings are still collapsed in auto-collapse
                // mode.
                OnChildIsExpandedChanged(expandedPanel, EventArgs.Empty);
            }
            catch (Exception exc)
            {
                // Any failure while setting up the groups is only traced, and the panel keeps
                // working without exclusive behaviour.
                Trace.WriteLine(exc.Message);
            }
        }


        /// <summary>
        /// Removes the value-changed handlers added in OnLoaded from the tracked group expanders.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (this.expanders == null)
            {
                return;
            }
            DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(IsExpandedProperty, typeof(BKPropertyGroupExpander));
            foreach (BKPropertyGroupExpander element in this.expanders)
            {
                descriptor.RemoveValueChanged(element, new EventHandler(this.OnChildIsExpandedChanged));
            }
        }

        /// <summary>
        /// Controls the "Single-Expanded" Behavior of the Expander. Only one <see cref="BKPropertyGroupExpander" /> can be expanded at a time.
        /// </summary>
        private void OnChildIsExpandedChanged(object sender, EventArgs args)
        {
            // Only expansion matters. Collapsing a group never opens another one, so all groups
            // may end up closed.
            if (!this.IsInAutoCollapseMode || this.expanders == null || this.isRunningExpanded)
            {
                return;
            }
            var expander = sender as BKPropertyGroupExpander;
            if (expander.IsExpanded)
            {
                isRunningExpanded = true;
                // The list excludes the group that just expanded, so it stays open while every
                // other tracked group is closed.
                var expanderList = this.expanders.Where(e => e != null && e != expander);
                foreach (BKPropertyGroupExpander currentExpander in expanderList)
                {
                    currentExpander.IsExpanded = false;
                }
                // The guard is reset only after every sibling has been collapsed.
                isRunningExpanded = false;
            }
        }
    }
}
