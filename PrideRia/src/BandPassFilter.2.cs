/*
 * Designs a three-section band-pass filter around a center frequency and then filters samples one
 * at a time. The constructor derives prewarped band edges and builds one row of numerator
 * coefficients in _bs and one row of denominator coefficients in _as for each section, then zeroes
 * the per-section state in _zbuf through Clear. Exec runs each sample through the three sections
 * in order and updates _zbuf, so every output depends on all samples since the last Clear.
 * FilterBuffer uses Exec on a circular buffer and first feeds it earlier samples so the state
 * settles.
 */
using IxvoRix;

using PrideRia.Domain.Parameters;
using PrideRia.Services;

using System;
using System.Windows.Forms;

internal sealed class BandPassFilter: PrideRia.Domain.Filter.IFilter {
    private double _fc;
    private int _fsr;
    private double[,] _as;
    private double[,] _bs;
    private double[,] _zbuf;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="Fc">Center frequency</param>
    /// <param name="Fsr">Sample rate</param>
    public BandPassFilter(double Fc, int Fsr) {
        short j;
        double[] z, p;
        double[] K;
        double T, wa, Omega, hb, B, Qhp, cosa;
        double[] gain;

        _fsr = Fsr;
        _fc = Fc;

        const double a_LH_TH0 = 10;
        const double a_LH_TH1 = 0.3;

        // z_TH0 is 10 raised to 0.3; its inverse square root and its square root scale the center
        // frequency down and up to set the lower and upper band edges.
        double z_TH0 = Math.Pow(a_LH_TH0, a_LH_TH1);
        // T is the center frequency as a fraction of the sample rate, e.g. 1000 at 48000 gives
        // about 0.0208.
        T = _fc / Fsr;

        // hb and B are the lower and upper edges, each mapped through 2·tan(π·f/fs) before the
        // analog design.
        hb = 2.0 * Math.Tan(Math.PI * T * Math.Pow(z_TH0, -0.5));
        B = 2.0 * Math.Tan(Math.PI * T * Math.Pow(z_TH0, 0.5));

        wa = Math.Sqrt(hb * B);

        // wa is the geometric mean of the two edges, and Omega is the bandwidth relative to it.
        Omega = (B - hb) / wa;

        cosa = 2.0 * Math.Cos(Math.PI / 3.0);

        K = new[] {
            0.9 * Omega,
            Math.Sqrt(2 + 0.5 * Omega * Omega - 0.5 * Math.Sqrt((4 + Omega * Omega) * (4 + Omega * Omega) - 4 * cosa * cosa * Omega * Omega)),
            Math.Sqrt(2 + 0.5 * Omega * Omega - 0.5 * Math.Sqrt((4 + Omega * Omega) * (4 + Omega * Omega) - 4 * cosa * cosa * Omega * Omega))
        };

        gain = new double[3]; gain[0] = 1.0; gain[1] = Omega / K[1]; gain[2] = Omega / K[2];

        Qhp = cosa * Omega / (2.0 * K[1]);

        z = new double[3];
        p = new double[3];

        z[0] = wa;
        z[1] = wa * (Qhp - Math.Sqrt(Qhp * Qhp - 1));
        z[2] = wa * (Qhp + Math.Sqrt(Qhp * Qhp - 1));

        for (j = 0; j < 3; j++) {
            // p[j] is the normalizer shared by every coefficient of section j, so each section's
            // a[0] comes out as exactly 1.
            p[j] = z[j] * z[j] + 2 * K[j] * z[j] + 4;
        }

        _as = new double[3, 3];
        _bs = new double[3, 3];
        _zbuf = new double[3, 2];

        // Each section has a zero middle numerator term and outer terms of equal size and opposite
        // sign, which is what makes it band-pass.
        for (j = 0; j < 3; j++) {
            _as[j, 0] = 1.0;
            _as[j, 1] = (2 * (z[j] * z[j]) - 8) / p[j];
            _as[j, 2] = ((z[j] * z[j]) - 2 * K[j] * z[j] + 4) / p[j];
            _bs[j, 0] = 2 * gain[j] * K[j] * z[j] / p[j];
            _bs[j, 1] = 0.0;
            _bs[j, 2] = -2 * gain[j] * K[j] * z[j] / p[j];
        }
        Clear();
    }
    /// <summary>
    /// Filter single double value
    /// </summary>
    /// <param name="value">Value</param>
    /// <returns>Filtered value</returns>
    public double Exec(double value) {
        short i;
        double wt, x;
        x = value;

        for (i = 0; i < 3; i++) {
            wt = x;
            // Each section uses direct form II: wt is the input minus the feedback of its two
            // stored states, and the output is wt and those states weighted by b.
            wt = wt - _as[i, 1] * _zbuf[i, 0] - _as[i, 2] * _zbuf[i, 1];
            x = wt * _bs[i, 0] + _bs[i, 1] * _zbuf[i, 0] + _bs[i, 2] * _zbuf[i, 1];
            _zbuf[i, 1] = _zbuf[i, 0];
            _zbuf[i, 0] = wt;
        }

        return x;
    }
    /// <summary>
    /// Reset filter states
    /// </summary>
    public void Clear() {
        int i;
        for (i = 0; i < 3; i++) {
            _zbuf[i, 0] = 0.0;
            _zbuf[i, 1] = 0.0;
        }
    }

    /// <summary>
    /// Filter delay in samples
    /// </summary>
    public int Delay {
        // Delay is rounded from 1.1 periods of the center frequency, e.g. 48000 Hz and 1000 Hz
        // give 52.8, rounded to 53.
        get { return (int)Math.Round(_fsr * 1.1 / _fc); }
    }
    /// <summary>
    /// Filter Buffer
    /// </summary>
    public void FilterBuffer(double[] buffer, uint writePos, uint size) {
        const int limit = 1500;


        int readPos;

        readPos = (int)writePos - limit;

        // Wraps a negative start, e.g. writePos 100 in a 48000-sample buffer gives -1400, then
        // 46600.
        while (readPos < 0)
            readPos += buffer.Length;

        // The outputs for these 1500 earlier samples are thrown away; they only bring the state up
        // to date.
        for (int i = 0; i < limit; i++) {
            Exec(buffer[(readPos + i) % (buffer.Length)]);
        }

        for (int i = 0; i < size; i++) {
            // Each sample is overwritten with its filtered value, and the index wraps at the
            // buffer end.
            buffer[(writePos + i) % buffer.Length] = Exec(buffer[(writePos + i) % (buffer.Length)]);
        }
    }
}
