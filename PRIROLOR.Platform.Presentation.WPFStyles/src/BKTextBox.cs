/*
 * Text box that can push its Text into the binding source at chosen moments: when a configured key
 * is released and, if enabled, when keyboard focus leaves. The constructor wires both handlers
 * through WeakEventManager. Each handler looks up the Text binding and calls UpdateSource, which
 * does nothing when Text is not bound. HintText and ReadOnlyRenderMode are only stored here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTextBox : TextBox
    {
        /// <summary>
        /// Empty string by default rather than null.
        /// </summary>
        public static readonly DependencyProperty HintTextProperty = DependencyProperty.Register(
            "HintText",
            typeof(string),
            typeof(BKTextBox),
            new PropertyMetadata(""));
            
        /// <summary>
        /// Defaults to ReadOnlyRenderMode.Background. No code in this class reads it.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyRenderModeProperty = DependencyProperty.Register(
            "ReadOnlyRenderMode",
            typeof(ReadOnlyRenderMode),
            typeof(BKTextBox),
            new PropertyMetadata(ReadOnlyRenderMode.Background));
        
        /// <summary>
        /// The key-up handler reads this value on every PreviewKeyUp, so a change takes effect on
        /// the next key release without any extra wiring.
        /// </summary>
        public static readonly DependencyProperty UpdateSourceOnKeyProperty = DependencyProperty.Register(
            "UpdateSourceOnKey",
            typeof(Key),
            typeof(BKTextBox),
            new FrameworkPropertyMetadata(Key.None));

        /// <summary>
        /// False by default, which turns the lost-focus handler into a no-op.
        /// </summary>
        public static readonly DependencyProperty UpdateSourceOnLostKeyboardFocusProperty = DependencyProperty.Register(
            "UpdateSourceOnLostKeyboardFocus",
            typeof(bool),
            typeof(BKTextBox),
            new FrameworkPropertyMetadata(false));
    
        public BKTextBox()
            : base()
        {
            // Both subscriptions go through WeakEventManager by event name. The strings must match
            // events that exist on TextBox.
            WeakEventManager<TextBox, KeyEventArgs>.AddHandler(this, "PreviewKeyUp", new EventHandler<KeyEventArgs>(BKTextBoxKeyUp));
            WeakEventManager<TextBox, KeyboardFocusChangedEventArgs>.AddHandler(this, "LostKeyboardFocus", new EventHandler<KeyboardFocusChangedEventArgs>(BKTextBox_LostKeyboardFocus));
        }
        
        static BKTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKTextBox),
                new FrameworkPropertyMetadata(typeof(BKTextBox)));
        }

        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        public ReadOnlyRenderMode ReadOnlyRenderMode
        {
            get { return (ReadOnlyRenderMode)GetValue(ReadOnlyRenderModeProperty); }
            set { SetValue(ReadOnlyRenderModeProperty, value); }
        }

        public Key UpdateSourceOnKey
        {
            get { return (Key)GetValue(UpdateSourceOnKeyProperty); }
            set { SetValue(UpdateSourceOnKeyProperty, value); }
        }

        public bool UpdateSourceOnLostKeyboardFocus
        {
            get { return (bool)GetValue(UpdateSourceOnLostKeyboardFocusProperty); }
            set { SetValue(UpdateSourceOnLostKeyboardFocusProperty, value); }
        }

        /// <summary>
        /// The handler is static, so it reads the key from the sender instead of from this. A
        /// sender that is not a BKTextBox is ignored. Example: with UpdateSourceOnKey set to Enter
        /// and a Text binding using the default LostFocus trigger, releasing Enter writes the typed
        /// text to the source immediately; other keys change nothing.
        /// </summary>
        private static void BKTextBoxKeyUp(object sender, KeyEventArgs e)
        {
            if (!(sender is BKTextBox item))
            {
                return;
            }

            Key updateSourceOnKey = (Key)item.GetValue(UpdateSourceOnKeyProperty);
            if (e.Key != updateSourceOnKey)
            {
                return;
            }

            // GetBindingExpression returns null when Text has no plain Binding, and the
            // null-conditional call turns that case into a no-op.
            System.Windows.Data.BindingExpression binding = item.GetBindingExpression(TextBox.TextProperty);
            binding?.UpdateSource();
        }

        /// <summary>
        /// The flag is checked first, so with the default false the handler returns without
        /// touching the binding. Keyboard focus can leave while logical focus stays, so this can
        /// commit earlier than the LostFocus trigger would.
        /// </summary>
        private void BKTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!UpdateSourceOnLostKeyboardFocus)
            {
                return;
            }

            if (!(sender is BKTextBox item))
            {
                return;
            }

            var binding = item.GetBindingExpression(TextBox.TextProperty);
            binding?.UpdateSource();
        }
    }
}
