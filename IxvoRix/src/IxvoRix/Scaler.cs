using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace IxvoRix
{
	/// <summary>
	/// Scaler class encapsulates all the variables and members needed
	/// to scale waveforms inside a thread. Scaling is done by calling
	/// ScaleWave(), the started thread can be observed with ScaleStatus()
	/// </summary>
	public partial class Scaler : IDisposable
	{
		public unsafe Scaler()
		{
			_scaleFile = null;
		}

		private void ReleaseResources()
		{
		}

		public unsafe short ScaleWave(string tempName)
		{
			// Progress and result are reset before the thread exists, so a ScaleStatus call right
			// after start never reports the previous run.
			_scaleProgress = 0.0F;
			_scaleResult = 0;

			// One extra byte leaves room for the terminating null written by strncpy_s.
			int bufLen = tempName.Length + 1;
			_scaleFile = (sbyte*) Module1.@new((uint) bufLen);
			IntPtr managedFile = Marshal.StringToCoTaskMemAnsi(tempName);
			// Copies the ANSI form of the name into a native buffer that the worker thread reads;
			// the temporary COM copy is freed on the next line, so only _scaleFile outlives this
			// call.
			Module1.strncpy_s(_scaleFile, (uint) bufLen, (sbyte*) managedFile.ToPointer(), uint.MaxValue);
			Marshal.FreeCoTaskMem(managedFile);

			// Cleared before the thread starts, so an abort left over from an earlier run does not
			// stop the new one at once.
			_scaleAbort = false;

			// Algorithm 0 and 1 pick fixed variants; every other value, negative ones included,
			// runs ScaleThreadExp.
			switch (Algorithm)
			{
				case 0:
					_thread = new Thread(ScaleThreadIso);
					break;
				case 1:
					_thread = new Thread(ScaleThreadOld);
					break;
				default:
					_thread = new Thread(ScaleThreadExp);
					break;
			}
			_thread.Start();

			GC.KeepAlive(this);
			return 0;
		}

		/// <summary>
		/// Each poll overwrites the abort flag, so the caller must keep passing true for as long as
		/// it wants the run stopped.
		/// </summary>
		public short ScaleStatus([MarshalAs(UnmanagedType.U1)] bool abort, ref float percent)
		{
			_scaleAbort = abort;
			percent = _scaleProgress;
			return _scaleResult;
		}

		public float ScaleFactor { get => _scaleFactor;
			set => _scaleFactor = value;
		}

		public float ModelTemp { get => _modelTemperature;
			set => _modelTemperature = value;
		}

		public float ModelHumidity { get => _modelHumidity;
			set => _modelHumidity = value;
		}

		public float ModelPressure { get => _modelPressure;
			set => _modelPressure = value;
		}

		public float ActualTemp { get => _actualTemperature;
			set => _actualTemperature = value;
		}

		public float ActualHumidity { get => _actualHumidity;
			set => _actualHumidity = value;
		}

		public float ActualPressure { get => _actualPressure;
			set => _actualPressure = value;
		}

		public bool Absorption {
			[return: MarshalAs(UnmanagedType.U1)]
			get => _absorption;
			[param: MarshalAs(UnmanagedType.U1)]
			set => _absorption = value;
		}

		public bool ModelOverride {
			[return: MarshalAs(UnmanagedType.U1)]
			get => _modelOverride;
			[param: MarshalAs(UnmanagedType.U1)]
			set => _modelOverride = value;
		}

		public short Algorithm { get => _algorithm;
			set => _algorithm = value;
		}

		public bool Octaves {
			[return: MarshalAs(UnmanagedType.U1)]
			get => _octaves;
			[param: MarshalAs(UnmanagedType.U1)]
			set => _octaves = value;
		}

		private const double MAX_SCALE = 1000000.0;

		private int CalcIrLength(float ScaleFactor, short Channel, FilterId FilterIndex, AudioFile af)
		{
			int sampleRate = af.SampleRate;
			// Scales the sample rate by the inverse factor, e.g. 48000 Hz with ScaleFactor 2 gives
			// 24000 Hz, so the reverberation is measured as if time were stretched.
			int scaledRate = Module1.RoundToInt((float) sampleRate / (double) ScaleFactor);
			af.SampleRate = scaledRate;
			RevTimeDef revTimeDef = new RevTimeDef();
			revTimeDef.Initialize();
			RevTime.CalcRT(Channel, af, FilterIndex, revTimeDef);
			RevTime.CalcNinf(af, revTimeDef);
			int ninf = revTimeDef.Ninf;
			// The caller's sample rate is put back so the shared AudioFile keeps its original rate
			// after the estimate.
			af.SampleRate = sampleRate;

			GC.KeepAlive(this);

			return ninf;
		}

		private double CalcRev(float ScaleFactor, short Channel, FilterId FilterIndex, AudioFile af)
		{
			int sampleRate = af.SampleRate;
			int scaledRate = Module1.RoundToInt((float) sampleRate / (double) ScaleFactor);
			af.SampleRate = scaledRate;
			RevTimeDef revTimeDef = new RevTimeDef();
			revTimeDef.Initialize();
			RevTime.CalcRT(Channel, af, FilterIndex, revTimeDef);
			// Same temporary rate swap as CalcIrLength, but this returns the chosen reverberation
			// time instead of the length.
			double bestRevTime = RevTime.GetBestRevTime(revTimeDef);
			af.SampleRate = sampleRate;
			GC.KeepAlive(this);

			return bestRevTime;
		}

		unsafe private float _scaleProgress;

		unsafe private short _scaleResult;

		unsafe private sbyte* _scaleFile;

		unsafe private bool _scaleAbort;

		unsafe private float _scaleFactor;

		unsafe private float _modelTemperature;

		unsafe private float _modelHumidity;

		unsafe private float _modelPressure;

		unsafe private float _actualTemperature;

		unsafe private float _actualHumidity;

		unsafe private float _actualPressure;

		unsafe private bool _absorption;

		unsafe private bool _modelOverride;

		unsafe private short _algorithm;

		unsafe private bool _octaves;

		private Thread _thread;

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseResources();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
		/// <summary>Air absorption of ISO 9613-1 for both the model and the full scale.</summary>
		private void ScaleThreadIso() => ScaleThread(IsoAbsorption, false);

		/// <summary>
		/// The older estimate of air absorption, m = 5.5e-4 (50 / h) (f / 1000)^1.7 per metre,
		/// which knows the humidity only.
		/// </summary>
		private void ScaleThreadOld() => ScaleThread((f, t, h, p) => 5.5e-4 * (50.0 / Math.Max(h, 1.0)) * Math.Pow(f / 1000.0, 1.7), false);

		/// <summary>
		/// ISO 9613-1 as ScaleThreadIso, taken through each band's reverberation time: the band
		/// gets the decay of the full-scale room, made at most free of decay.
		/// </summary>
		private void ScaleThreadExp() => ScaleThread(IsoAbsorption, true);

		/// <summary>
		/// Reads the file, and with Absorption set gives each full-scale band (octaves or third
		/// octaves at the sample rate divided by ScaleFactor) an exponential gain that trades the
		/// model's air absorption at ScaleFactor times the band's frequency for the full scale's at
		/// the band's frequency, held from the band's IR length on and at most MAX_SCALE; then
		/// writes the file back with its sample rate divided by ScaleFactor. The model's air is the file's unless ModelOverride is set. Progress runs
		/// from 0 and turns negative once the result is set.
		/// </summary>
		private unsafe void ScaleThread(Func<double, double, double, double, double> absorption, bool throughReverb)
		{
			short result = 0;
			using (AudioFile af = new AudioFile())
			{
				result = af.Load(new string(_scaleFile));
				float modelTemp = _modelOverride ? _modelTemperature : af.Temperature;
				float modelHumidity = _modelOverride ? _modelHumidity : af.Humidity;
				float modelPressure = _modelOverride ? _modelPressure : af.Pressure;
				FilterId first = _octaves ? FilterId.Octave16 : FilterId.Terts12;
				FilterId last = _octaves ? FilterId.Octave16k : FilterId.Terts16k;
				int rate = af.SampleRate;
				int scaledRate = Module1.RoundToInt(rate / (double)_scaleFactor);
				for (short channel = 0; result == 0 && _absorption && channel < af.Channels && !_scaleAbort; channel++)
				{
					double[] sum = new double[af.SampleCount];
					for (FilterId band = first; band <= last && !_scaleAbort; band++)
					{
						_scaleProgress = 100f * (channel * (last - first + 1) + (band - first)) / (af.Channels * (last - first + 1));
						double fc = Module1.BandCentreFrequency(band, (uint)scaledRate);
						if (fc <= 0.0)
							continue;
						// Amplitude growth per model second: half the difference of the energy losses.
						double modelLoss = absorption(fc * _scaleFactor, modelTemp, modelHumidity, modelPressure) * SoundSpeed(modelTemp);
						double fullLoss = absorption(fc, _actualTemperature, _actualHumidity, _actualPressure) * SoundSpeed(_actualTemperature) * _scaleFactor;
						double growth = 0.5 * (modelLoss - fullLoss);
						if (throughReverb)
						{
							// 1/T' = 1/T - (model - full loss) / 13.8 in model seconds, 1/T' no less than 0.
							double decay = 13.8 / Math.Max(1e-6, CalcRev(_scaleFactor, channel, band, af) / _scaleFactor);
							growth = 0.5 * Math.Min(modelLoss - fullLoss, decay);
						}
						int length = Math.Min(af.SampleCount, CalcIrLength(_scaleFactor, channel, band, af));
						// The band's filter at the scaled rate is the model's band on the same samples.
						af.SampleRate = scaledRate;
						double[] x = Iso3382.BandData(af, channel, band);
						af.SampleRate = rate;
						for (int n = 0; n < x.Length; n++)
							sum[n] += x[n] * Math.Min(MAX_SCALE, Math.Exp(growth * Math.Min(n, Math.Max(length, 0)) / rate));
					}
					af.set_Data(channel, sum);
				}
				if (result == 0 && !_scaleAbort)
				{
					af.SampleRate = scaledRate;
					result = af.Save(af.FileName);
				}
			}
			_scaleResult = result;
			// A negative progress tells the caller that the worker has finished.
			_scaleProgress = -1f;
		}

		private static double SoundSpeed(double celsius) => 331.3 * Math.Sqrt(1.0 + celsius / 273.15);

		/// <summary>
		/// Energy attenuation per metre (the dB/m of ISO 9613-1 over 10 lg e) at f Hz, in air of t
		/// degrees Celsius, h percent relative humidity and p hPa.
		/// </summary>
		private static double IsoAbsorption(double f, double t, double h, double p)
		{
			double pr = p / 1013.25, tr = (t + 273.15) / 293.15, kelvin = t + 273.15;
			double molar = h * Math.Pow(10.0, -6.8346 * Math.Pow(273.16 / kelvin, 1.261) + 4.6151) / pr;
			double frO = pr * (24.0 + 4.04e4 * molar * (0.02 + molar) / (0.391 + molar));
			double frN = pr / Math.Sqrt(tr) * (9.0 + 280.0 * molar * Math.Exp(-4.170 * (Math.Pow(tr, -1.0 / 3.0) - 1.0)));
			double alpha = 8.686 * f * f * (1.84e-11 / pr * Math.Sqrt(tr) + Math.Pow(tr, -2.5)
				* (0.01275 * Math.Exp(-2239.1 / kelvin) / (frO + f * f / frO) + 0.1068 * Math.Exp(-3352.0 / kelvin) / (frN + f * f / frN)));
			return alpha / 4.343;
		}
	}
}
