/*
 * Resamples a buffer with a table of windowed sinc weights, indexed by distance in steps of 1/256
 * input sample. The constructor fixes the ratio, width, window shape and cutoff, and builds the
 * table once. ResampleAsync stores the buffers and lengths in fields, raises progress 0 on the
 * caller's thread, and then fills the output on a worker task that reads those fields. Listeners
 * are merged into one delegate.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using PrideRia.Domain.DSP;
using PrideRia.Services;

// Kaiser windowed sinc interpolation with a look-up table

internal sealed class SincResampler
{
    private double kaiserBeta;            // Kaiser window shape parameter
    private double cutoff;                // cutoff relative to Nyquist
    private double ratio;                 // amount of upsampling done
    private int halfWidth;                // window half width factor
    private int tableOversampling;        // oversampling factor for look-up table
    private int tableLength;              // number of different weights that are used
    private double[] weights;             // windowed sinc weights
    private double[] weightDeltas;        // deltas for linear interpolation
    private double[] input;
    private double[] output;
    private long inputLength;
    private long outputLength;

    // event handling
    private EventHandler<ProgressEventArgs> progressHandler = (sender, e) => { };


    /// <summary>
    /// Output index i reads input position i/ratio, so a ratio of 2 gives twice as many output
    /// samples per input sample.
    /// </summary>
    public SincResampler(double downsample)
    {
        ratio = downsample;
        halfWidth = 64;
        kaiserBeta = 50.0;
        cutoff = 0.99;
        tableOversampling = 256;

        BuildWeightTable();
    }

    public SincResampler(double ratio, short halfWidth, double kaiserBeta, double cutoff)
    {
        progressHandler = (sender, e) => { };

        this.ratio = ratio;
        this.halfWidth = halfWidth;
        this.kaiserBeta = kaiserBeta;
        this.cutoff = cutoff;
        tableOversampling = 256;

        BuildWeightTable();
    }

    public void AddProgressListener(EventHandler<ProgressEventArgs> listener)
    {
        // Combines with the handler it saw and swaps the result in only if the field still holds
        // that handler; otherwise it retries with the newer one, so concurrent adds and removes
        // lose no listener.
        EventHandler<ProgressEventArgs> current = progressHandler;
        EventHandler<ProgressEventArgs> previous;
        do
        {
            previous = current;
            var combined = (EventHandler<ProgressEventArgs>)Delegate.Combine(previous, listener);
            current = Interlocked.CompareExchange(ref progressHandler, combined, previous);
        }
        while (current != previous);
    }

    public void RemoveProgressListener(EventHandler<ProgressEventArgs> listener)
    {
        EventHandler<ProgressEventArgs> current = progressHandler;
        EventHandler<ProgressEventArgs> previous;
        do
        {
            previous = current;
            var reduced = (EventHandler<ProgressEventArgs>)Delegate.Remove(previous, listener);
            current = Interlocked.CompareExchange(ref progressHandler, reduced, previous);
        }
        while (current != previous);
    }

    private void HandleProgress(int percent)
    {
        // The field starts as an empty lambda that removal never takes out, so invoking it never
        // meets null.
        this.progressHandler(this, new ProgressEventArgs(percent));
    }

    public Task ResampleAsync(double[] x, double[] y, long inLen, long outLen)
    {
        inputLength = inLen;
        outputLength = outLen;
        this.input = x;
        this.output = y;

        this.HandleProgress(0);

        // The step is at least 1, so the modulo below never divides by zero; 1000 outputs report
        // every 10 samples.
        long step = Math.Max(1, this.outputLength / 100);
        return Task.Run(() =>
        {
            for (int i = 0; i < outputLength; i++)
            {
                // With ratio 2, i = 5 gives position 2.5, center 2 and fraction 0.5.
                double position = i / ratio;
                long center = (long)Math.Floor(position);
                double fraction = position - center;

                double sum = 0.0;
                // Uses 2·halfWidth−1 taps around the center; input indices outside the buffer are
                // skipped, as if the input were zero there.
                for (int k = -halfWidth + 1; k < halfWidth; k++)
                {
                    long index = center + k;
                    if (index >= 0 && index < inputLength)
                    {
                        // For fraction 0.5 and k = 1 the distance is 0.5, which is position 128.
                        // The distance is always below halfWidth, so the index stays inside the
                        // table, and the weight is interpolated linearly toward the next entry.
                        double tablePos = Math.Abs(fraction - k) * tableOversampling;
                        sum += input[index] * (weights[(int)tablePos] + (tablePos - Math.Floor(tablePos)) * weightDeltas[(int)tablePos]);
                    }
                }

                output[i] = sum;

                if (i % step == 0) // Calc & raise progress every 1%
                    HandleProgress((short)(i * 100.0 / (outputLength - 1)));
            }
        });
    }

    private void BuildWeightTable()
    {
        tableLength = halfWidth * tableOversampling;
        weights = new double[tableLength];
        weightDeltas = new double[tableLength];

        // This is the limit of the lowpass sinc at zero distance.
        weights[0] = cutoff;

        // sinc with lowpass filtering
        for (int i = 1; i < tableLength; i++)
        {
            double weight = Math.PI * i / tableOversampling;
            // The product 2·weight·0.5 equals weight, so each entry is sin(cutoff·πx)/(πx) with x
            // = i/256.
            weights[i] = Math.Sin(2 * weight * 0.5 * cutoff) / weight;
        }

        // Kaiser window
        double den = 1 / (double)BesselI0(kaiserBeta);

        // This scaling maps the last entry to 1, the window edge, where the clamp below keeps the
        // square-root argument from going negative.
        double mul = 1 / (double)(tableLength - 1);

        for (int i = 1; i < tableLength; i++)
        {
            double arg = i * mul;

            arg = 1 - arg * arg;
            arg = arg < 0 ? 0 : arg;

            weights[i] *= BesselI0(kaiserBeta * Math.Sqrt(arg)) * den;
        }

        for (int i = 0; i < tableLength - 1; i++)    // get deltas
        {
            weightDeltas[i] = weights[i + 1] - weights[i];
        }

        // The last delta leads toward zero, so interpolation past the final entry fades the weight
        // out.
        weightDeltas[tableLength - 1] = -weights[tableLength - 1];	// last sample is 0 (which is always the case for windowed sinc)
    }

    // Modified Bessel function of first kind, zeroth order
    private double BesselI0(double x)
    {
        // Sums the series of ((x/2)^k/k!)^2 and stops once a term falls below 1e-21 of the sum; x
        // = 0 returns 1.
        double sum, term, absX;
        int k = 1; // int
        const double eps = 1.0e-21;
        sum = 1;
        term = 1;
        absX = x / 2;
        do
        {
            double xToK = absX / k;
            k++;
            xToK *= xToK;
            term *= xToK;
            sum += term;
        } while (term >= eps * sum);
        return sum;
    }
}
