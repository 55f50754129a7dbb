/*
 * Resolves two font families at call time from application resources by ComponentResourceKey and
 * casts each result to FontFamily.
 */
using System.Windows;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKFonts
    {
        /// <summary>
        /// FindResource throws when the key is absent, and Application.Current is null without a
        /// running WPF Application.
        /// </summary>
        public static FontFamily SinewsSansPro
        {
            get { return (FontFamily)Application.Current.FindResource(new ComponentResourceKey(typeof(BKFonts), "SinewsSansPro")); }
        }

        public static FontFamily SinewsSansUI
        {
            get { return (FontFamily)Application.Current.FindResource(new ComponentResourceKey(typeof(BKFonts), "SinewsSansUI")); }
        }
    }
}
