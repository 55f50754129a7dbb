/*
 * Wraps one loaded audio file as an editable, playable wave that owns its view, editor, processor,
 * undo stack, player and editor window. Metadata and gain setters write through to the AudioFile
 * and mark it changed, which clears cached parameters and notifies listeners and the Waves
 * registry. Undo works by saving the whole audio to a temporary file with the current selection
 * and dirty flag, and later reloading from a path handed back to the undo stack. Lifetime is
 * reference counted: Attach adds a holder, and Detach or Close removes one. Once the count reaches
 * zero, a single Close raises WaveExit, deletes an unsaved recording's file and disposes every
 * owned part.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.Services;

namespace PrideRia.Domain
{
    public class clsWave : IDisposable
    {
        /// <summary>
        /// Window placement shared by all waves, so each new editor window is cascaded from the
        /// last one shown and later windows inherit its size and state.
        /// </summary>
        public static int LastWindowLeft;
        public static int LastWindowTop;
        public static int LastWindowWidth;
        public static int LastWindowHeight;
        public static int LastWindowState;

        /// <summary>
        /// Each event starts with an empty delegate, so the Raise methods can invoke it without a
        /// null check even when nobody subscribed.
        /// </summary>
        public event EventHandler WaveChange = delegate
        {
        };

        public event EventHandler WaveExit = delegate
        {
        };

        public event EventHandler SelectionLock = delegate
        {
        };

        public event EventHandler FilterChange = delegate
        {
        };

        public event EventHandler PlayerBusy = delegate
        {
        };

        private string strKey;

        public clsView View;

        public clsWaveEditor Editor;

        public clsWaveProcessor Processor;

        private WaveEditorForm frmBasicChildView;

        /// <summary>Audio file handled by this Wave.</summary>
        private AudioFile m_AudioFile;

        /// <summary>Undos.</summary>
        private Services.UndoStack m_Stack;

        /// <summary>Sound player.</summary>
        private SoundPlayer waveplayer;

        /// <summary>Handler on SoundPlayer's static PlayerBusy event.</summary>
        private EventHandler playerBusyHandler;

        /// <summary>True when wave file is loaded and valid.</summary>
        private bool bFileValid;

        /// <summary>True when the wave is a new recording that has not been saved yet.</summary>
        private bool bNewRecording;

        /// <summary>True when a selection is set.</summary>
        private bool m_Selection;

        /// <summary>Selection starting sample within file.</summary>
        private int m_SelectionStart;

        /// <summary>Number of samples in selection.</summary>
        private int m_SelectionLength;

        /// <summary>Start time of current wave play.</summary>
        private DateTime m_StartTime;

        /// <summary>Object lock semaphore.</summary>
        private object CloseLock = new object();

        /// <summary>True when already tried to close.</summary>
        private bool bCloseAttempted;

        /// <summary>Reference count.</summary>
        private int m_RefCount;

        /// <summary>True when disposed.</summary>
        private bool m_Disposed;

        /// <summary>
        /// Starts at 1 in the constructor. Attach adds one, while Detach and Close each subtract
        /// one.
        /// </summary>
        public int RefCount => m_RefCount;

        private void SetRefCount(int count)
        {
            m_RefCount = count;
        }

        /// <summary>
        /// If any step throws, the exception is handled and the remaining members stay null.
        /// ResetFlags must run after View is created because it invalidates the view.
        /// </summary>
        public clsWave()
        {
            try
            {
                SetRefCount(1);
                bFileValid = false;
                bNewRecording = false;
                m_AudioFile = new AudioFile();
                m_Stack = new Services.UndoStack();
                waveplayer = new SoundPlayer();
                // Subscribes to a static event of SoundPlayer. The handler keeps this wave
                // reachable until Remove unsubscribes it when the wave is closed or disposed.
                playerBusyHandler = delegate
                {
                    RaisePlayerEvent();
                };
                SoundPlayer.PlayerBusy += playerBusyHandler;
                View = new clsView(this, m_AudioFile);
                View.FilterChange += OnViewFilterChange;
                Editor = new clsWaveEditor(this, m_AudioFile);
                Processor = new clsWaveProcessor(m_AudioFile);
                ResetFlags();
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        /// <summary>
        /// Each extra holder of this wave should call Attach, so that an early Close or Detach by
        /// another holder leaves the count above zero and returns without closing.
        /// </summary>
        public void Attach()
        {
            int refCount = RefCount;
            SetRefCount(refCount + 1);
        }

        /// <summary>
        /// Detach subtracts one and, at zero or below, calls Close, which subtracts one more before
        /// its own check. Starting from 1, Detach gives 0, Close gives -1, and the close proceeds.
        /// </summary>
        public void Detach()
        {
            int refCount = RefCount;
            SetRefCount(refCount - 1);
            if (RefCount <= 0)
            {
                Close();
            }
        }

        /// <summary>
        /// Tears down everything this wave owns. It runs from Dispose, so it runs at most once.
        /// Each member is nulled after disposal.
        /// </summary>
        private void Remove()
        {
            try
            {
                // Changed and the flags are cleared first, so the wave no longer reports unsaved
                // data while its form is closing.
                m_AudioFile.Changed = false;
                bNewRecording = false;
                bFileValid = false;
                if (frmBasicChildView != null)
                {
                    // A Windows Forms form must be closed on the thread that created it, so a call
                    // from a worker thread is marshalled through Invoke.
                    if (frmBasicChildView.InvokeRequired)
                    {
                        frmBasicChildView.Invoke(new MethodInvoker(delegate
                        {
                            frmBasicChildView.Close();
                            frmBasicChildView.Dispose();
                        }));
                    }
                    else
                    {
                        frmBasicChildView.Close();
                        frmBasicChildView.Dispose();
                    }
                    frmBasicChildView = null;
                }
                // Failures while closing the form or removing the registry key are swallowed, so
                // the cleanup below always runs.
                Waves.Instance().RemoveKey(strKey);
            }
            catch
            {
            }
            Waves.Instance().OnViewDelete();
            if (View != null)
            {
                View.Dispose();
                View = null;
            }
            if (Editor != null)
            {
                Editor.Dispose();
                Editor = null;
            }
            if (Processor != null)
            {
                Processor.Dispose();
                Processor = null;
            }
            if (m_AudioFile != null)
            {
                m_AudioFile.Dispose();
                m_AudioFile = null;
            }
            if (m_Stack != null)
            {
                m_Stack.Dispose();
                m_Stack = null;
            }
            if (waveplayer != null)
            {
                waveplayer.Dispose();
                waveplayer = null;
            }
            // Unsubscribing the static SoundPlayer event is what finally lets this wave be
            // collected.
            SoundPlayer.PlayerBusy -= playerBusyHandler;
        }

        /// <summary>
        /// The lock makes the count check and the bCloseAttempted flag atomic, so only one caller
        /// ever gets past it. Later calls return early even if the count keeps falling.
        /// </summary>
        public void Close()
        {
            lock (CloseLock)
            {
                int refCount = RefCount;
                SetRefCount(refCount - 1);
                if (RefCount > 0)
                {
                    return;
                }
                if (bCloseAttempted)
                {
                    return;
                }
                bCloseAttempted = true;
            }
            try
            {
                RaiseExitEvent();
                Waves.Instance().OnWaveExit(m_AudioFile.FileName);
                // An unsaved recording lives only in its working file, so that file is deleted
                // once the audio is released. A file written by SaveAs has bNewRecording cleared
                // and is kept.
                if (bFileValid)
                {
                    m_AudioFile.Dispose();
                    if (bNewRecording)
                    {
                        PathUtil.SafeKill(m_AudioFile.FileName);
                    }
                    bFileValid = false;
                }
                Dispose();
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        /// <summary>
        /// Returns true when there is no editor form. Otherwise the form decides, and a false
        /// result means the wave should stay open.
        /// </summary>
        public bool QuitFile()
        {
            bool result = true;
            if (frmBasicChildView != null)
            {
                result = frmBasicChildView.ConfirmCloseWave();
            }
            return result;
        }

        /// <summary>
        /// Forces the view to redraw and tells the registry the wave was reset. Callers use it
        /// after changing gains, calibration or format.
        /// </summary>
        public void ResetFlags()
        {
            View.Invalidate();
            Waves.Instance().OnWaveReset(m_AudioFile.FileName);
        }

        /// <summary>
        /// Clears the cached parameter results stored under this audio file's GUID before raising
        /// change events, so listeners recompute from current data rather than stale values.
        /// </summary>
        public void Update()
        {
            ParamDB.Instance.Clear(m_AudioFile.GUID);
            m_AudioFile.RaiseChangeEvent();
            RaiseChangeEvent();
            Waves.Instance().OnWaveChange(m_AudioFile.FileName);
        }

        public override string ToString()
        {
            return m_AudioFile.FileName;
        }

        public AudioFile AudioFile => m_AudioFile;

        /// <summary>
        /// Setting true runs Update and fires every change notification, even if the flag was
        /// already true. Setting false only clears the flag.
        /// </summary>
        public bool Changed
        {
            get
            {
                return m_AudioFile.Changed;
            }
            set
            {
                m_AudioFile.Changed = value;
                if (m_AudioFile.Changed)
                {
                    Update();
                }
            }
        }

        public bool NewRecording
        {
            get
            {
                return bNewRecording;
            }
            set
            {
                bNewRecording = value;
            }
        }

        public bool Valid => bFileValid;

        public string Key
        {
            get
            {
                return strKey;
            }
            set
            {
                strKey = value;
            }
        }

        /// <summary>
        /// This setter and the metadata setters below mark the wave changed only when the value
        /// actually differs, so assigning the current value does not dirty the file.
        /// </summary>
        public AudioFile.MeasurementType MeasType
        {
            get
            {
                return m_AudioFile.MeasType;
            }
            set
            {
                if (m_AudioFile.MeasType != value)
                {
                    m_AudioFile.MeasType = value;
                    Changed = true;
                }
            }
        }

        public string Device => m_AudioFile.Device;

        public AudioFile.StimulusType Stimulus
        {
            get
            {
                return m_AudioFile.Stimulus;
            }
            set
            {
                if (m_AudioFile.Stimulus != value)
                {
                    m_AudioFile.Stimulus = value;
                    Changed = true;
                }
            }
        }

        public AudioFile.ReceiverType Receiver
        {
            get
            {
                return m_AudioFile.Receiver;
            }
            set
            {
                if (m_AudioFile.Receiver != value)
                {
                    m_AudioFile.Receiver = value;
                    Changed = true;
                }
            }
        }

        public float ProbeDist
        {
            get
            {
                return m_AudioFile.ProbeDist;
            }
            set
            {
                if ((double)m_AudioFile.ProbeDist != (double)value)
                {
                    m_AudioFile.ProbeDist = value;
                    Changed = true;
                }
            }
        }

        /// <summary>
        /// The getter trims but the setter compares the untrimmed stored text. With "A " stored,
        /// Project reads "A", yet assigning "A" still counts as a change.
        /// </summary>
        public string Project
        {
            get
            {
                return m_AudioFile.Project.Trim();
            }
            set
            {
                if (m_AudioFile.Project != value)
                {
                    m_AudioFile.Project = value;
                    Changed = true;
                }
            }
        }

        public string Position
        {
            get
            {
                return m_AudioFile.Position.Trim();
            }
            set
            {
                if (m_AudioFile.Position != value)
                {
                    m_AudioFile.Position = value;
                    Changed = true;
                }
            }
        }

        public string Engineer
        {
            get
            {
                return m_AudioFile.Engineer.Trim();
            }
            set
            {
                if (m_AudioFile.Engineer != value)
                {
                    m_AudioFile.Engineer = value;
                    Changed = true;
                }
            }
        }

        public string Copyright
        {
            get
            {
                return m_AudioFile.Copyright.Trim();
            }
            set
            {
                if (m_AudioFile.Copyright != value)
                {
                    m_AudioFile.Copyright = value;
                    Changed = true;
                }
            }
        }

        public string Comments
        {
            get
            {
                return m_AudioFile.Comments.Trim();
            }
            set
            {
                if (m_AudioFile.Comments != value)
                {
                    m_AudioFile.Comments = value;
                    Changed = true;
                }
            }
        }

        /// <summary>
        /// Returns an empty string if formatting or file access throws.
        /// </summary>
        public string DateTime
        {
            get
            {
                string result = string.Empty;
                try
                {
                    // A stored value of 0 means no timestamp was saved. A new recording then shows
                    // the current time, and a file on disk shows its creation time.
                    if (m_AudioFile.DateTime == 0)
                    {
                        if (bNewRecording)
                        {
                            result = System.DateTime.Now.ToString(ResourceStrings.GetString(-782350249));
                        }
                        else
                        {
                            result = File.GetCreationTime(m_AudioFile.FileName).ToString(ResourceStrings.GetString(-782350249));
                        }
                    }
                    else
                    {
                        // Otherwise the stored value is a count of seconds added to a fixed base
                        // date read from resources.
                        result = System.DateTime.Parse(ResourceStrings.GetString(-782251629)).AddSeconds(m_AudioFile.DateTime).ToString(ResourceStrings.GetString(-782350249));
                    }
                }
                catch (Exception e)
                {
                    ExceptionHandler.HandleException(e);
                }
                return result;
            }
        }

        /// <summary>
        /// Gain and environment setters also call ResetFlags before marking the wave changed, so
        /// the view is redrawn with the new values.
        /// </summary>
        public float GainIntOut
        {
            get
            {
                return m_AudioFile.GainIntOut;
            }
            set
            {
                if ((double)m_AudioFile.GainIntOut != (double)value)
                {
                    m_AudioFile.GainIntOut = value;
                    ResetFlags();
                    Changed = true;
                }
            }
        }

        public float GainExtOut
        {
            get
            {
                return m_AudioFile.GainExtOut;
            }
            set
            {
                if ((double)m_AudioFile.GainExtOut != (double)value)
                {
                    m_AudioFile.GainExtOut = value;
                    ResetFlags();
                    Changed = true;
                }
            }
        }

        public float Temperature
        {
            get
            {
                return m_AudioFile.Temperature;
            }
            set
            {
                if ((double)m_AudioFile.Temperature != (double)value)
                {
                    m_AudioFile.Temperature = value;
                    ResetFlags();
                    Changed = true;
                }
            }
        }

        public float Pressure
        {
            get
            {
                return m_AudioFile.Pressure;
            }
            set
            {
                if ((double)m_AudioFile.Pressure != (double)value)
                {
                    m_AudioFile.Pressure = value;
                    ResetFlags();
                    Changed = true;
                }
            }
        }

        public float Humidity
        {
            get
            {
                return m_AudioFile.Humidity;
            }
            set
            {
                if ((double)m_AudioFile.Humidity != (double)value)
                {
                    m_AudioFile.Humidity = value;
                    ResetFlags();
                    Changed = true;
                }
            }
        }

        public string SysCalID
        {
            get
            {
                return m_AudioFile.SysCalID;
            }
            set
            {
                if (m_AudioFile.SysCalID != value)
                {
                    m_AudioFile.SysCalID = value;
                    ResetFlags();
                    Changed = true;
                }
            }
        }

        /// <summary>
        /// These selection members are plain fields with no range checks. Playback, GetSinfo and
        /// undo snapshots read them directly.
        /// </summary>
        public bool Selection
        {
            get
            {
                return m_Selection;
            }
            set
            {
                m_Selection = value;
            }
        }

        public int SelectionStart
        {
            get
            {
                return m_SelectionStart;
            }
            set
            {
                m_SelectionStart = value;
            }
        }

        public int SelectionLength
        {
            get
            {
                return m_SelectionLength;
            }
            set
            {
                m_SelectionLength = value;
            }
        }

        /// <summary>
        /// Worked example: with Temperature 20, the result is 20.1 * sqrt(293), about 344.1.
        /// </summary>
        public float Vsound => (float)(20.1 * Math.Sqrt(273f + Temperature));

        /// <summary>
        /// Unlike the other setters, this one marks the wave changed on every assignment, even when
        /// the format is unchanged.
        /// </summary>
        public AudioFile.FormatType SampleFormat
        {
            get
            {
                return m_AudioFile.SampleFormat;
            }
            set
            {
                m_AudioFile.SampleFormat = value;
                ResetFlags();
                Changed = true;
            }
        }

        /// <summary>
        /// Returns 0 for a channel number at or above the channel count. Otherwise the PAR_IRSTART
        /// value, in samples, is divided by the sample rate, so 480 at 48000 Hz gives 0.01.
        /// </summary>
        public float IRStart(short channel)
        {
            float result = 0f;
            if (channel < m_AudioFile.Channels)
            {
                Parameter parameter = PrideRia.Domain.Parameters.ParameterFactory.Instance().Create(ParamType.PAR_IRSTART, AudioFile);
                result = (float)(parameter.GetValue(channel, FilterId.NO_FILTER) / m_AudioFile.SampleRate);
            }
            return result;
        }

        public float GetGainIntCha(short channel)
        {
            return m_AudioFile.get_GainIntCha(channel);
        }

        public void SetGainIntCha(short channel, float value)
        {
            if ((double)m_AudioFile.get_GainIntCha(channel) != (double)value)
            {
                m_AudioFile.set_GainIntCha(channel, value);
                ResetFlags();
                Changed = true;
            }
        }

        public float GetGainExtCha(short channel)
        {
            return m_AudioFile.get_GainExtCha(channel);
        }

        public void SetGainExtCha(short channel, float value)
        {
            if ((double)m_AudioFile.get_GainExtCha(channel) != (double)value)
            {
                m_AudioFile.set_GainExtCha(channel, value);
                ResetFlags();
                Changed = true;
            }
        }

        public float GetGainSysCal(short channel, FilterId index)
        {
            return m_AudioFile.get_GainSysCal(channel, index);
        }

        public void SetGainSysCal(short channel, FilterId index, float value)
        {
            if ((double)m_AudioFile.get_GainSysCal(channel, index) != (double)value)
            {
                m_AudioFile.set_GainSysCal(channel, index, value);
                ResetFlags();
                Changed = true;
            }
        }

        public float GetGainCalLvl(short channel)
        {
            return m_AudioFile.get_GainLvlCal(channel);
        }

        public void SetGainCalLvl(short channel, float value)
        {
            if ((double)m_AudioFile.get_GainLvlCal(channel) != (double)value)
            {
                m_AudioFile.set_GainLvlCal(channel, value);
                ResetFlags();
                Changed = true;
            }
        }

        public float TotalGain(short channel)
        {
            return m_AudioFile.get_TotalGain(channel);
        }

        /// <summary>
        /// Accepts a filter only if its upper band edge stays at or below the Nyquist frequency,
        /// which is half the sample rate.
        /// </summary>
        public bool ValidFilter(FilterId FilterIndex)
        {
            bool result = false;
            // System filters, at or above FILTER_SYSTEM_BASE, use fraction 3 and others use 1. The
            // edge factor is therefore 10^0.05, about 1.122, or 10^0.15, about 1.413.
            short fraction = (short)((FilterIndex >= FilterId.FILTER_SYSTEM_BASE) ? 3 : 1);
            // Worked example at 44100 Hz, where the limit is 22050: Fc 16000 with fraction 1 gives
            // about 22600 and is rejected. With fraction 3 it gives about 17950 and is accepted.
            float upperEdge = (float)((double)FilterSupport.Fc(FilterIndex) * Math.Pow(10.0, 0.3 / (double)(2 * fraction)));
            if ((double)upperEdge <= (double)m_AudioFile.SampleRate / 2.0)
            {
                result = true;
            }
            return result;
        }

        public bool ParamValid(ParamType param)
        {
            return ParamSupport.IsValid(m_AudioFile, param);
        }

        /// <summary>
        /// A selection is used only when it spans more than one sample. A selection of length 1 or
        /// 0 falls back to the whole file, from sample 0 for SampleCount samples.
        /// </summary>
        public SignalInfo GetSinfo()
        {
            if (Selection && SelectionLength > 1)
            {
                return new SignalInfo(AudioFile, View.FilterType, SelectionStart, SelectionLength);
            }
            return new SignalInfo(AudioFile, View.FilterType, 0, m_AudioFile.SampleCount);
        }

        /// <summary>
        /// Being async void, any exception would escape to the caller's context, so everything is
        /// caught here. If audio is playing, it restarts with the new filter, using the view's
        /// AutoScale as the normalize setting.
        /// </summary>
        private async void OnViewFilterChange(object sender, EventArgs e)
        {
            try
            {
                RaiseFilterChangeEvent();
                if (waveplayer.Playing)
                {
                    StopPlay();
                    await PlayAsync(View.AutoScale);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>Splits file into individual channel files.</summary>
        /// <returns>0 on success, error code otherwise.</returns>
        public short SplitFile()
        {
            clsWave wave = null;
            short error = 0;
            try
            {
                short channel;
                // Always tries channels 0 and 1. The loop condition stops at the first nonzero
                // error, so the continue below ends the loop and that error is returned.
                for (channel = 0; channel < 2 && error == 0; channel++)
                {
                    string fileName = m_AudioFile.FileName;
                    string folder = Path.GetDirectoryName(fileName);
                    string extension = Path.GetExtension(fileName);
                    string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
                    // The new name is the folder, a resource separator, the base name, a resource
                    // suffix with the 1-based channel number, and the original extension.
                    string separator = ResourceStrings.GetString(-782251614) + (channel + 1).ToString();
                    string newFile = folder + ResourceStrings.GetString(-782348853) + fileNameWithoutExtension + separator + extension;
                    string tempFile = PathUtil.NewTempName();
                    error = NativeMethods.ExtractChannel(m_AudioFile.AudioHandle, channel, tempFile);
                    if (error != 0)
                    {
                        continue;
                    }
                    // Each channel is extracted to a temp file and loaded into a fresh wave, with
                    // the derived name passed as tempName.
                    wave = Waves.Instance().NewWave();
                    wave.LoadFile(tempFile, newFile);
                    // A drop measurement is split into roles: channel 0 becomes an impulse-setting
                    // measurement, and channel 1 becomes a response with a drop stimulus.
                    if (MeasType == AudioFile.MeasurementType.MEAS_DROP)
                    {
                        if (channel == 0)
                        {
                            wave.MeasType = AudioFile.MeasurementType.MEAS_SET_IMPULSE;
                        }
                        else
                        {
                            wave.MeasType = AudioFile.MeasurementType.MEAS_RESPONSE;
                            wave.Stimulus = AudioFile.StimulusType.STIM_DROP;
                        }
                    }
                    // Marked changed and as a new recording, so the user is asked to save it and
                    // Close deletes its working file if it is never saved.
                    wave.Changed = true;
                    wave.NewRecording = true;
                    wave.Show();
                    wave = null;
                }
                return error;
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
                return error;
            }
        }

        /// <summary>Merges the channels of the selected file with this one into a new wave.</summary>
        /// <param name="fileName">Includes full path to file.</param>
        /// <returns>0 if successful.</returns>
        public short JoinFile(string fileName)
        {
            short error = 0;
            try
            {
                string tempFile = PathUtil.NewTempName();
                // The native merge writes the combined channels of this file and fileName to a
                // temp file. The new wave is created only when the merge returns 0.
                error = NativeMethods.MergeChannel(m_AudioFile.AudioHandle, fileName, tempFile);
                if (error == 0)
                {
                    clsWave wave = Waves.Instance().NewWave();
                    wave.LoadFile(tempFile);
                    wave.Changed = true;
                    wave.NewRecording = true;
                    wave.Show();
                    wave = null;
                }
                return error;
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
                return error;
            }
        }

        /// <summary>
        /// ResetFlags and Changed run whatever code SwapChannels returns, and that code is passed
        /// back to the caller.
        /// </summary>
        public short Swap()
        {
            short error = 0;
            try
            {
                error = NativeMethods.SwapChannels(m_AudioFile.AudioHandle);
                ResetFlags();
                Changed = true;
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return error;
        }

        public void DebugProcess(ref string NewName)
        {
            NativeMethods.nrw(m_AudioFile.AudioHandle, NewName);
        }

        /// <summary>
        /// Always returns 0.
        /// </summary>
        public float Test(short Loops)
        {
            return 0f;
        }

        /// <summary>Loads wave file.</summary>
        /// <param name="fileName">Path to file.</param>
        public void LoadFile(string fileName, string tempName = "")
        {
            try
            {
                // Assigning FileName before reading the header points the native handle at the new
                // file. bFileValid stays false until every step succeeds.
                this.m_AudioFile.FileName = fileName;
                this.bFileValid = false;
                short waveHeader = NativeMethods.GetWaveHeader(this.m_AudioFile.AudioHandle);
                if (waveHeader != 0)
                {
                    ErrorHandler.HandleError((Error)waveHeader);
                    return;
                }
                // A header that reports no samples is rejected before the full load.
                if (this.m_AudioFile.SampleCount < 1)
                {
                    ErrorHandler.HandleError(Error.E_FILE_TOO_SHORT);
                    return;
                }
                waveHeader = this.m_AudioFile.Load();
                if (waveHeader != 0)
                {
                    ErrorHandler.HandleError((Error)waveHeader);
                    return;
                }
                // The view is rebuilt for the loaded data and resubscribed, so filter changes from
                // the new view still reach OnViewFilterChange.
                this.View.Dispose();
                this.View = new clsView(this, this.m_AudioFile);
                View.FilterChange += OnViewFilterChange;
                this.bFileValid = true;
                // Set only after bFileValid, and false does not trigger Update, so a fresh load
                // starts clean.
                this.Changed = false;
                this.View.CopyViewSettings();
                this.View.Invalidate();
                // A file whose upper-cased name ends with a particular resource suffix is treated
                // as a working file. It is deleted from disk after loading and the wave becomes an
                // unsaved recording.
                if (this.m_AudioFile.FileName.ToUpper().EndsWith(ResourceStrings.GetString(-782325403)))
                {
                    PathUtil.SafeKill(this.m_AudioFile.FileName);
                    this.bNewRecording = true;
                    // Without tempName, the new name is built from resource text and the registry
                    // key. With tempName, as SplitFile passes, a resource suffix is appended to
                    // it.
                    if (string.IsNullOrEmpty(tempName))
                    {
                        this.m_AudioFile.FileName = ResourceStrings.GetString(-782251608) + Key + ResourceStrings.GetString(-782251592);
                    }
                    else
                    {
                        this.m_AudioFile.FileName = tempName + ResourceStrings.GetString(-782251592);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        /// <summary>Copy this wave to a new file.</summary>
        /// <param name="fileName">New file selected by user.</param>
        /// <returns>True if saved.</returns>
        public bool SaveAs(string fileName)
        {
            return SaveAs(fileName, Settings.Instance().DefaultWavFormat);
        }

        /// <summary>
        /// On success bNewRecording is cleared, so Close no longer deletes the file. On failure the
        /// error is reported and false is returned.
        /// </summary>
        public bool SaveAs(string fileName, short addInfo)
        {
            bool result = false;
            short error = m_AudioFile.Save(fileName, addInfo);
            if (error == 0)
            {
                result = true;
                bNewRecording = false;
            }
            else
            {
                ErrorHandler.HandleError((Error)error);
            }
            return result;
        }

        /// <summary>
        /// Reuses the existing editor form, or creates one on first call.
        /// </summary>
        public void Show(bool FixPos = false)
        {
            if (frmBasicChildView == null)
            {
                frmBasicChildView = new WaveEditorForm(this);
            }
            int left;
            int top;
            if (FixPos)
            {
                left = LastWindowLeft;
                top = LastWindowTop;
            }
            else
            {
                // Cascades each window 20 pixels right and down from the last one. If that would
                // reach the primary screen's edge, it restarts at 40,40. Left 900, width 1000 on a
                // 1920-wide screen gives 920 + 1000 = 1920, which triggers the reset.
                left = LastWindowLeft + 20;
                top = LastWindowTop + 20;
                if (left + LastWindowWidth >= Screen.PrimaryScreen.Bounds.Width || top + LastWindowHeight >= Screen.PrimaryScreen.Bounds.Height)
                {
                    left = 40;
                    top = 40;
                }
            }
            int windowState = LastWindowState;
            // With no stored position, where left or top is 0 or below, only SetPlaybackSpeed(-1)
            // is called. Otherwise the computed left and top and the saved state go to
            // SetZoomLevel, SetScrollOffset and SetPlaybackSpeed.
            if (LastWindowLeft <= 0 || LastWindowTop <= 0)
            {
                frmBasicChildView.SetPlaybackSpeed(-1);
            }
            else
            {
                frmBasicChildView.SetZoomLevel((short)left);
                frmBasicChildView.SetScrollOffset((short)top);
                frmBasicChildView.SetPlaybackSpeed((short)windowState);
            }
            frmBasicChildView.Show();
            // The shown form's position becomes the base for the next window. Size is recorded
            // only when the saved state is 0.
            LastWindowLeft = frmBasicChildView.Left;
            LastWindowTop = frmBasicChildView.Top;
            if (windowState == 0)
            {
                LastWindowWidth = frmBasicChildView.Width;
                LastWindowHeight = frmBasicChildView.Height;
            }
        }

        public void UpdateViewer()
        {
            if (frmBasicChildView != null)
            {
                frmBasicChildView.RefreshView();
            }
        }

        public void SetFocus()
        {
            try
            {
                if (frmBasicChildView != null)
                {
                    // Failures while activating the form are ignored.
                    frmBasicChildView.Activate();
                    frmBasicChildView.BringToFront();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The normalize choice is stored on the player before playback starts, so it applies to
        /// this and later plays.
        /// </summary>
        public Task<Error> PlayAsync(bool bNormalize)
        {
            waveplayer.Normalized = bNormalize;
            return PlayAsync();
        }

        public Task<Error> PlayAsync()
        {
            // Playback runs on a thread-pool thread. The returned task completes with SendWave's
            // result code.
            return Task.Run(new Func<Error>(SendWave));
        }

        public void StopPlay()
        {
            waveplayer.StopWave();
        }

        public bool IsPlaying => waveplayer.Playing;

        public DateTime StartTime => m_StartTime;

        public short UndoCount => m_Stack.Count;

        public string UndoDescription => m_Stack.Description;

        /// <summary>
        /// Restores the last undo snapshot and the selection and dirty flag saved with it.
        /// </summary>
        public void Undo()
        {
            try
            {
                UndoState undoState;
                // For an unsaved recording, the current audio is first written to a temp file. The
                // undo stack is given that path, the wave reloads from it, and the temp file is
                // then deleted.
                if (NewRecording)
                {
                    string tempFile = PathUtil.NewTempName();
                    short error = m_AudioFile.SaveAs(tempFile, Settings.Instance().DefaultWavFormat);
                    if (error != 0)
                    {
                        ErrorHandler.HandleError((Error)error);
                        return;
                    }
                    undoState = (UndoState)m_Stack.Undo(tempFile);
                    LoadFile(tempFile);
                    // LoadFile cleared Changed, so it is set again to keep the unsaved recording
                    // marked dirty.
                    Changed = true;
                    System.IO.File.Delete(tempFile);
                }
                else
                {
                    // For a file on disk, the undo stack is given the file's own path, and the
                    // audio is then reloaded from it.
                    undoState = (UndoState)m_Stack.Undo(m_AudioFile.FileName);
                    Changed = undoState.changed;
                    short error = m_AudioFile.Load();
                    if (error != 0)
                    {
                        ErrorHandler.HandleError((Error)error);
                        return;
                    }
                }
                ResetFlags();
                m_Selection = undoState.selection;
                m_SelectionStart = undoState.selectionStart;
                m_SelectionLength = undoState.selectionLength;
                Update();
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        /// <summary>
        /// Snapshots the whole audio into a temp file in the default format, together with the
        /// dirty flag and selection. Call it before an edit so Undo can return to this state.
        /// </summary>
        public void UndoSave(string description)
        {
            try
            {
                string tempFile = PathUtil.NewTempName();
                short error = m_AudioFile.SaveAs(tempFile, Settings.Instance().DefaultWavFormat);
                if (error != 0)
                {
                    ErrorHandler.HandleError((Error)error);
                    return;
                }
                UndoState undoState = default(UndoState);
                undoState.changed = Changed;
                undoState.selection = m_Selection;
                undoState.selectionStart = m_SelectionStart;
                undoState.selectionLength = m_SelectionLength;
                m_Stack.Save(tempFile, description, undoState);
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        public void UndoRemove()
        {
            m_Stack.Remove();
        }

        private void RaiseChangeEvent()
        {
            WaveChange(this, new EventArgs());
        }

        private void RaiseExitEvent()
        {
            WaveExit(this, new EventArgs());
        }

        public void OnSelectionLock()
        {
            SelectionLock(this, new EventArgs());
        }

        private void RaiseFilterChangeEvent()
        {
            FilterChange(this, new EventArgs());
        }

        private void RaisePlayerEvent()
        {
            PlayerBusy(this, new EventArgs());
        }

        /// <summary>
        /// Stops any playback before Remove disposes the player. m_Disposed is set even when
        /// disposing is false, so the cleanup can run only once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_Disposed && disposing)
            {
                if (waveplayer.Playing)
                {
                    StopPlay();
                }
                Remove();
            }
            m_Disposed = true;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The static SoundPlayer.Busy check lets only one wave play at a time. A second request
        /// gets E_BUSY and leaves the start time unchanged.
        /// </summary>
        private Error SendWave()
        {
            Error result = Error.E_OK;
            if (!SoundPlayer.Busy)
            {
                // As in GetSinfo, a selection counts only when it spans more than one sample.
                // Otherwise the whole file plays from sample 0.
                if (Selection && SelectionLength > 1)
                {
                    result = (Error)waveplayer.PlayWave(m_AudioFile.AudioHandle, View.FilterType, (uint)SelectionStart, (uint)SelectionLength);
                }
                else
                {
                    result = (Error)waveplayer.PlayWave(m_AudioFile.AudioHandle, View.FilterType, 0u, (uint)m_AudioFile.SampleCount);
                }
                // Set after PlayWave returns, including when it returned an error.
                m_StartTime = System.DateTime.Now;
            }
            else
            {
                result = Error.E_BUSY;
            }
            return result;
        }

        /// <summary>
        /// The state stored with each undo entry alongside the audio snapshot, restored by Undo
        /// after the audio is reloaded.
        /// </summary>
        private struct UndoState
        {
            internal bool changed;
            internal bool selection;
            internal int selectionStart;
            internal int selectionLength;
        }
    }
}
