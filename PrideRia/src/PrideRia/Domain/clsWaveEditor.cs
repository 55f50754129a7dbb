using System;
using System.Linq;
using System.Text;
using IxvoRix;
using System.Windows.Forms;
using PrideRia.Services;

namespace PrideRia.Domain
{
    /// <summary>
    /// Wraps one wave and its audio file. Every edit that changes samples resets the wave's flags
    /// and marks it changed, so views and saving see the new data.
    /// </summary>
    public class clsWaveEditor: IDisposable
    {
        private clsWave _wave;
        private AudioFile _audioFile;
        private bool disposed = false;

        public clsWaveEditor(clsWave wave, AudioFile audioFile)
        {
            _wave = wave;
            _audioFile = audioFile;
        }

        /// <summary>
        /// Function for amplifying the selected part of the wave with a factor.
        /// The factor must be between 0.00 and 1.00 for Attenuation.
        /// The factor must be greater than 1.00 for Amplification.
        /// </summary>
        /// <param name="startSample">The start position (amount of samples)</param>
        /// <param name="sampleCount">The amount of samples</param>
        /// <param name="amplification">The amplification factor</param>
        /// <returns></returns>
        public short Amplify(int startSample, int sampleCount, float amplification)
        {
            // The native result code is returned unchanged. The wave is marked changed even when
            // the call reports a failure.
            short res = NativeMethods.EditAmplify(_audioFile.AudioHandle,
                startSample,
                sampleCount,
                amplification);

            _wave.ResetFlags();
            _wave.Changed = true;
            return res;
        }

        /// <summary>
        /// Function for sample-value rotation of the selected part of the wave.
        /// </summary>
        /// <param name="startSample">The start position (amount of samples)</param>
        /// <returns></returns>
        public short Rotate(int startSample)
        {
            short res = NativeMethods.EditRotate(_audioFile.AudioHandle, startSample);

            _wave.ResetFlags();
            _wave.Changed = true;
            return res;
        }

        public short AlignChannels()
        {
            short res = NativeMethods.EditAlignChannels(_audioFile.AudioHandle);
            _wave.ResetFlags();
            _wave.Changed = true;
            return res;
        }

        /// <summary>
        /// Function for copying the selected part of the wave to a temporary wave file.
        /// </summary>
        /// <param name="startSample">The start position (amount of samples)</param>
        /// <param name="sampleCount">The amount of samples</param>
        /// <returns></returns>
        public short Copy(int startSample, int sampleCount)
        {
            return NativeMethods.EditCopy(_audioFile.AudioHandle, startSample, sampleCount);
        }

        public short Delete(int startSample, int sampleCount)
        {
            short res = NativeMethods.EditDelete(_audioFile.AudioHandle, startSample, sampleCount);

            _wave.ResetFlags();
            _wave.Changed = true;
            return res;
        }

        public short Clip2File(string tempFile)
        {
            // The path is passed as a StringBuilder because the native call takes a writable
            // character buffer.
            return NativeMethods.EditClip2File(new StringBuilder(tempFile));
        }

        public short InsertFile(int startSample, ref string tempFile)
        {
            // The native call may write a different path back into the buffer, so the ref
            // parameter is updated from it afterwards.
            StringBuilder sb = new StringBuilder(tempFile);
            short res = NativeMethods.EditInsertFile(_audioFile.AudioHandle, startSample, sb);
            tempFile = sb.ToString();

            _wave.ResetFlags();
            _wave.Changed = true;
            return res;
        }

        /// <summary>
        /// Function for applying a window to the selected part of the wave.
        /// </summary>
        /// <param name="startSample">The start position (amount of samples)</param>
        /// <param name="sampleCount">The amount of samples</param>
        /// <param name="windowType">The window type</param>
        /// <returns></returns>
        public short Window(int startSample, int sampleCount, short windowType)
        {
            short res = 0;

            // Type 13 is composed from several native steps rather than passed through to
            // EditWindow.
            if (windowType == 13)
            {
                // handle special windowing for spikes
                int sampleCountBefore = Math.Min(startSample, (int)(0.0005 * _audioFile.SampleRate + 0.5));
                int sampleShift = startSample - sampleCountBefore;

                // Everything before the fade-in region is silenced first. When startSample is
                // below the fade length, sampleShift is 0 and nothing is silenced.
                res = NativeMethods.EditSilence(_audioFile.AudioHandle, 0, sampleShift);

                // Each step runs only if the previous one returned 0. The first nonzero code stops
                // the chain and is returned.
                if (res == 0)
                {
                    res = NativeMethods.EditWindow(_audioFile.AudioHandle,
                                                    sampleShift,
                                                    sampleCountBefore,
                                                    11);
                    if (res == 0)
                    {
                        // The fade-out begins 5.18 ms after the start sample and lasts 2.22 ms. At
                        // 48000 Hz that is an offset of 249 samples and a length of 107 samples.
                        sampleShift = startSample + (int)(0.00518 * _audioFile.SampleRate + 0.5);
                        sampleCountBefore = (int)(0.00222 * _audioFile.SampleRate + 0.5);

                        res = NativeMethods.EditWindow(_audioFile.AudioHandle,
                                                        sampleShift,
                                                        sampleCountBefore,
                                                        12);

                        if (res == 0)
                        {
                            // Everything from the end of the fade-out to the end of the file is
                            // silenced.
                            sampleShift += sampleCountBefore;
                            sampleCountBefore = _audioFile.SampleCount - sampleShift;
                            res = NativeMethods.EditSilence(_audioFile.AudioHandle, sampleShift, sampleCountBefore);
                        }
                    }
                }
            }
            else if (windowType == 0)
            {
                // Type 0 keeps the selection untouched and silences both sides of it. The result
                // of silencing the leading part is not checked; only the trailing call's code is
                // returned.
                NativeMethods.EditSilence(_audioFile.AudioHandle,
                    0,
                    startSample);

                int sampleAfter = _audioFile.SampleCount - (startSample + sampleCount);

                res = NativeMethods.EditSilence(_audioFile.AudioHandle,
                    startSample + sampleCount,
                    sampleAfter);
            }
            else
            {
                // standard windowing functions
                res = NativeMethods.EditWindow(_audioFile.AudioHandle, startSample, sampleCount, windowType);
            }

            _wave.ResetFlags();
            _wave.Changed = true;

            return res;
        }

        public short Reverse(int startSample, int sampleCount)
        {
            short res = NativeMethods.EditReverse(_audioFile.AudioHandle, startSample, sampleCount);

            _wave.ResetFlags();
            _wave.Changed = true;
            return res;
        }

        public short Silence(int startSample, int sampleCount)
        {
            short res = NativeMethods.EditSilence(_audioFile.AudioHandle, startSample, sampleCount);

            _wave.ResetFlags();
            _wave.Changed = true;
            return res;
        }

        public short Trim(int startSample, int sampleCount)
        {
            short res = NativeMethods.EditTrim(_audioFile.AudioHandle, startSample, sampleCount);

            _wave.ResetFlags();
            _wave.Changed = true;
            return res;
        }

        public unsafe Error Normalize(int startSample, int sampleCount)
        {
            short channel;
            int i;
            short channels;
            int EndSample;
            double max;
            double factor;
            Error res = Error.E_OK;

            // The running maximum is seeded from sample 0 of channel 0, even when that sample lies
            // outside the selection.
            max = Math.Abs(_audioFile.get_DataPtr(0)[0]);

            // The peak is taken across all channels, so every channel is scaled by the same factor
            // and the balance between channels is preserved.
            for (channel = 0; channel < _audioFile.Channels; channel++)
            {
                unsafe
                {
                    double* p = _audioFile.get_DataPtr(channel);
                    for (i = startSample; i < startSample + sampleCount; i++)
                    {
                        max = Math.Max(max, Math.Abs(p[i]));
                    }
                }
            }

            // If every inspected sample is zero, max is 0 and the factor stays 1.0. A peak
            // of 0.5 gives a factor of 2.0.
            factor = (max == 0.0) ? 1.0 : 1.0 / max;

            for (channels = 0; channels < _audioFile.Channels; channels++)
            {
                unsafe
                {
                    double* p = _audioFile.get_DataPtr(channels);
                    for (EndSample = startSample; EndSample < startSample + sampleCount; EndSample++)
                    {
                        p[EndSample] *= factor;
                    }
                }
            }

            _wave.ResetFlags();
            _wave.Changed = true;
            return res;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // This block of code takes care of the managed resources
                    // when they need to be explicitly released
                    _audioFile = null;
                    _wave = null;
                }
            }
            // The flag is set even when called from a finalizer path. The fields are only cleared
            // when disposing is true.
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
