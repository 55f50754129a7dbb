/*
 * ComboBox subclass that acts as a split button. A button part runs Command and then either raises
 * Click or steps through the items, and clicking an item in the drop-down runs the same command.
 * OnApplyTemplate finds the parts by name and attaches a weak Click handler to the button, so the
 * template must provide PART_Button for the button half to work. Left mouse-up events, handled
 * ones included, are caught on the whole control and traced up the visual tree to tell item clicks
 * from clicks on the box itself. Visibility is derived from the two flags IsFavorite and
 * IsVisibleInContext and is recomputed when either flag changes after load.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBarSplitButton : ComboBox
    {
        /// <summary>
        /// Template parts fetched by name in OnApplyTemplate. Each stays null if the template lacks
        /// the part or the part has another type.
        /// </summary>
        private Button part_Button;
        private System.Windows.Controls.Primitives.Popup part_Popup;
        private VirtualizingStackPanel part_PopupItems;

        /// <summary>
        /// Action makes the button raise Click. Any other mode makes it advance SelectedIndex
        /// instead (see Part_Button_Click).
        /// </summary>
        public static readonly DependencyProperty ButtonModeProperty = DependencyProperty.Register("ButtonMode", typeof(BKSplitButtonMode), typeof(BKToolBarSplitButton), new PropertyMetadata(BKSplitButtonMode.Action));
        /// <summary>
        /// These brush properties default to null and have no callbacks, so their effect depends
        /// entirely on the template.
        /// </summary>
        public static readonly DependencyProperty MouseOverBorderBrushProperty = DependencyProperty.Register("MouseOverBorderBrush", typeof(Brush), typeof(BKToolBarSplitButton), new PropertyMetadata(null));
        public static readonly DependencyProperty MouseOverBackgroundProperty = DependencyProperty.Register("MouseOverBackground", typeof(Brush), typeof(BKToolBarSplitButton), new PropertyMetadata(null));
        public static readonly DependencyProperty DropDownButtonToggledBackgroundProperty = DependencyProperty.Register("DropDownButtonToggledBackground", typeof(Brush), typeof(BKToolBarSplitButton), new PropertyMetadata(null));
        /// <summary>
        /// Command and CommandParameter feed both the button click path and the item click path.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(BKToolBarSplitButton), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(BKToolBarSplitButton), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(BKToolBarSplitButton), new PropertyMetadata(null));
        public static readonly DependencyProperty IsInvertedProperty = DependencyProperty.Register("IsInverted", typeof(bool), typeof(BKToolBarSplitButton), new PropertyMetadata(false));
        /// <summary>
        /// Both visibility flags default to true and bind two-way by default. Each change callback
        /// shows the control only when both flags are true.
        /// </summary>
        public static readonly DependencyProperty IsFavoriteProperty = DependencyProperty.Register("IsFavorite", typeof(bool), typeof(BKToolBarSplitButton), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnIsFavoritePropertyChanged)));
        public static readonly DependencyProperty IsVisibleInContextProperty = DependencyProperty.Register("IsVisibleInContext", typeof(bool), typeof(BKToolBarSplitButton), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(IsVisibleInContextPropertyChanged)));

        /// <summary>
        /// Direct routing: Click is raised only on this control and does not bubble to its
        /// ancestors.
        /// </summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(BKToolBarSplitButton));

        /// <summary>
        /// Initializes a new instance of the BKToolBarSplitButton class.
        /// </summary>
        public BKToolBarSplitButton()
        {
            // The true argument (handledEventsToo) means the handler still runs when an item or an
            // inner part has already marked mouse-up as handled. Without it, item clicks might
            // never reach OnComboBoxItemClicked.
            this.AddHandler(MouseLeftButtonUpEvent, new RoutedEventHandler(OnComboBoxItemClicked), true);
        }

        static BKToolBarSplitButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKToolBarSplitButton), new FrameworkPropertyMetadata(typeof(BKToolBarSplitButton)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Names must match the template exactly: PART_Button, Popup and PART_PopupItems.
            part_Button = this.GetTemplateChild("PART_Button") as Button;

            part_Popup = this.GetTemplateChild("Popup") as System.Windows.Controls.Primitives.Popup;
            part_PopupItems = this.GetTemplateChild("PART_PopupItems") as VirtualizingStackPanel;

            if (part_Button != null)
            {
                // The button holds this handler only weakly, so the subscription alone does not
                // keep this control alive.
                WeakEventManager<Button, RoutedEventArgs>.AddHandler(part_Button, "Click", Part_Button_Click);
            }

        }

        private void ActionButtonCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Runs on every left mouse-up over the control. Command runs only when the press landed
        /// inside a ComboBoxItem.
        /// </summary>
        private void OnComboBoxItemClicked(object sender, RoutedEventArgs e)
        {
            DependencyObject obj = (DependencyObject)e.OriginalSource;

            // Walks visual parents from the original source until it meets an item or a ComboBox.
            // For example, a click on text inside an item climbs through its presenters to the
            // ComboBoxItem and stops there.
            while (obj != null && !(obj is ComboBoxItem) && !(obj is ComboBox))
            {
                obj = VisualTreeHelper.GetParent(obj);
            }

            // A null result means the walk left the tree without finding an item. A ComboBox means
            // the click was on the box itself rather than on an entry.
            if (obj == null || obj is ComboBox)
            {
                return;
            }

            if (obj != null)
            {
                if (Command != null)
                {
                    // First tries the command's own CanExecute. A RoutedUICommand that cannot run
                    // from the current focus is retried against the application's main window, so
                    // a binding there can handle it.
                    if (Command.CanExecute(CommandParameter))
                        Command.Execute(CommandParameter);
                    else if (Command is RoutedUICommand cmd && cmd.CanExecute(CommandParameter, Application.Current.MainWindow))
                    {
                        cmd.Execute(CommandParameter, Application.Current.MainWindow);
                    }

                }
            }
        }

        /// <summary>
        /// Runs Command first, then either raises Click or cycles the selection, depending on
        /// ButtonMode.
        /// </summary>
        private void Part_Button_Click(object sender, RoutedEventArgs e)
        {
            ICommand command = Command;
            if (command != null)
            {
                // A RoutedCommand is executed with this control as its target. Any other command
                // runs only if CanExecute passes.
                if (command is RoutedCommand r)
                    r.Execute(CommandParameter, this);
                else if (command.CanExecute(CommandParameter))
                    command.Execute(CommandParameter);
            }

            // Click is raised in Action mode whether or not a command is set.
            if (ButtonMode == BKSplitButtonMode.Action)
            {
                this.RaiseEvent(new RoutedEventArgs(ClickEvent, this));
            }
            else
            {
                // The selection wraps around. With 3 items, SelectedIndex goes 0 → 1 → 2 → 0. From
                // -1 (nothing selected), the first press selects index 0.
                if (Items != null && Items.Count > 0)
                {
                    if (SelectedIndex < Items.Count - 1)
                    {
                        SelectedIndex++;
                    }
                    else
                    {
                        SelectedIndex = 0;
                    }
                }
            }
        }

        public BKSplitButtonMode ButtonMode
        {
            get { return (BKSplitButtonMode)GetValue(ButtonModeProperty); }
            set { SetValue(ButtonModeProperty, value); }
        }

        public Brush MouseOverBorderBrush
        {
            get { return (Brush)GetValue(MouseOverBorderBrushProperty); }
            set { SetValue(MouseOverBorderBrushProperty, value); }
        }

        public Brush MouseOverBackground
        {
            get { return (Brush)GetValue(MouseOverBackgroundProperty); }
            set { SetValue(MouseOverBackgroundProperty, value); }
        }

        public Brush DropDownButtonToggledBackground
        {
            get { return (Brush)GetValue(DropDownButtonToggledBackgroundProperty); }
            set { SetValue(DropDownButtonToggledBackgroundProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public IInputElement CommandTarget
        {
            get { return (IInputElement)GetValue(CommandTargetProperty); }
            set { SetValue(CommandTargetProperty, value); }
        }

        public bool IsInverted
        {
            get { return (bool)GetValue(IsInvertedProperty); }
            set { SetValue(IsInvertedProperty, value); }
        }

        /// <summary>
        /// Does nothing before the control has loaded, so a value set earlier changes Visibility
        /// only when either flag next changes.
        /// </summary>
        private static void OnIsFavoritePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKToolBarSplitButton splitButton = (d as BKToolBarSplitButton);
            var lNewValue = (bool)e.NewValue;

            if (splitButton != null && splitButton.IsLoaded)
            {
                // Visible only when both flags are true. For example, IsFavorite true with
                // IsVisibleInContext false collapses the button.
                if (lNewValue && splitButton.IsVisibleInContext)
                {
                    splitButton.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    splitButton.Visibility = System.Windows.Visibility.Collapsed;
                }
            }

        }

        public bool IsFavorite
        {
            get { return (bool)GetValue(IsFavoriteProperty); }
            set { SetValue(IsFavoriteProperty, value); }
        }

        /// <summary>
        /// Mirrors OnIsFavoritePropertyChanged with the roles of the two flags swapped, so both
        /// paths give the same Visibility for the same pair of values.
        /// </summary>
        private static void IsVisibleInContextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKToolBarSplitButton splitButton = (d as BKToolBarSplitButton);
            var lNewValue = (bool)e.NewValue;

            if (splitButton != null && splitButton.IsLoaded)
            {
                if (lNewValue && splitButton.IsFavorite)
                {
                    splitButton.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    splitButton.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        public bool IsVisibleInContext
        {
            get { return (bool)GetValue(IsVisibleInContextProperty); }
            set { SetValue(IsVisibleInContextProperty, value); }
        }

        /// <summary>
        /// CLR wrapper over ClickEvent. Handlers run only when ButtonMode is Action and the button
        /// part is clicked.
        /// </summary>
        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }
    }
}
