namespace IxvoRix
{
    using global::System;
    using global::System.IO;

    public partial class ProcHelper
    {
        /// <summary>
        /// Turns a recording into an impulse response and saves it, with the header of proto, to a
        /// new file whose name is left in proto.FileName. The reference is the loopback channel when
        /// there is one, else the stimulus of proto made again: an MLS is correlated through
        /// Hadamard.MLS_Correlation, any other stimulus (sweeps, pink MLS, user) is divided out of
        /// the spectrum, band limited to the sweep limits and corrected by the microphone responses
        /// of po. With po.SkipDeconvolution, or a stimulus that has no reference (impulse, none,
        /// noise), the recording itself is saved. A synchronous recording is moved by po.Delay first;
        /// an asynchronous response has the strongest peak of its first channel at the travel time
        /// over po.SRDist. Returns 0, 1 for an empty recording, or the status of the stimulus or the
        /// save.
        /// </summary>
        public static unsafe short ProcessMeasurement(Sequence input, Sequence loopback, AudioFile proto, ProcOpts po)
        {
            if (input == null || input.FrameCount == 0 || input.Channels == 0)
                return 1;
            short channels = (short)Math.Min((int)input.Channels, 2);
            int N = 1 << po.LogN;
            int rate = input.SampleRate;
            AudioFile.StimulusType stimulus = proto.Stimulus;
            bool mls = stimulus == AudioFile.StimulusType.STIM_INT_MLS || stimulus == AudioFile.StimulusType.STIM_EXT_MLS;
            short status = 0;

            // The reference: loopback, or the stimulus as the generators make it.
            Sequence reference = null;
            if (!po.SkipDeconvolution && loopback != null)
            {
                reference = loopback;
            }
            else if (!po.SkipDeconvolution && !mls)
            {
                reference = new Sequence(FormatType.FORMAT_F64, 1, N, rate);
                if (Module1.IsSweepStimulus(stimulus) || stimulus == AudioFile.StimulusType.STIM_INT_LSWEEP || stimulus == AudioFile.StimulusType.STIM_EXT_LSWEEP
                    || (stimulus >= AudioFile.StimulusType.STIM_INT_WIDENING_L && stimulus <= AudioFile.StimulusType.STIM_EXT_WIDENING_H))
                    status = Sweep.GenerateSweep(stimulus, reference);
                else if (stimulus == AudioFile.StimulusType.STIM_INT_PMLS || stimulus == AudioFile.StimulusType.STIM_EXT_PMLS)
                    status = Mls.GeneratePinkMLS(reference, false);
                else if (stimulus == AudioFile.StimulusType.STIM_INT_BLPINK || stimulus == AudioFile.StimulusType.STIM_EXT_BLPINK)
                    status = Mls.GenerateBLPinkMLS(reference);
                else if (Module1.IsUserStimulus(stimulus))
                    status = reference.Load(Module1.GetUserStimulus());
                else
                {
                    ((IDisposable)reference).Dispose();
                    reference = null;
                }
                if (status != 0)
                {
                    ((IDisposable)reference).Dispose();
                    return status;
                }
            }
            bool deconvolve = !po.SkipDeconvolution && (mls || reference != null);

            // An asynchronous recording is longer than the stimulus: it is deconvolved as a whole.
            int logM = po.LogN;
            while ((1 << logM) < input.FrameCount && deconvolve && !mls)
                logM++;
            int M = deconvolve ? 1 << logM : Math.Max(N, input.FrameCount);
            // A synchronous recording is first moved by po.Delay (the place of the stimulus loop in
            // the recording less the system delay), so an MLS period starts with the loop.
            Sequence result = new Sequence(FormatType.FORMAT_F64, channels, M, rate);
            for (short ch = 0; ch < channels; ch++)
            {
                for (int i = 0; i < M && i < input.FrameCount; i++)
                    result.SetValue(ch, i, input.GetValue(ch, i) / input.GetScale());
            }
            if (!(po.Async && deconvolve))
                FixDelay(result, po.Delay);
            double* x = (double*)Module1.newArray((uint)M * 8U);
            double* y = (double*)Module1.newArray((uint)M * 8U);
            if (deconvolve && !mls)
            {
                Load(reference, 0, x, M);
                Module1.fht_real_complex_fft(x, (uint)logM);
            }
            Sequence filter = MakeUnityFilter(logM, rate);
            MicrophoneFilter(filter, po.Microphone);
            float flo, fhi;
            Sweep.GetSweepLimits(stimulus, rate, &flo, &fhi);
            PassBand(filter, flo, fhi);
            for (short ch = 0; ch < channels && deconvolve; ch++)
            {
                Load(result, ch, y, M);
                if (mls)
                {
                    Hadamard.MLS_Correlation(po.LogN, y, 1.0);
                    y[N - 1] = 0.0;
                }
                else
                {
                    Module1.fht_real_complex_fft(y, (uint)logM);
                    Divide(y, x, filter, ch, M);
                    Module1.fht_complex_real_fft(y, (uint)logM);
                }
                for (int i = 0; i < M; i++)
                    result.SetValue(ch, i, y[i]);
            }
            Module1.deleteArray(x);
            Module1.deleteArray(y);
            ((IDisposable)filter).Dispose();
            if (reference != null && reference != loopback)
                ((IDisposable)reference).Dispose();

            // An asynchronous response is aligned at its strongest arrival, placed at the travel
            // time over po.SRDist metres at the speed of sound (setting 2).
            if (po.Async && deconvolve)
            {
                float vsound = Module1.GetSetting(2);
                int travel = vsound > 0 ? (int)Math.Round(po.SRDist / vsound * rate) : 0;
                FixDelay(result, travel - PeakIndex(result));
            }
            if (po.Shift != 0 && channels > 1)
            {
                Sequence second = result.ExtractChannels(1, 1);
                FixDelay(second, po.Shift);
                for (int i = 0; i < M; i++)
                    result.SetValue(1, i, second.GetValue(0, i));
                ((IDisposable)second).Dispose();
            }

            int count = deconvolve ? N : input.FrameCount;
            double** data = stackalloc double*[2];
            data[1] = null;
            // The sequence is interleaved; the file wants one block per channel.
            double* planar = (double*)Module1.newArray((uint)(count * channels) * 8U);
            for (short ch = 0; ch < channels; ch++)
            {
                for (int i = 0; i < count; i++)
                    planar[ch * count + i] = result.GetValue(ch, i);
                data[ch] = planar + ch * count;
            }
            string name = Path.GetTempFileName();
            status = SaveRecording(proto, name, data, rate, count, channels);
            if (status == 0)
                proto.FileName = name;
            Module1.deleteArray(planar);
            ((IDisposable)result).Dispose();
            return status;
        }

        /// <summary>
        /// One channel of a sequence in -1..1, cut or padded with zeros to count samples.
        /// </summary>
        internal static unsafe void Load(Sequence seq, short channel, double* data, int count)
        {
            double scale = seq.GetScale();
            for (int i = 0; i < count; i++)
                data[i] = i < seq.FrameCount ? seq.GetValue(channel, i) / scale : 0.0;
        }

        /// <summary>
        /// Divides the spectrum y by x bin by bin (fht_real_complex_fft layout: f[k] real, f[n-k]
        /// imaginary part), weighted by the filter channel; bins where x is empty stay empty.
        /// </summary>
        internal static unsafe void Divide(double* y, double* x, Sequence filter, short channel, int n)
        {
            double max = 0.0;
            for (int k = 0; k <= n / 2; k++)
            {
                double im = (k == 0 || k == n / 2) ? 0.0 : x[n - k];
                max = Math.Max(max, x[k] * x[k] + im * im);
            }
            for (int k = 0; k <= n / 2; k++)
            {
                bool pair = k != 0 && k != n / 2;
                double a = x[k], b = pair ? x[n - k] : 0.0;
                double c = y[k], d = pair ? y[n - k] : 0.0;
                double power = a * a + b * b;
                double g = power > max * 1e-20 ? filter.GetValue(channel, k) / power : 0.0;
                y[k] = (c * a + d * b) * g;
                if (pair)
                    y[n - k] = (d * a - c * b) * g;
            }
            // The inverse transform returns n times the signal.
            for (int k = 0; k < n; k++)
                y[k] /= n;
        }

        private static int PeakIndex(Sequence seq)
        {
            int peak = 0;
            for (int i = 1; i < seq.FrameCount; i++)
            {
                if (Math.Abs(seq.GetValue(0, i)) > Math.Abs(seq.GetValue(0, peak)))
                    peak = i;
            }
            return peak;
        }
    }
}
