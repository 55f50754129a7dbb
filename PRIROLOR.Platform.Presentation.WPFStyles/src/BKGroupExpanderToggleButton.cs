using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// The <see cref="T:System.Windows.Controls.Primitives.ToggleButton"/> found in a
    /// Bonfire UI panel ("group") header.
    /// </summary>
    public class BKGroupExpanderToggleButton : ToggleButton
    {
        /// <summary>
        /// Static constructor.
        /// </summary>
        static BKGroupExpanderToggleButton()
        {
            // Points the theme lookup at a style keyed by this type; the base ToggleButton look is
            // not used unless that style is based on it.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKGroupExpanderToggleButton), new FrameworkPropertyMetadata(typeof(BKGroupExpanderToggleButton)));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public BKGroupExpanderToggleButton()
        {
        }
    }
}
