/*
 * Provides resource keys for tab controls and tab items at the general, task and sub-task levels,
 * plus a container style for the sub-sub-task level. All keys are owned by the BKTabStyles type,
 * and a lookup resolves only when the dictionary declares the same type and id. Control styles and
 * item container styles have separate ids, so a tab control's style and the style applied to its
 * items are set independently.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   /// <summary>
   /// Every id carries a "PRIROLOR" prefix except "MSTabItem". Renaming an id here without changing
   /// the XAML key, or the reverse, breaks the lookup.
   /// </summary>
   public class BKTabStyles
   {
      public static ComponentResourceKey TabControl
      {
         get { return new ComponentResourceKey(typeof(BKTabStyles), "BKTabControl"); }
      }
      /// <summary>
      /// MSTabItem and TabItem point to two separate resources, and changing one does not affect
      /// the other.
      /// </summary>
      public static ComponentResourceKey MSTabItem
      {
         get { return new ComponentResourceKey(typeof(BKTabStyles), "MSTabItem"); }
      }
      public static ComponentResourceKey TabItem
      {
         get { return new ComponentResourceKey(typeof(BKTabStyles), "BKTabItem"); }
      }
      public static ComponentResourceKey TaskTabControl
      {
         get { return new ComponentResourceKey(typeof(BKTabStyles), "BKTaskTabControl"); }
      }
      public static ComponentResourceKey TaskTabItem
      {
         get { return new ComponentResourceKey(typeof(BKTabStyles), "BKTaskTabItem"); }
      }
      public static ComponentResourceKey SubTaskTabControl
      {
         get { return new ComponentResourceKey(typeof(BKTabStyles), "BKSubTaskTabControl"); }
      }
      public static ComponentResourceKey SubTaskTabItem
      {
         get { return new ComponentResourceKey(typeof(BKTabStyles), "BKSubTaskTabItem"); }
      }
      /// <summary>
      /// Container style ids end in "ContainerStyle" and differ from TaskTabItem's "BKTaskTabItem",
      /// so each variant must be defined under its own id.
      /// </summary>
      public static ComponentResourceKey TaskTabItemContainerStyle
      {
         get { return new ComponentResourceKey(typeof(BKTabStyles), "BKTaskTabItemContainerStyle"); }
      }
      public static ComponentResourceKey SubTaskTabItemContainerStyle
      {
         get { return new ComponentResourceKey(typeof(BKTabStyles), "BKSubTaskTabItemContainerStyle"); }
      }
      public static ComponentResourceKey SubSubTaskTabItemContainerStyle
      {
         get { return new ComponentResourceKey(typeof(BKTabStyles), "BKSubSubTaskTabItemContainerStyle"); }
      }
   }

}
