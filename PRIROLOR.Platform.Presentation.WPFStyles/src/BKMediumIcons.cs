/*
 * Exposes medium-size icons as static ImageSource properties looked up on every read. Each getter
 * passes its id to GetDPIMatchingImageSource, which forms the key "BKIcon" + id + "Medium" under
 * the BKIcons type, freezes the result and returns it. Any exception in that path becomes null.
 * Menu, Save and TaskArea share ids with BKLargeIcons but resolve to different resources through
 * the suffix.
 */
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKMediumIcons
   {
      public static ImageSource Document
      {
         get { return GetDPIMatchingImageSource("Document"); }
      }

      public static ImageSource Info
      {
         get { return GetDPIMatchingImageSource("Info"); }
      }

      public static ImageSource Menu
      {
         get { return GetDPIMatchingImageSource("Menu"); }
      }

      public static ImageSource Open
      {
         get { return GetDPIMatchingImageSource("Open"); }
      }

      public static ImageSource Options
      {
         get { return GetDPIMatchingImageSource("Options"); }
      }

      public static ImageSource Save
      {
         get { return GetDPIMatchingImageSource("Save"); }
      }

      public static ImageSource SavePath
      {
         get { return GetDPIMatchingImageSource("SavePath"); }
      }

      public static ImageSource TaskArea
      {
         get { return GetDPIMatchingImageSource("TaskArea"); }
      }

      /// <summary>
      /// Example: "SavePath" becomes "BKIconSavePathMedium". The id is not validated, so an unknown
      /// one yields null.
      /// </summary>
      private static ImageSource GetDPIMatchingImageSource(string ShortID)
      {
         try
         {
            ImageSource Src = (ImageSource)Application.Current.FindResource(
            new ComponentResourceKey(typeof(BKIcons), "BKIcon" + ShortID + "Medium"));
            Src.Freeze();
            return Src;
         }
         catch 
         {
            return null;
         }
      }
   }
}
