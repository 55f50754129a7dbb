/*
 * Supplies resource keys for the panel and dialog content grid styles. Each is owned by
 * BKPanelStyles and identified by a "BK"-prefixed id that the XAML must match.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKPanelStyles
   {
      public static ComponentResourceKey Panel
      {
         get { return new ComponentResourceKey(typeof(BKPanelStyles), "BKPanel"); }
      }

      public static ComponentResourceKey DialogContentGrid
      {
         get { return new ComponentResourceKey(typeof(BKPanelStyles), "BKDialogContentGrid"); }
      }
   }
}
