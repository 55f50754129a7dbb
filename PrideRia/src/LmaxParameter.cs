/*
 * Computes an L max level for each channel. The channel samples are filtered, squared and smoothed
 * by a fast or slow time-weighting filter, and the largest root is converted to decibels with
 * calibration gains. The level spec is applied when properties are read. When the LmaxSpec setting
 * changes, the spec is applied again and storage is rebuilt and cleared; any other key goes to the
 * base handler.
 */
using System;
using System.Linq;
using IxvoRix;
using PrideRia.Domain.Filter;
using PrideRia.App.Settings;

internal sealed class LmaxParameter : MinimumLevelParameter
{
    public LmaxParameter(IxvoRix.AudioFile Data) : base(Data)
    {
        Type = PrideRia.Domain.Parameters.ParamType.PAR_LMAX;
        ShortName = "L max";
        LongName = "L max";
        shortNameFormat = "%";
        longNameFormat = "Time";
    }

    protected override void ReadProperties()
    {
        base.ReadProperties();

        ApplyLevelSpec(PrideRia.App.Settings.Settings.Instance().LmaxSpec);
    }

    internal override void NotifyBaseSettingChanged(string Key)
    {
        if (Key == "LmaxSpec")
        {
            ApplyLevelSpec(PrideRia.App.Settings.Settings.Instance().LmaxSpec);
            CreateStorage();
            Clear();
        }
        else
        {
            OnBaseSettingChanged(Key);
        }
    }

    protected override double ComputeLevel(short ch, PrideRia.Domain.Filter.IFilter f)
    {
        PrideRia.Domain.Filter.IFilter filter2 = new FastFilter(_af.SampleRate);

        // A speedCode of 'S' selects the slow filter; any other value keeps the fast one.
        if(speedCode == 'S')
            filter2 = new SlowFilter(_af.SampleRate);

        double[] Data = _af.get_Data(ch);
        // The caller's filter f runs over the whole buffer before the squared samples are
        // time-weighted below.
        f.FilterBuffer(Data, 0, (uint)_af.SampleCount);

        double lmax = double.MinValue;
        for(int i = 0; i < _af.SampleCount; i++)
        {
            double val = Data[i];
            val = val*val;
            val = filter2.Exec(val);
            lmax = Math.Max(Math.Sqrt(val), lmax);
        }

        double lvl = -1000;

        // A maximum that is not above double.Epsilon keeps -1000 as a floor, which avoids taking
        // Log10 of zero.
        if (lmax > double.Epsilon)
        {
	        double lCal = _af.get_GainExtCha(ch) + _af.get_GainIntCha(ch);
            lvl = 20 * Math.Log10(lmax) - lCal + _af.get_GainLvlCal(ch);
        }

        return lvl;
    }
}
