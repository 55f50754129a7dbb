/*
 * Exposes fixed theme colors as solid brushes, building and freezing a new one on every read.
 */
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
   public class BKThemeColorBrushes
   {
       /// <summary>
       /// The property is expression-bodied, so each read creates a new brush. Color.FromRgb sets
       /// alpha to 255, so every brush is fully opaque.
       /// </summary>
       public static Brush Default => CreateBrush(Color.FromRgb(178, 199, 191));
       public static Brush Coral => CreateBrush(Color.FromRgb(205, 90, 43));
       public static Brush DarkBlue => CreateBrush(Color.FromRgb(11, 75, 115));
       public static Brush DarkTeal => CreateBrush(Color.FromRgb(66, 102, 99));
       public static Brush Green => CreateBrush(Color.FromRgb(127, 161, 49));

      /// <summary>
      /// Freezing makes the brush immutable and usable across threads, so setting Color on a
      /// returned brush throws.
      /// </summary>
      private static Brush CreateBrush(Color clr)
      {
         SolidColorBrush Brush = new SolidColorBrush(clr);
         Brush.Freeze();
         return Brush;
      }
   }
}
