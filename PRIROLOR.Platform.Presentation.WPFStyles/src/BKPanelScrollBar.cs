using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Scrollbar linked to a panel, vertical or horizontal.
    /// </summary>
    public class BKPanelScrollBar : ScrollBar
    {
        /// <summary>
        /// Block scrollbar button instead of separating them at the ends of the track.
        /// </summary>
        public static readonly DependencyProperty ShowButtonsAtOneEndProperty = DependencyProperty.Register("ShowButtonsAtOneEnd", typeof(Boolean), typeof(BKPanelScrollBar), new PropertyMetadata(false));


        #region Constructors & Destructors ..........

        /// <summary>
        /// Points the default style key at this type, so the BKPanelScrollBar theme style is used
        /// instead of the plain ScrollBar style.
        /// </summary>
        static BKPanelScrollBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPanelScrollBar), new FrameworkPropertyMetadata(typeof(BKPanelScrollBar)));
        }

        #endregion

        #region Properties ..........

        /// <summary>
        /// Defaults to false from the property metadata. Bindings and styles go through the
        /// dependency property, so logic placed here would be skipped.
        /// </summary>
        public Boolean ShowButtonsAtOneEnd
        {
            get { return (Boolean)GetValue(ShowButtonsAtOneEndProperty); }
            set { SetValue(ShowButtonsAtOneEndProperty, value); }
        }

        #endregion
    }
}
