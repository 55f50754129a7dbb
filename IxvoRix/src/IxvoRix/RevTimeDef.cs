/*
 * Holds one channel's reverberation results: noise figures, six decay times with their
 * correlations and valid flags, the Tx and Txy range settings and Ninf. It also has three six-slot
 * arrays indexed by EdcFitType. The parameterless constructor allocates nothing, so Initialize
 * must run before a fit writes into Method, Xs or Ys.
 */
namespace IxvoRix
{
    public class RevTimeDef
    {
        public float Noise;
        public float INR;
        public float PNR;
        public float SNR;
        public float EDT;
        public float T10;
        public float T20;
        public float T30;
        public float TX;
        public float TXY;
        public float CorrEDT;
        public float Corr10;
        public float Corr20;
        public float Corr30;
        public float CorrX;
        public float CorrXY;
        public short ValidEDT;
        public short Valid10;
        public short Valid20;
        public short Valid30;
        public short ValidX;
        public short ValidXY;
        public short DecayX;
        public float XYStart;
        public float XYEnd;
        public short CalcFlag;
        public int Ninf;
        public short ValidN;
        /// <summary>
        /// Per fit slot, these hold the variant used and where the fitted line passes its upper
        /// level.
        /// </summary>
        public short[] Method;
        public int[] Xs;
        public float[] Ys;

        public RevTimeDef(short decayX, float xyStart, float xyEnd)
        {
            Initialize();

            DecayX = decayX;
            XYStart = xyStart;
            XYEnd = xyEnd;
        }
        public RevTimeDef() { }

        public void Initialize(short decayX, float xyStart, float xyEnd)
        {
            Initialize();

            DecayX = decayX;
            XYStart = xyStart;
            XYEnd = xyEnd;
        }

        public void Initialize()
        {
            Method = new short[6];
            Xs = new int[6];
            Ys = new float[6];

            ClearValid();

            CalcFlag = 0;
        }

        /// <summary>
        /// Resets every valid flag, ValidN included; values and CalcFlag keep what they held.
        /// </summary>
        public void ClearValid()
        {
            ValidN = 0;
            ValidXY = 0;
            ValidX = 0;
            Valid30 = 0;
            Valid20 = 0;
            Valid10 = 0;
            ValidEDT = 0;
        }

        public void SetValid()
        {
            ValidN = 1;
            ValidXY = 1;
            ValidX = 1;
            Valid30 = 1;
            Valid20 = 1;
            Valid10 = 1;
            ValidEDT = 1;
        }

    }
}
