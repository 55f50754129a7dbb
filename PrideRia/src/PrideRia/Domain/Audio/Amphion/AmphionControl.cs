/*
 * Shows one Amphion device as a small panel: a label with its name, a progress bar, and a
 * clickable speaker icon whose image reflects connection, selection and playback. The constructor
 * subscribes to the device's selection, play, progress and connection events, and Dispose detaches
 * each of them, so the device keeps the control reachable until it is disposed. Device events may
 * arrive on other threads, so every handler moves onto the UI thread before touching controls.
 * Clicking the icon only sets Selected on the device; the icon changes when the device raises its
 * event back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using PrideRia.Services;

namespace PrideRia.Domain.Audio.Amphion
{

    public class AmphionControl : UserControl
    {
        /// <summary>
        /// These keys must match the names given to the image list entries in InitializeComponent,
        /// or the image lookup finds nothing and the icon goes blank.
        /// </summary>
        private const string _enabledDeselected = "SpeakerEnabledDeselected";
        private const string _disabledDeselected = "SpeakerDisabledDeselected";
        private const string _enabledSelected = "SpeakerEnabledSelected";
        private const string _disabledSelected = "SpeakerDisabledSelected";

        private Amphion _amphion = null;
        private System.ComponentModel.IContainer components;
        private Label _lblDevice;
        private ToolTip toolTip1;
        private ProgressBar _progressBar;
        private PictureBox _picCaptureIcon;
        private ImageList _imageList;
        private EventHandler<ConnectionEventArgs> _connectionHandler;

        public AmphionControl(Amphion amphion)
        {
            Trace.Assert(amphion != null);
            _amphion = amphion;
            InitializeComponent();
            _picCaptureIcon.Image = _imageList.Images[_disabledDeselected];

            _amphion.SelectedEvent += App_SelectedChangedEvent;

            // Play state changes reuse the selection handler, since both feed into the same icon
            // choice.
            _amphion.PlayEvent += App_SelectedChangedEvent;
            _amphion.ProgressEvent += App_ProgressEvent;

            // Kept in a field because a lambda can only be unsubscribed through the same delegate
            // instance, which Dispose relies on.
            _connectionHandler = (sender, e) => this.Invoke(() =>
            {
                if (e.Connected && _amphion != null)
                {
                    _lblDevice.Text = _amphion.Label;
                }

                App_SelectedChangedEvent(sender, e);
            });
            _amphion.ConnectionEvent += _connectionHandler;
        }

        #region Private Methods

        private void App_ProgressEvent(object sender, ProgressEventArgs e)
        {
            this.Invoke(() =>
            {
                // A value of 0 hides the bar, so an idle device shows no empty bar.
                _progressBar.Visible = e.Percent != 0;
                _progressBar.Value = e.Percent;
            });
        }

        private void _picCaptureIcon_Click(object sender, EventArgs e)
        {
            _amphion.Selected = true;
        }

        private void App_SelectedChangedEvent(object sender, EventArgs e)
        {
            // Re-enters itself on the UI thread when called from a device thread, so the checks
            // below always run where controls may be changed.
            if (this.InvokeRequired)
            {
                this.Invoke(() => App_SelectedChangedEvent(sender, e));
                return;
            }

            if (_amphion == null)
            {
                this._picCaptureIcon.Image = this._imageList.Images[_disabledDeselected];
                return;
            }

            if (!_amphion.Connected)
            {
                this._picCaptureIcon.Image = _imageList.Images[_disabledDeselected];
                return;
            }

            // Selected and playing gives SpeakerEnabledSelected, selected and idle gives
            // SpeakerEnabledDeselected, and not selected gives SpeakerDisabledSelected.
            if (_amphion.Selected)
            {
                this._picCaptureIcon.Image = _amphion.Playing ? _imageList.Images[_enabledSelected] : _imageList.Images[_enabledDeselected];
            }
            else
            {
                this._picCaptureIcon.Image = _imageList.Images[_disabledSelected];
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Exceptions while unsubscribing are swallowed so that disposal still clears the
                // device and releases the components.
                try
                {
                    // All handlers attached in the constructor are detached here.
                    _amphion.ProgressEvent -= App_ProgressEvent;
                    _amphion.SelectedEvent -= App_SelectedChangedEvent;
                    _amphion.PlayEvent -= App_SelectedChangedEvent;
                    _amphion.ConnectionEvent -= _connectionHandler;
                }
                catch
                {
                }

                _amphion = null;
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(AmphionControl));
            this._lblDevice = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this._progressBar = new ProgressBar();
            this._picCaptureIcon = new PictureBox();
            this._imageList = new ImageList(this.components);
            ((ISupportInitialize)(this._picCaptureIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblDevice
            // 
            this._lblDevice.AutoSize = true;
            this._lblDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDevice.Location = new System.Drawing.Point(3, 3);
            this._lblDevice.Name = "_lblDevice";
            this._lblDevice.Size = new System.Drawing.Size(62, 16);
            this._lblDevice.TabIndex = 1;
            this._lblDevice.Text = "COMPUTER";
            this._lblDevice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _progressBar
            // 
            this._progressBar.Location = new System.Drawing.Point(5, 22);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(121, 17);
            this._progressBar.TabIndex = 3;
            this._progressBar.Visible = false;
            // 
            // _picCaptureIcon
            // 
            this._picCaptureIcon.Location = new System.Drawing.Point(132, 0);
            this._picCaptureIcon.Name = "_picCaptureIcon";
            this._picCaptureIcon.Size = new System.Drawing.Size(42, 42);
            this._picCaptureIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            this._picCaptureIcon.TabIndex = 4;
            this._picCaptureIcon.TabStop = false;
            this._picCaptureIcon.Click += _picCaptureIcon_Click;

            // 
            // _imageList
            // 
            this._imageList.ImageStream = ((ImageListStreamer)(componentResourceManager.GetObject("_imageList.ImageStream")));
            this._imageList.TransparentColor = System.Drawing.Color.Transparent;
            this._imageList.Images.SetKeyName(0, "SpeakerEnabledDeselected");
            this._imageList.Images.SetKeyName(1, "SpeakerDisabledDeselected");
            this._imageList.Images.SetKeyName(2, "SpeakerEnabledSelected");
            this._imageList.Images.SetKeyName(3, "SpeakerDisabledSelected");
            // 
            // UserControl1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this._picCaptureIcon);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._lblDevice);
            this.Name = "UserControl1";
            this.Size = new System.Drawing.Size(175, 44);

            this.Load += (sender, e) =>
            {
                _lblDevice.Text = _amphion.Label;
                App_SelectedChangedEvent(this, null);
            };

            ((ISupportInitialize)(this._picCaptureIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
