/*
 * A templated WPF panel that narrows its title border or root menu on each size change, so the
 * header content and options menu keep room. It also tracks which nested panel directly holds
 * keyboard focus. OnApplyTemplate looks up the named template parts. The SizeChanged handler does
 * nothing until the parts it needs are found, and it keeps the widest wanted header width in a
 * field across calls. When IsKeyboardFocusWithin changes, OnPropertyChanged marks the innermost
 * BKPanel holding focus, clears that mark on an ancestor panel, and gives it back to the nearest
 * ancestor once focus leaves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Title, Menu, IsExpanded and IsKeyboardFocusWithinThisPanel, used below without being
    /// declared here, are instance members inherited from BKPanelBase.
    /// </summary>
    public class BKPanel : BKPanelBase
    {
        #region template parts
        //
        // template parts are objects named in the control template and are always gettable after the style has been applied
        // the template parts are being used in styles to visually compose layout of a custom control
        //
        Grid part_Grid;             // root element of the control
        ContentPresenter part_Content; //holds the panel content in its visual tree
        ContentPresenter part_Header; //holds the header in its visual tree
        /// <summary>
        /// Its desired width is subtracted from the panel width when working out how much room the
        /// title or menu may take.
        /// </summary>
        StackPanel part_OptionsMenu;
        /// <summary>
        /// Hosts the root menu; the resizing logic sets its Width to 33, to a computed width, or
        /// back to NaN, which means automatic sizing.
        /// </summary>
        ContentPresenter part_Menu;
        /// <summary>
        /// Both its Width and its ToolTip are set by the resizing logic; a Width of NaN lets the
        /// border size itself to the title.
        /// </summary>
        Border part_Title;
        ColumnDefinition part_TitleColumn;
        /// <summary>
        /// Its ActualWidth is compared with the header's wanted width to decide whether the header
        /// is being squeezed.
        /// </summary>
        ColumnDefinition part_HeaderColumn;

        /// <summary>
        /// Widest header width wanted so far, taken as the header's desired width plus
        /// overflowBuffer; it starts at 0 and is kept across SizeChanged calls.
        /// </summary>
        double maxDesiredHeaderWidth = 0;
        /// <summary>
        /// Extra device-independent pixels added to the header's desired width before it is stored
        /// or compared.
        /// </summary>
        const double overflowBuffer = 12;

        #endregion

        #region dependency properties

        /// <summary>
        /// When greater than 0, this fixed width is reserved for the header instead of the measured
        /// one, and the toolbar-overflow compact path is never taken; the default 0 uses
        /// measurement.
        /// </summary>
        public static readonly DependencyProperty MinHeaderWidthToShowFullTitleOrMenuProperty = DependencyProperty.Register(
            "MinHeaderWidthToShowFullTitleOrMenu", typeof(double), typeof(BKPanel), new PropertyMetadata(0d));

        public double MinHeaderWidthToShowFullTitleOrMenu
        {
            get { return (double)GetValue(MinHeaderWidthToShowFullTitleOrMenuProperty); }
            set { SetValue(MinHeaderWidthToShowFullTitleOrMenuProperty, value); }
        }

        /// <summary>
        /// When false the SizeChanged handler does nothing, so the title and menu keep whatever
        /// Width and ToolTip they last had.
        /// </summary>
        public static readonly DependencyProperty UseSmartPanelHeaderResizingProperty = DependencyProperty.Register(
            "UseSmartPanelHeaderResizing", typeof(bool), typeof(BKPanel), new PropertyMetadata(true));

        public bool UseSmartPanelHeaderResizing
        {
            get { return (bool)GetValue(UseSmartPanelHeaderResizingProperty); }
            set { SetValue(UseSmartPanelHeaderResizingProperty, value); }
        }

        /// <summary>
        /// Like the other Show, Has and header properties here, it is registered with no change
        /// callback, so setting it only stores a value for styles, triggers or bindings to read.
        /// </summary>
        public static readonly DependencyProperty ShowMenuAndHeaderProperty = DependencyProperty.Register(
            "ShowMenuAndHeader", typeof(bool), typeof(BKPanel), new PropertyMetadata(true));

        public bool ShowMenuAndHeader
        {
            get { return (bool)GetValue(ShowMenuAndHeaderProperty); }
            set
            {
                SetValue(ShowMenuAndHeaderProperty, value);
            }
        }

        public static readonly DependencyProperty ShowHeaderProperty = DependencyProperty.Register(
            "ShowHeader", typeof(bool), typeof(BKPanel), new PropertyMetadata(true));

        public bool ShowHeader
        {
            get { return (bool)GetValue(ShowHeaderProperty); }
            set
            {
                SetValue(ShowHeaderProperty, value);
            }
        }

        public static readonly DependencyProperty HasHeaderShadowProperty = DependencyProperty.Register(
            "HasHeaderShadow", typeof(bool), typeof(BKPanel), new PropertyMetadata(true));

        public bool HasHeaderShadow
        {
            get { return (bool)GetValue(HasHeaderShadowProperty); }
            set { SetValue(HasHeaderShadowProperty, value); }
        }

        public static readonly DependencyProperty HasExtendedHeaderProperty = DependencyProperty.Register(
            "HasExtendedHeader", typeof(bool), typeof(BKPanel), new PropertyMetadata(false));

        public bool HasExtendedHeader
        {
            get { return (bool)GetValue(HasExtendedHeaderProperty); }
            set { SetValue(HasExtendedHeaderProperty, value); }
        }

        /// <summary>
        /// Typed as object, so any value or element can be assigned; the default is null.
        /// </summary>
        public static readonly DependencyProperty LeftHeaderProperty = DependencyProperty.Register(
            "LeftHeader", typeof(object), typeof(BKPanel), new PropertyMetadata(null));

        public object LeftHeader
        {
            get { return GetValue(LeftHeaderProperty); }
            set { SetValue(LeftHeaderProperty, value); }
        }

        public static readonly DependencyProperty LeftHeaderStringFormatProperty = DependencyProperty.Register(
            "LeftHeaderStringFormat", typeof(string), typeof(BKPanel), new PropertyMetadata(null));

        public string LeftHeaderStringFormat
        {
            get { return (string)GetValue(LeftHeaderStringFormatProperty); }
            set { SetValue(LeftHeaderStringFormatProperty, value); }
        }

        public static readonly DependencyProperty LeftHeaderTeamplateProperty = DependencyProperty.Register(
            "LeftHeaderTeamplate", typeof(DataTemplate), typeof(BKPanel), new PropertyMetadata(null));

        public DataTemplate LeftHeaderTeamplate
        {
            get { return (DataTemplate)GetValue(LeftHeaderTeamplateProperty); }
            set { SetValue(LeftHeaderTeamplateProperty, value); }
        }

        public static readonly DependencyProperty LeftHeaderTemplateSelectorProperty = DependencyProperty.Register(
            "LeftHeaderTemplateSelector", typeof(DataTemplateSelector), typeof(BKPanel), new PropertyMetadata(null));

        public DataTemplateSelector LeftHeaderTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(LeftHeaderTemplateSelectorProperty); }
            set { SetValue(LeftHeaderTemplateSelectorProperty, value); }
        }
        /// <summary>
        /// Defaults to BKPanelAppearance.Default and has no change callback.
        /// </summary>
        public static readonly DependencyProperty PanelAppearanceProperty = DependencyProperty.Register(
            "PanelAppearance", typeof(BKPanelAppearance), typeof(BKPanel), new PropertyMetadata(BKPanelAppearance.Default));

        public BKPanelAppearance PanelAppearance
        {
            get { return (BKPanelAppearance)GetValue(PanelAppearanceProperty); }
            set { SetValue(PanelAppearanceProperty, value); }
        }

        public static readonly DependencyProperty RightHeaderProperty = DependencyProperty.Register(
            "RightHeader", typeof(object), typeof(BKPanel), new PropertyMetadata(null));

        public object RightHeader
        {
            get { return GetValue(RightHeaderProperty); }
            set { SetValue(RightHeaderProperty, value); }
        }

        public static readonly DependencyProperty RightHeaderStringFormatProperty = DependencyProperty.Register(
            "RightHeaderStringFormat", typeof(string), typeof(BKPanel), new PropertyMetadata(null));

        public string RightHeaderStringFormat
        {
            get { return (string)GetValue(RightHeaderStringFormatProperty); }
            set { SetValue(RightHeaderStringFormatProperty, value); }
        }

        public static readonly DependencyProperty RightHeaderTeamplateProperty = DependencyProperty.Register(
            "RightHeaderTeamplate", typeof(DataTemplate), typeof(BKPanel), new PropertyMetadata(null));

        public DataTemplate RightHeaderTeamplate
        {
            get { return (DataTemplate)GetValue(RightHeaderTeamplateProperty); }
            set { SetValue(RightHeaderTeamplateProperty, value); }
        }

        public static readonly DependencyProperty RightHeaderTemplateSelectorProperty = DependencyProperty.Register(
            "RightHeaderTemplateSelector", typeof(DataTemplateSelector), typeof(BKPanel), new PropertyMetadata(null));

        public DataTemplateSelector RightHeaderTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(RightHeaderTemplateSelectorProperty); }
            set { SetValue(RightHeaderTemplateSelectorProperty, value); }
        }

        #endregion

        /// <summary>
        /// Overrides the default style key so WPF looks up a style keyed by BKPanel rather than by
        /// the base class's type.
        /// </summary>
        static BKPanel()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPanel), new FrameworkPropertyMetadata(typeof(BKPanel)));
        }

        public BKPanel() : base()
        {
            // WeakEventManager finds the event by its name string, so renaming SizeChanged or
            // Loaded without updating these strings breaks the registration.
            WeakEventManager<BKPanel, SizeChangedEventArgs>.AddHandler(this, "SizeChanged", BKPanel_SizeChanged);
            WeakEventManager<BKPanel, RoutedEventArgs>.AddHandler(this, "Loaded", BKPanel_Loaded);
        }

        private void BKPanel_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Each part is fetched by name with as, so a part missing from the template or of another
        /// type leaves its field null. The SizeChanged handler checks the parts it uses before
        /// doing any work. Re-applying a template overwrites every field.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            part_Grid = GetTemplateChild("PART_LayoutRoot") as Grid;
            part_TitleColumn = GetTemplateChild("ColumnTitle") as ColumnDefinition;
            part_HeaderColumn = GetTemplateChild("ColumnHeader") as ColumnDefinition;
            part_Content = GetTemplateChild("PART_Content") as ContentPresenter;
            part_Header = GetTemplateChild("PART_Header") as ContentPresenter;
            part_Menu = GetTemplateChild("PART_Menu") as ContentPresenter;
            part_Title = GetTemplateChild("PART_TitleBorder") as Border;
            part_OptionsMenu = GetTemplateChild("PART_OptionsMenu") as StackPanel;

        }
        /// <summary>
        /// Recomputes the title or menu width on every size change. Example with
        /// MinHeaderWidthToShowFullTitleOrMenu 0, a stored header width of 200 and an options menu
        /// 40 wide: at ActualWidth 600 the allowable space is 600 − 200 − 40 = 360, so a title
        /// needing 137 gets automatic width. At ActualWidth 300 the space is 60, which is not above
        /// 64, so the title shrinks to 32 with its text as tooltip.
        /// </summary>
        void BKPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The panel must be expanded and every part used below must exist; otherwise all
            // widths are left as they were.
            if (UseSmartPanelHeaderResizing &&
                IsExpanded &&
                part_Menu != null &&
                part_Title != null &&
                part_Header != null &&
                part_HeaderColumn != null &&
                part_OptionsMenu != null)
            {
                double maxAllowableHeaderSpace = 0;
                double requiredTitleOrMenuWidth = 0;
                // menuTitle stays empty unless the first menu item is a MenuItem with a non-null
                // header; that empty value later selects compact menu mode.
                string menuTitle = "";

                // Grows the stored width whenever the header now wants more; a desired width of
                // 190 stores 202.
                if (maxDesiredHeaderWidth < part_Header.DesiredSize.Width + overflowBuffer)
                {
                    maxDesiredHeaderWidth = part_Header.DesiredSize.Width + overflowBuffer;
                }
                // Lets the stored width shrink as well: when the header wants at least 100 less
                // than its column's actual width, the stored width is reset to the current want. A
                // desired width of 150 in a 300-wide column gives 162.
                if (part_Header.DesiredSize.Width < part_HeaderColumn.ActualWidth - 100)
                {
                    maxDesiredHeaderWidth = part_Header.DesiredSize.Width + overflowBuffer;
                }
                // A positive minimum replaces the measured header width. Either way the options
                // menu width is also taken off, and the result can be negative on narrow panels.
                if (MinHeaderWidthToShowFullTitleOrMenu > 0)
                {
                    maxAllowableHeaderSpace = ActualWidth - MinHeaderWidthToShowFullTitleOrMenu - part_OptionsMenu.DesiredSize.Width;
                }
                else
                {
                    maxAllowableHeaderSpace = ActualWidth - maxDesiredHeaderWidth - part_OptionsMenu.DesiredSize.Width;
                }
                // The title is measured first; the menu is measured only when the title border is
                // hidden or the title is empty.
                if (part_Title.Visibility == Visibility.Visible && !string.IsNullOrEmpty(Title))
                {
                    requiredTitleOrMenuWidth = MenuRootItemSize(Title).Width + 17; //17 is appx 8 for margin + 9 for drop-down button arrow
                }
                else if (part_Menu.Visibility == Visibility.Visible && Menu != null && Menu.Items.Count > 0)
                {
                    // Only the first menu item is measured. An empty Items collection is skipped.
                    System.Windows.Controls.MenuItem control = Menu.Items[0] as System.Windows.Controls.MenuItem;
                    if (control != null && control.Header != null)
                    {
                        menuTitle = control.Header.ToString();
                        if (string.IsNullOrEmpty(menuTitle))
                        {
                            // An empty header text still needs 33, the same width the compact menu
                            // presenter is given below.
                            requiredTitleOrMenuWidth = 33;
                        }
                        else
                        {
                            // Text width plus 33; text 80 wide needs 113.
                            requiredTitleOrMenuWidth = MenuRootItemSize(menuTitle).Width + 33;
                        }
                    }
                }
                else
                {
                    requiredTitleOrMenuWidth = 0;
                }

                // Compact-only path. It is taken when no minimum is set, the header column is
                // narrower than the header wants, and a toolbar inside the header already has
                // overflow items. Nothing changes here when neither the title nor the menu needed
                // width.
                if (MinHeaderWidthToShowFullTitleOrMenu == 0 &&
                    part_HeaderColumn.ActualWidth < maxDesiredHeaderWidth &&
                    ContainsToolBarWithOverflow(part_Header))
                {
                    if (requiredTitleOrMenuWidth > 0)
                    {
                        // The title border is preferred over the menu, in the same order as the
                        // measuring above.
                        if (part_Title.Visibility == Visibility.Visible)
                        {
                            part_Title.Width = 32;
                            part_Title.ToolTip = Title;
                        }
                        else if (part_Menu.Visibility == Visibility.Visible)
                        {
                            Menu.ShowCompact = true;
                            part_Menu.Width = 33;
                        }
                    }
                }
                else
                {
                    // Three outcomes for the title: automatic width with no tooltip when it fits,
                    // the full allowable space when that is above 64, and otherwise a 32-wide
                    // border with the title as tooltip.
                    if (part_Title.Visibility == Visibility.Visible && !string.IsNullOrEmpty(Title))
                    {
                        if (requiredTitleOrMenuWidth < maxAllowableHeaderSpace)
                        {
                            part_Title.Width = double.NaN;
                            part_Title.ToolTip = null;
                        }
                        else if (maxAllowableHeaderSpace > 64)
                        {
                            part_Title.Width = maxAllowableHeaderSpace;
                            part_Title.ToolTip = Title;
                        }
                        else
                        {
                            part_Title.Width = 32;
                            part_Title.ToolTip = Title;
                        }
                    }
                    else if (part_Menu.Visibility == Visibility.Visible && Menu != null)
                    {
                        // Same rule for the menu, except that an empty or missing first-item
                        // header always gives compact mode. Width goes back to NaN in every case
                        // except the one that uses the allowable space.
                        if (string.IsNullOrEmpty(menuTitle))
                        {
                            Menu.ShowCompact = true;
                            part_Menu.Width = double.NaN;
                        }
                        else if (requiredTitleOrMenuWidth < maxAllowableHeaderSpace)
                        {
                            Menu.ShowCompact = false;
                            part_Menu.Width = double.NaN;
                        }
                        else if (maxAllowableHeaderSpace > 64)
                        {
                            Menu.ShowCompact = false;
                            part_Menu.Width = maxAllowableHeaderSpace;
                        }
                        else
                        {
                            Menu.ShowCompact = true;
                            part_Menu.Width = double.NaN;
                        }
                    }
                }  
            }
        }
        /// <summary>
        /// Measures text as a menu root item renders it: a fixed font family, medium weight, size
        /// 13, the current UI culture, display formatting and this element's DPI scale. Null
        /// becomes an empty string before measuring.
        /// </summary>
        private Size MenuRootItemSize(string textToFormat)
        {
            if (string.IsNullOrEmpty(textToFormat))
            {
                textToFormat = "";
            }
            Typeface typeface = new Typeface(new FontFamily("Segoe UI"), FontStyles.Normal, FontWeights.Medium, FontStretches.Normal);
            // The DPI scale makes the measured width follow the pixel scaling of the monitor this
            // element is on.
            double pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            FormattedText formattedText = new FormattedText(textToFormat, System.Globalization.CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, typeface, 13d, BKBrushes.Text, null, TextFormattingMode.Display, pixelsPerDip);
            return new Size(formattedText.Width, formattedText.Height);
        }

        /// <summary>
        /// Get child Panel with keyboard focus
        /// </summary>
        /// <returns>The FrameworkElement</returns>
        private FrameworkElement PanelChildWithKeyboardFocusWithin(FrameworkElement parent)
        {
            // Depth-first search over descendants only, never parent itself. It returns the first
            // BKPanel that has keyboard focus within, and still descends through BKPanels that do
            // not. It returns null when no such panel exists.
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                FrameworkElement child = VisualTreeHelper.GetChild(parent, i) as FrameworkElement;
                if (child != null && child is PRIROLOR.Platform.Presentation.WPFStyles.BKPanel && child.IsKeyboardFocusWithin)
                {
                    return child;
                }
                else
                {
                    if (child != null)
                    {
                        FrameworkElement elementWithKeyboardFocus = PanelChildWithKeyboardFocusWithin(child);
                        if (elementWithKeyboardFocus != null)
                        {
                            return elementWithKeyboardFocus;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Determine if parent has any child panels in it's visual tree
        /// </summary>
        /// <param name="parent">parent FrameworkElement</param>
        /// <returns>True if has Panels in Visual tree</returns>
        private bool ContainsPanels(FrameworkElement parent)
        {
            // Depth-first; returns true at the first descendant BKPanel found.
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                FrameworkElement child = VisualTreeHelper.GetChild(parent, i) as FrameworkElement;
                if (child != null && child is PRIROLOR.Platform.Presentation.WPFStyles.BKPanel)
                {
                    return true;
                }
                else
                {
                    // Does not descend into a BKPropertiesPanel, so panels nested inside one are
                    // not found.
                    if (child != null && !(child is PRIROLOR.Platform.Presentation.WPFStyles.BKPropertiesPanel) && ContainsPanels(child))
                    {
                        return true;
                    }
                }

            }
            return false;
        }
        /// <summary>
        /// Determine if parent has any ToolBar with an Overflow in it's visual tree
        /// </summary>
        /// <param name="parent">parent FrameworkElement</param>
        /// <returns>True if has Panel with ToolBar & Overflow in Visual tree</returns>
        private bool ContainsToolBarWithOverflow(FrameworkElement parent)
        {
            // Depth-first. A ToolBar counts only if HasOverflowItems is true, and the search never
            // descends into a ToolBar, so toolbars nested in another toolbar are not examined.
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                FrameworkElement child = VisualTreeHelper.GetChild(parent, i) as FrameworkElement;
                if (child != null && child is System.Windows.Controls.ToolBar && ((ToolBar)child).HasOverflowItems)
                {
                    return true;
                }
                else
                {
                    if (child != null && !(child is System.Windows.Controls.ToolBar) && ContainsToolBarWithOverflow(child))
                    {
                        return true;
                    }
                }

            }
            return false;
        }
        /// <summary>
        /// Keeps IsKeyboardFocusWithinThisPanel true only on the innermost BKPanel that holds
        /// focus; all other property changes pass straight to the base.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == UIElement.IsKeyboardFocusWithinProperty)
            {
                // When focus arrives, this panel holds it directly only if no descendant BKPanel
                // has focus within.
                if ((bool)e.NewValue == true)
                {
                    var panel = PanelChildWithKeyboardFocusWithin(this);
                    if (panel == null)
                    {
                        IsKeyboardFocusWithinThisPanel = true;
                    }
                    else
                    {
                        IsKeyboardFocusWithinThisPanel = false;
                    }
                }
                else
                {
                    IsKeyboardFocusWithinThisPanel = false;
                }

                // Runs on both gain and loss. It walks up to the Window, clears the flag on the
                // first ancestor BKPanel that still has it, and stops there, so at most one
                // ancestor is cleared.
                DependencyObject parent = VisualTreeHelper.GetParent(this);
                while (parent != null && !(parent is Window))
                {
                    if (parent is BKPanel)
                    {
                        BKPanel parentPanel = parent as BKPanel;
                        if (parentPanel.IsKeyboardFocusWithinThisPanel)
                        {
                            parentPanel.IsKeyboardFocusWithinThisPanel = false;
                            break;
                        }
                    }
                    parent = VisualTreeHelper.GetParent(parent);
                }

                // When focus leaves this panel, the nearest ancestor panel may now hold it directly.
                if ((bool)e.NewValue == false)
                {
                    // Finds the nearest ancestor BKPanel, stopping at a Window. This runs after
                    // the clearing walk above, so a flag restored here is not cleared again by the
                    // same call.
                    DependencyObject ancestor = VisualTreeHelper.GetParent(this);
                    while (ancestor != null && !(ancestor is Window) && !(ancestor is BKPanel))
                    {
                        ancestor = VisualTreeHelper.GetParent(ancestor);
                    }
                    BKPanel ancestorPanel = ancestor as BKPanel;
                    // The flag is restored only if focus is still inside the ancestor and none of
                    // its nested panels holds it.
                    if (ancestorPanel != null && ancestorPanel.IsKeyboardFocusWithin && PanelChildWithKeyboardFocusWithin(ancestorPanel) == null)
                    {
                        ancestorPanel.IsKeyboardFocusWithinThisPanel = true;
                    }
                }
            }
            // The base call comes last, after the flags are updated.
            base.OnPropertyChanged(e);
        }
    }
}
