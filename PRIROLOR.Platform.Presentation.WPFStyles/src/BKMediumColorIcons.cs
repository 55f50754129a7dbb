/*
 * Exposes medium-size color icons. Each one is resolved on read from the key "BKIcon" + id +
 * "MediumColor" under the BKIcons type, and the getter returns the frozen image, or null when the
 * lookup throws.
 */
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKMediumColorIcons
   {
      public static ImageSource Exit
      {
         get { return GetDPIMatchingImageSource("Exit"); }
      }

      public static ImageSource Help
      {
         get { return GetDPIMatchingImageSource("Help"); }
      }

      /// <summary>
      /// For example, "Help" resolves to "BKIconHelpMediumColor", and "Exit" to
      /// "BKIconExitMediumColor".
      /// </summary>
      private static ImageSource GetDPIMatchingImageSource(string ShortID)
      {
         try
         {
            ImageSource Src = (ImageSource)Application.Current.FindResource(
            new ComponentResourceKey(typeof(BKIcons), "BKIcon" + ShortID + "MediumColor"));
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
