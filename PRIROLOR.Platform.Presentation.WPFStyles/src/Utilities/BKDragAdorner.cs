/*
 * Prepares the visual for a WPF drag adorner on an owner element. The visual is either a rounded,
 * translucent copy of the dragged element painted through a visual brush, or the dragged element
 * itself.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace PRIROLOR.Platform.Presentation.WPFStyles.Utilities
{
    public class BKDragAdorner : Adorner
    {
        private UIElement _child;
        private UIElement _owner;
        private double XCenter;
        private double YCenter;

        public BKDragAdorner(UIElement owner, UIElement adornElement, bool useVisualBrush, double opacity)
            : base(owner)
        {
            this._owner = owner;
            if (useVisualBrush)
            {
                VisualBrush vb = new VisualBrush(adornElement) { Opacity = opacity };
                Rectangle r = new Rectangle();
                r.RadiusX = 3;
                r.RadiusY = 3;
                r.Width = adornElement.DesiredSize.Width;
                r.Height = adornElement.DesiredSize.Height;
                // These are half the measured size, so a 200×50 element gives a center of 100, 25.
                // They stay 0 when no brush copy is made.
                XCenter = adornElement.DesiredSize.Width / 2;
                YCenter = adornElement.DesiredSize.Height / 2;
                r.Fill = vb;
                _child = r;
            }
            else
            {
                this._child = adornElement;
            }
        }
    }
}
