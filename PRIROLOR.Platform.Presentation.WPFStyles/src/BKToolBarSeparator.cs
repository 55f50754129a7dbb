/*
 * Separator that uses a default style keyed by its own type and carries an IsInverted flag, false
 * by default. The class never reads the flag itself, so any effect it has depends on that style.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBarSeparator : Separator
    {
        public static readonly DependencyProperty IsInvertedProperty =
            DependencyProperty.Register("IsInverted",
                                        typeof(bool),
                                        typeof(BKToolBarSeparator),
                                        new PropertyMetadata(false));


        public BKToolBarSeparator() : base()
        {
        }

        static BKToolBarSeparator()
        {
            // Without this override the separator would keep the base Separator's default style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKToolBarSeparator), new FrameworkPropertyMetadata(typeof(BKToolBarSeparator)));
        }

        public bool IsInverted
        {
            get
            {
                return (bool)GetValue(IsInvertedProperty);
            }
            set
            {
                SetValue(IsInvertedProperty, value);
            }
        }
    }
}
