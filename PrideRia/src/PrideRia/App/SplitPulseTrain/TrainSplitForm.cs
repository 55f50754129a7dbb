/*
 * Dialog that lets the user set a non-negative distance and a save-project flag, then splits the
 * pulse train of the given wave. The constructor builds the controls, wraps the wave in a
 * TrainSplitter and copies its SRDistance and HasProject into the text box and check box. The
 * check box writes HasProject back on every change, while the text box writes SRDistance only
 * after its Validating step accepts the text. OK then saves the settings and runs the split on
 * that same splitter.
 */
using PrideRia.App.SplitPulseTrain;
using PrideRia.Domain;
using PrideRia.Services;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace PrideRia.App.SplitPulseTrain
{
	/// <summary>
	/// パルス列分割ダイアログのForm クラスの定義
	/// </summary>
	internal sealed class TrainSplitForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the values the controls edit; it is created in the constructor and every handler
		/// after that uses it.
		/// </summary>
		private TrainSplitter TrainSplitter;
		// 注意: 以下のプロシージャはデザイナで必要です。
		// Windows フォーム デザイナを使用して変更してください。  
		// コード エディタを使って変更しないでください。
		#region " Windows フォーム デザイナで生成されたコード "

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label Label_Distance;
		private System.Windows.Forms.TextBox TextBox_Distance;
		private System.Windows.Forms.Button Button_OK;
		private System.Windows.Forms.Button Button_Cancel;
		private System.Windows.Forms.Button Button_Help;
		private System.Windows.Forms.CheckBox Check_SaveProject;
		private System.Windows.Forms.Label Label_Unit;
		private System.Windows.Forms.ErrorProvider ErrorProvider_Form;
		private System.Windows.Forms.HelpProvider HelpProvider;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrainSplitForm));
			this.Label_Distance = new System.Windows.Forms.Label();
			this.TextBox_Distance = new System.Windows.Forms.TextBox();
			this.Button_OK = new System.Windows.Forms.Button();
			this.Button_Cancel = new System.Windows.Forms.Button();
			this.Button_Help = new System.Windows.Forms.Button();
			this.Check_SaveProject = new System.Windows.Forms.CheckBox();
			this.Label_Unit = new System.Windows.Forms.Label();
			this.ErrorProvider_Form = new System.Windows.Forms.ErrorProvider(this.components);
			this.HelpProvider = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider_Form)).BeginInit();
			this.SuspendLayout();
			// 
			// Label_Distance
			// 
			this.Label_Distance.AutoSize = true;
			this.Label_Distance.Location = new System.Drawing.Point(12, 15);
			this.Label_Distance.Name = ResourceStrings.GetString(-782324240);
			this.Label_Distance.Size = new System.Drawing.Size(133, 13);
			this.Label_Distance.TabIndex = 0;
			this.Label_Distance.Text = ResourceStrings.GetString(-782324466);
			// 
			// TextBox_Distance
			// 
			this.TextBox_Distance.Location = new System.Drawing.Point(151, 12);
			this.TextBox_Distance.Name = ResourceStrings.GetString(-782324434);
			this.TextBox_Distance.Size = new System.Drawing.Size(50, 20);
			this.TextBox_Distance.TabIndex = 0;
			this.TextBox_Distance.Enter += new System.EventHandler(this.TextBox_Click);
			this.TextBox_Distance.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_MinDiameter_Validating);
			this.TextBox_Distance.Validated += new System.EventHandler(this.Control_Validated);
			// 
			// Button_OK
			// 
			this.Button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Button_OK.Location = new System.Drawing.Point(14, 74);
			this.Button_OK.Name = ResourceStrings.GetString(-782344450);
			this.Button_OK.Size = new System.Drawing.Size(75, 23);
			this.Button_OK.TabIndex = 2;
			this.Button_OK.Text = ResourceStrings.GetString(-782348473);
			this.Button_OK.UseVisualStyleBackColor = true;
			this.Button_OK.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// Button_Cancel
			// 
			this.Button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Button_Cancel.Location = new System.Drawing.Point(95, 74);
			this.Button_Cancel.Name = ResourceStrings.GetString(-782348982);
			this.Button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.Button_Cancel.TabIndex = 3;
			this.Button_Cancel.Text = ResourceStrings.GetString(-782348966);
			this.Button_Cancel.UseVisualStyleBackColor = true;
			this.Button_Cancel.Click += new System.EventHandler(this.Cancel_Button_Click);
			// 
			// Button_Help
			// 
			this.Button_Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Button_Help.Location = new System.Drawing.Point(176, 74);
			this.Button_Help.Name = ResourceStrings.GetString(-782349004);
			this.Button_Help.Size = new System.Drawing.Size(75, 23);
			this.Button_Help.TabIndex = 4;
			this.Button_Help.Text = ResourceStrings.GetString(-782348986);
			this.Button_Help.UseVisualStyleBackColor = true;
			this.Button_Help.Click += new System.EventHandler(this.Help_Button_Click);
			// 
			// Check_SaveProject
			// 
			this.Check_SaveProject.AutoSize = true;
			this.Check_SaveProject.Location = new System.Drawing.Point(73, 38);
			this.Check_SaveProject.Name = ResourceStrings.GetString(-782331238);
			this.Check_SaveProject.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.Check_SaveProject.Size = new System.Drawing.Size(92, 17);
			this.Check_SaveProject.TabIndex = 1;
			this.Check_SaveProject.Text = ResourceStrings.GetString(-782324422);
			this.Check_SaveProject.UseVisualStyleBackColor = true;
			this.Check_SaveProject.CheckedChanged += new System.EventHandler(this.Check_SaveProject_CheckedChanged);
			// 
			// Label_Unit
			// 
			this.Label_Unit.AutoSize = true;
			this.Label_Unit.Location = new System.Drawing.Point(207, 15);
			this.Label_Unit.Name = ResourceStrings.GetString(-782329437);
			this.Label_Unit.Size = new System.Drawing.Size(21, 13);
			this.Label_Unit.TabIndex = 9;
			this.Label_Unit.Text = ResourceStrings.GetString(-782324393);
			// 
			// ErrorProvider_Form
			// 
			this.ErrorProvider_Form.ContainerControl = this;
			// 
			// HelpProvider
			// 
			this.HelpProvider.HelpNamespace = ResourceStrings.GetString(-782344702);
			// 
			// TrainSplitForm
			// 
			this.AcceptButton = this.Button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.Button_Cancel;
			this.ClientSize = new System.Drawing.Size(263, 109);
			this.Controls.Add(this.Label_Unit);
			this.Controls.Add(this.Check_SaveProject);
			this.Controls.Add(this.Button_Help);
			this.Controls.Add(this.Button_Cancel);
			this.Controls.Add(this.Button_OK);
			this.Controls.Add(this.TextBox_Distance);
			this.Controls.Add(this.Label_Distance);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782324387));
			this.HelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.GetString(-782348694))));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = ResourceStrings.GetString(-782324606);
			this.HelpProvider.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = ResourceStrings.GetString(-782324592);
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider_Form)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		internal TrainSplitForm(clsWave pvwwave)
		{
			InitializeComponent();
			// Must come after InitializeComponent and before MakeDialog, which reads this
			// splitter's values into the controls.
			TrainSplitter = new TrainSplitter(pvwwave);
			MakeDialog();
		}

		/// <summary>
		/// ダイアログの表示
		/// </summary>
		private void MakeDialog()
		{
			TextBox_Distance.Text = TrainSplitter.SRDistance.ToString();
			Check_SaveProject.Checked = TrainSplitter.HasProject;
		}

		private void Cancel_Button_Click(object sender, System.EventArgs e)
		{
			// ダイアログ ボックスのキャンセル時の挙動
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		private void Help_Button_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, HelpProvider.GetHelpKeyword(this));
		}

		private void Check_SaveProject_CheckedChanged(object sender, EventArgs e)
		{
			TrainSplitter.HasProject = Check_SaveProject.Checked;
		}

		private void TextBox_Click(object sender, System.EventArgs e)
		{
			TextBox ObjctNow = (TextBox)sender;
			ObjctNow.SelectAll();
		}

		private void Control_Validated(object sender, System.EventArgs e)
		{
			Control objctNow = (Control)sender;
			// Clears the error icon once the control has passed validation.
			ErrorProvider_Form.SetError(objctNow, string.Empty);
		}

		/// <summary>
		/// Identification of the OK button.
		/// </summary>
		private void OK_Button_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The controls are locked while the split runs and are not re-enabled, since the
				// finally block closes the dialog.
				Button_OK.Enabled = false;
				Button_Cancel.Enabled = false;
				TextBox_Distance.Enabled = false;
				Check_SaveProject.Enabled = false;

				TrainSplitter.SaveSettings();
				TrainSplitter.SplitPulseTrain();       // 実行ボタン
			}
			catch (System.Exception exc)
			{
				ExceptionHandler.HandleException(exc);
			}
			finally
			{
				// ダイアログ ボックスのOKボタンが押された時の挙動
				this.DialogResult = DialogResult.OK;
				// Runs even when saving or splitting threw, so the dialog returns OK after the
				// exception handler has reported the error.
				this.Close();
			}
		}

		private bool ValidateTextBox(TextBox pvotextbox, ref float returnvalue, Func<float, bool> validator, string pvswarning, CancelEventArgs e)
		{
			// Starts as rejected so that any parse or rule failure keeps focus in the box; for
			// example "-1" parses but fails f >= 0, so the warning is shown.
			e.Cancel = true;
			float fltvalue;
			if (float.TryParse(pvotextbox.Text, out fltvalue) && validator(fltvalue))
			{
				returnvalue = fltvalue;
				e.Cancel = false;
			}
			if (e.Cancel) ErrorProvider_Form.SetError(pvotextbox, pvswarning);
			return !e.Cancel;
		}

		private void TextBox_MinDiameter_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Seeded with the current distance so that a rejected entry writes the old value
				// back, leaving SRDistance unchanged.
				float fltvalue = TrainSplitter.SRDistance;
				ValidateTextBox(TextBox_Distance, ref fltvalue, f => f >= 0, Resources2.StringResource429(), e);
				TrainSplitter.SRDistance = fltvalue;
			}
			catch (System.Exception exc)
			{
				ExceptionHandler.HandleException(exc);
			}
		}
	}
}
