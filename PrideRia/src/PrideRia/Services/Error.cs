namespace PrideRia.Services
{
    /// <summary>
    /// Error codes. Native functions return them as shorts; the error dialog shows the number.
    /// Every name meaning "no error" is 0, as the callers compare with (Error)0.
    /// </summary>
    public enum Error : short
    {
        E_OK = 0,
        E_NOERROR = 0,
        NO_ERROR = 0,
        NoError = 0,
        E_NONE = 0,
        E_OKAY = 0,
        ErrOk = 0,
        ERROR_SUCCESS = 0,
        ERR_NO_ERROR = 0,
        CALVEVAN_OK = 0,
        kCalvevanErrorNoError = 0,
        ERR_NO_ERROR_KEY = 0,
        E_NOK,
        E_UNREGISTERED,
        E_BUSY,
        E_MEMORY,
        E_BAD_NAME,
        E_BAD_FILE_NAME,
        E_DUP_NAME,
        E_CORRUPT_FILE,
        E_FILE_TOO_SHORT,
        E_BAD_IMPORT_FORMAT,
        E_RATE_NOT_EQUAL,
        E_CHANNELS_NOT_EQUAL,
        E_NO_COMMON_FORMAT,
        E_REFERENCE_FILE,
        E_MISSING_FILTER,
        E_RESAMPLING_FINISHED,
        E_RENDER,
        E_RENDER_FORMAT,
        E_UPLOAD,
        E_LOAD_PROJECT,
        E_ATTACH_PROJECT,
        E_INVALID_PRESET,
        E_INVALID_IP,
        E_INVALID_CODES,
        E_DECIMAL_SYMBOL,
        E_DEVICE_SETUP_NOEXIST,
        E_DEVICE_SETUP_INPUT_NOK,
        E_DEVICE_SETUP_OUTPUT_NOK,
        E_CAL_MISMATCH,
        E_CAL_IRSTART_ERROR,
        E_CAL_CALC1,
        E_CAL_CALC2,
        E_CAL_CALC3,
        E_CAL_CALC4,
        E_AETHER_NOT_OK,
        E_AETHER_GETREC,
    }

    /// <summary>Warning codes; the warning dialog shows the number.</summary>
    public enum Warning : short
    {
        W_NO_PARAMS,
        W_ECHO_RATE,
        W_USER_LEVEL,
        W_DEVICE_MISSING,
        W_AETHER_UPDATE,
        W_AETHER_UPDATE_ERROR,
        W_BKLIC_1,
        W_BKLIC_2,
        W_BKLIC_3,
    }

    /// <summary>Message codes; the message dialog shows the number.</summary>
    public enum Messages : short
    {
        M_DEMO,
        M_ACTIVE,
        M_VALID_CODES,
        M_CAL_DISABLED,
        M_DATACOPY,
        M_DATASAVE,
        M_TRANSFER_4,
        M_TRANSFER_5,
        M_TRANSFER_6,
        M_AETHER_LATEST,
        M_BKLIC_MSG6,
        Title_Wideband,
        Title_Oct,
        Title_Terts,
        Title_IEC1260,
        Title_AWeighting,
        Title_Pink,
        Title_BLPink,
        Title_Blue,
        Title_BandPass,
        Title_LowPass,
        Title_HighPass,
        Title_LPF,
        Title_HPF,
        Title_Notch,
    }

    /// <summary>Horizontal text alignment of printed cells.</summary>
    public enum AlignType
    {
        Left,
        Middle,
        Right,
    }

    /// <summary>Units of the analysis window values, in the order of the unit combo box.</summary>
    public enum DataUnit
    {
        degrees,
        samples,
        seconds,
    }
}
