/*
 * Modal prompt for one float value whose text is filled from ResultValue when the form loads. The
 * apply-all button sets ResultCode to 2, the apply button to 1 and cancel to 0. Both apply buttons
 * and the Enter key parse the text into ResultValue with InputParser.UIParseFloat and then close.
 * The text box's Validating handler accepts only a number above 1e-06 and at most 150, and
 * otherwise keeps focus in the box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PrideRia.Services.UI;

internal sealed class DbRangeDialog : Form
{
  #region GUI

  private IContainer components;
  internal System.Windows.Forms.ToolTip tooltip;
  internal System.Windows.Forms.Button applyAllButton;
  internal System.Windows.Forms.Button applyButton;
  internal System.Windows.Forms.Button cancelButton;
  internal System.Windows.Forms.TextBox valueTextBox;
  internal System.Windows.Forms.Label promptLabel;
  internal System.Windows.Forms.HelpProvider helpProvider;
  #endregion GUI

  #region Variables

  internal float ResultValue;
  /// <summary>
  /// Stays 0 unless a button sets it; the Enter path leaves it unchanged.
  /// </summary>
  internal short ResultCode = 0;

  #endregion Variables

  #region Construction

  internal DbRangeDialog()
  {
    InitializeComponent();
  }

  #endregion Construction

  #region Events

  private void OKButtonClick(object sender, System.EventArgs e)
  {
    ResultCode = 2;
    ResultValue = InputParser.UIParseFloat(valueTextBox.Text, 60);
    Close();
  }

  private void StepButtonClick(object sender, System.EventArgs e)
  {
    ResultCode = 1;
    ResultValue = InputParser.UIParseFloat(valueTextBox.Text, 60);
    Close();
  }

  /// <summary>
  /// The cancel button does not cause validation, so it closes even while the box holds rejected
  /// text, and ResultValue keeps its prior value.
  /// </summary>
  private void CancelButtonClick(object sender, System.EventArgs e)
  {
    ResultCode = 0;
    Close();
  }

  private void DbRangeDialog_Load(object sender, System.EventArgs e)
  {
    valueTextBox.Text = ResultValue.ToString();
  }

  private void Prompt_Enter(object sender, System.EventArgs e)
  {
    valueTextBox.SelectionStart = 0;
    valueTextBox.SelectionLength = valueTextBox.Text.Length;
  }

  /// <summary>
  /// Enter runs the Validating check by hand and closes only if that check passed.
  /// </summary>
  private void Prompt_KeyPress(object sender, KeyPressEventArgs e)
  {
    if (e.KeyChar == '\r')
    {
      CancelEventArgs args = new CancelEventArgs(false);
      Prompt_Validating(valueTextBox, args);
      if (!args.Cancel)
      {
        ResultValue = InputParser.UIParseFloat(valueTextBox.Text, 60);
        Close();
      }
    }
  }

  private void Prompt_Validating(object sender, CancelEventArgs e)
  {
    bool Fail = false;
    float L;
    if (!Single.TryParse(valueTextBox.Text, out L))
    {
      Fail = true;
    }
    else
    {
      if (!((L > 1e-06) && (L <= 150)))
        Fail = true;
      else
      {
        valueTextBox.Text = L.ToString();
        e.Cancel = false;        // 'relinquish' focus.
      }
    }
    if (Fail)
    {
      valueTextBox.SelectionStart = 0;
      valueTextBox.SelectionLength = valueTextBox.Text.Length;
      System.Console.Beep();
      e.Cancel = true;         // focus will not be moved.
    }
  }

  #endregion Events

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DbRangeDialog));
    this.tooltip = new System.Windows.Forms.ToolTip(this.components);
    this.applyAllButton = new System.Windows.Forms.Button();
    this.cancelButton = new System.Windows.Forms.Button();
    this.applyButton = new System.Windows.Forms.Button();
    this.valueTextBox = new System.Windows.Forms.TextBox();
    this.promptLabel = new System.Windows.Forms.Label();
    this.helpProvider = new System.Windows.Forms.HelpProvider();
    this.SuspendLayout();
    //
    // applyAllButton
    //
    this.applyAllButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
    this.applyAllButton.BackColor = System.Drawing.SystemColors.Control;
    this.applyAllButton.Cursor = System.Windows.Forms.Cursors.Default;
    this.applyAllButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
    this.applyAllButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.applyAllButton.ForeColor = System.Drawing.SystemColors.ControlText;
    this.applyAllButton.Location = new System.Drawing.Point(12, 44);
    this.applyAllButton.Name = ResourceStrings.GetString(-782273059);
    this.applyAllButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
    this.applyAllButton.Size = new System.Drawing.Size(156, 24);
    this.applyAllButton.TabIndex = 1;
    this.applyAllButton.Text = ResourceStrings.GetString(-782273046);
    this.applyAllButton.UseVisualStyleBackColor = false;
    this.applyAllButton.Click += new System.EventHandler(this.OKButtonClick);
    //
    // cancelButton
    //
    this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
    this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
    this.cancelButton.CausesValidation = false;
    this.cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
    this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
    this.cancelButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
    this.cancelButton.Location = new System.Drawing.Point(94, 76);
    this.cancelButton.Name = ResourceStrings.GetString(-782348982);
    this.cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
    this.cancelButton.Size = new System.Drawing.Size(74, 24);
    this.cancelButton.TabIndex = 3;
    this.cancelButton.Text = ResourceStrings.GetString(-782348966);
    this.cancelButton.UseVisualStyleBackColor = false;
    this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
    //
    // applyButton
    //
    this.applyButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
    this.applyButton.BackColor = System.Drawing.SystemColors.Control;
    this.applyButton.Cursor = System.Windows.Forms.Cursors.Default;
    this.applyButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
    this.applyButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.applyButton.ForeColor = System.Drawing.SystemColors.ControlText;
    this.applyButton.Location = new System.Drawing.Point(12, 76);
    this.applyButton.Name = ResourceStrings.GetString(-782348493);
    this.applyButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
    this.applyButton.Size = new System.Drawing.Size(74, 24);
    this.applyButton.TabIndex = 2;
    this.applyButton.Text = ResourceStrings.GetString(-782348473);
    this.applyButton.UseVisualStyleBackColor = false;
    this.applyButton.Click += new System.EventHandler(this.StepButtonClick);
    //
    // valueTextBox
    //
    this.valueTextBox.AcceptsReturn = true;
    this.valueTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
    this.valueTextBox.BackColor = System.Drawing.SystemColors.Window;
    this.valueTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
    this.valueTextBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.valueTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
    this.valueTextBox.Location = new System.Drawing.Point(111, 12);
    this.valueTextBox.MaxLength = 0;
    this.valueTextBox.Name = ResourceStrings.GetString(-782341271);
    this.valueTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
    this.valueTextBox.Size = new System.Drawing.Size(57, 20);
    this.valueTextBox.TabIndex = 0;
    this.valueTextBox.Text = ResourceStrings.GetString(-782341271);
    this.valueTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
    this.valueTextBox.Enter += new System.EventHandler(this.Prompt_Enter);
    this.valueTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prompt_KeyPress);
    this.valueTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.Prompt_Validating);
    //
    // promptLabel
    //
    this.promptLabel.AutoSize = true;
    this.promptLabel.BackColor = System.Drawing.SystemColors.Control;
    this.promptLabel.Cursor = System.Windows.Forms.Cursors.Default;
    this.promptLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.promptLabel.ForeColor = System.Drawing.SystemColors.ControlText;
    this.promptLabel.Location = new System.Drawing.Point(12, 15);
    this.promptLabel.Name = ResourceStrings.GetString(-782273275);
    this.promptLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
    this.promptLabel.Size = new System.Drawing.Size(93, 14);
    this.promptLabel.TabIndex = 9;
    this.promptLabel.Text = ResourceStrings.GetString(-782273259);
    //
    // helpProvider
    //
    this.helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
    //
    // DbRangeDialog
    //
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.CancelButton = this.cancelButton;
    this.ClientSize = new System.Drawing.Size(180, 113);
    this.Controls.Add(this.applyAllButton);
    this.Controls.Add(this.cancelButton);
    this.Controls.Add(this.applyButton);
    this.Controls.Add(this.valueTextBox);
    this.Controls.Add(this.promptLabel);
    this.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    this.helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782273235));
    this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
    this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.GetString(-782348694))));
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = ResourceStrings.GetString(-782273201);
    this.helpProvider.SetShowHelp(this, true);
    this.ShowInTaskbar = false;
    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
    this.Text = ResourceStrings.GetString(-782273188);
    this.Load += new System.EventHandler(this.DbRangeDialog_Load);
    this.ResumeLayout(false);
    this.PerformLayout();
  }
}
