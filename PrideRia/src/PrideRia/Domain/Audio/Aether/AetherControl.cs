/*
 * Shows one device in a small tile, built from the view's pieces: a round state button whose
 * colour pulses, a name label, a progress bar, and a battery icon with a charge label. The
 * constructor takes a snapshot of the device's state and connection flag, and then subscribes to
 * its charge, connection, progress and state events. Each handler first updates the cached fields
 * on the thread that raised the event. It then uses Invoke to redraw on the UI thread. A WinForms
 * timer animates the button colour from the cached Stateon, IsUrgent and IsFast fields, which
 * TransitionIconConn sets.
 */
using PrideRia.App.Measurement;
using PrideRia.Services;
using PrideRia.Services.UI;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using static PrideRia.Domain.Audio.Aether.Aether;

namespace PrideRia.Domain.Audio.Aether
{
    public partial class AetherControl: UserControl
    {
        /// <summary>
        /// Device this control shows and sends commands to; set to null in Dispose once the event
        /// handlers are removed.
        /// </summary>
        private Aether app;
        private bool Connected;
        private State_t CurrentState;
        /// <summary>
        /// Base colour for the current state; OnTimerTick scales it to make the pulse.
        /// </summary>
        private Color Stateon = Color.Black;

        private bool IsUrgent = false;
        private bool IsFast = false;

        /// <summary>
        /// Phase of the pulse in radians. It runs from 0 up to π and then wraps back to 0.
        /// </summary>
        private float Amplitude = 0f;

        public AetherControl(Aether aether)
        {
            this.app = aether;
            this.CurrentState = aether.State;
            this.Connected = aether.Connected;
            
            // The fields are read before the controls exist, but events are wired only afterwards,
            // because the handlers touch controls that InitializeComponent creates.
            InitializeComponent();

            InitializeEvents();
        }

        private void InitializeEvents()
        {
            Timer.Tick += OnTimerTick;
            app.ChargeChange += OnChargerChange;
            app.ConnectionEvent += OnAetherConnection;
            app.ProgressEvent += OnProgressEvent;
            app.StateChange += OnStateChange;

            NameLabel.Text = app.Name;
            // Draws the first frame from the snapshot, so the tile looks right before any event
            // arrives.
            TransitionIconConn();
            TransitionIconBatt();
        }

        private void OnStateChange(object s, StateEventArgs<State_t> e)
        {
            CurrentState = e.State;
            // A power-off state also counts as disconnected, so the tile falls back to the
            // disconnected look.
            if (CurrentState == State_t.poweroff)
            {
                Connected = false;
            }
            // Events may come from a non-UI thread; Invoke runs the redraw on the control's thread
            // and waits for it.
            this.Invoke(() =>
            {
                TransitionIconConn();
            });
        }

        private void OnProgressEvent(object s, ProgressEventArgs e)
        {
            this.Invoke(() =>
            {
                // Percent goes straight into the ProgressBar; it must stay within the bar's
                // Minimum and Maximum, which default to 0 and 100.
                BaseProgress.Value = e.Percent;
            });
        }

        private void OnAetherConnection(object s, ConnectionEventArgs e)
        {
            this.Connected = e.Connected;
            this.Invoke(() =>
            {
                TransitionIconConn();
            });
            // The battery icon also depends on Connected, so it is redrawn along with the
            // connection icon.
            this.Invoke(() =>
            {
                TransitionIconBatt();
            });
        }

        private void OnChargerChange(object s, ChargeEventArgs e)
        {
            this.Invoke(() =>
            {
                TransitionIconBatt();
            });
        }

        private void TransitionIconConn()
        {
            if (Connected)
            {
                State.BackgroundImage = null;
                // Progress is shown only while recording or during an update.
                BaseProgress.Visible = CurrentState == State_t.record || CurrentState == State_t.ota;
                IsUrgent = false;
                IsFast = false;
                Timer.Enabled = true;
                // Each state picks a colour and a pulse style. IsUrgent gives a hard on/off blink,
                // IsFast a quick sine pulse, and neither a slow pulse. States not listed keep the
                // previous Stateon.
                switch (CurrentState)
                {
                    case State_t.ap:
                        Stateon = Color.Green;
                        break;
                    case State_t.attention:
                        Stateon = Color.Red;
                        IsUrgent = true;
                        break;
                    case State_t.boot:
                        Stateon = Color.Orange;
                        IsFast = true;
                        break;
                    case State_t.calibrate:
                        Stateon = Color.Magenta;
                        break;
                    case State_t.calsearch:
                        Stateon = Color.Magenta;
                        IsFast = true;
                        break;
                    case State_t.connect:
                        Stateon = Color.Cyan;
                        IsFast = true;
                        break;
                    case State_t.lowbat:
                        Stateon = Color.White;
                        IsFast = true;
                        break;
                    case State_t.ota:
                        Stateon = Color.Orange;
                        IsFast = true;
                        break;
                    case State_t.record:
                        Stateon = Color.Red;
                        break;
                    case State_t.report:
                        Stateon = Color.White;
                        IsUrgent = true;
                        break;
                    case State_t.station:
                        Stateon = Color.Blue;
                        break;
                    case State_t.stream:
                        Stateon = Color.Red;
                        break;
                    case State_t.poweroff:
                        Stateon = Color.Orange;
                        IsFast = true;
                        break;
                }

                if (!Timer.Enabled)
                {
                    State.BackColor = Stateon;
                }
            }
            else
            {
                // Disconnected: the animation stops and the button turns black with a static state
                // icon.
                BaseProgress.Visible = false;
                Timer.Enabled = false;
                State.BackColor = Color.Black;
                State.BackgroundImage = StateIcon.Images[ResourceStrings.GetString(-782301035)];
            }
        }

        private void TransitionIconBatt()

        {
            // ChargeLevel is read again here and not cached. A negative value means unknown: the
            // charge label then gets the fallback text.
            ChargingIcons(app.ChargeLevel); 
            string text = app.ChargeLevel >= 0 ? app.ChargeLevel.ToString() + ResourceStrings.GetString(-782358201) : ResourceStrings.GetString(-782301014);
            Tooltip.SetToolTip(this.Conn, text);
            Charge.Text = text;
        }

        private void ChargingIcons(int level)
        {
            //<5, 15, 25, 35, 45, 55, 65, 75, 85, 95
            //95<
            string b = ResourceStrings.GetString(-782301006);
            // When disconnected or the level is unknown, b keeps its default key. Otherwise the
            // charging flag picks one of two icon sets of eleven. Each set has a band for levels
            // under 5, one for each 10 points that starts at 5, 15 and so on, and one for 95 or
            // more. For example, 72 while charging matches level >= 65.
            if (Connected && level >= 0)
            {
                if(app.Charging)
                {
                    if (level >= 95)
                    {
                        b = ResourceStrings.GetString(-782300987);
                    }
                    else if (level >= 85)
                    {
                        b = ResourceStrings.GetString(-782300973);
                    }
                    else if (level >= 75)
                    {
                        b = ResourceStrings.GetString(-782300960);
                    }
                    else if (level >= 65)
                    {
                        b = ResourceStrings.GetString(-782300943);
                    }
                    else if (level >= 55)
                    {
                        b = ResourceStrings.GetString(-782301170);
                    }
                    else if (level >= 45)
                    {
                        b = ResourceStrings.GetString(-782301153);
                    }
                    else if (level >= 35)
                    {
                        b = ResourceStrings.GetString(-782301140);
                    }
                    else if (level >= 25)
                    {
                        b = ResourceStrings.GetString(-782301123);
                    }
                    else if (level >= 15)
                    {
                        b = ResourceStrings.GetString(-782301110);
                    }
                    else if (level >= 5)
                    {
                        b = ResourceStrings.GetString(-782301093);
                    }
                    else
                    {
                        b = ResourceStrings.GetString(-782301080);
                    }
                }
                else
                {
                    if (level >= 95)
                    {
                        b = ResourceStrings.GetString(-782301064);
                    }
                    else if (level >= 85)
                    {
                        b = ResourceStrings.GetString(-782301303);
                    }
                    else if (level >= 75)
                    {
                        b = ResourceStrings.GetString(-782301287);
                    }
                    else if (level >= 65)
                    {
                        b = ResourceStrings.GetString(-782301271);
                    }
                    else if (level >= 55)
                    {
                        b = ResourceStrings.GetString(-782301255);
                    }
                    else if (level >= 45)
                    {
                        b = ResourceStrings.GetString(-782301239);
                    }
                    else if (level >= 35)
                    {
                        b = ResourceStrings.GetString(-782301223);
                    }
                    else if (level >= 25)
                    {
                        b = ResourceStrings.GetString(-782301207);
                    }
                    else if (level >= 15)
                    {
                        b = ResourceStrings.GetString(-782301191);
                    }
                    else if (level >= 5)
                    {
                        b = ResourceStrings.GetString(-782301431);
                    }
                    else
                    {
                        b = ResourceStrings.GetString(-782301415);
                    }
                }
            }
            // Looks up the image by key in BatIcon and shows it in the Conn picture box.
            this.Conn.Image = BatIcon.Images[b];
        }

        private void State_Click(object sender, EventArgs e)
        {
            // Clicking the round state button asks the device to blink.
            app.Blink();
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            float secondfreq = 0;
            // Urgent mode, traced from 0: the factor is 1 and Amplitude becomes π/2. On the next
            // tick Amplitude is past π/2, so the factor is 0 and Amplitude passes π and wraps to
            // 0. The colour alternates between full and black.
            if (IsUrgent)
            {
                if (Amplitude > Math.PI / 2f) { secondfreq = 0f; Amplitude += (float)(Math.PI); }
                else { secondfreq = 1f; Amplitude += (float)(Math.PI / 2.0); }
                Amplitude = Amplitude > (float)(Math.PI) ? 0f : Amplitude;
            }
            else
            {
                // A sine pulse: the step is π/5 when fast and π/15 when slow, which gives about 5
                // or 15 ticks from black to full colour and back.
                Amplitude += (float)(IsFast ? Math.PI / 5.0 : Math.PI / 15.0);
                Amplitude = Amplitude > (float)(Math.PI) ? 0f : Amplitude;
                secondfreq = (float)(Math.Sin(Amplitude));
            }
 
            // Each channel is scaled by the factor. For example, Orange (255,165,0) at 0.5 gives
            // (127,82,0).
            float r = (float)(Stateon.R), g = (float)(Stateon.G), b = (float)(Stateon.B);

            this.State.BackColor = Color.FromArgb(255, (int)(r * secondfreq), (int)(g * secondfreq), (int)(b * secondfreq));
        }

        private void BaseReset_Click(object sender, EventArgs e)
        {
            app.Reset();
        }

        private void BaseBrightBright_Click(object sender, EventArgs e)
        {
            app.SetBrightness(Aether.Bright_t.bright);
        }

        private void BaseBrightNormal_Click(object sender, EventArgs e)
        {
            app.SetBrightness(Aether.Bright_t.normal);
        }

        private void BaseBrightOff_Click(object sender, EventArgs e)
        {
            app.SetBrightness(Aether.Bright_t.off);
        }

        private async void BaseBlink_Click(object sender, EventArgs e)
        {
            // Awaits the controller's ImportAetherFilesAsync for this device.
            await Controller.Instance().ImportAetherFilesAsync(app);
        }

        private void BaseOff_Click(object sender, EventArgs e)
        {
            app.PowerOff();
        }
        protected override void Dispose(bool disposing)

        {
            if (disposing)
            {
                // Removing the handlers stops the device from calling Invoke on this control after
                // it is disposed; any exception from removing them is ignored.
                try
                {
                    app.ChargeChange -= OnChargerChange;
                    app.ConnectionEvent -= OnAetherConnection;
                    app.ProgressEvent -= OnProgressEvent;
                    app.StateChange -= OnStateChange;
                } catch { }

                app = null;
                    if (components != null) components.Dispose();

            }
            base.Dispose(disposing);
        }


       
    }
}
