using System;
using System.Windows.Forms;

/// <summary>
/// Test of the sound driver. Its behaviour comes with the measure job.
/// </summary>
internal sealed class DriverTestForm : Form
{
    internal DriverTestForm()
    {
        throw new NotImplementedException();
    }
}
