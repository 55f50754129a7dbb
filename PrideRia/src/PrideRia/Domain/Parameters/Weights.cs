/*
 * Converts a band filter into a frequency-weighting correction in dB for A, C or Z weighting, and
 * gives each band a position in third-octave steps. Weighting dispatches on the weighting id to
 * one of three static lookups, and each lookup is a pure function of one FilterId with no shared
 * state. AWeighting and CWeighting look up each octave and third-octave band by name, so their
 * results do not depend on how FilterId is numbered. dB3, by contrast, computes from the numeric
 * enum values.
 */
using System;

namespace PrideRia.Domain.Parameters
{
    /// <summary>
    /// Frequency-weighting corrections in dB per band, to be added to a band level.
    /// </summary>
    public static class Weights
    {
        /// <summary>
        /// Any wFilter other than AWeighting, CWeighting or Z throws.
        /// </summary>
        public static float Weighting(IxvoRix.FilterId wFilter, IxvoRix.FilterId filter)
        {
            // The band filter is passed through unchanged, e.g. Weighting(AWeighting, Third_1k)
            // calls AWeighting(Third_1k) and returns 0.
            switch (wFilter)
            {
                // Example: Oct_2k gives 1.2, so a 70 dB band level becomes 71.2 dB once the
                // correction is added.
                case IxvoRix.FilterId.AWeighting: return AWeighting(filter);
                case IxvoRix.FilterId.CWeighting: return CWeighting(filter);
                // ZWeighting checks nothing, so Weighting(Z, f) returns 0 for any f, including
                // filters that the A and C branches would reject.
                case IxvoRix.FilterId.Z: return ZWeighting(filter);
            }

            // Reached also for band filters passed as wFilter, not only for undefined values.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// An octave band and the third-octave band at the same centre frequency return the same
        /// correction, e.g. Oct_1k and Third_1k both give 0 dB. Fix returns 0; any other filter
        /// throws.
        /// </summary>
        public static float AWeighting(IxvoRix.FilterId filter)
        {
            // Corrections run from -44.7 at Third_25 up to a maximum of +1.3 at Third_2_5k, then
            // back down to -9.3 at Third_20k. Cases are matched by name, so the interleaved order
            // of octave and third-octave cases does not affect the result.
            switch (filter)
            {
                // Fix gets a zero correction, so a level measured with Fix passes through
                // unchanged.
                case IxvoRix.FilterId.Fix:
                    return 0.0f;
                case IxvoRix.FilterId.Oct_31:
                    return -39.4f;
                case IxvoRix.FilterId.Third_25:
                    return -44.7f;
                case IxvoRix.FilterId.Oct_63:
                    return -26.2f;
                case IxvoRix.FilterId.Third_31:
                    return -39.4f;
                case IxvoRix.FilterId.Third_40:
                    return -34.6f;
                case IxvoRix.FilterId.Third_50:
                    return -30.2f;
                case IxvoRix.FilterId.Oct_125:
                    return -16.1f;
                case IxvoRix.FilterId.Third_63:
                    return -26.2f;
                case IxvoRix.FilterId.Third_80:
                    return -22.5f;
                case IxvoRix.FilterId.Third_100:
                    return -19.1f;
                case IxvoRix.FilterId.Oct_250:
                    return -8.6f;
                case IxvoRix.FilterId.Third_125:
                    return -16.1f;
                case IxvoRix.FilterId.Third_160:
                    return -13.4f;
                case IxvoRix.FilterId.Third_200:
                    return -10.9f;
                case IxvoRix.FilterId.Oct_500:
                    return -3.2f;
                case IxvoRix.FilterId.Third_250:
                    return -8.6f;
                case IxvoRix.FilterId.Third_315:
                    return -6.6f;
                case IxvoRix.FilterId.Third_400:
                    return -4.8f;
                // The table is zero at 1 kHz, so a level in that band is unchanged whether it is
                // given as Oct_1k or Third_1k.
                case IxvoRix.FilterId.Oct_1k:
                    return 0.0f;
                case IxvoRix.FilterId.Third_500:
                    return -3.2f;
                case IxvoRix.FilterId.Third_630:
                    return -1.9f;
                case IxvoRix.FilterId.Third_800:
                    return -0.8f;
                case IxvoRix.FilterId.Oct_2k:
                    return 1.2f;
                case IxvoRix.FilterId.Third_1k:
                    return 0.0f;
                case IxvoRix.FilterId.Third_1_25k:
                    return 0.6f;
                case IxvoRix.FilterId.Third_1_6k:
                    return 1.0f;
                case IxvoRix.FilterId.Oct_4k:
                    return 1.0f;
                case IxvoRix.FilterId.Third_2k:
                    return 1.2f;
                case IxvoRix.FilterId.Third_2_5k:
                    return 1.3f;
                case IxvoRix.FilterId.Third_3_15k:
                    return 1.2f;
                case IxvoRix.FilterId.Oct_8k:
                    return -1.1f;
                case IxvoRix.FilterId.Third_4k:
                    return 1.0f;
                case IxvoRix.FilterId.Third_5k:
                    return 0.5f;
                case IxvoRix.FilterId.Third_6_3k:
                    return -0.1f;
                case IxvoRix.FilterId.Oct_16k:
                    return -6.6f;
                case IxvoRix.FilterId.Third_8k:
                    return -1.1f;
                case IxvoRix.FilterId.Third_10k:
                    return -2.5f;
                case IxvoRix.FilterId.Third_12_5k:
                    return -4.3f;
                case IxvoRix.FilterId.Third_16k:
                    return -6.6f;
                case IxvoRix.FilterId.Third_20k:
                    return -9.3f;
            }

            // Reached for any id not listed above, including the weighting ids themselves; for
            // example, AWeighting(FilterId.Z) throws.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Same layout and coverage as AWeighting, with the same equality between octave and
        /// third-octave bands at equal centre frequency.
        /// </summary>
        public static float CWeighting(IxvoRix.FilterId filter)
        {
            // Every C correction is zero or negative, so adding one never raises a level. The
            // table is flat at 0 from Third_200 through Third_1_25k and falls to -4.4 at Third_25
            // and -11.2 at Third_20k.
            switch (filter)
            {
                case IxvoRix.FilterId.Fix:
                    return 0.0f;
                case IxvoRix.FilterId.Oct_31:
                    return -3.0f;
                case IxvoRix.FilterId.Third_25:
                    return -4.4f;
                case IxvoRix.FilterId.Oct_63:
                    return -0.8f;
                case IxvoRix.FilterId.Third_31:
                    return -3.0f;
                case IxvoRix.FilterId.Third_40:
                    return -2.0f;
                case IxvoRix.FilterId.Third_50:
                    return -1.3f;
                case IxvoRix.FilterId.Oct_125:
                    return -0.2f;
                case IxvoRix.FilterId.Third_63:
                    return -0.8f;
                case IxvoRix.FilterId.Third_80:
                    return -0.5f;
                case IxvoRix.FilterId.Third_100:
                    return -0.3f;
                case IxvoRix.FilterId.Oct_250:
                    return 0.0f;
                case IxvoRix.FilterId.Third_125:
                    return -0.2f;
                case IxvoRix.FilterId.Third_160:
                    return -0.1f;
                case IxvoRix.FilterId.Third_200:
                    return 0.0f;
                // The octave values from Oct_250 to Oct_1k are all 0, matching the flat run of
                // third-octave values between them.
                case IxvoRix.FilterId.Oct_500:
                    return 0.0f;
                case IxvoRix.FilterId.Third_250:
                    return 0.0f;
                case IxvoRix.FilterId.Third_315:
                    return 0.0f;
                case IxvoRix.FilterId.Third_400:
                    return 0.0f;
                case IxvoRix.FilterId.Oct_1k:
                    return 0.0f;
                case IxvoRix.FilterId.Third_500:
                    return 0.0f;
                case IxvoRix.FilterId.Third_630:
                    return 0.0f;
                case IxvoRix.FilterId.Third_800:
                    return 0.0f;
                case IxvoRix.FilterId.Oct_2k:
                    return -0.2f;
                case IxvoRix.FilterId.Third_1k:
                    return 0.0f;
                case IxvoRix.FilterId.Third_1_25k:
                    return 0.0f;
                case IxvoRix.FilterId.Third_1_6k:
                    return -0.1f;
                case IxvoRix.FilterId.Oct_4k:
                    return -0.8f;
                case IxvoRix.FilterId.Third_2k:
                    return -0.2f;
                case IxvoRix.FilterId.Third_2_5k:
                    return -0.3f;
                case IxvoRix.FilterId.Third_3_15k:
                    return -0.5f;
                case IxvoRix.FilterId.Oct_8k:
                    return -3.0f;
                case IxvoRix.FilterId.Third_4k:
                    return -0.8f;
                case IxvoRix.FilterId.Third_5k:
                    return -1.3f;
                case IxvoRix.FilterId.Third_6_3k:
                    return -2.0f;
                case IxvoRix.FilterId.Oct_16k:
                    // The lowest octave correction is at Oct_16k, -8.5, the same value as
                    // Third_16k.
                    return -8.5f;
                case IxvoRix.FilterId.Third_8k:
                    return -3.0f;
                case IxvoRix.FilterId.Third_10k:
                    return -4.4f;
                case IxvoRix.FilterId.Third_12_5k:
                    return -6.2f;
                case IxvoRix.FilterId.Third_16k:
                    return -8.5f;
                case IxvoRix.FilterId.Third_20k:
                    return -11.2f;
            }

            // As in AWeighting, weighting ids and any other unlisted filters fall through to this
            // throw.
            throw new ArgumentOutOfRangeException();
        }


        /// <summary>
        /// Z is flat: 0 dB for every filter, with no range check, unlike A and C.
        /// </summary>
        public static float ZWeighting(IxvoRix.FilterId filter)
        {
            // The filter argument is never read, so even Fix or a weighting id returns 0 here.
            return 0.0f;
        }

        #region Weights def

        /// <summary>
        /// Gives each band a position in third-octave steps, so octave indices 1, 2, 3 map to 0, 3,
        /// 6.
        /// </summary>
        public static float dB3(IxvoRix.FilterId filter)
        {
            // The octave branch assumes Oct_31 has the integer value 1 and that all octave values
            // lie below every third-octave value.
            if (filter == IxvoRix.FilterId.Fix) return 0;
            else if (filter <= IxvoRix.FilterId.Oct_16k) return (((int)filter) - 1) * 3;
            else if (filter <= IxvoRix.FilterId.Third_20k) return (int)filter - (int)IxvoRix.FilterId.Third_25;
            // Reached for any filter ranked above Third_20k. The third-octave branch counts from
            // Third_25, so Third_25 gives 0 and each later third-octave id adds 1.
            throw new ArgumentOutOfRangeException();
        }

        #endregion
    }
}
