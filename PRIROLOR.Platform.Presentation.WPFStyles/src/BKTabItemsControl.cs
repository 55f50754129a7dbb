#region Using declarations
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using PRIROLOR.Platform.Presentation.WPFStyles;
#endregion

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     Represents a list of selectable tab items.
    /// </summary>
    public class BKTabItemsControl : ListBox
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="BKTabItemsControl" /> class.
        /// </summary>
        public BKTabItemsControl()
        {
            // Weak handlers keep these subscriptions from holding the control alive.
            WeakEventManager<BKTabItemsControl, SizeChangedEventArgs>.AddHandler(this, "SizeChanged", BKTabItemsControl_SizeChanged);
            WeakEventManager<BKTabItemsControl, MouseButtonEventArgs>.AddHandler(this, "PreviewMouseRightButtonDown", BKTabItemsControl_PreviewMouseRightButtonDown);
        }

        #endregion

        #region Overrides

        /// <summary>
        ///     Is called when the underlying collection of a control changed
        /// </summary>
        /// <param name="e">the event parameters</param>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            // Item widths depend on the item count, so they are recomputed whenever items change.
            AdjustMaxItemWidth();
        }

        #endregion
        #region Dependency properties

        /// <summary>
        ///     Identifies the <see cref="IsInverted" /> dependency property
        /// </summary>
        public static readonly DependencyProperty IsInvertedProperty = DependencyProperty.Register("IsInverted", typeof(bool), typeof(BKTabItemsControl), new PropertyMetadata(false));

        /// <summary>
        ///     Gets or sets if foreground and background are inverted
        /// </summary>
        /// <value>
        ///     <c>true</c> if colors are inverted; otherwise, <c>false</c> .
        /// </value>
        public bool IsInverted
        {
            get { return (bool)GetValue(IsInvertedProperty); }
            set { SetValue(IsInvertedProperty, value); }
        }

        /// <summary>
        ///     Identifies the <see cref="Placement" /> dependency property
        /// </summary>
        public static readonly DependencyProperty PlacementProperty = DependencyProperty.Register("Placement", typeof(Dock), typeof(BKTabItemsControl), new PropertyMetadata(Dock.Top, OnPlacementPropertyChanged));

        private static void OnPlacementPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKTabItemsControl control = d as BKTabItemsControl;
            control?.AdjustMaxItemWidth();
        }

        /// <summary>
        ///     Gets or sets the items placement inside the control
        /// </summary>
        /// <value>An instance of <see cref="Dock" />that represents the placment.</value>
        public Dock Placement
        {
            get { return (Dock)GetValue(PlacementProperty); }
            set { SetValue(PlacementProperty, value); }
        }

        /// <summary>
        ///     Identifies the <see cref="MaxItemWidth" /> dependency property
        /// </summary>
        public static readonly DependencyProperty MaxItemWidthProperty = DependencyProperty.Register("MaxItemWidth", typeof(double), typeof(BKTabItemsControl), new PropertyMetadata(double.NaN));

        /// <summary>
        ///     Gets or sets the maxiumim item width
        /// </summary>
        public double MaxItemWidth
        {
            get { return (double)GetValue(MaxItemWidthProperty); }
            set { SetValue(MaxItemWidthProperty, value); }
        }

        /// <summary>
        ///     Identifies the <see cref="MaxTextWidth" /> dependency property
        /// </summary>
        public static readonly DependencyProperty MaxTextWidthProperty = DependencyProperty.Register("MaxTextWidth", typeof(double), typeof(BKTabItemsControl), new PropertyMetadata(double.NaN));

        /// <summary>
        ///     Gets or sets the maximum text width
        /// </summary>
        public double MaxTextWidth
        {
            get { return (double)GetValue(MaxTextWidthProperty); }
            set { SetValue(MaxTextWidthProperty, value); }
        }

        #endregion

        #region private

        static BKTabItemsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTabItemsControl), new FrameworkPropertyMetadata(typeof(BKTabItemsControl)));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new BKListBoxItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is BKListBoxItem;
        }

        /// <summary>
        /// Marking the right button press as handled stops context popups from opening over the tab
        /// strip.
        /// </summary>
        private void BKTabItemsControl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            //Suppress PopUp in Ribbon Menu Bar
            e.Handled = true;
        }

        private void BKTabItemsControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            AdjustMaxItemWidth();
        }

        /// <summary>
        /// Splits the available length among the items. With Top placement and an ActualWidth of
        /// 600 over 4 items, the item width is 174 and the text width is 118. With Bottom placement
        /// nothing is recomputed. Negative results are clamped to 0.
        /// </summary>
        private void AdjustMaxItemWidth()
        {
            if (Placement == Dock.Top)
            {
                // With no items, 0/0 is NaN and a positive width over 0 is infinity. The clamps
                // below do not catch either value.
                MaxItemWidth = ActualWidth / Items.Count + 24;
                MaxTextWidth = ActualWidth / Items.Count - 32;
            }
            else if (Placement == Dock.Left || Placement == Dock.Right)
            {
                MaxItemWidth = (ActualHeight - 32) / Items.Count;
                MaxTextWidth = ActualHeight / Items.Count - 28;
            }

            if (MaxItemWidth < 0)
            {
                MaxItemWidth = 0;
            }

            if (MaxTextWidth < 0)
            {
                MaxTextWidth = 0;
            }
        }
        #endregion
    }
}
