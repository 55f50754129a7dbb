using System;
using System.Windows.Forms;
using IxvoRix;

/// <summary>
/// Spectrum graph of a wave's parameter report. Its behaviour comes with the analysis job.
/// </summary>
internal sealed class SpectrumGraphForm : Form
{
    internal SpectrumGraphForm(AudioFile audioFile)
    {
        throw new NotImplementedException();
    }
}
