/*
 * Tab item that adds an Icon image and its own TabStyle, both dependency properties with no change
 * callbacks, and takes a default style keyed to BKTabItem instead of TabItem.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTabItem : TabItem
    {
        /// <summary>
        /// Image for the tab, default null. The C# side only stores it.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon",
            typeof(ImageSource),
            typeof(BKTabItem),
            new PropertyMetadata(null));

        /// <summary>
        /// Independent of BKTabControl.TabStyle. Each item keeps BKTabStyle.Default until the item
        /// itself or its style sets a value.
        /// </summary>
        public static readonly DependencyProperty TabStyleProperty = DependencyProperty.Register(
            "TabStyle",
            typeof(BKTabStyle),
            typeof(BKTabItem),
            new PropertyMetadata(BKTabStyle.Default));
        
        public BKTabItem()
            :base()
        {
        }

        static BKTabItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKTabItem),
                new FrameworkPropertyMetadata(typeof(BKTabItem)));
        }

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public BKTabStyle TabStyle
        {
            get { return (BKTabStyle)GetValue(TabStyleProperty); }
            set { SetValue(TabStyleProperty, value); }
        }
        
    }
}
