using System;
using System.Windows.Forms;
using PrideRia.Domain;

/// <summary>
/// Scale settings of a wave's view. Its behaviour comes with the analysis job.
/// </summary>
internal sealed class ScaleDialog : Form
{
    internal ScaleDialog(clsWave wave)
    {
        throw new NotImplementedException();
    }
}
