using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles.Utilities
{
    /// <summary>
    /// Walks the visual tree.
    /// </summary>
    public static class TreeHelper
    {
        /// <summary>
        /// Every descendant of the given type, depth first in visual-tree order.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T descendant in FindChildren<T>(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
