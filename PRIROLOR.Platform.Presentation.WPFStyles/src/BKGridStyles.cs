/*
 * Provides the ComponentResourceKey that finds the grid splitter style by owner type and id
 * string.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKGridStyles
    {
        public static ComponentResourceKey GridSplitter
        {
            get { return new ComponentResourceKey(typeof(BKGridStyles), "BKGridSplitter"); }
        }
    }
}
