using System;
using System.Linq;

namespace PrideRia.App.Compress
{
    /// <summary>
    /// Provides all properties and methodss to compress an audio sample
    /// </summary>
    unsafe public class Compressor
    {
        #region ThisData

        // Compressor settings
        double mThreshold;
        double mKnee;
        double mRatio;
        double mAttack;
        double mRelease;
        double mLookahead;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Compressor()
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Threshold property
        /// </summary>
        public double Threshold
        {
            get
            {
                return mThreshold;
            }
            set
            {
                mThreshold = value;
            }
        }


        /// <summary>
        /// Knee property
        /// </summary>
        public double Knee
        {
            get
            {
                return mKnee;
            }
            set
            {
                mKnee = value;
            }
        }


        /// <summary>
        /// Ratio property
        /// </summary>
        public double Ratio
        {
            get
            {
                return mRatio;
            }
            set
            {
                mRatio = value;
            }
        }


        /// <summary>
        /// Attack time property
        /// </summary>
        public double Attack
        {
            get
            {
                return mAttack;
            }
            set
            {
                mAttack = value;
            }
        }


        /// <summary>
        /// Release time property
        /// </summary>
        public double  Release
        {
            get
            {
                return mRelease;
            }
            set
            {
                mRelease = value;
            }
        }


        /// <summary>
        /// Lookahead time property
        /// </summary>
        public double  Lookahead
        {
            get
            {
                return mLookahead;
            }
            set
            {
                mLookahead = value;
            }
        }



        /// <summary>
        /// Compress audio file
        /// </summary>
        /// <param name="af">audio file</param>
        /// <returns>error code</returns>
        public PrideRia.Services.Error Compress(IxvoRix.AudioFile af)
        {
            // Compresses the whole file, starting at sample 0.
            return Compress(af, 0, af.SampleCount);
        }




        /// <summary>
        /// Compress audio file
        /// </summary>
        /// <param name="af">audio file</param>
        /// <param name="startSample">start position</param>
        /// <param name="sampleCount">sample count</param>
        /// <returns>error code</returns>
        public PrideRia.Services.Error Compress(IxvoRix.AudioFile af, int startSample, int sampleCount)
        {
            PrideRia.Services.Error ret = PrideRia.Services.Error.E_OK;

            // Create a temporary file for storing dynamic control data
            IxvoRix.AudioFile tmp = new IxvoRix.AudioFile(af);
            try
            {
                // create a stereo file
                tmp.Channels = 2;
                ret = (PrideRia.Services.Error)tmp.SetSampleCount(af.SampleCount);
                if (ret == PrideRia.Services.Error.E_OK)
                {
                    // Compress each channel with the same settings
                    for (short ic = 0; ic < af.Channels; ic++)
                    {
                        // Each channel is compressed on its own, so the channels can get different
                        // gains.
                        CompInChannel(af, tmp, ic, startSample, sampleCount);                        
                    }// end for
                }

            }
            finally
            {
                tmp.Dispose();

            }
            return ret;
        }



        /// <summary>
        /// Compress a channel of an audio file
        /// </summary>
        /// <param name="a">source audio file</param>
        /// <param name="b">helper file</param>
        /// <param name="ch">channel index</param>
        /// <param name="start">start position</param>
        /// <param name="count">sample count</param>
        private void CompInChannel(IxvoRix.AudioFile a, IxvoRix.AudioFile b, short ch, int start, int count)
        {
            double dB;
            double* x;
            double s1;
            int n;            
            double acc, recir_time;
            int i, j;
            double v, ad, ar;
            double Mag, mx;
            int p_time;

            // Get the pointer to the audio data of input and helper file
            double* src1 = a.get_DataPtr(ch);
            x = b.get_DataPtr(0);
            double* src2 = b.get_DataPtr(1);


            // Compute the compression response curve to obtain the required gain of each sample
            for (n = start; n < start + count; n++)
            {
                // Get the sample value of the current channel in dB
                dB = 20.0 * Math.Log10(Math.Abs(src1[n]));
                if (Double.IsNegativeInfinity(dB))
                {
                    x[n] = 0.0;
                    continue;
                }
                // Below the knee nothing is reduced, above it the level is divided by Ratio, and
                // inside the knee a quadratic curve joins the two.
                if (dB < Threshold - Knee / 2.0)
                {
                    mx = dB;
                }
                else if (dB > Threshold + Knee / 2.0)
                {
                    // Example: threshold -20, ratio 4, input -8 dB gives -17 dB, so x is 9 dB of
                    // reduction.
                    mx = Threshold + (dB - Threshold) / Ratio;
                }
                else
                {
                    mx = dB + (1.0 / Ratio - 1.0) *
                             (dB - Threshold + Knee / 2.0) *
                             (dB - Threshold + Knee / 2.0) /
                             (2.0 * Knee);
                }
                // x holds the reduction in dB, 0 or more.
                x[n] = dB - mx;
            }

            // Project the gain of each sample to the future to obtain look ahead function
            p_time = (int)(Lookahead * a.SampleRate / 1000.0 + 0.5);
            acc = 0.0;
            recir_time = 0.0;
            // Walking backwards, each peak reduction ramps down linearly over p_time samples
            // before it, so the gain starts falling ahead of the peak.
            for (i = start + count - 1; i >= start; i--)
            {
                v = x[i];
                if (v <= recir_time)
                {
                    x[i] = recir_time;
                    recir_time -= acc;
                }
                else
                {
                    acc = v / p_time;
                    recir_time = v - acc;
                }
            }

            // Compute the (exponential) attack and release slopes for the 
            // current sample rate and set initial accumulated time.
            ad = Math.Exp(-1.0 / (a.SampleRate * Attack / 1000.0));
            ar = Math.Exp(-1.0 / (a.SampleRate * Release / 1000.0));
            s1 = x[start]; /* set initial gain */
            v = x[start]; /* set initial accumulated value */
            for (j = start; j < start + count; j++)
            {
                mx = x[j];
                // The held value falls with the release factor, but a new larger reduction takes
                // over at once.
                v = Math.Max(mx, ar * v);
                // Attack smoothing passes the held value through a one-pole filter.
                s1 = ad * s1 + (1.0 - ad) * v; /* compute gain */
                src2[j] = s1;
            }

            // Apply gain to each sample
            for (i = start; i < start + count; i++)
            {
                // The reduction in dB becomes a factor below or equal to 1, e.g. 6 dB gives about
                // 0.5.
                Mag = Math.Pow(10, -src2[i] / 20.0);
                double* s = src1 + i;
                *s = *s * Mag;
            }
            // The helper file with the gain curves is also saved to disk under this name.
            b.Save("Compressed");

        }// end method


        #endregion

    }// end class
}
