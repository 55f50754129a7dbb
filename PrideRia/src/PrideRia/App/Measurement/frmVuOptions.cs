using System;
using System.Windows.Forms;

namespace PrideRia.App.Measurement
{
    /// <summary>
    /// Options of the level meters: the overload limit, the colour bands, the peak hold time and the
    /// A-weighted level. For the SLM and Aether recorders the level is always on.
    /// </summary>
    internal sealed partial class frmVuOptions : Form
    {
        internal frmVuOptions(VUOptions options, bool value)
        {
            InitializeComponent();
            ScaleBox.Value = (decimal)options.Scale;
            AttackBox.Value = options.Attack;
            ThresholdBox.Value = options.Threshold;
            HoldBox.Value = options.Hold;
            RangeBox.Value = options.Range;
            PeakCheck.Checked = options.Peak || value;
            PeakCheck.Enabled = !value;
        }

        internal VUOptions GetOptions()
        {
            return new VUOptions { Scale = (float)ScaleBox.Value, Attack = (int)AttackBox.Value, Threshold = (int)ThresholdBox.Value,
                Hold = (int)HoldBox.Value, Range = (int)RangeBox.Value, Peak = PeakCheck.Checked };
        }
    }
}
