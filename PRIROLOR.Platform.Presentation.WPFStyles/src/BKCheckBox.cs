using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     This class represents a check box.
    /// </summary>
    public class BKCheckBox : CheckBox
    {
        #region Fields

        // The 'TextWrapping' dependency property.
        public static readonly DependencyProperty TextWrappingProperty;

        #endregion


        #region Constructors

        /// <summary>
        ///     Initializes the <see cref="BKCheckBox"/> class.
        /// </summary>
        static BKCheckBox()
        {
            // Create the 'TextWrapping' dependency property.
            TextWrappingProperty = DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(BKCheckBox), new PropertyMetadata(TextWrapping.NoWrap));

            // Make sure that this control uses this style, even though it derives from another.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKCheckBox), new FrameworkPropertyMetadata(typeof(BKCheckBox)));
        }

        #endregion


        #region TextWrapping

        /// <summary>
        ///     Gets or sets how a <see cref="BKCheckBox"/> handles wrapping of the content that exceeds the checkbox's border.
        /// </summary>
        public TextWrapping TextWrapping
        {
            // Defaults to TextWrapping.NoWrap. The value takes effect only where the control's
            // style uses it.
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }

        #endregion
    }
}
