/*
 * Publishes the resource keys for tree view styling: the tree itself, two alternative item
 * container styles, and the icon, check box and text blocks inside items. Each getter builds a new
 * ComponentResourceKey from this type and a fixed ID. Such keys compare equal by type and ID, so
 * fresh instances still find the same resource.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKTreeViewStyles
    {
        #region Components

        /// <summary>
        /// Each ID string must match the key where the style is defined; renaming either side
        /// breaks lookups from XAML.
        /// </summary>
        public static ComponentResourceKey TreeView
        {
            get { return new ComponentResourceKey(typeof(BKTreeViewStyles), "BKTreeView"); }
        }
        /// <summary>
        /// The MS and PRIROLOR item container styles are separate keys, so a tree picks one or the
        /// other.
        /// </summary>
        public static ComponentResourceKey MSItemContainerStyle
        {
            get { return new ComponentResourceKey(typeof(BKTreeViewStyles), "MSTreeViewItem"); }
        }
        public static ComponentResourceKey BKItemContainerStyle
        {
            get { return new ComponentResourceKey(typeof(BKTreeViewStyles), "BKTreeViewItem"); }
        }
        public static ComponentResourceKey Icon
        {
            get { return new ComponentResourceKey(typeof(BKTreeViewStyles), "BKTreeViewIcon"); }
        }
        public static ComponentResourceKey CheckBox
        {
            get { return new ComponentResourceKey(typeof(BKTreeViewStyles), "BKTreeViewCheckBox"); }
        }
        public static ComponentResourceKey TextBlock
        {
            get { return new ComponentResourceKey(typeof(BKTreeViewStyles), "BKTreeViewTextBlock"); }
        }
        public static ComponentResourceKey EmphasizedTextBlock
        {
            get { return new ComponentResourceKey(typeof(BKTreeViewStyles), "BKTreeViewEmphasizedTextBlock"); }
        }

        #endregion
    }
}
