using System;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using PrideRia.Services.UI;

/// <summary>
/// Statistics of a wave: its level statistics (peak, maximum and minimum level) and crest factor,
/// one row each, one column per channel, as the wave's parameters calculate them.
/// </summary>
internal sealed partial class WaveStatisticsForm : Form
{
    private static readonly ParamType[] Statistics = { ParamType.PAR_LPEAK, ParamType.PAR_LMAX, ParamType.PAR_LMIN, ParamType.PAR_CF };

    private readonly clsWave wave;

    internal WaveStatisticsForm(clsWave wave)
    {
        this.wave = wave;
        InitializeComponent();
        Text = Text + " " + System.IO.Path.GetFileName(wave.AudioFile.FileName);
        FillStatistics();
    }

    /// <summary>
    /// One column per channel of the wave and one row per statistic; a value the parameter marks
    /// invalid stays empty.
    /// </summary>
    private void FillStatistics()
    {
        AudioFile audioFile = wave.AudioFile;
        for (short ch = 0; ch < audioFile.Channels; ch++)
            statisticsGrid.Columns.Add("channel" + ch, (ch + 1).ToString());
        using (new CursorKeeper(Cursors.WaitCursor))
        {
            foreach (ParamType type in Statistics)
            {
                Parameter parameter = ParameterFactory.Instance().Create(type, audioFile);
                int row = statisticsGrid.Rows.Add();
                statisticsGrid.Rows[row].HeaderCell.Value = parameter.LongName + " [" + parameter.Unit + "]";
                for (short ch = 0; ch < audioFile.Channels; ch++)
                {
                    double value = parameter.GetValue(ch, FilterId.Allpass);
                    statisticsGrid.Rows[row].Cells[ch].Value = parameter.IsValueValid(ch, FilterId.Allpass) ? ParamSupport.ApplyParamFormat(value, type) : string.Empty;
                }
            }
        }
    }
}
