/*
 * Slider-based numeric box whose template supplies a text box named PART_TextBox. Once the
 * template is applied, two weakly held handlers are attached to it. One rejects typed text that is
 * not all digits. The other pushes the text binding to its source and selects all the text when
 * the commit key is released.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKNumericUpDownBox : Slider
    {
        TextBox part_TextBox;

        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.Register("MaxLength", typeof(int), typeof(BKNumericUpDownBox), new PropertyMetadata(0));

        /// <summary>
        /// Registered as attached and read by the KeyUp handler from the text box itself, so the
        /// value that counts is the one on that text box, which defaults to Return.
        /// </summary>
        public static readonly DependencyProperty UpdateSourceOnKeyProperty = DependencyProperty.RegisterAttached("UpdateSourceOnKey", typeof(Key), typeof(BKNumericUpDownBox), new FrameworkPropertyMetadata(Key.Return));

        static BKNumericUpDownBox()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKNumericUpDownBox), new FrameworkPropertyMetadata(typeof(BKNumericUpDownBox)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            part_TextBox = GetTemplateChild("PART_TextBox") as TextBox;
            if (part_TextBox != null)
            {
                // Weak handlers keep the text box's events from holding a strong reference to this
                // control.
                WeakEventManager<TextBox, KeyEventArgs>.AddHandler(part_TextBox, "KeyUp", Part_TextBox_KeyUp);
                WeakEventManager<TextBox, TextCompositionEventArgs>.AddHandler(part_TextBox, "PreviewTextInput", Part_TextBox_PreviewTextInput);
            }
        }

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        public Key UpdateSourceOnKey
        {
            get { return (Key)GetValue(UpdateSourceOnKeyProperty); }
            set { SetValue(UpdateSourceOnKeyProperty, value); }
        }

        private void Part_TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex numberCheck = new Regex("^[0-9]+$");
            // Each input chunk must be one or more digits. For example, "7" passes, while "-" or
            // "." is marked handled and never reaches the text box, so signs and decimal points
            // cannot be typed.
            if (!numberCheck.IsMatch(e.Text))
            {
                e.Handled = true;
            }
        }

        private static void Part_TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;  // the event should not appear elsewhere
            }
            var key = (Key)textBox.GetValue(UpdateSourceOnKeyProperty);

            if (e.Key != key)
            {
                return;
            }
            // Only a binding on Text is pushed; with no binding the key just selects the text.
            var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();
            }
            textBox.SelectAll();
        }
    }
}
