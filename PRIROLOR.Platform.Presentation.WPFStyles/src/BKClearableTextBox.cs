using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Textbox with a prominent clear button
    /// </summary>
    public class BKClearableTextBox : BKTextBox
    {
        /// <summary>
        /// Visibility of the clear button on the texbox
        /// </summary>
        public static readonly DependencyProperty ClearButtonVisibilityProperty = DependencyProperty.Register("ClearButtonVisibility", typeof(BKInteractiveElementVisibility), typeof(BKClearableTextBox), new PropertyMetadata(BKInteractiveElementVisibility.OnHover));

        static BKClearableTextBox()
        {
            // Without this override the control keeps the BKTextBox style key and is drawn with
            // that style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKClearableTextBox), new FrameworkPropertyMetadata(typeof(BKClearableTextBox)));
        }

        /// <summary>
        /// Visibility of the clear button on the texbox
        /// </summary>
        public BKInteractiveElementVisibility ClearButtonVisibility
        {
            // Returns OnHover until a value is set, because that is the default in the property
            // metadata.
            get { return (BKInteractiveElementVisibility)GetValue(ClearButtonVisibilityProperty); }
            set { SetValue(ClearButtonVisibilityProperty, value); }
        }
    }
}
