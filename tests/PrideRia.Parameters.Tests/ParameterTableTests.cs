using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Domain;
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

        /// <summary>
        /// The program's UI thread: a hidden form pumping on an STA thread that is the first to
        /// use WinForms, so that awaits in forms resume on it as they do in the program.
        /// </summary>
        private static readonly Form Ui = StartUi();

        private static Form StartUi()
        {
            Form ui = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                ui = new Form { ShowInTaskbar = false, Opacity = 0 };
                ui.Load += (sender, e) => ready.Set();
                Application.Run(ui);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            return ui;
        }

        /// <summary>
        /// The settings store the program makes on its first start, the settings pushed to the
        /// core (as the program's start does), and the UI thread.
        /// </summary>
        private static void StartAsTheProgram()
        {
            string store = PathUtil.GetUserDataPath() + Resources2.StringResource325();
            if (!File.Exists(store))
                File.WriteAllText(store, "<?xml version=\"1.0\"?><TopNode> </TopNode>");
            Settings.Instance();
            Assert.NotNull(Ui);
        }

        private static IEnumerable<Form> EnumerateForms()
        {
            var forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
                forms.Add(form);
            return forms;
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
