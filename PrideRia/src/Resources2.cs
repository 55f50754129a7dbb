/*
 * Supplies the program's hidden resources through static accessors that stand in for encoded data:
 * each string member returns the decimal digits of the number in its name, each bitmap member
 * returns a new blank 16 by 16 image, and GetResourceManager returns one shared ResourceManager
 * whose GetString echoes the requested name. Nothing here reads a file or an assembly or keeps a
 * cache, so no call depends on an earlier one. The texts from Placeholder and from the overridden
 * GetString never vary with the user's culture. The name echo has the same form as the
 * placeholders Res gives, while the bare numbers differ in form from the "R"-prefixed keys that
 * ResourceStrings builds.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

/// <summary>
/// The program's hidden resources: strings, bitmaps and the message texts. The encoded data is not
/// part of the sources and is not decoded here; each string member returns a placeholder made from
/// its number alone, and each bitmap member a blank image.
/// </summary>
internal static class Resources2
{
    /// <summary>
    /// Built once, when the class is first used, and then kept for the life of the process; being
    /// readonly, every caller of GetResourceManager gets this same instance.
    /// </summary>
    private static readonly ResourceManager resourceManager = new PlaceholderResourceManager();

    /// <summary>
    /// Turns a key into its decimal text with the invariant culture, so the digits come out the
    /// same under every locale. Leading zeros in a member's name are not kept: StringResource001
    /// passes 1 and gets "1", and StringResource216 passes 216 and gets "216".
    /// </summary>
    private static string Placeholder(int key)
    {
        return key.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Allocates a new 16 by 16 bitmap on every call, using the constructor's default 32-bit ARGB
    /// format, with every pixel starting transparent. Because each call returns a separate GDI+
    /// object, the caller owns it and disposes it when done; if one shared bitmap were handed out
    /// instead, disposing it in one place would break every other holder.
    /// </summary>
    private static Bitmap BlankBitmap()
    {
        return new Bitmap(16, 16);
    }

    /// <summary>
    /// Hands out the shared manager instead of building a new one per call, so code that keeps the
    /// manager and code that fetches it again work on the same object.
    /// </summary>
    internal static ResourceManager GetResourceManager()
    {
        return resourceManager;
    }

    /// <summary>Returns the resource name itself as the placeholder for each text.</summary>
    private sealed class PlaceholderResourceManager : ResourceManager
    {
        /// <summary>
        /// Overrides the one-argument lookup so that it never searches a resource set and the
        /// requested name comes straight back. For example, GetString("OK") yields "OK", and a null
        /// name yields null rather than an exception.
        /// </summary>
        public override string GetString(string name)
        {
            return name;
        }

        /// <summary>
        /// The culture overload is overridden too, because callers that pass a culture would
        /// otherwise reach the base class's lookup. The culture argument is ignored, so
        /// GetString("Help", culture) yields "Help" for any culture.
        /// </summary>
        public override string GetString(string name, CultureInfo culture)
        {
            return name;
        }
    }

    /// <summary>
    /// Each of the eleven bitmap members, 01 through 11, delegates to BlankBitmap. Two calls,
    /// whether to the same member or to different ones, return two distinct objects, so a reference
    /// comparison never finds them equal.
    /// </summary>
    internal static Bitmap BitmapResource01() { return BlankBitmap(); }
    internal static Bitmap BitmapResource02() { return BlankBitmap(); }
    internal static Bitmap BitmapResource03() { return BlankBitmap(); }
    internal static Bitmap BitmapResource04() { return BlankBitmap(); }
    internal static Bitmap BitmapResource05() { return BlankBitmap(); }
    internal static Bitmap BitmapResource06() { return BlankBitmap(); }
    internal static Bitmap BitmapResource07() { return BlankBitmap(); }
    internal static Bitmap BitmapResource08() { return BlankBitmap(); }
    internal static Bitmap BitmapResource09() { return BlankBitmap(); }
    internal static Bitmap BitmapResource10() { return BlankBitmap(); }
    /// <summary>
    /// The number in a bitmap member's name never reaches BlankBitmap, so, unlike the string
    /// members, nothing in the result tells which member produced it.
    /// </summary>
    internal static Bitmap BitmapResource11() { return BlankBitmap(); }

    /// <summary>
    /// Each string member passes to Placeholder exactly the number written in its name, so the text
    /// shown on screen identifies the member that produced it: a label reading "337" comes from
    /// StringResource337.
    /// </summary>
    internal static string StringResource001() { return Placeholder(1); }
    internal static string StringResource002() { return Placeholder(2); }
    /// <summary>
    /// From here on every number has three digits, giving the strings "216" through "455". Only
    /// StringResource001 and StringResource002 return a single character, which matters to any
    /// layout that sizes itself to its text.
    /// </summary>
    internal static string StringResource216() { return Placeholder(216); }
    internal static string StringResource217() { return Placeholder(217); }
    internal static string StringResource218() { return Placeholder(218); }
    internal static string StringResource219() { return Placeholder(219); }
    internal static string StringResource220() { return Placeholder(220); }
    internal static string StringResource221() { return Placeholder(221); }
    internal static string StringResource222() { return Placeholder(222); }
    internal static string StringResource223() { return Placeholder(223); }
    internal static string StringResource224() { return Placeholder(224); }
    internal static string StringResource226() { return Placeholder(226); }
    internal static string StringResource227() { return Placeholder(227); }
    internal static string StringResource228() { return Placeholder(228); }
    internal static string StringResource229() { return Placeholder(229); }
    internal static string StringResource230() { return Placeholder(230); }
    internal static string StringResource231() { return Placeholder(231); }
    internal static string StringResource232() { return Placeholder(232); }
    internal static string StringResource233() { return Placeholder(233); }
    internal static string StringResource234() { return Placeholder(234); }
    internal static string StringResource235() { return Placeholder(235); }
    internal static string StringResource236() { return Placeholder(236); }
    internal static string StringResource237() { return Placeholder(237); }
    internal static string StringResource238() { return Placeholder(238); }
    /// <summary>
    /// Because the result is plain invariant digits, int.Parse with the invariant culture turns it
    /// back into the key, for example "241" back into 241. Compared as strings, though, the results
    /// sort as text, so "241" comes before "3".
    /// </summary>
    internal static string StringResource241() { return Placeholder(241); }
    internal static string StringResource243() { return Placeholder(243); }
    internal static string StringResource244() { return Placeholder(244); }
    internal static string StringResource246() { return Placeholder(246); }
    internal static string StringResource247() { return Placeholder(247); }
    internal static string StringResource248() { return Placeholder(248); }
    internal static string StringResource249() { return Placeholder(249); }
    internal static string StringResource250() { return Placeholder(250); }
    internal static string StringResource251() { return Placeholder(251); }
    internal static string StringResource252() { return Placeholder(252); }
    internal static string StringResource254() { return Placeholder(254); }
    internal static string StringResource256() { return Placeholder(256); }
    internal static string StringResource257() { return Placeholder(257); }
    internal static string StringResource258() { return Placeholder(258); }
    internal static string StringResource259() { return Placeholder(259); }
    internal static string StringResource260() { return Placeholder(260); }
    internal static string StringResource261() { return Placeholder(261); }
    internal static string StringResource262() { return Placeholder(262); }
    internal static string StringResource263() { return Placeholder(263); }
    internal static string StringResource265() { return Placeholder(265); }
    internal static string StringResource273() { return Placeholder(273); }
    internal static string StringResource277() { return Placeholder(277); }
    internal static string StringResource278() { return Placeholder(278); }
    internal static string StringResource279() { return Placeholder(279); }
    internal static string StringResource283() { return Placeholder(283); }
    internal static string StringResource284() { return Placeholder(284); }
    internal static string StringResource285() { return Placeholder(285); }
    internal static string StringResource286() { return Placeholder(286); }
    internal static string StringResource287() { return Placeholder(287); }
    internal static string StringResource288() { return Placeholder(288); }
    internal static string StringResource290() { return Placeholder(290); }
    internal static string StringResource291() { return Placeholder(291); }
    internal static string StringResource292() { return Placeholder(292); }
    internal static string StringResource293() { return Placeholder(293); }
    internal static string StringResource296() { return Placeholder(296); }
    internal static string StringResource297() { return Placeholder(297); }
    internal static string StringResource299() { return Placeholder(299); }
    internal static string StringResource301() { return Placeholder(301); }
    internal static string StringResource302() { return Placeholder(302); }
    internal static string StringResource303() { return Placeholder(303); }
    internal static string StringResource304() { return Placeholder(304); }
    internal static string StringResource305() { return Placeholder(305); }
    internal static string StringResource307() { return Placeholder(307); }
    internal static string StringResource308() { return Placeholder(308); }
    internal static string StringResource313() { return Placeholder(313); }
    internal static string StringResource315() { return Placeholder(315); }
    internal static string StringResource316() { return Placeholder(316); }
    internal static string StringResource317() { return Placeholder(317); }
    internal static string StringResource318() { return Placeholder(318); }
    internal static string StringResource319() { return Placeholder(319); }
    internal static string StringResource320() { return Placeholder(320); }
    internal static string StringResource321() { return Placeholder(321); }
    internal static string StringResource322() { return Placeholder(322); }
    internal static string StringResource323() { return Placeholder(323); }
    internal static string StringResource324() { return Placeholder(324); }
    internal static string StringResource325() { return Placeholder(325); }
    internal static string StringResource326() { return Placeholder(326); }
    internal static string StringResource328() { return Placeholder(328); }
    internal static string StringResource329() { return Placeholder(329); }
    internal static string StringResource330() { return Placeholder(330); }
    internal static string StringResource331() { return Placeholder(331); }
    /// <summary>
    /// Placeholder is private and accepts any int, but code outside this class can reach only the
    /// numbers declared here. The numbers rise through the list but are not contiguous, so adding a
    /// text means adding a member that passes its own number.
    /// </summary>
    internal static string StringResource332() { return Placeholder(332); }
    internal static string StringResource333() { return Placeholder(333); }
    internal static string StringResource334() { return Placeholder(334); }
    internal static string StringResource335() { return Placeholder(335); }
    internal static string StringResource336() { return Placeholder(336); }
    internal static string StringResource337() { return Placeholder(337); }
    internal static string StringResource338() { return Placeholder(338); }
    internal static string StringResource339() { return Placeholder(339); }
    internal static string StringResource340() { return Placeholder(340); }
    internal static string StringResource341() { return Placeholder(341); }
    internal static string StringResource343() { return Placeholder(343); }
    internal static string StringResource346() { return Placeholder(346); }
    internal static string StringResource347() { return Placeholder(347); }
    internal static string StringResource348() { return Placeholder(348); }
    internal static string StringResource349() { return Placeholder(349); }
    internal static string StringResource352() { return Placeholder(352); }
    internal static string StringResource353() { return Placeholder(353); }
    internal static string StringResource354() { return Placeholder(354); }
    internal static string StringResource355() { return Placeholder(355); }
    internal static string StringResource356() { return Placeholder(356); }
    internal static string StringResource357() { return Placeholder(357); }
    internal static string StringResource358() { return Placeholder(358); }
    internal static string StringResource359() { return Placeholder(359); }
    internal static string StringResource360() { return Placeholder(360); }
    internal static string StringResource361() { return Placeholder(361); }
    internal static string StringResource362() { return Placeholder(362); }
    internal static string StringResource363() { return Placeholder(363); }
    internal static string StringResource364() { return Placeholder(364); }
    internal static string StringResource365() { return Placeholder(365); }
    internal static string StringResource380() { return Placeholder(380); }
    internal static string StringResource381() { return Placeholder(381); }
    internal static string StringResource382() { return Placeholder(382); }
    internal static string StringResource383() { return Placeholder(383); }
    internal static string StringResource384() { return Placeholder(384); }
    internal static string StringResource385() { return Placeholder(385); }
    internal static string StringResource386() { return Placeholder(386); }
    internal static string StringResource387() { return Placeholder(387); }
    internal static string StringResource388() { return Placeholder(388); }
    internal static string StringResource389() { return Placeholder(389); }
    internal static string StringResource390() { return Placeholder(390); }
    internal static string StringResource392() { return Placeholder(392); }
    internal static string StringResource393() { return Placeholder(393); }
    internal static string StringResource394() { return Placeholder(394); }
    internal static string StringResource395() { return Placeholder(395); }
    internal static string StringResource396() { return Placeholder(396); }
    internal static string StringResource397() { return Placeholder(397); }
    internal static string StringResource398() { return Placeholder(398); }
    internal static string StringResource399() { return Placeholder(399); }
    internal static string StringResource400() { return Placeholder(400); }
    internal static string StringResource401() { return Placeholder(401); }
    internal static string StringResource402() { return Placeholder(402); }
    internal static string StringResource403() { return Placeholder(403); }
    internal static string StringResource404() { return Placeholder(404); }
    internal static string StringResource405() { return Placeholder(405); }
    internal static string StringResource406() { return Placeholder(406); }
    internal static string StringResource407() { return Placeholder(407); }
    internal static string StringResource408() { return Placeholder(408); }
    internal static string StringResource409() { return Placeholder(409); }
    internal static string StringResource410() { return Placeholder(410); }
    internal static string StringResource411() { return Placeholder(411); }
    internal static string StringResource412() { return Placeholder(412); }
    internal static string StringResource413() { return Placeholder(413); }
    internal static string StringResource414() { return Placeholder(414); }
    internal static string StringResource415() { return Placeholder(415); }
    internal static string StringResource417() { return Placeholder(417); }
    internal static string StringResource418() { return Placeholder(418); }
    internal static string StringResource419() { return Placeholder(419); }
    internal static string StringResource420() { return Placeholder(420); }
    internal static string StringResource421() { return Placeholder(421); }
    internal static string StringResource422() { return Placeholder(422); }
    internal static string StringResource424() { return Placeholder(424); }
    internal static string StringResource426() { return Placeholder(426); }
    internal static string StringResource427() { return Placeholder(427); }
    internal static string StringResource428() { return Placeholder(428); }
    internal static string StringResource429() { return Placeholder(429); }
    internal static string StringResource432() { return Placeholder(432); }
    internal static string StringResource433() { return Placeholder(433); }
    internal static string StringResource434() { return Placeholder(434); }
    internal static string StringResource435() { return Placeholder(435); }
    internal static string StringResource436() { return Placeholder(436); }
    internal static string StringResource437() { return Placeholder(437); }
    internal static string StringResource438() { return Placeholder(438); }
    internal static string StringResource439() { return Placeholder(439); }
    internal static string StringResource440() { return Placeholder(440); }
    internal static string StringResource441() { return Placeholder(441); }
    internal static string StringResource442() { return Placeholder(442); }
    internal static string StringResource444() { return Placeholder(444); }
    internal static string StringResource445() { return Placeholder(445); }
    internal static string StringResource451() { return Placeholder(451); }
    internal static string StringResource453() { return Placeholder(453); }
    internal static string StringResource454() { return Placeholder(454); }
    /// <summary>
    /// This is the highest number declared in the class, so every string these members return is at
    /// most three characters long.
    /// </summary>
    internal static string StringResource455() { return Placeholder(455); }
}
