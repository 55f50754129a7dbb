/*
 * Supplies resource keys for the scroll bar and scroll viewer styles, both owned by
 * BKScrollViewerStyles. A lookup succeeds only if the dictionary declares keys with this type and
 * id.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKScrollViewerStyles
   {
      public static ComponentResourceKey ScrollBar
      {
         get { return new ComponentResourceKey(typeof(BKScrollViewerStyles), "BKScrollBar"); }
      }
      public static ComponentResourceKey ScrollViewer
      {
         get { return new ComponentResourceKey(typeof(BKScrollViewerStyles), "BKScrollViewer"); }
      }
   }
}
