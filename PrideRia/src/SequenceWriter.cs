using IxvoRix;

internal static class SequenceWriter
{
    /// <summary>
    ///     Creates a valid 16 bit WAV file from the given signal
    /// </summary>
    /// <param name="p_speechSignal">samples of the signal</param>
    /// <param name="p_fileName">name of the output file</param>
    private static void CreateSpeechSignalWav(double[] p_speechSignal, string p_fileName)
    {
        // One channel holds one integer-format value per sample; an empty signal gives a
        // zero-length sequence.
        var l_sequence = new Sequence(FormatType.Integer, 1, p_speechSignal.Length);

        for (var l_n = 0; l_n < p_speechSignal.Length; l_n++) { l_sequence.SetValue(0, l_n, p_speechSignal[l_n]); }

        l_sequence.Save(p_fileName);
        l_sequence.Dispose();
    }
}
