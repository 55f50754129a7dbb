using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     This class represents a colored toggle box.
    /// </summary>
    public class BKColorToggleBox : ToggleButton
    {
        #region Fields

        // The 'Color' dependency property.
        public static readonly DependencyProperty ColorProperty;

        #endregion


        #region Constructors
        
        /// <summary>
        ///     Static constructor. Resets 'DefaultStyleKey' value as the
        ///     styles are defined in this project, not the base class.
        /// </summary>
        static BKColorToggleBox()
        {
            // Create the 'Color' dependency property.
            ColorProperty = DependencyProperty.Register("Color", typeof(Color), typeof(BKColorToggleBox), new PropertyMetadata(default(Color)));

            // Make sure that this control uses this style, even though it derives from another.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKColorToggleBox), new FrameworkPropertyMetadata(typeof(BKColorToggleBox)));
        }

        #endregion


        #region Color property

        /// <summary>
        ///     Gets or sets the color that is displayed.
        /// </summary>
        public Color Color
        {
            // Color is a struct. The getter unboxes the stored value, so it never returns null.
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        #endregion
    }
}
