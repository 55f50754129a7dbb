using System;
using System.Windows.Forms;

namespace PrideRia.App.Measurement
{
    /// <summary>
    /// Options of the level meters. Its behaviour comes with the measure job.
    /// </summary>
    internal sealed class frmVuOptions : Form
    {
        internal frmVuOptions(VUOptions options, bool value)
        {
            throw new NotImplementedException();
        }

        internal VUOptions GetOptions()
        {
            throw new NotImplementedException();
        }
    }
}
