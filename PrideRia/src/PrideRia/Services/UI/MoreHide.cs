/*
 * A clickable expand/collapse toggle made of a corner picture and a text label. Clicking either
 * part flips PointDown, which raises PointerChanged on a change, and then raises Click. Mouse
 * enter, leave, down and up on the picture, the label or the control itself update the hover and
 * pressed flags. Every state change goes through _update, which picks the label text and a picture
 * by key for the current direction and mouse state. It then lays both parts out left-to-right or
 * right-to-left.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PrideRia.Services.UI
{
	/// <summary>
	/// A MoreHide control.
	/// </summary>
	[DefaultEvent("Click")]
	public class MoreHide : UserControl
	{
		#region Fields

		#region Events

		/// <summary>
		/// Events start as empty delegates so they can be invoked without a null check.
		/// </summary>
		private EventHandler _click = (sender, e) => { };
		private EventHandler _pointerChanged = (sender, e) => { };

		#endregion Events

		private string _downText;
		private string _upText;
		/// <summary>
		/// _pointDown chooses the direction and the text. _over and _down are the hover and
		/// left-button-pressed flags, and they only select which image is shown.
		/// </summary>
		private bool _pointDown;
		private bool _over;
		private bool _down;
		/// <summary>
		/// Backs this control's own RightToLeft property, which only changes how _update places the
		/// picture and the label.
		/// </summary>
		private RightToLeft _rightToLeft;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblText;
		private System.Windows.Forms.PictureBox pbCorner;
		private System.Windows.Forms.ImageList imageList;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MoreHide"/> class.
		/// </summary>
		public MoreHide()
		{
			InitializeComponent();

			_downText = "More...";
			_upText = "Hide...";
			_pointDown = true;
			_over = false;
			_down = false;
			_rightToLeft = RightToLeft.No;
		}

		#endregion Constructors

		#region Custom events

		/// <summary>
		/// Occurs when the user clicks on the control.
		/// </summary>
		public event EventHandler Click
		{
			add { _click += value; }
			remove { _click -= value; }
		}

		public event EventHandler PointerChanged
		{
			add { _pointerChanged += value; }
			remove { _pointerChanged -= value; }
		}

		#endregion Events

		#region Properties

		/// <summary>
		/// Gets or sets the text that displays when the pointer is pointing down.
		/// </summary>
		/// <value>Text to display.</value>
		[Category("Appearance"), Description("The text displayed when the arrow points down"), DefaultValue("More...")]
		public string DownText
		{
			get { return _downText; }
			set
			{
				_downText = value;
				_update();
			}
		}

		/// <summary>
		/// Gets or sets the text that displays when the pointer is pointing up.
		/// </summary>
		/// <value>Text to display.</value>
		[Category("Appearance"), Description("The text displayed when the arrow points up"), DefaultValue("Hide...")]
		public string UpText
		{
			get { return _upText; }
			set
			{
				_upText = value;
				_update();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the control should display content in the reverse direction of the parent control.
		/// </summary>
		/// <value>One of the <see cref="System.Windows.Forms.RightToLeft"/> values.</value>
		[Category("Appearance"), Description("Indicates whether the control should be drawn right to left"), DefaultValue(RightToLeft.No)]
		public RightToLeft RightToLeft
		{
			get { return _rightToLeft; }
			set
			{
				_rightToLeft = value;
				_update();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to show the pointer pointing down (true) or up (false).
		/// </summary>
		/// <value><c>true</c> if pointing down; otherwise, <c>false</c>.</value>
		[Category("Behavior"), Description("Determines whether the arrow points up or down"), DefaultValue(true)]
		public bool PointDown
		{
			get { return _pointDown; }

			set
			{
				// PointerChanged is raised only when the value actually changes.
				if (_pointDown != value)
				{
					_pointDown = value;
					_update();
					_pointerChanged(this, new EventArgs());
				}
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Updates this instance with new values.
		/// </summary>
		private void _update()
		{
			int imageNumber = 0;
			if (PointDown)
			{
				lblText.Text = _downText;

				// Hovered and pressed together use their own image, either one alone shares a
				// second image, and neither uses an idle image. These keys must match the names
				// assigned in InitializeComponent.
				if ((_over) && (_down))
					imageNumber = imageList.Images.IndexOfKey("MoreHideDownMouseOverMouseDown");
				else if ((_over) || (_down))
					imageNumber = imageList.Images.IndexOfKey("MoreHideDownMouseOverOrMouseDown");
				else
					imageNumber = imageList.Images.IndexOfKey("MoreHideDownMouseOutMouseNotDown");
			}
			else
			{
				lblText.Text = _upText;

				if ((_over) && (_down))
					imageNumber = imageList.Images.IndexOfKey("MoreHideUpMouseOverMouseDown");
				else if ((_over) || (_down))
					imageNumber = imageList.Images.IndexOfKey("MoreHideUpMouseOverOrMouseDown");
				else
					imageNumber = imageList.Images.IndexOfKey("MoreHideUpMouseOutMouseNotDown");
			}
			pbCorner.Image = imageList.Images[imageNumber];

			const int top = 3;
			switch (RightToLeft)
			{
				case RightToLeft.No:
					pbCorner.Location = new Point(0, 0);
					pbCorner.Anchor = AnchorStyles.Top | AnchorStyles.Left;
					lblText.Location = new Point(pbCorner.Width, top);
					lblText.TextAlign = ContentAlignment.MiddleLeft;
					break;
				case RightToLeft.Yes:
					// Right-to-left puts the picture at the right edge and the label just to its
					// left. Each position is clamped at 0 when the control is narrower than its
					// content.
					var left = Math.Max(0, Width - pbCorner.Width);
					pbCorner.Location = new Point(left, 0);
					pbCorner.Anchor = AnchorStyles.Top | AnchorStyles.Right;
					left = Math.Max(0, pbCorner.Left - lblText.Width);
					lblText.Location = new Point(left, top);
					lblText.TextAlign = ContentAlignment.MiddleRight;
					break;
			}
		}

		#region Eventhandler

		private void lblText_Click(object sender, EventArgs e)
		{
			// Toggling first means Click handlers already see the new PointDown.
			PointDown = !PointDown;
			_click(this, new EventArgs());
		}

		private void lblText_MouseEnter(object sender, EventArgs e)
		{
			_over = true;
			_update();
		}

		private void lblText_MouseLeave(object sender, EventArgs e)
		{
			_over = false;
			_update();
		}

		/// <summary>
		/// Only the left button sets the pressed flag, but releasing any button clears it.
		/// </summary>
		private void lblText_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				_down = true;
				_update();
			}
		}

		private void lblText_MouseUp(object sender, MouseEventArgs e)
		{
			_down = false;
			_update();
		}

		#endregion Eventhandler

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Code from Forms designer

		/// <summary>
		/// Wires the label, the picture and the control itself to the same mouse handlers. It also
		/// names the image list entries by index with the keys _update looks up.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoreHide));
			this.lblText = new System.Windows.Forms.Label();
			this.pbCorner = new System.Windows.Forms.PictureBox();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pbCorner)).BeginInit();
			this.SuspendLayout();
			// 
			// lblText
			// 
			this.lblText.AutoSize = true;
			this.lblText.BackColor = System.Drawing.Color.Transparent;
			this.lblText.Location = new System.Drawing.Point(22, 3);
			this.lblText.Margin = new System.Windows.Forms.Padding(0);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(40, 13);
			this.lblText.TabIndex = 10;
			this.lblText.Text = "More...";
			this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblText.Click += new System.EventHandler(this.lblText_Click);
			this.lblText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblText_MouseDown);
			this.lblText.MouseEnter += new System.EventHandler(this.lblText_MouseEnter);
			this.lblText.MouseLeave += new System.EventHandler(this.lblText_MouseLeave);
			this.lblText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblText_MouseUp);
			// 
			// pbCorner
			// 
			this.pbCorner.InitialImage = ((System.Drawing.Image)(resources.GetObject("pbCorner.InitialImage")));
			this.pbCorner.Location = new System.Drawing.Point(0, 0);
			this.pbCorner.Margin = new System.Windows.Forms.Padding(0);
			this.pbCorner.Name = "pbCorner";
			this.pbCorner.Size = new System.Drawing.Size(19, 19);
			this.pbCorner.TabIndex = 11;
			this.pbCorner.TabStop = false;
			this.pbCorner.Click += new System.EventHandler(this.lblText_Click);
			this.pbCorner.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblText_MouseDown);
			this.pbCorner.MouseEnter += new System.EventHandler(this.lblText_MouseEnter);
			this.pbCorner.MouseLeave += new System.EventHandler(this.lblText_MouseLeave);
			this.pbCorner.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblText_MouseUp);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "MoreHideDownMouseOverOrMouseDown");
			this.imageList.Images.SetKeyName(1, "MoreHideDownMouseOutMouseNotDown");
			this.imageList.Images.SetKeyName(2, "MoreHideUpMouseOverOrMouseDown");
			this.imageList.Images.SetKeyName(3, "MoreHideUpMouseOutMouseNotDown");
			this.imageList.Images.SetKeyName(4, "MoreHideDownMouseOverMouseDown");
			this.imageList.Images.SetKeyName(5, "MoreHideUpMouseOverMouseDown");
			// 
			// MoreHide
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.pbCorner);
			this.Controls.Add(this.lblText);
			this.Name = "MoreHide";
			this.Size = new System.Drawing.Size(66, 19);
			this.Load += new System.EventHandler(this.MoreHide_Load);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblText_MouseDown);
			this.MouseEnter += new System.EventHandler(this.lblText_MouseEnter);
			this.MouseLeave += new System.EventHandler(this.lblText_MouseLeave);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblText_MouseUp);
			this.Resize += new System.EventHandler(this.MoreHide_Resize);
			((System.ComponentModel.ISupportInitialize)(this.pbCorner)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// Running _update on load makes the image and layout reflect the properties set before
		/// then.
		/// </summary>
		private void MoreHide_Load(object sender, EventArgs e)
		{
			_update();
		}

		private void MoreHide_Resize(object sender, EventArgs e)
		{
			// Keeps the label filling the width beside the picture.
			lblText.Width = Width - pbCorner.Width;
		}

		#endregion Methods
	}
}
