/*
 * Runs each sample through a chain of first-order sections whose corner frequencies rise
 * geometrically from 20 Hz toward 0.46 of the sample rate, and scales the output by the square
 * root of two. The constructor sets the stage count and coefficients, Exec filters one sample, and
 * FilterBuffer filters a circular buffer in place.
 */
using PrideRia.Domain.Filter;
using IxvoRix;

internal sealed class CascadedBiquadFilter : IFilter
{
    /// <summary>
    /// Example at 44100 Hz: 2·20286/20 = 2028.6, whose log base 3 is about 6.93; half of that is
    /// about 3.47, so there are 4 stages.
    /// </summary>
    private short POLE_COUNT;
    
    private int sampleRate;
    /// <summary>
    /// ip1, ip2 and op1 hold per-stage coefficients, while op2 holds each stage's only state, its
    /// previous intermediate value.
    /// </summary>
    private double[] ip1;
    private double[] ip2;
    private double[] op1;
    private double[] op2;
    
    private double dScalar;

    public CascadedBiquadFilter(int i_sampleRate)
    {
        this.sampleRate = i_sampleRate;

        int pole;
        double T;

        double tmp;
        double tmp1;

        double resource = 0.46 * this.sampleRate;
        double cutoffFreq = 20;

        POLE_COUNT = (short)(System.Math.Ceiling(System.Math.Log10(2 * resource / cutoffFreq)/ System.Math.Log10(3)/ 2));
        dScalar = System.Math.Sqrt(2);

        this.ip1 = new double[POLE_COUNT];
        this.ip2 = new double[POLE_COUNT];
        this.op1 = new double[POLE_COUNT];
        this.op2 = new double[POLE_COUNT];

        tmp = System.Math.Pow(2 * resource / cutoffFreq, 1.0 / (2 * POLE_COUNT));
        for (pole = 0; pole < POLE_COUNT; pole++)
        {
            // A stage's frequency is 20·tmp^(2·pole+0.5). At 44100 Hz tmp is about 2.59, so stage
            // 0 sits near 32 Hz.
            T = 2 * System.Math.Tan(System.Math.Pow(tmp, 2 * pole + 0.5) * System.Math.PI * cutoffFreq / (2.0 * this.sampleRate));
            tmp1 = T + 2;
            ip1[pole] = (T - 2) / tmp1;
            ip2[pole] = (T + 2 / tmp) / tmp1;
            op1[pole] = (T - 2 / tmp) / tmp1;
        }

        Clear();
    }

    /// <summary>
    /// Here the ip1 parameter hides the coefficient field. The method first runs, and discards, the
    /// 1500 samples ending just before i_sourceOffset so the state settles, then rewrites
    /// i_destinationOffset samples in place. The buffer must not be empty.
    /// </summary>
    public void FilterBuffer(double[] ip1, uint i_sourceOffset, uint i_destinationOffset)
    {
        int r;
        int frameLength = 1500;
        int q = (int)i_sourceOffset - frameLength;

        // Example: with length 1000 and offset 200, q goes from -1300 to -300 to 700.
        while (q < 0)
        {
            q += ip1.Length;
        }


        for (r = 0; r < frameLength; r++)
        {
            Exec(ip1[(q + r) % ip1.Length]);
        }

        for (r = 0; r < i_destinationOffset; r++)
        {
            ip1[(i_sourceOffset + r) % ip1.Length] = Exec(ip1[(i_sourceOffset + r) % ip1.Length]);
        }

        
    }

    

    public double Exec(double inputValue)
    {

        int pole;
        double ip3 = inputValue;
        for (pole = 0; pole < POLE_COUNT; pole++)
        {
            inputValue = ip3;
            inputValue -= ip1[pole] * op2[pole];
            ip3 = inputValue * ip2[pole] + op1[pole] * op2[pole];
            op2[pole] = inputValue;
        }

        return ip3 * dScalar;
    }

    public void Clear()
    {
        int i;
        for (i = 0; i < POLE_COUNT; i++)
        {
            op2[i] = 0;
        }
    }

    public int Delay
    {
        get { return 0; }
    }
}
