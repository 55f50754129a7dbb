namespace IxvoRix
{
    using global::System;
    using global::System.Threading;

    public partial class Calibrator
    {
        /// <summary>
        /// Measures the delay from the player's output to the recorder's first input, in samples:
        /// an exponential sweep of at least half a second is looped in format at sampleRate, one
        /// loop is let through, CAL_FFT_AVG loops are recorded and averaged, and the recording is
        /// divided by the sweep; the delay is the place of the peak, taken from where the loop
        /// stood when the recording started. The recorder must be capturing. Returns 0 or the
        /// player's or recorder's status.
        /// </summary>
        public unsafe short GetDelay(AudioFile.FormatType format, int sampleRate, ref int delay)
        {
            int logN = 1;
            while ((1 << logN) < sampleRate / 2)
                logN++;
            int n = 1 << logN;
            if (this._calSignal != null) ((IDisposable)this._calSignal).Dispose();
            this._calSignal = new Sequence((FormatType)format, 1, n, sampleRate);
            short ret = Sweep.GenerateSweep(AudioFile.StimulusType.STIM_INT_ESWEEP, this._calSignal);
            if (ret == 0)
                ret = this._player.LoopPlayStart(this._calSignal, null);
            if (ret != 0)
                return ret;
            Thread.Sleep(1000 * n / sampleRate);
            Sequence recording = null;
            ret = this._recorder.StartRecording(n, CAL_FFT_AVG, -1f, 0);
            if (ret == 0)
                ret = this._recorder.GetRecording(ref recording);
            int position = this._recorder.GetDelay(this._player, n);
            double* x = (double*)Module1.newArray((uint)n * 8U);
            ProcHelper.Load(this._calSignal, 0, x, n);
            StopCalSignal();
            if (ret == 0)
            {
                double* y = (double*)Module1.newArray((uint)n * 8U);
                ProcHelper.Load(recording, 0, y, n);
                Sequence unity = new Sequence(FormatType.FORMAT_F32, 1, n, sampleRate);
                for (int i = 0; i < n; i++)
                    unity.SetValue(0, i, 1.0);
                Module1.fht_real_complex_fft(x, (uint)logN);
                Module1.fht_real_complex_fft(y, (uint)logN);
                ProcHelper.Divide(y, x, unity, 0, n);
                Module1.fht_complex_real_fft(y, (uint)logN);
                int peak = 0;
                for (int i = 1; i < n; i++)
                {
                    if (Math.Abs(y[i]) > Math.Abs(y[peak]))
                        peak = i;
                }
                delay = ((peak - position) % n + n) % n;
                ((IDisposable)unity).Dispose();
                ((IDisposable)recording).Dispose();
                Module1.deleteArray(y);
            }
            Module1.deleteArray(x);
            return ret;
        }
    }
}
