/*
 * Exposes one illustration image, looked up from the key "BKMissingContentIllustration" + id under
 * this type and frozen before it is returned.
 */
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKMissingContentIllustrations
   {
      public static ImageSource PhotoAndVideoGallery
      {
         get { return GetDPIMatchingImageSource("PhotoAndVideoGallery"); }
      }

      /// <summary>
      /// There is no try/catch. A missing resource, an absent Application or a failed Freeze throws
      /// to the caller, where the icon classes would return null.
      /// </summary>
      private static ImageSource GetDPIMatchingImageSource(string ShortID)
      {
         ImageSource Src = (ImageSource)Application.Current.FindResource(
                 new ComponentResourceKey(typeof(BKMissingContentIllustrations), "BKMissingContentIllustration" + ShortID));
         Src.Freeze();
         return Src;
      }
   }
}
