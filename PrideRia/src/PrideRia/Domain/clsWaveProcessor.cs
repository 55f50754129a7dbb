using System;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.Services;

namespace PrideRia.Domain
{
    /// <summary>
    /// Wraps native processing on one audio file. Operations that produce a new signal write it to
    /// a temp file and register it as a new wave.
    /// </summary>
    public class clsWaveProcessor : IDisposable
    {
        private AudioFile _audioFile;
        private int _resamplingObjectId;
        private bool disposed = false;


        public clsWaveProcessor(AudioFile audioFile)
        {
            _resamplingObjectId = 0;
            _audioFile = audioFile;
        }

		/// <summary>
		/// Function for resampling the wave object with a given factor. 
		/// Memory allocations for the resampled signal are reserved in this function.
		/// </summary>
		/// <param name="NewName">The new name of the target wave file</param>
		/// <param name="Factor">The factor. If Factor is negative, a decimation of the wave signal is calculated. If Factor is positive an interpolation of the wave signal is calculated</param>
		/// <returns>Error code, Error.E_OK if successful</returns>
		public short Resample(string NewName, float Factor)
        {
            return NativeMethods.ResampleWave(_audioFile.AudioHandle, NewName, Factor);
        }

		/// <summary>
		/// Start the asynchronous resampling process.
		/// Use the method ResampleProgress repeatetively until resampling is finished.
		/// </summary>
		/// <param name="NewRate">The target sample rate in [Hz] of the resampled signal</param>
		/// <returns>Error code, Error.E_OK if successful</returns>
		public short StartResampling(int NewRate)
        {
            // The native side fills _resamplingObjectId. ResampleProgress passes the same id back,
            // so the calls must run in this order on this instance.
            return NativeMethods.ResampleStart(ref _resamplingObjectId, _audioFile.AudioHandle, NewRate);
        }

		/// <summary>
		/// This method must be called repeatetively after the resampling process 
		/// has been started with the method StartResampling.
		/// </summary>
		/// <returns>Error code, Error.E_OK if running, Error.E_RESAMPLING_FINISHED if resampling process is finished. When finished, output file is ready</returns>
		public short ResampleProgress(bool Cancel, ref float Percent)
        {
            // The native call expects the cancel flag as a short, 1 or 0.
            short cancel = Cancel ? (short)1 : (short)0;
            return NativeMethods.ResampleStatus(ref _resamplingObjectId, cancel, ref Percent);
        }

        public short AlignWave(clsWave wave, bool Filter, float Frequency)
        {
            // Delegates to the other wave so that it aligns itself against this file's audio
            // handle.
            return wave.View.AlignMe(_audioFile.AudioHandle, Filter, Frequency);
        }

        public short AddWave(clsWave wave)
        {
            // Double dispatch: the other wave's processor adds this file's audio into its own
            // file.
            return wave.Processor.AddAudio(_audioFile.AudioHandle);
        }

        internal short AddAudio(IntPtr audioHandle)
        {
            return NativeMethods.Add(_audioFile.AudioHandle, audioHandle);
        }

        public string FFT()
        {
            return PrideRia.Domain.DSP.WaveTransforms.FFT(_audioFile);
        }

        public string IFFT()
        {
            return PrideRia.Domain.DSP.WaveTransforms.IFFT(_audioFile);
        }

        public string AutoCorrelate()
        {
            string fullFileName = string.Empty;
            string newName = PathUtil.NewTempName();
            short res = (short)PrideRia.Domain.DSP.WaveTransforms.AutoCorrelate(_audioFile, newName);
            if (res == 0)
            {
                clsWave wav = Waves.Instance().NewWave();
                wav.LoadFile(newName, string.Empty);
                wav.Changed = true;
                wav.NewRecording = true;
                fullFileName = wav.Key;
            }
            return fullFileName;
        }


        public clsWave GoMixFile(string mixName, clsWave wave)
        {
            try
            {
                string tempFile = PathUtil.NewTempName();

                // SaveAs apparently clears the new-recording state, so the flag is saved and
                // restored around it.
                bool isNew = wave.NewRecording;
                wave.SaveAs(tempFile);
                wave.NewRecording = isNew;

                Cursor.Current = Cursors.WaitCursor;
                // The mix result is written into tempFile, which is then loaded as the new wave.
                short res = NativeMethods.Mix(mixName, tempFile);
                // If Mix throws, the cursor is not reset here; the catch block only reports the
                // error.
                Cursor.Current = Cursors.Default;

                if (res == (short)Error.E_OK)
                {
                    // On success the parameter is replaced, so the caller receives a new wave
                    // rather than the one passed in.
                    wave = Waves.Instance().NewWave();
                    wave.LoadFile(tempFile, string.Empty);
                    wave.Changed = true; // to ensure attachment to parent client!
                    wave.NewRecording = true;
                }
                else
                {
                    wave = null;
                    ErrorHandler.HandleError((Error)res);
                }

            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
                wave = null;
            }
            return wave;
        }



        public string CreateNoise(ref float[] Levels, short Channels, int SampleCount, int Frequency)
        {
            string fullFileName = string.Empty;
            try
            {
                string tempFile = PathUtil.NewTempName();

                Cursor.Current = Cursors.WaitCursor;
                // Only the first element is passed by reference, so the native side reads the
                // levels as a contiguous array. An empty array throws, and the exception handler
                // then reports it.
                short res = NativeMethods.GenerateNoise(tempFile, ref Levels[0], SampleCount, Frequency);
                Cursor.Current = Cursors.Default;

                if (res == (short)Error.E_OK)
                {
                    // Unlike the transforms, the raw temp file path is returned and no wave is
                    // registered.
                    fullFileName = tempFile;
                }
                else
                {
                    ErrorHandler.HandleError((Error)res);
                }
            }
            catch (Exception err)
            {
                ExceptionHandler.HandleException(err);
            }
            return fullFileName;
        }

        public string BandPassFilter(float loFreq, float hiFreq)
        {
            string fullFileName = string.Empty;
            string newName = PathUtil.NewTempName();
            short res = NativeMethods.FFTFilter(_audioFile.AudioHandle, newName, loFreq, hiFreq);
            if (res == 0)
            {
                clsWave wav = Waves.Instance().NewWave();
                wav.LoadFile(newName, string.Empty);
                wav.Changed = true;
                wav.NewRecording = true;
                fullFileName = wav.Key;
            }
            return fullFileName;
        }

        public string ModulateA(string modName)
        {
            string fullFileName = string.Empty;
            string newName = PathUtil.NewTempName();
            short res = NativeMethods.ModulateWaveA(_audioFile.AudioHandle, modName, newName);
            if (res == 0)
            {
                clsWave wav = Waves.Instance().NewWave();
                wav.LoadFile(newName, string.Empty);
                wav.Changed = true;
                wav.NewRecording = true;
                fullFileName = wav.Key;
            }
            return fullFileName;
        }


        public string ModulateI(string modName)
        {
            string fullFileName = string.Empty;
            string newName = PathUtil.NewTempName();
            short res = NativeMethods.ModulateWaveI(_audioFile.AudioHandle, modName, newName);
            if (res == 0)
            {
                clsWave wav = Waves.Instance().NewWave();
                wav.LoadFile(newName, string.Empty);
                wav.Changed = true;
                wav.NewRecording = true;
                fullFileName = wav.Key;
            }
            return fullFileName;
        }

        public string Invert()
        {
            string fullFileName = string.Empty;
            string newName = PathUtil.NewTempName();
            short res = NativeMethods.CreateInversFilter(_audioFile.AudioHandle, newName);
            if (res == 0)
            {
                clsWave wav = Waves.Instance().NewWave();
                wav.LoadFile(newName, string.Empty);
                wav.Changed = true;
                wav.NewRecording = true;
                fullFileName = wav.Key;
            }
            return fullFileName;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // This block of code takes care of the managed resources
                    // when they need to be explicitly released
                    this._audioFile = null;
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
