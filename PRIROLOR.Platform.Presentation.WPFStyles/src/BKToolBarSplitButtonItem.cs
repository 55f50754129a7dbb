/*
 * Combo box item that adds an Icon image and a HasIcon flag derived from it, so a style can show
 * or hide an icon area by testing HasIcon. When Icon changes, its callback sets HasIcon to whether
 * the new image is non-null. The static constructor points the default style lookup at this type.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolBarSplitButtonItem : ComboBoxItem
    {
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon",
                                                                                typeof(ImageSource),
                                                                                typeof(BKToolBarSplitButtonItem),
                                                                                new PropertyMetadata(null, new PropertyChangedCallback(OnIconPropertyChanged)));

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Fires only when Icon really changes. Example: setting an image and then null leaves
        /// HasIcon false. A direct write to HasIcon lasts until Icon next changes.
        /// </summary>
        private static void OnIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKToolBarSplitButtonItem item = d as BKToolBarSplitButtonItem;
            if (item != null)
            {
                item.HasIcon = (e.NewValue != null);
            }
        }

        /// <summary>
        /// Defaults to false, matching Icon's null default, so the two agree before any value is
        /// set.
        /// </summary>
        public static readonly DependencyProperty HasIconProperty =
            DependencyProperty.Register("HasIcon",
                                        typeof(bool),
                                        typeof(BKToolBarSplitButtonItem),
                                        new PropertyMetadata(false));
        public bool HasIcon
        {
            get
            {
                return (bool)GetValue(HasIconProperty);
            }
            set
            {
                SetValue(HasIconProperty, value);
            }
        }

        static BKToolBarSplitButtonItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKToolBarSplitButtonItem), new FrameworkPropertyMetadata(typeof(BKToolBarSplitButtonItem)));
        }
    }
}
