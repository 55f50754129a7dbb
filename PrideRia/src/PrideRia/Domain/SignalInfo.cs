/*
 * Computes per-channel statistics over a window of an audio file after running each channel
 * through the filter chosen by a FilterId. The statistics are minimum, maximum, mean, sum of
 * squares, an RMS level, and a straight-line fit of the per-sample level with decay figures
 * derived from its slope. All the work happens in the constructor, which sizes one stats entry per
 * channel and fills each in turn. The accessors only read stored values, except Power, which
 * shifts the level for files whose calibration type is Specified.
 */
using System;
using System.Linq;
using PrideRia.Domain.Filter;
using IxvoRix;
using PrideRia.Services;

namespace PrideRia.Domain
{
    public class SignalInfo
    {
        #region Private Classes
        /// <summary>
        /// A value type kept in an array and passed by ref, so CalculateSignalInfo writes straight
        /// into mChannelInfo[ch] rather than into a copy.
        /// </summary>
        private struct ChannelStats
        {
            // Channel
            public short Channel;
            public float Scale;
            // Level
            public float MinValue;
            public float MaxValue;
            public float AvgValue;
            // TR 
            public float SlopeValue;
            public float Dt60Value;
            public float DecayValue;
            // Power
            public float PowerValue;
            // Energy
            public float EnergyValue;
        }
        #endregion

        private AudioFile mAf;
        private readonly int mStart;
        private readonly int mLength;
        private readonly FilterId mFilter;
        /// <summary>
        /// Holds one entry per channel of the audio file.
        /// </summary>
        private ChannelStats[] mChannelInfo = new ChannelStats[2];
        /// <summary>
        /// Everything is computed here. Each accessor's channel must be below af.Channels, or the
        /// array access throws.
        /// </summary>
        public SignalInfo(AudioFile af, FilterId filter, int startSample, int sampleCount)
        {
            mAf = af;
            mFilter = filter;
            mStart = startSample;
            mLength = sampleCount;
            // Replaces the two-entry array from the field initializer, which runs first, so a file
            // with any channel count gets one entry per channel.
            mChannelInfo = new ChannelStats[mAf.Channels];

            InitChannelInfo();
        }

        private void InitChannelInfo()
        {
            for (short ch = 0; ch < mAf.Channels; ++ch)
            {
                mChannelInfo[ch].Channel = ch;
                mChannelInfo[ch].Scale = mAf.get_Scale(ch);
                CalculateSignalInfo(ch, ref mChannelInfo[ch]);
            }
        }

        public float MinSampleValue(short channel)
        {
            return mChannelInfo[channel].MinValue;
        }

        public float MaxSampleValue(short channel)
        {
            return mChannelInfo[channel].MaxValue;
        }

        public float AvgSampleValue(short channel)
        {
            return mChannelInfo[channel].AvgValue;
        }

        public float Slope(short channel)
        {
            return mChannelInfo[channel].SlopeValue;
        }

        public float DT60(short channel)
        {
            return mChannelInfo[channel].Dt60Value;
        }

        public float Decay(short channel)
        {
            return mChannelInfo[channel].DecayValue;
        }

        public float Power(short channel)
        {
            float p = mChannelInfo[channel].PowerValue;
            if (mAf.CalType == AudioFile.CalibrationType.Specified)
            {
                // Adds about 93.98, since 20·log10(2E-5) ≈ -93.98. Only the returned value
                // changes; the stored one stays as it was.
                p = (float)(p - 20.0 * Math.Log10(2E-5));
            }
            return p;
        }

        public float Energy(short channel)
        {
            return mChannelInfo[channel].EnergyValue;
        }

        public int Start
        {
            get { return mStart; }
        }

        public int Length
        {
            get { return mLength; }
        }

        public FilterId FilterIndex
        {
            get { return mFilter; }
        }

        unsafe private void CalculateSignalInfo(short channel, ref ChannelStats ci)
        {
            try
            {
                #region Filter
                // A new filter is made for each channel, so no filter state carries from one
                // channel to the next.
                IFilter filter = FilterFactory2.CreateFilter(FilterIndex, mAf.SampleRate);

                long t, p;
                double tfv, res, power, tmp;
                double[] vt;

                long sampleCount = mAf.SampleCount;
                t = Start;
                long tEnd = Start + Length - 1;

                vt = new double[Length];
                // Both start at 0, so MinValue can never be above 0 and MaxValue never below 0.
                ci.MinValue = ci.MaxValue = 0;
                res = power = 0.0;
                double* pData = mAf.get_DataPtr(channel);
                double scale = ci.Scale;
                // Walks the samples from last to first and then feeds zeros for 2·Delay more
                // steps, so the filter sees the channel reversed and is flushed at the end. pData
                // is read from index 0 to SampleCount − 1.
                for (p = sampleCount - 1; p >= -2 * filter.Delay; p--)
                {
                    // Run filter as long as we have delay (which is double cause we might have both mag and phase response)
                    if (p >= 0)
                    {
                        tfv = filter.Exec(pData[p] * scale);
                    }
                    else
                    {
                        tfv = filter.Exec(0.0);
                    }
                    // Keeps outputs for p from Start − Delay to End − Delay, which shifts the
                    // window by the filter delay. The vt index p − (Start − Delay) runs from
                    // Length − 1 down to 0. Example: Start 100, Length 50 and Delay 10 store p =
                    // 139…90 into vt[49]…vt[0]. Window slots past the last sample are never
                    // reached and stay 0.
                    if (p >= t - filter.Delay && p <= tEnd - filter.Delay)
                    {
                        tmp = tfv * tfv;
                        // Squares at or below double.Epsilon, exact zero included, are set to
                        // -1000 so Log10 is never asked for negative infinity.
                        if (tmp > double.Epsilon)
                        {
                            vt[p - (t - filter.Delay)] = 10.0 * Math.Log10(tmp);
                        }
                        else
                        {
                            vt[p - (t - filter.Delay)] = -1000.0;
                        }

                        // Avg value
                        res += tfv;

                        // Energy
                        power += tfv * tfv;

                        // Result
                        ci.MinValue = (float)Math.Min((double)ci.MinValue, tfv);
                        ci.MaxValue = (float)Math.Max((double)ci.MaxValue, tfv);
                    }
                }
                #endregion

                #region Slope
                // We want to obtain the slope within (and including) the timespan we have been asked to measure over
                double slope, intercept, std;
                // The fit runs over vt indices 0 to Length − 1, giving a slope per sample, which
                // SampleRate turns into a slope per second. Dt60 = −60 / slope, so a slope of −120
                // per second gives 0.5.
                if (MathUtil.CalcSlope(vt, 0, Length - 1, out slope, out intercept, out std) == Error.E_OK)
                {
                    ci.SlopeValue = (float)(slope * mAf.SampleRate);
                    if (Math.Abs(ci.SlopeValue) > double.Epsilon)
                    {
                        ci.Dt60Value = (float)(-60.0 / ci.SlopeValue);
                    }
                    else
                    {
                        ci.Dt60Value = 1000;
                    }
                }
                else
                {
                    ci.SlopeValue = 0;
                    ci.Dt60Value = 1000;
                }
                #endregion

                #region Decay
                // Multiplies the per-second slope by the window length in seconds. A slope of −120
                // with Length 48000 at 48000 Hz gives 120.
                ci.DecayValue = (float)((double)(-ci.SlopeValue * Length) / (double)mAf.SampleRate);
                #endregion

                #region Result
                // With Length 0 no sample falls in the window, so res is 0 and AvgValue becomes 0.
                if (Length > 0)
                {
                    ci.AvgValue = (float)(res / (double)Length);
                }
                else
                {
                    ci.AvgValue = (float)res;
                }

                ci.EnergyValue = (float)power;
                // Divides by Length to get the mean square, then takes the RMS as 20·log10. With
                // Length 0 this is 0/0, the resulting NaN fails the Epsilon test, and PowerValue
                // becomes -1000.
                power = power / (double)Length;
                tmp = Math.Sqrt(power);
                if (tmp > double.Epsilon)
                    ci.PowerValue = (float)(20.0 * Math.Log10(tmp));
                else ci.PowerValue = -1000;
                #endregion
            }
            catch (Exception ex)
            {
                // A failure leaves this channel's later fields unset, which means zero for fields
                // not yet written. InitChannelInfo still goes on to the next channel.
                ExceptionHandler.HandleException(ex);
            }
        }
    }
}
