using System;
using System.Windows.Forms;
using PrideRia.Domain;

/// <summary>
/// Shows a named result plot of a wave. Its behaviour comes with the analysis job.
/// </summary>
internal sealed class ResultsForm : Form
{
    internal ResultsForm(clsWave wave, string name)
    {
        throw new NotImplementedException();
    }
}
