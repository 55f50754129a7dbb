/// <summary>
/// Text lookup by resource name. The texts are not part of the sources: each name gives a
/// placeholder made from the name alone.
/// </summary>
internal static class Strings
{
    /// <summary>
    /// Returns the name unchanged, so getString("PP_DB") gives "PP_DB". Code inside
    /// PrideRia.Domain.Resources finds that namespace's Strings first, so reaching this class from
    /// there needs global::Strings.
    /// </summary>
    internal static string getString(string name)
    {
        return name;
    }
}

namespace PrideRia.Domain.Resources
{
    /// <summary>
    /// Resource names of the texts that Strings.getString looks up.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// Each constant equals its own name, so passing it to getString returns that same text.
        /// </summary>
        internal const string FM_BIT24_FLAC = "FM_BIT24_FLAC";
        internal const string FM_DOUBLE = "FM_DOUBLE";
        internal const string FM_FLOAT = "FM_FLOAT";
        internal const string FM_MP3 = "FM_MP3";
        internal const string FM_PCM16 = "FM_PCM16";
        internal const string FM_PCM32 = "FM_PCM32";
        internal const string KEY_NONE = "KEY_NONE";
        internal const string LMIN_A = "LMIN_A";
        internal const string LMIN_C = "LMIN_C";
        internal const string LMIN_FAST = "LMIN_FAST";
        internal const string LMIN_SLOW = "LMIN_SLOW";
        internal const string LMIN_Z = "LMIN_Z";
        internal const string PP_DB = "PP_DB";
        internal const string PP_IACC1_LI = "PP_IACC1_LI";
        internal const string PP_IACC1_UI = "PP_IACC1_UI";
        internal const string PP_LMIN_L = "PP_LMIN_L";
        internal const string PP_LMIN_LI = "PP_LMIN_LI";
        internal const string PP_LMIN_S = "PP_LMIN_S";
        internal const string PP_LMIN_UI = "PP_LMIN_UI";
        internal const string V_PROPERTIES = "V_PROPERTIES";
    }
}

namespace PrideRia.Properties
{
    /// <summary>
    /// Texts of the project's string resources. The texts are not part of the sources: each
    /// property gives a placeholder made from its name alone.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// Every property returns its own name, so dB gives "dB" and the caller shows the key
        /// itself as the text.
        /// </summary>
        internal static string Amplitude_to_Rate_Slope { get { return "Amplitude_to_Rate_Slope"; } }
        internal static string Average_Amplitude { get { return "Average_Amplitude"; } }
        internal static string FFT_Length { get { return "FFT_Length"; } }
        internal static string Factor_1 { get { return "Factor_1"; } }
        internal static string Factor_2 { get { return "Factor_2"; } }
        internal static string IACC2 { get { return "IACC2"; } }
        internal static string Limit_Frequency { get { return "Limit_Frequency"; } }
        internal static string Lower_Frequency_Of_Wobble { get { return "Lower_Frequency_Of_Wobble"; } }
        internal static string Offset_1 { get { return "Offset_1"; } }
        internal static string Offset_2 { get { return "Offset_2"; } }
        internal static string Ratio_between_the_energy_of_the_signal_and_the_energy_of_the_noise_at_2000Hz_in_the_first_7ms { get { return "Ratio_between_the_energy_of_the_signal_and_the_energy_of_the_noise_at_2000Hz_in_the_first_7ms"; } }
        internal static string ST_to { get { return "ST_to"; } }
        internal static string Singals_EC { get { return "Singals_EC"; } }
        internal static string Stage_Support { get { return "Stage_Support"; } }
        internal static string Stage_support_Gain_ { get { return "Stage_support_Gain_"; } }
        internal static string Upper_Frequency_Of_Wobble { get { return "Upper_Frequency_Of_Wobble"; } }
        internal static string Value_must_be_a_number { get { return "Value_must_be_a_number"; } }
        internal static string Value_must_not_be_greater_than_0 { get { return "Value_must_not_be_greater_than_0"; } }
        internal static string _infinity__ms__Low_pass_filtered_at_octave_band_frequency__dB_ { get { return "_infinity__ms__Low_pass_filtered_at_octave_band_frequency__dB_"; } }
        internal static string dB { get { return "dB"; } }
        internal static string i_ms_GainLP_ { get { return "i_ms_GainLP_"; } }
        internal static string normalized_cross_corelation__before_10_0ms__Octave_band__Max__amplitude { get { return "normalized_cross_corelation__before_10_0ms__Octave_band__Max__amplitude"; } }
    }
}
