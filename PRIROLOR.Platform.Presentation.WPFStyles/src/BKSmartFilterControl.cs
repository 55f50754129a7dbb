/*
 * Lets the user filter a list of strings by typing a boolean search expression and then pick items
 * from the result. Setting Expression runs Parse, which passes ItemsSource and the localization
 * service to a ShuntingYardParser, opens the popup and stores the parser's result in
 * FilteredItems. OnApplyTemplate wires up the template's FilteredItems list box and SelectAll
 * check box. Every selection change in the list box is copied into SelectedItems and then passed
 * on through the SelectionChanged delegate. Checking SelectAll selects every filtered item and
 * unchecking it clears the list box selection, and both reach SelectedItems through that same
 * handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKSmartFilterControl : Control
    {
        /// <summary>
        /// Template part named FilteredItems. It is null until OnApplyTemplate runs, and the
        /// select-all handlers write into its selection.
        /// </summary>
        private BKListBox m_FilteredItems;
        /// <summary>
        /// Template part named SelectAll. Its Checked and Unchecked events drive bulk selection in
        /// m_FilteredItems.
        /// </summary>
        private BKCheckBox m_SelectAll;
        /// <summary>
        /// The default LocalizationService is created once, when the property is registered, so
        /// every control that never sets this property shares that one instance. Parse passes it to
        /// the parser, which uses it for error messages.
        /// </summary>
        internal static readonly DependencyProperty LocalizationServiceProperty =
                                                        DependencyProperty.Register("LocalizationService",
                                                        typeof(LocalizationService),
                                                        typeof(BKSmartFilterControl),
                                                        new PropertyMetadata(new LocalizationService()));

        internal LocalizationService LocalizationService
        {
            get
            {
                return (LocalizationService)GetValue(LocalizationServiceProperty);
            }
            private set
            {
                SetValue(LocalizationServiceProperty, value);
            }
        }

        /// <summary>
        /// Registered as IList, but the wrapper casts to IList&lt;string&gt;, so any value bound
        /// here must also implement IList&lt;string&gt;. Parse copies the list into the parser, so
        /// later edits to the list only show up after Expression changes again.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
                                                        DependencyProperty.Register("ItemsSource",
                                                        typeof(IList),
                                                        typeof(BKSmartFilterControl),
                                                        new FrameworkPropertyMetadata(null,
                                                                                     FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                                      OnItemsSourceChanged));
        public IList<string> ItemsSource
        {
            get { return (IList<string>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Handles Changed events for the ItemsSource property.
        /// </summary>
        /// <param name="sender">
        /// The control.
        /// </param>
        /// <param name="args">
        /// The event data.
        /// </param>
        private static void OnItemsSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        { 

        }


        /// <summary>
        /// Holds the result of the last parse. Each Parse replaces it with a new list, and the
        /// select-all handler reads it.
        /// </summary>
        public static readonly DependencyProperty FilteredItemsProperty =
                                                        DependencyProperty.Register("FilteredItems",
                                                        typeof(IList),
                                                        typeof(BKSmartFilterControl),
                                                        new FrameworkPropertyMetadata(null,
                                                                                     FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                                      OnFilteredItemsChanged));
        public IList<string> FilteredItems
        {
            get { return (IList<string>)GetValue(FilteredItemsProperty); }
            set { SetValue(FilteredItemsProperty, value); }
        }

        /// <summary>
        /// Handles Changed events for the FilteredItems property.
        /// </summary>
        /// <param name="sender">
        /// The control.
        /// </param>
        /// <param name="args">
        /// The event data.
        /// </param>
        private static void OnFilteredItemsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {

        }


        /// <summary>
        /// Each control creates its own list in its constructor. The selection handler adds to and
        /// removes from that instance directly.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
                                                        DependencyProperty.Register("SelectedItems",
                                                        typeof(List<String>),
                                                        typeof(BKSmartFilterControl),
                                                        new FrameworkPropertyMetadata(null,
                                                                                     FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                                      OnSelectedItemsChanged));
        /// <summary>
        /// Only the control itself sets this property. The selection handler edits the list in
        /// place, so adding or removing items raises no property-changed notification.
        /// </summary>
        public List<string> SelectedItems
        {
            get { return (List<String>)GetValue(SelectedItemsProperty); }
            private set { SetValue(SelectedItemsProperty, value); }
        }

        /// <summary>
        /// Handles Changed events for the SelectedItems property.
        /// </summary>
        /// <param name="sender">
        /// The control.
        /// </param>
        /// <param name="args">
        /// The event data.
        /// </param>
        private static void OnSelectedItemsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {

        }

        /// <summary>
        /// The default is an empty string. The callback only runs when the new value differs from
        /// the old one, so setting the same text again does not re-run Parse.
        /// </summary>
        public static readonly DependencyProperty ExpressionProperty =
                                                        DependencyProperty.Register("Expression",
                                                        typeof(string),
                                                        typeof(BKSmartFilterControl),
                                                        new FrameworkPropertyMetadata("",
                                                                                     FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                                      OnExpressionChanged));
        public string Expression
        {
            get { return (string)GetValue(ExpressionProperty); }
            set { SetValue(ExpressionProperty, value); }
        }

        /// <summary>
        /// Handles Changed events for the Expression property.
        /// </summary>
        /// <param name="sender">
        /// The control.
        /// </param>
        /// <param name="args">
        /// The event data.
        /// </param>
        private static void OnExpressionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            BKSmartFilterControl control = sender as BKSmartFilterControl;

            if (control != null)
            {
                // Any parse error thrown inside Parse propagates back to whoever set Expression.
                control.Parse();
            }
        }

        /// <summary>
        /// Parse sets this to true whenever the source is non-empty, before parsing starts. Nothing
        /// in this control sets it back to false.
        /// </summary>
        public static readonly DependencyProperty IsPopupOpenProperty =
                                                        DependencyProperty.Register("IsPopupOpen",
                                                        typeof(bool),
                                                        typeof(BKSmartFilterControl),
                                                        new FrameworkPropertyMetadata(false,
                                                                                     FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                                      OnIsPopupOpenChanged));
        public bool IsPopupOpen
        {
            get { return (bool)GetValue(IsPopupOpenProperty); }
            set { SetValue(IsPopupOpenProperty, value); }
        }

        /// <summary>
        /// Handles Changed events for the IsPopupOpen property.
        /// </summary>
        /// <param name="sender">
        /// The control.
        /// </param>
        /// <param name="args">
        /// The event data.
        /// </param>
        private static void OnIsPopupOpenChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {

        }

        static BKSmartFilterControl()
        {
            // Makes the theme look up a style keyed by BKSmartFilterControl, and that style's
            // template must supply the named parts used in OnApplyTemplate.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKSmartFilterControl), new FrameworkPropertyMetadata(typeof(BKSmartFilterControl)));
        }

        public BKSmartFilterControl()
        {
            // Uses SetCurrentValue rather than SetValue, so the new list does not become a local
            // value that would outrank styles and triggers.
            SetCurrentValue(SelectedItemsProperty, new List<String>());
        }

        private void Parse()
        {
            // With no source items there is nothing to filter, so FilteredItems and IsPopupOpen
            // keep their current values.
            if(ItemsSource == null || ItemsSource.Count == 0)
            {
                return;
            }

            // A new parser is built on every call because the parser snapshots ItemsSource in its
            // constructor.
            ShuntingYardParser parser = new ShuntingYardParser(ItemsSource, LocalizationService);

            try
            {
                // The popup opens before Execute runs, so it stays open even when the expression
                // fails to parse. Example: with source Apple, Banana, Cherry, the Expression "an"
                // gives FilteredItems Banana, and "not an" gives Apple and Cherry.
                IsPopupOpen     = true;
                FilteredItems   = parser.Execute(Expression);
            }
            catch(Exception e)
            {
                throw e;
            }
        }

        public override void OnApplyTemplate()
        {
            // The template must contain a BKListBox named FilteredItems and a BKCheckBox named
            // SelectAll, because both are used here without a null check.
            m_FilteredItems = Template.FindName("FilteredItems", this) as BKListBox;
            m_FilteredItems.SelectionChanged += OnFilteredItems_SelectionChanged;

            m_SelectAll = Template.FindName("SelectAll", this) as BKCheckBox;
            m_SelectAll.Checked += OnSelectAll_Checked;
            m_SelectAll.Unchecked += OnSelectAll_Unchecked;

           base.OnApplyTemplate();
        }

        private void OnSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            // Setting SelectedItem to null clears the list box selection. The resulting
            // SelectionChanged then removes those items from SelectedItems.
            m_FilteredItems.SelectedItem = null;
        }

        private void OnSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            // The null-conditional comparison is false when FilteredItems is null, so checking
            // SelectAll before the first parse does nothing.
            if(FilteredItems?.Count > 0)
            {
                foreach (var item in FilteredItems)
                {
                    // Each added item reaches SelectedItems through the list box's
                    // SelectionChanged event, not directly.
                    m_FilteredItems.SelectedItems.Add(item);
                }
            }
        }

        private void OnFilteredItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // OfType<string> skips any added item that is not a string.
            if(e.AddedItems?.Count > 0)
            {
                SelectedItems.AddRange(e.AddedItems.OfType<string>());
            }

            if(e.RemovedItems?.Count > 0)
            {
                // ToList is needed because ForEach is defined on List, and List.Remove drops only
                // the first matching entry.
                e.RemovedItems.OfType<string>().ToList().ForEach(item =>
                {
                    SelectedItems.Remove(item);
                });
            }

            // The delegate is called after SelectedItems is updated, so listeners see the new
            // selection.
            SelectionChanged(e);
        }
        
        /// <summary>
        /// A public delegate field that starts as a no-op, so the handler can call it without a
        /// check. Assign it or combine with += to observe selection changes, and keep it non-null.
        /// </summary>
        public Action<SelectionChangedEventArgs> SelectionChanged = new Action<SelectionChangedEventArgs>(a => { } );
    }
}
