/*
 * A combo box that adds previous and next toolbar buttons, taken from its template, which step the
 * selection through the items and wrap around at both ends. OnApplyTemplate finds the two template
 * parts and wires their Click events, and the click handlers then change SelectedIndex. A boolean
 * FlowsIntoPage dependency property defaults to true. The nested automation peer reports the
 * control as a combo box and adds peers for the two buttons after the base children.
 */
namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;

    public class BKPager : BKComboBox
    {
        /// <summary>
        /// DependencyProperty used for "FlowsIntoPage".
        /// </summary>
        public static readonly DependencyProperty FlowsIntoPageProperty;

        /// <summary>
        /// Set in OnApplyTemplate and null when the template has no such part or the part is not a
        /// BKToolBarButton. The automation peer also reads these to expose the buttons.
        /// </summary>
        private BKToolBarButton part_ButtonPrevious;
        private BKToolBarButton part_ButtonNext;

        /// <summary>
        /// Initializes a new instance of the <see cref="BKPager"/> class.
        /// </summary>
        public BKPager()
        {
        }

        /// <summary>
        /// Initializes the <see cref="BKPager"/> class.
        /// </summary>
        static BKPager()
        {
            FlowsIntoPageProperty = DependencyProperty.Register("FlowsIntoPage",
                                                                typeof(bool),
                                                                typeof(BKPager),
                                                                new PropertyMetadata(true));

            // Makes WPF look up the default style keyed by BKPager instead of the one inherited
            // from BKComboBox.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPager), new FrameworkPropertyMetadata(typeof(BKPager)));
        }

        /// <inheritdoc/>
        public override void OnApplyTemplate()
        {
            // The base call comes first so the combo box's own template parts are set up before
            // the pager looks up its buttons.
            base.OnApplyTemplate();
            // The "as" cast gives null for a missing or differently typed part, so the checks
            // below skip wiring that button.
            this.part_ButtonPrevious = this.GetTemplateChild("PART_ButtonPrevious")as BKToolBarButton;
            this.part_ButtonNext = this.GetTemplateChild("PART_ButtonNext")as BKToolBarButton;
            if(this.part_ButtonPrevious!=null)
            {
                // The weak event manager keeps the button's Click event from holding a strong
                // reference to this pager.
                WeakEventManager<Button, RoutedEventArgs>.AddHandler(this.part_ButtonPrevious, "Click", new EventHandler<RoutedEventArgs>(this.Part_ButtonPrevious_Click));
            }

            if(this.part_ButtonNext!=null)
            {
                WeakEventManager<Button, RoutedEventArgs>.AddHandler(this.part_ButtonNext, "Click", new EventHandler<RoutedEventArgs>(this.Part_ButtonNext_Click));
            }
        }

        /// <summary>
        /// Methods the Part_ButtonPrevious_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Part_ButtonPrevious_Click(object sender, RoutedEventArgs e)
        {
            // With zero items there is nothing to select, and with one item nothing changes.
            if(this.Items.Count > 1)
            {
                if(this.SelectedIndex > 0)
                {
                    this.SelectedIndex -= 1;
                }
                else
                {
                    // Wraps to the last item. With 5 items, index 0 becomes 4, and index -1 (no
                    // selection) also becomes 4.
                    this.SelectedIndex = this.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// Methods the Part_ButtonNext_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Part_ButtonNext_Click(object sender, RoutedEventArgs e)
        {
            if(this.Items.Count > 1)
            {
                // With 5 items, index 3 becomes 4, while index 4 wraps to 0. Index -1 (no
                // selection) becomes 0.
                if(this.SelectedIndex+1 < this.Items.Count)
                {
                    this.SelectedIndex += 1;
                }
                else
                {
                    this.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether FlowsIntoPage.
        /// </summary>
        public bool FlowsIntoPage
        {
            // GetValue returns object, so the stored boxed bool is cast back.
            get { return (bool)this.GetValue(FlowsIntoPageProperty); }
            set { this.SetValue(FlowsIntoPageProperty, value); }
        }

        /// <inheritdoc/>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new BKPagerAutomationPeer(this);
        }

        private class BKPagerAutomationPeer : ComboBoxAutomationPeer
        {
            public BKPagerAutomationPeer(BKPager owner)
                    : base(owner)
            {
            }

            /// <inheritdoc/>
            protected override AutomationControlType GetAutomationControlTypeCore()
            {
                return AutomationControlType.ComboBox;
            }

            /// <inheritdoc/>
            protected override bool IsControlElementCore()
            {
                return true;
            }

            /// <inheritdoc/>
            protected override string GetClassNameCore()
            {
                return "BKPager";
            }

            /// <inheritdoc/>
            protected override List<AutomationPeer> GetChildrenCore()
            {
                // A null result from the base is replaced by an empty list so the button peers can
                // still be added.
                List<AutomationPeer> automationPeers = base.GetChildrenCore() ?? new List<AutomationPeer>();

                // The peer is only ever created with a BKPager owner, and this pattern also gives
                // typed access to the owner's private button fields.
                if(this.Owner is BKPager ownerPaginationBase)
                {
                    BKToolBarButton firstButton = ownerPaginationBase.part_ButtonPrevious;
                    if(firstButton!=null)
                    {
                        // The previous button's peer goes first so the children appear in visual
                        // order, previous before next.
                        AddPeerForChild(automationPeers,firstButton);
                    }

                    BKToolBarButton lastButton = ownerPaginationBase.part_ButtonNext;
                    if(lastButton!=null)
                    {
                        AddPeerForChild(automationPeers,lastButton);
                    }
                }

                return automationPeers;
            }

            private void AddPeerForChild(List<AutomationPeer> automationPeers, BKToolBarButton child)
            {
                // CreatePeerForElement returns the element's peer or null, and a null is skipped
                // rather than added.
                AutomationPeer childAutomationPeer = UIElementAutomationPeer.CreatePeerForElement(child);
                if(childAutomationPeer!=null)
                {
                    automationPeers.Add(childAutomationPeer);
                }
            }
        }
    }
}
