/*
 * Shows one sound level meter as a small WinForms panel with its name, a charge icon with a
 * tooltip, a connection/state icon and a progress bar, and sends user commands back to the meter.
 * The constructor reads the meter's state and connection flag, builds the child controls and then
 * subscribes to four meter events. Each handler updates the shared state or connected field and
 * marshals the redraw onto the UI thread. Context menu items and clicks on the connection icon
 * call straight into the meter. Dispose unsubscribes from the meter and drops the reference to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using PrideRia;
using PrideRia.Services;

namespace PrideRia.Domain.Audio.BkSlm
{
    public class BkControl : UserControl
    {
        /// <summary>
        /// The meter on display. When it is null no events are attached and the labels and icons
        /// keep the values set in InitializeComponent.
        /// </summary>
        SoundLevelMeter slm;
        /// <summary>
        /// Last known connection flag. The constructor sets it and OnConnection updates it;
        /// UpdateState, UpdateChargeImage and UpdateConnectionImage read it.
        /// </summary>
        bool connected;
        /// <summary>
        /// Last known meter state. It is taken from the meter at construction or, with no meter, is
        /// the enum's default value, and each StateChange event replaces it.
        /// </summary>
        SoundLevelMeter.SlmState state;

        /// <summary>
        /// Owns the context menu, tooltip and both image lists, so disposing it in Dispose releases
        /// them all.
        /// </summary>
        IContainer components;
        PictureBox chargePictureBox;
        Label nameLabel;
        ToolTip toolTip;
        ContextMenuStrip contextMenu;
        ToolStripMenuItem matchingMenuItem;
        ToolStripMenuItem brightnessMenuItem;
        ToolStripMenuItem highMenuItem;
        ToolStripMenuItem normalMenuItem;
        ToolStripMenuItem lowMenuItem;
        ToolStripMenuItem offMenuItem;
        ProgressBar progressBar;
        /// <summary>
        /// Charge icons looked up by the key names registered in InitializeComponent: charge_0 to
        /// charge_19, full.ico, charge.ico and one key read through ResourceStrings.
        /// </summary>
        ImageList chargeImages;
        ToolStripMenuItem powerOffMenuItem;
        /// <summary>
        /// Connection icons under five keys: conn, disconn, err, gr and recon.
        /// </summary>
        ImageList connectionImages;
        PictureBox connectionPictureBox;
        public BkControl(SoundLevelMeter slm)
        {
            this.slm = slm;
            state = slm != null ? slm.State : default(SoundLevelMeter.SlmState);
            connected = slm != null ? slm.Connected : false;

            // Must run before AttachSlm, which writes to nameLabel, the picture boxes and the
            // tooltip that this call creates.
            InitializeComponent();
            if (slm != null)
            {
                AttachSlm();
            }
        }
        /// <summary>
        /// Handlers are attached before the first UpdateState and UpdateCharge so no change between
        /// the read and the subscription goes unseen; Dispose detaches the same four.
        /// </summary>
        void AttachSlm()
        {
            slm.ChargeChange += new EventHandler<ChargeEventArgs>(OnChargeChange);
            slm.ConnectionEvent += new EventHandler<ConnectionEventArgs>(OnConnection);
            slm.ProgressEvent += new EventHandler<ProgressEventArgs>(OnProgress);
            slm.StateChange += new EventHandler<StateEventArgs<SoundLevelMeter.SlmState>>(OnStateChange);

            // The nickname wins when set; an empty or null nickname falls back to the meter name.
            nameLabel.Text = string.IsNullOrEmpty(slm.NickName) ? slm.Name : slm.NickName;

            UpdateState();
            UpdateCharge();
        }
        /// <summary>
        /// Meter events can arrive off the UI thread, so the new state is stored here and the
        /// redraw is marshalled through ControlExtensions.Invoke.
        /// </summary>
        void OnStateChange(object a, StateEventArgs<SoundLevelMeter.SlmState> b)
        {
            state = b.State;
            ControlExtensions.Invoke(this, new Action(() => { UpdateState(); }));
        }
        /// <summary>
        /// Percent is assigned straight to Value. The bar keeps the default 0 to 100 range, and
        /// WinForms rejects a Value outside Minimum and Maximum.
        /// </summary>
        void OnProgress(object a, ProgressEventArgs b)
        {
            // The event args are captured in a local so the marshalled lambda reads the value from
            // this event.
            var e = b;
            ControlExtensions.Invoke(this, new Action(() => { progressBar.Value = e.Percent; }));
        }
        /// <summary>
        /// A connection change affects the state view, the charge icon and the connection icon, so
        /// all three are refreshed.
        /// </summary>
        void OnConnection(object a, ConnectionEventArgs b)
        {
            connected = b.Connected;
            ControlExtensions.Invoke(this, new Action(() => { UpdateState(); }));
            ControlExtensions.Invoke(this, new Action(() => { UpdateCharge(); }));
            ControlExtensions.Invoke(this, new Action(() => { UpdateConnectionImage(); }));
        }
        /// <summary>
        /// The event arguments are not read, because UpdateCharge gets the current level from the
        /// meter itself.
        /// </summary>
        void OnChargeChange(object a, ChargeEventArgs b)
        {
            ControlExtensions.Invoke(this, new Action(() => { UpdateCharge(); }));
        }
        /// <summary>
        /// Only OnConnection calls this, and it runs after UpdateState there. After a connection
        /// event the icon therefore shows just conn or disconn, whatever icon the state switch
        /// picked.
        /// </summary>
        void UpdateConnectionImage()
        {
            connectionPictureBox.Image = connected ? connectionImages.Images["connect2conn.ico"] : connectionImages.Images["connect2disconn.ico"];
        }
        /// <summary>
        /// The progress bar shows only while connected and Running or Paused. RampingDown, Stopping
        /// and the two result states leave the connection icon as it was.
        /// </summary>
        void UpdateState()
        {
            if (connected)
            {
                // Visibility is set before the switch, so it applies to every state, including
                // those that leave the icon unchanged.
                progressBar.Visible = state == SoundLevelMeter.SlmState.Running || state == SoundLevelMeter.SlmState.Paused;
                // For example, Running shows the bar with the recon icon, Paused shows the bar
                // with the conn icon, and Initial hides the bar and shows the gr icon.
                switch (state)
                {
                    case SoundLevelMeter.SlmState.RampingDown:
                        break;
                    case SoundLevelMeter.SlmState.Stopping:
                        break;
                    case SoundLevelMeter.SlmState.ResultMeasured:
                        break;
                    case SoundLevelMeter.SlmState.ResultLoaded:
                        break;
                    case SoundLevelMeter.SlmState.Deactivated:
                        connectionPictureBox.Image = connectionImages.Images["connect2disconn.ico"];
                        break;
                    case SoundLevelMeter.SlmState.Activated:
                        connectionPictureBox.Image = connectionImages.Images["connect2conn.ico"];
                        break;
                    case SoundLevelMeter.SlmState.Error:
                        connectionPictureBox.Image = connectionImages.Images["connect2err.ico"];
                        break;
                    case SoundLevelMeter.SlmState.Initial:
                        connectionPictureBox.Image = connectionImages.Images["connect2gr.ico"];
                        break;
                    case SoundLevelMeter.SlmState.Paused:
                        connectionPictureBox.Image = connectionImages.Images["connect2conn.ico"];
                        break;
                    case SoundLevelMeter.SlmState.Running:
                        connectionPictureBox.Image = connectionImages.Images["connect2recon.ico"];
                        break;
                }
            }
            else
            {
                // The connection icon is not touched on this path; UpdateConnectionImage sets it
                // to disconn when a disconnect event arrives.
                progressBar.Visible = false;
            }
        }
        /// <summary>
        /// A negative charge level means no charge information; the tooltip then says so instead of
        /// showing a percentage.
        /// </summary>
        void UpdateCharge()
        {
            // This runs only with a meter attached: from AttachSlm and from handlers that are
            // subscribed only once a meter exists.
            UpdateChargeImage(slm.ChargeLevel);
            // Invariant culture keeps the percentage free of locale digit formatting.
            string chrgStr = slm.ChargeLevel >= 0 ? slm.ChargeLevel.ToString(System.Globalization.CultureInfo.InvariantCulture) + "% Charge" : "No Charge info.";
            // A level of 72 gives the tooltip "72% Charge", and -1 gives "No Charge info.".
            toolTip.SetToolTip(chargePictureBox, chrgStr);
        }
        /// <summary>
        /// Maps a charge percentage to an icon key in steps of ten, shifted by five. For example 72
        /// while charging gives charge_17.ico and 72 on battery gives charge_7.ico. Disconnected or
        /// a negative level gives the generic charge.ico.
        /// </summary>
        void UpdateChargeImage(int a)
        {
            // Stays as the fallback when the meter is disconnected or reports a negative level.
            string chrgImgKey = "charge.ico";
            if (connected && a >= 0)
            {
                // While charging the keys run from charge_10 to charge_19; on battery they run
                // from charge_0 to charge_9, with full.ico at the top.
                if (slm.Charging)
                {
                    if (a >= 95)
                    {
                        // The same ResourceStrings call supplies the key registered at image index
                        // 22 in InitializeComponent, so the lookup and the registration match.
                        chrgImgKey = ResourceStrings.GetString(-782300987);
                    }
                    else if (a >= 85)
                    {
                        chrgImgKey = "charge_19.ico";
                    }
                    else if (a >= 75)
                    {
                        chrgImgKey = "charge_18.ico";
                    }
                    else if (a >= 65)
                    {
                        chrgImgKey = "charge_17.ico";
                    }
                    else if (a >= 55)
                    {
                        chrgImgKey = "charge_16.ico";
                    }
                    else if (a >= 45)
                    {
                        chrgImgKey = "charge_15.ico";
                    }
                    else if (a >= 35)
                    {
                        chrgImgKey = "charge_14.ico";
                    }
                    else if (a >= 25)
                    {
                        chrgImgKey = "charge_13.ico";
                    }
                    else if (a >= 15)
                    {
                        chrgImgKey = "charge_12.ico";
                    }
                    else if (a >= 5)
                    {
                        chrgImgKey = "charge_11.ico";
                    }
                    else
                    {
                        // Levels 0 to 4 land here, as on the battery branch with charge_0.
                        chrgImgKey = "charge_10.ico";
                    }
                }
                else
                {
                    if (a >= 95)
                    {
                        chrgImgKey = "full.ico";
                    }
                    else if (a >= 85)
                    {
                        chrgImgKey = "charge_9.ico";
                    }
                    else if (a >= 75)
                    {
                        chrgImgKey = "charge_8.ico";
                    }
                    else if (a >= 65)
                    {
                        chrgImgKey = "charge_7.ico";
                    }
                    else if (a >= 55)
                    {
                        chrgImgKey = "charge_6.ico";
                    }
                    else if (a >= 45)
                    {
                        chrgImgKey = "charge_5.ico";
                    }
                    else if (a >= 35)
                    {
                        chrgImgKey = "charge_4.ico";
                    }
                    else if (a >= 25)
                    {
                        chrgImgKey = "charge_3.ico";
                    }
                    else if (a >= 15)
                    {
                        chrgImgKey = "charge_2.ico";
                    }
                    else if (a >= 5)
                    {
                        chrgImgKey = "charge_1.ico";
                    }
                    else
                    {
                        chrgImgKey = "charge_0.ico";
                    }
                }
            }
            // Every key chosen above is registered in chargeImages by InitializeComponent; a key
            // not registered there finds no image.
            chargePictureBox.Image = chargeImages.Images[chrgImgKey];
        }
        /// <summary>
        /// The "Configure matching" menu item resets the meter.
        /// </summary>
        void OnConfigureMatchingClick(object a, EventArgs b)
        {
            slm.Reset();
        }
        /// <summary>
        /// High, Normal and Low are wired to these methods, while the Off brightness item uses an
        /// inline delegate in InitializeComponent.
        /// </summary>
        void OnHighClick(object a, EventArgs b)
        {
            slm.SetBrightness(SoundLevelMeter.SlmBrightness.High);
        }
        void OnNormalClick(object a, EventArgs b)
        {
            slm.SetBrightness(SoundLevelMeter.SlmBrightness.Normal);
        }
        void OnLowClick(object a, EventArgs b)
        {
            slm.SetBrightness(SoundLevelMeter.SlmBrightness.Low);
        }
        /// <summary>
        /// Handles the top-level "Off" menu item, which is separate from the "Off" entry in the
        /// Brightness submenu.
        /// </summary>
        void OnPowerOffClick(object a, EventArgs b)
        {
            slm.PowerOff();
        }

        /// <summary>
        /// Unsubscribing stops the meter from keeping this control alive and from invoking on a
        /// disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When called from the finalizer path, only the base disposal runs and the meter
            // subscriptions stay in place.
            if (disposing)
            {
                // Any failure while detaching is swallowed so the rest of disposal still runs.
                try
                {
                    slm.ChargeChange -= new EventHandler<ChargeEventArgs>(OnChargeChange);
                    slm.ConnectionEvent -= new EventHandler<ConnectionEventArgs>(OnConnection);
                    slm.ProgressEvent -= new EventHandler<ProgressEventArgs>(OnProgress);
                    slm.StateChange -= new EventHandler<StateEventArgs<SoundLevelMeter.SlmState>>(OnStateChange);
                }
                catch { }
                // Clearing the field drops this control's reference to the meter once the handlers
                // are detached.
                slm = null;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the child controls and gives one context menu to the control, the name label, the
        /// charge picture and the progress bar. It loads both image lists from the resource streams
        /// and names their entries by index, and makes a click on the connection icon call Blink.
        /// Layout stays suspended until every child has been configured.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BkControl));
            this.chargePictureBox = new PictureBox();
            this.contextMenu = new ContextMenuStrip(this.components);
            this.brightnessMenuItem = new ToolStripMenuItem();
            this.highMenuItem = new ToolStripMenuItem();
            this.normalMenuItem = new ToolStripMenuItem();
            this.lowMenuItem = new ToolStripMenuItem();
            this.offMenuItem = new ToolStripMenuItem();
            this.matchingMenuItem = new ToolStripMenuItem();
            this.powerOffMenuItem = new ToolStripMenuItem();
            this.nameLabel = new Label();
            this.toolTip = new ToolTip(this.components);
            this.progressBar = new ProgressBar();
            this.chargeImages = new ImageList(this.components);
            this.connectionImages = new ImageList(this.components);
            this.connectionPictureBox = new PictureBox();
            ((ISupportInitialize)(this.chargePictureBox)).BeginInit();
            this.contextMenu.SuspendLayout();
            ((ISupportInitialize)(this.connectionPictureBox)).BeginInit();
            base.SuspendLayout();
            this.chargePictureBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right);
            this.chargePictureBox.BackColor = SystemColors.Control;
            this.chargePictureBox.BackgroundImageLayout = ImageLayout.Center;
            this.chargePictureBox.ContextMenuStrip = this.contextMenu;
            this.chargePictureBox.Image = Resources2.BitmapResource02();
            this.chargePictureBox.Location = new Point(6, 0x15);
            this.chargePictureBox.Margin = new Padding(0);
            this.chargePictureBox.Name = "met";
            this.chargePictureBox.Size = new Size(0x24, 0x12);
            this.chargePictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.chargePictureBox.TabIndex = 0;
            this.chargePictureBox.TabStop = false;
            this.contextMenu.Items.AddRange(new ToolStripItem[] { this.brightnessMenuItem, this.matchingMenuItem, this.powerOffMenuItem });
            this.contextMenu.Name = "mew";
            this.contextMenu.Size = new Size(0xb5, 0x5c);
            this.brightnessMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.highMenuItem, this.normalMenuItem, this.lowMenuItem, this.offMenuItem });
            this.brightnessMenuItem.Name = "mey";
            this.brightnessMenuItem.Size = new Size(180, 0x16);
            this.brightnessMenuItem.Text = "Brightness ...";
            this.highMenuItem.Name = "mez";
            this.highMenuItem.Size = new Size(180, 0x16);
            this.highMenuItem.Text = "High";
            this.highMenuItem.Click += new EventHandler(this.OnHighClick);
            this.normalMenuItem.Name = "mfa";
            this.normalMenuItem.Size = new Size(180, 0x16);
            this.normalMenuItem.Text = "Normal";
            this.normalMenuItem.Click += new EventHandler(this.OnNormalClick);
            this.lowMenuItem.Name = "mfb";
            this.lowMenuItem.Size = new Size(180, 0x16);
            this.lowMenuItem.Text = "Low";
            this.lowMenuItem.Click += new EventHandler(this.OnLowClick);
            this.offMenuItem.Name = "mfc";
            this.offMenuItem.Size = new Size(180, 0x16);
            this.offMenuItem.Text = "Off";
            this.offMenuItem.Click += new EventHandler(delegate(object a, EventArgs b)
            {
                slm.SetBrightness(SoundLevelMeter.SlmBrightness.Off);
            });
            this.matchingMenuItem.Name = "mex";
            this.matchingMenuItem.Size = new Size(180, 0x16);
            this.matchingMenuItem.Text = "Configure matching";
            this.matchingMenuItem.Click += new EventHandler(this.OnConfigureMatchingClick);
            this.powerOffMenuItem.Name = "mff";
            this.powerOffMenuItem.Size = new Size(180, 0x16);
            this.powerOffMenuItem.Text = "Off";
            this.powerOffMenuItem.Click += new EventHandler(this.OnPowerOffClick);
            this.nameLabel.AutoSize = true;
            this.nameLabel.ContextMenuStrip = this.contextMenu;
            this.nameLabel.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nameLabel.Location = new Point(3, 3);
            this.nameLabel.Name = "meu";
            this.nameLabel.Size = new Size(0x38, 0x10);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "KK202044";
            this.progressBar.ContextMenuStrip = this.contextMenu;
            this.progressBar.Location = new Point(0x2d, 0x16);
            this.progressBar.Name = "mfd";
            this.progressBar.Size = new Size(0x55, 0x11);
            this.progressBar.TabIndex = 3;
            this.chargeImages.ImageStream = (ImageListStreamer)resources.GetObject("mfe.ImageStream");
            this.chargeImages.TransparentColor = Color.Transparent;
            this.chargeImages.Images.SetKeyName(0, "charge_0.ico");
            this.chargeImages.Images.SetKeyName(1, "charge_1.ico");
            this.chargeImages.Images.SetKeyName(2, "charge_2.ico");
            this.chargeImages.Images.SetKeyName(3, "charge_3.ico");
            this.chargeImages.Images.SetKeyName(4, "charge_4.ico");
            this.chargeImages.Images.SetKeyName(5, "charge_5.ico");
            this.chargeImages.Images.SetKeyName(6, "charge_6.ico");
            this.chargeImages.Images.SetKeyName(7, "charge_7.ico");
            this.chargeImages.Images.SetKeyName(8, "charge_8.ico");
            this.chargeImages.Images.SetKeyName(9, "charge_9.ico");
            this.chargeImages.Images.SetKeyName(10, "full.ico");
            this.chargeImages.Images.SetKeyName(11, "charge.ico");
            this.chargeImages.Images.SetKeyName(12, "charge_10.ico");
            this.chargeImages.Images.SetKeyName(13, "charge_11.ico");
            this.chargeImages.Images.SetKeyName(14, "charge_12.ico");
            this.chargeImages.Images.SetKeyName(15, "charge_13.ico");
            this.chargeImages.Images.SetKeyName(0x10, "charge_14.ico");
            this.chargeImages.Images.SetKeyName(0x11, "charge_15.ico");
            this.chargeImages.Images.SetKeyName(0x12, "charge_16.ico");
            this.chargeImages.Images.SetKeyName(0x13, "charge_17.ico");
            this.chargeImages.Images.SetKeyName(20, "charge_18.ico");
            this.chargeImages.Images.SetKeyName(0x15, "charge_19.ico");
            this.chargeImages.Images.SetKeyName(0x16, ResourceStrings.GetString(-782300987));
            this.connectionImages.ImageStream = (ImageListStreamer)resources.GetObject("mfg.ImageStream");
            this.connectionImages.TransparentColor = Color.Transparent;
            this.connectionImages.Images.SetKeyName(0, "connect2conn.ico");
            this.connectionImages.Images.SetKeyName(1, "connect2disconn.ico");
            this.connectionImages.Images.SetKeyName(2, "connect2err.ico");
            this.connectionImages.Images.SetKeyName(3, "connect2gr.ico");
            this.connectionImages.Images.SetKeyName(4, "connect2recon.ico");
            this.connectionPictureBox.Location = new Point(0x84, 0);
            this.connectionPictureBox.Name = "mfh";
            this.connectionPictureBox.Size = new Size(0x2a, 0x2a);
            this.connectionPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            this.connectionPictureBox.TabIndex = 4;
            this.connectionPictureBox.TabStop = false;
            this.connectionPictureBox.Click += new EventHandler(delegate(object a, EventArgs b)
            {
                slm.Blink();
            });
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.BorderStyle = BorderStyle.FixedSingle;
            this.ContextMenuStrip = this.contextMenu;
            base.Controls.Add(this.connectionPictureBox);
            base.Controls.Add(this.progressBar);
            base.Controls.Add(this.nameLabel);
            base.Controls.Add(this.chargePictureBox);
            base.Name = "BkMasterControl";
            base.Size = new System.Drawing.Size(175, 44);
            ((ISupportInitialize)(this.chargePictureBox)).EndInit();
            this.contextMenu.ResumeLayout(false);
            ((ISupportInitialize)(this.connectionPictureBox)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
