/*
 * Shows the licensed program list and accepts a licence key, re-reading the licence text after
 * every key attempt. On load and after each validation, SetProgramms takes one '$'-separated
 * string from ProtectionGuard, puts its first field in HeaderLabel and the rest in ItemList.
 * Printing attaches ev_PrintPage only for the span of one Print call and lays out resource strings
 * down the page, including HeaderLabel's current text.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Printing;

using PrideRia.Services;

#endregion Using directives

/// <summary>
/// About and licence dialog.
/// </summary>
internal sealed class LicenseDialog : Form
{
	#region Fields

	private IContainer components;
	internal ToolTip HelpToolTip;
	internal Button CloseButton;
	internal PrintDialog PrintSetupDialog;
	internal PrintDocument ReportDocument;
	internal Button HelpButton;
	internal Button PrintButton;
	internal GroupBox ItemsGroupBox;
	internal Button UnusedButton;
	internal ListBox ItemList;
	internal TextBox LicenseKeyBox;
	internal Button ValidateButton;
	internal GroupBox KeyGroupBox;
	internal HelpProvider ContextHelp;
	internal PictureBox LogoBox;
	internal Label HeaderLabel;
	internal Label ListCaptionLabel;

	#endregion Fields

	#region Constructors

	internal LicenseDialog()
	{
		InitializeComponent();
	}

	#endregion Constructors

	#region EventHandlers

	/// <summary>
	/// Fills the header and list before the dialog is first shown.
	/// </summary>
	private void About_Load(Object sender, EventArgs e)
	{
		SetProgramms();
	}

	private void btnOK_Click(Object sender, EventArgs e)
	{
		String Key;

		Key = this.LicenseKeyBox.Text;

		// ERR_NO_ERROR_KEY is reported as an informational message, other non-success codes go to
		// the error handler, and ERR_NO_ERROR shows nothing.
		Error Err = (Error)ProtectionGuard.ParseLicenseCode(Key);
		if (Err == Error.ERR_NO_ERROR_KEY)
		{
			ErrorHandler.HandleMessage(Messages.M_BKLIC_MSG6);
		}
		else if (Err != Error.ERR_NO_ERROR)
		{
			ErrorHandler.HandleError(Err);
		}

		// Refreshes even when parsing failed, so the list reflects whatever ProtectionGuard now
		// reports.
		SetProgramms();

		Thread.Sleep(250);
	}

	private void btnCancel_Click(System.Object sender, System.EventArgs e)
	{
		Close();
	}

	private void btnPrint_Click(System.Object sender, System.EventArgs e)
	{
		PrintSetupDialog.UseEXDialog = true;
		PrintSetupDialog.AllowCurrentPage = false;
		PrintSetupDialog.AllowPrintToFile = false;
		PrintSetupDialog.AllowSelection = false;
		PrintSetupDialog.AllowSomePages = false;
		PrintSetupDialog.ShowNetwork = true;
		PrintSetupDialog.Document = ReportDocument;
		DialogResult i_ng = PrintSetupDialog.ShowDialog();

		if (i_ng == System.Windows.Forms.DialogResult.OK)
		{
			// The handler is removed after Print so repeated clicks do not stack handlers and draw
			// each page more than once.
			PrintPageEventHandler hdl = new PrintPageEventHandler(ev_PrintPage);
			ReportDocument.PrintPage += hdl;
			ReportDocument.DocumentName = "\"Diracle\"" + this.Text;
			ReportDocument.Print();
			ReportDocument.PrintPage -= hdl;
		}
	}

	void btnHelp_Click(object sender, EventArgs e)
	{
		Help.ShowHelp(this,WinFormSupport.HelpUrl,HelpNavigator.Topic, ContextHelp.GetHelpKeyword(this));
	}

	private void LicenseKeyBox_TextChanged(object sender, EventArgs e)
	{
		// Validate starts disabled and is enabled only while the key box holds at least one
		// character.
		ValidateButton.Enabled = LicenseKeyBox.Text.Length != 0;
	}

	private void ev_PrintPage(System.Object sender, PrintPageEventArgs e)
	{
		const Int16 FONT_SIZE_1 = 12;
		const Int16 FONT_SIZE_2 = 10;

		const Single MARGIN_TOP_Y  = 50.0F;

		try
		{
			Graphics g = e.Graphics;
			using (Font f1 = new Font("Arial", FONT_SIZE_1, FontStyle.Regular))
				{
					string csText1 = Resources2.StringResource229();
					PrintSupport.PrintAlign(g,
											f1,
											Brushes.Black,
											csText1,
											e.PageBounds.Width / 2,
											e.MarginBounds.Y,
											AlignType.Middle);
				}
			using (Font f2 = new Font("Arial", FONT_SIZE_2, FontStyle.Regular) )
				{
					string csText2 = Resources2.StringResource230();
					SizeF size = g.MeasureString(csText2, f2);
					// Each body line advances by twice the measured text height, e.g. 16 units
					// high gives a 32-unit step.
					Single Curr_Hight = 2 * size.Height;

					// Centres the StringResource230 text between the margins; every body line
					// shares this left edge.
					Single x = e.MarginBounds.X + (e.MarginBounds.Width - size.Width) / 2;
					Single y = e.MarginBounds.Y + MARGIN_TOP_Y;
					PrintSupport.PrintAlign(g, f2, Brushes.Black, Resources2.StringResource227(), x, y, AlignType.Left);
					y += Curr_Hight;

					PrintSupport.PrintAlign(g, f2, Brushes.Black, Resources2.StringResource230(), x, y, AlignType.Left);
					y += Curr_Hight;

					PrintSupport.PrintAlign(g, f2, Brushes.Black, Resources2.StringResource231(), x, y, AlignType.Left);
					y += Curr_Hight;

					PrintSupport.PrintAlign(g, f2, Brushes.Black, Resources2.StringResource232(), x, y, AlignType.Left);
					y += Curr_Hight;

					PrintSupport.PrintAlign(g, f2, Brushes.Black, Resources2.StringResource233(), x, y, AlignType.Left);
					y += Curr_Hight;

					for (Int16 i = 0; i < 4; i++)
					{
						PrintSupport.PrintAlign(g, f2, Brushes.Black, Resources2.StringResource234(), x, y, AlignType.Left);
					   y += Curr_Hight;
					}

					// Leaves one empty step before the header line.
					y += Curr_Hight;

					PrintSupport.PrintAlign(g, f2, Brushes.Black,  ResourceStrings.GetString(-782343816) + HeaderLabel.Text, x, y, AlignType.Left );
					y += Curr_Hight;

					PrintSupport.PrintAlign(g, f2, Brushes.Black,  Resources2.StringResource235(),  x, y, AlignType.Left );
					y += Curr_Hight;

					// Footer lines are anchored to the bottom margin: with margin Y 100, height
					// 900 and step 32, they print at 840, 872 and 904.
					y = e.MarginBounds.Y + e.MarginBounds.Height - 5*Curr_Hight;
		
					PrintSupport.PrintAlign(g, f2, Brushes.Black, Resources2.StringResource228(), x, y, AlignType.Left );
					y += Curr_Hight;

					PrintSupport.PrintAlign(g, f2, Brushes.Black, Resources2.StringResource237(), x, y, AlignType.Left );
					y += Curr_Hight;

					PrintSupport.PrintAlign(g, f2, Brushes.Black, Resources2.StringResource236(), x, y, AlignType.Left );
				}
		}
		catch (Exception exc)
		{
			// Drawing failures are reported here instead of escaping from Print.
			ExceptionHandler.HandleException(exc);
		}
	}

	#endregion EventHandlers

	#region Methods


	/// <summary>
	/// Split returns at least one element, so index 0 exists. For example, "A$B$C" gives header A
	/// and list entries B and C, while an empty text gives an empty header and list.
	/// </summary>
	private void SetProgramms()
	{
		String Programms = ProtectionGuard.ReadLicenseText();

		String[] ProgrammsArray = Programms.Split('$');

		HeaderLabel.Text = ProgrammsArray[0];

		// Clearing first keeps repeated calls from duplicating entries.
		ItemList.Items.Clear();
		for (Int16 i = 1; i < ProgrammsArray.Length; i++)
		{
			ItemList.Items.Add(ProgrammsArray[i]);
		}
	}

	protected override void Dispose(bool disposing)
	{
		// Disposes the container that owns the tooltip, then lets the base form release its
		// controls.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Layout is suspended while controls are configured and resumed at the end, with the child
	/// group boxes resumed before the form itself.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(LicenseDialog));
		HelpToolTip = new ToolTip(components);
		CloseButton = new Button();
		PrintSetupDialog = new PrintDialog();
		ReportDocument = new PrintDocument();
		HelpButton = new Button();
		PrintButton = new Button();
		ItemsGroupBox = new GroupBox();
		UnusedButton = new Button();
		ItemList = new ListBox();
		LicenseKeyBox = new TextBox();
		ValidateButton = new Button();
		KeyGroupBox = new GroupBox();
		ContextHelp = new HelpProvider();
		LogoBox = new PictureBox();
		HeaderLabel = new Label();
		ListCaptionLabel = new Label();
		ItemsGroupBox.SuspendLayout();
		KeyGroupBox.SuspendLayout();
		((ISupportInitialize)LogoBox).BeginInit();
		this.SuspendLayout();
		// 
		// CloseButton
		// 
		CloseButton.BackColor = SystemColors.Control;
		CloseButton.Cursor = Cursors.Default;
		CloseButton.FlatStyle = FlatStyle.System;
		CloseButton.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
		CloseButton.ForeColor = SystemColors.ControlText;
		CloseButton.Location = new Point(339, 291);
		CloseButton.Name = ResourceStrings.GetString(-782348493);
		CloseButton.RightToLeft = RightToLeft.No;
		CloseButton.Size = new Size(74, 24);
		CloseButton.TabIndex = 0;
		CloseButton.Text = ResourceStrings.GetString(-782344053);
		CloseButton.UseVisualStyleBackColor = false;
		CloseButton.Click += new EventHandler(btnCancel_Click);
		// 
		// PrintSetupDialog
		// 
		PrintSetupDialog.UseEXDialog = true;
		// 
		// HelpButton
		// 
		HelpButton.BackColor = SystemColors.Control;
		HelpButton.Cursor = Cursors.Default;
		HelpButton.FlatStyle = FlatStyle.System;
		HelpButton.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
		HelpButton.ForeColor = SystemColors.ControlText;
		HelpButton.Location = new Point(255, 291);
		HelpButton.Name = ResourceStrings.GetString(-782349004);
		HelpButton.RightToLeft = RightToLeft.No;
		HelpButton.Size = new Size(74, 24);
		HelpButton.TabIndex = 1;
		HelpButton.Text = ResourceStrings.GetString(-782348986);
		HelpButton.UseVisualStyleBackColor = false;
		HelpButton.Click += new EventHandler(btnHelp_Click);
		// 
		// PrintButton
		// 
		PrintButton.BackColor = SystemColors.Control;
		PrintButton.Cursor = Cursors.Default;
		PrintButton.FlatStyle = FlatStyle.System;
		PrintButton.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
		PrintButton.ForeColor = SystemColors.ControlText;
		PrintButton.Location = new Point(11, 291);
		PrintButton.Name = ResourceStrings.GetString(-782344036);
		PrintButton.RightToLeft = RightToLeft.No;
		PrintButton.Size = new Size(149, 24);
		PrintButton.TabIndex = 2;
		PrintButton.Text = ResourceStrings.GetString(-782344017);
		PrintButton.UseVisualStyleBackColor = false;
		PrintButton.Click += new EventHandler(btnPrint_Click);
		// 
		// ItemsGroupBox
		// 
		ItemsGroupBox.BackColor = SystemColors.Control;
		ItemsGroupBox.Controls.Add(UnusedButton);
		ItemsGroupBox.Controls.Add(ItemList);
		ItemsGroupBox.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
		ItemsGroupBox.ForeColor = SystemColors.ControlText;
		ItemsGroupBox.Location = new Point(187, 99);
		ItemsGroupBox.Name = ResourceStrings.GetString(-782343985);
		ItemsGroupBox.Padding = new Padding(0);
		ItemsGroupBox.RightToLeft = RightToLeft.No;
		ItemsGroupBox.Size = new Size(225, 177);
		ItemsGroupBox.TabIndex = 4;
		ItemsGroupBox.TabStop = false;
		ItemsGroupBox.Text = ResourceStrings.GetString(-782343971);
		// 
		// UnusedButton
		// 
		UnusedButton.BackColor = SystemColors.Control;
		UnusedButton.Cursor = Cursors.Default;
		UnusedButton.Enabled = false;
		UnusedButton.FlatStyle = FlatStyle.System;
		UnusedButton.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
		UnusedButton.ForeColor = SystemColors.ControlText;
		UnusedButton.Location = new Point(132, 20);
		UnusedButton.Name = ResourceStrings.GetString(-782351996);
		UnusedButton.RightToLeft = RightToLeft.No;
		UnusedButton.Size = new Size(81, 21);
		UnusedButton.TabIndex = 1;
		UnusedButton.Text = ResourceStrings.GetString(-782351980);
		UnusedButton.UseVisualStyleBackColor = false;
		UnusedButton.Visible = false;
		// 
		// ItemList
		// 
		ItemList.BackColor = SystemColors.Window;
		ItemList.Cursor = Cursors.Default;
		ItemList.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
		ItemList.ForeColor = SystemColors.WindowText;
		ItemList.IntegralHeight = false;
		ItemList.ItemHeight = 14;
		ItemList.Location = new Point(12, 20);
		ItemList.Name = ResourceStrings.GetString(-782343950);
		ItemList.RightToLeft = RightToLeft.No;
		ItemList.Size = new Size(113, 147);
		ItemList.TabIndex = 0;
		// 
		// LicenseKeyBox
		// 
		LicenseKeyBox.AcceptsReturn = true;
		LicenseKeyBox.BackColor = SystemColors.Window;
		LicenseKeyBox.Cursor = Cursors.IBeam;
		LicenseKeyBox.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
		LicenseKeyBox.ForeColor = SystemColors.WindowText;
		LicenseKeyBox.Location = new Point(12, 20);
		LicenseKeyBox.MaxLength = 0;
		LicenseKeyBox.Name = ResourceStrings.GetString(-782344192);
		LicenseKeyBox.RightToLeft = RightToLeft.No;
		LicenseKeyBox.Size = new Size(113, 20);
		LicenseKeyBox.TabIndex = 0;
		LicenseKeyBox.TextChanged += new EventHandler(LicenseKeyBox_TextChanged);
		// 
		// ValidateButton
		// 
		ValidateButton.BackColor = SystemColors.Control;
		ValidateButton.Cursor = Cursors.Default;
		ValidateButton.Enabled = false;
		ValidateButton.FlatStyle = FlatStyle.System;
		ValidateButton.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
		ValidateButton.ForeColor = SystemColors.ControlText;
		ValidateButton.Location = new Point(132, 20);
		ValidateButton.Name = ResourceStrings.GetString(-782344175);
		ValidateButton.RightToLeft = RightToLeft.No;
		ValidateButton.Size = new Size(81, 21);
		ValidateButton.TabIndex = 1;
		ValidateButton.Text = ResourceStrings.GetString(-782344146);
		ValidateButton.UseVisualStyleBackColor = false;
		ValidateButton.Click += new EventHandler(btnOK_Click);
		// 
		// KeyGroupBox
		// 
		KeyGroupBox.BackColor = SystemColors.Control;
		KeyGroupBox.Controls.Add(ValidateButton);
		KeyGroupBox.Controls.Add(LicenseKeyBox);
		KeyGroupBox.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
		KeyGroupBox.ForeColor = SystemColors.ControlText;
		KeyGroupBox.Location = new Point(187, 39);
		KeyGroupBox.Name = ResourceStrings.GetString(-782344143);
		KeyGroupBox.Padding = new Padding(0);
		KeyGroupBox.RightToLeft = RightToLeft.No;
		KeyGroupBox.Size = new Size(225, 53);
		KeyGroupBox.TabIndex = 3;
		KeyGroupBox.TabStop = false;
		KeyGroupBox.Text = ResourceStrings.GetString(-782344114);
		// 
		// ContextHelp
		// 
		ContextHelp.HelpNamespace = ResourceStrings.GetString(-782348361);
		// 
		// LogoBox
		// 
		LogoBox.BackColor = SystemColors.Control;
		LogoBox.BorderStyle = BorderStyle.Fixed3D;
		LogoBox.Cursor = Cursors.Default;
		LogoBox.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
		LogoBox.ForeColor = SystemColors.ControlText;
		LogoBox.Image = (Image)resources.GetObject(ResourceStrings.GetString(-782344112));
		LogoBox.Location = new Point(11, 11);
		LogoBox.Name = ResourceStrings.GetString(-782344083);
		LogoBox.RightToLeft = RightToLeft.No;
		LogoBox.Size = new Size(152, 268);
		LogoBox.SizeMode = PictureBoxSizeMode.AutoSize;
		LogoBox.TabIndex = 15;
		LogoBox.TabStop = false;
		// 
		// HeaderLabel
		// 
		HeaderLabel.BackColor = SystemColors.Control;
		HeaderLabel.Cursor = Cursors.Default;
		HeaderLabel.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
		HeaderLabel.ForeColor = SystemColors.ControlText;
		HeaderLabel.Location = new Point(299, 11);
		HeaderLabel.Name = ResourceStrings.GetString(-782344068);
		HeaderLabel.RightToLeft = RightToLeft.No;
		HeaderLabel.Size = new Size(109, 17);
		HeaderLabel.TabIndex = 17;
		// 
		// ListCaptionLabel
		// 
		ListCaptionLabel.BackColor = SystemColors.Control;
		ListCaptionLabel.Cursor = Cursors.Default;
		ListCaptionLabel.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
		ListCaptionLabel.ForeColor = SystemColors.ControlText;
		ListCaptionLabel.Location = new Point(187, 11);
		ListCaptionLabel.Name = ResourceStrings.GetString(-782336128);
		ListCaptionLabel.RightToLeft = RightToLeft.No;
		ListCaptionLabel.Size = new Size(109, 17);
		ListCaptionLabel.TabIndex = 16;
		ListCaptionLabel.Text = ResourceStrings.GetString(-782336098);
		// 
		// LicenseDialog
		// 
		this.AutoScaleDimensions = new SizeF(6F, 14F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(424, 326);
		this.Controls.Add(CloseButton);
		this.Controls.Add(HelpButton);
		this.Controls.Add(PrintButton);
		this.Controls.Add(ItemsGroupBox);
		this.Controls.Add(KeyGroupBox);
		this.Controls.Add(LogoBox);
		this.Controls.Add(HeaderLabel);
		this.Controls.Add(ListCaptionLabel);
		this.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		ContextHelp.SetHelpKeyword(this, ResourceStrings.GetString(-782336075));
		ContextHelp.SetHelpNavigator(this, HelpNavigator.Topic);
		this.Icon = (Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStrings.GetString(-782336055);
		ContextHelp.SetShowHelp(this, true);
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = ResourceStrings.GetString(-782336040);
		this.Load += new EventHandler(About_Load);
		ItemsGroupBox.ResumeLayout(false);
		KeyGroupBox.ResumeLayout(false);
		KeyGroupBox.PerformLayout();
		((ISupportInitialize)LogoBox).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	#endregion Methods

}
