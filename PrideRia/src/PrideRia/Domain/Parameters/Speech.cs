/*
 * Holds fixed per-band tables of speech levels, plus male, female and unisex weighting and
 * redundancy factors, and returns one entry or a whole table for a chosen type. SpeechLevel uses
 * the filter's range to choose between a ten-entry octave table and a thirty-entry third-octave
 * table. It then indexes that table by the filter's offset from the first filter id of the range.
 * Only Echo and the four ANSI speech types have third-octave tables; every other type throws
 * ArgumentOutOfRangeException for a third-octave filter.
 */
using System;
using System.Text;

namespace PrideRia.Domain.Parameters
{
    public static class SpeechSpectrum
    {

        /// <summary>
        /// A1_1_6 and A2_1_9 share the values of ISO3382Echo and ISO3382Omni, so they hit the same
        /// switch cases and read the same tables.
        /// </summary>
        public enum SpeechType : int { ISO3382Omni, ISO3382Echo, BB93Normal, BB93Raised, Echo, Male2020, Male, Female, Rasti,
            ANSINormal, ANSIRaised, ANSILoud, ANSIShout, A1_1_6 = ISO3382Echo, A2_1_9 = ISO3382Omni };

        /// <summary>
        /// In the octave tables, index 0 lines up with FilterId.Oct_31 and each later index with
        /// the next filter id value. ISO_Echo and BB_Normal hold the same values, so ISO3382Echo
        /// and BB93Normal return identical results.
        /// </summary>
        private readonly static float[] ISO_Omni = { 0, 0, 49.9f, 54.3f, 58f, 52f, 44.8f, 38.8f, 33.5f, 0 };
        private readonly static float[] ISO_Echo = { 0, 0, 51.2f, 57.2f, 59.8f, 53.5f, 48.8f, 43.8f, 38.6f, 0 };
        private readonly static float[] BB_Normal = { 0, 0, 51.2f, 57.2f, 59.8f, 53.5f, 48.8f, 43.8f, 38.6f, 0 };
        private readonly static float[] BB_Raised = { 0, 0, 55.5f, 61.5f, 65.6f, 62.3f, 56.8f, 51.3f, 42.6f, 0 };
        private readonly static float[] Echo_passive = { 53.1f, 53.1f, 53.1f, 53.1f, 53.1f, 53.1f, 53.1f, 53.1f, 53.1f, 0 };
        private readonly static float[] Male_2020 = { 0, 0, 57.5f, 59.5f, 60f, 54f, 48f, 42f, 36f, 0 };
        private readonly static float[] Male = { 0, 0, 62.9f, 62.9f, 59.2f, 53.2f, 47.2f, 41.2f, 35.2f, 0 };
        private readonly static float[] Female = { 0, 0, 0, 65.3f, 58.1f, 50.9f, 44.2f, 43.3f, 42f, 0 };
        private readonly static float[] Rasti = { 0, 0, 5.5f, 45.4f, 59f, 49.1f, 50f, 40f, 13.5f, 0 };

        private readonly static float[] ANSI_Normal = { 0, 0, 0, 34.75f, 34.27f, 25.01f, 17.32f, 9.33f, 1.13f, 0 };
        private readonly static float[] ANSI_Raised = { 0, 0, 0, 38.98f, 40.15f, 33.86f, 25.32f, 16.78f, 5.07f, 0 };
        private readonly static float[] ANSI_Loud = { 0, 0, 0, 41.55f, 44.85f, 42.16f, 34.39f, 25.41f, 11.39f, 0 };
        private readonly static float[] ANSI_Shout = { 0, 0, 0, 42.5f, 49.24f, 51.31f, 44.32f, 34.41f, 20.72f, 0 };
        /// <summary>
        /// The thirty-entry third-octave tables start at index 0 for FilterId.Third_25.
        /// </summary>
        private readonly static float[] ANSI_Normal_Sexlevel = { 0, 0, 0, 0, 0, 0, 0, 0, 32.41f, 34.48f, 34.75f, 33.98f, 34.59f, 34.27f, 32.06f, 28.30f, 25.01f, 23f, 20.15f, 17.32f, 13.18f, 11.55f, 9.33f, 5.31f, 2.59f, 1.13f, 0, 0, 0, 0 };
        private readonly static float[] ANSI_Raised_Sexlevel = { 0, 0, 0, 0, 0, 0, 0, 0, 33.81f, 33.92f, 38.98f, 38.57f, 39.11f, 40.15f, 38.78f, 36.37f, 33.86f, 31.89f, 28.58f, 25.32f, 22.35f, 20.15f, 16.78f, 11.47f, 7.67f, 5.07f, 0, 0, 0, 0 };
        private readonly static float[] ANSI_Loud_Sexlevel = { 0, 0, 0, 0, 0, 0, 0, 0, 35.29f, 37.76f, 41.55f, 43.78f, 43.30f, 44.85f, 45.55f, 44.05f, 42.16f, 40.53f, 37.70f, 34.39f, 30.98f, 28.21f, 25.41f, 18.35f, 13.87f, 11.39f, 0, 0, 0, 0 };
        private readonly static float[] ANSI_Shout_Sexlevel = { 0, 0, 0, 0, 0, 0, 0, 0, 30.77f, 36.65f, 42.50f, 46.51f, 47.40f, 49.24f, 51.21f, 51.44f, 51.31f, 49.63f, 47.65f, 44.32f, 40.80f, 38.13f, 34.41f, 28.24f, 23.45f, 20.72f, 0, 0, 0, 0 };
        /// <summary>
        /// Read only for SpeechType.Echo with a third-octave filter.
        /// </summary>
        private readonly static float[] Fem_noise = { 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 48.3f, 0, 0, 0, 0 };



        public static float SpeechLevel(SpeechType type, IxvoRix.FilterId filter)
        {
            bool oct = false;

            // The octave range is tested first. A filter outside both ranges throws before any
            // table is chosen.
            if (filter >= IxvoRix.FilterId.Oct_31 && filter <= IxvoRix.FilterId.Oct_16k) oct = true;
            else
                if (filter >= IxvoRix.FilterId.Third_25 && filter <= IxvoRix.FilterId.Third_20k) oct = false;
                else throw new ArgumentOutOfRangeException();

            float[] sl = null;
            // With a third-octave filter, every case except Echo and the ANSI types sets sl to
            // null, and so does a type value that no case lists; both end in the throw at the
            // bottom.
            switch (type)
            {
                case SpeechType.ISO3382Omni:
                    sl = oct ? ISO_Omni : null;
                    break;
                case SpeechType.ISO3382Echo:
                    sl = oct ? ISO_Echo : null;
                    break;
                case SpeechType.BB93Normal:
                    sl = oct ? BB_Normal : null;
                    break;
                case SpeechType.BB93Raised:
                    sl = oct ? BB_Raised : null;
                    break;
                case SpeechType.Echo:
                    sl = oct ? Echo_passive : Fem_noise;
                    break;
                case SpeechType.Male2020:
                    sl = oct ? Male_2020 : null;
                    break;
                case SpeechType.Male:
                    sl = oct ? Male : null;
                    break;
                case SpeechType.Female:
                    sl = oct ? Female : null;
                    break;
                case SpeechType.Rasti:
                    sl = oct ? Rasti : null;
                    break;
                case SpeechType.ANSINormal:
                    sl = oct ? ANSI_Normal : ANSI_Normal_Sexlevel;
                    break;
                case SpeechType.ANSIRaised:
                    sl = oct ? ANSI_Raised : ANSI_Raised_Sexlevel;
                    break;
                case SpeechType.ANSILoud:
                    sl = oct ? ANSI_Loud : ANSI_Loud_Sexlevel;
                    break;
                case SpeechType.ANSIShout:
                    sl = oct ? ANSI_Shout : ANSI_Shout_Sexlevel;
                    break;
            }

            // Example: ANSINormal with a filter whose value is Third_25 + 8 reads
            // ANSI_Normal_Sexlevel[8], which is 32.41, while Oct_31 reads ANSI_Normal[0], which is
            // 0. The table is indexed directly, so the offset must fall within its length.
            if (sl != null) return sl[(int)filter - (oct ? (int)IxvoRix.FilterId.Oct_31 : (int)IxvoRix.FilterId.Third_25)];

            throw new ArgumentOutOfRangeException();
        }

    }

    public static class SpeechWeighting
    {
        public enum WeightingType : int { Male, Female, Unisex };

        /// <summary>
        /// Weight tables have ten entries and redundancy tables nine. In every Unisex table, each
        /// entry is the mean of the Male and Female entries at the same index, e.g. (0.127 + 0.117)
        /// / 2 = 0.122.
        /// </summary>
        private readonly static float[] Male_Weights = { 0, 0, 0, 0.085f, 0.127f, 0.23f, 0.233f, 0.309f, 0.224f, 0.173f };
        private readonly static float[] Male_Redundancy = { 0, 0, 0, 0.085f, 0.078f, 0.065f, 0.011f, 0.047f, 0.095f };
        private readonly static float[] Female_Weights = { 0, 0, 0, 0, 0.117f, 0.223f, 0.216f, 0.328f, 0.25f, 0.194f };
        private readonly static float[] Female_Redundancy = { 0, 0, 0, 0, 0.099f, 0.066f, 0.062f, 0.025f, 0.076f };
        private readonly static float[] Unisex_Weights = { 0, 0, 0, 0.0425f, 0.122f, 0.2265f, 0.2245f, 0.3185f, 0.237f, 0.1835f };
        private readonly static float[] Unisex_Redundancy = { 0, 0, 0, 0.0425f, 0.0885f, 0.0655f, 0.0365f, 0.036f, 0.0855f };

        /// <summary>
        /// Returns the shared static array itself, not a copy, so a caller that writes into it
        /// changes the table for every later call. readonly only stops the field from being
        /// reassigned.
        /// </summary>
        public static float[] WeightingFactors(WeightingType type)
        {
            float[] wf = null;
            switch (type)
            {
                case WeightingType.Female:
                    wf = Female_Weights;
                    break;
                case WeightingType.Male:
                    wf = Male_Weights;
                    break;
                case WeightingType.Unisex:
                    wf = Unisex_Weights;
                    break;
                default:
                    // Reached only for a value outside the three named members, such as an int
                    // cast to WeightingType.
                    throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-782250418));
            }
            return wf;
        }

        /// <summary>
        /// Follows the same rules as WeightingFactors: the shared array is returned and unknown
        /// types throw. Its result is one entry shorter than the matching weights.
        /// </summary>
        public static float[] RedundancyFactors(WeightingType type)
        {
            float[] rf = null;
            switch (type)
            {
                case WeightingType.Female:
                    rf = Female_Redundancy;
                    break;
                case WeightingType.Male:
                    rf = Male_Redundancy;
                    break;
                case WeightingType.Unisex:
                    rf = Unisex_Redundancy;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-782250418));
            }
            return rf;
        }
    }
}
