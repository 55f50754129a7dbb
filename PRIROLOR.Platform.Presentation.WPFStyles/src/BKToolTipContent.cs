/*
 * Group box used as structured tooltip content. It adds a Reason string, empty by default, beside
 * the inherited Header and Content, and uses a default style keyed by its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolTipContent : GroupBox
    {
        /// <summary>
        /// BKToolTip's callbacks fill this with the disabled reason. The class does not read it
        /// itself.
        /// </summary>
        public static readonly DependencyProperty ReasonProperty =
            DependencyProperty.Register("Reason",
                                        typeof(string),
                                        typeof(BKToolTipContent),
                                        new PropertyMetadata(""));
        public string Reason
        {
            get { return (string)GetValue(ReasonProperty); }
            set { SetValue(ReasonProperty, value); }
        }

        static BKToolTipContent()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKToolTipContent), new FrameworkPropertyMetadata(typeof(BKToolTipContent)));
        }
    }
}
