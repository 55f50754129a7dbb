using System;
using System.Windows.Forms;
using IxvoRix;

namespace PrideRia.App.Compress
{
    /// <summary>
    /// Compresses a part of a wave (Compressor). Its behaviour comes with the edit job.
    /// </summary>
    internal sealed class frmCompress : Form
    {
        internal frmCompress(AudioFile audioFile, int startSample, int sampleCount)
        {
            throw new NotImplementedException();
        }
    }
}
