/*
 * Owner-draws a ListBox whose items are clsParams. Each item gets a file-name header row and,
 * below it, one waveform strip per selected channel. When DrawItem finds no cached data for a
 * file, it queues the item index. A worker thread started in the constructor dequeues it, loads
 * the audio, reduces it to min/max pairs per pixel bin, and caches the result by file name under a
 * lock. It then raises PaintCompleted with the index so the owner can redraw. Strip widths are
 * scaled against the longest file, so ComputeMaxDuration must run before drawing. Shutdown stops
 * the worker.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using IxvoRix;

using PrideRia.App.Project;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Services;

internal sealed class WaveformListRenderer
{
    /// <summary>
    /// Read from settings and applied as the list font's size in the constructor.
    /// </summary>
    private float _dbRange;
    /// <summary>
    /// Height of the header text row, measured once in MeasureItem. It is 0 until then.
    /// </summary>
    private int _firstItem;
    /// <summary>
    /// Number of min/max bins computed per channel for each file.
    /// </summary>
    private int _numPixels;
    /// <summary>
    /// Pixel height of one channel strip.
    /// </summary>
    private int _spectrumHeight;
    private ListBox _box;
    /// <summary>
    /// Computed data keyed by file name, shared by the UI and the worker. All access locks the
    /// dictionary itself.
    /// </summary>
    private Dictionary<string, WaveformData> _tDoneIrs;
    /// <summary>
    /// Item indices waiting for computation. The same index can be queued on every repaint until
    /// its data exists.
    /// </summary>
    private ConcurrentQueue<int> _tRunIrs;
    /// <summary>
    /// Longest item duration in seconds. It is 0 until ComputeMaxDuration runs.
    /// </summary>
    private float _timeRange;
    private Thread _worker;
    /// <summary>
    /// Polled by the worker loop. Set in ReleaseResources to end it.
    /// </summary>
    private bool _exit;
    private bool _disposed;
    private List<short> _selectedChannels;
    private int _selectedIndex;

    internal WaveformListRenderer(ListBox p_box)
    {
        _box = p_box;

        _numPixels = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782354613), 2048);
        _dbRange = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782354579), 8.0f);
        _spectrumHeight = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782354804), 45);
        _box.Font = new Font(_box.Font.FontFamily, _dbRange);

        _tDoneIrs = new Dictionary<string, WaveformData>();
        _tRunIrs = new ConcurrentQueue<int>();

        SetSelectedChannels(new List<short>());
        SetSelectedIndex(-1);

        _worker = new Thread(ProcessQueue) {Name = "SpectrumView computing thread"};
        _worker.Start();
    }

    /// <summary>
    /// The empty initial delegate means the event is never null.
    /// </summary>
    private event EventHandler<int> PaintCompleted = delegate { };

    internal void AddRenderedHandler(EventHandler<int> p_handler) { PaintCompleted += p_handler; }

    internal void RemoveRenderedHandler(EventHandler<int> p_handler) { PaintCompleted -= p_handler; }

    internal List<short> GetSelectedChannels() { return _selectedChannels; }

    internal void SetSelectedChannels(List<short> p_channels) { _selectedChannels = p_channels; }

    internal int GetSelectedIndex() { return _selectedIndex; }

    internal void SetSelectedIndex(int p_index) { _selectedIndex = p_index; }

    internal void ComputeMaxDuration()
    {
        // For example, items of 96000 samples at 48000 Hz and 44100 at 44100 Hz give 2.0 s. An
        // empty list leaves 0.
        _timeRange = 0.0f;

        foreach (object l_item in _box.Items)
        {
            var l_params = (clsParams) l_item;
            float l_time = (float) l_params.SampleCount / l_params.AfInfo.SampleRate;
            _timeRange = Math.Max(_timeRange, l_time);
        }
    }

    internal void RemoveStaleEntries(clsProject p_project)
    {
        // Keys are copied under the lock, so the project can be walked without holding it. Any key
        // still used by a group's file is kept.
        var l_allItems = new List<string>();
        lock (_tDoneIrs)
        {
            foreach (string l_key in _tDoneIrs.Keys)
            {
                l_allItems.Add(l_key);
            }
        }

        foreach (clsGroup l_item in p_project.Groups)
        {
            foreach (clsParams l_param in l_item)
            {
                l_allItems.Remove(l_param.FileName);
            }
        }

        lock (_tDoneIrs)
        {
            foreach (string l_item in l_allItems)
            {
                _tDoneIrs.Remove(l_item);
            }
        }
    }

    internal void MeasureItem(object sender, MeasureItemEventArgs e)
    {
        // Only the first call measures. Later calls reuse the stored height.
        _firstItem = _firstItem == 0 ? (int) Math.Ceiling(e.Graphics.MeasureString("|", _box.Font).Height) : _firstItem;
        e.ItemHeight = GetItemHeight(e.Index);
        e.ItemWidth = _box.ClientSize.Width;
    }

    internal int GetItemHeight(int p_index)
    {
        // For a 14 px header, 2 selected channels and a mono file, the height is 14 + 1 × 45 = 59.
        return _firstItem + Math.Min(GetSelectedChannels().Count, ((clsParams) _box.Items[p_index]).AfInfo.Channels) * _spectrumHeight;
    }

    internal void DrawItem(object sender, DrawItemEventArgs e)
    {
        try
        {
            /* Check we do not exceed the item number */
            if ((e.Index < 0) || (e.Index >= _box.Items.Count))
            {
                // Out-of-range indices such as -1 draw nothing.
                return;
            }

            string l_fileName = ((clsParams) _box.Items[e.Index]).FileName;

            /* Fill in White */
            e.Graphics.FillRectangle(Brushes.White, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, _firstItem);

            if (e.Index == GetSelectedIndex())
            {
                // The highlight is inset one pixel inside the header row.
                e.Graphics.FillRectangle(Brushes.Cyan, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, _firstItem - 1);
            }

            /* Draw text as filename */
            var l_stringFormat = new StringFormat(StringFormatFlags.NoWrap);
            try
            {
                // The text uses the full item bounds, but the strip background painted next covers
                // anything below the header row.
                e.Graphics.DrawString(l_fileName, _box.Font, Brushes.Black, e.Bounds, l_stringFormat);
            }
            finally
            {
                l_stringFormat.Dispose();
            }

            /* Fill background */
            var spcBrush = new SolidBrush(Settings.Instance().Color[4]);

            try
            {
                e.Graphics.FillRectangle(spcBrush, e.Bounds.Left, e.Bounds.Top + _firstItem, e.Bounds.Width, e.Bounds.Height - _firstItem);
            }
            finally
            {
                spcBrush.Dispose();
            }

            /* Find IR */
            WaveformData l_spectrumData;
            bool l_found;
            // Only the lookup holds the lock. Drawing happens outside it.
            lock (_tDoneIrs) { l_found = _tDoneIrs.TryGetValue(l_fileName, out l_spectrumData); }
            if (l_found)
            {
                /* Draw waveform */
                DrawWaveform(l_spectrumData, e);
            }
            else
            {
                // The item shows only its background until the worker raises PaintCompleted and
                // the owner repaints it.
                _tRunIrs.Enqueue(e.Index);
            }
        }
        catch (Exception l_ex)
        {
            ExceptionHandler.HandleException(l_ex);
        }
    }

    private void DrawWaveform(WaveformData p_data, DrawItemEventArgs e)
    {
        int l_width = e.Bounds.Width;
        int l_height = e.Bounds.Height - _firstItem;

        /* Drop the cached image when the item size has changed */
        if (p_data.GetImage() != null && (p_data.GetImage().Width != l_width || p_data.GetImage().Height != l_height))
        {
            // A resized item needs a new bitmap, so the old one is released.
            p_data.GetImage().Dispose();
            p_data.SetImage(null);
        }

        if (p_data.GetImage() == null)
        {
            p_data.SetImage(new Bitmap(l_width, l_height, e.Graphics));
            Graphics l_graph = Graphics.FromImage(p_data.GetImage());
            Color l_color = Settings.Instance().Color[0];
            var l_pen = new Pen(l_color);
            Brush l_brush = new SolidBrush(l_color);

            try
            {
                // For example, height 90, 2 selected channels and max 0.5 give 89 / (2 × 2 × 0.5)
                // = 44.5 px per unit.
                float l_scale = (l_height - 1) / (GetSelectedChannels().Count * 2f * p_data.GetMaxAbsValue());
                // Width is proportional to this file's share of the longest duration: 1 s of 2 s
                // in a 402 px item gives 200 px.
                float l_drawWidth = p_data.GetDuration() / _timeRange * (l_width - 2);
                // With 2048 bins over 200 px, each pixel covers 10.24 bins.
                float l_binsPerPixel = p_data.GetBinCount() / l_drawWidth;

                foreach (short l_channel in GetSelectedChannels())
                {
                    if (p_data.GetChannelCount() == l_channel)
                    {
                        // Leaving the loop here also skips any selected channels listed after this
                        // one.
                        break;
                    }

                    for (int l_px = 0; l_px < l_drawWidth; l_px++)
                    {
                        // Pixel 3 spans bins 30 to 41, so neighbouring pixels share edge bins. The
                        // end is capped at the last bin.
                        int l_start = (int) Math.Floor(l_px * l_binsPerPixel);
                        int l_end = (int) Math.Min(Math.Ceiling((l_px + 1) * l_binsPerPixel), p_data.GetBinCount() - 1);
                        // Starting at 0 makes each column always include the zero line.
                        float l_min = 0f;
                        float l_max = 0f;

                        for (int l_bin = l_start; l_bin <= l_end; l_bin++)
                        {
                            Tuple<float, float> l_sample = p_data.GetSample(l_channel, l_bin);
                            l_min = l_min < l_sample.Item1 ? l_min : l_sample.Item1;
                            l_max = l_max > l_sample.Item2 ? l_max : l_sample.Item2;
                        }

                        // With a single selected channel, it is drawn in the first strip whatever
                        // its index.
                        int l_row = GetSelectedChannels().Count != 1 ? l_channel : 0;
                        // Math.Round rounds halves to even, so row 0 centres at 22 and row 1 at 68
                        // for 45 px strips.
                        int l_center = (int) Math.Round(l_row * _spectrumHeight + _spectrumHeight / 2d);
                        // Screen y grows downward, so the maximum is subtracted to land above the
                        // centre.
                        int l_top = (int) Math.Round(l_center - l_scale * l_max);
                        int l_bottom = (int) Math.Round(l_center - l_scale * l_min);
                        Extensions.Clip(l_top, 0, l_height);
                        Extensions.Clip(l_bottom, 0, l_height);

                        if (l_top == l_bottom)
                        {
                            // A zero-height column is drawn as a single pixel so it stays visible.
                            l_graph.FillRectangle(l_brush, l_px, l_top, 1, 1);
                        }
                        else
                        {
                            l_graph.DrawLine(l_pen, l_px, l_top, l_px, l_bottom);
                        }
                    }

                    /* Red marker at the start of the impulse response */
                    int l_marker = (int) (l_drawWidth * p_data.GetStartTimes()[l_channel] / p_data.GetDuration());
                    // The marker x is the draw width × start time / duration: 0.1 s of 1 s over
                    // 200 px gives 20.
                    l_graph.DrawLine(Pens.Red, l_marker, 0, l_marker, l_height - 1);
                }
            }
            catch (Exception l_ex)
            {
                // After an error the partly drawn bitmap is kept and still shown.
                Trace.TraceError(ResourceStrings.GetString(-782354738) + l_ex.Message);
            }
        }

        // The cached bitmap is placed just below the header row.
        e.Graphics.DrawImage(p_data.GetImage(), 0, e.Bounds.Top + _firstItem);
    }

    internal void ProcessQueue()
    {
        _exit = false;

        while (!_exit)
        {
            int l_index;
            // When the queue is empty the worker sleeps 250 ms before polling again.
            if (_tRunIrs.TryDequeue(out l_index))
            {
                try
                {
                    // The index is resolved against the list's items at dequeue time, not at the
                    // time it was queued.
                    string l_fileName = ((clsParams) _box.Items[l_index]).FileName;
                    bool l_known;
                    lock (_tDoneIrs) { l_known = _tDoneIrs.ContainsKey(l_fileName); }
                    // A duplicate queue entry skips recomputation but still raises PaintCompleted.
                    if (l_known == false)
                    {
                        WaveformData l_data = CalcSpectrumData(l_fileName);
                        lock (_tDoneIrs) { _tDoneIrs[l_fileName] = l_data; }
                    }

                    // Handlers run on this worker thread, not the UI thread.
                    PaintCompleted?.Invoke(this, l_index);
                }
                catch (Exception l_ex) { ExceptionHandler.HandleException(l_ex); }
            }
            else { Thread.Sleep(250); }
        }
    }

    private WaveformData CalcSpectrumData(string p_fileName)
    {
        short l_channel;
        int l_px;
        float l_min;
        float l_max;
        int l_sampleIndex;

        var l_af = new AudioFile();
        l_af.Load(p_fileName);
        // For example, 96000 samples over 2048 pixels gives 46.875 samples per pixel.
        float l_sampPerPix = l_af.SampleCount / (float) _numPixels;

        float l_timeLen = (float) l_af.SampleCount / l_af.SampleRate;

        /* Store only the max and min values */
        var l_data = new WaveformData(l_af.Channels, _numPixels, l_timeLen);

        /* Loop through channels */
        for (l_channel = 0; l_channel < l_af.Channels; l_channel++)
        {
            /* Loop through pixels */
            for (l_px = 0; l_px < _numPixels; l_px++)
            {
                // Infinite starting values let the first sample set both bounds.
                l_min = float.PositiveInfinity;
                l_max = float.NegativeInfinity;

                int l_start = (int) Math.Floor(l_px * l_sampPerPix);
                // The end is inclusive and rounded up, so pixel 0 reads samples 0 to 47. Indices
                // past the last sample count as 0.
                int l_end = (int) Math.Ceiling((l_px + 1) * l_sampPerPix);

                double[] l_signal = l_af.get_Data(l_channel);
                /* Get min/max sample  */
                for (l_sampleIndex = l_start; l_sampleIndex <= l_end; l_sampleIndex++)
                {
                    float l_currSample = (l_sampleIndex < l_af.SampleCount) ? (float) l_signal[l_sampleIndex] : 0;

                    l_min = l_min < l_currSample ? l_min : l_currSample;
                    l_max = l_max > l_currSample ? l_max : l_currSample;
                }

                l_data.SetSample(l_channel, l_px, new Tuple<float, float>(l_min, l_max));

                /* Set global max, don't need min */
                l_data.SetMaxAbsValue(l_data.GetMaxAbsValue() > l_max ? l_data.GetMaxAbsValue() : l_max);
                // One maximum absolute value is kept across all channels, so every strip shares
                // the same vertical scale.
                l_data.SetMaxAbsValue(l_data.GetMaxAbsValue() > Math.Abs(l_min) ? l_data.GetMaxAbsValue() : Math.Abs(l_min));
            }

            /* Find start of the impulse response as red marker */
            if ((l_af.MeasType == AudioFile.MeasurementType.OFFLINE) ||
                (l_af.MeasType == AudioFile.MeasurementType.DUAL_CHANNEL && l_channel == 0))
            {
                // Offline files get a start time in seconds for every channel, while dual-channel
                // files get one for channel 0 only. All other entries stay -1.
                l_data.GetStartTimes()[l_channel] = (float) Iso3382.CalcIRStartISO(l_channel, l_af) / l_af.SampleRate;
            }
        }

        /* Clear */
        l_af.Dispose();

        return l_data;
    }

    protected void ReleaseResources(bool p_disposing)
    {
        // After the first call, later calls do nothing.
        if (!_disposed)
        {
            if (p_disposing)
            {
                _exit = true;
                // Join waits for the worker's current iteration, which is either a full file
                // computation or a 250 ms sleep.
                _worker.Join();
                _tDoneIrs.Clear();
            }
        }

        _disposed = true;
    }

    public void Shutdown()
    {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Per-file waveform summary: a min/max pair for each channel and bin, the duration in seconds,
    /// the largest absolute sample, the cached strip bitmap and the start time for each channel.
    /// </summary>
    internal sealed class WaveformData
    {
        private Tuple<float, float>[,] _samples;
        private short _channelCount;
        private int _binCount;
        private float _duration;
        private float _maxAbsValue;
        private Bitmap _image;
        private float[] _startTimes;

        internal WaveformData(short p_channelCount, int p_binCount, float p_duration)
        {
            SetChannelCount(p_channelCount);
            SetBinCount(p_binCount);
            SetDuration(p_duration);
            _samples = new Tuple<float, float>[GetChannelCount(), GetBinCount()];
            SetImage(null);
            // At least two start times always exist. -1 marks a channel whose start was not
            // computed.
            var l_startTimes = new float[Math.Max((int) p_channelCount, 2)];
            for (int l_i = 0; l_i < l_startTimes.Length; l_i++)
            {
                l_startTimes[l_i] = -1f;
            }

            SetStartTimes(l_startTimes);
        }

        internal short GetChannelCount() { return _channelCount; }

        internal void SetChannelCount(short p_value) { _channelCount = p_value; }

        internal int GetBinCount() { return _binCount; }

        internal void SetBinCount(int p_value) { _binCount = p_value; }

        internal float GetDuration() { return _duration; }

        internal void SetDuration(float p_value) { _duration = p_value; }

        internal float GetMaxAbsValue() { return _maxAbsValue; }

        internal void SetMaxAbsValue(float p_value) { _maxAbsValue = p_value; }

        internal Bitmap GetImage() { return _image; }

        internal void SetImage(Bitmap p_value) { _image = p_value; }

        internal float[] GetStartTimes() { return _startTimes; }

        internal void SetStartTimes(float[] p_value) { _startTimes = p_value; }

        internal Tuple<float, float> GetSample(int p_channel, int p_bin) { return _samples[p_channel, p_bin]; }

        internal void SetSample(int p_channel, int p_bin, Tuple<float, float> p_value) { _samples[p_channel, p_bin] = p_value; }
    }
}
