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
		private void ScaleThreadIso() { throw new NotImplementedException(); }
		private void ScaleThreadOld() { throw new NotImplementedException(); }
		private void ScaleThreadExp() { throw new NotImplementedException(); }
	}
}
