/*
 * Shows a full-screen, topmost progress display whose drawing depends on a short state code.
 * Callers set the state, the delay, the label and the page number, then call Start. Start records
 * the start time and enables a 200 ms timer. On each tick, tickTimer_Tick computes the elapsed
 * seconds, moves the state forward (record to playback, playback or preview to done or abort,
 * preview done to idle) and requests repaints. CountdownForm_Paint draws the matching bar or
 * status screen from the same elapsed time. The close button raises the dismissed event and does
 * not change the state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using PrideRia.Services;

// Progress bar

sealed class CountdownForm : Form
{
    /// <summary>
    /// State codes are held in _fillUp. Done and abort have no outgoing transition in
    /// tickTimer_Tick, so they stay until a caller sets another state.
    /// </summary>
    private const short ChnRecord = 0;
    private const short ChnPlayback = 1;
    private const short ChnDone = 2;
    private const short ChnAbort = 3;
    private const short ChnPreviewStart = 4;
    private const short ChnPreview = 5;
    private const short ChnPreviewDone = 6;
    private const short ChnIdle = 7;

    /// <summary>
    /// Set by Start to the smaller of 3 and the delay, with any fraction dropped. The record phase
    /// hands over to playback this many seconds before the delay ends.
    /// </summary>
    private float _previewDuration;
    /// <summary>
    /// Reference time for all elapsed-time calculations. Start sets it, and it is reset when
    /// preview and idle are entered.
    /// </summary>
    private DateTime _startTime;
    /// <summary>
    /// Point size found by determineFontSize, truncated to a whole number. Each painter scales its
    /// text from this value.
    /// </summary>
    private short _formatFont;
    /// <summary>
    /// Holds the state the previous tick began in. Done and abort use it so they repaint only once
    /// after they are entered, not every 200 ms.
    /// </summary>
    private short _previousState;

    private IContainer components;
    internal System.Windows.Forms.Timer tickTimer;
    internal ToolTip toolTip;
    internal HelpProvider helpProvider;
    internal Button closeButton;

    internal CountdownForm()
    {
        InitializeComponent();
    }

    #region Properties

    /// <summary>
    /// Current state code. Callers set it to start a phase, and tickTimer_Tick advances it.
    /// </summary>
    private short _fillUp;

    internal short GetState()
    {
        return _fillUp;
    }

    internal void SetState(short value)
    {
        _fillUp = value;
    }

    // Playback/Recording duration

    private short _duration;

    /// <summary>
    /// Length in seconds of the record/playback phase. The divisions below treat zero as 1.
    /// </summary>
    internal short GetDelay()
    {
        return _duration;
    }

    internal void SetDelay(short value)
    {
        _duration = value;
    }

    private short _rasti;

    /// <summary>
    /// Percent from 0 to 100, written during ticks. It is stored for callers; this form does not
    /// draw it.
    /// </summary>
    internal short GetProgress()
    {
        return _rasti;
    }

    internal void SetProgress(short value)
    {
        _rasti = value;
    }

    private String _rastiChannelOne;

    /// <summary>
    /// Text that paintText appends after a resource prefix on the bottom line.
    /// </summary>
    internal string GetLabel()
    {
        return _rastiChannelOne;
    }

    internal void SetLabel(string value)
    {
        _rastiChannelOne = value;
    }

    private int _rastiPreview;

    /// <summary>
    /// Number drawn large in the centre by paintText, formatted with a resource format string.
    /// </summary>
    internal int GetPageNumber()
    {
        return _rastiPreview;
    }

    internal void SetPageNumber(int value)
    {
        _rastiPreview = value;
    }

    #endregion

    #region Event handler: closeButton_Click (Abort)

    /// <summary>
    /// Combines onto a snapshot of the delegate and uses compare-exchange to retry if another
    /// thread replaced it in between, so concurrent adds and removes are not lost.
    /// </summary>
    internal void AddDismissed(EventHandler value)
    {
        EventHandler signal = click;
        EventHandler slot;
        do
        {
            slot = signal;
            EventHandler ready = (EventHandler)Delegate.Combine(slot, value);
            signal = Interlocked.CompareExchange(ref click, ready, slot);
        }
        while (signal != slot);
    }

    /// <summary>
    /// Mirrors AddDismissed, using Delegate.Remove inside the same retry loop.
    /// </summary>
    internal void RemoveDismissed(EventHandler value)
    {
        EventHandler signal = click;
        EventHandler slot;
        do
        {
            slot = signal;
            EventHandler ready = (EventHandler)Delegate.Remove(slot, value);
            signal = Interlocked.CompareExchange(ref click, ready, slot);
        }
        while (signal != slot);
    }

    /// <summary>
    /// Starts as an empty delegate that no caller can remove, so closeButton_Click can invoke it
    /// without a null check.
    /// </summary>
    private EventHandler click = delegate { };

    private void closeButton_Click(object sender, EventArgs e)
    {
        // The button is disabled before the event is raised, so further clicks cannot raise a
        // second event.
        closeButton.Enabled = false;
        click.Invoke(this, new EventArgs());
    }

    #endregion

    #region Event handler: CountdownForm_FormClosing

    private void CountdownForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Stops the ticks so no state change or refresh runs against a closing form.
        tickTimer.Enabled = false;
    }
    #endregion

    #region Event handler: CountdownForm_Load

    private void CountdownForm_Load(object sender, EventArgs e)
    {
        try
        {
            // Covers the whole primary screen. With no border and TopMost set, the form acts as a
            // full-screen overlay.
            Left = 0;
            Top = 0;
            Height = Screen.PrimaryScreen.Bounds.Height;
            Width = Screen.PrimaryScreen.Bounds.Width;
            // Double-buffered user painting keeps the frequent Refresh calls from flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Must run after the size is set, because the font is fitted to the client area.
            determineFontSize();
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }
    #endregion

    #region Event handler: CountdownForm_Paint (paint progress bar)

    private void CountdownForm_Paint(object sender, PaintEventArgs e)
    {
        try
        {
            float fill;
            double time;

            Graphics graphics = e.Graphics;

            time = DateTime.Now.Subtract(_startTime).TotalSeconds;

            switch (GetState())
            {
                case ChnRecord:
                    // Example: a delay of 10 with 4 s elapsed gives 0.4 × Width. Math.Max stops a
                    // zero delay from dividing by zero, and Math.Min caps the bar at full width.
                    fill = (float)(Math.Min(time / Math.Max(GetDelay(), (short)1), 1) * Width);
                    graphics.FillRectangle(Brushes.Lime, 0, 0, fill, Height);
                    paintText(ref graphics);
                    break;

                case ChnPlayback:
                    fill = 0;
                    // Once the delay has passed, the bar is drawn full.
                    if (time >= GetDelay())
                    {
                        fill = Width;
                    }
                    else
                    {
                        fill = (float)(Math.Min(time / Math.Max(GetDelay(), (short)1), 1) * Width);
                    }
                    graphics.FillRectangle(Brushes.Yellow, 0, 0, fill, Height);
                    paintText(ref graphics);
                    break;

                case ChnDone:
                    paintReady(ref graphics);
                    break;

                case ChnAbort:
                    paintAbort(ref graphics);
                    break;

                case ChnPreview:
                    // Fraction of the preview time. Previews shorter than 1 s are divided by 1.
                    fill = (float)(Math.Min(time / Math.Max(_previewDuration, 1), 1) * Width);
                    graphics.FillRectangle(Brushes.Yellow, 0, 0, fill, Height);
                    paintPreview(ref graphics);
                    break;

                case ChnPreviewDone:
                    paintPreviewDone(ref graphics);
                    break;

                case ChnIdle:
                    break;
            }
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }
    #endregion

    #region Event handler: tickTimer_Tick

    private void tickTimer_Tick(object sender, EventArgs e)
    {
        try
        {
            double time;
            short state;

            // current becomes the new start time when preview or idle is entered, so those phases
            // count from this tick.
            DateTime current = DateTime.Now;

            time = DateTime.Now.Subtract(_startTime).TotalSeconds;

            // state holds the next state. It is written back only after the switch, so every case
            // still sees the old state through GetState.
            state = GetState();

            switch (GetState())
            {
                // Record
                case ChnRecord:
                    // Switches to playback once only the preview length is left. Example: delay 10
                    // with preview 3 switches at 7 s; delay 2 gives a preview of 2, so it switches
                    // on the first tick.
                    if (time >= (GetDelay() - _previewDuration))
                    {
                        state = updatePlayback(time, ChnPlayback);
                    }
                    else
                    {
                        this.Refresh();
                        // Percent of the delay, capped at 100 and truncated to short.
                        SetProgress((short)Math.Min(100.0 * time / Math.Max(GetDelay(), (short)1),100.0));
                    }
                    break;
                // Playback
                case ChnPlayback:
                    state = updatePlayback(time, state);
                    break;

                case ChnDone:
                    // Repaints only on the first tick in this state.
                    if (_previousState != ChnDone)
                    {
                        this.Refresh();
                    }
                    break;

                case ChnAbort:
                    if (_previousState != ChnAbort)
                    {
                        this.Refresh();
                    }
                    break;

                case ChnPreviewStart:
                    // Restarting the clock makes the preview last _previewDuration seconds from
                    // this tick.
                    _startTime = current;
                    time = 0;
                    state = updatePreview(time, ChnPreview);
                    break;

                case ChnPreview:
                    state = updatePreview(time, state);
                    break;

                case ChnPreviewDone:
                    // The five-second idle timeout counts from here.
                    _startTime = current;
                    state = ChnIdle;

                    this.Refresh();

                    this.BringToFront();
                    break;

                case ChnIdle:
                    // Hides the form five seconds after the preview-done screen; the timer keeps
                    // running.
                    if (time > 5)
                    {
                        this.Hide();
                    }
                    break;
            }

            // Records the state this tick began in before the new state is stored.
            _previousState = GetState();
            SetState(state);
        }
        catch (Exception ex)
        {
            ExceptionHandler.HandleException(ex);
        }
    }

    /// <summary>
    /// Shared by record and playback. It repaints each tick; when the delay is reached it returns
    /// finishMeasurement's result, and otherwise it updates progress and keeps the given state.
    /// </summary>
    private short updatePlayback(double time, short state)
    {
        this.Refresh();
        if (time >= GetDelay())
        {
            return finishMeasurement();
        }

        SetProgress((short)Math.Min(100.0 * time / Math.Max(GetDelay(), (short)1), 100.0));
        return state;
    }

    /// <summary>
    /// Works like updatePlayback but times against _previewDuration. It repaints only while the
    /// preview is still running.
    /// </summary>
    private short updatePreview(double time, short state)
    {
        if (time >= _previewDuration)
        {
            return finishMeasurement();
        }

        this.Refresh();
        SetProgress((short)Math.Min(100.0 * time / Math.Max(_previewDuration, 1f), 100.0));
        return state;
    }

    private short finishMeasurement()
    {
        // The result is abort unless the player's stimulus is an impulse or none and the recorder
        // reports TriggerStart, in which case it is done.
        short state = ChnAbort;

        if ((PrideRia.Domain.Stimulus.clsStimulus.IsImpuls(
                PrideRia.Domain.Audio.SoundSystem.gSys.Player.Stimulus)) ||
            (PrideRia.Domain.Stimulus.clsStimulus.IsNone(
                PrideRia.Domain.Audio.SoundSystem.gSys.Player.Stimulus)))
        {
            if (PrideRia.Domain.Audio.SoundSystem.gSys.Recorder.TriggerStart)
            {
                state = ChnDone;
            }
        }

        // The new state is stored only after the tick returns, so this repaint still draws the old
        // state. The next tick's done or abort case draws the new one.
        if (_previousState != state)
        {
            this.Refresh();
        }

        return state;
    }
    #endregion

    #region Determine font size

    /// <summary>
    /// Fits the font to a resource sample string. It grows the font by 10 points while the text
    /// fits both ways, then shrinks it by 1 point until it fits again. Example: if 98.25 pt
    /// overflows, it tries 97.25, 96.25 and so on.
    /// </summary>
    private void determineFontSize()
    {
        Font font;
        string text;
        Graphics graphics;
        text = ResourceStrings.GetString(-782338866);

        // Works on a clone, so the form's font is replaced only once, after fitting.
        font = (Font)Font.Clone();
        graphics = CreateGraphics();
        try
        {
            SizeF size;

            size = graphics.MeasureString(text, Font);

            while ((size.Height < ClientRectangle.Height) &&
                   (size.Width < ClientRectangle.Width))
            {
                font = new Font(font.FontFamily, font.Size + 10, font.Style, GraphicsUnit.Point);
                size = graphics.MeasureString(text, font);
            }

            while ((size.Height > ClientRectangle.Height) ||
                   (size.Width > ClientRectangle.Width))
            {
                font = new Font(font.FontFamily, font.Size - 1, font.Style, GraphicsUnit.Point);
                size = graphics.MeasureString(text, font);
            }
        }
        finally
        {
            if (graphics != null) graphics.Dispose();
        }

        Font = font;

        // Truncated to whole points. The paint methods derive their sizes from this value.
        _formatFont = (short)Font.SizeInPoints;
    }
    #endregion

    #region Repaint form with status texts

    void paintText(ref Graphics graphics)
    {
        string s;
        float x, y;
        float fontSize;

        s = this.GetPageNumber().ToString(ResourceStrings.GetString(-782337487));
        // The page number is drawn bold at 75% of the fitted size and centred in the form.
        fontSize = Convert.ToSingle(this._formatFont * 0.75);

        using (Font font = new Font(ResourceStrings.GetString(-782338857), fontSize, FontStyle.Bold))
        {
            SizeF size = graphics.MeasureString(s, font);
            x = ((Width - size.Width) / 2);
            y = ((Height - size.Height) / 2);
            graphics.DrawString(s, font, Brushes.Black, x, y);
        }

        // Bottom line: the resource prefix plus the label, at 12 pt, centred horizontally and two
        // text heights above the bottom edge.
        s = ResourceStrings.GetString(-782338847);
        s += this.GetLabel();

        using (Font font = new Font(ResourceStrings.GetString(-782348532), 12.0f, FontStyle.Bold))
        {
            SizeF size = graphics.MeasureString(s, font);
            x = (Width - size.Width) / 2;
            y = Height - (size.Height * 2);
            graphics.DrawString(s, font, Brushes.Black, x, y);
        }
    }

    void paintPreview(ref Graphics graphics)
    {
        string s;
        float x, y;
        float fontSize;

        s = ResourceStrings.GetString(-782339050);
        // Preview text uses 30% of the fitted size.
        fontSize = Convert.ToSingle(this._formatFont * 0.3);

        using (Font font = new Font(ResourceStrings.GetString(-782338857), fontSize, FontStyle.Bold))
        {
            SizeF size = graphics.MeasureString(s, font);
            x = ((Width - size.Width) / 2);
            y = ((Height - size.Height) / 2);
            graphics.DrawString(s, font, Brushes.Black, x, y);
        }
    }

    void paintPreviewDone(ref Graphics graphics)
    {
        string s;
        float x, y;
        float fontSize;

        s = ResourceStrings.GetString(-782339045);
        fontSize = Convert.ToSingle(this._formatFont * 0.8);

        using (Font font = new Font(ResourceStrings.GetString(-782338857), fontSize, FontStyle.Bold))
        {
            SizeF size = graphics.MeasureString(s, font);
            x = ((Width - size.Width) / 2);
            y = ((Height - size.Height) / 2);
            // Fills the whole client area blue, then draws white text at 80% of the fitted size.
            graphics.FillRectangle(Brushes.Blue, ClientRectangle);
            graphics.DrawString(s, font, Brushes.White, x, y);
        }
    }

    void paintReady(ref Graphics graphics)
    {
        string s;
        float x, y;

        s = ResourceStrings.GetString(-782338438);

        using (Font font = new Font(ResourceStrings.GetString(-782339040), _formatFont, FontStyle.Regular))
        {
            SizeF size;

            // Clears the bar and text of the earlier phase before drawing the ready text at the
            // full fitted size.
            using (Brush brush = new SolidBrush(BackColor)) graphics.FillRectangle(brush, ClientRectangle);

            size = graphics.MeasureString(s, font);
            x = ((Width - size.Width) / 2);
            y = ((Height - size.Height) / 2);
            graphics.DrawString(s, font, Brushes.Black, x, y);
        }
    }

    void paintAbort(ref Graphics graphics)
    {
        float diameter;
        float extent;

        // The sign is sized from the shorter client side so it fits in both directions.
        extent = Math.Min(ClientRectangle.Height, ClientRectangle.Width);

        // Clear form
        using (Brush brush = new SolidBrush(BackColor)) graphics.FillRectangle(brush, ClientRectangle);

        // Outer sign
        graphics.FillRectangle(Brushes.Black, ClientRectangle);

        // A red disk at 75% with a white disk at 60% on top leaves a red ring. Example: 1920×1080
        // gives an extent of 1080, disks of 810 and 648, and a ring 81 px wide.
        diameter = 0.75f * extent;
        float x = ClientRectangle.Width / 2 - diameter / 2;
        float y = ClientRectangle.Height / 2 - diameter / 2;
        RectangleF frame = new RectangleF(x, y, diameter, diameter);
        graphics.FillEllipse(Brushes.Red, frame);

        diameter = 0.6f * extent;
        frame.Width = diameter;
        frame.Height = diameter;
        frame.X = ClientRectangle.Width / 2 - diameter / 2;
        frame.Y = ClientRectangle.Height / 2 - diameter / 2;
        graphics.FillEllipse(Brushes.White, frame);
    }
    #endregion

    #region Public methods

    /// <summary>
    /// State and delay must be set beforehand, because _previewDuration is taken from the delay
    /// here. Start clears the form with the old back colour, switches to the system control colour
    /// and then enables the timer.
    /// </summary>
    internal void Start()
    {
        try
        {
            // Init
            SetProgress(0);

            using (Graphics graphics = CreateGraphics())
            {
                using (Brush brush = new SolidBrush(BackColor)) graphics.FillRectangle(brush, ClientRectangle);
            }

            BackColor = System.Drawing.SystemColors.Control;

            // Preview
            _previewDuration = (short)Math.Min((short)3, GetDelay());

            // Start
            _startTime = DateTime.Now;

            tickTimer.Enabled = true;
        }
        catch (Exception e)
        {
            ExceptionHandler.HandleException(e);
        }
    }
    #endregion

    /// <summary>
    /// Disposes the designer container, which owns the timer and the tool tip.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// The timer ticks every 200 ms. The close button is the CancelButton, so Escape clicks it, and
    /// KeyPreview lets the form see keys first.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CountdownForm));
        this.tickTimer = new System.Windows.Forms.Timer(this.components);
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.helpProvider = new System.Windows.Forms.HelpProvider();
        this.closeButton = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // tickTimer
        // 
        this.tickTimer.Interval = 200;
        this.tickTimer.Tick += new System.EventHandler(this.tickTimer_Tick);
        // 
        // helpProvider
        // 
        this.helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
        // 
        // closeButton
        // 
        this.closeButton.BackColor = System.Drawing.SystemColors.Control;
        this.closeButton.Cursor = System.Windows.Forms.Cursors.Default;
        this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.closeButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.closeButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.closeButton.Location = new System.Drawing.Point(12, 12);
        this.closeButton.Name = ResourceStrings.GetString(-782348982);
        this.closeButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.closeButton.Size = new System.Drawing.Size(89, 29);
        this.closeButton.TabIndex = 2;
        this.closeButton.Text = ResourceStrings.GetString(-782339024);
        this.closeButton.UseVisualStyleBackColor = false;
        this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
        // 
        // CountdownForm
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.CancelButton = this.closeButton;
        this.ClientSize = new System.Drawing.Size(561, 354);
        this.ControlBox = false;
        this.Controls.Add(this.closeButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782339001));
        this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.GetString(-782348694))));
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStrings.GetString(-782338979);
        this.helpProvider.SetShowHelp(this, true);
        this.ShowIcon = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(-782338962);
        this.TopMost = true;
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CountdownForm_FormClosing);
        this.Load += new System.EventHandler(this.CountdownForm_Load);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.CountdownForm_Paint);
        this.ResumeLayout(false);
    }

    #endregion
}
