/*
 * Declares an assembly-internal Border that stores which docking approach it stands for and an
 * image. Both are dependency properties a style can bind to, and apart from registering its own
 * default style key the class has no logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    internal class BKDockingAreaIndicator : Border
    {
        internal BKDockingAreaIndicator()
        {
        }

        static BKDockingAreaIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKDockingAreaIndicator), new FrameworkPropertyMetadata(typeof(BKDockingAreaIndicator)));
        }

        /// <summary>
        /// Defaults to BKDockApproachOnDrop.Center when no value is set.
        /// </summary>
        internal static readonly DependencyProperty DockApproachOnDropProperty =
            DependencyProperty.Register("DockApproachOnDrop", typeof(BKDockApproachOnDrop), typeof(BKDockingAreaIndicator), new PropertyMetadata(BKDockApproachOnDrop.Center));

        internal BKDockApproachOnDrop DockApproachOnDrop
        {
            get { return (BKDockApproachOnDrop)GetValue(DockApproachOnDropProperty); }
            set { SetValue(DockApproachOnDropProperty, value); }
        }

        /// <summary>
        /// Registered as Icon on this owner type, kept apart from the Icon properties of the other
        /// controls here.
        /// </summary>
        internal static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BKDockingAreaIndicator), new PropertyMetadata(null));

        internal ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
    }
}
