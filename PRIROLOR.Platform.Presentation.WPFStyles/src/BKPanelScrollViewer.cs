/*
 * A ScrollViewer subclass that adds two boolean settings, Overlay and ShowButtonsAtOneEnd, for its
 * style to act on. Scrolling itself works the same as in the base class. The static constructor
 * redirects the default style key to this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKPanelScrollViewer : ScrollViewer
    {
        static BKPanelScrollViewer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPanelScrollViewer), new FrameworkPropertyMetadata(typeof(BKPanelScrollViewer)));
        }

        /// <summary>
        /// Defaults to true, unlike most boolean properties in these controls, which default to
        /// false. The class itself never reads it.
        /// </summary>
        public static readonly DependencyProperty OverlayProperty =
            DependencyProperty.Register("Overlay", typeof(bool), typeof(BKPanelScrollViewer),
                new PropertyMetadata(true));

        public bool Overlay
        {
            get { return (bool)GetValue(OverlayProperty); }
            set { SetValue(OverlayProperty, value); }
        }

        /// <summary>
        /// Defaults to false. It has no change callback and is not read here.
        /// </summary>
        public static readonly DependencyProperty ShowButtonsAtOneEndProperty =
            DependencyProperty.Register("ShowButtonsAtOneEnd", typeof(bool), typeof(BKPanelScrollViewer),
                new PropertyMetadata(false));

        public bool ShowButtonsAtOneEnd
        {
            get { return (bool)GetValue(ShowButtonsAtOneEndProperty); }
            set { SetValue(ShowButtonsAtOneEndProperty, value); }
        }
    }
}
