using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PrideRia.Domain;

/// <summary>
/// Level calibration of a wave or of a new recording's channels. Its behaviour comes with the
/// calibration job.
/// </summary>
internal sealed class CalibrationForm : Form
{
    internal CalibrationForm(clsWave wave)
    {
        throw new NotImplementedException();
    }

    internal CalibrationForm(List<string> recordings, List<short> channels)
    {
        throw new NotImplementedException();
    }
}
