using System;
using System.Windows.Forms;

namespace PrideRia.App.Measurement
{
    /// <summary>
    /// Picks the microphone (its response file) of one channel of a measurement setup. Its
    /// behaviour comes with the measure job.
    /// </summary>
    internal sealed class frmMicList : Form
    {
        internal frmMicList(MeasurementSetup setup, short channel)
        {
            throw new NotImplementedException();
        }

        internal string SelectedMicrophone
        {
            get { throw new NotImplementedException(); }
        }
    }
}
