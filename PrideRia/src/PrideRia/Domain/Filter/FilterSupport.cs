/*
 * Maps filter band ids to display labels, center frequencies, band edges and sample-rate validity.
 * Fc converts an octave or third-octave id into a frequency by counting base-10 steps from a 1000
 * Hz reference. GetLowerFrequency, GetUpperFrequency and IsValidFilter all scale Fc's result.
 * GetMaxBand and GetMaxValidOctave walk an id range upward through IsValidFilter to find the
 * highest usable band, starting where GetMinBand says the range begins. Everything is static and
 * recomputed on each call, and all of it depends on FilterId keeping octave ids contiguous from
 * Octave to FullOctave and third-octave ids contiguous from ThirdOctave to AntiAlias.
 */
using PrideRia.App.Settings;
using System;
using System.Text;

namespace PrideRia.Domain.Filter
{
    public static class FilterSupport
    {
        /// <summary>
        /// Returns the long label by indexing a table laid out in FilterId's integer order. The
        /// table is rebuilt on every call, so each call runs all 49 lookups.
        /// </summary>
        public static string GetFilterText(IxvoRix.FilterId FilterIndex)
        {
            // The 31.5 and 12.5 entries use double.ToString with the current culture, so under a
            // comma-decimal culture they read "31,5" and "12,5". Some pairs share a lookup: 6 and
            // 30, 7 and 33, 8 and 36, 9 and 39, and 10 and 42. This matches Fc, where index 6 and
            // index 30 both give 1000 Hz and indexes 7 and 33 both give the octave above it.
            string[] retValues = new string[] {
                StringLookup.GetString(-782348000),
                31.5.ToString(),
                StringLookup.GetString(-782347793),
                StringLookup.GetString(-782347656),
                StringLookup.GetString(-782347756),
                StringLookup.GetString(-782347616),
                    StringLookup.GetString(-782347457),
                    StringLookup.GetString(-782347316),
                    StringLookup.GetString(-782347171),
                    StringLookup.GetString(-782347030),
                    StringLookup.GetString(-782346884),
                12.5.ToString(),
                StringLookup.GetString(-782348000),
                StringLookup.GetString(-782347873),
                StringLookup.GetString(-782347549),
                31.5.ToString(),
                StringLookup.GetString(-782347077),
                StringLookup.GetString(-782348022),
                StringLookup.GetString(-782347793),
                StringLookup.GetString(-782347840),
                StringLookup.GetString(-782347868),
                StringLookup.GetString(-782347656),
                StringLookup.GetString(-782347684),
                StringLookup.GetString(-782347728),
                StringLookup.GetString(-782347756),
                StringLookup.GetString(-782347544),
                StringLookup.GetString(-782347572),
                StringLookup.GetString(-782347616),
                StringLookup.GetString(-782347644),
                StringLookup.GetString(-782347432),
                StringLookup.GetString(-782347457),
                StringLookup.GetString(-782347502),
                StringLookup.GetString(-782347287),
                StringLookup.GetString(-782347316),
                StringLookup.GetString(-782347357),
                StringLookup.GetString(-782347386),
                StringLookup.GetString(-782347171),
                StringLookup.GetString(-782347216),
                StringLookup.GetString(-782347241),
                StringLookup.GetString(-782347030),
                StringLookup.GetString(-782347072),
                StringLookup.GetString(-782347098),
                StringLookup.GetString(-782346884),
                StringLookup.GetString(-782346926),
                StringLookup.GetString(-782292496),
                StringLookup.GetString(-782342336),
                StringLookup.GetString(-782363089),
                StringLookup.GetString(-782292734),
                StringLookup.GetString(-782292717)
			};

            // The table holds 49 labels indexed by FilterId. Out-of-range ids get the fallback
            // label and do not throw.
            if ((int)FilterIndex >= 0 && (int)FilterIndex < 49)
                return retValues[(int)FilterIndex];
            else
                return StringLookup.GetString(-782292704);
        }

        /// <summary>
        /// This is the short-label counterpart of GetFilterText and uses the same fallback label
        /// for out-of-range ids.
        /// </summary>
        public static string GetShortFilterText(IxvoRix.FilterId FilterIndex)
        {
            // Only positions 6 to 10 and 30 to 48 use different lookups from the long table. The
            // other positions share their lookups, so editing a shared entry in one table and not
            // the other makes the two views disagree.
            string[] retValues = new string[] {
                StringLookup.GetString(-782348000),
                31.5.ToString(),
                StringLookup.GetString(-782347793),
                StringLookup.GetString(-782347656),
                StringLookup.GetString(-782347756),
                StringLookup.GetString(-782347616),
                StringLookup.GetString(-782292682),
                StringLookup.GetString(-782292673),
                StringLookup.GetString(-782292668),
                StringLookup.GetString(-782292659),
                StringLookup.GetString(-782292654),
                12.5.ToString(),
                StringLookup.GetString(-782348000),
                StringLookup.GetString(-782347873),
                StringLookup.GetString(-782347549),
                31.5.ToString(),
                StringLookup.GetString(-782347077),
                StringLookup.GetString(-782348022),
                StringLookup.GetString(-782347793),
                StringLookup.GetString(-782347840),
                StringLookup.GetString(-782347868),
                StringLookup.GetString(-782347656),
                StringLookup.GetString(-782347684),
                StringLookup.GetString(-782347728),
                StringLookup.GetString(-782347756),
                StringLookup.GetString(-782347544),
                StringLookup.GetString(-782347572),
                StringLookup.GetString(-782347616),
                StringLookup.GetString(-782347644),
                StringLookup.GetString(-782347432),
                StringLookup.GetString(-782292682),
                StringLookup.GetString(-782292648),
                StringLookup.GetString(-782292625),
                StringLookup.GetString(-782292673),
                StringLookup.GetString(-782292619),
                StringLookup.GetString(-782292613),
                StringLookup.GetString(-782292668),
                StringLookup.GetString(-782292850),
                StringLookup.GetString(-782292841),
                StringLookup.GetString(-782292659),
                StringLookup.GetString(-782292835),
                StringLookup.GetString(-782292829),
                StringLookup.GetString(-782292654),
                StringLookup.GetString(-782292810),
                StringLookup.GetString(-782292804),
                StringLookup.GetString(-782292795),
                StringLookup.GetString(-782308180),
                StringLookup.GetString(-782308172),
                StringLookup.GetString(-782308164)
            };

            // Same 49-entry bound as GetFilterText. Both tables must keep the same length and
            // order as FilterId.
            if ((int)FilterIndex >= 0 && (int)FilterIndex < 49)
                return retValues[(int)FilterIndex];
            else
                return StringLookup.GetString(-782292704);
        }

        /// <summary>
        /// Returns the center frequency in Hz. Ids outside both band ranges get the 1000 Hz
        /// reference rather than an error, so this value alone can't tell an unknown id from the 1
        /// kHz band.
        /// </summary>
        static public float Fc(IxvoRix.FilterId FilterIndex)
        {
            // P is the number of steps per octave. Dividing the index offset by P turns steps into
            // fractions of the 10^0.3 ratio, so ratio^(k/3) equals 10^(0.1k) for third octaves.
            short P;
            // 10^0.3 is the base-10 octave ratio, about 1.995.
            var log10Value = Math.Pow(10, 0.3);
            if ((FilterIndex >= IxvoRix.FilterId.Octave) && (FilterIndex <= IxvoRix.FilterId.FullOctave))
            { 
                P = 1;
                // Octave ids are counted from index 6, which maps to 1000 Hz. Index 7 gives about
                // 1995 Hz, and index 5 about 501 Hz.
                return (float)(1000.0 * Math.Pow(log10Value, ((int)FilterIndex - 6) / (float)P));
            }
            else if ((FilterIndex >= IxvoRix.FilterId.ThirdOctave) && (FilterIndex <= IxvoRix.FilterId.AntiAlias))
            {
                // For example, an offset of 13 from index 30 gives 10^1.3, about 19953 Hz.
                P = 3;
                // Third-octave ids are counted from index 30, which maps to 1000 Hz, and each step
                // is one third of an octave. Index 33 gives about 1995 Hz.
                return (float)(1000.0 * Math.Pow(log10Value, ((int)FilterIndex - 30) / (float)P));
            }
            else
                return 1000;
        }

        /// <summary>
        /// The lower edge is fc divided by half the band ratio. For the 1000 Hz octave band that is
        /// 1000 / 10^0.15, about 708 Hz, and for the 1000 Hz third-octave band it is 1000 /
        /// 10^0.05, about 891 Hz. Ids outside both ranges get 0, which together with
        /// GetUpperFrequency gives an unbounded span.
        /// </summary>
        static public float GetLowerFrequency(IxvoRix.FilterId FilterIndex)
        {
            if ((FilterIndex >= IxvoRix.FilterId.Octave) && (FilterIndex <= IxvoRix.FilterId.FullOctave))
                return Fc(FilterIndex) / (float)Math.Pow(10, 0.15);
            else if ((FilterIndex >= IxvoRix.FilterId.ThirdOctave) && (FilterIndex <= IxvoRix.FilterId.AntiAlias))
                return Fc(FilterIndex) / (float)Math.Pow(10, 0.05);
            else
                return 0;
        }
        /// <summary>
        /// The upper edge mirrors the lower one, giving about 1413 Hz for the 1000 Hz octave band
        /// and 1122 Hz for the third-octave band. Upper divided by lower is 10^0.3 or 10^0.1. Other
        /// ids get float.MaxValue as an open edge.
        /// </summary>
        static public float GetUpperFrequency(IxvoRix.FilterId FilterIndex)
        {
            if ((FilterIndex >= IxvoRix.FilterId.Octave) && (FilterIndex <= IxvoRix.FilterId.FullOctave))
                return Fc(FilterIndex) * (float)Math.Pow(10, 0.15);
            else if ((FilterIndex >= IxvoRix.FilterId.ThirdOctave) && (FilterIndex <= IxvoRix.FilterId.AntiAlias))
                return Fc(FilterIndex) * (float)Math.Pow(10, 0.05);
            else
                return float.MaxValue;
        }

        /// <summary>
        /// For example, at 48000 Hz an octave band passes while fc / 48000 &lt; 0.49 × 10^-0.15,
        /// about 0.347, which is about 16.6 kHz. So the band near 15.8 kHz passes and the one near
        /// 31.6 kHz fails. A third-octave band passes below 0.49 × 10^-0.05, about 0.437 or 20.96
        /// kHz, so the 19953 Hz band passes.
        /// </summary>
        static public bool IsValidFilter(IxvoRix.FilterId FilterIndex, int SampleFrequency)
        {
            // Every id from ThirdOctave upward, including ids beyond AntiAlias, is treated as
            // one-third-octave wide.
            var order = FilterIndex >= IxvoRix.FilterId.ThirdOctave ? 3 : 1;
            var log10Value = Math.Pow(10, 0.3);
            // Fc returns a float and SampleFrequency is converted to float for the division. A
            // zero sample rate therefore yields positive infinity, and the comparison below
            // returns false instead of throwing.
            var filterFc = Fc(FilterIndex) / SampleFrequency;
            // The band is usable only if its upper edge, fc * ratio^(0.5/order), stays under 0.49
            // of the sample rate. This mirrors the 8th-order limit in IEC1260Filter.calcfilter.
            return filterFc < 0.49 * Math.Pow(log10Value, -0.5 / order);
        }

        /// <summary>
        /// This extension method checks only the upper bound. GetBandwidth, by contrast, also
        /// requires the id to be at least Octave before calling it an octave band.
        /// </summary>
        static public bool IsOctaveFilter(this IxvoRix.FilterId FilterIndex)
        {
            return FilterIndex <= IxvoRix.FilterId.FullOctave;
        }

        /// <summary>
        /// Searches only the octave range. At 48000 Hz it stops on the band near 31.6 kHz and
        /// returns the one near 15.8 kHz.
        /// </summary>
        static public IxvoRix.FilterId GetMaxValidOctave(int SampleFrequency)
        {
            IxvoRix.FilterId maxBand = IxvoRix.FilterId.Octave;
            // Increments while valid and returns the last band before the first failure. If Octave
            // itself is invalid, the result is Octave - 1.
            while (IsValidFilter((IxvoRix.FilterId)((int)maxBand), SampleFrequency) && maxBand <= IxvoRix.FilterId.FullOctave)
                maxBand++;
            // Returns one below the first band that fails, or FullOctave + 1 - 1 when the loop
            // stops on the range check.
            return (IxvoRix.FilterId)((int)maxBand - 1);
        }

        /// <summary>
        /// Classifies an id by the same two ranges Fc uses, giving a value that GetMinBand and
        /// GetMaxBand accept to rebuild a range.
        /// </summary>
        static public BandWidthType GetBandwidth(IxvoRix.FilterId FilterIndex)
        {
            if ((FilterIndex >= IxvoRix.FilterId.Octave) && (FilterIndex <= IxvoRix.FilterId.FullOctave))
                return BandWidthType.FullOctave;
            // Third-octave ids report ThirdOctave. Any other id reports Allpass.
            if ((FilterIndex >= IxvoRix.FilterId.ThirdOctave) && (FilterIndex <= IxvoRix.FilterId.AntiAlias))
                return BandWidthType.ThirdOctave;
            return BandWidthType.Allpass;
        }

        /// <summary>
        /// Any bandwidth other than ThirdOctave, including Allpass, maps to the start of the octave
        /// range.
        /// </summary>
        static public IxvoRix.FilterId GetMinBand(BandWidthType bandWidth)
        {
            if (bandWidth == BandWidthType.ThirdOctave)
            {
                return IxvoRix.FilterId.ThirdOctave;
            }
            else
            {
                return IxvoRix.FilterId.Octave;
            }
        }
        /// <summary>
        /// Returns the highest usable id in the range for the bandwidth. It steps up from the range
        /// start while the next band passes IsValidFilter and stays within the cap of FullOctave or
        /// AntiAlias.
        /// </summary>
        static public IxvoRix.FilterId GetMaxBand(int sampleRate, BandWidthType bandWidth)
        {
            IxvoRix.FilterId maxBand;
            // Only FullOctave selects the octave range. ThirdOctave and Allpass both take the
            // third-octave search below.
            if (bandWidth == BandWidthType.FullOctave)
            {
                maxBand = IxvoRix.FilterId.Octave;
                // Tests the next band before stepping, so the result is never below the minimum
                // band, even when that band itself is invalid.
                while (IsValidFilter(maxBand + 1, sampleRate) && maxBand < IxvoRix.FilterId.FullOctave)
                    maxBand++;
            }
            else
            {
                maxBand = IxvoRix.FilterId.ThirdOctave;
                // At 48000 Hz this walks up to the band near 19953 Hz and stops when the next one,
                // near 25119 Hz, fails, unless AntiAlias is reached first.
                while (IsValidFilter(maxBand + 1, sampleRate) && maxBand < IxvoRix.FilterId.AntiAlias)
                    maxBand++;
            }
            return maxBand;
        }
    }
}
