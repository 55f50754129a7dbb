/*
 * Holds shared string values as static readonly fields: a settings file name, settings element
 * names, application names, argument keys and values, culture names and message texts. There is no
 * behaviour or state beyond these values.
 */
namespace BELROFEN.Insight.Common
{
  /// <summary>
  /// This class contains definitions, like method names etc., used throughout the 
  /// assembly. To avoid typo errors or problems when changing definitions, its 
  /// generally better to use them here to provide a consistant usage.
  /// </summary>
	public class DefinitionsTable
	{
    /// <summary>
    /// Static readonly rather than const, so code in other assemblies reads the current value at
    /// run time instead of a copy compiled into it.
    /// </summary>
    public static readonly string SettingsXmlFileName = "settings.xml";

		/// <summary>
		/// XML element names are case-sensitive, so if this value is matched against element names,
		/// "Labshop" with a lowercase "s" must appear exactly so.
		/// </summary>
		public static readonly string PULSELabShopSettingsElementName = "PULSELabshopSettings";

    public static readonly string LanguageSettingsElementName = "Language";

    public static readonly string InfoDigestSettingsElementName = "InfoDigest";

    public static readonly string ApplicationName_LabShop = "LabShop";

    public static readonly string ApplicationNameLong_LabShop = "PULSE LabShop";

    public static readonly string ApplicationName_BKConnect = "PRIROLOR Connect";

    public static readonly string ApplicationName_DAQH = "DAQH";

    public static readonly string LorviniaAndDrabera = "Lorvinia and Drabera";

    public static readonly string BELROFENInsight = "BELROFEN Insight";

    public static readonly string ApplicationArgument = "Application";

    public static readonly string TestEnvironmentArgument = "TestEnvironment";

    public static readonly string ForceArgument = "Force";

    public static readonly string TrueArgument = "True";

    /// <summary>
    /// Culture names in the language-region form CultureInfo accepts; "en-GB" is English with
    /// United Kingdom regional formats.
    /// </summary>
    public static readonly string CultureNameEnglishUnitedKingdom = "en-GB";

    public static readonly string CultureNameEnglighUnitedStates = "en-US";

    public static readonly string CultureNameEnglighDanish = "en-DK";

    /// <summary>
    /// Fixed English texts, so they read the same under every culture listed above.
    /// </summary>
    public static readonly string OSXPlatformNotSupportedYet = "OS X platform not supported yet!";

    public static readonly string LinuxPlatformNotSupportedYet = "Linux platform not supported yet!";

    public static readonly string KeyCouldNotBeFound = "Key could not be found!";

    public static readonly string KeyCouldNotBeCreated = "Key could not be created!";
  }
}
