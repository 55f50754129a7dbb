/*
 * Provides resource keys for text input, text display, label, hyperlink and splash screen text
 * styles. Each property pairs the BKTextStyles type with a "BK"-prefixed id and returns a new key
 * on every read. Several property names also exist in BKTableStyles, yet the keys never collide.
 * Both the owning type and the id differ, for example "BKTextBox" here against "BKTableTextBox"
 * there.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKTextStyles
   {
      public static ComponentResourceKey TextBox
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKTextBox"); }
      }
      public static ComponentResourceKey SearchTextBox
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKSearchTextBox"); }
      }
      public static ComponentResourceKey PasswordBox
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKPasswordBox"); }
      }
      public static ComponentResourceKey TextBlock
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKTextBlock"); }
      }
      public static ComponentResourceKey TextBlockHeader
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKTextBlockHeader"); }
      }
      public static ComponentResourceKey SplashScreenTitle
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKSplashScreenTitle"); }
      }
      public static ComponentResourceKey SplashScreenSubtitle
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKSplashScreenSubtitle"); }
      }
      public static ComponentResourceKey SplashScreenProgressInfo
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKSplashScreenProgressInfo"); }
      }
      public static ComponentResourceKey SplashScreenCopyright
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKSplashScreenCopyright"); }
      }
      /// <summary>
      /// Label, InlineLabel and PropertyLabel are separate resources, so a change to one style does
      /// not carry over to the others.
      /// </summary>
      public static ComponentResourceKey Label
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKLabel"); }
      }
      public static ComponentResourceKey InlineLabel
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKInlineLabel"); }
      }
      public static ComponentResourceKey PropertyLabel
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKPropertyLabel"); }
      }
      public static ComponentResourceKey HyperLink
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKHyperLink"); }
      }
      public static ComponentResourceKey FlowDocumentScrollViewer
      {
         get { return new ComponentResourceKey(typeof(BKTextStyles), "BKFlowDocumentScrollViewer"); }
      }
   }
}
