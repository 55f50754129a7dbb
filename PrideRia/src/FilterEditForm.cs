/*
 * Dialog that lets the user pick a filter type for a section of an audio file, enter its
 * parameters and run it. The EditFilter controller built in the constructor holds all settings. It
 * loads them before the controls exist and saves them whenever the form closes. On Shown the type
 * list is filled, and SetTypeActive shows only the inputs the current type uses, filling the
 * shared cbList with bands or speech variants. Validating handlers write parsed values back into
 * the controller, and OK calls its Filter method, keeping the dialog open if that throws.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrideRia.App.EditFilter;
using PrideRia.Domain.Filter;
using PrideRia.Services;
using PrideRia.Services.UI;
using IxvoRix;

internal sealed class FilterEditForm: Form
{
	/// <summary>
	/// Single source of the dialog's state; every handler reads from and writes to it rather than
	/// keeping values in fields of the form.
	/// </summary>
	private EditFilter ctrl;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.ErrorProvider errorProvider;
	private System.Windows.Forms.HelpProvider hpHelpProvider;
	internal System.Windows.Forms.Label bandwidthLabel;
	internal System.Windows.Forms.TextBox bandwidthTextBox;
	internal System.Windows.Forms.Label frequencyLabel;
	internal System.Windows.Forms.TextBox frequencyTextBox;
	/// <summary>
	/// Shared drop-down: it holds FilterId bands for Octave and Terts and SpeechFilterType items
	/// for Speech, so readers must cast by the current filter type.
	/// </summary>
	private System.Windows.Forms.ComboBox cbList;
	internal System.Windows.Forms.Button helpButton;
	internal System.Windows.Forms.Button okButton;
	internal System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.ComboBox cbType;
	private System.Windows.Forms.Label lblType;

	internal FilterEditForm(AudioFile audioFile, int iStart, int iEnd)
	{
		// Settings are loaded before InitializeComponent, but no control is filled here; that
		// waits for the Shown event.
		ctrl = new EditFilter(audioFile, iStart, iEnd);
		ctrl.LoadSetup();
		InitializeComponent();
	}

	void FilterFrm_FormClosing(object sender, FormClosingEventArgs e)
	{
		// Runs on every close, including Cancel and the window close box, so values already
		// validated into the controller are saved even when no filter was applied.
		ctrl.SaveSetup();
	}

	/// <summary>
	/// Form shown: fill the type list and show the active type
	/// </summary>
	private void FilterFrm_Shown(object sender, EventArgs e)
	{
		try
		{
			// Order matters: SetTypeActive selects an entry in cbType, so the list must already be
			// filled.
			FillCbType();
			SetTypeActive();
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>
	/// OK button clicked
	/// </summary>
	private void btnOk_Click(object sender, EventArgs e)
	{
		try
		{
			ctrl.Filter();
		}
		catch (Exception ex)
		{
			// okButton carries DialogResult.OK from the designer, which would close the modal
			// dialog after this handler; resetting it to None keeps the dialog open so the user
			// can correct the input.
			this.DialogResult = System.Windows.Forms.DialogResult.None;
			ExceptionHandler.HandleException(ex);
			return;
		}
		this.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.Close();
	}

	/// <summary>
	/// Cancel button clicked
	/// </summary>
	private void btnCancel_Click(object sender, EventArgs e)
	{
		this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.Close();
	}

	/// <summary>
	///  Invoke the HELP VIA Keyword help for the current control
	/// </summary>
	private void btnHelp_Click(object sender, EventArgs e)
	{
		// How to activate the keyword help for the current control
		Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, hpHelpProvider.GetHelpKeyword(this));
	}

	/// <summary>
	/// Frequency textbox validating event
	/// </summary>
	private void frequencyTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// The current value is passed by ref so that it stays unchanged when the text is rejected.
		float val = ctrl.Frequency;
		ValidateTextbox(frequencyTextBox, ref val, e);
		ctrl.Frequency = val;
	}

	/// <summary>
	/// Bandwidth / order textbox validating event
	/// </summary>
	private void bandwidthTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// LowPass and HighPass reuse this box for the filter order instead of the bandwidth,
		// matching the label SetTypeActive sets for them.
		if (ctrl.FilterType == EditFilter.EditFilterType.LowPass || ctrl.FilterType == EditFilter.EditFilterType.HighPass)
		{
			float val = ctrl.Order;
			ValidateTextbox(bandwidthTextBox, ref val, e);
			// The cast truncates toward zero, so the text 2.7 gives order 2.
			ctrl.Order = (int)val;
		}
		else
		{
			float val = ctrl.Bandwidth;
			ValidateTextbox(bandwidthTextBox, ref val, e);
			ctrl.Bandwidth = val;
		}
	}

	/// <summary>
	/// Cancel starts true and is cleared only for text that parses as a float greater than zero;
	/// for example "abc", "0" or "-3" keep focus in the box and show the error mark, while "250" is
	/// stored. Parsing follows the current culture.
	/// </summary>
	private void ValidateTextbox(TextBox tb, ref float val, CancelEventArgs e)
	{
		e.Cancel = true;
		float result;
		if (float.TryParse(tb.Text, out result))
		{
			if(result > 0)
			{
				val = result;
				e.Cancel = false;
			}
		}

		if (e.Cancel)
		{
			errorProvider.SetError(tb, Resources2.StringResource435());
		}
	}

	/// <summary>
	/// Runs only after Validating did not cancel, so it clears the error mark left by an earlier
	/// rejected entry.
	/// </summary>
	private void textBox_Validated(object sender, EventArgs e)
	{
		Control tb = (Control)sender;
		errorProvider.SetError(tb, string.Empty);
	}

	private void textBox_Enter(object sender, EventArgs e)
	{
		// Selecting all lets typing replace the old value instead of appending to it.
		TextBox tb = (TextBox)sender;
		tb.SelectAll();
	}

	/// <summary>
	/// user has selected new effekt
	/// </summary>
	private void cbType_SelectedIndexChanged(object sender, EventArgs e)
	{
		// Sets the controller's type first, because SetTypeActive reads it to choose which inputs
		// to show.
		ListItemEx<EditFilter.EditFilterType> typeListItem = cbType.SelectedItem as ListItemEx<EditFilter.EditFilterType>;
		ctrl.FilterType = typeListItem.ItemData;
		SetTypeActive();
	}

	/// <summary>
	/// The order of the Add calls is the order shown in the drop-down; BeginUpdate and EndUpdate
	/// suppress repainting while the items are rebuilt, and clearing first keeps repeated calls
	/// from duplicating entries.
	/// </summary>
	private void FillCbType()
	{
		cbType.BeginUpdate();
		cbType.Items.Clear();
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_LPF, EditFilter.EditFilterType.LPF));
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_HPF, EditFilter.EditFilterType.HPF));
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_BandPass, EditFilter.EditFilterType.BandPass));
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_Notch, EditFilter.EditFilterType.Notch));
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_Pink, EditFilter.EditFilterType.Pink));
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_Blue, EditFilter.EditFilterType.Blue));
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_Oct, EditFilter.EditFilterType.Octave));
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_Terts, EditFilter.EditFilterType.Terts));
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_IEC1260,EditFilter.EditFilterType.IEC1260));
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_AWeighting,EditFilter.EditFilterType.AWeighting));
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_Wideband,EditFilter.EditFilterType.Wideband));
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_LowPass,EditFilter.EditFilterType.LowPass));
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_HighPass,EditFilter.EditFilterType.HighPass));
		cbType.Items.Add(new ListItemEx<EditFilter.EditFilterType>(Messages.Title_BLPink,EditFilter.EditFilterType.BLPink));
		cbType.EndUpdate();
	}

	private void SetTypeActive()
	{
		// Assigning SelectedItem raises SelectedIndexChanged when the index changes, which runs
		// cbType_SelectedIndexChanged and re-enters this method with the same type; on that pass
		// the item is already selected, so no further event fires.
		foreach(ListItemEx<EditFilter.EditFilterType> item in cbType.Items)
		{
			if (item.ItemData == ctrl.FilterType)
			{
				cbType.SelectedItem = item;
			}
		}

		// Both boxes are refreshed from the controller on every type change; LowPass and HighPass
		// overwrite the bandwidth box with the order further down.
		frequencyTextBox.Text = ctrl.Frequency.ToString();
		bandwidthTextBox.Text = ctrl.Bandwidth.ToString();

		switch (ctrl.FilterType)
		{
			case EditFilter.EditFilterType.LPF:
				frequencyTextBox.Visible = true;
				frequencyLabel.Visible = true;
				frequencyLabel.Text = Resources2.StringResource251();
				bandwidthTextBox.Visible = false;
				bandwidthLabel.Visible = false;
				cbList.Visible = false;
				break;
			case EditFilter.EditFilterType.HPF:
				frequencyTextBox.Visible = true;
				frequencyLabel.Visible = true;
				frequencyLabel.Text = Resources2.StringResource251();
				bandwidthTextBox.Visible = false;
				bandwidthLabel.Visible = false;
				cbList.Visible = false;
				break;
			case EditFilter.EditFilterType.BandPass:
				frequencyTextBox.Visible = true;
				frequencyLabel.Visible = true;
				frequencyLabel.Text = Resources2.StringResource247();
				bandwidthTextBox.Visible = true;
				bandwidthLabel.Visible = true;
				bandwidthLabel.Text = Resources2.StringResource224();
				cbList.Visible = false;
				break;
			case EditFilter.EditFilterType.Notch:
				frequencyTextBox.Visible = true;
				frequencyLabel.Visible = true;
				frequencyLabel.Text = Resources2.StringResource247();
				bandwidthTextBox.Visible = true;
				bandwidthLabel.Visible = true;
				bandwidthLabel.Text = Resources2.StringResource224();
				cbList.Visible = false;
				break;
			case EditFilter.EditFilterType.Pink:
				frequencyTextBox.Visible = false;
				frequencyLabel.Visible = false;
				bandwidthTextBox.Visible = false;
				bandwidthLabel.Visible = false;
				cbList.Visible = false;
				break;
			case EditFilter.EditFilterType.Blue:
				frequencyTextBox.Visible = false;
				frequencyLabel.Visible = false;
				bandwidthTextBox.Visible = false;
				bandwidthLabel.Visible = false;
				cbList.Visible = false;
				break;
			case EditFilter.EditFilterType.Octave:
				frequencyTextBox.Visible = false;
				frequencyLabel.Visible = true;
				frequencyLabel.Text = Resources2.StringResource247();
				bandwidthTextBox.Visible = false;
				bandwidthLabel.Visible = false;
				cbList.Visible = true;

				// Clearing before refilling keeps bands from an earlier pass or from the speech
				// list from piling up; the loop adds every full-octave band up to the maximum that
				// the sample rate allows.
				cbList.Items.Clear();
				FilterId nearest = FilterId.Unknown;
				float dist = float.MaxValue;
				for(FilterId id = FilterId.FirstOctave; id <= FilterSupport.GetMaxBand(ctrl.Samplerate, BandWidthType.FullOctave); id++)
				{
					cbList.Items.Add(new ListItemEx<FilterId>(FilterSupport.GetFilterText(id),id));
					
					// Tracks the band whose centre frequency is closest to the current frequency;
					// the strict comparison keeps the lower band on a tie.
					float df = Math.Abs(FilterSupport.Fc(id) - ctrl.Frequency);
					if (df < dist)
					{
						nearest = id;
						dist = df;
					}
				}

				// Items were added starting at FirstOctave, so the offset from it is the list
				// index: if the third band is nearest, the index is 2. Setting it raises
				// SelectedIndexChanged, which stores that band in ctrl.FilterIndex.
				cbList.SelectedIndex = (int)nearest-(int)FilterId.FirstOctave;
				break;
			case EditFilter.EditFilterType.Terts:
				frequencyTextBox.Visible = false;
				frequencyLabel.Visible = true;
				frequencyLabel.Text = Resources2.StringResource247();
				bandwidthTextBox.Visible = false;
				bandwidthLabel.Visible = false;
				cbList.Visible = true;

				cbList.Items.Clear();
				FilterId nearest2 = FilterId.Unknown;
				float dist2 = float.MaxValue;
				for(FilterId id = FilterId.FirstThirdOctave; id <= FilterSupport.GetMaxBand(ctrl.Samplerate, BandWidthType.ThirdOctave); id++)
				{
					cbList.Items.Add(new ListItemEx<FilterId>(FilterSupport.GetFilterText(id),id));
					
					float df = Math.Abs(FilterSupport.Fc(id) - ctrl.Frequency);
					if (df < dist2)
					{
						nearest2 = id;
						dist2 = df;
					}
				}

				// Same nearest-band selection as for octaves, but offset from FirstThirdOctave
				// because the list starts there.
				cbList.SelectedIndex = (int)nearest2-(int)FilterId.FirstThirdOctave;
				break;
			case EditFilter.EditFilterType.IEC1260:
				frequencyTextBox.Visible = true;
				frequencyLabel.Visible = true;
				frequencyLabel.Text = Resources2.StringResource247();
				bandwidthTextBox.Visible = true;
				bandwidthLabel.Visible = true;
				bandwidthLabel.Text = Resources2.StringResource224();
				cbList.Visible = false;
				break;
			case EditFilter.EditFilterType.Speech:
				frequencyTextBox.Visible = false;
				frequencyLabel.Visible = true;
				frequencyLabel.Text = Resources2.StringResource393();
				bandwidthTextBox.Visible = false;
				bandwidthLabel.Visible = false;
				cbList.Visible = true;

				cbList.Items.Clear();
				// One entry per enum value, labelled with its enum name; the entry matching the
				// controller's speech type is selected as it is added, using the index of the last
				// item.
				foreach(EditFilter.SpeechFilterType t in Enum.GetValues(typeof(EditFilter.SpeechFilterType)))
				{
					cbList.Items.Add(new ListItemEx<EditFilter.SpeechFilterType>(t.ToString(),t));
					if (t == ctrl.SpeechType)
					{
						cbList.SelectedIndex = cbList.Items.Count - 1;
					}
				}
				break;
			case EditFilter.EditFilterType.AWeighting:
				frequencyTextBox.Visible = false;
				frequencyLabel.Visible = false;
				bandwidthTextBox.Visible = false;
				bandwidthLabel.Visible = false;
				cbList.Visible = false;
				break;
			case EditFilter.EditFilterType.Wideband:
				frequencyTextBox.Visible = false;
				frequencyLabel.Visible = false;
				bandwidthTextBox.Visible = false;
				bandwidthLabel.Visible = false;
				cbList.Visible = false;
				break;
			case EditFilter.EditFilterType.LowPass:
				frequencyTextBox.Visible = true;
				frequencyLabel.Visible = true;
				frequencyLabel.Text = Resources2.StringResource251();
				bandwidthTextBox.Visible = true;
				// Replaces the bandwidth written above, since for these two types the second box
				// edits the filter order.
				bandwidthTextBox.Text = ctrl.Order.ToString();
				bandwidthLabel.Visible = true;
				bandwidthLabel.Text = Resources2.StringResource326();
				cbList.Visible = false;
				break;
			case EditFilter.EditFilterType.HighPass:
				frequencyTextBox.Visible = true;
				frequencyLabel.Visible = true;
				frequencyLabel.Text = Resources2.StringResource251();
				bandwidthTextBox.Visible = true;
				bandwidthTextBox.Text = ctrl.Order.ToString();
				bandwidthLabel.Visible = true;
				bandwidthLabel.Text = Resources2.StringResource326();
				cbList.Visible = false;
				break;
			case EditFilter.EditFilterType.BLPink:
				frequencyTextBox.Visible = false;
				frequencyLabel.Visible = false;
				bandwidthTextBox.Visible = false;
				bandwidthLabel.Visible = false;
				cbList.Visible = false;
				break;
		}
	}

	/// <summary>
	/// user has selected a new list item
	/// </summary>
	private void listItemSelectionChanged(object sender, EventArgs e)
	{
		// cbList holds different item types depending on the filter type, so the cast is chosen
		// from the controller's current type.
		if (ctrl.FilterType == EditFilter.EditFilterType.Speech)
		{
			ListItemEx<EditFilter.SpeechFilterType> speechList = cbList.SelectedItem as ListItemEx<EditFilter.SpeechFilterType>;
			ctrl.SpeechType = speechList.ItemData;
		}
		else
		{
			ListItemEx<FilterId> filterList = cbList.SelectedItem as ListItemEx<FilterId>;
			// The null check covers an empty selection, as when the list has just been cleared.
			if (filterList != null)
			{
				ctrl.FilterIndex = filterList.ItemData;
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		// components owns the error provider, so disposing it also releases that provider.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds and places the controls, wires every event handler and sets the form up as a fixed
	/// dialog with OK and Cancel as its accept and cancel buttons. cbList and frequencyTextBox sit
	/// at almost the same spot, so SetTypeActive shows at most one of them.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterEditForm));
		this.helpButton = new System.Windows.Forms.Button();
		this.okButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
		this.hpHelpProvider = new System.Windows.Forms.HelpProvider();
		this.cbList = new System.Windows.Forms.ComboBox();
		this.bandwidthLabel = new System.Windows.Forms.Label();
		this.bandwidthTextBox = new System.Windows.Forms.TextBox();
		this.frequencyLabel = new System.Windows.Forms.Label();
		this.frequencyTextBox = new System.Windows.Forms.TextBox();
		this.cbType = new System.Windows.Forms.ComboBox();
		this.lblType = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
		this.SuspendLayout();
		// 
		// helpButton
		// 
		this.helpButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.helpButton.BackColor = System.Drawing.SystemColors.Control;
		this.helpButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.helpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.helpButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.helpButton.Location = new System.Drawing.Point(174, 171);
		this.helpButton.Name = ResourceStrings.GetString(-782349004);
		this.helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.helpButton.Size = new System.Drawing.Size(74, 24);
		this.helpButton.TabIndex = 6;
		this.helpButton.Text = ResourceStrings.GetString(-782348986);
		this.helpButton.UseVisualStyleBackColor = false;
		this.helpButton.Click += new System.EventHandler(this.btnHelp_Click);
		// 
		// okButton
		// 
		this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.okButton.BackColor = System.Drawing.SystemColors.Control;
		this.okButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.okButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.okButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.okButton.Location = new System.Drawing.Point(14, 171);
		this.okButton.Name = ResourceStrings.GetString(-782348493);
		this.okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.okButton.Size = new System.Drawing.Size(74, 24);
		this.okButton.TabIndex = 4;
		this.okButton.Text = ResourceStrings.GetString(-782348473);
		this.okButton.UseVisualStyleBackColor = false;
		this.okButton.Click += new System.EventHandler(this.btnOk_Click);
		// 
		// cancelButton
		// 
		this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
		this.cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.cancelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cancelButton.Location = new System.Drawing.Point(94, 171);
		this.cancelButton.Name = ResourceStrings.GetString(-782348982);
		this.cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.cancelButton.Size = new System.Drawing.Size(74, 24);
		this.cancelButton.TabIndex = 5;
		this.cancelButton.Text = ResourceStrings.GetString(-782348966);
		this.cancelButton.UseVisualStyleBackColor = false;
		this.cancelButton.Click += new System.EventHandler(this.btnCancel_Click);
		// 
		// errorProvider
		// 
		this.errorProvider.ContainerControl = this;
		// 
		// hpHelpProvider
		// 
		this.hpHelpProvider.HelpNamespace = ResourceStrings.GetString(-782344702);
		// 
		// cbList
		// 
		this.cbList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbList.FormattingEnabled = true;
		this.cbList.Location = new System.Drawing.Point(78, 76);
		this.cbList.Name = ResourceStrings.GetString(-782342513);
		this.cbList.Size = new System.Drawing.Size(103, 21);
		this.cbList.TabIndex = 1;
		this.cbList.Visible = false;
		this.cbList.SelectedIndexChanged += new System.EventHandler(this.listItemSelectionChanged);
		// 
		// bandwidthLabel
		// 
		this.bandwidthLabel.AutoSize = true;
		this.bandwidthLabel.Location = new System.Drawing.Point(74, 106);
		this.bandwidthLabel.Name = ResourceStrings.GetString(-782342502);
		this.bandwidthLabel.Size = new System.Drawing.Size(107, 13);
		this.bandwidthLabel.TabIndex = 15;
		this.bandwidthLabel.Text = ResourceStrings.GetString(-782342487);
		// 
		// bandwidthTextBox
		// 
		this.bandwidthTextBox.Location = new System.Drawing.Point(77, 122);
		this.bandwidthTextBox.Name = ResourceStrings.GetString(-782342452);
		this.bandwidthTextBox.Size = new System.Drawing.Size(104, 20);
		this.bandwidthTextBox.TabIndex = 3;
		this.bandwidthTextBox.Enter += new System.EventHandler(this.textBox_Enter);
		this.bandwidthTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.bandwidthTextBox_Validating);
		this.bandwidthTextBox.Validated += new System.EventHandler(this.textBox_Validated);
		// 
		// frequencyLabel
		// 
		this.frequencyLabel.AutoSize = true;
		this.frequencyLabel.Location = new System.Drawing.Point(74, 60);
		this.frequencyLabel.Name = ResourceStrings.GetString(-782342437);
		this.frequencyLabel.Size = new System.Drawing.Size(113, 13);
		this.frequencyLabel.TabIndex = 13;
		this.frequencyLabel.Text = ResourceStrings.GetString(-782342410);
		// 
		// frequencyTextBox
		// 
		this.frequencyTextBox.Location = new System.Drawing.Point(77, 76);
		this.frequencyTextBox.Name = ResourceStrings.GetString(-782342645);
		this.frequencyTextBox.Size = new System.Drawing.Size(104, 20);
		this.frequencyTextBox.TabIndex = 2;
		this.frequencyTextBox.Enter += new System.EventHandler(this.textBox_Enter);
		this.frequencyTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.frequencyTextBox_Validating);
		this.frequencyTextBox.Validated += new System.EventHandler(this.textBox_Validated);
		// 
		// cbType
		// 
		this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbType.FormattingEnabled = true;
		this.cbType.Location = new System.Drawing.Point(39, 25);
		this.cbType.Name = ResourceStrings.GetString(-782342618);
		this.cbType.Size = new System.Drawing.Size(185, 21);
		this.cbType.TabIndex = 0;
		this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged);
		// 
		// lblType
		// 
		this.lblType.AutoSize = true;
		this.lblType.Location = new System.Drawing.Point(37, 9);
		this.lblType.Name = ResourceStrings.GetString(-782342602);
		this.lblType.Size = new System.Drawing.Size(55, 13);
		this.lblType.TabIndex = 40;
		this.lblType.Text = ResourceStrings.GetString(-782342586);
		// 
		// FilterEditForm
		// 
		this.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(260, 207);
		this.Controls.Add(this.lblType);
		this.Controls.Add(this.cbList);
		this.Controls.Add(this.cbType);
		this.Controls.Add(this.bandwidthLabel);
		this.Controls.Add(this.bandwidthTextBox);
		this.Controls.Add(this.frequencyLabel);
		this.Controls.Add(this.frequencyTextBox);
		this.Controls.Add(this.helpButton);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.cancelButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.hpHelpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782342571));
		this.hpHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.GetString(-782348694))));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStrings.GetString(-782342542);
		this.hpHelpProvider.SetShowHelp(this, true);
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = ResourceStrings.GetString(-782342770);
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FilterFrm_FormClosing);
		this.Shown += new System.EventHandler(this.FilterFrm_Shown);
		((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
