/*
 * Tree view item with its own default style and four plain properties: an Icon image, plus
 * IsEmphasized, IsCheckable and IsChecked flags that all default to false. None of them has a
 * change callback, and this class reads none of them. Their effects come only from the style or
 * template that binds them.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTreeViewItem : TreeViewItem
    {
        public BKTreeViewItem() : base()
        {
        }

        static BKTreeViewItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTreeViewItem), new FrameworkPropertyMetadata(typeof(BKTreeViewItem)));
        }

        /// <summary>
        /// Unlike the icon properties on the toolbar controls, this one has no HasIcon companion,
        /// so a template has to test Icon for null itself.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon",
                                        typeof(ImageSource),
                                        typeof(BKTreeViewItem),
                                        new PropertyMetadata(null));
        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty IsEmphasizedProperty =
            DependencyProperty.Register("IsEmphasized",
                                        typeof(bool),
                                        typeof(BKTreeViewItem),
                                        new PropertyMetadata(false));
        public bool IsEmphasized
        {
            get { return (bool)GetValue(IsEmphasizedProperty); }
            set { SetValue(IsEmphasizedProperty, value); }
        }

        public static readonly DependencyProperty IsCheckableProperty =
            DependencyProperty.Register("IsCheckable",
                                        typeof(bool),
                                        typeof(BKTreeViewItem),
                                        new PropertyMetadata(false));
        public bool IsCheckable
        {
            get { return (bool)GetValue(IsCheckableProperty); }
            set { SetValue(IsCheckableProperty, value); }
        }

        /// <summary>
        /// A plain bool with no link to IsCheckable. Its metadata does not bind two-way by default,
        /// so a binding that must receive the user's changes needs Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked",
                                        typeof(bool),
                                        typeof(BKTreeViewItem),
                                        new PropertyMetadata(false));
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
    }
}
