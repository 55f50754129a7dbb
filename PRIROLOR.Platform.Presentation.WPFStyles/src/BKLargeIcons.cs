/*
 * Exposes large icons as static ImageSource properties that are looked up again on each read. Each
 * getter hands a short id to GetDPIMatchingImageSource. That method builds the key "BKIcon" + id +
 * "Large" under the BKIcons type, freezes the image it finds and returns it, or returns null if
 * anything in the lookup throws. Several ids, such as Accept, Measure and Run, also appear in
 * BKLargeColorIcons, where the "LargeColor" suffix selects a different resource.
 */
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKLargeIcons
   {
      public static ImageSource Accept
      {
         get { return GetDPIMatchingImageSource("Accept"); }
      }

      public static ImageSource Calibration
      {
         get { return GetDPIMatchingImageSource("Calibration"); }
      }

      public static ImageSource Help
      {
         get { return GetDPIMatchingImageSource("Help"); }
      }

      public static ImageSource Measure
      {
         get { return GetDPIMatchingImageSource("Measure"); }
      }

      public static ImageSource Menu
      {
         get { return GetDPIMatchingImageSource("Menu"); }
      }

      public static ImageSource Pause
      {
         get { return GetDPIMatchingImageSource("Pause"); }
      }

      public static ImageSource Play
      {
         get { return GetDPIMatchingImageSource("Play"); }
      }

      public static ImageSource Record
      {
         get { return GetDPIMatchingImageSource("Record"); }
      }

      public static ImageSource RotateAnticlockwise
      {
         get { return GetDPIMatchingImageSource("RotateAnticlockwise"); }
      }

      public static ImageSource RotateClockwise
      {
         get { return GetDPIMatchingImageSource("RotateClockwise"); }
      }

      public static ImageSource Run
      {
         get { return GetDPIMatchingImageSource("Run"); }
      }

      public static ImageSource RunFilled
      {
         get { return GetDPIMatchingImageSource("RunFilled"); }
      }

      public static ImageSource Save
      {
         get { return GetDPIMatchingImageSource("Save"); }
      }

      public static ImageSource Stop
      {
         get { return GetDPIMatchingImageSource("Stop"); }
      }

      public static ImageSource TaskArea
      {
         get { return GetDPIMatchingImageSource("TaskArea"); }
      }

      public static ImageSource TimeDataRecord
      {
         get { return GetDPIMatchingImageSource("TimeDataRecord"); }
      }

      /// <summary>
      /// Example: ShortID "RotateClockwise" becomes "BKIconRotateClockwiseLarge". The key is
      /// compared as a whole, so "Large" here never matches a "LargeColor" resource.
      /// </summary>
      private static ImageSource GetDPIMatchingImageSource(string ShortID)
      {
         try
         {
            ImageSource Src = (ImageSource)Application.Current.FindResource(
                 new ComponentResourceKey(typeof(BKIcons), "BKIcon" + ShortID + "Large"));
            Src.Freeze();
            return Src;
         }
         catch
         {
            // A missing key, an absent Application, a failed cast or a failed Freeze all surface
            // as a null ImageSource.
            return null;
         }
      }
   }
}
