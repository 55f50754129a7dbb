/// <summary>
/// Parameter names and units. No text for them is in the sources: each member gives a placeholder
/// made from its own name.
/// </summary>
internal static class strings
{
    internal static string PAR_ER_LongName => nameof(PAR_ER_LongName);
    internal static string PAR_ER_ShortName => nameof(PAR_ER_ShortName);
    internal static string PAR_ER_Unit => nameof(PAR_ER_Unit);
    internal static string PAR_LD_LongName => nameof(PAR_LD_LongName);
    internal static string PAR_LD_ShortName => nameof(PAR_LD_ShortName);
    internal static string PAR_LD_Unit => nameof(PAR_LD_Unit);
    internal static string PAR_LPAB_LongName => nameof(PAR_LPAB_LongName);
    internal static string PAR_LPAB_ShortName => nameof(PAR_LPAB_ShortName);
    internal static string PAR_LPAB_Unit => nameof(PAR_LPAB_Unit);
    internal static string PAR_LPAS4_LongName => nameof(PAR_LPAS4_LongName);
    internal static string PAR_LPAS4_ShortName => nameof(PAR_LPAS4_ShortName);
    internal static string PAR_LPAS4_Unit => nameof(PAR_LPAS4_Unit);
    internal static string PAR_RSUB_LongName => nameof(PAR_RSUB_LongName);
    internal static string PAR_RSUB_ShortName => nameof(PAR_RSUB_ShortName);
    internal static string PAR_RSUB_Unit => nameof(PAR_RSUB_Unit);
    internal static string PAR_RT_LongName => nameof(PAR_RT_LongName);
    internal static string PAR_RT_ShortName => nameof(PAR_RT_ShortName);
    internal static string PAR_RT_Unit => nameof(PAR_RT_Unit);
    internal static string PAR_SNRIR_LongName => nameof(PAR_SNRIR_LongName);
    internal static string PAR_SNRIR_ShortName => nameof(PAR_SNRIR_ShortName);
    internal static string PAR_SNRIR_Unit => nameof(PAR_SNRIR_Unit);
    internal static string PAR_SSNR_LongName => nameof(PAR_SSNR_LongName);
    internal static string PAR_SSNR_ShortName => nameof(PAR_SSNR_ShortName);
    internal static string PAR_SSNR_Unit => nameof(PAR_SSNR_Unit);
}

/// <summary>Names of the parameter texts that SR.Get returns.</summary>
internal enum SRID
{
    ParamName_CF,
    ParamName_CF_6,
    ParamName_LCeq,
    ParamName_LCeqL,
    ParamName_STIPAalc,
    ParamName_STIPAalcL,
    ParamName_STITELAlc,
    ParamName_STITELalcL,
    STINameAlc,
    STINameAlcL,
    unit_STI,
    unit_dB,
    unit_dBA,
}

/// <summary>
/// Parameter texts by SRID. No text for them is in the sources: each gives a placeholder made
/// from its name.
/// </summary>
internal static class SR
{
    internal static string Get(SRID id)
    {
        return id.ToString();
    }
}
