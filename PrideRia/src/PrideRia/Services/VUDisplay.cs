/*
 * Shows one or two audio level meters as vertical stripes, together with channel labels, dB
 * readouts and overload lamps. Setting Channels stops the refresh timer, disposes the old VUMeter
 * objects, creates and starts one per channel, and restarts the timer. On each tick, UpdateDisplay
 * copies RMS, peak and overload values into the _t arrays and invalidates each channel's
 * rectangle. PaintControl draws only from those copies, using rectangles that the Resize handler
 * recomputes. Clicks anywhere on the control are raised as channel events for the first meter.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;

using System.ComponentModel;
using System.Timers;

using PrideRia.Domain;
using PrideRia.Domain.Audio;
using PrideRia.App.Settings;
using PrideRia.App.Measurement;

namespace PrideRia.Services
{
	public class VUDisplay : UserControl
	{		
		#region 0 - Class Level Declarations	
		/// <summary>
		/// The empty delegates let the click handlers invoke these events without a null check.
		/// </summary>
		private event EventHandler<ChannelEventArgs> _channelSelected = delegate { };
		private event EventHandler<ChannelEventArgs> _channelRightClicked = delegate { };
		private event EventHandler<ChannelEventArgs> _channelDoubleClicked = delegate { };

		private VUOptions _options;
		
		private int _mDW;
		private int _mDH;
		
		private System.Timers.Timer _tUIUpdateTimer;
		private int _TimerActive;
		private IContainer components;
		private PictureBox BigPaint;
		private Label label1;
		private Label lL;
		private Label label2;
		private Label RL;
		/// <summary>
		/// Each array has two slots indexed by channel position: 0 is left or single, 1 is right.
		/// </summary>
		private Rectangle[] _Rects = new Rectangle[2];
		private Rectangle[] _rectOvl = new Rectangle[2];
		private List<Int16> _channels = new List<Int16>();
		private VUMeter[] _meters = new VUMeter[2];
		private float[] _tRms = new float[2];
		private float[] _tPeak = new float[2];
		private bool[] _tOvl = new bool[2];
		private Label[] _lblDb = new Label[2];
		#endregion
    #region 1 - Constructor
    public VUDisplay(VUOptions options)
		{
      _options = options;
      InitializeComponent();
      Init();
		}
		#endregion

    #region 2 - Public Properties, methods and events
		internal void AddChannelSelected(EventHandler<ChannelEventArgs> handler)
		{
			_channelSelected += handler;
		}

		internal void RemoveChannelSelected(EventHandler<ChannelEventArgs> handler)
		{
			_channelSelected -= handler;
		}

		internal void AddChannelRightClicked(EventHandler<ChannelEventArgs> handler)
		{
			_channelRightClicked += handler;
		}

		internal void RemoveChannelRightClicked(EventHandler<ChannelEventArgs> handler)
		{
			_channelRightClicked -= handler;
		}

		internal void AddChannelDoubleClicked(EventHandler<ChannelEventArgs> handler)
		{
			_channelDoubleClicked += handler;
		}

		internal void RemoveChannelDoubleClicked(EventHandler<ChannelEventArgs> handler)
		{
			_channelDoubleClicked -= handler;
		}

    /// <summary>
    /// Gets / Sets the channel numbers to display.
    /// </summary>
    public List<Int16> Channels
		{
			get
			{
				return _channels;
			}
			set
			{
				_channels = value;
				ApplyChannels();
			}
		}
		/// <summary>
		/// Gets the minimum width required to display.
		/// </summary>
		public int MinWidth
		{
			get
			{
				// Meter widths plus a 2-pixel gap between meters; with _mDW 40 and two channels
				// this is 2*40 + 2 = 82.
				return Channels.Count * _mDW + (Channels.Count - 1) * 2;
			}
		}
		/// <summary>
		/// Gets the default height.
		/// </summary>
		public int DefHeight
		{
			get
			{
				return 5 * _mDW;
			}
		}
		/// <summary>
		/// Clear overloads.
		/// </summary>
		public void ClearOverload()
		{			
			foreach (VUMeter meter in this._meters)
      {
			  if (meter != null)
				{
          meter.ClearOverload();
				}
      }
		}

		/// <summary>
		/// Sets the gain for a channel.
		/// </summary>
		/// <param name="channel">Channel to set gain on.</param>
		/// <param name="gain">Gain in dB</param>
		public void SetGain(Int16 channel, float gain)
		{
			foreach (VUMeter meter in this._meters)
			{
				if (meter != null && meter.Channel == channel)
				{
					meter.SetCalibrationOffset(gain);
				}
			}
		}

		public void SetLevelCalibration(LevelCalibration lc)
		{
			foreach (VUMeter meter in _meters)
			{
				if (meter != null)
				{
					meter.UpdateCalibration(lc);
				}
			}
		}

		/// <summary>
		/// Disables this control, stopping all functioning.
		/// </summary>
		public void Disable()
		{
			_tUIUpdateTimer.Enabled = false;
			ClearMeters();
		}
		#endregion

		#region 3 - Control Events
		/// <summary>
		/// Updates display at every required interval.
		/// </summary>
		/// <param name="sender">object sending message.</param>
		/// <param name="e">ElapsedEventArgs</param>
		private void UpdateDisplay(object sender, ElapsedEventArgs e)
		{//are we already running?
			// The exchange returns the previous flag, so a tick that arrives while an update is
			// still running skips its work instead of overlapping it.
			if (Interlocked.Exchange(ref _TimerActive, 1) == 0)
			{//nope
				try
				{
					for (Int16 i = 0; i < Channels.Count; i++)
					{
						// Disable or ApplyChannels may have turned the timer off mid-loop;
						// returning here still runs the finally block, which clears the flag.
						if (!_tUIUpdateTimer.Enabled)
						{
							return;
						}
	
						_tRms[i] = _meters[i].RmsValue;
						_tPeak[i] = _meters[i].PeakValue;
						_tOvl[i] = _meters[i].Overload;
						float calVal = _meters[i].CalibratedValue;
						_lblDb[i].ForeColor = (_meters[i].HasSensitivity()) ? Color.Black : Color.DarkRed;
						// Infinity is shown as "-∞ dB"; any other value gets one decimal in the
						// current culture.
						_lblDb[i].Text = (float.IsInfinity(calVal)) ? "-∞ dB" : calVal.ToString("F1", Cultures.CurrentCulture);
						BigPaint.Invalidate(_Rects[i]);
					}
				}//the UI hasnt fully initialized and there were channels to update
				catch (NullReferenceException) { }
				catch (Exception ex)
				{
					ExceptionHandler.HandleException(ex);
				}
				finally
				{
					Interlocked.Exchange(ref _TimerActive, 0);
				}
			}
		}

		/// <summary>
		/// Paints VUDisplay control.
		/// </summary>
		/// <param name="sender">Object sending message.</param>
		/// <param name="e">Paint event arguments.</param>
		private void PaintControl(object sender, PaintEventArgs e)
		{
			//levels for the green, yellow and red stripes of each channel
			int _lvlRmsMax = FS2VUPix(_options.Hold);
			// Pixel rows grow downward with their argument, so _lvlPeakMax (at -Scale) is the top
			// of the bar and _lvlRmsMax (at Hold) is its bottom. The stripes stack only when
			// -Scale ≤ -Attack ≤ -Threshold ≤ Hold.
			int _lvlRmsMin = FS2VUPix( -_options.Threshold);
			int _lvlPeakMin = FS2VUPix(-_options.Attack);
			int _lvlPeakMax = FS2VUPix(-_options.Scale);
			e.Graphics.DrawRectangle(Pens.Black, 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
			
			Int16 i;
			for (i = 0; i < Channels.Count; i++)
			{
				Rectangle _rBG = _Rects[i];
				e.Graphics.FillRectangle(Brushes.DarkGray, _rBG);
				e.Graphics.DrawRectangle(Pens.Black, _rBG);

				//RMS, paint an RMS stripe.	
				int rmsVal = (float.IsInfinity(_tRms[i])) ? (_lvlRmsMax + 1) : Math.Min(_lvlRmsMax, FS2VUPix(Math.Abs(_tRms[i])));
				int _li = _rectOvl[i].Left;
				int _ri = _li + 16;
				
				// In each zone, the part from the level row down to the zone's lower boundary is
				// bright, and the part above it is dark.
				if (rmsVal <= _lvlRmsMax)
				{
					e.Graphics.FillRectangle(Brushes.Lime, _li, Math.Max(rmsVal, _lvlRmsMin), 16, _lvlRmsMax - Math.Max(rmsVal, _lvlRmsMin));
				}
				
				if (rmsVal > _lvlRmsMin)
				{
					e.Graphics.FillRectangle(Brushes.DarkGreen, _li, _lvlRmsMin, 16, rmsVal - _lvlRmsMin);
				}
				// rmsVal is clamped to the next zone's lower boundary, so that zone's fill height
				// is never negative.
				rmsVal = Math.Min(rmsVal, _lvlRmsMin);
				
				e.Graphics.FillRectangle(Brushes.Yellow, _li, Math.Max(rmsVal, _lvlPeakMin), 16, _lvlRmsMin - Math.Max(rmsVal, _lvlPeakMin));
				
				if (rmsVal > _lvlPeakMin)
				{
					e.Graphics.FillRectangle(Brushes.Olive, _li, _lvlPeakMin, 16, rmsVal - _lvlPeakMin);
				}
				rmsVal = Math.Min(rmsVal, _lvlPeakMin);

				e.Graphics.FillRectangle(Brushes.Red, _li, Math.Max(rmsVal, _lvlPeakMax), 16, _lvlPeakMin - Math.Max(rmsVal, _lvlPeakMax));
				
				if (rmsVal > _lvlPeakMax)
				{
					e.Graphics.FillRectangle(Brushes.DarkRed, _li, _lvlPeakMax, 16, rmsVal - _lvlPeakMax);
				}
				
				//paint a peak stripe
				rmsVal = (float.IsInfinity(_tPeak[i])) ? _lvlRmsMax : Math.Min(_lvlRmsMax, FS2VUPix(Math.Abs(_tPeak[i])));
				Brush b = rmsVal > _lvlRmsMin ? Brushes.Lime : rmsVal > _lvlPeakMin ? Brushes.Yellow : Brushes.Red;
				e.Graphics.FillRectangle(b, _li, Math.Max(_lvlPeakMax + 1, rmsVal - 1), 16, 2);

				//paint overload stripe
				b = _tOvl[i] ? Brushes.Red : Brushes.DarkRed;
				e.Graphics.FillRectangle(b, _rectOvl[i]);
				e.Graphics.DrawRectangle(Pens.Black, _rectOvl[i]);
				
				e.Graphics.DrawRectangle(Pens.Black, _li, _lvlPeakMax, 16, _lvlRmsMax - _lvlPeakMax);
				
				e.Graphics.DrawLine(Pens.Black, _li, _lvlRmsMin, _ri, _lvlRmsMin);
				e.Graphics.DrawLine(Pens.Black, _li, _lvlPeakMin, _ri, _lvlPeakMin);
				e.Graphics.DrawLine(Pens.Black, _li, _lvlPeakMax, _ri, _lvlPeakMax);
			}
		}

		/// <summary>
		/// Fires events upon mouse click.
		/// </summary>
		/// <param name="sender">object sending event.</param>
		/// <param name="e">EventArgs</param>
		private void ClickDown(object sender, MouseEventArgs e)
		{
			// Any click reports the first meter's channel; every button other than left goes to
			// the right-click event.
			if (_meters[0] == null)
			{
				return;
			}
			if (e.Button == MouseButtons.Left)
			{
				_channelSelected(this, new ChannelEventArgs(_meters[0].Channel));
			}
			else
			{
				_channelRightClicked(this, new ChannelEventArgs(_meters[0].Channel));
			}
		}

		/// <summary>
		/// Fires the double click event.
		/// </summary>
		/// <param name="sender">Object sending message.</param>
		/// <param name="e">Event Arguments.</param>
		private void ChangeSize(object sender, EventArgs e)
		{
			if (_meters[0] == null)
			{
				return;
			}
			_channelDoubleClicked(this, new ChannelEventArgs(_meters[0].Channel));
		}
		#endregion

		#region 4 - Help Functions
		/// <summary>
		/// Converts float pct value to pixels
		/// </summary>
		/// <param name="pct">percentage to convert into pixels.</param>
		/// <returns>integer pixels.</returns>
		private int FS2VUPix(float pct)
		{
			// Maps a dB value linearly onto the bar, leaving 13 pixels above and 5 below. For
			// example, with Top 16, Height 300, Scale 60 and Hold 0, -60 gives 16+13 = 29 and 0
			// gives 29 + 282*60/60 = 311.
			return (int) (_Rects[0].Top + 13 + (_Rects[0].Height - 18) * (pct + _options.Scale) / (_options.Hold + _options.Scale));
		}
		/// <summary>
		/// Applies current channels.
		/// </summary>
		private void ApplyChannels()
		{
			//disable the timer and dispose of the meters
			_tUIUpdateTimer.Enabled = false;
			// Old meters are stopped and disposed before new ones are created, so no meter for a
			// previous channel keeps running.
			ClearMeters();
			//initialize the meters
			InitMeters();

			if (_meters[0] != null)
			{
				// The label for each side falls back to empty when there is no channel for it, and
				// to "-1" when no meter was created.
				lL.Text = Channels.Count > 0 ? _meters[0].Label : string.Empty;
			}
			else
			{
				lL.Text = "-1";
			}

			if (_meters[0] != null)
			{
				label2.Text = (Channels.Count > 1) ? _meters[1].Label : string.Empty;
			}
			else
			{
				label2.Text = "-1";
			}			

			lL.Visible = Channels.Count > 0;
			label2.Visible = Channels.Count > 1;
			label1.Visible = Channels.Count > 0;
			RL.Visible = Channels.Count > 1;
			
			_tUIUpdateTimer.Enabled = true;
		}

		/// <summary>
		/// Clears the meters.
		/// </summary>
		private void ClearMeters()
		{
			// Setting the slots to null lets the click, overload and gain methods skip them
			// through their null checks.
			for (Int16 i = 0; i < 2; i++)
			{
				if (_meters[i] != null)
				{
					_meters[i].Stop();
					_meters[i].Dispose();
					_meters[i] = null;
				}
			}
		}

		/// <summary>
		/// Creates the meter objects.
		/// </summary>
		private void InitMeters()
		{
			for (Int16 i = 0; i < Channels.Count; i++)
			{
				// One meter is created and started per entry in Channels, filling the two slots in
				// order.
				_meters[i] = SoundSystem.gSys.Manifold.CreateVUMeter(Channels[i], _options);
				_meters[i].Start();
			}
		}
		#endregion		

		#region Dispose and Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The timer is stopped before it and the meters are disposed, so no tick reads a
				// disposed meter.
				_tUIUpdateTimer.Enabled = false;
				_tUIUpdateTimer.Dispose();
				ClearMeters();
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void Init()
		{
			// Double buffering with AllPaintingInWmPaint keeps the stripes from flickering at each
			// timer tick.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			_lblDb[0] = label1;
			_lblDb[1] = RL;
			// Meter width and label height are taken from the designer size of label1 (40 by 14),
			// and the layout in the Resize handler is built from them.
			_mDW = label1.Width;
			_mDH = label1.Height;
			_tUIUpdateTimer = new System.Timers.Timer();
			_tUIUpdateTimer.Enabled = false;
			_tUIUpdateTimer.AutoReset = true;
			_tUIUpdateTimer.Interval = Convert.ToInt32(Settings.Instance().ReadSetting(ResourceStrings.GetString(-782245755), 100));
			// Raising Elapsed through this control runs UpdateDisplay on the UI thread, which it
			// needs because it sets label text and invalidates the picture box.
			_tUIUpdateTimer.SynchronizingObject = this;
			_tUIUpdateTimer.Elapsed += new ElapsedEventHandler(UpdateDisplay);
		}

		/// <summary>
		/// The Resize handler lays out one full-width meter, or two half-width meters with a
		/// 2-pixel gap between them. For example, at width 341 with _mDW 40, the two meter centres
		/// are (341-40-2)/2 = 149 and 341-149 = 192, and each meter is (341-2)/2 = 169 wide.
		/// </summary>
		private void InitializeComponent()
		{
			BigPaint = new PictureBox();
			lL = new Label();
			label1 = new Label();
			label2 = new Label();
			RL = new Label();
			((ISupportInitialize)(BigPaint)).BeginInit();
			SuspendLayout();
			// 
			// BigPaint
			// 
			BigPaint.Dock = DockStyle.Fill;
			BigPaint.Location = new Point(0, 0);
			BigPaint.Name = "BigPaint";
			BigPaint.Size = new Size(341, 335);
			BigPaint.TabIndex = 4;
			BigPaint.TabStop = false;
			BigPaint.Paint += new PaintEventHandler(PaintControl);
			BigPaint.DoubleClick += new EventHandler(ChangeSize);
			BigPaint.MouseClick += new MouseEventHandler(ClickDown);
			// 
			// lL
			// 
			lL.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			lL.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			lL.Location = new Point(119, 2);
			lL.Name = "lL";
			lL.Size = new Size(28, 14);
			lL.TabIndex = 5;
			lL.Text = "L";
			lL.TextAlign = ContentAlignment.MiddleCenter;
			lL.DoubleClick += new EventHandler(ChangeSize);
			lL.MouseClick += new MouseEventHandler(ClickDown);
			// 
			// label1
			// 
			label1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
			| AnchorStyles.Right)));
			label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label1.Location = new Point(102, 319);
			label1.Name = "label1";
			label1.Size = new Size(40, 14);
			label1.TabIndex = 6;
			label1.Text = "-999.0 dB";
			label1.TextAlign = ContentAlignment.MiddleCenter;
			label1.DoubleClick += new EventHandler(ChangeSize);
			label1.MouseClick += new MouseEventHandler(ClickDown);
			// 
			// label2
			// 
			label2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label2.Location = new Point(186, 2);
			label2.Name = "label2";
			label2.Size = new Size(28, 14);
			label2.TabIndex = 8;
			label2.Text = "R";
			label2.TextAlign = ContentAlignment.MiddleCenter;
			label2.DoubleClick += new EventHandler(ChangeSize);
			label2.MouseClick += new MouseEventHandler(ClickDown);
			// 
			// RL
			// 
			RL.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
			| AnchorStyles.Right)));
			RL.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			RL.Location = new Point(169, 319);
			RL.Name = "RL";
			RL.Size = new Size(40, 14);
			RL.TabIndex = 9;
			RL.Text = "-999.0 dB";
			RL.TextAlign = ContentAlignment.MiddleCenter;
			RL.DoubleClick += new EventHandler(ChangeSize);
			RL.MouseClick += new MouseEventHandler(ClickDown);
			// 
			// VUDisplay
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(RL);
			Controls.Add(label2);
			Controls.Add(label1);
			Controls.Add(lL);
			Controls.Add(BigPaint);
			Name = "VUDisplay";
			Size = new Size(341, 335);
			DoubleClick += new EventHandler(ChangeSize);
			MouseClick += new MouseEventHandler(ClickDown);
			Resize += new EventHandler((sender,e) =>
			{				
				// Under Mono the control is scaled to its font, and so resized, when this method
				// resumes layout: before Init has taken the label width, which would be set to 0.
				if (_mDW == 0)
					return;
				label1.Width = _mDW;				
				RL.Width = _mDW - 1;

				if (Channels.Count == 1)
				{					
					int _mcp = this.Width / 2;					
					label1.Left = _mcp - _mDW / 2;

					int _wdt = this.Width;					
					lL.Width = _wdt;
					lL.Left = 0;					

					_Rects[0] = new Rectangle(0, _mDH + 2, _wdt - 1, (Height - 2 * (_mDH+2)) - 1);
					_rectOvl[0] = new Rectangle(_mcp - 8, _Rects[0].Top + 5, 16, 5);
				}
				else
				{
					int _mcpL = (this.Width - _mDW - 2) / 2;
					int _mcpR = this.Width - _mcpL;
					label1.Left = _mcpL - _mDW / 2;
					RL.Left = _mcpR - _mDW / 2;

					int _wdt = (this.Width - 2) / 2;
					lL.Width = _wdt;
					label2.Width = _wdt;

					lL.Left = 0;
					label2.Left = lL.Left + lL.Width + 2;
					
					_Rects[0] = new Rectangle(0, _mDH + 2, _wdt - 1, (Height - 2 * (_mDH + 2)) - 1);
					_Rects[1] = new Rectangle(_wdt + 2, _mDH + 2, _wdt - 1, (Height - 2 * (_mDH+2)) - 1);

					_rectOvl[0] = new Rectangle(_mcpL - 8, _Rects[0].Top + 5, 16, 5);
					_rectOvl[1] = new Rectangle(_mcpR - 8, _Rects[1].Top + 5, 16, 5);
				}
			});
			((ISupportInitialize)(BigPaint)).EndInit();
			ResumeLayout(false);
		}		
		#endregion
	}
}
