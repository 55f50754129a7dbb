/*
 * Provides resource keys for the toolbar tray, the toolbar itself, and the buttons, check box,
 * toggle and radio buttons and separator placed on it. Each key is owned by BKToolBarStyles and
 * carries a "BK"-prefixed id, and a new instance is returned on each read.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKToolBarStyles
   {
      public static ComponentResourceKey ToolBarTray
      {
         get { return new ComponentResourceKey(typeof(BKToolBarStyles), "BKToolBarTray"); }
      }
      public static ComponentResourceKey ToolBar
      {
         get { return new ComponentResourceKey(typeof(BKToolBarStyles), "BKToolBar"); }
      }
      public static ComponentResourceKey ToolBarButton
      {
         get { return new ComponentResourceKey(typeof(BKToolBarStyles), "BKToolBarButton"); }
      }
      public static ComponentResourceKey ToolBarCheckBox
      {
         get { return new ComponentResourceKey(typeof(BKToolBarStyles), "BKToolBarCheckBox"); }
      }
      public static ComponentResourceKey ToolBarToggleButton
      {
         get { return new ComponentResourceKey(typeof(BKToolBarStyles), "BKToolBarToggleButton"); }
      }
      public static ComponentResourceKey ToolBarRadioButton
      {
         get { return new ComponentResourceKey(typeof(BKToolBarStyles), "BKToolBarRadioButton"); }
      }
      public static ComponentResourceKey ToolBarSeparator
      {
         get { return new ComponentResourceKey(typeof(BKToolBarStyles), "BKToolBarSeparator"); }
      }
      /// <summary>
      /// The Isolated variants have their own ids, "BKIsolatedToolBarButton" and
      /// "BKIsolatedToolBarToggleButton". They are separate resources from ToolBarButton and
      /// ToolBarToggleButton.
      /// </summary>
      public static ComponentResourceKey IsolatedToolBarButton
      {
         get { return new ComponentResourceKey(typeof(BKToolBarStyles), "BKIsolatedToolBarButton"); }
      }
      public static ComponentResourceKey IsolatedToolBarToggleButton
      {
         get { return new ComponentResourceKey(typeof(BKToolBarStyles), "BKIsolatedToolBarToggleButton"); }
      }
   }
}
