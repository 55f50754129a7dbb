/// <summary>
/// Names of the settings and of the generated signals. The values are not part of the sources:
/// each constant is its own name.
/// </summary>
internal static class CalvevanResources
{
    /// <summary>
    /// Each value is a const, so C# copies it into every place that uses it at compile time; a
    /// changed value reaches a referencing assembly only once that assembly is rebuilt.
    /// </summary>
    internal const string GENERATE_BLOCK = "GENERATE_BLOCK";
    internal const string GENERATE_PINK = "GENERATE_PINK";
    internal const string GENERATE_PULSE = "GENERATE_PULSE";
    internal const string GENERATE_SAWTOOTH = "GENERATE_SAWTOOTH";
    internal const string GENERATE_SILENCE = "GENERATE_SILENCE";
    internal const string GENERATE_SINE = "GENERATE_SINE";
    internal const string GENERATE_SWEEP = "GENERATE_SWEEP";
    internal const string GENERATE_TRIANGLE = "GENERATE_TRIANGLE";
    internal const string GENERATE_WHITE = "GENERATE_WHITE";
    /// <summary>
    /// The SETTING_ names fall into two groups by their second word, FILTEREDIT and GENERATE, and
    /// no two of all these strings are equal, so comparing by value never mixes up two members.
    /// </summary>
    internal const string SETTING_FILTEREDIT_BANDWIDTH = "SETTING_FILTEREDIT_BANDWIDTH";
    internal const string SETTING_FILTEREDIT_FREQUENCY = "SETTING_FILTEREDIT_FREQUENCY";
    internal const string SETTING_FILTEREDIT_IEC1260_INDEX = "SETTING_FILTEREDIT_IEC1260_INDEX";
    internal const string SETTING_FILTEREDIT_ORDER = "SETTING_FILTEREDIT_ORDER";
    internal const string SETTING_FILTEREDIT_SPEECH_TYPE = "SETTING_FILTEREDIT_SPEECH_TYPE";
    internal const string SETTING_FILTEREDIT_TYPE = "SETTING_FILTEREDIT_TYPE";
    /// <summary>
    /// Each value is spelled exactly as its name stands, SETTING_GENERATE_ENDVOLUTME included, so a
    /// comparison with text spelled any other way does not match.
    /// </summary>
    internal const string SETTING_GENERATE_ENDFREQUENCY = "SETTING_GENERATE_ENDFREQUENCY";
    internal const string SETTING_GENERATE_ENDVOLUTME = "SETTING_GENERATE_ENDVOLUTME";
    internal const string SETTING_GENERATE_INTERMITTEND = "SETTING_GENERATE_INTERMITTEND";
    internal const string SETTING_GENERATE_LENGTH = "SETTING_GENERATE_LENGTH";
    internal const string SETTING_GENERATE_LINEAR = "SETTING_GENERATE_LINEAR";
    internal const string SETTING_GENERATE_LINSWEEP = "SETTING_GENERATE_LINSWEEP";
    internal const string SETTING_GENERATE_ORDER = "SETTING_GENERATE_ORDER";
    internal const string SETTING_GENERATE_SAMPLES = "SETTING_GENERATE_SAMPLES";
    internal const string SETTING_GENERATE_SIGNAL = "SETTING_GENERATE_SIGNAL";
    /// <summary>
    /// SETTING_GENERATE_SILENCE and GENERATE_SILENCE share a word but are different strings, so one
    /// never equals the other.
    /// </summary>
    internal const string SETTING_GENERATE_SILENCE = "SETTING_GENERATE_SILENCE";
    internal const string SETTING_GENERATE_STARTFREQUENCY = "SETTING_GENERATE_STARTFREQUENCY";
    internal const string SETTING_GENERATE_STARTVOLUME = "SETTING_GENERATE_STARTVOLUME";
    internal const string SETTING_GENERATE_STIMULUS = "SETTING_GENERATE_STIMULUS";
    internal const string SETTING_GENERATE_USEENDVOLUME = "SETTING_GENERATE_USEENDVOLUME";
}
