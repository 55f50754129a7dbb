/*
 * Sets up the C30 variant of CxParameter with its type, names from resources and a 0.03 s
 * interval.
 */
using System;
using IxvoRix;
using PrideRia.Domain.Parameters;

// Clarity C30
//
sealed class C30Parameter : CxParameter
{
    #region Initialization

    public C30Parameter(AudioFile af)
        : base(af)
    {
        Type = ParamType.PAR_C30;
        ShortName = ResourceStrings.GetString(-782293458);
        LongName = ResourceStrings.GetString(-782293452);
        cxIntervalSeconds = 0.03f;
    }

    #endregion Initialization

    /// <summary>
    /// Passes a setting name straight on to the base change handling.
    /// </summary>
    internal void NotifySettingChanged(string a)
    {
        OnBaseSettingChanged(a);
    }
}
