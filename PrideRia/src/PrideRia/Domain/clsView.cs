/*
 * Displays one loaded audio wave through a ViewHandler, which processes and draws the data for the
 * current display type: pressure, ETC, forward, decay, spectrum or phase. Property setters pass
 * values to that handler and set a dirty flag. Processing is deferred until ProcCount or ReProcess
 * is called. Painting, printing and clipboard export draw the grid, axes, own trace and any
 * overlay waves, copying this view's settings onto each overlay first so all traces share one view
 * type and y range. Changes to some display choices are saved through the Settings singleton, and
 * CreateViewHandler reads them back when it builds a new handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO;
using IxvoRix;
using Settings = PrideRia.App.Settings;
using PrideRia.Services;
using System.Drawing.Imaging;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Filter;

namespace PrideRia.Domain
{
    /// <summary>
    /// Holds one ViewHandler at a time and swaps it when View changes. Owns the overlay waves kept
    /// in m_Overlay and closes them in RemoveOverlay and Dispose.
    /// </summary>
    public class clsView : IDisposable
    {

        #region ViewType
        /// <summary>
        /// View casts between this enum and ViewHandler.ViewType by integer value, not by name, so
        /// the two enums' members are paired by their position.
        /// </summary>
        public enum ViewType
        {
            VIEW_PRESSURE,
            VIEW_ETC,
            VIEW_FORWARD,
            VIEW_DECAY,
            VIEW_SPECTRUM,
            VIEW_PHASE
        }
        #endregion

        #region Variables
        /// <summary>
        /// The host wave: its Valid flag gates painting, and its selection sets the processing
        /// range for frequency views.
        /// </summary>
        private clsWave m_Wave;
        private AudioFile m_AudioFile;
        /// <summary>
        /// Replaced as a whole by CreateViewHandler whenever View changes, so nothing should keep a
        /// reference to an older handler, which is disposed by then.
        /// </summary>
        private ViewHandler m_ViewHandler;

        /// <summary>
        /// Visible-range values stored for callers; within this class only CopyViewSettings writes
        /// them, and they are not passed to the handler here.
        /// </summary>
        private int m_StartSample;
        private int m_SampleCount;
        private int m_MinSample;

        /// <summary>
        /// Dirty flag set by every setter that changes a processing input. It is cleared only at
        /// the end of ReProcess's processing step, so an exception before that leaves it set and
        /// the next ProcCount read tries again.
        /// </summary>
        private bool m_NewProcess;
        /// <summary>
        /// Set when View crosses between time and frequency domain; ReProcess then resets the
        /// handler's processing start and count before processing.
        /// </summary>
        private bool m_NewRange;

        /// <summary>
        /// When true, overlays are drawn first and this view's trace last, so its trace lies on
        /// top.
        /// </summary>
        private bool m_InFront;
        private bool m_IsOverlay;

        /// <summary>
        /// Overlay waves keyed by clsWave.Key. GetOverlayName indexes them and AlignOverlay picks
        /// the first in the dictionary's enumeration order.
        /// </summary>
        private Dictionary<String, clsWave> m_Overlay = new Dictionary<string, clsWave>();
        
        private bool disposedValue;

        /// <summary>
        /// Starts with an empty delegate, so FilterType can raise the event without a null check.
        /// </summary>
        public event EventHandler FilterChange = delegate { };
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// Starts in the pressure view with m_NewProcess set, so the first ProcCount read runs
        /// processing.
        /// </summary>
        public clsView(clsWave Wave, AudioFile AudioFile)
        {
            m_Wave = Wave;
            m_AudioFile = AudioFile;

            // Passing null as the old handler makes CreateViewHandler take its initial values from
            // settings instead of copying them.
            m_ViewHandler = CreateViewHandler(null, clsView.ViewType.VIEW_PRESSURE);

            m_NewProcess = true;
            m_NewRange = false;

            m_InFront = false;
            m_IsOverlay = false;
        }     
        #endregion
   
        #region Properties
        /// <summary>
        /// Only marks the view dirty; the work runs on the next ProcCount read or ReProcess call.
        /// </summary>
        public void Invalidate()
        {
            m_NewProcess = true;
        }

        public clsView.ViewType View
        {
            get
            {
                return (clsView.ViewType)m_ViewHandler.View;
            }
            set
            {
                // Compares through the cast to ViewHandler.ViewType, so setting the current view
                // again keeps the existing handler and its processed data.
                if (m_ViewHandler.View != (ViewHandler.ViewType)value)
                {
                    if (((IsTimeDomain && (value == clsView.ViewType.VIEW_SPECTRUM || value == clsView.ViewType.VIEW_PHASE)) || (!IsTimeDomain && (value != clsView.ViewType.VIEW_SPECTRUM && value != clsView.ViewType.VIEW_PHASE))))
                    {
                        m_NewRange = true;
                    }

                    // CreateViewHandler copies the old handler's processing settings into the new
                    // one and disposes the old handler.
                    m_ViewHandler = CreateViewHandler(m_ViewHandler, value);
                    m_NewProcess = true;
                }
            }
        }

        public int StartSample
        {
            get
            {
                return m_StartSample;
            }
            set
            {
                m_StartSample = value;
            }
        }

        public int SampleCount
        {
            get
            {
                return m_SampleCount;
            }
            set
            {
                m_SampleCount = value;
            }
        }

        public int MinSample
        {
            get
            {
                return m_MinSample;
            }
            set
            {
                m_MinSample = value;
            }
        }

        /// <summary>
        /// On a real change, marks the view dirty before raising FilterChange. Handlers therefore
        /// see a view that will reprocess on its next ProcCount read.
        /// </summary>
        public FilterId FilterType
        {
            get
            {
                return m_ViewHandler.FilterIndex;
            }
            set
            {
                if (m_ViewHandler.FilterIndex != value)
                {
                    m_ViewHandler.FilterIndex = value;
                    m_NewProcess = true;

                    FilterChange(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// This setter and those below mark the view dirty only when the value really differs.
        /// SyncOverlay can then push the same values on every paint without forcing the overlays to
        /// reprocess.
        /// </summary>
        public bool AutoScale
        {
            get
            {
                return m_ViewHandler.AutoScale;
            }
            set
            {
                if (value != m_ViewHandler.AutoScale)
                {
                    m_ViewHandler.AutoScale = value;
                    m_NewProcess = true;
                }
            }
        }

        public float dBRange
        {
            get
            {
                return (float)m_ViewHandler.DbRange;
            }
            set
            {
                // The float value is widened to double for the comparison with the handler's
                // DbRange.
                if (m_ViewHandler.DbRange != value)
                {
                    m_ViewHandler.DbRange = value;
                    m_NewProcess = true;
                }
            }
        }

        public short Smooth
        {
            get
            {
                return m_ViewHandler.Smoothing;
            }
            set
            {
                if (value != m_ViewHandler.Smoothing)
                {
                    m_ViewHandler.Smoothing = value;
                    m_NewProcess = true;
                }
            }
        }

        public bool NoiseCompensation
        {
            get
            {
                return m_ViewHandler.NoiseCompensation;
            }
            set
            {
                if (value != m_ViewHandler.NoiseCompensation)
                {
                    m_ViewHandler.NoiseCompensation = value;
                    m_NewProcess = true;
                }
            }
        }

        public ViewHandler.EtcFilterType RFilter
        {
            get
            {
                return m_ViewHandler.EtcFilter;
            }
            set
            {
                if (value != m_ViewHandler.EtcFilter)
                {
                    m_ViewHandler.EtcFilter = value;
                    m_NewProcess = true;
                }
            }
        }

        public short FFTWindow
        {
            get
            {
                return m_ViewHandler.FftWindow;
            }
            set
            {
                if (value != m_ViewHandler.FftWindow)
                {
                    m_ViewHandler.FftWindow = value;
                    m_NewProcess = true;
                }
            }
        }

        /// <summary>
        /// Saved under a key built from the view name, such as "UI:Yaxis:VIEW_SPECTRUM".
        /// CreateViewHandler reads the same key, so each view type restores its own y scale.
        /// </summary>
        public YAxis.YAxisScaleType YScaleType
        {
            get
            {
                return m_ViewHandler.YAxisScale;
            }
            set
            {
                if (m_ViewHandler.YAxisScale != value)
                {
                    m_ViewHandler.YAxisScale = value;
                    m_NewProcess = true;

                    Settings.Settings.Instance().WriteSetting("UI:Yaxis:" + View.ToString(), (int)value);
                }
            }
        }

        /// <summary>
        /// Does not mark the view dirty. Only LIN, OLOG and DLOG are saved, under one shared key
        /// that CreateViewHandler reads back for both spectrum and phase views.
        /// </summary>
        public XAxis.XAxisScaleType XScaleType
        {
            get
            {
                return m_ViewHandler.XAxisScale;
            }
            set
            {
                if (m_ViewHandler.XAxisScale != value)
                {
                    m_ViewHandler.XAxisScale = value;

                    if (value == XAxis.XAxisScaleType.LIN ||
                        value == XAxis.XAxisScaleType.OLOG ||
                        value == XAxis.XAxisScaleType.DLOG)
                    {
                        Settings.Settings.Instance().WriteSetting("UI:Xaxis:Freq", (int)value);
                    }
                }
            }
        }

        /// <summary>
        /// Changes only the axis labelling, so the view is not marked dirty; the setting is written
        /// on every set, even when the value is unchanged.
        /// </summary>
        public bool XaxisOffset
        {
            get
            {
                return m_ViewHandler.TimeOffset;
            }
            set
            {
                if (m_ViewHandler.TimeOffset != value)
                {
                    m_ViewHandler.TimeOffset = value;
                }
                Settings.Settings.Instance().WriteSetting("UI:Xaxis:zero",value);
            }
        }

        public float ScaledNoise(short channel)
		{
            return 0;
		}

        /// <summary>
        /// Reading this property can run the full processing step as a side effect.
        /// CopyViewSettings, GetLogSample and GetLinSample depend on it to get a count that matches
        /// the current settings.
        /// </summary>
        public int ProcCount
        {
            get
            {
                if (m_NewProcess)
                {
                    ReProcess();
                }
                return m_ViewHandler.ProcCount;
            }
        }

        public bool InFront
        {
            get
            {
                return m_InFront;
            }
            set
            {
                m_InFront = value;
            }
        }

        public bool IsOverlay
        {
            get
            {
                return m_IsOverlay;
            }
            set
            {
                // When the flag changes, the current handler's trace colour is set from the
                // overlay colour entry for its domain. Handlers created later pick their colour in
                // CreateViewHandler from the same flag.
                if (m_IsOverlay != value)
                {
                    m_IsOverlay = value;
                    if (IsTimeDomain)
                    {
                        m_ViewHandler.TraceColor = Settings.Settings.Instance().Color[(int)Settings.Settings.ColorType.COLOR_OVERLAY_TIME];
                    }
                    else
                    {
                        m_ViewHandler.TraceColor = Settings.Settings.Instance().Color[(int)Settings.Settings.ColorType.COLOR_OVERLAY_FREQ];
                    }
                }
            }
        }

        /// <summary>
        /// The getter reads the saved setting, default 0.1, not the handler's value, while the
        /// setter compares against the handler's value. CreateViewHandler seeds new handlers from
        /// this getter.
        /// </summary>
        public float RmsTime
        {
            get
            {
                return Settings.Settings.Instance().ReadSetting("UI:rmstime", 0.1f);
            }
            set
            {
                if (value != m_ViewHandler.RmsTime)
                {
                    m_ViewHandler.RmsTime = value;
                    m_NewProcess = true;

                    Settings.Settings.Instance().WriteSetting("UI:rmstime", value);
                }
            }
        }

        public bool IsTimeDomain
        {
            get
            {
                return m_ViewHandler.TimeDomain;
            }
        }

        /// <summary>
        /// True only for frequency views whose x scale is anything other than LIN, that is OLOG or
        /// DLOG.
        /// </summary>
        public bool HasLogXScale
        {
            get
            {
                return !IsTimeDomain && !(XScaleType == XAxis.XAxisScaleType.LIN);
            }
        }

        public string Unit
        {
            get
            {
                return m_ViewHandler.Unit;
            }
            set
            {
                m_ViewHandler.Unit = value;
            }
        }

        public bool UnwrappedPhase
        {
            get
            {
                return m_ViewHandler.UnwrapPhase;
            }
            // Unlike most setters, this always marks the view dirty and saves the value, even when
            // it is unchanged.
            set
            {
                m_ViewHandler.UnwrapPhase = value;
                Settings.Settings.Instance().WriteSetting("UI:unwrap", value);
                m_NewProcess = true;
            }
        }

        public ViewHandler.PhaseType Phase
        {
            get
            {
                return m_ViewHandler.Phase;
            }
            // Always saves and marks the view dirty, like UnwrappedPhase.
            set
            {
                m_ViewHandler.Phase = value;
                Settings.Settings.Instance().WriteSetting("UI:phasetype", (int)value);
                m_NewProcess = true;
            }
        }

        /// <summary>
        /// Ymin and Ymax go straight to the handler without marking the view dirty. SyncOverlay
        /// copies them onto overlays that have autoscale turned off.
        /// </summary>
        public double Ymin
        {
            get
            {
                return m_ViewHandler.Ymin;
            }
            set
            {
                m_ViewHandler.Ymin = value;
            }
        }

        public double Ymax
        {
            get
            { 
                return m_ViewHandler.Ymax;
            }
            set
            {
                m_ViewHandler.Ymax = value;
            }
        }
        #endregion

        #region Interface
        /// <summary>
        /// Does nothing when the wave is invalid or the channel index is beyond the file's channel
        /// count. The visible range must reach the handler before ScaleTrace maps the data onto
        /// bounds.
        /// </summary>
        public void PaintWave(System.Drawing.Graphics g, Rectangle bounds, short Channel, int StartSample, int SampleCount)
        {
            if (m_Wave.Valid && Channel < m_AudioFile.Channels)
            {
                // Re-read on each paint so a changed trace-width setting shows on the next
                // repaint.
                m_ViewHandler.TraceWidth = (short)Settings.Settings.Instance().ReadSetting("UI:tracewidth",1);

                m_ViewHandler.ViewStartSample = StartSample;
                m_ViewHandler.ViewSampleCount = SampleCount;
                m_ViewHandler.ScaleTrace(bounds, Channel);
                // Overlay views skip the grid, so an overlay painted after the host trace does not
                // draw grid lines over it.
                if (!m_IsOverlay && Settings.Settings.Instance().Grid)
                {
                    m_ViewHandler.DrawGrid(g, Channel);
                }
                if (m_InFront)
                {
                    PaintOverlay(g, bounds, Channel);
                    m_ViewHandler.DrawTrace(g, Channel);
                }
                else
                {
                    m_ViewHandler.DrawTrace(g, Channel);
                    PaintOverlay(g, bounds, Channel);
                }
            }
        }

        /// <summary>
        /// One try wraps the whole loop, so an exception from one overlay skips the remaining
        /// overlays for that paint and is passed to ExceptionHandler.
        /// </summary>
        private void PaintOverlay(System.Drawing.Graphics g, Rectangle bounds, short Channel)
        {
            try
            {
                foreach (clsWave wave in m_Overlay.Values)
                {
                    SyncOverlay(wave);
                    // Overlays are painted with this view's visible range, so all traces cover the
                    // same samples.
                    wave.View.PaintWave(g, bounds, Channel, m_ViewHandler.ViewStartSample, m_ViewHandler.ViewSampleCount);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        /// <summary>
        /// Copies the view type, selection and processing settings onto the overlay so its
        /// processing matches the host. AutoScale is turned off before Ymin and Ymax are copied, so
        /// the overlay keeps the host's y range instead of scaling itself.
        /// </summary>
        private void SyncOverlay(clsWave wave)
        {
            // Must come first: a view-type change replaces the overlay's handler, and the settings
            // that follow then land on the new handler.
            wave.View.View = View;
            wave.Selection = m_Wave.Selection;
            wave.SelectionStart = m_Wave.SelectionStart;
            wave.SelectionLength = m_Wave.SelectionLength;
            wave.View.AutoScale = false;
            wave.View.dBRange = dBRange;
            wave.View.FFTWindow = FFTWindow;
            wave.View.FilterType = FilterType;
            wave.View.NoiseCompensation = NoiseCompensation;
            wave.View.RFilter = RFilter;
            wave.View.Smooth = Smooth;
            wave.View.YScaleType = YScaleType;
            wave.View.XScaleType = XScaleType;
            wave.View.Unit = Unit;
            wave.View.Ymin = Ymin;
            wave.View.Ymax = Ymax;
        }

        public void PaintYaxis(Graphics g, Rectangle bounds, short channel)
        {
            m_ViewHandler.DrawYaxis(g, bounds, channel);
        }

        public void PaintXaxis(Graphics g, Rectangle bounds)
        {
            m_ViewHandler.DrawXaxis(g, bounds);
        }

        /// <summary>
        /// Uses the host wave's selection start and length as the sample range to invert.
        /// </summary>
        public void InvertSelection(Graphics g)
        {
            Invert(g, m_Wave.SelectionStart, m_Wave.SelectionLength);
        }

        public void Invert(Graphics g, int start, int length)
        {
            if (m_Wave.Valid)
            {
                m_ViewHandler.Invert(g, start, length);
            }
        }

        /// <summary>
        /// Shape fits a PrintDocument.PrintPage handler and prints into the page's margin bounds.
        /// </summary>
        public void PrintWave(Object eventSender, PrintPageEventArgs eventArgs)
        {
            if (m_Wave.Valid)
            {
                PrintWave(eventArgs.Graphics, eventArgs.MarginBounds);
            }
        }

        /// <summary>
        /// Renders the view into an enhanced metafile and puts it on the clipboard. Width and
        /// height come from settings, 800 by 450 by default, per channel. For example, a
        /// two-channel file gives an 800 by 900 bitmap.
        /// </summary>
        public void ClipSaveWave(IntPtr hWnd)
        {
            try
            {
                if (m_Wave.Valid)
                {
                    int width = Settings.Settings.Instance().ReadSetting("PRINT:clipsize:w", 800);
                    int height = Settings.Settings.Instance().ReadSetting("PRINT:clipsize:h", 450);

                    // The bitmap only supplies a reference device context and the pixel bounds for
                    // the metafile; the drawing itself is recorded into the metafile.
                    using (Bitmap bitmap = new Bitmap(width, height * m_AudioFile.Channels, PixelFormat.Format24bppRgb))
                    {
                        using (Graphics imageGraphics = Graphics.FromImage(bitmap))
                        {
                            GraphicsUnit units = GraphicsUnit.Pixel;
                            RectangleF bounds = bitmap.GetBounds(ref units);

                            // GDI+ does not allow drawing on imageGraphics while its HDC is held,
                            // so the HDC is released right after the metafile is created.
                            IntPtr hdc = imageGraphics.GetHdc();
                            Metafile imageMetafile = new Metafile(hdc, bounds, MetafileFrameUnit.Pixel, EmfType.EmfOnly, "Wave Print Test");
                            imageGraphics.ReleaseHdc(hdc);

                            // Disposing the metafile's Graphics ends the recording, which has to
                            // happen before the metafile goes to the clipboard.
                            using (Graphics metafileGraphics = Graphics.FromImage(imageMetafile))
                            {
                                using (SolidBrush solidWhite = new SolidBrush(Color.White))
                                {
                                    // Fills the bounds with white first so the copied picture has
                                    // an opaque white background.
                                    metafileGraphics.FillRectangle(solidWhite, bounds);
                                }

                                PrintWave(metafileGraphics, bounds);
                            }

                            ClipboardHelper.PutEnhMetafileOnClipboard(hWnd, imageMetafile);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        /// <summary>
        /// Lays out one panel per channel, top to bottom, each with a y-axis strip, a framed trace
        /// area, an x-axis strip, a legend and a settings line. Used for both the printer and the
        /// clipboard.
        /// </summary>
        private void PrintWave(Graphics Graphics, RectangleF bounds)
        {
            try
            {
                float fontSize;

                m_ViewHandler.TraceWidth = (short)Settings.Settings.Instance().ReadSetting("UI:tracewidth", 1);
                fontSize = Settings.Settings.Instance().ReadSetting("PRINT:fontsize", 9f);

                using (Font labelFont = new Font("Times New Roman", fontSize))
                {
                    string text;
                    int textX, textY, pixels, labels, i;

                    SizeF size = Graphics.MeasureString("Tg", labelFont);

                    // Space reserved below each panel: 1.5 text lines for each row of the legend,
                    // which lists this file, each overlay file and one settings line. For example,
                    // a 14-pixel font with no overlays gives 1.5 × 14 × 2 = 42.
                    labels = (int)size.Height;
                    labels = (int)(1.5 * labels * (m_Overlay.Count + 2));

                    // Panel height is the per-channel share, capped at Channels × Width / 1.5. For
                    // example, an 800 by 900 area with 2 channels gives min(450, 1066.7) = 450.
                    bounds.Height = (float)Math.Min(bounds.Height / m_AudioFile.Channels, m_AudioFile.Channels * bounds.Width / 1.5);

                    // Continuing that example with 42 label pixels: left strip 80, right margin
                    // 40, top gap 45, bottom 45 + 42 = 87. The trace area is then 680 by 318.
                    int stat = (int)(0.1 * bounds.Width);
                    int end = (int)(0.05 * bounds.Width);
                    int yaxis = (int)(0.1 * bounds.Height);
                    int bottom = (int)(0.1 * bounds.Height + labels);
                    int width = (int)(bounds.Width - stat - end);
                    int height = (int)(bounds.Height - yaxis - bottom);
                    int n1 = (int)bounds.X;
                    int n2 = (int)bounds.Y;

                    short channel;

                    for (channel = 0; channel <= m_AudioFile.Channels - 1; channel++)
                    {
                        // Each channel's panel starts one panel height lower; channel 1 of the
                        // example starts at Y + 450.
                        n2 = (int)(bounds.Y + channel * bounds.Height);

                        Rectangle traceBounds = new Rectangle(n1 + stat, n2 + yaxis, width, height);
                        Rectangle yaxisBounds = new Rectangle(n1, n2 + yaxis, stat, height);
                        Rectangle xaxisBounds = new Rectangle(n1 + stat, n2 + yaxis + height, width, bottom);

                        m_ViewHandler.ScaleTrace(traceBounds, channel);
                        m_ViewHandler.DrawGrid(Graphics, channel);

                        // Axis labels are printed in black, then the handler's own label colour is
                        // restored for later screen painting.
                        Color yColor = m_ViewHandler.AxisLabelColor;

                        m_ViewHandler.AxisLabelColor = Color.Black;
                        m_ViewHandler.DrawXaxis(Graphics, xaxisBounds);
                        m_ViewHandler.DrawYaxis(Graphics, yaxisBounds, channel);
                        m_ViewHandler.AxisLabelColor = yColor;

                        Graphics.DrawRectangle(Pens.Black, (n1 + stat), n2 + yaxis, width, height);

                        if (!m_InFront)
                        {
                            m_ViewHandler.DrawTrace(Graphics, channel);
                        }

                        foreach (clsWave wave in m_Overlay.Values)
                        {
                            SyncOverlay(wave);
                            // Overlays are scaled and drawn through their own handlers into the
                            // same trace area, after SyncOverlay has given them the host's
                            // settings and y range.
                            wave.View.m_ViewHandler.ScaleTrace(traceBounds, channel);
                            wave.View.m_ViewHandler.DrawTrace(Graphics, channel);
                        }

                        if (m_InFront)
                        {
                            m_ViewHandler.DrawTrace(Graphics, channel);
                        }

                        // Legend entry: a 10-pixel line, 4 pixels thick, in the trace colour,
                        // centred on the text height and followed by the file name, with the pair
                        // centred across the panel.
                        pixels = 10;
                        int penWidth = 4;

                        size = Graphics.MeasureString(m_AudioFile.FileName, labelFont);
                        textX = (int)(n1 + (bounds.Width - size.Width - pixels) / 2.0f);
                        textY = (int)(n2 + bounds.Height - labels);

                        using (Pen linePen = new Pen(m_ViewHandler.TraceColor, penWidth))
                        {
                            Graphics.DrawLine(linePen, textX, textY + (size.Height - penWidth) / 2,textX + pixels, textY + (size.Height - penWidth) / 2);
                        }
                        Graphics.DrawString(m_AudioFile.FileName, labelFont, Brushes.Black, textX + pixels, textY);

                        foreach (clsWave wave in m_Overlay.Values)
                        {
                            float stat2 = n1;
                            float bounds2 = bounds.Width;

                            size = Graphics.MeasureString(wave.AudioFile.FileName, labelFont);

                            textX = (int)(stat2 + (bounds2 - size.Width) / 2.0f);
                            // textY grows by one text height per overlay, so each overlay name
                            // sits on its own line below the previous one.
                            textY = (int)(textY + size.Height);

                            using (Pen moColor = new Pen(wave.View.m_ViewHandler.TraceColor, penWidth))
                            {
                                Graphics.DrawLine(moColor, textX, textY + (size.Height - penWidth) / 2, textX + pixels, textY + (size.Height - penWidth) / 2);
                            }
                            Graphics.DrawString(wave.AudioFile.FileName, labelFont, Brushes.Black, textX + pixels, textY);
                        }

                        // Builds the settings line: the channel number (only when there is more
                        // than one channel), the domain, then the filter for time views or the FFT
                        // window for frequency views.
                        text = string.Empty;

                        if (m_AudioFile.Channels > 1)
                        {
                            text = string.Format("ch {0}; ", channel + 1);
                        }

                        text += string.Format("{0} domain; ", GetViewText((clsView.ViewType)m_ViewHandler.View));

                        if (IsTimeDomain)
                        {
                            text += string.Format(ResourceStrings.GetString(-782345188), FilterSupport.GetFilterText(FilterType));

                            // Adds the fixed q-factor note only when the filter id's integer value
                            // is zero or more.
                            if ((int)FilterType >= 0)
                            {
                                text += "q-factor 30";
                            }
                        }
                        else
                        {
                            text += string.Format(ResourceStrings.GetString(-782345188), GetFftWindowText(FFTWindow));

                            if (Smooth != 0)
                            {
                                text += string.Format("; smoothed {0} times", Smooth);
                            }
                        }

                        float stat3 = n1;
                        float bounds3 = bounds.Width;

                        size = Graphics.MeasureString(text, labelFont);

                        textX = (int)(stat3 + (bounds3 - size.Width) / 2.0f);
                        textY = (int)(textY + size.Height);

                        Graphics.DrawString(text, labelFont, Brushes.Black, textX, textY);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Brings the overlays up to date first, then resets the processing range if the domain
        /// changed, then processes if the view is dirty. A non-OK result from the handler is
        /// reported but still clears the dirty flag; an exception does not.
        /// </summary>
        public void ReProcess()
        {
            try
            {
                ProcessOverlay();

                if (m_NewRange)
                {
                    // Frequency views with a selection process only the selected samples. Every
                    // other case processes the whole file, from 0 to the file's SampleCount.
                    if (!IsTimeDomain && m_Wave.Selection)
                    {
                        m_ViewHandler.ProcSampleStart = m_Wave.SelectionStart;
                        m_ViewHandler.ProcSampleCount = m_Wave.SelectionLength;
                    }
                    else
                    {
                        m_ViewHandler.ProcSampleStart = 0;
                        m_ViewHandler.ProcSampleCount = m_AudioFile.SampleCount;
                    }

                    m_NewRange = false;
                }

                if (m_NewProcess)
                {
                    // Reverb-time and energy-decay views need each channel's noise level and
                    // reverb-time value for the current filter before Process runs.
                    if (m_ViewHandler.View == ViewHandler.ViewType.ViewTypeReverbTime ||
                        m_ViewHandler.View == ViewHandler.ViewType.ViewTypeEnergyDecay)
					{
                        ReverbTimeCache rt = ReverbTimeCache.GetForFile(m_Wave.AudioFile);
                        Parameter par = ParameterFactory.Instance().Create(ParamType.PAR_RT, m_Wave.AudioFile);

                        for (short channel = 0; channel <= m_AudioFile.Channels - 1; channel++)
                        {
                            // Turns the cached noise level from decibels into a power ratio,
                            // 10^(dB/10). For example, −60 dB becomes 1e-6.
                            float noise = (float)Math.Pow(10.0, rt.GetNoise(channel, FilterType) / 10.0);
                            m_ViewHandler.set_Noise(channel, noise);
                            // The handler's indexer receives the per-channel value of the
                            // reverb-time parameter for the current filter.
                            m_ViewHandler[channel] = (float)par.GetValue(channel, FilterType);
                        }
                    }
                    
                    Error error = (Error)m_ViewHandler.Process();

                    if (error != Error.CALVEVAN_OK)
                    {
                        ErrorHandler.HandleError(error);
                    }

                    m_NewProcess = false;
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        private void ProcessOverlay()
        {
            try
            {
                // Each overlay is synced before ReProcess, so it processes with the host's current
                // view type and settings.
                foreach (clsWave wave in m_Overlay.Values)
                {
                    SyncOverlay(wave);
                    wave.View.ReProcess();
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        /// <summary>
        /// Loads a file as a new wave from the Waves registry and adds it as an overlay. Returns
        /// true only when the wave is loaded, resized and stored in m_Overlay. A load that leaves
        /// the wave invalid closes it, and any exception, such as a duplicate key in Add, goes to
        /// ExceptionHandler and returns false.
        /// </summary>
        public bool AddOverlay(string FileName, string tempName="")
        {
            bool ret = false;
            try
            {
                clsWave wave = Waves.Instance().NewWave();

                wave.LoadFile(FileName,tempName);

                if (wave.Valid)
                {
                    // Marked as an overlay before anything else, so its handler takes the overlay
                    // trace colour.
                    wave.View.IsOverlay = true;

                    // Forces the overlay to the host's sample count so both traces cover the same
                    // number of samples.
                    Error error = (Error)wave.AudioFile.SetSampleCount(m_AudioFile.SampleCount);

                    if (error != Error.CALVEVAN_OK)
                    {
                        ErrorHandler.HandleError(error);
                    }
                    else
                    {
                        m_Overlay.Add(wave.Key, wave);
                        ret = true;
                    }
                }
                else
                {
                    wave.Close();
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return ret;
        }

        /// <summary>
        /// Adds a copy of an open wave: saves it to a new temp file and loads that file through the
        /// other overload, with the source file name as the second argument. The stored overlay is
        /// a separate clsWave from the one passed in.
        /// </summary>
        public bool AddOverlay(clsWave overlay)
        {
            bool ret = false;
            try
            {
                if (overlay.Valid)
                {
                    string tempName = PathUtil.NewTempName();

                    overlay.SaveAs(tempName);

                    ret = AddOverlay(tempName,overlay.AudioFile.FileName);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return ret;
        }

        /// <summary>
        /// Removes overlays one by one, always taking the first, instead of enumerating the
        /// dictionary while changing it. Each removed wave is closed.
        /// </summary>
        public void RemoveOverlay()
        {
            while (m_Overlay.Count() > 0)
            {
                clsWave wave = m_Overlay.First().Value;
                m_Overlay.Remove(wave.Key);
                wave.Close();
            }
        }

        /// <summary>
        /// Looks up an overlay by its position in the dictionary's enumeration. An index at or past
        /// the count gives an empty string, and a negative index makes ElementAt throw, which is
        /// caught and also gives an empty string.
        /// </summary>
        public string GetOverlayName(short Index)
        {
            string name = string.Empty;
            try
            {
                if (Index < m_Overlay.Count())
                {
                    clsWave overlay = m_Overlay.ElementAt(Index).Value;
                    name = overlay.AudioFile.FileName;
                    overlay = null;
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return name;
        }

        public bool HasOverlay()
        {
            return m_Overlay.Count() > 0;
        }

        /// <summary>
        /// Aligns only the first overlay against this view's audio, with filtering off and
        /// frequency 0. On success the overlay's view is invalidated so its next processing uses
        /// the aligned data.
        /// </summary>
        public void AlignOverlay()
        {
            if (HasOverlay())
            {
                clsWave wave = m_Overlay.First().Value;
                Error error = (Error)wave.View.AlignMe(m_AudioFile.AudioHandle, false, 0.0f);

                if (error != Error.CALVEVAN_OK)
                {
                    ErrorHandler.HandleError(error);
                }
                else
                {
                    wave.View.Invalidate();
                }
                wave = null;
            }
        }

        /// <summary>
        /// Calls the native alignment routine with the given audio handle first and this view's own
        /// handle second, and returns its status code unchanged.
        /// </summary>
        public short AlignMe(IntPtr AudioFile, bool Filter, float Frequency)
        {
            return NativeMethods.AlignOverlay(AudioFile, m_AudioFile.AudioHandle, Filter, Frequency);
        }

        public void Yzoom(float value)
        {
            m_ViewHandler.ZoomY(value);
        }

        public void Ymove(int value)
        {
            m_ViewHandler.MoveY((float)value);
        }
        #endregion

        #region Misc
        /// <summary>
        /// These conversions pass straight to the handler, so they reflect the range and bounds set
        /// by the last ScaleTrace call.
        /// </summary>
        public int Sample2Pixel(int sample)
        {
            return m_ViewHandler.Sample2Pixel(sample);
        }

        public int Pixel2Sample(int pixel)
        {
            return m_ViewHandler.Pixel2Sample(pixel);
        }

        public float Pixel2Value(int pixel)
        {
            return (float)m_ViewHandler.Pixel2Value(pixel);
        }

        public int Pixel2Pixel(short channel, int pixel)
        {
            return m_ViewHandler.Pixel2Pixel(channel, pixel);
        }

        public void SetCursorPos(short channel, int x, int y)
        {
            m_ViewHandler.SetCursorPos(channel, x, y);
        }
        #endregion

        /// <summary>
        /// Builds the handler for the requested view on this view's audio handle. Trace colour
        /// depends on the domain and on IsOverlay. Processing settings are copied from the old
        /// handler if given, otherwise read from settings. The y scale is always read from the key
        /// for this view, and autoscale is always on. Exceptions are reported and whatever handler
        /// was built so far is returned.
        /// </summary>
        private ViewHandler CreateViewHandler(ViewHandler old, clsView.ViewType view)
        {
            ViewHandler viewHandler = null;

            try
            {
                Settings.Settings setting = Settings.Settings.Instance();

                switch (view)
                {
                    case clsView.ViewType.VIEW_PRESSURE:
                        viewHandler = new ViewPressure(m_AudioFile.AudioHandle);
                        break;
                    case clsView.ViewType.VIEW_ETC:
                        viewHandler = new ViewEtc(m_AudioFile.AudioHandle);
                        break;
                    case clsView.ViewType.VIEW_FORWARD:
                        viewHandler = new ViewForward(m_AudioFile.AudioHandle);
                        break;
                    case clsView.ViewType.VIEW_DECAY:
                        viewHandler = new ViewDecay(m_AudioFile.AudioHandle);
                        break;
                    case clsView.ViewType.VIEW_SPECTRUM:
                        viewHandler = new ViewSpectrum(m_AudioFile.AudioHandle);
						// Spectrum and phase share one saved frequency-axis scale, LIN by default;
						// XScaleType writes it.
						viewHandler.XAxisScale = setting.ReadSetting<XAxis.XAxisScaleType>("UI:Xaxis:Freq", XAxis.XAxisScaleType.LIN);

                        break;
                    case clsView.ViewType.VIEW_PHASE:
                        viewHandler = new ViewPhase(m_AudioFile.AudioHandle);
						viewHandler.XAxisScale = setting.ReadSetting<XAxis.XAxisScaleType>("UI:Xaxis:Freq", XAxis.XAxisScaleType.LIN);

                        break;
                }

                if (viewHandler.TimeDomain)
                {
                    if (IsOverlay)
                    {
                        viewHandler.TraceColor = setting.Color[(int)Settings.Settings.ColorType.COLOR_OVERLAY_TIME];
                    }
                    else
                    {
                        viewHandler.TraceColor = setting.Color[(int)Settings.Settings.ColorType.COLOR_TIME];
                    }
					_ = m_AudioFile[0];
                }
                else
                {
                    if (IsOverlay)
                    {
                        viewHandler.TraceColor = setting.Color[(int)Settings.Settings.ColorType.COLOR_OVERLAY_FREQ];
                    }
                    else
                    {
                        viewHandler.TraceColor = setting.Color[(int)Settings.Settings.ColorType.COLOR_FREQ];
                    }
                }
                
                // Carries the processing settings across the view change, then disposes the old
                // handler. Callers must therefore take the returned handler in place of the one
                // they passed in.
                if (old != null)
                {
                    viewHandler.FilterIndex = old.FilterIndex;
                    viewHandler.EtcFilter = old.EtcFilter;
                    viewHandler.DbRange = old.DbRange;
                    viewHandler.Smoothing = old.Smoothing;
                    viewHandler.RmsTime = old.RmsTime;
                    viewHandler.NoiseCompensation = old.NoiseCompensation;
                    viewHandler.FftWindow = old.FftWindow;
                    viewHandler.UnwrapPhase = old.UnwrapPhase;
                    viewHandler.Phase = old.Phase;
                    viewHandler.TimeOffset = old.TimeOffset;
                    old.Dispose();
                    old = null;
                }
                else //default values
                {
                    // The filter always starts as FilterId.FILTER_OTHIRD; unlike the other
                    // defaults, it is not read from settings.
                    viewHandler.FilterIndex = FilterId.FILTER_OTHIRD;
                    viewHandler.EtcFilter = setting.ReadSetting<ViewHandler.EtcFilterType>("UI:filters:etc", ViewHandler.EtcFilterType.WHITE);
                    viewHandler.DbRange = (double)setting.ReadSetting("UI:dbrange", 60.0f);
                    viewHandler.Smoothing = (short)setting.ReadSetting("UI:smooth", 3);
                    // The RmsTime getter reads the saved value, so this copies the setting rather
                    // than any handler state.
                    viewHandler.RmsTime = (double)RmsTime;
                    viewHandler.NoiseCompensation = setting.ReadSetting("UI:filters:noise", true);
                    viewHandler.FftWindow = (short)setting.ReadSetting("UI:fftwindow", 0);
                    viewHandler.UnwrapPhase = setting.ReadSetting("UI:unwrap", false);
                    viewHandler.Phase = setting.ReadSetting<ViewHandler.PhaseType>("UI:phasetype", ViewHandler.PhaseType.SIN);
                    viewHandler.TimeOffset = setting.ReadSetting("UI:Xaxis:zero", false);


                }
                // Falls back to the scale the new handler already has when nothing is saved for
                // this view.
                viewHandler.YAxisScale = setting.ReadSetting<YAxis.YAxisScaleType>("UI:Yaxis:" + view.ToString(), viewHandler.YAxisScale);

                viewHandler.AutoScale = true;
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return viewHandler;
        }
        #region Copy View Settings
        /// <summary>
        /// Sets up a newly opened view. When saving view state is enabled and the last active wave
        /// is still valid, it copies that wave's view type, settings and, where the data lengths
        /// allow, its visible range. Otherwise it falls back to a default range.
        /// </summary>
        public void CopyViewSettings()
        {
            try
			{
				bool viewStateRestored = false;
	            if (Settings.Settings.Instance().ReadSetting("UI:saveviewstate", true))
	            {
		            String key = Waves.Instance().LastActiveKey;
		            if (key != string.Empty && Waves.Instance().ContainsKey(key) && Waves.Instance()[key].Valid)
		            {
			            clsView lastWaveView = Waves.Instance()[key].View;
			            
			            // View is set first because it may replace the handler; the settings that
			            // follow then go onto the new one.
			            View = lastWaveView.View;
			            FilterType = lastWaveView.FilterType;
			            YScaleType = lastWaveView.YScaleType;

			            AutoScale = lastWaveView.AutoScale;
			            Ymin = lastWaveView.Ymin;
			            Ymax = lastWaveView.Ymax;

			            dBRange = lastWaveView.dBRange;

			            RmsTime = lastWaveView.RmsTime;
			            NoiseCompensation = lastWaveView.NoiseCompensation;

			            FFTWindow = lastWaveView.FFTWindow;

			            Phase = lastWaveView.Phase;
			            
			            // Both ProcCount reads may process first. The range is copied only for
			            // time views, or when both processed lengths are equal.
			            if (ProcCount == lastWaveView.ProcCount || IsTimeDomain)
			            {
				            MinSample = lastWaveView.MinSample;
				            // A start past the new data is reset to 0; for example, start 60000
				            // with ProcCount 50000 becomes 0.
				            StartSample = lastWaveView.StartSample > ProcCount-1 ? 0 : lastWaveView.StartSample;

				            // A view that showed all of its data keeps showing all of it. A
				            // partial view keeps its length, capped to the new count; for example,
				            // 10000 samples of a 96000-sample view stay 10000.
				            if (lastWaveView.SampleCount == lastWaveView.ProcCount)
				            {
					            SampleCount = ProcCount;
				            }
				            else
				            {
					            SampleCount = Math.Min(lastWaveView.SampleCount, ProcCount);
				            }
				            
				            viewStateRestored = true;
			            }
		            }
	            }

	            if (!viewStateRestored)
	            {
					if (HasLogXScale)
					{
						// For log scales, the display starts at the linear position for 2 ×
						// MinLogFreq × ProcCount / SampleRate. For example, MinLogFreq 20,
						// ProcCount 16384 and SampleRate 44100 give 14.86, truncated to 14, and
						// with OLOG GetLinSample(14) is about 4572.
						MinSample = GetLinSample((int)(2.0 * Settings.Settings.Instance().MinLogFreq * ProcCount / m_AudioFile.SampleRate));
					}
					else
					{
						MinSample = 0;
					}
					
					// Time views show all processed samples. Frequency views show from MinSample
					// to the end, ProcCount − MinSample samples.
					if (IsTimeDomain)
					{
						StartSample = 0;
						SampleCount = ProcCount;
					}
					else
					{
						StartSample = MinSample;
						SampleCount = ProcCount - MinSample;
					}
	            }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
        }

        /// <summary>
        /// Reapplies colours from settings after they change: the plain time or frequency colour
        /// for this view, and the overlay colours for every overlay, each picked by its handler's
        /// domain.
        /// </summary>
        public void UpdateColors()
        {
            Settings.Settings setting = Settings.Settings.Instance();

            if (m_ViewHandler.TimeDomain)
            {
                m_ViewHandler.TraceColor = setting.Color[(int)Settings.Settings.ColorType.COLOR_TIME];
            }
            else
            {
                m_ViewHandler.TraceColor = setting.Color[(int)Settings.Settings.ColorType.COLOR_FREQ];
            }

            foreach (clsWave wave in m_Overlay.Values)
            {
                if (wave.View.m_ViewHandler.TimeDomain)
                {
                    wave.View.m_ViewHandler.TraceColor = setting.Color[(int)Settings.Settings.ColorType.COLOR_OVERLAY_TIME];
                }
                else
                {
                    wave.View.m_ViewHandler.TraceColor = setting.Color[(int)Settings.Settings.ColorType.COLOR_OVERLAY_FREQ];
                }
            }
        }
        #endregion

        #region Static Utility Methods
        /// <summary>
        /// Display name for a view type, taken from the string resources; values outside the enum
        /// give "Unknown".
        /// </summary>
        public static string GetViewText(clsView.ViewType view)
        {
            string ret = string.Empty;

            switch (view)
            {
                case ViewType.VIEW_PRESSURE:
                    ret = Resources2.StringResource440();
                    break;
                case ViewType.VIEW_ETC:
                    ret = Resources2.StringResource437();
                    break;
                case ViewType.VIEW_FORWARD:
                    ret = Resources2.StringResource438();
                    break;
                case ViewType.VIEW_DECAY:
                    ret = Resources2.StringResource436();
                    break;
                case ViewType.VIEW_SPECTRUM:
                    ret = Resources2.StringResource441();
                    break;
                case ViewType.VIEW_PHASE:
                    ret = Resources2.StringResource439();
                    break;
                default:
                    ret = "Unknown";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Display name for FFT window index 0 to 16, taken from the string resources; any other
        /// index gives one shared fallback resource string.
        /// </summary>
        public static string GetFftWindowText(short window)
        {
            string ret = string.Empty;

            switch (window)
            {
                case 0:
                    ret = ResourceStrings.GetString(-782340169);
                    break;
                case 1:
                    ret = ResourceStrings.GetString(-782340155);
                    break;
                case 2:
                    ret = ResourceStrings.GetString(-782251325);
                    break;
                case 3:
                    ret = ResourceStrings.GetString(-782251298);
                    break;
                case 4:
                    ret = ResourceStrings.GetString(-782340137);
                    break;
                case 5:
                    ret = ResourceStrings.GetString(-782251286);
                    break;
                case 6:
                    ret = ResourceStrings.GetString(-782251271);
                    break;
                case 7:
                    ret = ResourceStrings.GetString(-782340135);
                    break;
                case 8:
                    ret = ResourceStrings.GetString(-782251499);
                    break;
                case 9:
                    ret = ResourceStrings.GetString(-782251487);
                    break;
                case 10:
                    ret = ResourceStrings.GetString(-782340120);
                    break;
                case 11:
                    ret = ResourceStrings.GetString(-782251462);
                    break;
                case 12:
                    ret = ResourceStrings.GetString(-782251439);
                    break;
                case 13:
                    ret = ResourceStrings.GetString(-782352487);
                    break;
                case 14:
                    ret = ResourceStrings.GetString(-782251403);
                    break;
                case 15:
                    ret = ResourceStrings.GetString(-782356291);
                    break;
                case 16:
                    ret = ResourceStrings.GetString(-782296798);
                    break;
                default:
                    ret = ResourceStrings.GetString(-782251642);
                    break;
            }
            return ret;
        }
        #endregion

        #region Log-Lin coversions
        /// <summary>
        /// Maps a linear display position back to a sample index on the log axis. The base is 10
        /// for DLOG and 10^0.3, about 1.995, otherwise. logn is chosen so position ProcCount maps
        /// to sample ProcCount, while position 0 maps to sample 1.
        /// </summary>
        public int GetLogSample(int Sample)
        {
            int ret = 0;
            try
            {
                float basis = XScaleType == XAxis.XAxisScaleType.DLOG ? 10 : (float)Math.Pow(10, 0.3);
                float logn = (float)(ProcCount * Math.Log(basis) / Math.Log(ProcCount));
                // Computes basis^(Sample / logn) and truncates it to an int.
                ret = (int)Math.Pow(basis, Sample / logn);
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return ret;
        }

        /// <summary>
        /// Maps a sample index to its linear position on the log axis, using the same base and logn
        /// as GetLogSample. Sample s goes to logn × ln(s + 1) / ln(basis), so sample ProcCount − 1
        /// lands at ProcCount.
        /// </summary>
        public int GetLinSample(int Sample)
        {
            int ret = 0;
            try
            {
                // With ProcCount 0 or 1, ln(ProcCount) is not a usable divisor, so the sample is
                // returned unchanged.
                if (ProcCount <= 1)
                {
                    ret = Sample;    
                }
                else
                {
                    float basis = XScaleType == XAxis.XAxisScaleType.DLOG ? 10 : (float)Math.Pow(10, 0.3);
                    float logn = (float)(ProcCount * Math.Log(basis) / Math.Log(ProcCount));
                    ret = (int)(logn * Math.Log(Sample + 1) / Math.Log(basis));
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return ret;
        }
        #endregion

        #region Export
        public Error Export(string fileName)
        {
            // The handler's integer status is cast to Error for the caller to check.
            return (Error)m_ViewHandler.ExportViewData(fileName);
        }
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Closes and removes every overlay, disposes the handler and drops the wave references. A
        /// second call does nothing, because disposedValue stays set after the first.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    RemoveOverlay();
                    
                    m_ViewHandler.Dispose();
                    m_AudioFile = null;
                    m_Wave = null;
                }
            }
            disposedValue = true;
        }

        public void Dispose()
        {
            // No finalizer is declared here, so the only cleanup path is this explicit call with
            // disposing true.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
