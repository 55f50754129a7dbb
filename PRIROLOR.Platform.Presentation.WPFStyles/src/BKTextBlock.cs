/*
 * Text block with a Placement property of the popup PlacementMode type and a default style keyed
 * to BKTextBlock instead of TextBlock.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTextBlock : TextBlock
    {
        /// <summary>
        /// Defaults to PlacementMode.Top. Nothing in this class reads it, so it has effect only
        /// through styles or bindings that use it.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty = DependencyProperty.Register(
            "Placement", 
            typeof(PlacementMode), 
            typeof(BKTextBlock),
            new PropertyMetadata(PlacementMode.Top));

        public BKTextBlock()
            : base()
        {

        }

        static BKTextBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKTextBlock),
                new FrameworkPropertyMetadata(typeof(BKTextBlock)));
        }

        public PlacementMode Placement
        {
            get { return (PlacementMode)GetValue(PlacementProperty); }
            set { SetValue(PlacementProperty, value); }
        }
    }
}
