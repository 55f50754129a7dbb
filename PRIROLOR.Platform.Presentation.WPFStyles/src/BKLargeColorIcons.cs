/*
 * Exposes large color icons as static ImageSource properties, each resolved from the resources
 * reachable through Application.Current at the moment it is read. Every getter passes a short id
 * to GetDPIMatchingImageSource. That method places the id between "BKIcon" and "LargeColor" to
 * form a ComponentResourceKey scoped to the BKIcons type, looks the key up, freezes the image and
 * returns it. Nothing is cached, so each read performs a new lookup. A missing or unusable
 * resource yields null rather than an exception.
 */
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKLargeColorIcons
   {
      /// <summary>
      /// The id must match the resource key exactly: "Abort" resolves to "BKIconAbortLargeColor". A
      /// typo in any of these strings is not caught at compile time and only shows up as a null
      /// image.
      /// </summary>
      public static ImageSource Abort
      {
         get { return GetDPIMatchingImageSource("Abort"); }
      }

      public static ImageSource AccelerometerDefineMounting
      {
         get { return GetDPIMatchingImageSource("AccelerometerDefineMounting"); }
      }

      public static ImageSource AccelerometerEstablishMounting
      {
         get { return GetDPIMatchingImageSource("AccelerometerEstablishMounting"); }
      }

      public static ImageSource AccelerometerMounted
      {
         get { return GetDPIMatchingImageSource("AccelerometerMounted"); }
      }

      public static ImageSource AccelerometerMountingUnknown
      {
         get { return GetDPIMatchingImageSource("AccelerometerMountingUnknown"); }
      }

      public static ImageSource AccelerometerMountingVerified
      {
         get { return GetDPIMatchingImageSource("AccelerometerMountingVerified"); }
      }

      public static ImageSource AccelerometerMountingPretestSuspended
      {
         get { return GetDPIMatchingImageSource("AccelerometerMountingPretestSuspended"); }
      }

      public static ImageSource AccelerometerMountingPretestUpDown
      {
         get { return GetDPIMatchingImageSource("AccelerometerMountingPretestUpDown"); }
      }

      public static ImageSource AccelerometerVerifyMounting
      {
         get { return GetDPIMatchingImageSource("AccelerometerVerifyMounting"); }
      }

      public static ImageSource Accept
      {
         get { return GetDPIMatchingImageSource("Accept"); }
      }

      public static ImageSource AutoRun
      {
         get { return GetDPIMatchingImageSource("AutoRun"); }
      }

      public static ImageSource AutoStopContinue
      {
         get { return GetDPIMatchingImageSource("AutoStopContinue"); }
      }

      public static ImageSource AutoUndoAverage
      {
         get { return GetDPIMatchingImageSource("AutoUndoAverage"); }
      }

      public static ImageSource Delete
      {
         get { return GetDPIMatchingImageSource("Delete"); }
      }

      public static ImageSource Exit
      {
         get { return GetDPIMatchingImageSource("Exit"); }
      }

      public static ImageSource Generator
      {
         get { return GetDPIMatchingImageSource("Generator"); }
      }

      public static ImageSource Initialize
      {
         get { return GetDPIMatchingImageSource("Initialize"); }
      }

      public static ImageSource Marker
      {
         get { return GetDPIMatchingImageSource("Marker"); }
      }

      public static ImageSource Measure
      {
         get { return GetDPIMatchingImageSource("Measure"); }
      }

      public static ImageSource Next
      {
         get { return GetDPIMatchingImageSource("Next"); }
      }

      public static ImageSource Pause
      {
         get { return GetDPIMatchingImageSource("Pause"); }
      }

      public static ImageSource PauseOutlined
      {
         get { return GetDPIMatchingImageSource("PauseOutlined"); }
      }

      public static ImageSource Previous
      {
         get { return GetDPIMatchingImageSource("Previous"); }
      }

      public static ImageSource Record
      {
         get { return GetDPIMatchingImageSource("Record"); }
      }

      public static ImageSource Reset
      {
         get { return GetDPIMatchingImageSource("Reset"); }
      }

      public static ImageSource Run
      {
         get { return GetDPIMatchingImageSource("Run"); }
      }

      public static ImageSource RunOutlined
      {
         get { return GetDPIMatchingImageSource("RunOutlined"); }
      }

      public static ImageSource StepDown
      {
         get { return GetDPIMatchingImageSource("StepDown"); }
      }

      public static ImageSource StepManually
      {
         get { return GetDPIMatchingImageSource("StepManually"); }
      }

      public static ImageSource StepUp
      {
         get { return GetDPIMatchingImageSource("StepUp"); }
      }

      public static ImageSource Stop
      {
         get { return GetDPIMatchingImageSource("Stop"); }
      }

      public static ImageSource StopOutlined
      {
         get { return GetDPIMatchingImageSource("StopOutlined"); }
      }

      public static ImageSource TimeDataRecord
      {
         get { return GetDPIMatchingImageSource("TimeDataRecord"); }
      }

      public static ImageSource UndoAverage
      {
         get { return GetDPIMatchingImageSource("UndoAverage"); }
      }

      /// <summary>
      /// Shared lookup for every property above. ShortID "Run" yields the key (typeof(BKIcons),
      /// "BKIconRunLargeColor"), while the same id in BKLargeIcons yields "BKIconRunLarge". Only
      /// the suffix selects the size and color variant.
      /// </summary>
      private static ImageSource GetDPIMatchingImageSource(string ShortID)
      {
         try
         {
            // Application.Current is read on every call. If no Application exists, the null causes
            // an exception that the catch below swallows. The same happens when the key is not
            // found or the resource cannot be cast to ImageSource.
            ImageSource Src = (ImageSource)Application.Current.FindResource(
                 new ComponentResourceKey(typeof(BKIcons), "BKIcon" + ShortID + "LargeColor"));
            // Freezing makes the image read-only and usable from threads other than the one that
            // owns it. A resource that cannot be frozen throws here and ends in the catch.
            Src.Freeze();
            return Src;
         }
         catch 
         {
            // Every exception type is caught and the cause is not reported, so callers must check
            // for null before using the image.
            return null;
         }
      }
   }
}
