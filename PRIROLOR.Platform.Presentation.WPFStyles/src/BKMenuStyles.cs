/*
 * Holds the resource keys of menu styles, from panel and context menus to main-menu items, group
 * headers and separators. Every key is owned by the BKMenuStyles type. A lookup succeeds only if
 * the XAML dictionary declares the same type and string id.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKMenuStyles
   {
      /// <summary>
      /// A new key instance on each read is enough, because ComponentResourceKey equality depends
      /// only on the owning type and the id.
      /// </summary>
      public static ComponentResourceKey PanelMenu
      {
         get { return new ComponentResourceKey(typeof(BKMenuStyles), "BKPanelMenu"); }
      }

      public static ComponentResourceKey ContextMenu
      {
         get { return new ComponentResourceKey(typeof(BKMenuStyles), "BKContextMenu"); }
      }

      /// <summary>
      /// The id is "MSMenuItem", without the "PRIROLOR" prefix the other entries use, so the XAML
      /// key must be spelled the same way.
      /// </summary>
      public static ComponentResourceKey MSMenuItem
      {
         get { return new ComponentResourceKey(typeof(BKMenuStyles), "MSMenuItem"); }
      }

      public static ComponentResourceKey MenuItem
      {
         get { return new ComponentResourceKey(typeof(BKMenuStyles), "BKMenuItem"); }
      }

      /// <summary>
      /// The id is "BKMenuSeparator", while MainMenuSeparator uses "BKMainMenuSeparator". The two
      /// separators are distinct resources and must be defined separately.
      /// </summary>
      public static ComponentResourceKey Separator
      {
         get { return new ComponentResourceKey(typeof(BKMenuStyles), "BKMenuSeparator"); }
      }

      public static ComponentResourceKey MainMenu
      {
         get { return new ComponentResourceKey(typeof(BKMenuStyles), "BKMainMenu"); }
      }

      public static ComponentResourceKey MainMenuItem
      {
         get { return new ComponentResourceKey(typeof(BKMenuStyles), "BKMainMenuItem"); }
      }

      /// <summary>
      /// This key differs from MainMenuItem by the "Selectable" infix in its id, so each one needs
      /// its own resource definition.
      /// </summary>
      public static ComponentResourceKey SelectableMainMenuItem
      {
         get { return new ComponentResourceKey(typeof(BKMenuStyles), "BKSelectableMainMenuItem"); }
      }

      public static ComponentResourceKey MainMenuGroupHeader
      {
         get { return new ComponentResourceKey(typeof(BKMenuStyles), "BKMainMenuGroupHeader"); }
      }

      public static ComponentResourceKey MainMenuSeparator
      {
         get { return new ComponentResourceKey(typeof(BKMenuStyles), "BKMainMenuSeparator"); }
      }
   }
}
