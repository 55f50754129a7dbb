using System;
using IxvoRix;
using PrideRia.Domain;
using PrideRia.Domain.DSP;
using Transformer = PrideRia.Domain.DSP.Transformer;
using PrideRia.Domain.Filter;
using PrideRia.App.Settings;
using PrideRia.Services;
using System.Windows.Forms;

namespace PrideRia.App.SFD
{
    public class EqController : IDisposable
    {
        private AudioFile audioSource;
        private FilterSettingsForm eqForm;
        private bool disposeValue = false; // Liegt ein redundanter Aufruf vor?

        private bool cbwSmoothing;
        private int cSmoothing;
        private int pSmoothing;
        private bool bandLimited;
        private FilterId minimumBand;
        private FilterId maximumBand;
        private Shape shape;
        private bool invertSpectrum;
        private bool isNormalized;
        private string key;

        private int[] octaveFractions = { 0, 1, 2, 3, 6, 12, 24, 48, 96 };
        private float SMOOTH = 0.1F; // 10 percent

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="EqController"/> Klasse.
        /// </summary>
        /// <param name="af">The af.</param>
        public EqController(AudioFile af)
        {
            audioSource = af;
            LoadSettings();
        }


        /// <summary>
        /// Sets a value indicating whether to use constant-bandwidth smoothing.
        /// </summary>
        public bool CBWSmoothing { get => cbwSmoothing; set => cbwSmoothing = value; }

        /// <summary>
        /// Ruft die Glättung in Frequenzen (Hz) ab oder legt diese fest
        /// </summary>
        public int CSmoothing { get => cSmoothing; set => cSmoothing = value; }

        /// <summary>
        /// Ruft die Pglättung in Quarttönen ab oder legt diese fest
        /// </summary>
        public int PSmoothing { get => pSmoothing; set => pSmoothing = value; }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob der Frequenzgang begrenzt werden soll
        /// </summary>
        public bool Bandlimited { get => bandLimited; set => bandLimited = value; }

        /// <summary>
        /// Ruft die untere Grenzfrequenz in Quartotav auf.
        /// </summary>
        public FilterId MinimumBand { get => minimumBand; set => minimumBand = value; }

        /// <summary>
        /// Ruft die obere Grenzfrequenz in Quartotav auf.
        /// </summary>
        public FilterId MaximumBand { get => maximumBand; set => maximumBand = value; }

        /// <summary>
        /// Ruft die Formkurve ab oder legt diese fest.
        /// </summary>
        public Shape Shape { get => shape; set => shape = value; }

        /// <summary>
        /// Ruft einen Wert ab, der angibt ob das Spektrum invertiert werden soll.
        /// </summary>
        public bool InvertSpectrum { get => invertSpectrum; set => invertSpectrum = value; }

        /// <summary>
        /// Ruft einen Wert ab, der angibt ob das Ergebnis normalisiert werden soll.
        /// </summary>
        public bool IsNormalized { get => isNormalized; set => isNormalized = value; }

        /// <summary>
        /// Ruft den Objektschlüssel ab.
        /// </summary>
        public string Key { get { return key; } }


        private void SetKey(string str)
        {
            key = str;
        }
        /// <summary>
        /// Ruft den Da dialog auf und setzt die Parameter
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowDialog()
        {
            DialogResult dr = DialogResult.Cancel;
            try
            {
                eqForm = new FilterSettingsForm(this);
                dr = eqForm.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    SaveSettings();
                }

                eqForm.Dispose();
                eqForm = null;
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
            return dr;
        }

        /// <summary>
        /// Wendet den Frequenzgang auf das Audiosignal an.
        /// </summary>
        public unsafe void Execute()
        {
            try
            {
                // clone audio data
                AudioFile eq = new AudioFile(audioSource);

                // create new file
                string newName = PathUtil.NewTempName();
                eq.FileName = newName;
                // The FFT needs a power-of-two length. Samples past the end of the source are
                // zero-filled below, so the transform sees the signal padded with silence.
                Error err = (Error)eq.SetSampleCount(1 << MathUtil.Log2(audioSource.SampleCount));
                if (err != Error.ErrOk)
                {
                    ErrorHandler.HandleError(err);
                    eq.Dispose();
                    return;
                }

                // Each channel goes through the same steps in place in eq's buffer: forward
                // transform, shaping, inverse transform.
                using (Transformer transformer = new Transformer())
                {
                    for (short i = 0; i < audioSource.Channels; i++)
                    {
                        double* p = eq.get_DataPtr((short)i);
                        double* q = audioSource.get_DataPtr((short)i);
                        for (int j = 0; j < audioSource.SampleCount; j++)
                        {
                            p[j] = q[j];
                        }

                        for (int j = audioSource.SampleCount; j < eq.SampleCount; j++)
                        {
                            p[j] = 0;
                        }

                        // forward transform
                        transformer.RealFFT(eq.SampleCount, p);

                        // spectral shaping
                        ShapeSpectrum(eq.SampleCount, p, eq.SampleRate);

                        // backward transform
                        transformer.RealIFFT(eq.SampleCount, p);
                    }
                    // Normalizing runs after every channel is done, so all channels share one peak
                    // and keep their relative levels.
                    if (IsNormalized)
                    {
                        Normalize(eq);
                    }
                }
                eq.Save();
                eq.Dispose();

                // create wave object from new audio file
                clsWave waveout = Waves.Instance().NewWave();
                waveout.LoadFile(newName, string.Empty);
                waveout.Changed = true;
                waveout.NewRecording = true;

                // Key stays null until a run gets this far, so callers can use it to tell whether
                // a new recording was made.
                SetKey(waveout.Key);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Normalisiert die Audiodaten in den Bereich [-1,1]
        /// </summary>
        /// <param name="eq">The EQ.</param>
        private unsafe void Normalize(AudioFile eq)
        {
            // The search starts from the first sample of channel 0 and takes the maximum absolute
            // value over all channels.
            double norm = Math.Abs((eq.get_DataPtr((short)0))[0]);
            for (short i = 0; i < eq.Channels; i++)
            {
                double* o = eq.get_DataPtr((short)i);
                for (int j = 0; j < eq.SampleCount; j++)
                {
                    norm = Math.Max(norm, Math.Abs(o[j]));
                }
            }
            // A silent result (peak 0) is left as it is, because the scale factor 1/norm would be
            // infinite.
            if (norm <= 0)
            {
                return;
            }
            double normInv = 1 / norm;
            for (short i = 0; i < eq.Channels; i++)
            {
                double* o = eq.get_DataPtr((short)i);
                for (int j = 0; j < eq.SampleCount; j++)
                {
                    o[j] *= normInv;
                }
            }
        }

        /// <summary>
        /// Reshapes the spectrum after FFT.
        /// </summary>
        /// <param name="fftSize">Size of the FFT.</param>
        /// <param name="data">The audio data after fft.</param>
        /// <param name="sampleRate">The sample rate.</param>
        private unsafe void ShapeSpectrum(int fftSize, double* data, int sampleRate)
        {
            // smoothing
            if (CBWSmoothing)
            {
                CBWSmooth(fftSize, data, sampleRate);
            }
            else
            {
                PSmooth(fftSize, data, sampleRate);
            }
            // The order of steps matters. Smoothing comes before inversion so that inversion works
            // on the smoothed magnitude. The curve and the band limit are applied last, so they
            // are not inverted.
            if (InvertSpectrum)
            {
                Invert(fftSize, data);
            }
            // shape
            if (this.Shape != null)
            {
                // The shape yields one linear gain per complex bin, fftSize / 2 values, so DoShape
                // can index it with the bin number.
                float[] s = this.Shape.Spectrum(fftSize / 2, sampleRate);
                DoShape(fftSize, data, sampleRate, s);
            }
            if (Bandlimited)
            {
                BandLimit(fftSize, data, sampleRate);
            }
        }

        /// <summary>
        /// Inverts the complex spectrum 1/Z.
        /// </summary>
        /// <param name="fftSize">Size of the FFT.</param>
        /// <param name="data">The audio data after fft.</param>
        private unsafe void Invert(int fftSize, double* data)
        {
            // Only bins 0 to fftSize/2 - 1 are touched, as interleaved real/imaginary pairs.
            int fs2 = fftSize / 2;
            for (int i = 0; i < fs2; i++)
            {
                // 1/(a+ib) = (a-ib)/(a²+b²). For example, 2+0i becomes 0.5+0i. Bins whose power is
                // not above double.Epsilon are left unchanged rather than blown up.
                double sqr = data[2 * i] * data[2 * i] + data[2 * i + 1] * data[2 * i + 1];
                if (sqr > double.Epsilon)
                {
                    data[2 * i] = data[2 * i] / sqr;
                    data[2 * i + 1] = -data[2 * i + 1] / sqr;
                }
            }
        }

        /// <summary>
        /// "Zeichnet" die Formkurve in das empfangene Spektrum ein
        /// </summary>
        /// <param name="fftSize">Size of the FFT.</param>
        /// <param name="data">The audio data.</param>
        /// <param name="sampleRate">The sample rate.</param>
        /// <param name="s">The spectrum vaues.</param>
        private unsafe void DoShape(int fftSize, double* data, int sampleRate, float[] s)
        {
            int fs2 = fftSize / 2;
            for (int i = 0; i < fs2; i++)
            {
                // Scaling the real and imaginary parts by the same gain changes the magnitude and
                // keeps the phase.
                double gain = s[i];
                data[2 * i] *= gain;
                data[2 * i + 1] *= gain;
            }
        }

        private unsafe void BandLimit(int fftSize, double* data, int sampleRate)
        {
            int fs2 = fftSize / 2;
            // mf is the first bin of the lowest kept band and eb is the last bin of the highest
            // kept band.
            int mf = GetLowerFreqBinIdx(MinimumBand, fftSize, sampleRate);
            int eb = GetUpperFreqBinIdx(MaximumBand, fftSize, sampleRate);

            // The ramp widths are 10% (SMOOTH) of the lowest and highest band widths in bins. For
            // example, a band 100 bins wide gives a 10-bin ramp.
            int sm = (int)((GetUpperFreqBinIdx(MinimumBand, fftSize, sampleRate) - mf) * SMOOTH);
            int se = (int)((eb - GetLowerFreqBinIdx(MaximumBand, fftSize, sampleRate)) * SMOOTH);

            // left
            for (int i = 0; i < Math.Max(0, mf - sm); i++)
            {
                data[i * 2] = 0.0;
                data[i * 2 + 1] = 0.0;
            }

            // A raised-cosine ramp rises from 0 at mf - sm toward 1 at mf, so the cut is soft
            // rather than abrupt.
            double fm = Math.PI / sm;
            for (int i = Math.Max(0, mf - sm); i < mf; i++)
            {
                double cm = 0.5 - 0.5 * Math.Cos(fm * (i - (mf - sm)));
                data[i * 2] *= cm;
                data[i * 2 + 1] *= cm;
            }

            // right
            fm = Math.PI / se;
            // This mirrors the lower ramp. It falls from near 1 at eb to 0 at eb + se, clipped to
            // the Nyquist bin. Bins above it are zeroed.
            for (int i = eb; i < Math.Min(fs2, eb + se); i++)
            {
                double cm = 0.5 - 0.5 * Math.Cos(fm * (eb + se - i));
                data[i * 2] *= cm;
                data[i * 2 + 1] *= cm;
            }
            for (int i = Math.Min(fs2, eb + se); i < fs2; i++)
            {
                data[i * 2] = 0.0;
                data[i * 2 + 1] = 0.0;
            }
        }

        /// <summary>
        /// Logarithmische Glättung
        /// </summary>
        /// <param name="fftSize">Size of the FFT.</param>
        /// <param name="data">The audio data.</param>
        /// <param name="sampleRate">The sample rate.</param>
        private unsafe void PSmooth(int fftSize, double* data, int sampleRate)
        {
            // A value of 0 means no smoothing. Any other value indexes octaveFractions, so it must
            // be between 1 and 8.
            if (PSmoothing == 0)
            {
                return;
            }

            long k;
            long m;

            // Because 10^0.3 ≈ 2, pf ≈ 2^(1/(2N)) for a 1/N-octave window, giving a window of
            // freq/pf to freq*pf. For example, N = 3 gives pf ≈ 1.122.
            double pf = Math.Pow(10, 0.3 / ((2 * octaveFractions[PSmoothing])));
            double BINS = 2 * (fftSize / 2 - 1);
            double BINS2SR = BINS / sampleRate;

            // The results go to a separate buffer so that every window reads unsmoothed
            // neighbours. The buffer is fftSize doubles, which matches the interleaved spectrum.
            double* data1 = (double*)(IntPtr)System.Runtime.InteropServices.Marshal.AllocHGlobal(fftSize * 8);
            if ((IntPtr)data1 != IntPtr.Zero)
            {
                for (k = 0; k < fftSize / 2; k++)
                {
                    double freq = k * sampleRate / BINS;
                    // The window starts at bin 1 or higher, so the DC bin never feeds the average.
                    // It is clamped to the last bin below fftSize/2.
                    int iglow = (int)Math.Max(Math.Round(freq / pf * BINS2SR), 1);
                    int ighigh = (int)Math.Max(Math.Round(freq * pf * BINS2SR), iglow);
                    ighigh = Math.Min(ighigh, fftSize / 2 - 1);
                    double norm = 0;
                    for (m = iglow; m <= ighigh; m++)
                    {
                        double sq = data[2 * m] * data[2 * m] + data[2 * m + 1] * data[2 * m + 1];
                        norm += sq;
                    }
                    double sqrNormal = data[2 * k] * data[2 * k] + data[2 * k + 1] * data[2 * k + 1];
                    double factor = 1;
                    // Each bin is scaled so its power equals the mean power of its window, and its
                    // phase is kept. Near-silent bins keep a factor of 1.
                    if (sqrNormal > double.Epsilon)
                    {
                        double sr = norm / ((ighigh - iglow) + 1);
                        factor = Math.Sqrt(sr / sqrNormal);
                    }

                    *(data1 + (2 * k)) = factor * data[2 * k];
                    *(data1 + (2 * k + 1)) = factor * data[2 * k + 1];
                }

                // shift input buffer
                for (m = 0; m < fftSize; m++)
                {
                    *(data + m) = *(data1 + m);
                }

                // free memory from input data buffer
                System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)data1);
            }
        }

        /// <summary>
        /// Constant Bandwith Geglättet
        /// </summary>
        /// <param name="fftSize">Size of the FFT.</param>
        /// <param name="data">The audio data.</param>
        /// <param name="sampleRate">The sample rate.</param>
        private unsafe void CBWSmooth(int fftSize, double* data, int sampleRate)
        {
            if (CSmoothing <= 0)
            {
                return;
            }

            long k;
            long m;
            int w;

            // w is the window width in bins for CSmoothing Hz. For example, fftSize 65536 at 48000
            // Hz with 5 Hz gives w = 6, which is ±3 bins.
            w = (int)(((double)fftSize * CSmoothing) / sampleRate);

            double* data1 = (double*)(IntPtr)System.Runtime.InteropServices.Marshal.AllocHGlobal(fftSize * 8);
            if ((IntPtr)data1 != IntPtr.Zero)
            {
                for (k = 0; k < fftSize / 2; k++)
                {
                    // As in PSmooth, the window starts at bin 1 and ends at fftSize/2 - 1.
                    int iglow = (int)Math.Max(k - (int)(w / 2), 1);
                    int ighigh = (int)Math.Max(k + (int)(w / 2), iglow);
                    ighigh = Math.Min(ighigh, fftSize / 2 - 1);
                    double norm = 0;
                    for (m = iglow; m <= ighigh; m++)
                    {
                        double sq = data[2 * m] * data[2 * m] + data[2 * m + 1] * data[2 * m + 1];
                        norm += sq;
                    }
                    double sqrNormal = data[2 * k] * data[2 * k] + data[2 * k + 1] * data[2 * k + 1];
                    double factor = 1;
                    if (sqrNormal > double.Epsilon)
                    {
                        double sr = norm / ((ighigh - iglow) + 1);
                        factor = Math.Sqrt(sr / sqrNormal);
                    }

                    *(data1 + (2 * k)) = factor * data[2 * k];
                    *(data1 + (2 * k + 1)) = factor * data[2 * k + 1];
                }

                // shift input buffer
                for (m = 0; m < fftSize; m++)
                {
                    *(data + m) = *(data1 + m);
                }

                // free memory from input data buffer
                System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)data1);
            }
        }

        /// <summary>
        /// Berechnet den FFT-Bin-Index der unteren Grenzfrequenz des Filters
        /// </summary>
        /// <param name="f">The filter.</param>
        /// <param name="fftSize">Size of the FFT.</param>
        /// <param name="sampleRate">The sample rate.</param>
        /// <returns></returns>
        private int GetLowerFreqBinIdx(FilterId f, int fftSize, int sampleRate)
        {
            float freq = FilterSupport.GetLowerFrequency(f);
            // Bin index = freq * fftSize / sampleRate. For example, 1000 Hz with fftSize 65536 at
            // 48000 Hz gives bin 1365.
            return (int)(((fftSize / 2) * 2.0 * freq) / sampleRate);
        }

        /// <summary>
        /// Berechnet den FFT-Bin-Index der oberen Grenzfrequenz des höchsten gültigen Filters
        /// </summary>
        /// <param name="f">The filter.</param>
        /// <param name="fftSize">Size of the FFT.</param>
        /// <param name="sampleRate">The sample rate.</param>
        /// <returns></returns>
        private int GetUpperFreqBinIdx(FilterId f, int fftSize, int sampleRate)
        {
            // This steps down to the highest filter valid at this sample rate, so the upper edge
            // stays below Nyquist. It relies on some lower filter being valid.
            for (; !FilterSupport.IsValidFilter(f, sampleRate); f--) ;
            float freq = FilterSupport.GetUpperFrequency(f);
            return (int)(((fftSize / 2) * 2.0 * freq) / sampleRate);
        }

        /// <summary>
        /// Lädt alle Werte aus der Registry-Tabelle
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                CBWSmoothing = Settings.Settings.Instance().ReadSetting("SFDCBWSmoothing", false);
                CSmoothing = Settings.Settings.Instance().ReadSetting("SFDCSmoothing", 5);
                PSmoothing = Settings.Settings.Instance().ReadSetting("SFDPSmoothing", (int)6);
                Bandlimited = Settings.Settings.Instance().ReadSetting("SFDBandlimited", true);
                MinimumBand = Settings.Settings.Instance().ReadSetting("SFDMinimumBand", FilterId.ID_18000_Hz);
                // The default upper band depends on the sample rate of the source, so it is read
                // per instance.
                MaximumBand = Settings.Settings.Instance().ReadSetting("SFDMaximumBand", FilterSupport.GetMaxValidOctave(audioSource.SampleRate));
                this.Shape = new Shape("newShape");
                // An empty stored shape leaves the curve with no points, which means flat, unity
                // gain.
                this.Shape.Decode(Settings.Settings.Instance().ReadSetting("SFDShape", string.Empty));

                InvertSpectrum = Settings.Settings.Instance().ReadSetting("SFDInvertSpectrum", true);
                IsNormalized = Settings.Settings.Instance().ReadSetting("SFDIsNormalized", true);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Speichert alle relevanten Parameter in der Registrierungstabelle
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                Settings.Settings.Instance().WriteSetting("SFDCBWSmoothing", CBWSmoothing);
                Settings.Settings.Instance().WriteSetting("SFDCSmoothing", CSmoothing);
                Settings.Settings.Instance().WriteSetting("SFDPSmoothing", PSmoothing);
                Settings.Settings.Instance().WriteSetting("SFDBandlimited", Bandlimited);
                Settings.Settings.Instance().WriteSetting("SFDMinimumBand", MinimumBand.ToString());
                Settings.Settings.Instance().WriteSetting("SFDMaximumBand", MaximumBand.ToString());
                Settings.Settings.Instance().WriteSetting("SFDShape", this.Shape.Encode());
                Settings.Settings.Instance().WriteSetting("SFDInvertSpectrum", InvertSpectrum);
                Settings.Settings.Instance().WriteSetting("SFDIsNormalized", IsNormalized);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// The gain rises by limdB per doubling of (bin index + 1). It is normalised so the bin at
        /// 1000 Hz has a gain of exactly 1.
        /// </summary>
        private unsafe void Lim(int fftSize, double* data, int sampleRate, float limdB)
        {
            // c) calculate required gain to maintain level at 1kHz:
            //    treat a 0dBFS signal with constant spectrum of 1000Hz
            //       and represent it in in terms of the full spectrum
            //       this is our 0dB reference level at 1kHz
            //    pyramidic shape on a logarithmic frequency scale:
            int index = (int)(((fftSize / 2) * 2.0 * 1000) / sampleRate);
            double refdB = Math.Pow(10, limdB / 20.0);
            double refLeveldB = Math.Pow(10, limdB * Math.Log(index + 1) / (20 * Math.Log(2)));

            for (int i = 0; i < fftSize / 2; i++)
            {
                double currentForm = Math.Pow(10, (limdB * Math.Log(i + 1)) / (20 * Math.Log(2)));
                double gain = currentForm / refLeveldB;

                *(data + 2 * i) *= gain;
                *(data + 2 * i + 1) *= gain;
            }
        }

        #region IDisposable Support
        /// <summary>
        /// Führt anwendungsspezifische Aufgaben durch, die mit dem Freigeben, Zurückgeben oder Zurücksetzen von nicht verwalteten Ressourcen zusammenhängen.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> verwaltete Ressourcen werden freigegeben.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposeValue)
            {
                if (disposing)
                {
                    if (eqForm != null)
                    {

                        eqForm.Dispose();
                        eqForm = null;
                    }
                }

                disposeValue = true;
            }
        }

        // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
        /// <summary>
        /// Führt anwendungsspezifische Aufgaben durch, die mit dem Freigeben, Zurückgeben oder Zurücksetzen von nicht verwalteten Ressourcen zusammenhängen.
        /// </summary>
        public void Dispose()
        {
            // Ändern Sie diesen Code nicht. Fügen Sie Bereinigungscode in Dispose(bool disposing) weiter oben ein.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
