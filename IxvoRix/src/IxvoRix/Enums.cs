namespace IxvoRix
{
    /// <summary>
    /// Fit ranges of a decay curve; RevTimeDef's Method, Xs and Ys are indexed by it.
    /// </summary>
    public enum EdcFitType
    {
        EdcFitEDT,
        EdcFit10dB,
        EdcFit20dB,
        EdcFit30dB,
        EdcFitX,
        EdcFitXY
    }

    /// <summary>
    /// Sample types an ASIO driver reports for a channel.
    /// </summary>
    public enum AsioSampleType
    {
        ASIOSTInt16MSB = 0,
        ASIOSTInt24MSB = 1,
        ASIOSTInt32MSB = 2,
        ASIOSTFloat32MSB = 3,
        ASIOSTFloat64MSB = 4,
        ASIOSTInt32MSB16 = 8,
        ASIOSTInt32MSB18 = 9,
        ASIOSTInt32MSB20 = 10,
        ASIOSTInt32MSB24 = 11,
        ASIOSTInt16LSB = 16,
        ASIOSTInt24LSB = 17,
        ASIOSTInt32LSB = 18,
        ASIOSTFloat32LSB = 19,
        ASIOSTFloat64LSB = 20,
        ASIOSTInt32LSB16 = 24,
        ASIOSTInt32LSB18 = 25,
        ASIOSTInt32LSB20 = 26,
        ASIOSTInt32LSB24 = 27,
        ASIOSTInt24MSBra,
        ASIOSTInt24LSBra
    }

    /// <summary>
    /// Selectors of the ASIO message callback, compared with its int selector.
    /// </summary>
    public static class AsioMessageSelector
    {
        public const int kAsioSelectorSupported = 1;
        public const int kAsioEngineVersion = 2;
        public const int kAsioResetRequest = 3;
        public const int kAsioBufferSizeChange = 4;
        public const int kAsioResyncRequest = 5;
        public const int kAsioLatenciesChanged = 6;
        public const int kAsioSupportsTimeInfo = 7;
        public const int kAsioSupportsTimeCode = 8;
    }

    /// <summary>
    /// Indexes of the program settings (CoreSettings) read through Module1.GetSetting.
    /// </summary>
    public static class Setting
    {
        public const int enskCutSweep = 15;
        public const int enskDeltaT = 22;
    }
}
