/*
 * Maps message box image names onto icon resources under the BKMessageBoxIcons type with the
 * prefix "BKMsgBoxIcon". Several properties share an id, mirroring the aliases in WPF's
 * MessageBoxImage. Asterisk shares with Information, Exclamation with Warning, and Hand and Stop
 * with Error.
 */
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKMessageBoxIcons
   {
      /// <summary>
      /// Reads the "Information" resource, so it returns the same image as Information.
      /// </summary>
      public static ImageSource Asterisk
      {
         get { return GetDPIMatchingImageSource("Information"); }
      }

      public static ImageSource Download
      {
         get { return GetDPIMatchingImageSource("Download"); }
      }

      public static ImageSource Error
      {
         get { return GetDPIMatchingImageSource("Error"); }
      }

      public static ImageSource Exclamation
      {
         get { return GetDPIMatchingImageSource("Warning"); }
      }

      /// <summary>
      /// Hand, Stop and Error all resolve to "BKMsgBoxIconError".
      /// </summary>
      public static ImageSource Hand
      {
         get { return GetDPIMatchingImageSource("Error"); }
      }

      public static ImageSource Information
      {
         get { return GetDPIMatchingImageSource("Information"); }
      }

      public static ImageSource OK
      {
         get { return GetDPIMatchingImageSource("OK"); }
      }

      public static ImageSource Question
      {
         get { return GetDPIMatchingImageSource("Question"); }
      }

      public static ImageSource Stop
      {
         get { return GetDPIMatchingImageSource("Error"); }
      }

      public static ImageSource Warning
      {
         get { return GetDPIMatchingImageSource("Warning"); }
      }

      /// <summary>
      /// Unlike the size-suffixed icon classes, the key has no size part and is scoped to this type
      /// rather than BKIcons. For example, "OK" becomes "BKMsgBoxIconOK". Any exception returns
      /// null.
      /// </summary>
      private static ImageSource GetDPIMatchingImageSource(string ShortID)
      {
         try
         {
            ImageSource Src = (ImageSource)Application.Current.FindResource(
            new ComponentResourceKey(typeof(BKMessageBoxIcons), "BKMsgBoxIcon" + ShortID));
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
