/*
 * Publishes the resource keys of list item styles as static properties, each owned by the
 * BKListStyles type with an id prefixed "BK".
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKListStyles
   {
      /// <summary>
      /// A new key object is built on every read. ComponentResourceKey compares by owning type and
      /// id, so separate instances still find the same resource.
      /// </summary>
      public static ComponentResourceKey ListBoxItem
      {
         get { return new ComponentResourceKey(typeof(BKListStyles), "BKListBoxItem"); }
      }
      public static ComponentResourceKey ListViewItem
      {
         get { return new ComponentResourceKey(typeof(BKListStyles), "BKListViewItem"); }
      }
      public static ComponentResourceKey ListViewItemWithLines
      {
         get { return new ComponentResourceKey(typeof(BKListStyles), "BKListViewItemWithLines"); }
      }
      public static ComponentResourceKey PropertyListBoxItem
      {
         get { return new ComponentResourceKey(typeof(BKListStyles), "BKPropertyListBoxItem"); }
      }
   }
}
