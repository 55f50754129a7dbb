/*
 * A ListView that stores two layout choices, the items panel type and the row style, as dependency
 * properties for its style to act on. The class itself never reads these values. Its static
 * constructor redirects the default style key to this type.
 */
using System.Windows;
using System.Windows.Controls;
using PRIROLOR.Platform.Presentation.WPFStyles.Utilities;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKListView : ListView
    {
        #region Custom Dependency Properties

        /// <summary>
        /// Defaults to BKListViewPanelType.StackPanel. The class has no change callback, so any
        /// switch of panel has to come from the style.
        /// </summary>
        public static readonly DependencyProperty PanelTypeProperty =
            DependencyProperty.Register("PanelType", typeof(BKListViewPanelType), typeof(BKListView),
                new PropertyMetadata(BKListViewPanelType.StackPanel));

        public BKListViewPanelType PanelType
        {
            get { return (BKListViewPanelType)GetValue(PanelTypeProperty); }
            set { SetValue(PanelTypeProperty, value); }
        }

        /// <summary>
        /// Defaults to RowStyle.Alternating. The property has the same name as its enum type,
        /// RowStyle, just as PanelType is backed by an enum.
        /// </summary>
        public static readonly DependencyProperty RowStyleProperty =
            DependencyProperty.Register("RowStyle", typeof(RowStyle), typeof(BKListView),
                new PropertyMetadata(RowStyle.Alternating));

        public RowStyle RowStyle
        {
            get { return (RowStyle)GetValue(RowStyleProperty); }
            set { SetValue(RowStyleProperty, value); }
        }

        #endregion // Custom Dependency Properties

        #region Constructors

        static BKListView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKListView), new FrameworkPropertyMetadata(typeof(BKListView)));
        }
        #endregion // Constructors

    }
}
