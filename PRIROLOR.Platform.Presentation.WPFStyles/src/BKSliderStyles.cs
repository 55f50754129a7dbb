/*
 * Supplies resource keys for the plain, range and zoom slider styles. Each key pairs the
 * BKSliderStyles type with a "BK"-prefixed id, and a new instance is created on every read.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKSliderStyles
   {
      public static ComponentResourceKey Slider
      {
         get { return new ComponentResourceKey(typeof(BKSliderStyles), "BKSlider"); }
      }
      public static ComponentResourceKey RangeSlider
      {
         get { return new ComponentResourceKey(typeof(BKSliderStyles), "BKRangeSlider"); }
      }
      public static ComponentResourceKey ZoomSlider
      {
         get { return new ComponentResourceKey(typeof(BKSliderStyles), "BKZoomSlider"); }
      }
   }
}
