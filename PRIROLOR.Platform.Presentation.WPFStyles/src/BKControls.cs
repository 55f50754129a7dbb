/*
 * Provides the ComponentResourceKey that finds the status bar style by owner type and id string.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKControls
    {
        public static ComponentResourceKey StatusBar
        {
            get { return new ComponentResourceKey(typeof(BKControls), "BKStatusBar"); }
        }
    }
}
