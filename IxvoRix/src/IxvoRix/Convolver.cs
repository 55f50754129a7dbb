/*
 * Runs an impulse-response convolution job on its own thread. The job copies the IR and loads the
 * source and an optional filter, then runs stages in a fixed order: align, resample the filter,
 * filter the IR, resample the IR, shape the decay, then overlap-save convolution into a
 * destination that is saved to disk. The worker thread publishes the current stage, the progress
 * and the last status in fields that callers poll through GetStatus or WaitDone. GetStatus also
 * carries the cancel request. A stage runs only while the status is 0 and no abort has been
 * requested, and Dispose releases whatever working files remain.
 */
using System;
using System.Linq;

namespace IxvoRix
{
    public partial class Convolver : IDisposable
    {
        /// <summary>
        /// Stages in the order ThreadProc can enter them. A_ROTATE is reported both for the IR and
        /// for the filter, and creating the destination has no stage of its own.
        /// </summary>
        public enum Action
        {
            A_INIT = 0,
            A_READ,
            A_ROTATE,
            A_RESAMPLE_FLT,
            A_FILTER,
            A_RESAMPLE_IR,
            A_ADJUST,
            A_CONVOLVE,
            A_WRITE,
            A_DONE
        };

        /// <summary>
        /// Shared with the polling caller: ThreadProc and the stage methods write these fields, and
        /// GetStatus and WaitDone read them. _progress is a 0–100 percentage within the current
        /// stage and becomes -1 once the job has finished.
        /// </summary>
        private Action _action = Action.A_INIT;
        private float _progress = 0;
        private short _result = 0;
        private bool _abort = false;

        /// <summary>
        /// The caller's IR. It is only read (copied in ReadFiles) and is not disposed here; every
        /// later change goes to _irr.
        /// </summary>
        private AudioFile _ir;
        private string _srcName;
        private string _fltName;
        private string _dstName;

        private bool _bNoise;
        private bool _bFilter;

        /// <summary>
        /// Assigned in ReadFiles and CreateDestination. Dispose uses null-conditional calls because
        /// any of these may still be null, or may have been reset after ThreadProc released it.
        /// </summary>
        private AudioFile _irr = null!;
        private AudioFile _src = null!;
        private AudioFile _flt = null!;
        private AudioFile _dst = null!;

        #region public methods

        /// <summary>
        /// Only stores the settings, and nothing is loaded until Start. Filtering is switched on
        /// exactly when fltName is non-empty, so an empty name skips the filter loading, rotation,
        /// resampling and filtering steps.
        /// </summary>
        public Convolver(AudioFile ir,      // IR to use to convolve src (normally overlap-save length: 2^17)
                          string srcName,    // src file to convolve with IR
                          string fltName,    // filter file to include
                          string dstName,    // result output file
                          bool noiseSuppression) // noise suppression on/off
        {
            _ir = ir;
            _srcName = srcName;
            _dstName = dstName;
            _fltName = fltName;
            _bNoise = noiseSuppression;
            _bFilter = !string.IsNullOrEmpty(fltName);
        }

        /// <summary>
        /// The finalizer path disposes the working files in the same way as Dispose.
        /// </summary>
        ~ Convolver()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns 0 at once, before any work is done, so the real status has to be polled. The
        /// thread is not marked as background, so it keeps the process alive until the job
        /// finishes.
        /// </summary>
        public short Start()
        {
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadProc));
            t.Name = "Convolver";
            t.Start();
            return 0;
        }

        /// <summary>
        /// Every call overwrites the abort flag, so passing true requests cancellation, and a later
        /// call with false clears the request again. The return value is the status of the most
        /// recent stage, where 0 means success so far.
        /// </summary>
        public short GetStatus(bool cancel, ref Action activity, ref float percent)
        {
            _abort = cancel;
            activity = _action;
            percent = _progress;
            return _result;
        }

        /// <summary>
        /// Maps the current stage to display text, with "???" for any value outside the enum.
        /// </summary>
        public string GetActionString()
        {
            return _action switch
            {
                Action.A_INIT => "Initialising",
                Action.A_READ => "Reading files",
                Action.A_ROTATE => "Rotating IR",
                Action.A_RESAMPLE_FLT => "Resampling filter",
                Action.A_FILTER => "Filtering impulse response",
                Action.A_RESAMPLE_IR => "Resampling impulse response",
                Action.A_ADJUST => "Modifying the IR for noise suppression",
                Action.A_CONVOLVE => "Convolving",
                Action.A_WRITE => "Writing result file",
                Action.A_DONE => "Done",
                _ => "???",
            };
        }

        /// <summary>
        /// Polls every 200 ms until the stage reaches A_DONE or the progress turns negative. If the
        /// job has already finished (_progress is -1), it returns the final status immediately.
        /// </summary>
        public short WaitDone()
        {
            if (_progress >= 0)
            {
                while (_action != Action.A_DONE)
                {
                    System.Threading.Thread.Sleep(200);
                    if (!(_progress >= 0))
                    {
                        break;
                    }
                }
            }

            return _result;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Disposes all four working files. _src and _dst have normally been disposed and set to
        /// null by ThreadProc already, so only _irr and _flt are left for this call.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            _irr?.Dispose();
            _src?.Dispose();
            _dst?.Dispose();
            _flt?.Dispose();
        }

        /// <summary>
        /// The worker body. Each later stage checks both _result and _abort, so the first non-zero
        /// status, or an abort, skips every remaining stage, including the save.
        /// </summary>
        private void ThreadProc()
        {
            _action = Action.A_READ;
            short rc = ReadFiles();
            _result = rc;

            // The IR is aligned only when noise suppression or filtering will change it. A read
            // failure (rc != 0) also skips this step.
            if (_bNoise || _bFilter)
            {
                if (!_abort)
                {
                    if (rc == 0)
                    {
                        _action = Action.A_ROTATE;
                        _result = RotateIR(_irr);
                    }
                }
            }

            // The filter is aligned in the same way before it is resampled and applied to the IR.
            if (_bFilter && !_abort)
            {
                if (_result == 0)
                {
                    _action = Action.A_ROTATE;
                    _result = RotateIR(_flt);
                }
            }

            // The filter is brought to the IR's current rate before the IR itself is resampled, so
            // the two still share a rate when FilterIR convolves them.
            if (_bFilter && !_abort)
            {
                if (_result == 0)
                {
                    _action = Action.A_RESAMPLE_FLT;
                    _result = ResampleFilter();
                }
            }

            if (_bFilter && !_abort)
            {
                if (_result == 0)
                {
                    _action = Action.A_FILTER;
                    _result = FilterIR();
                }
            }

            // The IR always ends at the source's rate, whether or not it was filtered, so that the
            // convolution combines samples of equal rate.
            if (!_abort)
            {
                if (_result == 0)
                {
                    _action = Action.A_RESAMPLE_IR;
                    _result = ResampleIR();
                }
            }

            if (_bNoise && !_abort)
            {
                if (_result == 0)
                {
                    _action = Action.A_ADJUST;
                    _result = ExtendDecay();
                }
            }

            if (!_abort)
            {
                if (_result == 0)
                {
                    // The stage display still shows the previous stage while the destination
                    // buffers are being prepared.
                    _result = CreateDestination();
                }
            }

            if (!_abort)
            {
                if (_result == 0)
                {
                    _action = Action.A_CONVOLVE;
                    _result = OverlapSave();
                }
            }

            // The result is written to disk only when every stage returned 0 and no abort was
            // requested.
            if ((_result == 0) && (!_abort))
            {
                _action = Action.A_WRITE;
                _result = _dst.Save(_dstName);
            }

            // The source and destination are released whatever the outcome. The IR copy and the
            // filter stay alive until Dispose.
            if (_src != null)
            {
                _src.Dispose();
                _src = null!;
            }

            if (_dst != null)
            {
                _dst.Dispose();
                _dst = null!;
            }

            // A_DONE is set before _progress becomes -1, and WaitDone stops on either condition.
            _action = Action.A_DONE;
            _progress = -1;
        }

        /// <summary>
        /// Aligns an IR so that its onset sits near sample 0. The onset is found per ISO 3382 on
        /// channel 0, and on channel 1 when the IR is stereo, keeping the earlier of the two; the
        /// start is then moved back 1 ms and clamped at 0 before the data is rotated.
        /// </summary>
        private short RotateIR(AudioFile ir)
        {
            int irStartChn1 = Iso3382.CalcIRStartISO(0, ir);

            if (ir.Channels == 2)
            {
                int irStartChn2 = Iso3382.CalcIRStartISO(1, ir);
                irStartChn1 = irStartChn2 < irStartChn1 ? irStartChn2 : irStartChn1;
            }

            // Example: onset at 480 with a 48000 Hz rate gives 480 − 48 = 432; an onset at 20
            // would give −28, which is clamped to 0.
            irStartChn1 = Math.Max(0,(int)(irStartChn1 - ((int)ir.SampleRate) * 0.001));

            unsafe
            {
                WaveFileDef* mid = (WaveFileDef*)(ir.AudioHandle.ToPointer());
                // The rotate status goes into _result, and this method returns it.
                _result = EditRotate(mid, (uint)irStartChn1);
            }

            return _result;
        }

        /// <summary>
        /// For each IR channel, multiplies the samples after the noise point Ninf (found from the 1
        /// kHz octave reverberation analysis) by an exponential decay. Always returns 0, including
        /// when channels are skipped or the loop is aborted.
        /// </summary>
        private unsafe short ExtendDecay()
        {
            RevTimeDef rt;

            // for all channels
            short chan = 0;
            if (!_abort)
            {
                for (; chan < _irr.Channels; ++chan)
                {
                    // find Ninf
                    rt = new RevTimeDef();
                    rt.Initialize();
                    RevTime.CalcRT(chan, _irr, FilterId.Octave1k, rt);

                    // calc new sustained tail decay
                    int irStart = Iso3382.CalcIRStartISO(chan, _irr);
                    // A channel is left unchanged when Ninf lies outside (0, SampleCount) or when
                    // no positive reverberation time is found.
                    if (rt.Ninf > 0 && rt.Ninf < _irr.SampleCount) // sanity checks
                    {
                        double bestRT = RevTime.GetBestRevTime(rt); // in sec
                        if (bestRT > 0)
                        {
                            double* pmid = _irr.get_DataPtr(chan);
                            for (int n = 0; n < _irr.SampleCount - rt.Ninf; ++n)
                            {
                                // The factor falls by 60 dB (a factor of 1/1000, since e^-6.91 ≈
                                // 0.001) over one reverberation time. Example: with RT 0.5 s at
                                // 48000 Hz, n = 24000 gives 0.001.
                                double d = Math.Exp((double)n / _irr.SampleRate * -6.91 / bestRT);
                                // The index is offset by the IR start and taken modulo the length,
                                // so the scaled region can wrap round to the beginning of the
                                // buffer.
                                pmid[(n + rt.Ninf + irStart) % _irr.SampleCount] *= d;
                            }
                        }
                    }

                    if (_abort)
                        break;
                }
            }

            return 0;
        }

        /// <summary>
        /// Builds the destination from the source's header. It has as many channels as the larger
        /// of IR and source, and a length of IR plus source samples; for example, a 131072-sample
        /// IR and 480000 source samples give 611072. Returns the status of the resize.
        /// </summary>
        private unsafe short CreateDestination()
        {
            FilterId filterId;
            short rc;

            _dst = new AudioFile(_src);

            // initialize data buffers to null pointer
            for (short c = 0; c < _dst.Channels; ++c)
            {
                // The channel data pointers are cleared before SetSampleCount sizes the
                // destination.
                _dst.set_DataPtr(c, null);
            }

            {
                short maxChan = (_irr.Channels > _src.Channels) ? _irr.Channels : _src.Channels;
                _dst.Channels = maxChan;
            }
            rc = _dst.SetSampleCount(_irr.SampleCount + _src.SampleCount);

            if (rc == 0)
            {
                // When the destination has more channels than the source (for example a mono
                // source with a stereo IR), channel 1 takes channel 0's calibration and speech
                // values. The system gain runs from Octave63 and the speech values from Octave125,
                // both up to MaxSV.
                if (_dst.Channels > _src.Channels)
                {
                    for (filterId = FilterId.Octave63; filterId < FilterId.MaxSV; ++filterId)
                    {
                        _dst.set_GainSysCal(1, filterId, _dst.get_GainSysCal(0, filterId));
                    }
                    _dst.set_SpeechDelta(1, _dst.get_SpeechDelta(0));
                    for (filterId = FilterId.Octave125; filterId < FilterId.MaxSV; ++filterId)
                    {
                        _dst.set_SpeechSignal(1, filterId, _dst.get_SpeechSignal(0, filterId));
                        _dst.set_SpeechNoise(1, filterId, _dst.get_SpeechNoise(0, filterId));
                    }
                    _dst.set_GainLvlCal(1, _dst.get_GainLvlCal(0));
                    _dst.set_GainExtCha(1, _dst.get_GainExtCha(0));
                    _dst.set_GainIntCha(1, _dst.get_GainIntCha(0));
                }
            }

            // The measurement type and stimulus are set even when the resize failed.
            _dst.MeasType = AudioFile.MeasurementType.MEAS_SIGNAL;
            _dst.Stimulus = AudioFile.StimulusType.STIM_NONE;

            return rc;
        }

        #endregion

        /// <summary>
        /// Reads the source and the filter, and copies the IR with its samples, so the later stages
        /// change only the copy.
        /// </summary>
        private unsafe short ReadFiles()
        {
            _irr = new AudioFile(_ir);
            for (short c = 0; c < _irr.Channels; ++c)
            {
                // The byte count for one channel of the caller's IR. Each channel gets its own
                // native buffer, so _irr's buffers are not _ir's.
                long size = (long)_ir.SampleCount * sizeof(double);
                double* data = (double*)Module1.newArray((uint)size);
                Buffer.MemoryCopy(_ir.get_DataPtr(c), data, size, size);
                _irr.set_DataPtr(c, data);
            }

            _src = new AudioFile();
            short rc = _src.Load(_srcName);
            // The filter is loaded only when filtering is enabled and the source loaded with
            // status 0; otherwise the source's status is returned.
            if (rc == 0 && _bFilter)
            {
                _flt = new AudioFile();
                rc = _flt.Load(_fltName);
            }
            return rc;
        }

        /// <summary>The filter is brought to the IR's sample rate.</summary>
        private short ResampleFilter()
        {
            return Resample(_flt, _irr.SampleRate);
        }

        /// <summary>The IR is brought to the source's sample rate.</summary>
        private short ResampleIR()
        {
            return Resample(_irr, _src.SampleRate);
        }

        /// <summary>
        /// Replaces every channel of af with a resampled buffer, then updates the sample count and
        /// the rate. It returns 0 without change when the rates are already equal, and 0 in every
        /// other case too.
        /// </summary>
        private unsafe short Resample(AudioFile af, int newRate)
        {
            if (af.SampleRate == newRate)
                return 0;
            WaveFileDef* wave = (WaveFileDef*)af.AudioHandle.ToPointer();
            double ratio = (double)newRate / af.SampleRate;
            // Example: 1000 samples from 44100 to 48000 Hz give a ratio of about 1.0884 and
            // round(1088.4) = 1088 output samples.
            int outCount = (int)Math.Round(af.SampleCount * ratio);
            Resampler resampler;
            // Below the old rate the cutoff follows the new Nyquist frequency.
            Module1.ResamplerConstruct(&resampler, ratio, 64, 50d, 0.99 * Math.Min(1d, ratio));
            for (short c = 0; c < af.Channels; ++c)
            {
                double* data = (double*)Module1.newArray((uint)(outCount * sizeof(double)));
                Module1.ResamplerExec(&resampler, af.get_DataPtr(c), data, af.SampleCount, outCount);
                // The new buffer replaces the channel's data in the native wave. SampleCount and
                // SampleRate are updated only after the last channel.
                Module1.SetChannelData(wave, c, data);
                // Progress shows the number of channels finished; for example, 1 of 2 gives 50.
                _progress = 100f * (c + 1) / af.Channels;
            }
            Module1.ResamplerDestruct(&resampler);
            af.SampleCount = outCount;
            af.SampleRate = newRate;
            return 0;
        }

        /// <summary>
        /// Each IR channel is convolved with the filter (channel for channel, a mono filter serving
        /// both) and keeps its length.
        /// </summary>
        private unsafe short FilterIR()
        {
            // The output is limited to the IR's own sample count, so the filtered IR keeps its
            // length and any longer tail is cut off.
            int count = _irr.SampleCount;
            for (short c = 0; c < _irr.Channels && !_abort; ++c)
            {
                double* data = (double*)Module1.newArray((uint)(count * sizeof(double)));
                // Filter channel c % channels is used, so a mono filter serves every IR channel.
                // The progress callback reports 100·(c + p)/channels; for example, c = 1, p = 0.5
                // with 2 channels gives 75. The abort callback lets the native loop stop early.
                Module1.OverlapSave(_flt.get_DataPtr((short)(c % _flt.Channels)), _flt.SampleCount, _irr.get_DataPtr(c), count,
                    data, count, p => _progress = 100f * (c + p) / _irr.Channels, () => _abort);
                Module1.SetChannelData((WaveFileDef*)_irr.AudioHandle.ToPointer(), c, data);
            }
            return 0;
        }

        /// <summary>
        /// Each destination channel is the source convolved with the IR (a mono source or IR serves
        /// both channels), over the destination's full length.
        /// </summary>
        private unsafe short OverlapSave()
        {
            // The modulo indexing lets a mono IR or a mono source serve both destination channels.
            // Returns 0 even when aborted, and ThreadProc's own abort check then skips the save.
            for (short c = 0; c < _dst.Channels && !_abort; ++c)
            {
                Module1.OverlapSave(_irr.get_DataPtr((short)(c % _irr.Channels)), _irr.SampleCount,
                    _src.get_DataPtr((short)(c % _src.Channels)), _src.SampleCount,
                    _dst.get_DataPtr(c), _dst.SampleCount, p => _progress = 100f * (c + p) / _dst.Channels, () => _abort);
            }
            return 0;
        }

        /// <summary>
        /// Narrows the rotation start to int for the native call.
        /// </summary>
        private unsafe short EditRotate(WaveFileDef* wave, uint start)
        {
            return Module1.EditRotate(wave, (int)start);
        }
    }
}
