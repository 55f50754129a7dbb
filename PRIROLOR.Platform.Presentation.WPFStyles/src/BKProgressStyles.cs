/*
 * Supplies resource keys for the standard and flat progress bar styles. Each read builds a new
 * key, which still equals any other key with the same type and id.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKProgressStyles
   {
      public static ComponentResourceKey ProgressBar
      {
         get { return new ComponentResourceKey(typeof(BKProgressStyles), "BKProgressBar"); }
      }
      public static ComponentResourceKey FlatProgressBar
      {
         get { return new ComponentResourceKey(typeof(BKProgressStyles), "BKFlatProgressBar"); }
      }
   }
}
