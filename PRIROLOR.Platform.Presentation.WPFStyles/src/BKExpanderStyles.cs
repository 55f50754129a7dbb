/*
 * Provides the ComponentResourceKey under which the group expander style is found, by owner type
 * and id.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKExpanderStyles
    {
        public static ComponentResourceKey GroupExpander
        {
            get { return new ComponentResourceKey(typeof(BKExpanderStyles), "BKGroupExpander"); }
        }
    }
}
