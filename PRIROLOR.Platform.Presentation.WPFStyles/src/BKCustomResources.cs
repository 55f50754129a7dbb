/*
 * Hands out a ComponentResourceKey for resource lookups, built fresh on each read from this type
 * and one fixed ID.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKCustomResources
    {
        public static ComponentResourceKey CriticalActionButton
        {
            get { return new ComponentResourceKey(typeof(BKCustomResources), "BKDialogCriticalActionButton"); }
        }
    }
}
