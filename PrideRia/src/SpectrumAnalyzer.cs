/*
 * Turns recorded audio into a live spectrum for display as a linear trace, octave bars or
 * third-octave bars. After Start subscribes to one input channel, CaptureLoop fills FFT-sized
 * buffers with calibrated samples, then windows, transforms, averages and band-sums each full
 * buffer into power values on m_OutputQueue. DisplayLoop wakes every 50 ms, keeps only the newest
 * of those frames, converts it to dB and applies peak decay, reference subtraction, weighting and
 * max-hold. It then moves the frame to m_DisplayQueue and raises FrameReady, and UpdateDisplay on
 * the caller's thread draws the graph or fills the table from it. Settings are loaded in the
 * constructor and saved by SaveSettings, which Dispose also calls after stopping and joining the
 * capture thread.
 */
using System;
using System.Diagnostics;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using IxvoRix;
using static IxvoRix.AudioFile;
using PrideRia.App.Measurement;
using PrideRia.App.SFD;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Domain.Audio;
using PrideRia.Domain.Audio.Aether;
using PrideRia.Domain.Audio.BkSlm;
using PrideRia.Domain.DSP;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Window;
using PrideRia.Services;
using PrideRia.Services.UI;
using Transformer = PrideRia.Domain.DSP.Transformer;

internal sealed partial class SpectrumAnalyzer : IDisposable
{
    /// <summary>
    /// Raised by DisplayLoop each time it has placed a processed frame on m_DisplayQueue.
    /// </summary>
    private EventHandler m_FrameReady;
    /// <summary>
    /// Raised once by PowerSpectrumData when lintint averaging has summed its full number of
    /// blocks.
    /// </summary>
    private EventHandler m_IntegrationDone;
    private MeasurementSetup m_Setup;
    private CancellationTokenSource m_TokenSource;
    /// <summary>
    /// Frames in dB that DisplayLoop has finished and UpdateDisplay draws; only the newest entry is
    /// used.
    /// </summary>
    private ConcurrentQueue<SpectrumFrame> m_DisplayQueue;
    /// <summary>
    /// Power frames from CaptureLoop, not yet converted to dB; DisplayLoop drains it down to the
    /// newest one.
    /// </summary>
    private ConcurrentQueue<SpectrumFrame> m_OutputQueue;
    /// <summary>
    /// Raw sample blocks delivered by the Manifold subscription; m_AudioDispatch is released as
    /// blocks arrive.
    /// </summary>
    private ConcurrentQueue<float[]> m_AudioQueue;
    private Guid m_AudioSubscription = Guid.Empty;
    private SemaphoreSlim m_AudioDispatch;
    /// <summary>
    /// Milliseconds CaptureLoop waits for the dispatch semaphore before logging a timeout and
    /// waiting again.
    /// </summary>
    private int m_AudioTimeout;
    private Thread m_ThreadInput;
    private Thread m_ThreadOutput;
    private int m_SampleRate;
    /// <summary>
    /// Set in CaptureLoop's finally block once the capture thread has freed its buffer.
    /// </summary>
    private AutoResetEvent m_ThreadResetEvent;
    private Window m_Window;
    private bool m_Disposed;
    /// <summary>
    /// One more than the number of blocks summed into m_Sum, so it starts at 1 and is the divisor
    /// for the running mean.
    /// </summary>
    private int m_Count;
    private AveragingMode m_Average;
    /// <summary>
    /// Averaged power per FFT bin, length FftSize/2, which PushData turns into linear or band
    /// output.
    /// </summary>
    private float[] m_Current;
    /// <summary>
    /// Averaging state: a running sum for Linear and lintint, the previous smoothed value for exp.
    /// </summary>
    private float[] m_Sum;
    /// <summary>
    /// Reference spectra in dB indexed by level (0, 1 or 3), hence four slots; DisplayLoop
    /// subtracts them when enabled.
    /// </summary>
    private float[][] m_ReferenceData = new float[4][];
    /// <summary>
    /// Peak-decay values sized for the band fraction active at Start; GetPeaks skips frames of any
    /// other size.
    /// </summary>
    private float[] m_MaxData;
    /// <summary>
    /// Highest dB value seen per point for max-hold; reset to negative infinity so the first frame
    /// always replaces it.
    /// </summary>
    private float[] m_MaxDataBase;
    private bool m_MaxHold;
    private SpectrumFrame m_LastOutputData;
    /// <summary>
    /// Reference and max-hold traces, indexed by level like m_ReferenceData.
    /// </summary>
    private AETrace[] m_ReferenceTrace;
    private AETrace[] m_MaxHoldTrace;
    private Transformer m_Transformer;
    /// <summary>
    /// m_StartTimer marks the start of the current running stretch, and m_Timer holds the time
    /// gathered in earlier stretches.
    /// </summary>
    private DateTime m_StartTimer;
    private TimeSpan m_Timer;
    /// <summary>
    /// True once lintint integration has finished; this freezes GetElapsedTime at m_Timer.
    /// </summary>
    private bool m_MessageLogged;
    private ProcessState m_State;
    private int m_Channel;
    private bool m_PowerDensity;
    private int m_FftSize;
    private WindowType m_WindowType;
    private int m_BandFraction;
    private FilterId m_Weight;
    private int m_SmoothingFraction;
    private FilterId m_FilterLowerFrequency;
    private FilterId m_FilterUpperFrequency;
    private float m_PeakDecay;
    private int m_TimeConstantIndex;
    private bool m_ShowTable;
    private Color m_CurrentColor;
    private Color m_ReferenceColor;
    private Color m_MaxHoldColor;
    private short m_CurrentWidth;
    private short m_ReferenceWidth;
    private short m_MaxHoldWidth;
    private bool m_RefreshPending;
    private ReferenceMode m_ReferenceMode;
    private bool m_SubtractReference;
    private int m_DroppedSamples;
    private int m_SkippedBlocks;
    private int m_SkippedFrames;
    private double m_YMin;
    private double m_YMax;
    private bool m_AutoMin;
    private bool m_AutoMax;
    private bool m_AutoHold;

    /// <summary>
    /// One spectrum plus its level; the field named Channel holds the band fraction (0, 1 or 3),
    /// not an input channel.
    /// </summary>
    private struct SpectrumFrame
    {
        internal int Channel;
        internal float[] Spectrum;

        internal SpectrumFrame Copy()
        {
            // The array is cloned so DisplayLoop can change a copy in place while keeping the
            // original frame for the next timer tick.
            return new SpectrumFrame { Channel = Channel, Spectrum = (float[])Spectrum.Clone() };
        }
    }

    internal enum ProcessState
    {
        Off,
        On,
        Pause,
        /// <summary>
        /// The aliases share values with Off, On and Pause, so a test against either name gives the
        /// same result.
        /// </summary>
        Stopped = Off,
        Running = On,
        Paused = Pause,
    }

    internal enum ReferenceMode
    {
        None,
        BigSquare,
        Wallpaper,
        Custom,
    }

    /// <summary>
    /// none shows each block as it is; lintint sums a fixed number of blocks and then holds; Linear
    /// keeps a running mean; exp smooths exponentially.
    /// </summary>
    internal enum AveragingMode
    {
        none = 0,
        lintint = 1,
        Linear = 2,
        exp = 3,
    }

    /// <summary>
    /// Only sets fields here; the window, work arrays, subscription and threads are made in Start.
    /// </summary>
    internal SpectrumAnalyzer(MeasurementSetup setup)
    {
        m_Setup = setup;
        SetState(ProcessState.Off);
        // Smoothing starts at 0 and is not read from settings, so GetLinData copies bins unchanged
        // until SetSmoothingFraction is called.
        SetSmoothingFraction(0);
        SetPowerDensity(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/Freeze", false));
        SetBandFraction(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/Level", 0));
        SetLowFilter(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/FilterLowerFrequency", FilterId.zHz16));
        SetHighFilter(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/FilterUpperFrequency", FilterId.Hz20k));
        SetWeighting(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/Weight", FilterId.Unweighted));
        SetFftSize(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/Points", 4096));
        SetWindowType(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/Window", WindowType.hanning));
        SetPeakDecay(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/TimeConstant", 0.5f));
        SetYAutoMin(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/Maxhold", true));
        SetYAutoMax(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/Peakhold", true));
        SetYAutoHold(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/BandPower", true));
        SetYMinimum(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/Ymin", -90.0f));
        SetYMaximum(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/Ymax", 0.0f));
        SetTimeConstantIndex(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/Average", 5));
        // m_Average is still none at this point, so a stored value of none changes nothing, and
        // m_Sum is still null, so nothing gets cleared.
        SetAveragingMode(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/AverageType", AveragingMode.none));
        SetShowTable(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/TimeCurrent", false));
        SetMaxHoldEnabled(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/AutoScale", false));
        SetSubtractReference(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/SubtractReference", false));
        SetCurrentColor(ColorTranslator.FromOle(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/LastColor", ColorTranslator.ToOle(Color.Red))));
        SetReferenceColor(ColorTranslator.FromOle(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/AverageColor", ColorTranslator.ToOle(Color.Blue))));
        SetMaxHoldColor(ColorTranslator.FromOle(PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/PeakColor", ColorTranslator.ToOle(Color.DarkRed))));
        SetCurrentWidth((short)PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/LastWidth", 1));
        SetReferenceWidth((short)PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/AverageWidth", 2));
        SetMaxHoldWidth((short)PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/PeakWidth", 2));
        SetRefreshPending(false);
        // Read directly rather than through a setter, and never written back by SaveSettings.
        m_AudioTimeout = PrideRia.App.Settings.Settings.Instance().ReadSetting("Spectrum/AudioTimeout", 250);
        m_DisplayQueue = new ConcurrentQueue<SpectrumFrame>();
        m_OutputQueue = new ConcurrentQueue<SpectrumFrame>();
        m_ThreadResetEvent = new AutoResetEvent(false);
        m_ReferenceTrace = new AETrace[4];
        m_MaxHoldTrace = new AETrace[4];
        m_Transformer = new Transformer();
    }

    /// <summary>
    /// Lock-free subscribe: the loop retries the swap until no other thread has replaced the
    /// delegate between the read and CompareExchange, so a handler added at the same moment is not
    /// lost.
    /// </summary>
    internal void AddFrameReady(EventHandler newHandler)
    {
        EventHandler oldHandler = m_FrameReady;
        EventHandler compareHandler;
        do
        {
            compareHandler = oldHandler;
            EventHandler combinedHandler = (EventHandler)System.Delegate.Combine(compareHandler, newHandler);
            oldHandler = System.Threading.Interlocked.CompareExchange(ref m_FrameReady, combinedHandler, compareHandler);
        } while ((object)oldHandler != (object)compareHandler);
    }

    /// <summary>
    /// Same retry loop as AddFrameReady, but removes the handler; removing one that is not
    /// subscribed leaves the delegate unchanged.
    /// </summary>
    internal void RemoveFrameReady(EventHandler newHandler)
    {
        EventHandler oldHandler = m_FrameReady;
        EventHandler compareHandler;
        do
        {
            compareHandler = oldHandler;
            EventHandler remainingHandler = (EventHandler)System.Delegate.Remove(compareHandler, newHandler);
            oldHandler = System.Threading.Interlocked.CompareExchange(ref m_FrameReady, remainingHandler, compareHandler);
        } while ((object)oldHandler != (object)compareHandler);
    }

    /// <summary>
    /// Lock-free subscribe for IntegrationDone, using the same CompareExchange retry as
    /// AddFrameReady.
    /// </summary>
    internal void AddIntegrationDone(EventHandler newHandler)
    {
        EventHandler oldHandler = m_IntegrationDone;
        EventHandler compareHandler;
        do
        {
            compareHandler = oldHandler;
            EventHandler combinedHandler = (EventHandler)System.Delegate.Combine(compareHandler, newHandler);
            oldHandler = System.Threading.Interlocked.CompareExchange(ref m_IntegrationDone, combinedHandler, compareHandler);
        } while ((object)oldHandler != (object)compareHandler);
    }

    /// <summary>
    /// Lock-free unsubscribe for IntegrationDone.
    /// </summary>
    internal void RemoveIntegrationDone(EventHandler newHandler)
    {
        EventHandler oldHandler = m_IntegrationDone;
        EventHandler compareHandler;
        do
        {
            compareHandler = oldHandler;
            EventHandler remainingHandler = (EventHandler)System.Delegate.Remove(compareHandler, newHandler);
            oldHandler = System.Threading.Interlocked.CompareExchange(ref m_IntegrationDone, remainingHandler, compareHandler);
        } while ((object)oldHandler != (object)compareHandler);
    }

    internal ProcessState GetState()
    {
        return m_State;
    }

    private void SetState(ProcessState state)
    {
        m_State = state;
    }

    internal int GetChannel()
    {
        return m_Channel;
    }

    internal void SetChannel(int channel)
    {
        m_Channel = channel;
    }

    internal bool IsPowerDensity()
    {
        return m_PowerDensity;
    }

    internal void SetPowerDensity(bool set)
    {
        m_PowerDensity = set;
    }

    internal int GetFftSize()
    {
        return m_FftSize;
    }

    internal void SetFftSize(int fftSize)
    {
        m_FftSize = fftSize;
    }

    internal WindowType GetWindowType()
    {
        return m_WindowType;
    }

    internal void SetWindowType(WindowType type)
    {
        m_WindowType = type;
    }

    internal int GetBandFraction()
    {
        return m_BandFraction;
    }

    internal void SetBandFraction(int bandFraction)
    {
        m_BandFraction = bandFraction;
    }

    internal FilterId GetWeighting()
    {
        return m_Weight;
    }

    internal void SetWeighting(FilterId weight)
    {
        m_Weight = weight;
    }

    internal int GetSmoothingFraction()
    {
        return m_SmoothingFraction;
    }

    internal void SetSmoothingFraction(int fraction)
    {
        m_SmoothingFraction = fraction;
    }

    internal FilterId GetLowFilter()
    {
        return m_FilterLowerFrequency;
    }

    internal void SetLowFilter(FilterId filterId)
    {
        m_FilterLowerFrequency = filterId;
    }

    internal FilterId GetHighFilter()
    {
        return m_FilterUpperFrequency;
    }

    internal void SetHighFilter(FilterId filterId)
    {
        m_FilterUpperFrequency = filterId;
    }

    internal float GetPeakDecay()
    {
        return m_PeakDecay;
    }

    internal void SetPeakDecay(float peakDecay)
    {
        m_PeakDecay = peakDecay;
    }

    internal int GetTimeConstantIndex()
    {
        return m_TimeConstantIndex;
    }

    internal void SetTimeConstantIndex(int index)
    {
        m_TimeConstantIndex = index;
    }

    internal TimeSpan GetElapsedTime()
    {
        // While not paused and not finished integrating, the current stretch since m_StartTimer is
        // added to the stored total; otherwise only the stored total is returned.
        if (GetState() != ProcessState.Pause && !m_MessageLogged)
        {
            return m_Timer + (DateTime.Now - m_StartTimer);
        }
        else
        {
            return m_Timer;
        }
    }

    internal AveragingMode GetAveragingMode()
    {
        return m_Average;
    }

    internal void SetAveragingMode(AveragingMode average)
    {
        // On a real change the average restarts, so blocks taken under the old mode are not mixed
        // into the new one.
        if (average != m_Average)
        {
            m_Average = average;
            m_Count = 1;
            if (m_Sum != null)
            {
                // The bound uses the current FftSize/2 and assumes m_Sum was allocated by Start at
                // that size.
                for (int i = 0; i < GetFftSize() / 2; i++)
                {
                    m_Sum[i] = 0.0f;
                }
            }
        }
    }

    internal bool GetShowTable()
    {
        return m_ShowTable;
    }

    internal void SetShowTable(bool set)
    {
        m_ShowTable = set;
    }

    internal bool IsMaxHoldEnabled()
    {
        return m_MaxHold;
    }

    internal void SetMaxHoldEnabled(bool set)
    {
        // Any toggle clears max-hold to negative infinity, so the next frame sets fresh maxima.
        if (set != m_MaxHold)
        {
            m_MaxHold = set;
            if (m_MaxDataBase != null)
            {
                for (int i = 0; i < m_MaxDataBase.Length; i++)
                {
                    m_MaxDataBase[i] = float.NegativeInfinity;
                }
            }
        }
    }

    internal Color GetCurrentColor()
    {
        return m_CurrentColor;
    }

    internal void SetCurrentColor(Color color)
    {
        m_CurrentColor = color;
    }

    internal Color GetReferenceColor()
    {
        return m_ReferenceColor;
    }

    internal void SetReferenceColor(Color color)
    {
        m_ReferenceColor = color;
    }

    internal Color GetMaxHoldColor()
    {
        return m_MaxHoldColor;
    }

    internal void SetMaxHoldColor(Color color)
    {
        m_MaxHoldColor = color;
    }

    internal short GetCurrentWidth()
    {
        return m_CurrentWidth;
    }

    internal void SetCurrentWidth(short width)
    {
        m_CurrentWidth = width;
    }

    internal short GetReferenceWidth()
    {
        return m_ReferenceWidth;
    }

    internal void SetReferenceWidth(short width)
    {
        m_ReferenceWidth = width;
    }

    internal short GetMaxHoldWidth()
    {
        return m_MaxHoldWidth;
    }

    internal void SetMaxHoldWidth(short width)
    {
        m_MaxHoldWidth = width;
    }

    internal bool GetRefreshPending()
    {
        return m_RefreshPending;
    }

    internal void SetRefreshPending(bool set)
    {
        m_RefreshPending = set;
    }

    internal ReferenceMode GetReferenceMode()
    {
        return m_ReferenceMode;
    }

    internal void SetReferenceMode(ReferenceMode mode)
    {
        m_ReferenceMode = mode;
    }

    internal bool IsSubtractReference()
    {
        return m_SubtractReference;
    }

    internal void SetSubtractReference(bool set)
    {
        m_SubtractReference = set;
    }

    internal int GetDroppedSamples()
    {
        return m_DroppedSamples;
    }

    private void SetDroppedSamples(int count)
    {
        m_DroppedSamples = count;
    }

    internal int GetSkippedBlocks()
    {
        return m_SkippedBlocks;
    }

    private void SetSkippedBlocks(int count)
    {
        m_SkippedBlocks = count;
    }

    internal int GetSkippedFrames()
    {
        return m_SkippedFrames;
    }

    private void SetSkippedFrames(int count)
    {
        m_SkippedFrames = count;
    }

    internal double GetYMinimum()
    {
        return m_YMin;
    }

    internal void SetYMinimum(double yMin)
    {
        m_YMin = yMin;
    }

    internal double GetYMaximum()
    {
        return m_YMax;
    }

    internal void SetYMaximum(double yMax)
    {
        m_YMax = yMax;
    }

    internal bool IsYAutoMin()
    {
        return m_AutoMin;
    }

    internal void SetYAutoMin(bool set)
    {
        m_AutoMin = set;
    }

    internal bool IsYAutoMax()
    {
        return m_AutoMax;
    }

    internal void SetYAutoMax(bool set)
    {
        m_AutoMax = set;
    }

    internal bool IsYAutoHold()
    {
        return m_AutoHold;
    }

    internal void SetYAutoHold(bool set)
    {
        m_AutoHold = set;
    }

    internal void Start()
    {
        try
        {
            // From Off the elapsed-time total is reset; from Pause only a new stretch begins, so
            // earlier time is kept in m_Timer.
            if (GetState() == ProcessState.Off)
            {
                m_StartTimer = DateTime.Now;
                m_Timer = TimeSpan.Zero;
                m_MessageLogged = false;
            }
            else if (GetState() == ProcessState.Pause)
            {
                m_StartTimer = DateTime.Now;
            }
            else if (GetState() == ProcessState.On)
            {
                // Thrown only so the catch below passes it to the exception handler; the state
                // stays On.
                throw new SystemException("Spectrum: already on");
            }
            SetState(ProcessState.On);
            m_SampleRate = (int)SoundSystem.gSys.Recorder.SampleRate;
            // The window is rebuilt from the current settings, so a change of FFT size or window
            // type takes effect here.
            m_Window = WindowFactory.MakeWindow(GetWindowType(), GetFftSize(), m_SampleRate);
            m_Count = 1;
            int dataOut = GetDataOut(GetBandFraction());
            // Every Start, including a resume from Pause, reallocates these arrays, which restarts
            // averaging and clears max-hold.
            m_Current = new float[GetFftSize() / 2];
            m_Sum = new float[GetFftSize() / 2];
            m_MaxDataBase = new float[GetFftSize() / 2];
            for (int i = 0; i < GetFftSize() / 2; i++)
            {
                m_Sum[i] = 0.0f;
                m_MaxDataBase[i] = float.NegativeInfinity;
            }
            // Sized by the output length of the band fraction active now, e.g. FftSize/2 for level
            // 0.
            m_MaxData = new float[dataOut];
            for (int i = 0; i < dataOut; i++)
            {
                m_MaxData[i] = 0.0f;
            }
            // Threads and subscription are made only if none exist; Pause leaves both running, so
            // a resume reuses them.
            if (m_AudioSubscription == Guid.Empty)
            {
                m_AudioDispatch = new SemaphoreSlim(0);
                m_AudioQueue = new ConcurrentQueue<float[]>();
                m_AudioSubscription = SoundSystem.gSys.Manifold.Subscribe((short)GetChannel(), m_AudioQueue, m_AudioDispatch);
                m_TokenSource = new CancellationTokenSource();
                // Both threads get the same token, so one Cancel in Stop ends both loops.
                m_ThreadInput = new Thread(CaptureLoop);
                m_ThreadInput.Priority = ThreadPriority.AboveNormal;
                m_ThreadInput.Start(m_TokenSource.Token);
                m_ThreadOutput = new Thread(DisplayLoop);
                m_ThreadOutput.Priority = ThreadPriority.AboveNormal;
                m_ThreadOutput.Start(m_TokenSource.Token);
            }
        }
        catch (Exception ex)
        {
            PrideRia.Services.ExceptionHandler.HandleException(ex);
        }
    }

    internal void Pause()
    {
        // Adds the running stretch to the total; capture keeps draining blocks while paused but
        // does not process them.
        if (GetState() == ProcessState.On)
        {
            m_Timer += (DateTime.Now - m_StartTimer);
            SetState(ProcessState.Pause);
        }
    }

    internal void Stop()
    {
        if (GetState() != ProcessState.Off)
        {
            // Ends the subscription and cancels the token but does not wait for the threads;
            // ReleaseResources joins the capture thread.
            SoundSystem.gSys.Manifold.Cancel(m_AudioSubscription);
            m_TokenSource.Cancel();
            m_AudioSubscription = Guid.Empty;
            m_ThreadInput = null;
            m_ThreadOutput = null;
            SetState(ProcessState.Off);
        }
    }

    /// <summary>
    /// Writes the same keys the constructor reads; some values are saved as their ToString text.
    /// </summary>
    internal void SaveSettings()
    {
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/Level", GetBandFraction());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/FilterLowerFrequency", GetLowFilter().ToString());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/FilterUpperFrequency", GetHighFilter().ToString());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/Weight", GetWeighting().ToString());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/Points", GetFftSize());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/Window", GetWindowType().ToString());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/TimeConstant", GetPeakDecay());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/Maxhold", IsYAutoMin().ToString());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/Peakhold", IsYAutoMax().ToString());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/BandPower", IsYAutoHold().ToString());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/Ymin", GetYMinimum().ToString());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/Ymax", GetYMaximum().ToString());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/Average", GetTimeConstantIndex());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/AverageType", GetAveragingMode().ToString());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/TimeCurrent", GetShowTable());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/AutoScale", IsMaxHoldEnabled());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/LastColor", ColorTranslator.ToOle(GetCurrentColor()));
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/AverageColor", ColorTranslator.ToOle(GetReferenceColor()));
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/PeakColor", ColorTranslator.ToOle(GetMaxHoldColor()));
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/LastWidth", (int)GetCurrentWidth());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/AverageWidth", (int)GetReferenceWidth());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/PeakWidth", (int)GetMaxHoldWidth());
        PrideRia.App.Settings.Settings.Instance().WriteSetting("Spectrum/SubtractReference", IsSubtractReference());
    }

    /// <summary>
    /// Capture thread: gathers sample blocks into one unmanaged buffer of FftSize doubles and
    /// pushes a frame each time the buffer fills; it runs until the token is cancelled.
    /// </summary>
    internal unsafe void CaptureLoop(object pToken)
    {
        double* pData = null;
        var token = (CancellationToken)pToken;
        try
        {
            Recorder recorder = SoundSystem.gSys.Recorder;
            _ = recorder.Receiver;
            float gain = 0.0f;
            var allocSize = GetFftSize();
            // Unmanaged memory is used so the window and transform can work on a double pointer;
            // the finally block frees it.
            pData = (double*)(void*)Marshal.AllocHGlobal(allocSize * sizeof(double));
            var dataLeft = allocSize;
            while (!token.IsCancellationRequested)
            {
                try
                {
                    // Passing the token makes a cancelled wait throw OperationCanceledException,
                    // which the inner catch logs before the loop condition ends the thread.
                    if (m_AudioDispatch.Wait(m_AudioTimeout, token))
                    {
                        // When more than two blocks are waiting, the oldest are thrown away; the
                        // counter goes up by one per discarded block.
                        while (m_AudioQueue.Count > 2)
                        {
                            m_AudioQueue.TryDequeue(out var localQueueData);
                            SetDroppedSamples(GetDroppedSamples() + 1);
                        }
                        if (m_AudioQueue.TryDequeue(out var queueData))
                        {
                            // While paused, the block is still dequeued so the queue does not
                            // grow, but its samples are not used.
                            if (GetState() != ProcessState.Pause)
                            {
                                // An FFT size change replaces the buffer and starts filling from
                                // empty, dropping any partial block.
                                if (allocSize != GetFftSize())
                                {
                                    Marshal.FreeHGlobal((IntPtr)pData);
                                    pData = null;
                                    allocSize = GetFftSize();
                                    pData = (double*)(void*)Marshal.AllocHGlobal(allocSize * sizeof(double));
                                    dataLeft = allocSize;
                                }
                                // Gain is computed on the first processed block and then kept; a
                                // result of 0 makes it be computed again on the next block.
                                if (gain == 0.0f)
                                {
                                    gain = GetGain((short)GetChannel());
                                }
                                var dataCount = queueData.Length;
                                // Splits each block across buffer boundaries. Example: FftSize
                                // 4096 and blocks of 1000 samples leave dataLeft at 96 after four
                                // blocks; the fifth copies 96 samples, pushes a frame and then
                                // copies its other 904 samples to the start of the next buffer.
                                while (dataCount > 0)
                                {
                                    var n = Math.Min(dataCount, dataLeft);
                                    // i0 is the offset into the block and j0 the offset into the
                                    // buffer; the buffer always holds FftSize values here because
                                    // allocSize was brought up to date above.
                                    var i0 = queueData.Length - dataCount;
                                    var j0 = GetFftSize() - dataLeft;
                                    for (var i = 0; i < n; ++i)
                                    {
                                        pData[j0 + i] = gain * queueData[i0 + i];
                                    }
                                    dataCount -= n;
                                    dataLeft -= n;
                                    if (dataLeft <= 0)
                                    {
                                        // PushData changes the buffer in place, which is fine
                                        // because dataLeft is reset and the buffer is filled again
                                        // from the start.
                                        float[] rmsArray = PushData(pData);
                                        dataLeft = GetFftSize();
                                        SpectrumFrame outputData = new SpectrumFrame
                                        {
                                            Channel = GetBandFraction(),
                                            Spectrum = rmsArray
                                        };
                                        m_OutputQueue.Enqueue(outputData);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        Trace.TraceWarning("Recorder audio data timeout");
                    }
                }
                catch (OperationCanceledException)
                {
                    Trace.TraceError("Recorder close while waiting for data");
                }
            }
        }
        catch
        {
            throw;
        }
        finally
        {
            // Freeing here runs on normal exit and on error, after which the reset event tells any
            // waiter that capture has ended.
            Marshal.FreeHGlobal((IntPtr)pData);
            m_ThreadResetEvent.Set();
        }
    }

    /// <summary>
    /// Returns power values, not dB: linear bins for band fraction 0, or band sums plus one spare
    /// slot for the weighted total.
    /// </summary>
    private unsafe float[] PushData(double* data)
    {
        ApplyWindow(data);
        PowerSpectrumData(data);
        float[] finalData;
        if (GetBandFraction() == 0)
        {
            finalData = GetLinData(m_Current);
        }
        else
        {
            finalData = GetBandsData(m_Current, GetBandFraction());
        }
        return finalData;
    }

    private unsafe void ApplyWindow(double* data)
    {
        // The window and power transform run in place on the buffer; only the first FftSize/2
        // values are read later.
        m_Window.Apply(data, GetFftSize());
        // Apply window and compute power spectrum.
        m_Transformer.PowerSpectrum(GetFftSize(), data);
        // Scaling by 2/S1² gives a one-sided spectrum that corrects for the window's gain;
        // dividing also by ENBW turns power per bin into power density.
        var factor = 2 / (m_Window.S1 * m_Window.S1);
        if (IsPowerDensity())
        {
            factor /= m_Window.ENBW;
        }
        // Scale constant factor
        for (var i = 0; i < GetFftSize() / 2; ++i)
        {
            var pData = data + i;
            *pData *= factor;
        }
    }

    private unsafe void PowerSpectrumData(double* data)
    {
        // Linear and lintint restart the elapsed timer on their first block so the time shown
        // counts from the first averaged block.
        if (m_Count == 1 && (GetAveragingMode() == AveragingMode.Linear || GetAveragingMode() == AveragingMode.lintint)) m_StartTimer = DateTime.Now;

        // Seconds per block. Example: 4096 points at 48000 Hz gives about 0.0853 s.
        var dataInterval = (double)GetFftSize() / m_SampleRate;
        if (GetAveragingMode() == AveragingMode.exp)
        {
            // With index 5 the constant is 1 s, so the factor is exp(-0.0853) ≈ 0.918 and each new
            // block adds about 8 percent.
            var timeConstant = GetTimeConstant(GetTimeConstantIndex());
            var factor = Math.Exp(-dataInterval / timeConstant);
            for (var i = 0; i < GetFftSize() / 2; ++i)
            {
                m_Current[i] = (float)(factor * m_Sum[i] + (1 - factor) * data[i]);
                m_Sum[i] = m_Current[i];
            }
        }
        else if (GetAveragingMode() == AveragingMode.Linear)
        {
            // Number of blocks in the average. Example: 1 s / 0.0853 s = 11.7, truncated to 11; if
            // the constant is shorter than one block, n is 0.
            var n = (int)(GetTimeConstant(GetTimeConstantIndex()) / dataInterval);
            // Until n blocks are in, the result is the plain running mean of all blocks so far.
            if (m_Count <= n)
            {
                for (var i = 0; i < GetFftSize() / 2; ++i)
                {
                    m_Sum[i] += (float)data[i];
                    m_Current[i] = m_Sum[i] / m_Count;
                }
                ++m_Count;
            }
            else
            {
                for (var i = 0; i < GetFftSize() / 2; ++i)
                {
                    // After that m_Count stays at n + 1, and each block removes one average
                    // block's worth from the sum and adds the new block. With n = 0 this leaves
                    // just the newest block.
                    m_Sum[i] = m_Sum[i] - m_Sum[i] / m_Count + (float)data[i];
                    m_Current[i] = m_Sum[i] / m_Count;
                }
            }
        }
        else if (GetAveragingMode() == AveragingMode.lintint)
        {
            var n = (int)(GetTimeConstant(GetTimeConstantIndex()) / dataInterval);
            // Like Linear while filling, but once n blocks are summed m_Current is no longer
            // updated, so the result holds.
            if (m_Count <= n)
            {
                for (var i = 0; i < GetFftSize() / 2; ++i)
                {
                    m_Sum[i] += (float)data[i];
                    m_Current[i] = m_Sum[i] / m_Count;
                }
                ++m_Count;
            }
            // Runs once per integration: it stops the elapsed clock and raises IntegrationDone.
            // With n = 0 it fires on the first block without summing anything.
            if (!m_MessageLogged && m_Count > n)
            {
                m_MessageLogged = true;
                m_Timer += (DateTime.Now - m_StartTimer);
                m_IntegrationDone?.Invoke(this, new EventArgs());
            }
        }
        else // no averaging
        {
            for (var i = 0; i < GetFftSize() / 2; ++i)
            {
                m_Current[i] = (float)data[i];
            }
        }
    }

    /// <summary>
    /// Sums bin powers into fractional-octave bands. Level 1 gives octaves and level 3
    /// third-octaves; the array has one extra slot that ApplyFilter fills with the weighted total.
    /// </summary>
    private float[] GetBandsData(float[] data, int level)
    {
        int r = GetDataOut(level);
        float[] finalData;
        try
        {
            finalData = new float[r + 1];
        }
        catch
        {
            return null;
        }
        var interval = (double)GetFftSize() / m_SampleRate;
        // Half-band width ratio: 10^0.15 ≈ 1.413 for octaves, 10^0.05 ≈ 1.122 for thirds.
        var p = Math.Pow(10, 0.3 / (2 * level));
        // Centre frequency of the lower filter id, with id 6 at 1000 Hz and a factor of 10^0.3 per
        // id, so id 5 is about 501 Hz.
        var level6 = 1000.0 * Math.Pow(10, 0.3 * ((int)GetLowFilter() - 6));
        var reference0 = (double)level6 / Math.Pow(2, 0.5);
        // For level 1 this comes back to level6 itself; for level 3 it is level6 times 2^(-1/3),
        // one third below it.
        var reference1bottom = (double)reference0 * Math.Pow(2, 0.5 / level);
        try
        {
            for (var i = 0L; i < r; ++i)
            {
                var bandCenter = (double)reference1bottom * Math.Pow(2, (double)i / level);
                // Band edges become bin indices, at least 1 so DC is never summed. Example: a 1000
                // Hz octave with 4096 points at 48000 Hz gives bins 60 to 121.
                var j0 = (int)Math.Max(Math.Round((bandCenter / p) * interval), 1.0); // j0 > 0 required
                var j1 = (int)Math.Max(Math.Round((bandCenter * p) * interval), j0);
                // Clamped to the last bin used, so bands above the Nyquist frequency sum fewer
                // bins or only the top bin.
                j1 = Math.Min(j1, GetFftSize() / 2 - 1);
                var sum = 0.0f;
                for (var j = j0; j <= j1; ++j)
                {
                    sum += data[j];
                }
                finalData[i] = sum;
            }
        }
        catch
        {
            throw;
        }
        return finalData;
    }

    /// <summary>
    /// Returns FftSize/2 bins: an unchanged copy when smoothing is 0, otherwise a fractional-octave
    /// moving RMS over neighbouring bins.
    /// </summary>
    private float[] GetLinData(float[] data)
    {
        var halfFft = (GetFftSize() / 2);
        float[] finalArray = null;
        try
        {
            finalArray = new float[halfFft];
        }
        catch
        {
            return null;
        }
        if (GetSmoothingFraction() > 0)
        {
            var p = Math.Pow(10, 0.3 / (2 * GetSmoothingFraction()));
            var a = 2.0 * (halfFft - 1);
            // bandCenter times f is just n, so each output bin n averages input bins from about
            // n/p to n·p.
            var f = a / m_SampleRate;
            var j0 = 1;
            var j1 = 1;
            double sum = 0.0;
            for (var n = 0; n < halfFft; ++n)
            {
                var bandCenter = (double)n * m_SampleRate / a;
                // Example: smoothing 3 gives p ≈ 1.122, so bin 100 uses bins 89 to 112, which is
                // 24 values.
                var a1 = (int)Math.Max(Math.Round((bandCenter / p) * f), 1.0); // j0 > 0 required
                var b1 = (int)Math.Max(Math.Round((bandCenter * p) * f), a1);
                b1 = Math.Min(b1, halfFft - 1);
                // The sum of squares slides along: bins that have fallen below the new lower edge
                // are subtracted and newly covered bins added, so each bin is added once and
                // removed once.
                for (var i = j0; i < a1; ++i)
                {
                    sum -= data[i] * data[i];
                }
                for (var m = j1; m <= b1; ++m)
                {
                    sum += data[m] * data[m];
                }
                finalArray[n] = (float)Math.Sqrt(sum / (b1 - a1 + 1));
                j0 = a1;
                j1 = b1 + 1;
            }
        }
        else
        {
            data.CopyTo(finalArray, 0);
        }
        return finalArray;
    }

    /// <summary>
    /// Factor from raw sample values to calibrated units, chosen by recorder type and then by the
    /// default level calibration; with no calibration it stays 1.
    /// </summary>
    private float GetGain(short channel)
    {
        float gain = 1.0f;
        if (SoundSystem.gSys.Recorder.IsAether)
        {
            AetherRecorder aRecorder = (AetherRecorder)SoundSystem.gSys.Recorder;
            // Sensitivity and microphone gain in dB become a linear factor. Example: a sensitivity
            // of -26 with gain 0 gives 26 dB, so the reference is multiplied by about 19.95.
            float dBvoltsTos = -aRecorder.Sensitivity(channel) - m_Setup.Microphone(channel).Gain;
            gain = (float)(GetReference() * Math.Pow(10.0, dBvoltsTos / 20.0));
        }
        else if (SoundSystem.gSys.Recorder.IsSlm)
        {
            BkRecorder bkRecorder = (BkRecorder)SoundSystem.gSys.Recorder;
            gain = bkRecorder.Scale(channel);
        }
        else
        {
            LevelCalibration defaultCalibration = SoundSystem.gSys.DeviceSetup.GetDefaultLevelCalibration();
            if (defaultCalibration != null)
            {
                switch (defaultCalibration.Type)
                {
                    case CalibrationType.Unit:
                        gain = 1.0f;
                        break;
                    case CalibrationType.Voltage:
                        var mV = defaultCalibration.GetSensitivity(channel);
                        // A sensitivity at or below -1000 counts as uncalibrated and leaves gain
                        // at 1.
                        if (mV > -1000.0f)
                        {
                            float gain2 = m_Setup.Microphone(channel).Gain;
                            float dBvoltsTos = -defaultCalibration.GetSensitivity(channel) - gain2;
                            gain = (float)(GetReference() * Math.Pow(10.0, dBvoltsTos / 20.0));
                        }
                        else
                        {
                            gain = 1.0f; // uncalibrated
                        }
                        break;
                    case CalibrationType.Sound:
                        float gain1 = m_Setup.Microphone(channel).Gain;
                        float dBpaTodBFS = -defaultCalibration.GetSensitivity(channel) - gain1;
                        gain = (float)(GetReference() * Math.Pow(10.0, dBpaTodBFS / 20.0));
                        break;
                }
            }
        }
        return gain;
    }

    /// <summary>
    /// Display thread: a 50 ms timer wakes it; each wake-up turns the newest power frame into a
    /// finished dB frame for the UI.
    /// </summary>
    internal void DisplayLoop(object pToken)
    {
        SpectrumFrame outputData;
        SpectrumFrame lastData;
        var token = (CancellationToken)pToken;
        AutoResetEvent autoReset = new AutoResetEvent(false);
        System.Threading.Timer timer = new System.Threading.Timer(pState =>
        {
            autoReset.Set();
        }, null, 0, 50);
        try
        {
            lastData = default(SpectrumFrame);
            while (!token.IsCancellationRequested)
            {
                // The 2 s limit lets the loop check the token even if timer signals stop coming.
                autoReset.WaitOne(2000);
                if (token.IsCancellationRequested)
                {
                    return;
                }
                // Older frames are dropped so the display never lags; each one counts as a skipped
                // block.
                while (m_OutputQueue.Count > 1)
                {
                    m_OutputQueue.TryDequeue(out lastData);
                    SetSkippedBlocks(GetSkippedBlocks() + 1);
                }
                // If no new frame came in, lastData still holds the previous one and is processed
                // again, so peak decay continues between blocks.
                if (!m_OutputQueue.IsEmpty)
                {
                    m_OutputQueue.TryDequeue(out lastData);
                }
                if (lastData.Spectrum != null)
                {
                    outputData = lastData.Copy();
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                    if (GetAveragingMode() == AveragingMode.none)
                    {
                        // Peak decay runs only without averaging, and on power values, because
                        // AdjustLevel has not yet converted to dB.
                        GetPeaks(outputData);
                    }
                    AdjustLevel(outputData.Spectrum);
                    if (GetReferenceMode() != ReferenceMode.None && IsSubtractReference())
                    {
                        for (var i = 0; i < outputData.Spectrum.Length; ++i)
                        {
                            // Both sides are in dB, so subtracting gives a level difference; the
                            // reference is chosen by the frame's level.
                            outputData.Spectrum[i] -= m_ReferenceData[outputData.Channel][i];
                        }
                    }
                    // Weighting is summed only for band frames; linear frames have no total slot.
                    if (lastData.Channel != 0)
                    {
                        ApplyFilter(outputData.Spectrum, outputData.Channel);
                    }
                    if (IsMaxHoldEnabled())
                    {
                        GetMaxData(outputData);
                    }
                    // Frames are queued only while a handler is attached, so m_DisplayQueue does
                    // not fill with frames nobody draws.
                    if (m_FrameReady != null)
                    {
                        m_DisplayQueue.Enqueue(outputData);
                        m_FrameReady?.Invoke(this, new EventArgs());
                    }
                }
            }
        }
        catch
        {
            throw;
        }
        finally
        {
            timer.Dispose();
        }
    }

    /// <summary>
    /// Keeps the highest dB value per point and rebuilds the max-hold trace only when the size
    /// changed or some point rose.
    /// </summary>
    private void GetMaxData(SpectrumFrame outputData)
    {
        var set = false;
        if (m_MaxDataBase == null)
        {
            m_MaxDataBase = new float[outputData.Spectrum.Length];
            for (var i = 0; i < m_MaxDataBase.Length; ++i)
            {
                m_MaxDataBase[i] = float.NegativeInfinity;
            }
            set = true;
        }
        else if (m_MaxDataBase.Length != outputData.Spectrum.Length)
        {
            m_MaxDataBase = new float[outputData.Spectrum.Length];
            for (var i = 0; i < m_MaxDataBase.Length; ++i)
            {
                m_MaxDataBase[i] = float.NegativeInfinity;
            }
            set = true;
        }
        for (var i = 0; i < m_MaxDataBase.Length; ++i)
        {
            if (outputData.Spectrum[i] > m_MaxDataBase[i])
            {
                m_MaxDataBase[i] = outputData.Spectrum[i];
                set = true;
            }
        }
        if (set)
        {
            AETrace trace = new AETrace();
            trace.Color = GetMaxHoldColor();
            // Linear frames use a line trace and band frames a barline trace, matching the
            // reference traces.
            trace.Style = outputData.Channel == 0 ? AETrace.TraceStyle.line : AETrace.TraceStyle.barline;
            trace.LineStyle = DashStyle.Solid;
            trace.Width = GetMaxHoldWidth();
            SetTrace(trace, m_MaxDataBase, outputData.Channel);
            m_MaxHoldTrace[outputData.Channel] = trace;
        }
    }

    // Value decays towards smaller amplitude with decay factor if data point < peak hold data
    private void GetPeaks(SpectrumFrame outputData)
    {
        // Returns early when m_MaxData was sized for another level at Start; band frames are one
        // longer than GetDataOut, so the last slot is left as it is.
        if (m_MaxData.Length != GetDataOut(outputData.Channel) || outputData.Spectrum.Length < m_MaxData.Length)
        {
            return;
        }
        var dataOut = GetDataOut(outputData.Channel);
        for (var i = 0; i < dataOut; i++)
        {
            if (outputData.Spectrum[i] > m_MaxData[i])
            {
                m_MaxData[i] = outputData.Spectrum[i];
            }
            else
            {
                // Example: with a decay of 0.5, a held 10 and a new 4 give 10 - 0.5 × 6 = 7.
                m_MaxData[i] -= GetPeakDecay() * (m_MaxData[i] - outputData.Spectrum[i]);
            }
            outputData.Spectrum[i] = m_MaxData[i];
        }
    }

    /// <summary>
    /// Converts power to dB, as 20·log10(√P / reference). Example: P = 1 with a reference of 2e-05
    /// gives about 94 dB; P = 0 gives negative infinity.
    /// </summary>
    private void AdjustLevel(float[] data)
    {
        double reference = GetReference();
        for (var i = 0; i < data.Length; ++i)
        {
            // NaN and negative infinity fail this test and become NaN.
            if (data[i] > double.MinValue)
                data[i] = (float)(20.0 * Math.Log10(Math.Sqrt(((double)data[i])) / reference));
            else
                data[i] = float.NaN;
        }
    }

    /// <summary>
    /// Energy-adds the weighted band levels into the slot after the last band. The weighting for
    /// each band is looked up by its filter id, which GetRange gives for the level.
    /// </summary>
    private void ApplyFilter(float[] data, int level)
    {
        if (GetWeighting() != FilterId.Unweighted && level != 0)
        {
            double sum = double.NegativeInfinity;
            var (loLimit, hiLimit) = GetRange(level);
            for (var i = loLimit; i <= hiLimit; ++i)
            {
                sum = MathUtil.EnergyAdd(sum, data[i - loLimit] + Weights.Weighting(GetWeighting(), (FilterId)i));
            }
            data[hiLimit - loLimit + 1] = (float)sum;
        }
    }

    /// <summary>
    /// Level reference used by GetGain and AdjustLevel, chosen by the default calibration type; 1
    /// when there is none.
    /// </summary>
    private float GetReference()
    {
        float reference = 1;
        LevelCalibration defaultCalibration = SoundSystem.gSys.DeviceSetup.GetDefaultLevelCalibration();
        if (defaultCalibration != null)
        {
            switch (defaultCalibration.Type)
            {
                case CalibrationType.Unit:
                    reference = 1;
                    break;
                case CalibrationType.Voltage:
                    reference = 2e-05f;
                    break;
                case CalibrationType.Sound:
                    reference = defaultCalibration.Conversion;
                    break;
            }
        }
        return reference;
    }

    /// <summary>
    /// Runs on the caller's thread: keeps only the newest finished frame, counting dropped ones,
    /// and shows it either as the table or the graph.
    /// </summary>
    internal void UpdateDisplay(AEGraph aeGraph, DataGridView dataGridView)
    {
        while (m_DisplayQueue.Count > 1)
        {
            m_DisplayQueue.TryDequeue(out m_LastOutputData);
            SetSkippedFrames(GetSkippedFrames() + 1);
        }
        if (m_DisplayQueue.TryDequeue(out m_LastOutputData))
        {
            if (GetShowTable())
            {
                FillTable(dataGridView);
                return;
            }
            DrawGraph(aeGraph);
        }
    }

    internal void FillTable(DataGridView dataGridView)
    {
        // A frame built under another band fraction, e.g. just after switching, is ignored because
        // its length would not match the rows.
        if (m_LastOutputData.Channel != GetBandFraction())
        {
            return;
        }
        var argReferenceTrace = GetReferenceMode() != ReferenceMode.None && m_ReferenceTrace != null;
        var argMaxHoldTrace = IsMaxHoldEnabled() && m_MaxHoldTrace != null;
        var argCurrentTrace = m_LastOutputData.Spectrum != null;
        // Column visibility follows what exists: dpeak follows the reference trace and dref
        // follows max-hold.
        dataGridView.Columns["dpeak"].Visible = argReferenceTrace;
        dataGridView.Columns["dref"].Visible = argMaxHoldTrace;
        var (loLimit, hiLimit) = GetRange(GetBandFraction());
        // One row per band plus one for the weighted total; that last row is filled only when
        // weighting is on.
        dataGridView.RowCount = hiLimit - loLimit + 2;
        int i;
        for (i = 0; i < hiLimit - loLimit + 1; ++i)
        {
            dataGridView.Rows[i].Cells[0].Value = FilterSupport.GetFilterText((FilterId)(i + loLimit));
            if (argCurrentTrace)
            {
                dataGridView.Rows[i].Cells[1].Value = ParamSupport.ApplyParamFormat(m_LastOutputData.Spectrum[i], ParamType.PAR_LEQ);
            }
            if (argReferenceTrace)
            {
                dataGridView.Rows[i].Cells[2].Value = ParamSupport.ApplyParamFormat(m_ReferenceTrace[GetBandFraction()][i].y, ParamType.PAR_LEQ);
            }
            if (argMaxHoldTrace)
            {
                dataGridView.Rows[i].Cells[3].Value = ParamSupport.ApplyParamFormat(m_MaxHoldTrace[GetBandFraction()][i].y, ParamType.PAR_LEQ);
            }
        }
        if (GetWeighting() != FilterId.Unweighted)
        {
            i = hiLimit - loLimit + 1;
            dataGridView.Rows[hiLimit - loLimit + 1].Cells[0].Value = FilterSupport.GetFilterText(GetWeighting());
            if (argCurrentTrace)
            {
                dataGridView.Rows[i].Cells[1].Value = ParamSupport.ApplyParamFormat(m_LastOutputData.Spectrum[i], ParamType.PAR_LEQ);
            }
            if (argReferenceTrace)
            {
                dataGridView.Rows[i].Cells[2].Value = ParamSupport.ApplyParamFormat(m_ReferenceTrace[GetBandFraction()][i].y, ParamType.PAR_LEQ);
            }
            if (argMaxHoldTrace)
            {
                dataGridView.Rows[i].Cells[3].Value = ParamSupport.ApplyParamFormat(m_MaxHoldTrace[GetBandFraction()][i].y, ParamType.PAR_LEQ);
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole graph for each frame. The reference trace is left out while it is being
    /// subtracted, because the current trace is then already relative to it.
    /// </summary>
    internal void DrawGraph(AEGraph aeGraph)
    {
        GraphInit(aeGraph, GetBandFraction());
        if (GetReferenceMode() != ReferenceMode.None && !IsSubtractReference() && m_ReferenceTrace[GetBandFraction()] != null)
        {
            aeGraph.AddTrace(m_ReferenceTrace[GetBandFraction()]);
        }
        if (IsMaxHoldEnabled() && m_MaxHoldTrace[GetBandFraction()] != null)
        {
            aeGraph.AddTrace(m_MaxHoldTrace[GetBandFraction()]);
        }
        if (m_LastOutputData.Spectrum != null)
        {
            var traceStyle = m_LastOutputData.Channel == 0 ? AETrace.TraceStyle.line : AETrace.TraceStyle.bar;
            var aETrace = aeGraph.AddTrace(GetCurrentColor(), traceStyle, GetCurrentWidth(), DashStyle.Solid, string.Empty);
            SetTrace(aETrace, m_LastOutputData.Spectrum, m_LastOutputData.Channel);
        }
        aeGraph.Refresh();
    }

    private void GraphInit(AEGraph aeGraph, int level)
    {
        aeGraph.Init();
        aeGraph.Title1 = string.Empty;
        aeGraph.Title2 = string.Empty;
        aeGraph.YAutoMin = IsYAutoMin();
        aeGraph.YAutoMax = IsYAutoMax();
        aeGraph.YAutoHold = IsYAutoHold();
        aeGraph.AutoScaleDelay = 5;
        aeGraph.YMin = GetYMinimum();
        aeGraph.YMax = GetYMaximum();
        aeGraph.ShowGrid = true;
        aeGraph.GridColor = SystemColors.ControlDark;
        aeGraph.ShowLegend = false;
        aeGraph.Weighting = GetWeighting();
        aeGraph.Xlabel = Resources2.StringResource279();
        LevelCalibration levelCalibration = SoundSystem.gSys.DeviceSetup.GetLevelCalibration(m_Setup.LevelCal);
        // The y-axis label depends on voltage calibration and on power density.
        if (levelCalibration.IsValid && levelCalibration.Type == CalibrationType.Voltage)
        {
            aeGraph.Ylabel = IsPowerDensity() ? Resources2.StringResource395() : Resources2.StringResource394();
        }
        else
        {
            aeGraph.Ylabel = IsPowerDensity() ? Resources2.StringResource303() : Resources2.StringResource302();
        }
        // For levels 1 and 3 the x axis is in filter-id units, matching the x values SetTrace
        // uses.
        var (x0, x1) = GetRange(level);
        aeGraph.XMin = x0;
        aeGraph.XMax = x1;
        if (level == 1)
        {
            aeGraph.XScaleType = GetWeighting() == FilterId.Unweighted ? AEGraph.ScaleTypeX.octaves : AEGraph.ScaleTypeX.octavesW;
            return;
        }
        if (level == 3)
        {
            aeGraph.XScaleType = GetWeighting() == FilterId.Unweighted ? AEGraph.ScaleTypeX.terts : AEGraph.ScaleTypeX.tertsW;
            return;
        }
        // All other levels use a frequency axis spanning the lower and upper filters.
        aeGraph.XScaleType = AEGraph.ScaleTypeX.decades;
        aeGraph.XMin = FilterSupport.GetLowerFrequency(GetLowFilter());
        aeGraph.XMax = FilterSupport.GetUpperFrequency(GetHighFilter());
    }

    /// <summary>
    /// Band data is plotted against filter ids, with the weighted total one step past the last
    /// band. Linear data is plotted against frequency from bin 1 up, skipping DC.
    /// </summary>
    private void SetTrace(AETrace trace, float[] data, int level)
    {
        var (x0, x1) = GetRange(level);

        if (level == 1 || level == 3)
        {
            if (GetWeighting() != FilterId.Unweighted)
            {
                x1 += 1;
            }
            for (var i = x0; i <= x1; ++i)
            {
                trace.AddPointNoSort(i, data[i - x0]);
            }
            return;
        }
        for (var i = 1; i < data.Length; ++i)
        {
            // Example: 2048 bins at 48000 Hz puts bin 1 at about 11.72 Hz.
            var f = (double)i * m_SampleRate / (2 * data.Length);
            trace.AddPointNoSort(f, data[i]);
        }
    }

    /// <summary>
    /// Makes the current averaged spectrum the reference for every level.
    /// </summary>
    internal void RefreshSpectrum()
    {
        GetTraceData(m_Current);
    }

    internal void ProcessShape(Shape shape)
    {
        var halfFft = GetFftSize() / 2;
        float[] array = shape.Spectrum(halfFft, m_SampleRate);
        float reference = GetReference();
        for (var i = 0; i < halfFft; i++)
        {
            // Shape amplitudes are scaled by the reference and squared into power, so they go
            // through the same path as measured data.
            var p = array[i] * reference;
            array[i] = p * p;
        }
        GetTraceData(array);
    }

    /// <summary>
    /// For levels 0, 1 and 3, builds a dB spectrum with weighting, stores a copy in m_ReferenceData
    /// and stores a reference trace for that level.
    /// </summary>
    private void GetTraceData(float[] data)
    {
        List<int> levels = new List<int>() { 0, 1, 3 };
        foreach (int level in levels)
        {
            float[] data1;

            if (level == 0)
            {
                data1 = GetLinData(data);
            }
            else
            {
                data1 = GetBandsData(data, level);
            }
            AdjustLevel(data1);
            ApplyFilter(data1, level);
            int length;
            if (level == 0)
            {
                length = GetDataOut(level);
            }
            else
            {
                // Band data keeps its extra weighted-total slot, so subtraction can cover the
                // whole frame.
                length = GetDataOut(level) + 1;
            }
            m_ReferenceData[level] = new float[length];
            for (int i = 0; i < length; i++)
            {
                m_ReferenceData[level][i] = data1[i];
            }

            AETrace trace = new AETrace();
            trace.Color = GetReferenceColor();
            trace.Style = level == 0 ? AETrace.TraceStyle.line : AETrace.TraceStyle.barline;
            trace.LineStyle = DashStyle.Solid;
            trace.Width = GetReferenceWidth();
            SetTrace(trace, data1, level);
            m_ReferenceTrace[level] = trace;
        }
    }

    /// <summary>
    /// Output length per frame. Example: filter ids 4 to 13 give 10 octave bands or 30 third-octave
    /// bands; level 0 gives FftSize/2 bins.
    /// </summary>
    private int GetDataOut(int level)
    {
        if (level != 0)
        {
            return ((int)GetHighFilter() - (int)GetLowFilter() + 1) * level;
        }
        return GetFftSize() / 2;
    }

    /// <summary>
    /// Filter-id span of a level. Third-octave ids are low·3+11 to high·3+13; for ids 4 to 13 that
    /// is 23 to 52, which is 30 bands and matches GetDataOut.
    /// </summary>
    private (int min, int max) GetRange(int level)
    {
        int min = (int)GetLowFilter();
        int max = (int)GetHighFilter();

        if (level == 3)
        {
            min = (int)GetLowFilter() * 3 + 11;
            max = (int)GetHighFilter() * 3 + 13;
        }
        return (min, max);
    }

    internal static string FormatFftSize(int average)
    {
        // Below 5 it shows 32 shifted right by the index, from 5 on a power of two. A unit is
        // added only at 0, 2 and 5, so 0 gives "32 ms" and 3 gives "4".
        var timeString = average < 5 ? $"{32 >> average}" : $"{1 << (average - 5)}";
        if (average == 0)
        {
            timeString += " ms";
        }
        else if (average == 2)
        {
            timeString += " s";
        }
        else if (average == 5)
        {
            timeString += " min";
        }
        return timeString;
    }

    /// <summary> Returns exponential time weighting constant.  </summary>
    internal static float GetTimeConstant(int average)
    {
        // Example: index 0 gives 1/32 s, index 5 gives 1 s and index 10 gives 32 s; Linear and
        // lintint also use it to count blocks.
        return (1 << average) / 32.0f;
    }

    #region  IDisposable Support

    private void ReleaseResources(bool disposing)
    {
        if (!m_Disposed)
        {
            if (disposing)
            {
                // The capture thread is joined before the semaphore and token source are disposed,
                // so it never waits on disposed objects; the display thread is not joined.
                if (GetState() != ProcessState.Off)
                {
                    var captureThread = m_ThreadInput;
                    Stop();
                    captureThread?.Join();
                }
                // Settings are saved on every first Dispose, whether or not the analyser ran.
                SaveSettings();
                if (m_ThreadResetEvent != null) m_ThreadResetEvent.Dispose();
                if (m_AudioDispatch != null) m_AudioDispatch.Dispose();
                if (m_TokenSource != null) m_TokenSource.Dispose();
                if (m_Transformer != null) m_Transformer.Dispose();
            }
        }
        m_Disposed = true;
    }

    public void Dispose()
    {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
