using System;
using System.Windows.Forms;
using PrideRia.Domain;

/// <summary>
/// Statistics of a wave. Its behaviour comes with the analysis job.
/// </summary>
internal sealed class WaveStatisticsForm : Form
{
    internal WaveStatisticsForm(clsWave wave)
    {
        throw new NotImplementedException();
    }
}
