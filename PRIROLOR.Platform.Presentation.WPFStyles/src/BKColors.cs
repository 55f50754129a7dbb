/*
 * Supplies a fixed palette of WPF colors as static properties, each getter building a fresh
 * System.Windows.Media.Color from constant channel values on every call. No state is shared and
 * call order never matters. Because Color is a struct, a caller that changes a returned value
 * changes only its own copy. Every entry is fully opaque through FromRgb except BrandGreenShadow,
 * which passes its own alpha. Several names return identical values, but each is a separate
 * property, so editing one leaves its twins unchanged.
 */
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Has no instance members; every property is static, so callers read it through the type name.
    /// </summary>
    public class BKColors
    {
        /// <summary>
        /// The neutral grays run Black 0, Antracit 32, GrayDark 64, Gray 114, GrayMedium 192,
        /// GrayVeryLight 244 and White 255 on each channel; equal red, green and blue keep them
        /// free of any tint.
        /// </summary>
        public static Color Antracit
        {
            get { return Color.FromRgb(32, 32, 32); }
        }
        public static Color Black
        {
            get { return Color.FromRgb(0, 0, 0); }
        }
        public static Color GrayDark
        {
            get { return Color.FromRgb(64, 64, 64); }
        }
        public static Color GrayMedium
        {
            get { return Color.FromRgb(192, 192, 192); }
        }
        public static Color GrayVeryLight
        {
            get { return Color.FromRgb(244, 244, 244); }
        }
        public static Color White
        {
            get { return Color.FromRgb(255, 255, 255); }
        }

        /// <summary>
        /// Brand greens come as a base plus Dark, Light and similar variants. For example,
        /// BrandDarkGreenDark (51, 61, 56) lowers each channel of BrandDarkGreen (68, 81, 75) by
        /// 17, 20 and 19.
        /// </summary>
        public static Color BrandDarkGreen
        {
            get { return Color.FromRgb(68, 81, 75); }
        }
        public static Color BrandDarkGreenDark
        {
            get { return Color.FromRgb(51, 61, 56); }
        }
        public static Color BrandGreen
        {
            get { return Color.FromRgb(204, 222, 204); }
        }
        public static Color BrandGreenDark
        {
            get { return Color.FromRgb(195, 212, 195); }
        }
        public static Color BrandGreenLight
        {
            get { return Color.FromRgb(228, 242, 231); }
        }
        public static Color BrandGreenMediumLight
        {
            get { return Color.FromRgb(214, 229, 214); }
        }
        /// <summary>
        /// FromArgb takes alpha first, so 128 of 255 makes this very light green about half
        /// transparent over whatever lies beneath it; FromRgb elsewhere fixes alpha at 255.
        /// </summary>
        public static Color BrandGreenShadow
        {
            get { return Color.FromArgb(128, 235, 245, 235); }
        }
        public static Color BrandGreenSuperLight
        {
            get { return Color.FromRgb(247, 251, 247); }
        }
        public static Color BrandGreenVeryLight
        {
            get { return Color.FromRgb(242, 247, 242); }
        }
        /// <summary>
        /// Returns exactly the same channels as BrandGreenVeryLight, (242, 247, 242).
        /// </summary>
        public static Color BrandGreenVeryLightDark
        {
            get { return Color.FromRgb(242, 247, 242); }
        }
        public static Color BrandMediumGreen
        {
            get { return Color.FromRgb(136, 152, 140); }
        }
        public static Color BrandMediumGreenDark
        {
            get { return Color.FromRgb(102, 116, 107); }
        }
        public static Color BrandMediumGreenLight
        {
            get { return Color.FromRgb(170, 187, 172); }
        }
        /// <summary>
        /// From here most hues pair a base color with a paler Combi variant, and some add Dark or
        /// Gradient shades. For Bottle, BottleGradient (120, 133, 56) lies between Bottle (98, 112,
        /// 27) and BottleCombi (142, 154, 86) on every channel.
        /// </summary>
        public static Color Bottle
        {
            get { return Color.FromRgb(98, 112, 27); }
        }
        public static Color BottleCombi
        {
            get { return Color.FromRgb(142, 154, 86); }
        }
        public static Color BottleDark
        {
            get { return Color.FromRgb(86, 97, 23); }
        }
        public static Color BottleGradient
        {
            get { return Color.FromRgb(120, 133, 56); }
        }
        public static Color Coral
        {
            get { return Color.FromRgb(205, 90, 43); }
        }
        public static Color CoralCombi
        {
            get { return Color.FromRgb(216, 149, 103); }
        }
        public static Color Gray
        {
            get { return Color.FromRgb(114, 114, 114); }
        }
        public static Color GrayCombi
        {
            get { return Color.FromRgb(163, 164, 163); }
        }
        /// <summary>
        /// Same channels as PrimaryGreen (146, 185, 56); the two are independent properties, so
        /// changing one does not move the other.
        /// </summary>
        public static Color Green
        {
            get { return Color.FromRgb(146, 185, 56); }
        }
        /// <summary>
        /// Same channels as PrimaryGreenCombi (181, 205, 115).
        /// </summary>
        public static Color GreenCombi
        {
            get { return Color.FromRgb(181, 205, 115); }
        }
        public static Color GreenDark
        {
            // GreenDark (125, 154, 46) and GreenGradient (129, 161, 49) are both darker than Green
            // on each channel. So Gradient does not always lie between base and Combi as it does
            // for Bottle and LogoBlue.
            get { return Color.FromRgb(125, 154, 46); }
        }
        public static Color GreenGradient
        {
            get { return Color.FromRgb(129, 161, 49); }
        }
        public static Color Hope
        {
            get { return Color.FromRgb(179, 202, 96); }
        }
        public static Color HopeCombi
        {
            get { return Color.FromRgb(201, 217, 146); }
        }
        public static Color Ice
        {
            get { return Color.FromRgb(178, 199, 191); }
        }
        public static Color IceCombi
        {
            get { return Color.FromRgb(197, 213, 206); }
        }
        public static Color LightBlue
        {
            get { return Color.FromRgb(35, 155, 219); }
        }
        public static Color LightBlueCombi
        {
            get { return Color.FromRgb(112, 180, 225); }
        }
        /// <summary>
        /// LogoBlueGradient (54, 103, 157) lies between LogoBlue (15, 79, 140) and LogoBlueCombi
        /// (94, 126, 174) on each channel.
        /// </summary>
        public static Color LogoBlue
        {
            get { return Color.FromRgb(15, 79, 140); }
        }
        public static Color LogoBlueCombi
        {
            get { return Color.FromRgb(94, 126, 174); }
        }
        public static Color LogoBlueGradient
        {
            get { return Color.FromRgb(54, 103, 157); }
        }
        public static Color Marsh
        {
            get { return Color.FromRgb(189, 181, 4); }
        }
        public static Color MarshCombi
        {
            get { return Color.FromRgb(208, 202, 100); }
        }
        public static Color NightBlue
        {
            get { return Color.FromRgb(0, 55, 90); }
        }
        public static Color NightBlueCombi
        {
            get { return Color.FromRgb(73, 106, 139); }
        }
        public static Color Orange
        {
            get { return Color.FromRgb(213, 121, 31); }
        }
        public static Color OrangeCombi
        {
            get { return Color.FromRgb(221, 167, 99); }
        }
        public static Color OrangeDark
        {
            get { return Color.FromRgb(175, 95, 25); }
        }
        public static Color PrimaryGreen
        {
            get { return Color.FromRgb(146, 185, 56); }
        }
        public static Color PrimaryGreenCombi
        {
            get { return Color.FromRgb(181, 205, 115); }
        }
        public static Color Purple
        {
            get { return Color.FromRgb(143, 84, 152); }
        }
        public static Color PurpleCombi
        {
            get { return Color.FromRgb(172, 142, 186); }
        }
        /// <summary>
        /// Red, RedDark (186, 6, 18) and RedGradient (223, 48, 57) keep green and blue low.
        /// RedCombi (201, 112, 81) raises both, which gives the paler variant.
        /// </summary>
        public static Color Red
        {
            get { return Color.FromRgb(188, 0, 20); }
        }
        public static Color RedCombi
        {
            get { return Color.FromRgb(201, 112, 81); }
        }
        public static Color RedDark
        {
            get { return Color.FromRgb(186, 6, 18); }
        }
        public static Color RedGradient
        {
            get { return Color.FromRgb(223, 48, 57); }
        }
        public static Color Sand
        {
            get { return Color.FromRgb(202, 174, 122); }
        }
        public static Color SandCombi
        {
            get { return Color.FromRgb(214, 198, 161); }
        }
        public static Color Sky
        {
            get { return Color.FromRgb(120, 162, 212); }
        }
        public static Color SkyCombi
        {
            get { return Color.FromRgb(162, 190, 221); }
        }
        /// <summary>
        /// SummerYellow and Yellow both set blue to 0 and differ mainly in green, 206 against 230.
        /// </summary>
        public static Color SummerYellow
        {
            get { return Color.FromRgb(243, 206, 0); }
        }
        public static Color SummerYellowCombi
        {
            get { return Color.FromRgb(241, 217, 109); }
        }
        public static Color Teal
        {
            get { return Color.FromRgb(122, 157, 155); }
        }
        public static Color TealCombi
        {
            get { return Color.FromRgb(160, 186, 182); }
        }
        public static Color Winter
        {
            get { return Color.FromRgb(120, 143, 165); }
        }
        public static Color WinterCombi
        {
            get { return Color.FromRgb(158, 176, 191); }
        }
        public static Color Yellow
        {
            get { return Color.FromRgb(242, 230, 0); }
        }
        public static Color YellowCombi
        {
            get { return Color.FromRgb(240, 236, 147); }
        }
    }
}
