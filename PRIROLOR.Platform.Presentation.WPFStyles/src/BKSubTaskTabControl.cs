/*
 * TabControl subclass whose default style key is its own type, so its look comes from a style
 * keyed to this class, and which adds six properties for that template to bind. None of the
 * properties has a change callback or validation; the class only stores the values and the
 * template decides what they mean.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKSubTaskTabControl : TabControl
    {
        /// <summary>
        /// Two untyped content slots for the template to present; both accept any object and
        /// default to null.
        /// </summary>
        public static readonly DependencyProperty LeadingCustomContentProperty = DependencyProperty.Register("LeadingCustomContent", typeof(object), typeof(BKSubTaskTabControl), new PropertyMetadata(null));
        public static readonly DependencyProperty TrailingCustomContentProperty = DependencyProperty.Register("TrailingCustomContent", typeof(object), typeof(BKSubTaskTabControl), new PropertyMetadata(null));
        /// <summary>
        /// Defaults are BKTabSize.Equal, tabs not collapsed and vertical orientation;
        /// TabOrientation is separate from the inherited TabStripPlacement, and nothing here links
        /// the two.
        /// </summary>
        public static readonly DependencyProperty TabSizeProperty = DependencyProperty.Register("TabSize", typeof(BKTabSize), typeof(BKSubTaskTabControl), new PropertyMetadata(BKTabSize.Equal));
        public static readonly DependencyProperty CollapseTabsProperty = DependencyProperty.Register("CollapseTabs", typeof(bool), typeof(BKSubTaskTabControl), new PropertyMetadata(false));
        public static readonly DependencyProperty TabOrientationProperty = DependencyProperty.Register("TabOrientation", typeof(Orientation), typeof(BKSubTaskTabControl), new PropertyMetadata(Orientation.Vertical));
        /// <summary>
        /// InvertedAppearance defaults to false and, like the others, takes effect only through the
        /// style.
        /// </summary>
        public static readonly DependencyProperty InvertedAppearanceProperty = DependencyProperty.Register("InvertedAppearance", typeof(bool), typeof(BKSubTaskTabControl), new PropertyMetadata(false));

        /// <summary>
        /// Without this override the control would use TabControl's default style, whose template
        /// binds none of the added properties.
        /// </summary>
        static BKSubTaskTabControl() => FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BKSubTaskTabControl), new FrameworkPropertyMetadata(typeof(BKSubTaskTabControl)));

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
            set => this.SetValue(BKSubTaskTabControl.TabSizeProperty, value);
        }

        public bool CollapseTabs
        {
            get => (bool)this.GetValue(BKSubTaskTabControl.CollapseTabsProperty);
            set => this.SetValue(BKSubTaskTabControl.CollapseTabsProperty, value);
        }

        public Orientation TabOrientation
        {
            get => (Orientation)this.GetValue(BKSubTaskTabControl.TabOrientationProperty);
            set => this.SetValue(BKSubTaskTabControl.TabOrientationProperty, value);
        }

        public bool InvertedAppearance
        {
            get => (bool)this.GetValue(BKSubTaskTabControl.InvertedAppearanceProperty);
            set => this.SetValue(BKSubTaskTabControl.InvertedAppearanceProperty, value);
        }
    }
}
