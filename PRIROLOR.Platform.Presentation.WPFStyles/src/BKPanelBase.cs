/*
 * Turns an Expander into a dockable panel with a title, header buttons and drag-to-rearrange
 * support. OnApplyTemplate looks up optional template parts; the close and undock buttons raise
 * bubbling routed events, and the restore button sets IsExpanded. A change to IsExpanded updates
 * IsCollapsed, a change to Title updates HasTitle, and a change to IsMaximized raises Maximized or
 * Restored. Setting Associate binds IsExpanded and IsCollapsible to a row or column definition.
 * Dragging is split across handlers that share private flags: OnMouseDown records where the press
 * landed, OnMouseMove starts DoDragDrop once the pointer has moved far enough, and
 * QueryContinueDrag clears IsDragging, whose change handler then resets those flags.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// The static constructor makes the panel focusable and expanded by default, so a new panel
    /// starts with IsExpanded true and IsCollapsed false.
    /// </summary>
    public class BKPanelBase : Expander
    {
        #region Private members (and no dependency properties)

        /// <summary>
        /// Template parts are looked up by name in OnApplyTemplate and stay null when the template
        /// does not define them; every use checks for null first.
        /// </summary>
        private Button part_CloseButton;
        private Button part_RestoreButton;
        private Button part_UndockButton;
        /// <summary>
        /// The header presenter is the first hit-test area for starting a drag; without it
        /// OnMouseDown never marks a potential drag, so the title border alone cannot start one.
        /// </summary>
        private ContentPresenter part_Header;
        /// <summary>
        /// The title border is the second drag hit-test area and is only checked when the press
        /// missed the header.
        /// </summary>
        private Border part_Title;
        /// <summary>
        /// Holds the press position relative to whichever part was hit (header or title), so
        /// OnMouseMove must measure against that same part for the delta to be meaningful.
        /// </summary>
        private Point pointMouseDown;
        /// <summary>
        /// At most one of these two flags is true after a press, because the title is only tested
        /// when the header test fails.
        /// </summary>
        private bool isMouseInHeader;
        private bool isMouseInTitle;
        /// <summary>
        /// Set only on a left press with no Ctrl, Alt or Shift key down, inside the header or
        /// title, while the logical parent is a BKDisplayGrid whose RearrangmentOptions is not
        /// None; OnMouseMove does nothing without it.
        /// </summary>
        private bool isPotentialDragDrop;
        private bool isDragging;

        #endregion //Private members (and no dependency properties)


        #region Dependency properties

        /// <summary>
        /// Accepts only null, a BKRowDefinition or a BKColumnDefinition; OnAssociatePropertyChanged
        /// throws for any other type.
        /// </summary>
        public static readonly DependencyProperty AssociateProperty = DependencyProperty.Register("Associate"
            , typeof(object)
            , typeof(BKPanelBase)
            , new PropertyMetadata(null, OnAssociatePropertyChanged));

        /// <summary>
        /// Like the other flags registered with BindsTwoWayByDefault, a binding to this property
        /// that gives no Mode becomes two-way, so the control can write values back to the source.
        /// </summary>
        public static readonly DependencyProperty CanUserRelocateProperty = DependencyProperty.Register("CanUserRelocate"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        
        public static readonly DependencyProperty CanCloseProperty = DependencyProperty.Register("CanClose"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        
        public static readonly DependencyProperty CanCollapseProperty = DependencyProperty.Register("CanCollapse"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        
        public static readonly DependencyProperty CanMaximizeProperty = DependencyProperty.Register("CanMaximize"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty CanUndockProperty = DependencyProperty.Register("CanUndock"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Registered without BindsTwoWayByDefault or a change handler, so it is purely a display
        /// value for the template.
        /// </summary>
        public static readonly DependencyProperty CollapsedTitleProperty = DependencyProperty.Register("CollapsedTitle"
            , typeof(string)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(""));

        /// <summary>
        /// Internal and derived: OnTitlePropertyChanged keeps it true for a non-empty Title and
        /// false for an empty one.
        /// </summary>
        internal static readonly DependencyProperty HasTitleProperty = DependencyProperty.Register("HasTitle"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new PropertyMetadata(false));

        /// <summary>
        /// Mirrors the inverse of IsExpanded; OnIsExpandedPropertyChanged writes it on every
        /// IsExpanded change.
        /// </summary>
        public static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register("IsCollapsed"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        
        /// <summary>
        /// Defaults to true, but once an Associate is set it is bound to the definition's
        /// IsCollapsible, and clearing the associate removes that binding again.
        /// </summary>
        public static readonly DependencyProperty IsCollapsibleProperty = DependencyProperty.Register("IsCollapsible"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty IsDockedProperty = DependencyProperty.Register("IsDocked"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        
        /// <summary>
        /// Internal flag for an active drag; going back to false triggers
        /// OnIsDraggingPropertyChanged, which resets the press-tracking flags.
        /// </summary>
        internal static readonly DependencyProperty IsDraggingProperty = DependencyProperty.Register("IsDragging"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new PropertyMetadata(false, OnIsDraggingPropertyChanged));
        
        public static readonly DependencyProperty IsInvertedProperty = DependencyProperty.Register("IsInverted"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        internal static readonly DependencyProperty IsKeyboardFocusWithinThisPanelProperty = DependencyProperty.Register("IsKeyboardFocusWithinThisPanel"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new PropertyMetadata(false));

        public static readonly DependencyProperty IsSidePanelProperty = DependencyProperty.Register("IsSidePanel"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty MenuProperty = DependencyProperty.Register("Menu"
            , typeof(BKPanelMenu)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        
        /// <summary>
        /// Plain double with a default of 0.0; nothing in this class reads it, so its effect
        /// depends on the template.
        /// </summary>
        public static readonly DependencyProperty MinWidthToShowTitleInMenuProperty = DependencyProperty.Register("MinWidthToShowTitleInMenu"
            , typeof(double)
            , typeof(BKPanelBase)
            , new PropertyMetadata(0.0));

        /// <summary>
        /// Each change runs OnTitlePropertyChanged to keep HasTitle in step; the default "" never
        /// fires the callback, which matches HasTitle's default of false.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title"
            , typeof(string)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata("", OnTitlePropertyChanged));

        /// <summary>
        /// Persisted sizes default to 250 and bind two-way by default so a bound source receives
        /// the user's size.
        /// </summary>
        public static readonly DependencyProperty PersistedWidthProperty = DependencyProperty.Register("PersistedWidth"
            , typeof(double)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(250.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty PersistedHeightProperty = DependencyProperty.Register("PersistedHeight"
            , typeof(double)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(250.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ShowPropertiesProperty = DependencyProperty.Register("ShowProperties"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Defaults to Vertical; OnAssociatePropertyChanged overwrites it with Vertical for a row
        /// associate and Horizontal for a column associate.
        /// </summary>
        public static readonly DependencyProperty CollapseDirectionProperty = DependencyProperty.Register("CollapseDirection"
            , typeof(Orientation)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(Orientation.Vertical));
        
        public static readonly DependencyProperty MaximizeDirectionProperty = DependencyProperty.Register("MaximizeDirection"
            , typeof(MaximizeDirection)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(MaximizeDirection.Both));

        /// <summary>
        /// Not BindsTwoWayByDefault; every actual change raises Maximized (true) or Restored
        /// (false), and while true OnMouseMove will not start a drag.
        /// </summary>
        public static readonly DependencyProperty IsMaximizedProperty = DependencyProperty.Register("IsMaximized"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new FrameworkPropertyMetadata(false, OnIsMaximizedPropertyChanged));

        public static readonly DependencyProperty HideAllWhileMaximizedInOneDirectionProperty = DependencyProperty.Register("HideAllWhileMaximizedInOneDirection"
            , typeof(Boolean)
            , typeof(BKPanelBase)
            , new PropertyMetadata(false));

        #endregion //Dependency properties


        #region Routed events

        #region Close

        /// <summary>
        /// Bubbles from the panel so an ancestor can handle the close; the event source is the
        /// element that was clicked, not the panel.
        /// </summary>
        public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent("Close"
            , RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKPanelBase));

        /// <summary>
        /// Event is raised when the panel is about to close.
        /// </summary>
        public event RoutedEventHandler Close
        {
            add
            {
                AddHandler(CloseEvent, value);
            }
            remove
            {
                RemoveHandler(CloseEvent, value);
            }
        }

        #endregion //Close

        #region Maximized

        /// <summary>
        /// Raised by OnIsMaximizedPropertyChanged only when IsMaximized changes to true.
        /// </summary>
        public static readonly RoutedEvent MaximizedEvent = EventManager.RegisterRoutedEvent("Maximized"
            , RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKPanelBase));

        /// <summary>
        /// Event is raised when the panel is maximized.
        /// </summary>
        public event RoutedEventHandler Maximized
        {
            add
            {
                AddHandler(MaximizedEvent, value);
            }
            remove
            {
                RemoveHandler(MaximizedEvent, value);
            }
        }

        #endregion //Maximized

        #region Restored

        /// <summary>
        /// Raised by OnIsMaximizedPropertyChanged whenever IsMaximized changes to false.
        /// </summary>
        public static readonly RoutedEvent RestoredEvent = EventManager.RegisterRoutedEvent("Restored"
            , RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKPanelBase));

        /// <summary>
        /// Event is raised when the panel is restored from maximized layout.
        /// </summary>
        public event RoutedEventHandler Restored
        {
            add
            {
                AddHandler(RestoredEvent, value);
            }
            remove
            {
                RemoveHandler(RestoredEvent, value);
            }
        }

        #endregion //Restored

        #region Undock

        /// <summary>
        /// Bubbling event raised from the undock button click, with the clicked element as source.
        /// </summary>
        public static readonly RoutedEvent UndockEvent = EventManager.RegisterRoutedEvent("Undock"
            , RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKPanelBase));

        public event RoutedEventHandler Undock
        {
            add
            {
                AddHandler(UndockEvent, value);
            }
            remove
            {
                RemoveHandler(UndockEvent, value);
            }
        }

        #endregion //Undock

        #endregion //Routed events
        

        #region Constructors

        /// <summary>
        /// Both handlers are attached through WeakEventManager on the panel's own events; the
        /// MouseDown handler sets keyboard focus, and QueryContinueDrag ends the drag state.
        /// </summary>
        public BKPanelBase() :base()
        {
            WeakEventManager<BKPanelBase, MouseButtonEventArgs>.AddHandler(this, "MouseDown", BKPanelBase_MouseDown);
            WeakEventManager<BKPanelBase, QueryContinueDragEventArgs>.AddHandler(this, "QueryContinueDrag", BKPanelBase_QueryContinueDrag);
        }

        /// <summary>
        /// Focusable must be true or Keyboard.Focus(this) in BKPanelBase_MouseDown would have no
        /// effect; the IsExpanded override both changes the default to expanded and hooks the
        /// handler that keeps IsCollapsed in step.
        /// </summary>
        static BKPanelBase()
        {
            FocusableProperty.OverrideMetadata(typeof(BKPanelBase), new FrameworkPropertyMetadata(true));
            IsExpandedProperty.OverrideMetadata(typeof(BKPanelBase), new FrameworkPropertyMetadata(true, OnIsExpandedPropertyChanged));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPanelBase), new FrameworkPropertyMetadata(typeof(BKPanelBase)));
        }

        #endregion //Constructors


        #region Base class overrides

        /// <summary>
        /// Every part is optional: a missing button simply has no click handler, and a missing
        /// header disables drag detection.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            #region Close

            //Get the close button part
            part_CloseButton = GetTemplateChild("PART_CloseButton") as Button;

            //Attach event handler for close button click
            if (part_CloseButton != null)
            {
                // Wired weakly, so the button holds no strong reference to the panel through this
                // handler.
                WeakEventManager<Button, RoutedEventArgs>.AddHandler(part_CloseButton, "Click", Part_CloseButton_Click);
            }

            #endregion //Close

            #region Restore

            //Get the restore button part
            part_RestoreButton = GetTemplateChild("PART_RestoreButton") as Button;

            //Attach event handler for restore button click
            if (part_RestoreButton != null)
            {
                // Restore only sets IsExpanded; it does not change IsMaximized.
                WeakEventManager<Button, RoutedEventArgs>.AddHandler(part_RestoreButton, "Click", Part_RestoreButton_Click);
            }

            #endregion //Restore

            #region Undock

            //Get the undock button part
            part_UndockButton = GetTemplateChild("PART_UndockButton") as Button;

            //Attach event handler for undock button click
            if (part_UndockButton != null)
            {
                WeakEventManager<Button, RoutedEventArgs>.AddHandler(part_UndockButton, "Click", Part_UndockButton_Click);
            }

            #endregion //Undock

            #region Header

            //Get the header part for drag detection
            part_Header = GetTemplateChild("PART_Header") as ContentPresenter;

            #endregion //Header

            #region Title

            //Get the title part for drag detection
            part_Title = GetTemplateChild("PART_TitleBorder") as Border;

            #endregion //Title
        }

        #endregion //Base class overrides
        

        #region Properties

        #region Associate

        /// <summary>
        /// Changing the value re-wires bindings in OnAssociatePropertyChanged, so set it only to a
        /// row or column definition or to null.
        /// </summary>
        public object Associate
        {
            get { return GetValue(AssociateProperty); }
            set { SetValue(AssociateProperty, value); }
        }

        /// <summary>
        /// Event fires whenever the associate property of this panel has changed
        /// </summary>
        private static void OnAssociatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //Get the PRIROLOR panel
            BKPanelBase panel = (BKPanelBase)d;
            //Clear out the old binding if one exists
                        
            if (e.OldValue != null && e.OldValue is BKRowDefinition)
            {
                //Assume we were previously bound to a BKRowDefinition.IsExpandedProperty
                BindingOperations.ClearBinding((BKRowDefinition)e.OldValue, BKRowDefinition.IsExpandedProperty);
                // Clearing the IsCollapsible binding lets that property fall back to its non-bound
                // value, which is true unless a style or local value says otherwise.
                BindingOperations.ClearBinding(panel, BKPanelBase.IsCollapsibleProperty);
            }
            else if (e.OldValue != null && e.OldValue is BKColumnDefinition)
            {
                //Assume we were previously bound to a BKColumnDefinition.IsExpandedProperty
                BindingOperations.ClearBinding((BKColumnDefinition)e.OldValue, BKColumnDefinition.IsExpandedProperty);
                BindingOperations.ClearBinding(panel, BKPanelBase.IsCollapsibleProperty);
            }

            //Make the binding from the panel to the associate
            if (e.NewValue is BKRowDefinition)
            {
                // A row collapses along the vertical axis, so the direction is fixed before the
                // bindings are made.
                panel.CollapseDirection = Orientation.Vertical;

                //The value IS a BKRowDefinition
                BKRowDefinition rowDefinition = (BKRowDefinition)e.NewValue;

                //Create a two way binding from the row definition to the panel
                Binding newBinding = new Binding();
                // The binding sits on the row definition with the panel as source, so the
                // definition takes the panel's IsExpanded at once and writes its own changes back
                // to the panel.
                newBinding.Source = panel;
                newBinding.Path = new PropertyPath("IsExpanded");
                newBinding.Mode = BindingMode.TwoWay;
                rowDefinition.SetBinding(BKRowDefinition.IsExpandedProperty, newBinding);

                //One-way binding for row definition IsCollapsible model value to the panel view
                Binding oneWayBinding = new Binding();
                // Here the panel is the target and the definition is the source, so the
                // definition's IsCollapsible drives the panel; the mode is left at its default,
                // which follows the target property's metadata.
                oneWayBinding.Source = rowDefinition;
                oneWayBinding.Path = new PropertyPath("IsCollapsible");
                panel.SetBinding(BKPanelBase.IsCollapsibleProperty, oneWayBinding);
            }
            else if (e.NewValue is BKColumnDefinition)
            {
                // A column collapses along the horizontal axis; the rest of this branch mirrors
                // the row branch.
                panel.CollapseDirection = Orientation.Horizontal;

                //The value IS a BKColumnDefinition
                BKColumnDefinition columnDefinition = (BKColumnDefinition)e.NewValue;

                //Create a two way binding from the column definition to the panel
                Binding newBinding = new Binding();
                newBinding.Source = panel;
                newBinding.Path = new PropertyPath("IsExpanded");
                newBinding.Mode = BindingMode.TwoWay;
                columnDefinition.SetBinding(BKColumnDefinition.IsExpandedProperty, newBinding);

                //One-way binding for column definition IsCollapsible model value to the panel view
                Binding oneWayBinding = new Binding();
                oneWayBinding.Source = columnDefinition;
                oneWayBinding.Path = new PropertyPath("IsCollapsible");
                panel.SetBinding(BKPanelBase.IsCollapsibleProperty, oneWayBinding);
            }
            else if (e.NewValue != null)
            {
                // By the time this throws, any binding to a previous row or column associate has
                // already been cleared.
                throw new Exception("The associate of a BKPanelBase can only be of type null, BKColumnDefinition or BKRowDefinition.");
            }
            
        }

        #endregion //Associate

        #region CanClose

        public bool CanClose
        {
            get { return (Boolean)GetValue(CanCloseProperty); }
            set { SetValue(CanCloseProperty, value); }
        }

        #endregion //CanClose

        #region CanCollapse

        public bool CanCollapse
        {
            get { return (Boolean)GetValue(CanCollapseProperty); }
            set { SetValue(CanCollapseProperty, value); }
        }

        #endregion //CanCollapse

        #region CanMaximize

        public bool CanMaximize
        {
            get { return (Boolean)GetValue(CanMaximizeProperty); }
            set { SetValue(CanMaximizeProperty, value); }
        }

        #endregion //CanMaximize

        #region CanUndock

        public bool CanUndock
        {
            get { return (Boolean)GetValue(CanUndockProperty); }
            set { SetValue(CanUndockProperty, value); }
        }

        #endregion //CanUndock

        #region CanUserRelocate

        public bool CanUserRelocate
        {
            get { return (Boolean)GetValue(CanUserRelocateProperty); }
            set { SetValue(CanUserRelocateProperty, value); }
        }

        #endregion //CanUserRelocate

        #region CollapsedTitle

        public string CollapsedTitle
        {
            get { return (string)GetValue(CollapsedTitleProperty); }
            set { SetValue(CollapsedTitleProperty, value); }
        }

        #endregion //CollapsedTitle

        #region HasTitle

        internal bool HasTitle
        {
            get { return (Boolean)GetValue(HasTitleProperty); }
            set { SetValue(HasTitleProperty, value); }
        }

        #endregion //HasTitle

        #region IsCollapsed

        public bool IsCollapsed
        {
            get { return (Boolean)GetValue(IsCollapsedProperty); }
            set { SetValue(IsCollapsedProperty, value); }
        }

        #endregion //IsCollapsed

        #region IsCollapsible

        /// <summary>
        /// Gets or sets a value indicating whether the panel can be expanded or collapsed.
        /// </summary>
        public bool IsCollapsible
        {
            get { return (Boolean)GetValue(IsCollapsibleProperty); }
            set { SetValue(IsCollapsibleProperty, value); }
        }

        #endregion //IsCollapsible

        #region IsDocked

        public bool IsDocked
        {
            get { return (Boolean)GetValue(IsDockedProperty); }
            set { SetValue(IsDockedProperty, value); }
        }

        #endregion //IsDocked

        #region IsDragging

        /// <summary>
        /// Acts only when dragging turns off, so that a finished or cancelled drag cannot leave a
        /// stale press state for the next mouse move.
        /// </summary>
        private static void OnIsDraggingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKPanelBase panel = d as BKPanelBase;
            if (panel != null && !(Boolean)e.NewValue)
            {
                panel.isPotentialDragDrop = false;
                panel.isMouseInHeader = false;
                panel.isMouseInTitle = false;
            }
        }

        /// <summary>
        /// The public wrapper lets callers such as a hosting grid end a drag; setting it to false
        /// also resets the press flags.
        /// </summary>
        public bool IsDragging
        {
            get { return (Boolean)GetValue(IsDraggingProperty); }
            set { SetValue(IsDraggingProperty, value); }
        }

        #endregion //IsDragging

        #region IsExpanded

        /// <summary>
        /// Runs only on an actual change, and since both defaults agree (expanded and not
        /// collapsed) IsCollapsed always ends up as the inverse of IsExpanded.
        /// </summary>
        private static void OnIsExpandedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKPanelBase resizablePanel = (BKPanelBase)d;

            if ((Boolean)e.NewValue)
            {
                //Is expanded
                resizablePanel.IsCollapsed = false;
            }
            else
            {
                //Is collapsed
                resizablePanel.IsCollapsed = true;
            }
        }

        #endregion //IsExpanded

        #region IsInverted

        /// <summary>
        /// Gets or sets a value indicating whether the header is displayed at the bottom for a horizontally collapsing panel or on right for a vertically collapsing panel.
        /// </summary>
        public bool IsInverted
        {
            get { return (Boolean)GetValue(IsInvertedProperty); }
            set { SetValue(IsInvertedProperty, value); }
        }

        #endregion //IsInverted

        #region IsKeyboardFocusWithinThisPanel

        internal bool IsKeyboardFocusWithinThisPanel
        {
            get { return (Boolean)GetValue(IsKeyboardFocusWithinThisPanelProperty); }
            set { SetValue(IsKeyboardFocusWithinThisPanelProperty, value); }
        }

        #endregion //IsKeyboardFocusWithinThisPanel

        #region IsSidePanel

        public bool IsSidePanel
        {
            get { return (Boolean)GetValue(IsSidePanelProperty); }
            set { SetValue(IsSidePanelProperty, value); }
        }

        #endregion //IsSidePanel

        #region Menu

        public BKPanelMenu Menu
        {
            get { return (BKPanelMenu)GetValue(MenuProperty); }
            set { SetValue(MenuProperty, value); }
        }
        
        #endregion //Menu
        
        #region MinWidthToShowTitleInMenu

        public double MinWidthToShowTitleInMenu
        {
            get { return (double)GetValue(MinWidthToShowTitleInMenuProperty); }
            set { SetValue(MinWidthToShowTitleInMenuProperty, value); }
        }

        #endregion //MinWidthToShowTitleInMenu

        #region Title

        /// <summary>
        /// A null Title leaves HasTitle as it was; "" sets it to false and any other string, such
        /// as "Layers", sets it to true.
        /// </summary>
        private static void OnTitlePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKPanelBase resizablePanel = (BKPanelBase)d;
            string newValue = (string)e.NewValue;
            if (resizablePanel != null && newValue != null)
            {
                if (newValue != "")
                {
                    resizablePanel.HasTitle = true;
                }
                else
                {
                    resizablePanel.HasTitle = false;
                }
            }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        #endregion //Title
        
        #region PersistedWidth
    
        public double PersistedWidth
        {
            get { return (double)GetValue(PersistedWidthProperty); }
            set { SetValue(PersistedWidthProperty, value); }
        }

        #endregion //PersistedWidth

        #region PersistedHeight

        public double PersistedHeight
        {
            get { return (double)GetValue(PersistedHeightProperty); }
            set { SetValue(PersistedHeightProperty, value); }
        }

        #endregion //PersistedHeight

        #region ShowProperties

        public bool ShowProperties
        {
            get { return (Boolean)GetValue(ShowPropertiesProperty); }
            set { SetValue(ShowPropertiesProperty, value); }
        }

        #endregion //ShowProperties

        #region CollapseDirection

        public Orientation CollapseDirection
        {
            get { return (Orientation)GetValue(CollapseDirectionProperty); }
            set { SetValue(CollapseDirectionProperty, value); }
        }

        #endregion // CollapseDirection

        #region MaximizeDirection

        public MaximizeDirection MaximizeDirection
        {
            get { return (MaximizeDirection)GetValue(MaximizeDirectionProperty); }
            set { SetValue(MaximizeDirectionProperty, value); }
        }

        #endregion // MaximizeDirection

        #region IsMaximized

        /// <summary>
        /// Event fires whenever the IsMaximized property of this panel has changed
        /// </summary>
        private static void OnIsMaximizedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only real changes reach here: false to true raises Maximized, true to false raises
            // Restored, both with the panel as source.
            BKPanelBase panel = (BKPanelBase)d;
            bool isMaximized = (bool)e.NewValue;

            if (panel != null && isMaximized)
            {
                panel.RaiseEvent(new RoutedEventArgs(BKPanelBase.MaximizedEvent, panel));
            }
            else if (panel != null)
            {
                panel.RaiseEvent(new RoutedEventArgs(BKPanelBase.RestoredEvent, panel));
            }

        }

        public bool IsMaximized
        {
            get { return (Boolean)GetValue(IsMaximizedProperty); }
            set { SetValue(IsMaximizedProperty, value); }
        }

        #endregion // IsMaximized

        #region HideAllWhileMaximizedInOneDirection

        public bool HideAllWhileMaximizedInOneDirection
        {
            get { return (Boolean)GetValue(HideAllWhileMaximizedInOneDirectionProperty); }
            set { SetValue(HideAllWhileMaximizedInOneDirectionProperty, value); }
        }

        #endregion // HideAllWhileMaximizedInOneDirection

        #endregion // Properties


        #region Event handling methods

        #region Base class overrides

        /// <summary>
        /// Every press starts by clearing both hit flags; isPotentialDragDrop is recomputed in
        /// every branch below, so it never keeps a value from an earlier press.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            this.isMouseInHeader = false;
            this.isMouseInTitle = false;

            //Check if control started drag and drop operation
            if (this.part_Header != null && e.LeftButton == MouseButtonState.Pressed
             && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl)
             && !Keyboard.IsKeyDown(Key.LeftAlt) && !Keyboard.IsKeyDown(Key.RightAlt)
             && !Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift))
            {
                //Mouse over header?
                this.pointMouseDown = Mouse.GetPosition(this.part_Header);
                // The test rectangle is in the header's own coordinates from its origin, so a
                // header 200 by 24 contains (150, 10) but not (-5, 10) or (150, 30); Rect.Contains
                // counts points on the edges as inside.
                Rect positioningRect = new Rect(0, 0, this.part_Header.ActualWidth, this.part_Header.ActualHeight);
                bool containsPoint = positioningRect.Contains(this.pointMouseDown);
                //We found drag detection
                if (containsPoint)
                {
                    this.isMouseInHeader = true;
                }
                else
                {
                    //Mouse over title?
                    if (this.part_Title != null)
                    {
                        // The press point is replaced by one relative to the title, which
                        // OnMouseMove then compares against the title position.
                        this.pointMouseDown = Mouse.GetPosition(this.part_Title);
                        positioningRect = new Rect(0, 0, this.part_Title.ActualWidth, this.part_Title.ActualHeight);
                        containsPoint = positioningRect.Contains(this.pointMouseDown);
                        //We found drag detection
                        if (containsPoint)
                        {
                            this.isMouseInTitle = true;
                        }
                    }
                }

                // Uses the logical Parent, so only a panel placed directly in a BKDisplayGrid that
                // allows rearrangement can be dragged.
                if (this.Parent is BKDisplayGrid && ((BKDisplayGrid)this.Parent).RearrangmentOptions != BKRearrangmentOptions.None)
                {
                    //We are in a display grid panel supporting rearrangement
                    //A drag may start when mouse is pressed inside panel header or title
                    if (this.isMouseInHeader || this.isMouseInTitle)
                    {
                        this.isPotentialDragDrop = true;
                    }
                    else
                    {
                        this.isPotentialDragDrop = false;
                    }
                }
                else
                {
                    this.isPotentialDragDrop = false;
                }
            }
            else
            {
                this.isPotentialDragDrop = false;
            }
        }

        /// <summary>
        /// Does nothing unless the last press marked a potential drag and the header part exists.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (this.part_Header != null && this.isPotentialDragDrop)
            {
                //Determine here if it is mouse over a drag detection part
                Point currentPosition = new Point();

                //Is the mouse pointer over the header?
                if (this.isMouseInHeader)
                {
                    //Yes, it does point to the header
                    currentPosition = Mouse.GetPosition(this.part_Header);
                }
                else if (this.isMouseInTitle)
                {
                    //Is the mouse pointer over the title?
                    currentPosition = Mouse.GetPosition(this.part_Title);
                }

                //Check if control started drag and drop operation
                double deltaX = Math.Abs(currentPosition.X - this.pointMouseDown.X);
                // The delta is measured in the same part that was pressed; with a horizontal
                // threshold of 4, a press at (10, 5) and a move to (15, 5) gives deltaX 5, which
                // exceeds it and starts the drag.
                double deltaY = Math.Abs(currentPosition.Y - this.pointMouseDown.Y);
                
                // A maximized panel is never dragged, and the button and modifier checks are
                // repeated because the state may have changed since the press.
                if (!this.isDragging && !this.IsMaximized && e.LeftButton == MouseButtonState.Pressed
                    && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl)
                    && !Keyboard.IsKeyDown(Key.LeftAlt) && !Keyboard.IsKeyDown(Key.RightAlt)
                    && !Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift))
                {
                    if (deltaX > SystemParameters.MinimumHorizontalDragDistance
                       || deltaY > SystemParameters.MinimumVerticalDragDistance)
                    {
                        DataObject data = new DataObject();
                        // The panel itself is stored under its type as key, so a drop target reads
                        // it back with GetData(typeof(BKPanelBase)).
                        data.SetData(typeof(BKPanelBase), this);
                        if (data != null && data.GetDataPresent(typeof(BKPanelBase)))
                        {
                            // IsDragging is set first because DoDragDrop blocks until the drop
                            // finishes or is cancelled, and QueryContinueDrag runs during that
                            // call.
                            this.IsDragging = true;
                            DragDrop.DoDragDrop(this, data, DragDropEffects.Copy | DragDropEffects.Move);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Event fires whenever a drag operation is in progress.
        /// </summary>
        private void BKPanelBase_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // The grid is null when the panel's logical parent is not a BKDisplayGrid; both
            // cleanup branches check for this.
            BKDisplayGrid grid = this.Parent as BKDisplayGrid;
            //We are in the middle of a drag operation
            if (e.EscapePressed)
            {
                //User has pressed escape, cancel drag and drop operation
                this.IsDragging = false;

                //Cleanup
                if (grid != null)
                {
                    // Escape cancels the drag, so the docking preview the grid may be showing is
                    // hidden.
                    grid.HideDockingAreaPreview();
                }
            }
            else if (e.KeyStates == DragDropKeyStates.None)
            {
                //Drag is no longer active
                this.IsDragging = false;

                //Cleanup
                if (grid != null)
                {
                    // No mouse buttons or modifier keys are down, so the drag is over; the
                    // IsDragging change also resets the press flags.
                    grid.HideDockingAreaPreview();
                }
            }
        }

        #endregion //Base class overrides

        #region Internal event handling methods

        /// <summary>
        /// Focus is set without handling the event, so the press still reaches OnMouseDown and
        /// bubbles to ancestors.
        /// </summary>
        private void BKPanelBase_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //Ensure keyboard focus is captured when user clicks
            //Note: With Handle MouseDown the first KeyDown was lost
            if (!this.IsKeyboardFocusWithin)
            {
                // Only done when focus is outside the panel, so clicking inside an already focused
                // child does not pull focus away from it.
                Keyboard.Focus(this);
            }
            //Do not handle the click in order to bubble event up
            e.Handled = false;
        }

        /// <summary>
        /// Passes the click's source on, so close handlers see the button (or the element inside
        /// it) as the source rather than the panel.
        /// </summary>
        private void Part_CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(BKPanelBase.CloseEvent, e.Source));
        }

        private void Part_RestoreButton_Click(object sender, RoutedEventArgs e)
        {
            //Let the dependency property change handler do the work
            this.IsExpanded = true;
        }

        private void Part_UndockButton_Click(object sender, RoutedEventArgs e)
        {
            // Like close, the routed Undock event carries the clicked element as its source.
            this.RaiseEvent(new RoutedEventArgs(BKPanelBase.UndockEvent, e.Source));
        }

        #endregion //Internal event handling methods

        #endregion //Event handling methods
    }
}
