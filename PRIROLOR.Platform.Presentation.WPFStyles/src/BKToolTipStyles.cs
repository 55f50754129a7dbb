/*
 * Supplies the resource key for the tool tip style, owned by BKToolTipStyles with the id
 * "BKToolTip".
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKToolTipStyles
   {
      public static ComponentResourceKey ToolTip
      {
         get { return new ComponentResourceKey(typeof(BKToolTipStyles), "BKToolTip"); }
      }
   }
}
