/*
 * Convolves the open recording's audio file with a user-chosen input file and an optional filter
 * file, showing progress and opening the output as a new recording. Start checks the filter path,
 * locks the inputs, creates a temp output file, starts the convolver and then polls its status on
 * the UI thread with DoEvents until it completes, fails or is aborted. The isRunning and
 * abortRequested flags are shared by that loop, the Abort button and the FormClosing handler, so a
 * close request during a run becomes an abort request. Load restores the paths and option from
 * settings, and FormClosed writes them back.
 */
using System;

using System.ComponentModel;
using System.Drawing;

using System.IO;
using PrideRia.App.Settings;

using System.Windows.Forms;
using PrideRia.Domain;
using PrideRia.Services;

/// <summary>
/// Modal dialog that convolves the open recording with the chosen input file and optional filter
/// file, then opens the result as a new recording.
/// </summary>
internal sealed class ConvolverDialog : Form
{
  /// <summary>
  /// Kept in step with InputPathBox by its TextChanged handler and by the browse button, and passed
  /// to the convolver unchanged.
  /// </summary>
  private string inputPath;
  /// <summary>
  /// Mirrors FilterPathBox the same way; ValidateInput checks that the file exists only when this
  /// is non-empty.
  /// </summary>
  private string filterPath;
  /// <summary>
  /// A new temp file is created for each run and receives the convolver output. That output is
  /// loaded into the new recording, and the file is then deleted in finally.
  /// </summary>
  private string tempPath;

  /// <summary>
  /// The recording given to the constructor; its AudioFile is the first operand of the convolution.
  /// </summary>
  private PrideRia.Domain.clsWave sourceWave;
  /// <summary>
  /// Set by Abort or by closing mid-run; polled each loop pass and passed to the convolver so it
  /// can stop.
  /// </summary>
  private bool abortRequested;
  /// <summary>
  /// While true, closing is cancelled and Abort only requests a stop, because the loop below still
  /// runs on this form.
  /// </summary>
  private bool isRunning;

  private System.ComponentModel.IContainer components;
  internal System.Windows.Forms.PrintDialog PrinterDialog;

  internal System.Windows.Forms.ToolTip HintTips;

  internal System.Windows.Forms.Button FilterBrowseButton;

  internal System.Windows.Forms.TextBox FilterPathBox;

  internal System.Windows.Forms.Button InputBrowseButton;

  internal System.Windows.Forms.TextBox InputPathBox;

  internal System.Windows.Forms.ColorDialog ColorPicker;

  internal System.Windows.Forms.CheckBox OptionCheck;

  internal System.Windows.Forms.FontDialog FontPicker;

  internal System.Windows.Forms.SaveFileDialog SaveDialog;

  internal System.Windows.Forms.Button StartButton;

  internal System.Windows.Forms.Button HelpButton;

  internal System.Windows.Forms.Button AbortButton;

  internal System.Windows.Forms.OpenFileDialog OpenDialog;

  internal System.Windows.Forms.ProgressBar ProgressIndicator;

  internal System.Windows.Forms.Timer UpdateTimer;

  internal System.Windows.Forms.Label StatusLabel;

  internal System.Windows.Forms.HelpProvider ContextHelp;

  internal ConvolverDialog(PrideRia.Domain.clsWave wave)
  {
    sourceWave = wave;
    InitializeComponent();
  }

  /// <summary>
  /// Persists the option and both paths so the next Load restores them; keys must match those read
  /// in Load.
  /// </summary>
  private void OnFormClosed(object sender, FormClosedEventArgs e)
  {
    // CheckState is stored as an int, and Load casts it back, with 1 (Checked) as the default.
    PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782363246), (int)OptionCheck.CheckState);
    PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782363016), inputPath);
    PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782363220), filterPath);
  }

  private void StartButton_Click(object sender, EventArgs e)
  {
    // Only the filter path is checked here; an empty filter path is allowed and means no filter.
    if (!ValidateInput()) return;

    try
    {
      // Set before any UI change so a close or Abort during the run turns into an abort request.
      isRunning = true;

      // disable user interaction
      StartButton.Enabled = false;
      // These controls are not re-enabled, because the finally block closes the dialog after each
      // run.
      InputBrowseButton.Enabled = false;
      InputPathBox.Enabled = false;
      FilterBrowseButton.Enabled = false;
      FilterPathBox.Enabled = false;
      OptionCheck.Enabled = false;

      // create temp filename
      tempPath = System.IO.Path.GetTempFileName();

      PrideRia.Services.Error error;

      // Arguments in order: source audio, input file, optional filter, output temp path, option
      // flag.
      IxvoRix.Convolver convolver = new IxvoRix.Convolver(sourceWave.AudioFile, inputPath, filterPath, tempPath, OptionCheck.Checked);

      // Nonzero result means the job never started; finally still deletes the temp file and
      // closes.
      error = (Error)convolver.Start();
      if (error != Error.E_OK)
      {
        PrideRia.Services.ErrorHandler.HandleError(error);
        return;
      }

      IxvoRix.Convolver.Action act = default(IxvoRix.Convolver.Action);
      // Each GetStatus call updates this by reference. The progress bar keeps its default 0–100
      // range, and Convert.ToInt16 rounds, so 42.6 shows as 43.
      float workdone = 0f;
      do
      {
        // A negative workdone signals completion and ends the loop, as does any error status.
        error = (Error)convolver.GetStatus(abortRequested, ref act, ref workdone);
        StatusLabel.Text = convolver.GetActionString();
        // Negative values are never written because ProgressBar.Value rejects values outside its
        // range.
        if (ProgressIndicator.Value != System.Convert.ToInt16(workdone) && workdone >= 0f)
          ProgressIndicator.Value = System.Convert.ToInt16(workdone);
        // Pumps messages so Abort clicks and close requests reach this loop, which runs on the UI
        // thread.
        Application.DoEvents();
      }
      while (error == Error.E_OK && workdone >= 0f);

      // An abort can end with E_OK, so the result is opened only when no abort was requested.
      if (error == Error.E_OK && !abortRequested)
      {
        // LoadFile reads the temp output here, before finally deletes that file.
        clsWave wave = PrideRia.Domain.Waves.Instance().NewWave();
        wave.LoadFile(tempPath, string.Empty);
        wave.Changed = true;
        wave.NewRecording = true;
        // Cleared before Show so any close raised while showing the new wave is not cancelled.
        isRunning = false;
        wave.Show(false);
      }
      else if (error != Error.E_OK)
      {
        // An abort that ends with E_OK reaches neither branch, so it reports nothing.
        PrideRia.Services.ErrorHandler.HandleError(error);
      }
    }
    catch (System.Exception ex)
    {
      // Exceptions are reported here, and finally still deletes the temp file and closes the
      // dialog.
      PrideRia.Services.ExceptionHandler.HandleException(ex);
    }
    finally
    {
      // Runs on every path, including the early return; the temp file is deleted after LoadFile
      // has read it.
      PrideRia.Services.PathUtil.SafeKill(tempPath);
      isRunning = false;
      // isRunning is cleared first, otherwise FormClosing would cancel this close.
      Close();
    }
  }

  /// <summary>
  /// Mid-run it only flags the abort; the running loop then finishes and closes the dialog.
  /// </summary>
  private void AbortButton_Click(object sender, EventArgs e)
  {
    // When idle, the dialog closes directly. AbortButton is also the form's CancelButton, so
    // Escape follows this same path.
    if (isRunning)
      abortRequested = true;
    else
      Close();
  }

  private void HelpButton_Click(object sender, EventArgs e)
  {
    // Uses the help keyword set on the form in InitializeComponent.
    Help.ShowHelp(this, PrideRia.Services.WinFormSupport.HelpUrl, HelpNavigator.Topic, ContextHelp.GetHelpKeyword(this));
  }

  private void InputBrowseButton_Click(object sender, EventArgs e)
  {
    // An empty result leaves the current path unchanged.
    string fileOpenDialog = PrideRia.Services.PathUtil.FileOpenDialog(ResourceStrings.GetString(-782363194), ResourceStrings.GetString(-782351591));
    if (!string.IsNullOrEmpty(fileOpenDialog))
    {
      inputPath = fileOpenDialog;
      // Setting Text raises TextChanged, which reassigns inputPath and re-evaluates whether Start
      // is enabled.
      InputPathBox.Text = inputPath;
    }
  }

  private void FilterBrowseButton_Click(object sender, EventArgs e)
  {
    string fileOpenDialog = PrideRia.Services.PathUtil.FileOpenDialog(ResourceStrings.GetString(-782363194), ResourceStrings.GetString(-782351591));
    if (!string.IsNullOrEmpty(fileOpenDialog))
    {
      filterPath = fileOpenDialog;
      // Setting Text raises TextChanged, which reassigns filterPath.
      FilterPathBox.Text = filterPath;
    }
  }

  private void FilterPathBox_Enter(object sender, EventArgs e)
  {
    // Selects the whole path on focus, so typing replaces it.
    FilterPathBox.SelectionStart = 0;
    FilterPathBox.SelectionLength = FilterPathBox.Text.Length;
  }

  private void InputPathBox_Enter(object sender, EventArgs e)
  {
    InputPathBox.SelectionStart = 0;
    InputPathBox.SelectionLength = InputPathBox.Text.Length;
  }

  /// <summary>
  /// The input path is not checked here, because Start is enabled only while InputPathBox names an
  /// existing file.
  /// </summary>
  private bool ValidateInput()
  {
    bool result = true;
    if (!string.IsNullOrEmpty(filterPath) && !File.Exists(filterPath))
    {
      ErrorHandler.HandleError(Error.E_MISSING_FILTER);
      result = false;
    }

    return result;
  }

  protected override void Dispose(bool disposing)
  {
      // The tooltip and timer were created with the components container, so disposing it releases
      // them.
      if (disposing && components != null)
          components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Start begins disabled until InputPathBox text names an existing file. If restoring settings in
  /// Load throws, the exception is reported, abortRequested is set and the dialog closes.
  /// </summary>
  private void InitializeComponent()
  {
    components = new Container();
    ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ConvolverDialog));

    PrinterDialog = new PrintDialog();
    HintTips = new ToolTip(components);
    FilterBrowseButton = new Button();
    FilterPathBox = new TextBox();
    InputBrowseButton = new Button();
    InputPathBox = new TextBox();
    ColorPicker = new ColorDialog();
    OptionCheck = new CheckBox();
    FontPicker = new FontDialog();
    SaveDialog = new SaveFileDialog();
    StartButton = new Button();
    HelpButton = new Button();
    AbortButton = new Button();
    OpenDialog = new OpenFileDialog();
    ProgressIndicator = new ProgressBar();
    UpdateTimer = new Timer(components);
    StatusLabel = new Label();
    ContextHelp = new HelpProvider();

    SuspendLayout();

    FilterBrowseButton.BackColor = SystemColors.Control;
    FilterBrowseButton.Cursor = Cursors.Default;
    FilterBrowseButton.FlatStyle = FlatStyle.System;
    FilterBrowseButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Point, 0);
    FilterBrowseButton.ForeColor = SystemColors.ControlText;
    FilterBrowseButton.Location = new System.Drawing.Point(13, 43);
    FilterBrowseButton.Name = ResourceStrings.GetString(-782363176);
    FilterBrowseButton.RightToLeft = RightToLeft.No;
    FilterBrowseButton.Size = new System.Drawing.Size(69, 20);
    FilterBrowseButton.TabIndex = 2;
    FilterBrowseButton.Text = ResourceStrings.GetString(-782361284);
    HintTips.SetToolTip(FilterBrowseButton, ResourceStrings.GetString(-782363160));
    FilterBrowseButton.UseVisualStyleBackColor = false;
    FilterBrowseButton.Click += FilterBrowseButton_Click;

    FilterPathBox.AcceptsReturn = true;
    FilterPathBox.BackColor = SystemColors.Window;
    FilterPathBox.Cursor = Cursors.IBeam;
    FilterPathBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Point, 0);
    FilterPathBox.ForeColor = SystemColors.WindowText;
    FilterPathBox.Location = new System.Drawing.Point(85, 43);
    FilterPathBox.MaxLength = 0;
    FilterPathBox.Name = ResourceStrings.GetString(-782363300);
    FilterPathBox.RightToLeft = RightToLeft.No;
    FilterPathBox.Size = new System.Drawing.Size(367, 20);
    FilterPathBox.TabIndex = 3;
    HintTips.SetToolTip(FilterPathBox, ResourceStrings.GetString(-782363160));
    FilterPathBox.Enter += FilterPathBox_Enter;
    FilterPathBox.TextChanged += (object sender, EventArgs e) =>
    {
      filterPath = FilterPathBox.Text;
    };
    InputBrowseButton.BackColor = SystemColors.Control;
    InputBrowseButton.Cursor = Cursors.Default;
    InputBrowseButton.FlatStyle = FlatStyle.System;
    InputBrowseButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Point, 0);
    InputBrowseButton.ForeColor = SystemColors.ControlText;
    InputBrowseButton.Location = new System.Drawing.Point(13, 15);
    InputBrowseButton.Name = ResourceStrings.GetString(-782363284);
    InputBrowseButton.RightToLeft = RightToLeft.No;
    InputBrowseButton.Size = new System.Drawing.Size(69, 20);
    InputBrowseButton.TabIndex = 0;
    InputBrowseButton.Text = ResourceStrings.GetString(-782363268);
    HintTips.SetToolTip(InputBrowseButton, ResourceStrings.GetString(-782363519));
    InputBrowseButton.UseVisualStyleBackColor = false;
    InputBrowseButton.Click += InputBrowseButton_Click;

    InputPathBox.AcceptsReturn = true;
    InputPathBox.BackColor = SystemColors.Window;
    InputPathBox.Cursor = Cursors.IBeam;
    InputPathBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Point, 0);
    InputPathBox.ForeColor = SystemColors.WindowText;
    InputPathBox.Location = new System.Drawing.Point(85, 15);
    InputPathBox.MaxLength = 0;
    InputPathBox.Name = ResourceStrings.GetString(-782363418);
    InputPathBox.RightToLeft = RightToLeft.No;
    InputPathBox.Size = new System.Drawing.Size(367, 20);
    InputPathBox.TabIndex = 1;
    HintTips.SetToolTip(InputPathBox, ResourceStrings.GetString(-782363519));
    InputPathBox.TextChanged += (object sender, EventArgs e) =>
    {
      inputPath = InputPathBox.Text;
      StartButton.Enabled = File.Exists(InputPathBox.Text);
    };
    InputPathBox.Enter += InputPathBox_Enter;

    OptionCheck.BackColor = SystemColors.Control;
    OptionCheck.Cursor = Cursors.Default;
    OptionCheck.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Point, 0);
    OptionCheck.ForeColor = SystemColors.ControlText;
    OptionCheck.Location = new System.Drawing.Point(85, 71);
    OptionCheck.Name = ResourceStrings.GetString(-782363402);
    OptionCheck.RightToLeft = RightToLeft.No;
    OptionCheck.Size = new System.Drawing.Size(365, 21);
    OptionCheck.TabIndex = 4;
    OptionCheck.Text = ResourceStrings.GetString(-782363642);
    OptionCheck.UseVisualStyleBackColor = false;

    StartButton.BackColor = SystemColors.Control;
    StartButton.Cursor = Cursors.Default;
    StartButton.Enabled = false;
    StartButton.FlatStyle = FlatStyle.System;
    StartButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Point, 0);
    StartButton.ForeColor = SystemColors.ControlText;
    StartButton.Location = new System.Drawing.Point(233, 159);
    StartButton.Name = ResourceStrings.GetString(-782348493);
    StartButton.RightToLeft = RightToLeft.No;
    StartButton.Size = new System.Drawing.Size(69, 25);
    StartButton.TabIndex = 5;
    StartButton.Text = ResourceStrings.GetString(-782348473);
    StartButton.UseVisualStyleBackColor = false;
    StartButton.Click += StartButton_Click;

    HelpButton.BackColor = SystemColors.Control;
    HelpButton.Cursor = Cursors.Default;
    HelpButton.FlatStyle = FlatStyle.System;
    HelpButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Point, 0);
    HelpButton.ForeColor = SystemColors.ControlText;
    HelpButton.Location = new System.Drawing.Point(381, 159);
    HelpButton.Name = ResourceStrings.GetString(-782349004);
    HelpButton.RightToLeft = RightToLeft.No;
    HelpButton.Size = new System.Drawing.Size(69, 25);
    HelpButton.TabIndex = 7;
    HelpButton.Text = ResourceStrings.GetString(-782348986);
    HelpButton.UseVisualStyleBackColor = false;
    HelpButton.Click += HelpButton_Click;

    AbortButton.BackColor = SystemColors.Control;
    AbortButton.Cursor = Cursors.Default;
    AbortButton.DialogResult = DialogResult.Cancel;
    AbortButton.FlatStyle = FlatStyle.System;
    AbortButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Point, 0);
    AbortButton.ForeColor = SystemColors.ControlText;
    AbortButton.Location = new System.Drawing.Point(307, 159);
    AbortButton.Name = ResourceStrings.GetString(-782348982);
    AbortButton.RightToLeft = RightToLeft.No;
    AbortButton.Size = new System.Drawing.Size(69, 25);
    AbortButton.TabIndex = 6;
    AbortButton.Text = ResourceStrings.GetString(-782348966);
    AbortButton.UseVisualStyleBackColor = false;
    AbortButton.Click += AbortButton_Click;

    ProgressIndicator.Location = new System.Drawing.Point(11, 123);
    ProgressIndicator.Name = ResourceStrings.GetString(-782363618);
    ProgressIndicator.Size = new System.Drawing.Size(441, 21);
    ProgressIndicator.TabIndex = 18;

    StatusLabel.BackColor = SystemColors.Control;
    StatusLabel.Cursor = Cursors.Default;
    StatusLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 9.75f, System.Drawing.FontStyle.Bold,
        System.Drawing.GraphicsUnit.Point, 0);
    StatusLabel.ForeColor = SystemColors.ControlText;
    StatusLabel.Location = new System.Drawing.Point(11, 103);
    StatusLabel.Name = ResourceStrings.GetString(-782351819);
    StatusLabel.RightToLeft = RightToLeft.No;
    StatusLabel.Size = new System.Drawing.Size(441, 17);
    StatusLabel.TabIndex = 19;
    StatusLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
    ContextHelp.HelpNamespace = ResourceStrings.GetString(-782348361);

    AcceptButton = StartButton;
    AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
    AutoScaleMode = AutoScaleMode.Font;
    CancelButton = AbortButton;
    ClientSize = new System.Drawing.Size(463, 199);
    Controls.Add(OptionCheck);
    Controls.Add(FilterBrowseButton);
    Controls.Add(FilterPathBox);
    Controls.Add(InputBrowseButton);
    Controls.Add(InputPathBox);
    Controls.Add(StartButton);
    Controls.Add(HelpButton);
    Controls.Add(AbortButton);
    Controls.Add(ProgressIndicator);
    Controls.Add(StatusLabel);
    FormBorderStyle = FormBorderStyle.FixedDialog;
    ContextHelp.SetHelpKeyword(this, ResourceStrings.GetString(-782363601));
    ContextHelp.SetHelpNavigator(this, HelpNavigator.Topic);
    Icon = (System.Drawing.Icon)componentResourceManager.GetObject(ResourceStrings.GetString(-782348694));
    MaximizeBox = false;
    MinimizeBox = false;
    Name = ResourceStrings.GetString(-782363570);
    ContextHelp.SetShowHelp(this, true);
    ShowInTaskbar = false;
    StartPosition = FormStartPosition.CenterParent;
    Text = ResourceStrings.GetString(-782363556);
    FormClosing += (object sender, FormClosingEventArgs e) =>
    {
      if (isRunning)
      {
        abortRequested = true;
        e.Cancel = true;
      }
    };
    FormClosed += OnFormClosed;
    Load += (object sender, System.EventArgs e) =>
    {
      try
      {
        abortRequested = false;
        isRunning = false;
        inputPath = PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782363016), string.Empty);
        OptionCheck.CheckState = (System.Windows.Forms.CheckState)PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782363246), 1);
        filterPath = PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782363220), string.Empty);

        InputPathBox.Text = inputPath;
        FilterPathBox.Text = filterPath;
      }
      catch (System.Exception ex)
      {
        abortRequested = true;
        PrideRia.Services.ExceptionHandler.HandleException(ex);
        Close();
      }
    };
    ResumeLayout(false);
    PerformLayout();
  }
}
