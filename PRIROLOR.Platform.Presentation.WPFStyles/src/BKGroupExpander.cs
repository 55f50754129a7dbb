using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// A custom <see cref="T:System.Windows.Controls.Expander"/> found in a Bonfire UI panel ("group").
    /// </summary>
    public class BKGroupExpander : Expander
    {
        /// <summary>
        /// Static constructor.
        /// </summary>
        static BKGroupExpander()
        {
            // Overriding the default style key makes WPF look up the theme style keyed by this
            // type rather than the plain Expander style, so without a matching style the control
            // renders with no template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKGroupExpander), new FrameworkPropertyMetadata(typeof(BKGroupExpander)));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public BKGroupExpander()
        {
        }
    }
}
