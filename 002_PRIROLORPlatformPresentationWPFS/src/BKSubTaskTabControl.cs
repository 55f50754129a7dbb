using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Tab control for sub-task tabs, exposing layout and appearance options that its default style
    /// reads.
    /// </summary>
    public class BKSubTaskTabControl : TabControl
    {
        /// <summary>
        /// Leading and trailing content can be any object, shown by the template around the tab
        /// strip.
        /// </summary>
        public static readonly DependencyProperty LeadingCustomContentProperty = DependencyProperty.Register("LeadingCustomContent", typeof(object), typeof(BKSubTaskTabControl), (PropertyMetadata)new PropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty TrailingCustomContentProperty = DependencyProperty.Register("TrailingCustomContent", typeof(object), typeof(BKSubTaskTabControl), (PropertyMetadata)new PropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// Tabs default to equal sizing, vertical orientation, not collapsed and normal appearance.
        /// </summary>
        public static readonly DependencyProperty TabSizeProperty = DependencyProperty.Register("TabSize", typeof(BKTabSize), typeof(BKSubTaskTabControl), (PropertyMetadata)new PropertyMetadata((object)BKTabSize.Equal));
        public static readonly DependencyProperty CollapseTabsProperty = DependencyProperty.Register("CollapseTabs", typeof(bool), typeof(BKSubTaskTabControl), (PropertyMetadata)new PropertyMetadata((object)false));
        public static readonly DependencyProperty TabOrientationProperty = DependencyProperty.Register("TabOrientation", typeof(Orientation), typeof(BKSubTaskTabControl), (PropertyMetadata)new PropertyMetadata((object)Orientation.Vertical));
        public static readonly DependencyProperty InvertedAppearanceProperty = DependencyProperty.Register("InvertedAppearance", typeof(bool), typeof(BKSubTaskTabControl), (PropertyMetadata)new PropertyMetadata((object)false));

        /// <summary>
        /// Own default style key so the library theme supplies the template instead of the
        /// TabControl one.
        /// </summary>
        static BKSubTaskTabControl() => FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKSubTaskTabControl), (PropertyMetadata)new FrameworkPropertyMetadata((object)typeof(BKSubTaskTabControl)));

        public object LeadingCustomContent
        {
            get => this.GetValue(BKSubTaskTabControl.LeadingCustomContentProperty);
            set => this.SetValue(BKSubTaskTabControl.LeadingCustomContentProperty, value);
        }

        public object TrailingCustomContent
        {
            get => this.GetValue(BKSubTaskTabControl.TrailingCustomContentProperty);
            set => this.SetValue(BKSubTaskTabControl.TrailingCustomContentProperty, value);
        }

        public BKTabSize TabSize
        {
            get => (BKTabSize)this.GetValue(BKSubTaskTabControl.TabSizeProperty);
            set => this.SetValue(BKSubTaskTabControl.TabSizeProperty, (object)value);
        }

        public bool CollapseTabs
        {
            get => (bool)this.GetValue(BKSubTaskTabControl.CollapseTabsProperty);
            set => this.SetValue(BKSubTaskTabControl.CollapseTabsProperty, (object)value);
        }

        public Orientation TabOrientation
        {
            get => (Orientation)this.GetValue(BKSubTaskTabControl.TabOrientationProperty);
            set => this.SetValue(BKSubTaskTabControl.TabOrientationProperty, (object)value);
        }

        public bool InvertedAppearance
        {
            get => (bool)this.GetValue(BKSubTaskTabControl.InvertedAppearanceProperty);
            set => this.SetValue(BKSubTaskTabControl.InvertedAppearanceProperty, (object)value);
        }
    }
}
