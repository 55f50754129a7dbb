/*
 * Label subclass that adds a Placement dependency property and keys its default style to its own
 * type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKLabel : Label
    {
        /// <summary>
        /// Assigned in the static constructor rather than inline, together with the style key
        /// override.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty;

        static BKLabel()
        {
            // Defaults to PlacementMode.Left. No callback is registered, so the value matters only
            // to whatever style or binding reads it.
            PlacementProperty= DependencyProperty.Register(
                "Placement",
                typeof(PlacementMode),
                typeof(BKLabel),
                new PropertyMetadata(
                    PlacementMode.Left));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKLabel), new FrameworkPropertyMetadata(typeof(BKLabel)));
        }

        public PlacementMode Placement
        {
            get
            {
                return (PlacementMode)GetValue(PlacementProperty);
            }
            set
            {
                SetValue(PlacementProperty, value);
            }
        }

        public BKLabel()
        {

        }

    }
}
