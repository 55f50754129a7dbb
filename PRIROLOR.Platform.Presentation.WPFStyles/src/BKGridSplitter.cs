/*
 * GridSplitter subclass that keys its default style to its own type and adds three dependency
 * properties: Orientation, FadeOut and IsPanelSplitter. None of them has a change callback, and
 * nothing in this class reads them, so any visible effect comes from a style or trigger bound to
 * them.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKGridSplitter : GridSplitter
    {
        /// <summary>
        /// Registered on this class with a default of Vertical, so it is separate from anything
        /// declared on GridSplitter.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(BKGridSplitter), new PropertyMetadata(Orientation.Vertical));
        /// <summary>
        /// Both flags default to false until a style or caller sets them.
        /// </summary>
        public static readonly DependencyProperty FadeOutProperty = DependencyProperty.Register("FadeOut", typeof(bool), typeof(BKGridSplitter), new PropertyMetadata(false));
        public static readonly DependencyProperty IsPanelSplitterProperty = DependencyProperty.Register("IsPanelSplitter", typeof(bool), typeof(BKGridSplitter), new PropertyMetadata(false));

        /// <summary>
        /// Initializes a new instance of the BKGridSplitter class.
        /// </summary>
        public BKGridSplitter()
        {

        }

        static BKGridSplitter()
        {
            // Without this override the control would resolve the base GridSplitter style instead
            // of one keyed to BKGridSplitter.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKGridSplitter), new FrameworkPropertyMetadata(typeof(BKGridSplitter)));
        }

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public bool FadeOut
        {
            get { return (bool)GetValue(FadeOutProperty); }
            set { SetValue(FadeOutProperty, value); }
        }

        public bool IsPanelSplitter
        {
            get { return (bool)GetValue(IsPanelSplitterProperty); }
            set { SetValue(IsPanelSplitterProperty, value); }
        }

    }
}
