using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Domain;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using PrideRia.Services.UI;
using Xunit;
using Settings = PrideRia.App.Settings.Settings;

namespace PrideRia.Parameters.Tests
{
    /// <summary>
    /// The parameter table's and the export's calculations on impulse responses the tests write as
    /// wave files and open as the program does (Waves), in the program's unlicensed mode: the
    /// table then computes its one demo band (FilterId.HighPass, 2 kHz), which the reverberation
    /// and speech caches serve.
    /// </summary>
    public class ParameterTableTests : IDisposable
    {
        private const int Rate = 48000;

        private readonly string dir = Path.Combine(Path.GetTempPath(), "prideria-par-" + Guid.NewGuid().ToString("N"));

        public ParameterTableTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Noise whose energy falls 60 dB per second (T = 1 s). By hand, for an energy decay
        /// e^(-13.8 t): T20 = T30 = EDT = 1 s; D50 = 1 - e^(-0.69) = 0.50; C50 = 10 lg(e^0.69 - 1)
        /// = 0 dB; C80 = 10 lg(e^1.105 - 1) = 3.05 dB; the modulation transfer m(F) = 1 / sqrt(1 +
        /// (2 pi F T / 13.8)^2) over the 14 STI frequencies gives STI = 0.59 in every band.
        /// </summary>
        [Fact]
        public void TheTableOfAResponseWithA1SecondDecayHoldsItsParameters()
        {
            string file = WriteDecay("decay.wav", 1.5);
            FilterId band = FilterId.HighPass;
            int dialogs = RunClosingDialogs(() =>
            {
                clsWave wave = Waves.Instance().LoadWave(file);
                Assert.True(wave.Valid);

                // The table: each row's parameter from the factory, calculated for its band.
                Func<ParamType, FilterId, double> table = (type, filter) =>
                {
                    Parameter parameter = ParameterFactory.Instance().Create(type, wave.AudioFile);
                    parameter.CalculateAsync(filter, CancellationToken.None, null).Wait();
                    Assert.True(parameter.IsValueValid(0, filter), type.ToString());
                    return parameter.GetValue(0, filter);
                };
                Assert.InRange(table(ParamType.PAR_EDT, band), 0.9, 1.1);
                Assert.InRange(table(ParamType.PAR_D50, band), 0.45, 0.55);
                Assert.InRange(table(ParamType.PAR_STIMALE, FilterId.NOV), 0.56, 0.62);

                // The export: clsParams on the open file, per band.
                var parameters = new clsParams();
                parameters.FileName = file;
                parameters.Attach();
                Func<ParamType, float> export = type =>
                {
                    parameters.CalcParametersAsync(type, band, CancellationToken.None, null).Wait();
                    Assert.True(parameters.Valid(type, 0, band), type.ToString());
                    return parameters.Value(type, 0, band);
                };
                Assert.InRange(export(ParamType.PAR_T20), 0.95, 1.05);
                Assert.InRange(export(ParamType.PAR_T30), 0.95, 1.05);
                Assert.InRange(export(ParamType.PAR_C50), -1.0, 1.0);
                Assert.InRange(export(ParamType.PAR_C80), 2.0, 4.0);
                parameters.Detach();
            });
            Assert.Equal(0, dialogs);
        }

        /// <summary>
        /// The impulse length of a band (its limit from the reverberation cache) is the same whether
        /// the band is calculated alone or with all octave bands, and each value is shown with its
        /// parameter's decimals (T30: three).
        /// </summary>
        [Fact]
        public void EachBandKeepsItsOwnImpulseLengthAndValuesShowTheirDecimals()
        {
            string file = WriteDecay("irlength.wav", 1.5);
            FilterId band = FilterId.HighPass;
            RunClosingDialogs(() =>
            {
                Parameter length = ParameterFactory.Instance().Create(ParamType.PAR_IRLENGTH, Waves.Instance().LoadWave(file).AudioFile);
                length.CalculateAsync(BandWidthType.Fractional, CancellationToken.None, null).Wait();
                double withAllBands = length.GetValue(0, band);
                length.CalculateAsync(band, CancellationToken.None, null).Wait();
                Assert.InRange(length.GetValue(0, band), 1, Rate * 2);
                Assert.Equal(length.GetValue(0, band), withAllBands);
            });
            Assert.Equal(1.234.ToString("0.000"), ParamSupport.ApplyParamFormat(1.234, ParamType.PAR_T30));
        }

        /// <summary>
        /// A response of 40 ms cannot be evaluated: the reverberation calculation reports its error
        /// (one dialog) and the table's reverberation rows stay invalid.
        /// </summary>
        [Fact]
        public void AResponseTooShortIsReportedAndLeavesNoReverberationValue()
        {
            string file = WriteDecay("short.wav", 0.04);
            FilterId band = FilterId.HighPass;
            int dialogs = RunClosingDialogs(() =>
            {
                clsWave wave = Waves.Instance().LoadWave(file);
                foreach (ParamType type in new[] { ParamType.PAR_EDT, ParamType.PAR_T20, ParamType.PAR_T30 })
                {
                    Parameter parameter = ParameterFactory.Instance().Create(type, wave.AudioFile);
                    parameter.CalculateAsync(band, CancellationToken.None, null).Wait();
                    Assert.False(parameter.IsValueValid(0, band), type.ToString());
                }
            });
            Assert.Equal(1, dialogs);
        }

        /// <summary>
        /// The export dialog copies each checked parameter as one clipboard row of the ten octave
        /// bands 31.5 Hz..16 kHz; in the unlicensed mode only the demo band (2 kHz, the seventh)
        /// holds a value, the others are empty cells.
        /// </summary>
        [Fact]
        public void TheExportCopiesTheCheckedParametersPerBandToTheClipboard()
        {
            string file = WriteDecay("export.wav", 1.5);
            StartAsTheProgram();
            string copied = null;
            var closed = new ManualResetEventSlim();
            Ui.Invoke(new Action(() =>
            {
                clsWave wave = Waves.Instance().LoadWave(file);
                var form = new ParamExportForm(wave.Key);
                var closer = new System.Windows.Forms.Timer { Interval = 200 };
                closer.Tick += (sender, e) =>
                {
                    foreach (Form open in EnumerateForms())
                        if (open != form && open != Ui && open.Visible)
                            open.Close();
                };
                form.Shown += (sender, e) =>
                {
                    for (int item = 0; item < form.ParamList.Items.Count; item++)
                        form.ParamList.SetItemChecked(item, ((ListItemEx<short>)form.ParamList.Items[item]).ItemData == (short)ParamType.PAR_T30);
                    closer.Start();
                    form.CopyButton.PerformClick();
                };
                form.FormClosed += (sender, e) =>
                {
                    closer.Dispose();
                    copied = Clipboard.GetText();
                    closed.Set();
                };
                Clipboard.Clear();
                form.Show();
            }));
            Assert.True(closed.Wait(TimeSpan.FromMinutes(2)), "the export did not end");

            string[] cells = copied.TrimEnd('\r', '\n').Split('\t');
            Assert.Equal(11, cells.Length);
            Assert.Equal(ResourceStrings.GetString(-782364499), cells[0]);
            for (int cell = 1; cell <= 10; cell++)
            {
                if (cell == 7)
                    Assert.InRange(double.Parse(cells[cell]), 0.95, 1.05);
                else
                    Assert.Equal(string.Empty, cells[cell]);
            }
        }

        /// <summary>
        /// The electroacoustic rows of test-tone recordings (1 s, 16 bit). A 1 kHz sine of
        /// amplitude A: crest factor 20 lg √2 = 3.01 dB, no harmonics. With 2nd and 3rd harmonics
        /// of A/100 and A/200: THD = 10 lg(0.01² + 0.005²) = -39.03 dB, THD+N the same over the
        /// 16-bit noise, SFDR = 40 dB (the 2nd harmonic). 60 Hz and 7 kHz at 4:1 (SMPTE) with
        /// sidebands at 7 kHz ± 60 Hz of 1/100 of the 7 kHz tone: IMD = 10 lg(2 · 0.01²) = -37.0 dB.
        /// </summary>
        [Fact]
        public void TheElectroacousticRowsOfTestTonesHoldTheirRatios()
        {
            string pure = WriteTone("sine.wav", t => 0.5 * Math.Sin(2 * Math.PI * 1000 * t));
            string harmonics = WriteTone("thd.wav", t => 0.5 * (Math.Sin(2 * Math.PI * 1000 * t) + 0.01 * Math.Sin(2 * Math.PI * 2000 * t) + 0.005 * Math.Sin(2 * Math.PI * 3000 * t)));
            string twoTones = WriteTone("imd.wav", t => 0.4 * Math.Sin(2 * Math.PI * 60 * t) + 0.1 * Math.Sin(2 * Math.PI * 7000 * t)
                + 0.001 * Math.Sin(2 * Math.PI * 6940 * t) + 0.001 * Math.Sin(2 * Math.PI * 7060 * t));
            int dialogs = RunClosingDialogs(() =>
            {
                Func<string, ParamType, double> row = (file, type) =>
                {
                    Parameter parameter = ParameterFactory.Instance().Create(type, Waves.Instance().LoadWave(file).AudioFile);
                    parameter.CalculateAsync(FilterId.NOV, CancellationToken.None, null).Wait();
                    return parameter.IsValueValid(0, FilterId.NOV) ? parameter.GetValue(0, FilterId.NOV) : double.NaN;
                };
                Assert.InRange(row(pure, ParamType.PAR_CF), 2.99, 3.03);
                Assert.InRange(row(pure, ParamType.PAR_THD), -200, -90);
                Assert.InRange(row(harmonics, ParamType.PAR_THD), -39.13, -38.93);
                Assert.InRange(row(harmonics, ParamType.PAR_THDN), -39.13, -38.93);
                Assert.InRange(row(harmonics, ParamType.PAR_SFDR), 39.9, 40.1);
                Assert.InRange(row(twoTones, ParamType.PAR_IMD), -37.1, -36.9);
            });
            Assert.Equal(0, dialogs);
        }

        /// <summary>
        /// The STIPA row measured from the response (PAR_STIPA_MN) takes each octave's modulation
        /// transfer at its two STIPA frequencies: for the 1 s decay m(F) = 1 / sqrt(1 + (2 pi F /
        /// 13.8)^2), e.g. m(0.63 Hz) = 0.96 and m(12.5 Hz) = 0.17. By hand, the band indices
        /// (125 Hz..8 kHz) 0.530, 0.639, 0.753, 0.482, 0.586, 0.693, 0.435 weighted as the
        /// parameter weighs them give STIPA = 0.593 (the band filters and the noise take off a
        /// little). The file holds no speech levels (not set).
        /// </summary>
        [Fact]
        public void TheStipaOfAResponseWithA1SecondDecayComesFromItsModulationTransfer()
        {
            string file = WriteDecay("stipa.wav", 1.5);
            int dialogs = RunClosingDialogs(() =>
            {
                AudioFile af = Waves.Instance().LoadWave(file).AudioFile;
                Parameter parameter = ParameterFactory.Instance().Create(ParamType.PAR_STIPA_MN, af);
                parameter.CalculateAsync(FilterId.NOV, CancellationToken.None, null).Wait();
                Assert.True(parameter.IsValueValid(0, FilterId.NOV));
                Assert.InRange(parameter.GetValue(0, FilterId.NOV), 0.56, 0.62);
            });
            Assert.Equal(0, dialogs);
        }

        /// <summary>
        /// LCeq sums the C-weighted third-octave levels from 25 Hz, where the weighting table
        /// starts: for a 1 kHz tone (0 dB C-weighting) it is the tone's level.
        /// </summary>
        [Fact]
        public void TheCWeightedLevelOfA1kHzToneIsItsLevel()
        {
            string file = WriteTone("lceq.wav", t => 0.5 * Math.Sin(2 * Math.PI * 1000 * t));
            int dialogs = RunClosingDialogs(() =>
            {
                AudioFile af = Waves.Instance().LoadWave(file).AudioFile;
                af.CalType = AudioFile.CalibrationType.CT_REF;
                Parameter parameter = ParameterFactory.Instance().Create(ParamType.PAR_LCEQ, af);
                parameter.CalculateAsync(FilterId.NOV, CancellationToken.None, null).Wait();
                Assert.True(parameter.IsValueValid(0, FilterId.NOV));
                Assert.InRange(parameter.GetValue(0, FilterId.NOV), Iso3382.CalcSPL(af, 0, FilterId.NOV) - 0.2, Iso3382.CalcSPL(af, 0, FilterId.NOV) + 0.2);
            });
            Assert.Equal(0, dialogs);
        }

        /// <summary>
        /// The open-plan office rows of a group: r_P is the distance at which the group's fitted
        /// speech transmission index falls to 0.2, so the table and the export name it a privacy
        /// distance in metres, as its neighbour r_D (the distance at 0.5) is in metres.
        /// </summary>
        [Fact]
        public void ThePrivacyDistanceIsNamedAndShownAsADistanceInMetres()
        {
            StartAsTheProgram();
            Assert.Equal(ParamSupport.GetParamUnits(ParamType.PAR_RD), ParamSupport.GetParamUnits(ParamType.PAR_RP));
            Assert.Equal("Privacy distance", ParamSupport.GetParamTextLong(ParamType.PAR_RP));
        }

        /// <summary>
        /// Runs a calculation as the program does, on a worker, with the program's settings pushed
        /// to the core first; the modal dialogs it opens are closed and counted.
        /// </summary>
        private static int RunClosingDialogs(Action calculation)
        {
            StartAsTheProgram();
            var closed = new HashSet<Form>();
            Task run = Task.Run(calculation);
            DateTime end = DateTime.Now.AddMinutes(2);
            while (!run.IsCompleted && DateTime.Now < end)
            {
                Thread.Sleep(200);
                foreach (Form form in EnumerateForms())
                {
                    if (form != Ui && form.Visible && closed.Add(form))
                        form.BeginInvoke(new Action(form.Close));
                }
            }
            Assert.True(run.IsCompleted, "the calculation did not end");
            run.GetAwaiter().GetResult();
            return closed.Count;
        }

        /// <summary>The program's UI thread.</summary>
        private static readonly Form Ui = TestUi.Form;

        /// <summary>
        /// The settings store the program makes on its first start, the settings pushed to the
        /// core (as the program's start does), and the UI thread.
        /// </summary>
        private static void StartAsTheProgram()
        {
            Assert.NotNull(Ui);
            SettingsStore.Ensure();
            Settings.Instance();
        }

        private static IEnumerable<Form> EnumerateForms()
        {
            var forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
                forms.Add(form);
            return forms;
        }

        /// <summary>16-bit mono PCM: one second of signal(t), full scale 1.</summary>
        private string WriteTone(string name, Func<double, double> signal)
        {
            string path = Path.Combine(dir, name);
            TestWave.WritePcm16(path, Rate, 1, Rate, (frame, channel) => (short)Math.Round(32767 * signal(frame / (double)Rate)));
            return path;
        }

        /// <summary>16-bit mono PCM: 50 ms of silence, then Gaussian noise whose energy falls 60 dB per second.</summary>
        private string WriteDecay(string name, double seconds)
        {
            var random = new Random(7);
            int silence = Rate / 20;
            int count = silence + (int)(seconds * Rate);
            var samples = new double[count];
            double peak = 0;
            for (int n = silence; n < count; n++)
            {
                double gauss = Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
                samples[n] = gauss * Math.Exp(-3 * Math.Log(10) * (n - silence) / (double)Rate);
                peak = Math.Max(peak, Math.Abs(samples[n]));
            }
            string path = Path.Combine(dir, name);
            TestWave.WritePcm16(path, Rate, 1, count, (frame, channel) => (short)Math.Round(samples[frame] / peak * 30000));
            return path;
        }
    }
}
