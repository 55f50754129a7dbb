/*
 * A Menu subclass that looks up its default style by its own type and adds two boolean properties,
 * both false by default. ShowCompact is public. PanelHasFocus is internal, so only this assembly
 * can reach it. Neither property has a change callback, so setting either one only stores a value
 * for styles or bindings to react to.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKPanelMenu : Menu
    {
        #region dependency properties
        public static readonly DependencyProperty ShowCompactProperty =
            DependencyProperty.Register("ShowCompact", typeof(bool), typeof(BKPanelMenu),
                new PropertyMetadata(false));

        public bool ShowCompact
        {
            get { return (bool)GetValue(ShowCompactProperty); }
            set { SetValue(ShowCompactProperty, value); }
        }

        internal static readonly DependencyProperty PanelHasFocusProperty =
            DependencyProperty.Register("PanelHasFocus", typeof(bool), typeof(BKPanelMenu),
                               new PropertyMetadata(false));

        internal bool PanelHasFocus
        {
            get { return (bool)GetValue(PanelHasFocusProperty); }
            set { SetValue(PanelHasFocusProperty, value); }
        }
        #endregion

        static BKPanelMenu()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPanelMenu), new FrameworkPropertyMetadata(typeof(BKPanelMenu)));
        }
    }
}
