/*
 * Extends the WPF tab control with a leading and a trailing content slot and with appearance
 * settings (tab style, tab sizing, inversion, edge snapping), all stored as dependency properties
 * so styles and bindings can set them. OnApplyTemplate looks up three named content presenters in
 * the applied template and keeps them in private fields. The nested automation peer reads those
 * fields, so automation clients see the usual tab children plus the UI elements shown in the
 * leading, trailing and selected-content presenters. Those extra peers appear only after a
 * template with the expected part names has been applied.
 */
using System.Collections.Generic;
using System.Resources;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTabControl : TabControl
    {
        /// <summary>
        /// Template parts cached by OnApplyTemplate and read only by the nested automation peer.
        /// Each stays null until a template is applied, and also when the template lacks that part
        /// or the part is not a ContentPresenter.
        /// </summary>
        private ContentPresenter part_LeadingCustomContent;
        private ContentPresenter part_TrailingCustomContent;
        private ContentPresenter part_TabContent;

        /// <summary>
        /// Arbitrary content for the leading slot, default null. The C# side never reads this
        /// property; the peer reads only what the PART_LeadingCustomContent presenter ends up
        /// showing.
        /// </summary>
        public static readonly DependencyProperty LeadingCustomContentProperty = DependencyProperty.Register(
            "LeadingCustomContent",
            typeof(object),
            typeof(BKTabControl),
            new PropertyMetadata(null));

        /// <summary>
        /// Trailing counterpart of LeadingCustomContent, also default null and not read by code in
        /// this class.
        /// </summary>
        public static readonly DependencyProperty TrailingCustomContentProperty = DependencyProperty.Register(
            "TrailingCustomContent",
            typeof(object),
            typeof(BKTabControl),
            new PropertyMetadata(null));

        /// <summary>
        /// Defaults to BKTabStyle.Default. BKTabItem registers its own TabStyle property with the
        /// same default, and nothing here copies one value into the other.
        /// </summary>
        public static readonly DependencyProperty TabStyleProperty = DependencyProperty.Register(
            "TabStyle", 
            typeof(BKTabStyle),
            typeof(BKTabControl), 
            new PropertyMetadata(BKTabStyle.Default));

        /// <summary>
        /// Defaults to BKTabSize.Equal and has no change callback.
        /// </summary>
        public static readonly DependencyProperty TabSizeProperty = DependencyProperty.Register(
            "TabSize",
            typeof(BKTabSize),
            typeof(BKTabControl),
            new PropertyMetadata(BKTabSize.Equal));

        /// <summary>
        /// This flag and SnapContentToEdge are false by default and have no callbacks, so setting
        /// them runs no code in this class.
        /// </summary>
        public static readonly DependencyProperty InvertedAppearanceProperty = DependencyProperty.Register(
            "InvertedAppearance",
            typeof(bool),
            typeof(BKTabControl),
            new PropertyMetadata(false));

        public static readonly DependencyProperty SnapContentToEdgeProperty = DependencyProperty.Register(
            "SnapContentToEdge",
            typeof(bool),
            typeof(BKTabControl),
            new PropertyMetadata(false));

        public BKTabControl()
            : base()
        {
            
        }

        static BKTabControl()
        {
            // Makes WPF resolve the default style by this type instead of TabControl's, so the
            // control takes a style keyed to BKTabControl. The subclasses below repeat this for
            // their own types.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKTabControl),
                new FrameworkPropertyMetadata(typeof(BKTabControl)));
        }

        public override void OnApplyTemplate()
        {
            // The lookups run on every template application, so a re-templated control refreshes
            // the cached parts. The as-casts leave a field null when a part is missing or has
            // another type.
            base.OnApplyTemplate();
            part_LeadingCustomContent = this.GetTemplateChild("PART_LeadingCustomContent") as ContentPresenter;
            part_TrailingCustomContent = this.GetTemplateChild("PART_TrailingCustomContent") as ContentPresenter;
            // The selected tab's content presenter is found under the standard
            // PART_SelectedContentHost name and is stored as part_TabContent.
            part_TabContent = this.GetTemplateChild("PART_SelectedContentHost") as ContentPresenter;
        }

        public object LeadingCustomContent
        {
            get { return GetValue(LeadingCustomContentProperty); }
            set { SetValue(LeadingCustomContentProperty, value); }
        }

        public object TrailingCustomContent
        {
            get { return GetValue(TrailingCustomContentProperty); }
            set { SetValue(TrailingCustomContentProperty, value); }
        }

        public BKTabStyle TabStyle
        {
            get { return (BKTabStyle)GetValue(TabStyleProperty); }
            set { SetValue(TabStyleProperty, value); }
        }

        public BKTabSize TabSize
        {
            get { return (BKTabSize)GetValue(TabSizeProperty); }
            set { SetValue(TabSizeProperty, value); }
        }

        public bool InvertedAppearance
        {
            get { return (bool)GetValue(InvertedAppearanceProperty); }
            set { SetValue(InvertedAppearanceProperty, value); }
        }

        public bool SnapContentToEdge
        {
            get { return (bool)GetValue(SnapContentToEdgeProperty); }
            set { SetValue(SnapContentToEdgeProperty, value); }
        }

        /// <summary>
        /// Replaces the default TabControl peer so that automation also sees the extra slots.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new BKTabControlAutomationPeer(this);
        }

        /// <summary>
        /// Because this peer is nested, it can read the owner's private part fields directly. Its
        /// class name stays BKTabControl for subclasses as well.
        /// </summary>
        private class BKTabControlAutomationPeer : TabControlAutomationPeer
        {
            public BKTabControlAutomationPeer(BKTabControl owner)
                : base(owner)
            {
            }

            /// <summary>
            /// Reports the control type as Tab, marks the control as a control element and returns
            /// a fixed class name that automation tools can match.
            /// </summary>
            protected override AutomationControlType GetAutomationControlTypeCore()
            {
                return AutomationControlType.Tab;
            }

            protected override bool IsControlElementCore()
            {
                return true;
            }

            protected override string GetClassNameCore()
            {
                return "BKTabControl";
            }

            /// <summary>
            /// Builds the child list as the base children followed, in this order, by peers for the
            /// leading, trailing and selected content. For example, a button in the leading slot
            /// and a grid as selected content give the base peers, then the button's peer, then the
            /// grid's peer. Content that is not a UIElement, such as a plain string, adds nothing.
            /// </summary>
            protected override List<AutomationPeer> GetChildrenCore()
            {
                // The base may return null. Replacing it with an empty list keeps the Add calls
                // below valid.
                List<AutomationPeer> baseChildren = base.GetChildrenCore() ?? new List<AutomationPeer>();

                var owner = this.Owner as BKTabControl;
                // If no template has been applied yet, all three fields are null and the base
                // children are returned unchanged.
                if (owner != null)
                {
                    // Process the leading element
                    var leadingContent = owner.part_LeadingCustomContent;
                    if (leadingContent != null && leadingContent.Content is UIElement)
                    {
                        AddPeerForChild(baseChildren, leadingContent.Content as UIElement);
                    }

                    // Process the trailing element
                    var trailingContent = owner.part_TrailingCustomContent;
                    if (trailingContent != null && trailingContent.Content is UIElement)
                    {
                        AddPeerForChild(baseChildren, trailingContent.Content as UIElement);
                    }

                    // Process the tab content
                    var tabContent = owner.part_TabContent;
                    if (tabContent != null && tabContent.Content is UIElement)
                    {
                        AddPeerForChild(baseChildren, tabContent.Content as UIElement);
                    }
                }
                return baseChildren;
            }

            private void AddPeerForChild(List<AutomationPeer> automationPeers, UIElement child)
            {
                // CreatePeerForElement returns the element's existing peer or creates one, and it
                // yields null for elements that provide none. Those elements are skipped.
                AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(child);
                if (peer != null)
                {
                    automationPeers.Add(peer);
                }
            }
        }
    }
}
