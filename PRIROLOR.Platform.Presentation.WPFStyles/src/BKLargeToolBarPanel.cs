/*
 * Extends BKPanelBase with two header slots, left and right. Each slot is made of four dependency
 * properties that follow the pattern of a headered control's header: the content object, a string
 * format, a data template and a template selector. All eight default to null and have no change
 * callbacks, so the class only stores values. The default style keyed by this type lays them out
 * and renders them.
 */
using System.Windows;
using System.Windows.Controls;
using PRIROLOR.Platform.Presentation.WPFStyles;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKLargeToolBarPanel : BKPanelBase
    {
        public BKLargeToolBarPanel()
        {
        }

        static BKLargeToolBarPanel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKLargeToolBarPanel),
                new FrameworkPropertyMetadata(typeof(BKLargeToolBarPanel)));
        }

        /// <summary>
        /// Typed as object, so text, elements or data items can all be assigned.
        /// </summary>
        public static readonly DependencyProperty LeftHeaderProperty =
            DependencyProperty.Register("LeftHeader", typeof(object), typeof(BKLargeToolBarPanel), new PropertyMetadata(null));

        public object LeftHeader
        {
            get { return GetValue(LeftHeaderProperty); }
            set { SetValue(LeftHeaderProperty, value); }
        }

        /// <summary>
        /// Stored as a plain string with no validation; null, the default, means no format is
        /// given.
        /// </summary>
        public static readonly DependencyProperty LeftHeaderStringFormatProperty =
            DependencyProperty.Register("LeftHeaderStringFormat", typeof(string), typeof(BKLargeToolBarPanel), new PropertyMetadata(null));

        public string LeftHeaderStringFormat
        {
            get { return (string)GetValue(LeftHeaderStringFormatProperty); }
            set { SetValue(LeftHeaderStringFormatProperty, value); }
        }

        /// <summary>
        /// The registered name and the CLR property name are the same string, LeftHeaderTeamplate,
        /// so XAML setters and bindings must use that exact spelling. Renaming one without the
        /// other breaks lookups by name.
        /// </summary>
        public static readonly DependencyProperty LeftHeaderTeamplateProperty =
            DependencyProperty.Register("LeftHeaderTeamplate", typeof(DataTemplate), typeof(BKLargeToolBarPanel), new PropertyMetadata(null));

        public DataTemplate LeftHeaderTeamplate
        {
            get { return (DataTemplate)GetValue(LeftHeaderTeamplateProperty); }
            set { SetValue(LeftHeaderTeamplateProperty, value); }
        }

        /// <summary>
        /// Chooses a template for each LeftHeader value at runtime, as an alternative to the fixed
        /// LeftHeaderTeamplate.
        /// </summary>
        public static readonly DependencyProperty LeftHeaderTemplateSelectorProperty =
            DependencyProperty.Register("LeftHeaderTemplateSelector", typeof(DataTemplateSelector), typeof(BKLargeToolBarPanel), new PropertyMetadata(null));

        public DataTemplateSelector LeftHeaderTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(LeftHeaderTemplateSelectorProperty); }
            set { SetValue(LeftHeaderTemplateSelectorProperty, value); }
        }

        /// <summary>
        /// The right-side properties mirror the left ones one for one, with the same types and null
        /// defaults.
        /// </summary>
        public static readonly DependencyProperty RightHeaderProperty =
            DependencyProperty.Register("RightHeader", typeof(object), typeof(BKLargeToolBarPanel), new PropertyMetadata(null));

        public object RightHeader
        {
            get { return GetValue(RightHeaderProperty); }
            set { SetValue(RightHeaderProperty, value); }
        }

        public static readonly DependencyProperty RightHeaderStringFormatProperty =
            DependencyProperty.Register("RightHeaderStringFormat", typeof(string), typeof(BKLargeToolBarPanel), new PropertyMetadata(null));

        public string RightHeaderStringFormat
        {
            get { return (string)GetValue(RightHeaderStringFormatProperty); }
            set { SetValue(RightHeaderStringFormatProperty, value); }
        }

        /// <summary>
        /// Same spelling rule as on the left: RightHeaderTeamplate appears in both the registration
        /// and the property name.
        /// </summary>
        public static readonly DependencyProperty RightHeaderTeamplateProperty =
            DependencyProperty.Register("RightHeaderTeamplate", typeof(DataTemplate), typeof(BKLargeToolBarPanel), new PropertyMetadata(null));

        public DataTemplate RightHeaderTeamplate
        {
            get { return (DataTemplate)GetValue(RightHeaderTeamplateProperty); }
            set { SetValue(RightHeaderTeamplateProperty, value); }
        }

        public static readonly DependencyProperty RightHeaderTemplateSelectorProperty =
            DependencyProperty.Register("RightHeaderTemplateSelector", typeof(DataTemplateSelector), typeof(BKLargeToolBarPanel), new PropertyMetadata(null));

        public DataTemplateSelector RightHeaderTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(RightHeaderTemplateSelectorProperty); }
            set { SetValue(RightHeaderTemplateSelectorProperty, value); }
        }
    }
}
