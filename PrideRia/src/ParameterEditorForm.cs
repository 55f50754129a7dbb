/*
 * Edits the program's parameter settings in a dialog. On Shown it copies the values from the
 * Settings singleton into private fields, fills the speech and weighting lists, builds the
 * parameter tree and loads each node's checked state, decimals and notation. Selecting a tree node
 * calls DisplayParams, which fills the decimals row and hands over to ShowParamDetails to reveal
 * the panel and fields for that parameter. Validating handlers parse each box, store the result in
 * its field at once, report bad input through ErrorNotifier and redraw the page. Only the Save
 * button's handler writes the fields and node states back and saves; the Close button writes
 * nothing.
 */
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using static PrideRia.Domain.Parameters.SpeechSpectrum;
using static PrideRia.Domain.Parameters.SpeechWeighting;
using PrideRia.Services;
using PrideRia.Services.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The private fields act as a working copy of the settings. The tree's selected node decides which
/// parameter the shared controls (ValueBox, SecondValueBox, the combo boxes and the check boxes)
/// edit at any moment.
/// </summary>
internal sealed class ParameterEditorForm : Form
{

	internal ParameterEditorForm()
	{
		//This call is required by the Windows Form Designer.
		InitializeComponent();
	}

	//Form overrides dispose to clean up the component list.
	protected override void Dispose(bool disposing)
	{
		// Designer components are released only on the Dispose() path, where disposing is true;
		// the finalizer path skips them.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	//Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;
	internal Label UnitsLabel;
	internal ToolTip HelpToolTip;
	internal Label ValueLabel;
	internal OpenFileDialog OpenDialog;
	internal Label NameLabel;
	internal GroupBox TaperGroup;
	internal Label TaperLabel;
	internal TextBox TaperWidthBox;
	internal Label CaptionLabel;
	internal Panel ValuePanel;
	internal TextBox ValueTextBox;
	internal SaveFileDialog SaveDialog;
	internal Button CloseButton;
	internal FontDialog FontPicker;
	/// <summary>
	/// The new modifier hides the Form's own HelpButton property, so inside this class HelpButton
	/// means this button.
	/// </summary>
	internal new Button HelpButton;
	internal HelpProvider HelpProvider1;
	internal PrintDialog PrintSetup;
	internal Button SaveButton;
	internal ColorDialog ColorPicker;
	/// <summary>
	/// Each node's Name has a prefix character at index 0 followed by a number. The number is a
	/// ParamClass for group nodes, whose names start with the class prefix from ResourceStrings,
	/// and a ParamType for parameter nodes.
	/// </summary>
	internal TreeView ParamTree;
	internal Label TreeLabel;
	/// <summary>
	/// When checked, the denominator upper limit is hidden and saved to Settings negated.
	/// </summary>
	internal CheckBox DenNegativeCheck;
	/// <summary>
	/// When checked, the numerator upper limit is hidden and saved to Settings negated.
	/// </summary>
	internal CheckBox NumNegativeCheck;
	internal TextBox NumHiBox;
	internal GroupBox DetailGroup;
	internal Panel ErPanel;
	internal TextBox DenLoBox;
	internal TextBox DenHiBox;
	internal TextBox NumLoBox;
	internal ErrorProvider ErrorNotifier;
	internal Panel SpectrumPanel;
	private Label lblResponse;
	private ComboBox cmbResponse;
	private Label lblFunction;
	private ComboBox cmbFunction;
	internal TextBox LnxOrderBox;
	internal Label OrderLabel;
	internal Panel SpeechPanel;
	private Label lblRiSpeech;
	private ComboBox cmbRiSpeech;
	private CheckBox chkRiMTIHearingThreshold;
	private CheckBox chkRiMTIAuditoryMasking;
	private Label lblRiStiWeighting;
	private ComboBox cmbRiStititWeighting;
	internal Panel RiPanel;
	private RadioButton radRI;
	private RadioButton radRi2016;
	internal Panel NumericPanel;
	internal TextBox ExtraValueBox;
	internal Label ExtraUnitLabel;
	internal Label ExtraLabel;
	internal TextBox SecondValueBox;
	internal Label SecondUnitLabel;
	internal Label SecondLabel;
	internal TextBox ValueBox;
	internal Label ValueUnitLabel;
	internal Label ValueCaptionLabel;
	private CheckBox chkScientific;
	private CheckBox chkRiMTINoNoise;

	//Private declarations
	private short nCx;
	/// <summary>
	/// Working copies of the settings, loaded in ParameterEditorForm_Shown and written back only by
	/// btnDefaults_Click. The validating handlers store a parsed value before checking it, so a
	/// value that is then flagged still sits in its field.
	/// </summary>
	private short nDx;
	/// <summary>
	/// The four ER limits are held as absolute values; the sign of the two upper limits is carried
	/// by NumNegativeCheck and DenNegativeCheck.
	/// </summary>
	private short nEr_Numerator_Lo;
	private short nEr_Numerator_Hi;
	private short nEr_Denominator_Lo;
	private short nEr_Denominator_Hi;
	private short nIACC;
	private short nTx;
	/// <summary>
	/// The Txy start and end must both be zero or below, with the start strictly above the end.
	/// Start -5 and end -25 pass; start -25 with end -5 is flagged on whichever box is being left.
	/// </summary>
	private float txyStart;
	private float nTxyEnd;
	/// <summary>
	/// The lower limit may not exceed the upper one; each limit's handler compares it with the
	/// other.
	/// </summary>
	private short nSTiLower;
	private short nSTiUpper;
	/// <summary>
	/// ECtau is held at one thousandth of the entered number: 50 typed in the second box is stored
	/// as 0.05 and shown again as 50.
	/// </summary>
	private float nECexp;
	private float nECtau;
	/// <summary>
	/// Like ECtau, both Gxy limits are held at one thousandth of what the boxes show: 250 typed is
	/// stored as 0.25.
	/// </summary>
	private float nGxyLo;
	private float nGxyHi;
	/// <summary>
	/// Whole number taken from a float parse, so the fraction is cut off.
	/// </summary>
	private short nTaper;
	/// <summary>
	/// Level specs as strings. Character 0 is the function letter that SelectFunction maps to
	/// cmbFunction, and character 1 is the response letter for SelectResponse. m_fFunc also carries
	/// the order number from index 2 on, for example "AF10".
	/// </summary>
	private string m_fMin;
	private string m_fMax;
	private string m_fPeak;
	private string m_fFunc;
	/// <summary>
	/// One speech spectrum per parameter. cmbRiSpeech is shared, and
	/// cmbSpeechSpectrum_SelectedIndexChanged picks the field by the selected parameter.
	/// </summary>
	private SpeechType m_SrcSpectrumSpeech;
	private SpeechType m_EstimatedSpeechSpectrumType;
	private SpeechType m_SrcSpectrumRi;
	private SpeechType m_SrcSpectrumSti;
	private SpeechType m_SpectrumSrcSii;
	private WeightingType m_StiWeighting;
	/// <summary>
	/// The STI and MTI pairs share three check boxes. Each box's handler writes the MTI field when
	/// PAR_MTI is selected and the STI field otherwise.
	/// </summary>
	private bool m_fSTI_AuditoryMask;
	private bool m_fSTI_HearingThreshold;
	private bool m_fSTI_NoNoise;
	private bool m_fMTI_AuditoryMask;
	private bool m_fMTI_HearingThreshold;
	private bool m_fMTI_NoNoise;
	private bool m_fRi2016;
	/// <summary>
	/// Both are parsed as floats and must not be negative.
	/// </summary>
	private float m_IrStartLevel;
	private float m_MinSrDist;
	/// <summary>
	/// Per-parameter decimal counts, indexed by the integer value of a ParamType. They are filled
	/// by LoadNodeSettings, changed through ValueTextBox within 0 to 10, and saved per node by
	/// btnDefaults_Click.
	/// </summary>
	private short[] nDecimals = new short[111];
	/// <summary>
	/// Per-parameter scientific-notation flags, indexed and loaded and saved the same way as
	/// nDecimals.
	/// </summary>
	private bool[] nScientific = new bool[111];

	/// <summary>
	/// Opens help at the topic keyword that InitializeComponent registers for the form with
	/// HelpProvider1.
	/// </summary>
	private void btnAbout_Click(object eventSender, EventArgs eventArgs)
	{
		Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, HelpProvider1.GetHelpKeyword(this));
	}

	/// <summary>
	/// AfterSelect handler; redraws the detail pane for the newly selected node.
	/// </summary>
	private void SelectParams_Reacting(object sender, TreeViewEventArgs e)
	{
		DisplayParams(e.Node);
	}

	/// <summary>
	/// Only hides the box. The value stays in nEr_Denominator_Hi, ErDenLo_Validating then skips its
	/// comparison with it, and btnDefaults_Click saves it negated.
	/// </summary>
	private void chkExpLowStart_CheckStateChanged(object eventSender, EventArgs eventArgs)
	{
		DenHiBox.Visible = !DenNegativeCheck.Checked;
	}

	/// <summary>
	/// Same for the numerator: hides the upper box while ErNumLo_Validating skips its comparison,
	/// and the value is saved negated.
	/// </summary>
	private void chkExpHighStart_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		NumHiBox.Visible = !NumNegativeCheck.Checked;
	}

	/// <summary>
	/// Enter handler shared by every value box. It selects the whole text so that typing replaces
	/// it.
	/// </summary>
	private void ParamValue_GotFocus(object eventSender, EventArgs eventArgs)
	{
		var fldBox = (TextBox)eventSender;
		fldBox.SelectionStart = 0;
		fldBox.SelectionLength = fldBox.Text.Length;
	}

	/// <summary>
	/// Validated only follows a Validating that was not cancelled, so this clears the error mark
	/// once the box holds acceptable input.
	/// </summary>
	private void ParamValue_Validated(object eventSender, EventArgs eventArgs)
	{
		ErrorNotifier.SetError((Control)eventSender, string.Empty);
	}

	/// <summary>
	/// ValueTextBox holds the decimal count of the selected parameter, not a value. Text that is
	/// not numeric, or a group node being selected, leaves everything as it is with no error shown.
	/// </summary>
	private void ParamValue_Validating(object eventSender, CancelEventArgs eventArgs)
	{
		try
		{
			ParamType selectedParameter = GetSelectedParam();
			if (selectedParameter != ParamType.PAR_NONE && ValueTextBox.Text.IsNumeric())
			{
				// The current count is the parser's fallback. 3 is stored; 12 or -1 cancels,
				// keeping focus in the box with an error, and leaves the stored count unchanged.
				short userDecimals = InputParser.UIParseShort(ValueTextBox.Text, nDecimals[(int)selectedParameter]);
				if (userDecimals >= 0 && userDecimals <= 10)
				{
					nDecimals[(int)selectedParameter] = userDecimals;
				}
				else
				{
					eventArgs.Cancel = true;
					ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource254());
				}
				// The redraw rebuilds the units sample from the new count and writes the stored
				// count back into ValueTextBox.
				RedisplaySelectedParam();
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>
	/// Handles ValueBox, the first numeric field, whose meaning depends on the selected parameter.
	/// Text that is not numeric is refused and focus stays in the box. After each branch the page
	/// is redrawn, so the tree label follows the new value.
	/// </summary>
	private void FailsafeValue_Validating(object eventSender, CancelEventArgs eventArgs)
	{
		try
		{
			ParamType selectedParameter = GetSelectedParam();
			if (selectedParameter != ParamType.PAR_NONE)
			{
				if (ValueBox.Text.IsNumeric())
				{
					// Parsed as a whole number. Txy, the start level and the distance are parsed
					// again below as floats, because they may have fractions.
					short newVal = InputParser.UIParseShort(ValueBox.Text, 0);
					switch (selectedParameter)
					{
						// Stores first, then rejects negatives; the same pattern repeats for Dx,
						// Tx and IACC.
						case ParamType.PAR_CX:
							{
								// Update the global
								nCx = newVal;
								if (newVal < 0)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
								}
								break;
							}

						case ParamType.PAR_DX:
							{
								nDx = newVal;
								if (newVal < 0)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
								}
								break;
							}

						case ParamType.PAR_TX:
							{
								nTx = newVal;
								if (newVal < 0)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
								}
								break;
							}

						// Both checks can fire. ErrorProvider keeps one message per control, so
						// the later message replaces the earlier one.
						case ParamType.PAR_TXY:
							{
								txyStart = InputParser.UIParseFloat(ValueBox.Text, Settings.Instance().TxyStart);
								if (txyStart > 0.0f)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource434());
								}
								if (txyStart <= nTxyEnd)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource455());
								}
								break;
							}

						// Early and late IACC share the one interval nIACC, so editing either one
						// changes both tree labels.
						case ParamType.PAR_IACCE:
						case ParamType.PAR_IACCL:
							{
								nIACC = newVal;
								if (newVal < 0)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
								}
								break;
							}

						// The lower limit is checked against the current upper limit. The message
						// joins a resource text with the upper value between two resource pieces.
						case ParamType.PAR_STUSER:
							{
								nSTiLower = newVal;
								if (newVal < 0)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
								}
								if (nSTiLower > nSTiUpper)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource427() + ResourceStrings.GetString(-782327912) + nSTiUpper.ToString() + ResourceStrings.GetString(-782358632));
								}
								break;
							}

						case ParamType.PAR_EC_U:
							{
								// Takes the whole-number parse and widens it to float.
								nECexp = newVal;
								if (newVal < 0)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
								}
								break;
							}

						case ParamType.PAR_GXY:
							{
								// The typed value is divided by 1000 before the comparison with
								// nGxyHi, and the message shows nGxyHi multiplied back by 1000.
								nGxyLo = newVal / 1000f;
								if (newVal < 0)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
								}
								if (nGxyLo > nGxyHi)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource427() + ResourceStrings.GetString(-782327912) + (nGxyHi * 1000f).ToString() + ResourceStrings.GetString(-782358632));
								}
								break;
							}

						case ParamType.PAR_IRSTART:
							{
								// Float parse with the current level as fallback, so fractions are
								// kept.
								m_IrStartLevel = InputParser.UIParseFloat(ValueBox.Text, m_IrStartLevel);
								if (m_IrStartLevel < 0f)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
								}
								break;
							}

						case ParamType.PAR_SRDIST:
							{
								// Float parse with the current distance as fallback.
								m_MinSrDist = InputParser.UIParseFloat(ValueBox.Text, m_MinSrDist);
								if (m_MinSrDist < 0f)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
								}
								break;
							}
					}
					RedisplaySelectedParam();
				}
				else
				{
					eventArgs.Cancel = true;
					ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource323());
				}
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	//Validating event for the second value field
	private void txtRangeLo_Validating(object eventSender, CancelEventArgs eventArgs)
	{
		try
		{
			ParamType selectedParameter = GetSelectedParam();
			if (selectedParameter != ParamType.PAR_NONE)
			{
				if (SecondValueBox.Text.IsNumeric())
				{
					short value = InputParser.UIParseShort(SecondValueBox.Text, 0);
					switch (selectedParameter)
					{
						case ParamType.PAR_TXY:
							{
								// The end gets its own float parse, with the saved TxyEnd as
								// fallback. It runs the same start-above-end test as the start
								// box, with its own message.
								nTxyEnd = InputParser.UIParseFloat(SecondValueBox.Text, Settings.Instance().TxyEnd);
								if (nTxyEnd > 0.0f)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource434());
								}
								if (txyStart <= nTxyEnd)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource454());
								}
								break;
							}

						case ParamType.PAR_STUSER:
							{
								// Mirror of the lower-limit branch: stores, rejects negatives,
								// then requires the lower limit not to exceed the upper.
								nSTiUpper = value;
								if (value < 0)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
								}
								if (nSTiLower > nSTiUpper)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource301() + ResourceStrings.GetString(-782327912) + nSTiLower.ToString() + ResourceStrings.GetString(-782358632));
								}
								break;
							}

						case ParamType.PAR_EC_U:
							{
								// Scaled down by 1000: 80 typed becomes 0.08.
								nECtau = value / 1000f;
								if (value < 0)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
								}
								break;
							}

						case ParamType.PAR_GXY:
							{
								// Scaled down by 1000 and compared with the lower limit, which the
								// message shows multiplied back by 1000.
								nGxyHi = value / 1000f;
								if (value < 0)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
								}
								if (nGxyLo > nGxyHi)
								{
									eventArgs.Cancel = true;
									ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource301() + ResourceStrings.GetString(-782327912) + (nGxyLo * 1000f).ToString() + ResourceStrings.GetString(-782358632));
								}
								break;
							}
					}
					RedisplaySelectedParam();
				}
				else
				{
					eventArgs.Cancel = true;
					ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource323());
				}
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	//Validating event for the crossfade width
	private void TaperWidth_Validating(object sender, CancelEventArgs e)
	{
		try
		{
			if (TaperWidthBox.Text.IsNumeric())
			{
				float value = InputParser.UIParseFloat(TaperWidthBox.Text, 0f);
				if (value >= 0f)
				{
					nTaper = (short)value;
				}
				else
				{
					e.Cancel = true;
					ErrorNotifier.SetError((Control)sender, Resources2.StringResource432());
				}
				RedisplaySelectedParam();
			}
			else
			{
				e.Cancel = true;
				ErrorNotifier.SetError((Control)sender, Resources2.StringResource323());
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	//Validating event for the ER numerator upper limit
	private void ErValue_Validating(object sender, CancelEventArgs e)
	{
		try
		{
			if (NumHiBox.Text.IsNumeric())
			{
				// The current upper limit is the fallback. Negatives are refused because the sign
				// is carried by NumNegativeCheck.
				short value = InputParser.UIParseShort(NumHiBox.Text, nEr_Numerator_Hi);
				if (value >= 0)
				{
					// Update the global
					nEr_Numerator_Hi = value;
					// Upper below lower is flagged, and the message includes the lower limit.
					if (nEr_Numerator_Hi < nEr_Numerator_Lo)
					{
						e.Cancel = true;
						ErrorNotifier.SetError((Control)sender, Resources2.StringResource435() + ResourceStrings.GetString(-782327912) + nEr_Numerator_Lo.ToString() + ResourceStrings.GetString(-782358632));
					}
				}
				else
				{
					e.Cancel = true;
					ErrorNotifier.SetError((Control)sender, Resources2.StringResource432());
				}
				RedisplaySelectedParam();
			}
			else
			{
				e.Cancel = true;
				ErrorNotifier.SetError((Control)sender, Resources2.StringResource323());
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	//Validating event for the ER numerator lower limit
	private void ErNumLo_Validating(object eventSender, CancelEventArgs eventArgs)
	{
		try
		{
			if (NumLoBox.Text.IsNumeric())
			{
				short value = InputParser.UIParseShort(NumLoBox.Text, nEr_Numerator_Lo);
				if (value >= 0)
				{
					// Update the global
					nEr_Numerator_Lo = value;
					// While the negative option is checked the upper box is hidden, so the lower
					// limit is not compared with it.
					if (!NumNegativeCheck.Checked && nEr_Numerator_Hi < nEr_Numerator_Lo)
					{
						eventArgs.Cancel = true;
						ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource435() + ResourceStrings.GetString(-782327912) + nEr_Numerator_Hi.ToString() + ResourceStrings.GetString(-782358632));
					}
				}
				else
				{
					eventArgs.Cancel = true;
					ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
				}
				RedisplaySelectedParam();
			}
			else
			{
				eventArgs.Cancel = true;
				ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource323());
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	//Validating event for the ER denominator upper limit
	private void ErDenValue_Validating(object eventSender, CancelEventArgs eventArgs)
	{
		try
		{
			if (DenHiBox.Text.IsNumeric())
			{
				// Same rules as the numerator upper limit, using the denominator fields.
				short value = InputParser.UIParseShort(DenHiBox.Text, nEr_Denominator_Hi);
				if (value >= 0)
				{
					// Update the global
					nEr_Denominator_Hi = value;
					if (nEr_Denominator_Hi < nEr_Denominator_Lo)
					{
						eventArgs.Cancel = true;
						ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource435() + ResourceStrings.GetString(-782327912) + nEr_Denominator_Lo.ToString() + ResourceStrings.GetString(-782358632));
					}
				}
				else
				{
					eventArgs.Cancel = true;
					ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
				}
				RedisplaySelectedParam();
			}
			else
			{
				eventArgs.Cancel = true;
				ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource323());
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	//Validating event for the ER denominator lower limit
	private void ErDenLo_Validating(object eventSender, CancelEventArgs eventArgs)
	{
		try
		{
			if (DenLoBox.Text.IsNumeric())
			{
				short value = InputParser.UIParseShort(DenLoBox.Text, nEr_Denominator_Lo);
				if (value >= 0)
				{
					nEr_Denominator_Lo = value;
					// While DenNegativeCheck is checked, the lower limit is not compared with the
					// hidden upper limit.
					if (!DenNegativeCheck.Checked && nEr_Denominator_Hi < nEr_Denominator_Lo)
					{
						eventArgs.Cancel = true;
						ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource435() + ResourceStrings.GetString(-782327912) + nEr_Denominator_Hi.ToString() + ResourceStrings.GetString(-782358632));
					}
				}
				else
				{
					eventArgs.Cancel = true;
					ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource432());
				}
				RedisplaySelectedParam();
			}
			else
			{
				eventArgs.Cancel = true;
				ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource323());
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>
	/// Order of the Lnx level, accepted from 0 to 100.
	/// </summary>
	private void txtLnxUnit_Validating(object eventSender, CancelEventArgs eventArgs)
	{
		try
		{
			if (LnxOrderBox.Text.IsNumeric())
			{
				int userSelection = int.Parse(LnxOrderBox.Text);
				if (userSelection < 0 || userSelection > 100)
				{
					eventArgs.Cancel = true;
					ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource433());
				}
				else
				{
					// Keeps the function and response letters and replaces the order: "AF10" with
					// 5 typed becomes "AF5".
					m_fFunc = m_fFunc.Substring(0, 2) + userSelection.ToString();
				}
				// Writes the parsed number back, so 007 shows as 7. An out-of-range number is
				// shown too but not stored.
				LnxOrderBox.Text = userSelection.ToString();
			}
			else
			{
				eventArgs.Cancel = true;
				ErrorNotifier.SetError((Control)eventSender, Resources2.StringResource323());
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>
	/// Takes the first character of the chosen item's text as the new function letter. Index 0 uses
	/// a fixed resource string instead.
	/// </summary>
	private void cmbFunction_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
	{
		try
		{
			ParamType selectedParameter = GetSelectedParam();
			if (selectedParameter != ParamType.PAR_NONE)
			{
				var newSelection = cmbFunction.SelectedItem.ToString().Substring(0, 1);
				if (cmbFunction.SelectedIndex == 0)
				{
					newSelection = ResourceStrings.GetString(-782344966);
				}
				switch (selectedParameter)
				{
					case ParamType.PAR_LMIN:
						{
							// The response letter at index 1 is kept: "AF" with an item whose text
							// begins with C becomes "CF".
							m_fMin = newSelection + m_fMin[1].ToString();
							break;
						}

					case ParamType.PAR_LMAX:
						{
							m_fMax = newSelection + m_fMax[1].ToString();
							break;
						}

					case ParamType.PAR_LPEAK:
						{
							// The peak spec takes only the function letter, followed by the same
							// fixed resource string as index 0.
							m_fPeak = newSelection + ResourceStrings.GetString(-782344966);
							break;
						}

					case ParamType.PAR_LNX:
						{
							// Everything after the function letter is kept, so the response and
							// order survive.
							m_fFunc = newSelection + m_fFunc.Substring(1);
							break;
						}
				}
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>
	/// Reads the selected node directly and replaces the response letter at index 1 of the spec.
	/// </summary>
	private void cmbResponse_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
	{
		try
		{
			TreeNode chosenNode = ParamTree.SelectedNode;
			short nodeIndex = short.Parse(chosenNode.Name.Substring(1));
			if (!chosenNode.Name.StartsWith(ResourceStrings.GetString(-782355459)))
			{
				string newSelection = cmbResponse.SelectedItem.ToString().Substring(0, 1);
				switch ((ParamType)nodeIndex)
				{
					case ParamType.PAR_LMIN:
						{
							m_fMin = m_fMin[0].ToString() + newSelection;
							break;
						}

					case ParamType.PAR_LMAX:
						{
							m_fMax = m_fMax[0].ToString() + newSelection;
							break;
						}

					case ParamType.PAR_LNX:
						{
							// Function letter kept, response replaced, order kept: "AF10" with S
							// chosen becomes "AS10".
							m_fFunc = m_fFunc[0].ToString() + newSelection + m_fFunc.Substring(2);
							break;
						}
				}
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>
	/// ShowParamDetails sets Checked from the field of the newly selected parameter. Any change
	/// event that raises writes the same value back, because the selection has already moved.
	/// </summary>
	private void chkHearingThreshold_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		bool isMti = GetSelectedParam() == ParamType.PAR_MTI;
		if (isMti)
		{
			m_fMTI_HearingThreshold = chkRiMTIHearingThreshold.Checked;
		}
		else
		{
			m_fSTI_HearingThreshold = chkRiMTIHearingThreshold.Checked;
		}
	}

	/// <summary>
	/// Stores the notation flag for the selected parameter and redraws. When DisplayParams itself
	/// changes the box this runs once more, but that second pass finds the value unchanged, so it
	/// goes no deeper.
	/// </summary>
	private void chkScientific_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		ParamType selectedParameter = GetSelectedParam();
		if (selectedParameter != ParamType.PAR_NONE)
		{
			nScientific[(int)selectedParameter] = chkScientific.Checked;
			RedisplaySelectedParam();
		}
	}

	private void radRi2016_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		// The inline radRI handler in InitializeComponent sets the same field from the other
		// button, so both paths give the same result.
		m_fRi2016 = radRi2016.Checked;
	}

	/// <summary>
	/// Stores the ItemData of the chosen ListItemEx in the spectrum field of the selected
	/// parameter. The cast relies on FillSpeechSpectrumList having replaced the designer's plain
	/// string items, which Shown does before the tree gets a selection.
	/// </summary>
	private void cmbSpeechSpectrum_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
	{
		try
		{
			ParamType selectedParameter = GetSelectedParam();
			if (selectedParameter != ParamType.PAR_NONE)
			{
				var newSelection = cmbRiSpeech.SelectedItem.ToString().Substring(0, 1);

				switch (selectedParameter)
				{
					case ParamType.PAR_SPEECH:
						{
							m_SrcSpectrumSpeech = ((ListItemEx<SpeechType>)cmbRiSpeech.SelectedItem).ItemData;
							break;
						}

					case ParamType.PAR_SSNR:
						{
							m_EstimatedSpeechSpectrumType = ((ListItemEx<SpeechType>)cmbRiSpeech.SelectedItem).ItemData;
							break;
						}

					case ParamType.PAR_MTI:
						{
							m_SrcSpectrumRi = ((ListItemEx<SpeechType>)cmbRiSpeech.SelectedItem).ItemData;
							break;
						}

					case ParamType.PAR_STIUSER:
						{
							m_SrcSpectrumSti = ((ListItemEx<SpeechType>)cmbRiSpeech.SelectedItem).ItemData;
							break;
						}

					case ParamType.PAR_SII:
						{
							m_SpectrumSrcSii = ((ListItemEx<SpeechType>)cmbRiSpeech.SelectedItem).ItemData;
							break;
						}
				}
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	//Fill the list of available spectra for Speech Intelligibility
	private void FillSpeechSpectrumList()
	{
		// Clearing first drops the plain strings added in InitializeComponent. BeginUpdate and
		// EndUpdate repaint once instead of after each item.
		this.cmbRiSpeech.BeginUpdate();
		this.cmbRiSpeech.Items.Clear();
		this.cmbRiSpeech.Items.Add(new ListItemEx<SpeechType>(
			ResourceStrings.GetString(-782328488),
			SpeechType.Male2020));
		this.cmbRiSpeech.Items.Add(new ListItemEx<SpeechType>(
			ResourceStrings.GetString(-782328451),
			SpeechType.Male));
		this.cmbRiSpeech.Items.Add(new ListItemEx<SpeechType>(
			ResourceStrings.GetString(-782328674),
			SpeechType.Female));
		this.cmbRiSpeech.Items.Add(new ListItemEx<SpeechType>(
			ResourceStrings.GetString(-782328655),
			SpeechType.Rasti));
		this.cmbRiSpeech.Items.Add(new ListItemEx<SpeechType>(
			ResourceStrings.GetString(-782328621),
			SpeechType.ISO3382Omni));
		this.cmbRiSpeech.Items.Add(new ListItemEx<SpeechType>(
			ResourceStrings.GetString(-782328595),
			SpeechType.ISO3382Echo));
		this.cmbRiSpeech.Items.Add(new ListItemEx<SpeechType>(
			ResourceStrings.GetString(-782328818),
			SpeechType.BB93Normal));
		this.cmbRiSpeech.Items.Add(new ListItemEx<SpeechType>(
			ResourceStrings.GetString(-782328804),
			SpeechType.BB93Raised));
		this.cmbRiSpeech.Items.Add(new ListItemEx<SpeechType>(
			ResourceStrings.GetString(-782328790),
			SpeechType.ANSINormal));
		this.cmbRiSpeech.Items.Add(new ListItemEx<SpeechType>(
			ResourceStrings.GetString(-782328776),
			SpeechType.ANSIRaised));
		this.cmbRiSpeech.Items.Add(new ListItemEx<SpeechType>(
			ResourceStrings.GetString(-782328746),
			SpeechType.ANSILoud));
		this.cmbRiSpeech.Items.Add(new ListItemEx<SpeechType>(
			ResourceStrings.GetString(-782328730),
			SpeechType.ANSIShout));
		this.cmbRiSpeech.EndUpdate();
	}

	//Fill the list of available weightings for Speech Intelligibility
	private void FillWeightingList()
	{
		this.cmbRiStititWeighting.BeginUpdate();
		this.cmbRiStititWeighting.Items.Clear();
		this.cmbRiStititWeighting.Items.Add(new ListItemEx<WeightingType>(
			ResourceStrings.GetString(-782328713),
			WeightingType.Male));
		this.cmbRiStititWeighting.Items.Add(new ListItemEx<WeightingType>(
			ResourceStrings.GetString(-782328710),
			WeightingType.Female));
		this.cmbRiStititWeighting.Items.Add(new ListItemEx<WeightingType>(
			ResourceStrings.GetString(-782328945),
			WeightingType.Unisex));
		this.cmbRiStititWeighting.EndUpdate();
	}

	// Select the suitable spectrum in a combobox
	private void SelectSpectrum(SpeechType spectrum)
	{
		// Linear search by ItemData, so item order affects only the display. When nothing matches,
		// the current selection stays. Setting SelectedIndex raises the change handler, which
		// writes the same spectrum back.
		int i;

		var loopTo = this.cmbRiSpeech.Items.Count - 1;
		for (i = 0; i <= loopTo; i++)
		{
			var item = (ListItemEx<SpeechType>)this.cmbRiSpeech.Items[i];
			if (item.ItemData == spectrum)
			{
				cmbRiSpeech.SelectedIndex = i;
				return;
			}
		}
	}

	// Select the suitable weighting in a combobox
	private void SelectWeighting(WeightingType weighting)
	{
		// Same search for the weighting list. Its change handler stores the match only while
		// PAR_STIUSER is selected.
		int i;

		var loopTo = this.cmbRiStititWeighting.Items.Count - 1;
		for (i = 0; i <= loopTo; i++)
		{
			var item = (ListItemEx<WeightingType>)this.cmbRiStititWeighting.Items[i];
			if (item.ItemData == weighting)
			{
				cmbRiStititWeighting.SelectedIndex = i;
				return;
			}
		}
	}

	// Select the level function ('X', 'A', 'C', 'Z') in its combobox
	private void SelectFunction(char function)
	{
		// Depends on cmbFunction listing its items in this order. An unknown letter leaves the
		// selection unchanged. Setting the index raises cmbFunction_SelectedIndexChanged, which
		// rebuilds the spec from the item.
		switch (function)
		{
			case 'X':
				cmbFunction.SelectedIndex = 0;
				return;
			case 'A':
				cmbFunction.SelectedIndex = 1;
				return;
			case 'C':
				cmbFunction.SelectedIndex = 2;
				return;
			case 'Z':
				cmbFunction.SelectedIndex = 3;
				return;
		}
	}

	// Select the time response ('F', 'S') in its combobox
	private void SelectResponse(char response)
	{
		// Depends on cmbResponse's two items being in this order; any other letter leaves the
		// selection unchanged.
		switch (response)
		{
			case 'F':
				cmbResponse.SelectedIndex = 0;
				return;
			case 'S':
				cmbResponse.SelectedIndex = 1;
				return;
		}
	}

	/// <summary>
	/// Save handler. It first walks every tree node: class nodes store only their checked state,
	/// and parameter nodes store checked state, decimals and notation. It then copies every working
	/// field into Settings, saves and closes. If a step throws, the exception is reported and the
	/// form stays open.
	/// </summary>
	private void btnDefaults_Click(object eventSender, EventArgs eventArgs)
	{
		try
		{
			WinFormSupport.ForEachNode(ParamTree.Nodes, node =>
			{
				if (node.Name.StartsWith(ResourceStrings.GetString(-782355459)))
				{
					var paramClass = (ParamClass)short.Parse(node.Name.Substring(1));
					ParamSupport.WriteClassProperty(paramClass, ResourceStrings.GetString(-782355003), Convert.ToString(node.Checked));
					return;
				}
				var index = (ParamType)short.Parse(node.Name.Substring(1));
				ParamSupport.WriteParamProperty(index, ResourceStrings.GetString(-782355003), Convert.ToString(node.Checked));
				ParamSupport.WriteParamProperty(index, ResourceStrings.GetString(-782330015), Convert.ToString(nDecimals[(int)index]));
				ParamSupport.WriteParamProperty(index, ResourceStrings.GetString(-782330000), Convert.ToString(nScientific[(int)index]));
			});
			Settings.Instance().CxInterval = nCx;
			Settings.Instance().DxInterval = nDx;
			Settings.Instance().ErNumLo = nEr_Numerator_Lo;
			// The hidden sign is restored here: upper limit 20 with NumNegativeCheck ticked is
			// stored as -20.
			Settings.Instance().ErNumHi = (NumNegativeCheck.Checked ? (short)-nEr_Numerator_Hi : nEr_Numerator_Hi);
			Settings.Instance().ErDenLo = nEr_Denominator_Lo;
			Settings.Instance().ErDenHi = (DenNegativeCheck.Checked ? (short)-nEr_Denominator_Hi : nEr_Denominator_Hi);
			Settings.Instance().TxInterval = nTx;
			Settings.Instance().TxyStart = txyStart;
			Settings.Instance().TxyEnd = nTxyEnd;
			Settings.Instance().IACCxInterval = nIACC;
			Settings.Instance().STxLower = nSTiLower;
			Settings.Instance().STxUpper = nSTiUpper;
			Settings.Instance().ECexp = nECexp;
			Settings.Instance().ECtau = nECtau;
			Settings.Instance().GxyLo = nGxyLo;
			Settings.Instance().GxyHi = nGxyHi;
			Settings.Instance().TaperWidth = nTaper;
			Settings.Instance().LminSpec = m_fMin;
			Settings.Instance().LmaxSpec = m_fMax;
			Settings.Instance().LpeakSpec = m_fPeak;
			Settings.Instance().LnxSpec = m_fFunc;
			Settings.Instance().SpeechSpectrum = m_SrcSpectrumSpeech;
			Settings.Instance().SsnrSpectrum = m_EstimatedSpeechSpectrumType;
			Settings.Instance().MtiSpectrum = m_SrcSpectrumRi;
			Settings.Instance().StiSpectrum = m_SrcSpectrumSti;
			Settings.Instance().SiiSpectrum = m_SpectrumSrcSii;
			Settings.Instance().StiWeighting = m_StiWeighting;
			Settings.Instance().STIAuditoryMasking = m_fSTI_AuditoryMask;
			Settings.Instance().STIHearingThreshold = m_fSTI_HearingThreshold;
			Settings.Instance().STINoNoise = m_fSTI_NoNoise;
			Settings.Instance().MTIAuditoryMasking = m_fMTI_AuditoryMask;
			Settings.Instance().MTIHearingThreshold = m_fMTI_HearingThreshold;
			Settings.Instance().MTINoNoise = m_fMTI_NoNoise;
			Settings.Instance().RI2016 = m_fRi2016;
			Settings.Instance().IRStartLevel = m_IrStartLevel;
			Settings.Instance().MinSRDist = m_MinSrDist;
			// Settings are saved before Close, so nothing is lost when the form goes away.
			Settings.Instance().Save();
			Close();
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	/// <summary>
	/// The order matters. Fields load first and the lists fill before the tree, because selecting
	/// the first node fires AfterSelect, which draws a page that reads those fields and lists.
	/// </summary>
	private void ParameterEditorForm_Shown(object sender, EventArgs e)
	{
		try
		{
			nCx = Settings.Instance().CxInterval;
			nDx = Settings.Instance().DxInterval;
			nEr_Numerator_Lo = Settings.Instance().ErNumLo;
			// The stored upper limit carries the sign: -20 becomes 20 here and ticks the box,
			// whose handler hides the upper box.
			nEr_Numerator_Hi = Math.Abs(Settings.Instance().ErNumHi);
			NumNegativeCheck.Checked = Settings.Instance().ErNumHi < 0;
			nEr_Denominator_Lo = Settings.Instance().ErDenLo;
			nEr_Denominator_Hi = Math.Abs(Settings.Instance().ErDenHi);
			DenNegativeCheck.Checked = Settings.Instance().ErDenHi < 0;
			nTx = Settings.Instance().TxInterval;
			txyStart = Settings.Instance().TxyStart;
			nTxyEnd = Settings.Instance().TxyEnd;
			nIACC = Settings.Instance().IACCxInterval;
			nSTiLower = Settings.Instance().STxLower;
			nSTiUpper = Settings.Instance().STxUpper;
			nECexp = Settings.Instance().ECexp;
			nECtau = Settings.Instance().ECtau;
			nGxyLo = Settings.Instance().GxyLo;
			nGxyHi = Settings.Instance().GxyHi;
			// The taper group starts hidden and is shown only when this stored flag reads true;
			// false is the default when it is missing.
			if (Settings.Instance().ReadSetting(ResourceStrings.GetString(-782332436), false))
			{
				TaperGroup.Visible = true;
			}
			// TaperWidth is cast to short for nTaper.
			nTaper = (short)Settings.Instance().TaperWidth;
			m_fMin = Settings.Instance().LminSpec;
			m_fMax = Settings.Instance().LmaxSpec;
			m_fPeak = Settings.Instance().LpeakSpec;
			m_fFunc = Settings.Instance().LnxSpec;
			m_SrcSpectrumSpeech = Settings.Instance().SpeechSpectrum;
			m_EstimatedSpeechSpectrumType = Settings.Instance().SsnrSpectrum;
			m_SrcSpectrumRi = Settings.Instance().MtiSpectrum;
			m_SrcSpectrumSti = Settings.Instance().StiSpectrum;
			m_SpectrumSrcSii = Settings.Instance().SiiSpectrum;
			m_StiWeighting = Settings.Instance().StiWeighting;
			m_fSTI_AuditoryMask = Settings.Instance().STIAuditoryMasking;
			m_fSTI_HearingThreshold = Settings.Instance().STIHearingThreshold;
			m_fSTI_NoNoise = Settings.Instance().STINoNoise;
			m_fMTI_AuditoryMask = Settings.Instance().MTIAuditoryMasking;
			m_fMTI_HearingThreshold = Settings.Instance().MTIHearingThreshold;
			m_fMTI_NoNoise = Settings.Instance().MTINoNoise;
			m_fRi2016 = Settings.Instance().RI2016;
			m_IrStartLevel = Settings.Instance().IRStartLevel;
			m_MinSrDist = Settings.Instance().MinSRDist;
			FillSpeechSpectrumList();
			FillWeightingList();
			ParamSupport.FillParamTree(ParamTree, false, true, true);
			// BeginUpdate and EndUpdate avoid a repaint for each node while the loop sets every
			// node's checked state.
			ParamTree.BeginUpdate();
			WinFormSupport.ForEachNode(ParamTree.Nodes, LoadNodeSettings);
			ParamTree.EndUpdate();
			// Selecting the first node raises AfterSelect and draws the first page; collapsing it
			// afterwards leaves the tree compact.
			ParamTree.SelectedNode = ParamTree.Nodes[0];
			ParamTree.Nodes[0].Collapse();
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	// Read visibility, decimals and notation of a tree node's class or parameter
	private void LoadNodeSettings(TreeNode node)
	{
		// Class nodes store only a checked state, defaulting to true.
		if (node.Name.StartsWith(ResourceStrings.GetString(-782355459)))
		{
			var paramClass = (ParamClass)short.Parse(node.Name.Substring(1));
			node.Checked = Convert.ToBoolean(ParamSupport.ReadClassProperty(paramClass, ResourceStrings.GetString(-782355003), true.ToString()));
			return;
		}
		var index = (ParamType)short.Parse(node.Name.Substring(1));
		// Parameter nodes default to checked. Missing decimals and notation fall back to the
		// values from ParamSupport, and the stored strings are read with short.Parse and
		// bool.Parse.
		node.Checked = Convert.ToBoolean(ParamSupport.ReadParamProperty(index, ResourceStrings.GetString(-782355003), true.ToString()));
		nDecimals[(int)index] = short.Parse(ParamSupport.ReadParamProperty(index, ResourceStrings.GetString(-782330015), ParamSupport.GetParamDecimals(index).ToString()));
		nScientific[(int)index] = bool.Parse(ParamSupport.ReadParamProperty(index, ResourceStrings.GetString(-782330000), ParamSupport.GetParamScientificNotation(index).ToString()));
	}

	//Return the parameter of the selected tree node
	private ParamType GetSelectedParam()
	{
		// PAR_NONE is returned for a group node, and also when no node is selected or its name
		// does not parse, since that exception is reported and swallowed.
		ParamType functionResult = ParamType.PAR_NONE;
		try
		{
			TreeNode chosenNode = ParamTree.SelectedNode;
			var nodeIndex = short.Parse(chosenNode.Name.Substring(1));
			if (!chosenNode.Name.StartsWith(ResourceStrings.GetString(-782355459)))
			{
				functionResult = (ParamType)nodeIndex;
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
		return functionResult;
	}

	//Repaint the parameter page
	private void RedisplaySelectedParam()
	{
		// Called after every edit, so labels, boxes and tree texts follow the working fields.
		DisplayParams(ParamTree.SelectedNode);
	}

	//Display the parameter configuration in the pane
	private void DisplayParams(TreeNode chosenNode)
	{
		try
		{
			var nodeIndex = short.Parse(chosenNode.Name.Substring(1));
			// Group nodes hide the whole detail pane.
			if (chosenNode.Name.StartsWith(ResourceStrings.GetString(-782355459)))
			{
				// Must be group node, no need to display anything
				DetailGroup.Visible = false;
			}
			else
			{
				DetailGroup.Visible = true;
				// Also fires ParamValue_Validating later only when the user leaves the box, so
				// writing it here does not change nDecimals.
				ValueTextBox.Text = nDecimals[(int)nodeIndex].ToString();

				// Show the scientific notation mark
				chkScientific.Checked = nScientific[(int)nodeIndex];
				if (nScientific[(int)nodeIndex])
				{
					// Scientific notation builds a format from resource pieces around the decimal
					// count and formats 0 with the parameter's units.
					string format = ResourceStrings.GetString(-782327903) + nDecimals[(int)nodeIndex].ToString() + ResourceStrings.GetString(-782327884);
					UnitsLabel.Text = string.Format(format, 0, ParamSupport.GetParamUnits((ParamType)nodeIndex));
				}
				else if (nDecimals[(int)nodeIndex] > 0)
				{
					// Fixed notation inserts one zero per decimal: 3 decimals put "000" between
					// the resource pieces before formatting 0 with the units.
					string format = ResourceStrings.GetString(-782327880) + new string('0', nDecimals[(int)nodeIndex]) + ResourceStrings.GetString(-782327884);
					UnitsLabel.Text = string.Format(format, 0, ParamSupport.GetParamUnits((ParamType)nodeIndex));
				}
				else
				{
					// With no decimals the label is a resource prefix followed directly by the
					// units.
					UnitsLabel.Text = ResourceStrings.GetString(-782327860) + ParamSupport.GetParamUnits((ParamType)nodeIndex);
				}
				ShowParamDetails((ParamType)nodeIndex);
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	// Selectively show the parameter specific settings
	private void ShowParamDetails(ParamType param)
	{
		try
		{
			// Everything is first reset to a single row in NumericPanel with every speech control
			// hidden; each case then turns on only what its parameter needs.
			NumericPanel.Visible = true;
			ErPanel.Visible = false;
			SpectrumPanel.Visible = false;
			SpeechPanel.Visible = false;
			RiPanel.Visible = false;
			ValueCaptionLabel.Visible = true;
			ValueBox.Visible = true;
			ValueUnitLabel.Visible = true;
			SecondLabel.Visible = false;
			SecondValueBox.Visible = false;
			SecondUnitLabel.Visible = false;
			ExtraLabel.Visible = false;
			ExtraValueBox.Visible = false;
			ExtraUnitLabel.Visible = false;
			cmbRiSpeech.Visible = false;
			lblRiSpeech.Visible = false;
			cmbRiStititWeighting.Visible = false;
			lblRiStiWeighting.Visible = false;
			chkRiMTIAuditoryMasking.Visible = false;
			chkRiMTIHearingThreshold.Visible = false;
			chkRiMTINoNoise.Visible = false;
			switch (param)
			{
				case ParamType.PAR_CX:
					{
						// Sync the list item
						ParamTree.Nodes.Find(ResourceStrings.GetString(-782354621) + ((short)ParamType.PAR_CX).ToString(), true)[0].Text = ResourceStrings.GetString(-782327851) + nCx.ToString() + ResourceStrings.GetString(-782358632);
						ValueCaptionLabel.Text = ResourceStrings.GetString(-782327838);
						ValueBox.Text = nCx.ToString(ResourceStrings.GetString(-782349584));
						ValueUnitLabel.Text = ResourceStrings.GetString(-782362919);
						break;
					}

				case ParamType.PAR_DX:
					{
						// Sync the list item
						ParamTree.Nodes.Find(ResourceStrings.GetString(-782354621) + ((short)ParamType.PAR_DX).ToString(), true)[0].Text = ResourceStrings.GetString(-782327815) + nDx.ToString() + ResourceStrings.GetString(-782358632);
						ValueCaptionLabel.Text = ResourceStrings.GetString(-782327838);
						ValueBox.Text = nDx.ToString(ResourceStrings.GetString(-782349584));
						ValueUnitLabel.Text = ResourceStrings.GetString(-782362919);
						break;
					}

				// The four ER boxes show the stored absolute values, and TaperWidthBox is
				// refreshed too because TaperGroup sits inside ErPanel.
				case ParamType.PAR_ER:
					{
						NumericPanel.Visible = false;
						ErPanel.Visible = true;
						// Sync the list item
						ParamTree.Nodes.Find(ResourceStrings.GetString(-782354621) + ((short)ParamType.PAR_ER).ToString(), true)[0].Text = ResourceStrings.GetString(-782328043);
						NumLoBox.Text = nEr_Numerator_Lo.ToString(ResourceStrings.GetString(-782349584));
						NumHiBox.Text = nEr_Numerator_Hi.ToString(ResourceStrings.GetString(-782349584));
						DenLoBox.Text = nEr_Denominator_Lo.ToString(ResourceStrings.GetString(-782349584));
						DenHiBox.Text = nEr_Denominator_Hi.ToString(ResourceStrings.GetString(-782349584));
						TaperWidthBox.Text = nTaper.ToString(ResourceStrings.GetString(-782351483));
						break;
					}

				case ParamType.PAR_TX:
					{
						// Sync the list items
						ParamTree.Nodes.Find(ResourceStrings.GetString(-782354621) + ((short)ParamType.PAR_TX).ToString(), true)[0].Text = ResourceStrings.GetString(-782328019) + nTx.ToString() + ResourceStrings.GetString(-782358632);
						// Tx and Tn share nTx, so both tree labels are rewritten from it.
						ParamTree.Nodes.Find(ResourceStrings.GetString(-782354621) + ((short)ParamType.PAR_TN).ToString(), true)[0].Text = ResourceStrings.GetString(-782327999) + nTx.ToString() + ResourceStrings.GetString(-782327954);
						ValueCaptionLabel.Text = ResourceStrings.GetString(-782327947);
						ValueBox.Text = nTx.ToString(ResourceStrings.GetString(-782349584));
						ValueUnitLabel.Text = ResourceStrings.GetString(-782349009);
						break;
					}

				case ParamType.PAR_TXY:
					{
						// Sync the list items
						ParamTree.Nodes.Find(ResourceStrings.GetString(-782354621) + ((short)ParamType.PAR_TXY).ToString(), true)[0].Text = ResourceStrings.GetString(-782328189) + txyStart.ToString() + ResourceStrings.GetString(-782328156) + nTxyEnd.ToString() + ResourceStrings.GetString(-782328148);
						ParamTree.Nodes.Find(ResourceStrings.GetString(-782354621) + ((short)ParamType.PAR_G_TXY).ToString(), true)[0].Text = ResourceStrings.GetString(-782328139) + txyStart.ToString() + ResourceStrings.GetString(-782328156) + nTxyEnd.ToString() + ResourceStrings.GetString(-782328109);
						ValueCaptionLabel.Text = ResourceStrings.GetString(-782328089);
						ValueBox.Text = txyStart.ToString(ResourceStrings.GetString(-782349498));
						ValueUnitLabel.Text = ResourceStrings.GetString(-782349009);
						SecondLabel.Visible = true;
						SecondLabel.Text = ResourceStrings.GetString(-782328075);
						SecondValueBox.Visible = true;
						SecondValueBox.Text = nTxyEnd.ToString(ResourceStrings.GetString(-782349498));
						SecondUnitLabel.Visible = true;
						SecondUnitLabel.Text = ResourceStrings.GetString(-782349009);
						break;
					}

				case ParamType.PAR_IACCE:
				case ParamType.PAR_IACCL:
					{
						// Sync the list items
						ParamTree.Nodes.Find(ResourceStrings.GetString(-782354621) + ((short)ParamType.PAR_IACCE).ToString(), true)[0].Text = ResourceStrings.GetString(-782328315) + nIACC.ToString() + ResourceStrings.GetString(-782358632);
						// Early and late labels both come from the shared nIACC.
						ParamTree.Nodes.Find(ResourceStrings.GetString(-782354621) + ((short)ParamType.PAR_IACCL).ToString(), true)[0].Text = ResourceStrings.GetString(-782328262) + nIACC.ToString() + ResourceStrings.GetString(-782328203);
						ValueCaptionLabel.Text = ResourceStrings.GetString(-782327838);
						ValueBox.Text = nIACC.ToString(ResourceStrings.GetString(-782349584));
						ValueUnitLabel.Text = ResourceStrings.GetString(-782362919);
						break;
					}

				case ParamType.PAR_STUSER:
					{
						// Sync the list item
						ParamTree.Nodes.Find(ResourceStrings.GetString(-782354621) + ((short)ParamType.PAR_STUSER).ToString(), true)[0].Text = ResourceStrings.GetString(-782328197) + Settings.Instance().STxLower.ToString() + ResourceStrings.GetString(-782328425) + Settings.Instance().STxUpper.ToString() + ResourceStrings.GetString(-782328148);
						ValueCaptionLabel.Text = ResourceStrings.GetString(-782328417);
						SecondLabel.Text = ResourceStrings.GetString(-782328408);
						SecondLabel.Visible = true;
						ValueBox.Text = nSTiLower.ToString(ResourceStrings.GetString(-782349584));
						SecondValueBox.Text = nSTiUpper.ToString(ResourceStrings.GetString(-782349584));
						SecondValueBox.Visible = true;
						ValueUnitLabel.Text = ResourceStrings.GetString(-782362919);
						SecondUnitLabel.Text = ResourceStrings.GetString(-782362919);
						SecondUnitLabel.Visible = true;
						break;
					}

				case ParamType.PAR_EC_U:
					{
						// Sync the list item
						ParamTree.Nodes.Find(ResourceStrings.GetString(-782354621) + ((short)ParamType.PAR_EC_U).ToString(), true)[0].Text = ResourceStrings.GetString(-782328377) + Settings.Instance().ECexp.ToString() + ResourceStrings.GetString(-782328156) + (Settings.Instance().ECtau * 1000f).ToString() + ResourceStrings.GetString(-782328148);
						ValueCaptionLabel.Text = ResourceStrings.GetString(-782328353);
						SecondLabel.Text = ResourceStrings.GetString(-782328342);
						SecondLabel.Visible = true;
						ValueBox.Text = nECexp.ToString(ResourceStrings.GetString(-782339139));
						SecondValueBox.Text = (nECtau * 1000f).ToString(ResourceStrings.GetString(-782349584));
						SecondValueBox.Visible = true;
						ValueUnitLabel.Text = string.Empty;
						SecondUnitLabel.Text = ResourceStrings.GetString(-782362919);
						SecondUnitLabel.Visible = true;
						break;
					}

				case ParamType.PAR_GXY:
					{
						// Sync the list item
						ParamTree.Nodes.Find(ResourceStrings.GetString(-782354621) + ((short)ParamType.PAR_GXY).ToString(), true)[0].Text = ResourceStrings.GetString(-782328563) + (Settings.Instance().GxyLo * 1000f).ToString() + ResourceStrings.GetString(-782328425) + (Settings.Instance().GxyHi * 1000f).ToString() + ResourceStrings.GetString(-782328148);
						ValueCaptionLabel.Text = ResourceStrings.GetString(-782328417);
						SecondLabel.Text = ResourceStrings.GetString(-782328408);
						SecondLabel.Visible = true;
						ValueBox.Text = (nGxyLo * 1000f).ToString(ResourceStrings.GetString(-782349584));
						SecondValueBox.Text = (nGxyHi * 1000f).ToString(ResourceStrings.GetString(-782349584));
						SecondValueBox.Visible = true;
						ValueUnitLabel.Text = ResourceStrings.GetString(-782362919);
						SecondUnitLabel.Text = ResourceStrings.GetString(-782362919);
						SecondUnitLabel.Visible = true;
						break;
					}

				case ParamType.PAR_LMIN:
					{
						// Function and response are shown; the order row is hidden.
						FldVisibility2(true, false);
						SelectFunction(m_fMin[0]);
						SelectResponse(m_fMin[1]);
						break;
					}

				case ParamType.PAR_LMAX:
					{
						FldVisibility2(true, false);
						SelectFunction(m_fMax[0]);
						SelectResponse(m_fMax[1]);
						break;
					}

				case ParamType.PAR_LPEAK:
					{
						// Only the function is shown, because the peak spec has no response
						// letter.
						FldVisibility2(false, false);
						SelectFunction(m_fPeak[0]);
						break;
					}

				case ParamType.PAR_LNX:
					{
						FldVisibility2(true, true);
						SelectFunction(m_fFunc[0]);
						SelectResponse(m_fFunc[1]);
						// The order is everything after the two letters: "AF10" shows 10.
						LnxOrderBox.Text = m_fFunc.Substring(2);
						break;
					}

				// Spectrum only. Choosing an item writes to m_SrcSpectrumSpeech because this
				// parameter is selected.
				case ParamType.PAR_SPEECH:
					{
						NumericPanel.Visible = false;
						SpeechPanel.Visible = true;
						cmbRiSpeech.Visible = true;
						lblRiSpeech.Visible = true;
						SelectSpectrum(m_SrcSpectrumSpeech);
						break;
					}

				case ParamType.PAR_SSNR:
					{
						NumericPanel.Visible = false;
						SpeechPanel.Visible = true;
						cmbRiSpeech.Visible = true;
						lblRiSpeech.Visible = true;
						SelectSpectrum(m_EstimatedSpeechSpectrumType);
						break;
					}

				case ParamType.PAR_MTI:
					{
						NumericPanel.Visible = false;
						SpeechPanel.Visible = true;
						cmbRiSpeech.Visible = true;
						lblRiSpeech.Visible = true;
						// MTI shows the three shared check boxes filled from the MTI fields.
						SelectSpectrum(m_SrcSpectrumRi);
						chkRiMTIAuditoryMasking.Visible = true;
						chkRiMTIAuditoryMasking.Checked = m_fMTI_AuditoryMask;
						chkRiMTIHearingThreshold.Visible = true;
						chkRiMTIHearingThreshold.Checked = m_fMTI_HearingThreshold;
						chkRiMTINoNoise.Visible = true;
						chkRiMTINoNoise.Checked = m_fMTI_NoNoise;
						break;
					}

				// STI shows the shared check boxes filled from the STI fields, plus the spectrum
				// and the weighting list.
				case ParamType.PAR_STIUSER:
					{
						NumericPanel.Visible = false;
						SpeechPanel.Visible = true;
						chkRiMTIAuditoryMasking.Visible = true;
						chkRiMTIAuditoryMasking.Checked = m_fSTI_AuditoryMask;
						chkRiMTIHearingThreshold.Visible = true;
						chkRiMTIHearingThreshold.Checked = m_fSTI_HearingThreshold;
						chkRiMTINoNoise.Visible = true;
						chkRiMTINoNoise.Checked = m_fSTI_NoNoise;
						cmbRiSpeech.Visible = true;
						lblRiSpeech.Visible = true;
						SelectSpectrum(m_SrcSpectrumSti);
						cmbRiStititWeighting.Visible = true;
						lblRiStiWeighting.Visible = true;
						SelectWeighting(m_StiWeighting);
						break;
					}

				case ParamType.PAR_SII:
					{
						NumericPanel.Visible = false;
						SpeechPanel.Visible = true;
						cmbRiSpeech.Visible = true;
						lblRiSpeech.Visible = true;
						SelectSpectrum(m_SpectrumSrcSii);
						break;
					}

				case ParamType.PAR_RI:
					{
						NumericPanel.Visible = false;
						RiPanel.Visible = true;
						// Exactly one of the two buttons ends up checked, matching m_fRi2016.
						radRI.Checked = !m_fRi2016;
						radRi2016.Checked = m_fRi2016;
						break;
					}

				case ParamType.PAR_IRSTART:
					{
						ValueCaptionLabel.Text = ResourceStrings.GetString(-782328551);
						// Single float row; the unit label comes from resources.
						ValueBox.Text = m_IrStartLevel.ToString(ResourceStrings.GetString(-782349498));
						ValueUnitLabel.Text = ResourceStrings.GetString(-782349009);
						break;
					}

				case ParamType.PAR_SRDIST:
					{
						ValueCaptionLabel.Text = ResourceStrings.GetString(-782328527);
						ValueBox.Text = m_MinSrDist.ToString(ResourceStrings.GetString(-782349498));
						ValueUnitLabel.Text = ResourceStrings.GetString(-782328491);
						break;
					}

				// Any other parameter shows only the decimals and notation row above the panels.
				default:
					{
						NumericPanel.Visible = false;
						ErPanel.Visible = false;
						break;
					}
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	// Show & hide items in the options pane
	private void FldVisibility2(bool showResponse, bool showOrder)
	{
		// Swaps NumericPanel for SpectrumPanel and shows the response and order rows as asked.
		NumericPanel.Visible = false;
		SpectrumPanel.Visible = true;
		lblResponse.Visible = showResponse;
		cmbResponse.Visible = showResponse;
		OrderLabel.Visible = showOrder;
		LnxOrderBox.Visible = showOrder;
	}

	/// <summary>
	/// Builds and wires the controls. Several handlers are inline lambdas here rather than methods:
	/// the Close button, the tree's AfterCheck, radRI, the weighting combo, and the masking and
	/// no-noise check boxes. Five detail panels sit at almost the same spot inside DetailGroup, and
	/// all but NumericPanel start hidden, so ShowParamDetails picks which one shows. AcceptButton
	/// and CancelButton make Enter save and Escape close.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterEditorForm));
		this.UnitsLabel = new Label();
		this.HelpToolTip = new ToolTip(this.components);
		this.ValueLabel = new Label();
		this.OpenDialog = new OpenFileDialog();
		this.NameLabel = new Label();
		this.TaperGroup = new GroupBox();
		this.TaperLabel = new Label();
		this.TaperWidthBox = new TextBox();
		this.CaptionLabel = new Label();
		this.ValuePanel = new Panel();
		this.chkScientific = new CheckBox();
		this.ValueTextBox = new TextBox();
		this.SaveDialog = new SaveFileDialog();
		this.CloseButton = new Button();
		this.FontPicker = new FontDialog();
		this.HelpButton = new Button();
		this.HelpProvider1 = new HelpProvider();
		this.PrintSetup = new PrintDialog();
		this.SaveButton = new Button();
		this.ColorPicker = new ColorDialog();
		this.ParamTree = new TreeView();
		this.TreeLabel = new Label();
		this.DenNegativeCheck = new CheckBox();
		this.NumNegativeCheck = new CheckBox();
		this.NumHiBox = new TextBox();
		this.DetailGroup = new GroupBox();
		this.NumericPanel = new Panel();
		this.ExtraValueBox = new TextBox();
		this.ExtraUnitLabel = new Label();
		this.ExtraLabel = new Label();
		this.SecondValueBox = new TextBox();
		this.SecondUnitLabel = new Label();
		this.SecondLabel = new Label();
		this.ValueBox = new TextBox();
		this.ValueUnitLabel = new Label();
		this.ValueCaptionLabel = new Label();
		this.RiPanel = new Panel();
		this.radRi2016 = new RadioButton();
		this.radRI = new RadioButton();
		this.SpeechPanel = new Panel();
		this.lblRiStiWeighting = new Label();
		this.cmbRiStititWeighting = new ComboBox();
		this.chkRiMTIHearingThreshold = new CheckBox();
		this.chkRiMTIAuditoryMasking = new CheckBox();
		this.lblRiSpeech = new Label();
		this.cmbRiSpeech = new ComboBox();
		this.SpectrumPanel = new Panel();
		this.LnxOrderBox = new TextBox();
		this.OrderLabel = new Label();
		this.lblResponse = new Label();
		this.cmbResponse = new ComboBox();
		this.lblFunction = new Label();
		this.cmbFunction = new ComboBox();
		this.ErPanel = new Panel();
		this.DenLoBox = new TextBox();
		this.DenHiBox = new TextBox();
		this.NumLoBox = new TextBox();
		this.ErrorNotifier = new ErrorProvider(this.components);
		this.chkRiMTINoNoise = new CheckBox();
		this.TaperGroup.SuspendLayout();
		this.ValuePanel.SuspendLayout();
		this.DetailGroup.SuspendLayout();
		this.NumericPanel.SuspendLayout();
		this.RiPanel.SuspendLayout();
		this.SpeechPanel.SuspendLayout();
		this.SpectrumPanel.SuspendLayout();
		this.ErPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.ErrorNotifier).BeginInit();
		this.SuspendLayout();
		// 
		// UnitsLabel
		// 
		this.UnitsLabel.BackColor = System.Drawing.SystemColors.Control;
		this.UnitsLabel.Cursor = Cursors.Default;
		this.UnitsLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.UnitsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.UnitsLabel.Location = new System.Drawing.Point(81, 49);
		this.UnitsLabel.Name = ResourceStrings.GetString(-782328944);
		this.UnitsLabel.RightToLeft = RightToLeft.No;
		this.UnitsLabel.Size = new System.Drawing.Size(169, 17);
		this.UnitsLabel.TabIndex = 13;
		this.UnitsLabel.Text = ResourceStrings.GetString(-782349498);
		// 
		// ValueLabel
		// 
		this.ValueLabel.BackColor = System.Drawing.SystemColors.Control;
		this.ValueLabel.Cursor = Cursors.Default;
		this.ValueLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.ValueLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.ValueLabel.Location = new System.Drawing.Point(25, 49);
		this.ValueLabel.Name = ResourceStrings.GetString(-782328927);
		this.ValueLabel.RightToLeft = RightToLeft.No;
		this.ValueLabel.Size = new System.Drawing.Size(53, 17);
		this.ValueLabel.TabIndex = 12;
		this.ValueLabel.Text = ResourceStrings.GetString(-782328898);
		this.ValueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// OpenDialog
		// 
		this.OpenDialog.DefaultExt = ResourceStrings.GetString(-782364364);
		this.OpenDialog.Title = ResourceStrings.GetString(-782364627);
		// 
		// NameLabel
		// 
		this.NameLabel.BackColor = System.Drawing.SystemColors.Control;
		this.NameLabel.Cursor = Cursors.Default;
		this.NameLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.NameLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.NameLabel.Location = new System.Drawing.Point(25, 26);
		this.NameLabel.Name = ResourceStrings.GetString(-782328896);
		this.NameLabel.RightToLeft = RightToLeft.No;
		this.NameLabel.Size = new System.Drawing.Size(53, 17);
		this.NameLabel.TabIndex = 10;
		this.NameLabel.Text = ResourceStrings.GetString(-782328866);
		this.NameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// TaperGroup
		// 
		this.TaperGroup.Controls.Add(this.TaperLabel);
		this.TaperGroup.Controls.Add(this.TaperWidthBox);
		this.TaperGroup.Location = new System.Drawing.Point(3, 134);
		this.TaperGroup.Name = ResourceStrings.GetString(-782328850);
		this.TaperGroup.Size = new System.Drawing.Size(122, 65);
		this.TaperGroup.TabIndex = 9;
		this.TaperGroup.TabStop = false;
		this.TaperGroup.Visible = false;
		// 
		// TaperLabel
		// 
		this.TaperLabel.AutoSize = true;
		this.TaperLabel.Location = new System.Drawing.Point(3, 16);
		this.TaperLabel.Name = ResourceStrings.GetString(-782328833);
		this.TaperLabel.Size = new System.Drawing.Size(108, 14);
		this.TaperLabel.TabIndex = 8;
		this.TaperLabel.Text = ResourceStrings.GetString(-782329077);
		// 
		// TaperWidthBox
		// 
		this.TaperWidthBox.Location = new System.Drawing.Point(6, 33);
		this.TaperWidthBox.Name = ResourceStrings.GetString(-782329055);
		this.TaperWidthBox.Size = new System.Drawing.Size(45, 20);
		this.TaperWidthBox.TabIndex = 7;
		this.TaperWidthBox.Enter += new System.EventHandler(this.ParamValue_GotFocus);
		this.TaperWidthBox.Validating += new System.ComponentModel.CancelEventHandler(this.TaperWidth_Validating);
		this.TaperWidthBox.Validated += new System.EventHandler(this.ParamValue_Validated);
		// 
		// CaptionLabel
		// 
		this.CaptionLabel.AutoSize = true;
		this.CaptionLabel.Location = new System.Drawing.Point(8, 9);
		this.CaptionLabel.Name = ResourceStrings.GetString(-782329027);
		this.CaptionLabel.Size = new System.Drawing.Size(90, 14);
		this.CaptionLabel.TabIndex = 6;
		this.CaptionLabel.Text = ResourceStrings.GetString(-782329014);
		// 
		// ValuePanel
		// 
		this.ValuePanel.Controls.Add(this.chkScientific);
		this.ValuePanel.Controls.Add(this.ValueTextBox);
		this.ValuePanel.Controls.Add(this.UnitsLabel);
		this.ValuePanel.Controls.Add(this.ValueLabel);
		this.ValuePanel.Controls.Add(this.NameLabel);
		this.ValuePanel.Location = new System.Drawing.Point(3, 16);
		this.ValuePanel.Name = ResourceStrings.GetString(-782328989);
		this.ValuePanel.Size = new System.Drawing.Size(276, 81);
		this.ValuePanel.TabIndex = 0;
		// 
		// chkScientific
		// 
		this.chkScientific.AutoSize = true;
		this.chkScientific.Location = new System.Drawing.Point(145, 25);
		this.chkScientific.Name = ResourceStrings.GetString(-782328973);
		this.chkScientific.Size = new System.Drawing.Size(111, 18);
		this.chkScientific.TabIndex = 14;
		this.chkScientific.Text = ResourceStrings.GetString(-782329201);
		this.chkScientific.UseVisualStyleBackColor = true;
		this.chkScientific.CheckedChanged += new System.EventHandler(this.chkScientific_CheckedChanged);
		// 
		// ValueTextBox
		// 
		this.ValueTextBox.AcceptsReturn = true;
		this.ValueTextBox.BackColor = System.Drawing.SystemColors.Window;
		this.ValueTextBox.Cursor = Cursors.IBeam;
		this.ValueTextBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.ValueTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.ValueTextBox.Location = new System.Drawing.Point(84, 23);
		this.ValueTextBox.MaxLength = 0;
		this.ValueTextBox.Name = ResourceStrings.GetString(-782329179);
		this.ValueTextBox.RightToLeft = RightToLeft.No;
		this.ValueTextBox.Size = new System.Drawing.Size(49, 20);
		this.ValueTextBox.TabIndex = 11;
		this.ValueTextBox.TextAlign = HorizontalAlignment.Center;
		this.ValueTextBox.Enter += new System.EventHandler(this.ParamValue_GotFocus);
		this.ValueTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.ParamValue_Validating);
		this.ValueTextBox.Validated += new System.EventHandler(this.ParamValue_Validated);
		// 
		// CloseButton
		// 
		this.CloseButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
		this.CloseButton.BackColor = System.Drawing.SystemColors.Control;
		this.CloseButton.Cursor = Cursors.Default;
		this.CloseButton.DialogResult = DialogResult.Cancel;
		this.CloseButton.FlatStyle = FlatStyle.System;
		this.CloseButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.CloseButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.CloseButton.Location = new System.Drawing.Point(481, 338);
		this.CloseButton.Name = ResourceStrings.GetString(-782348982);
		this.CloseButton.RightToLeft = RightToLeft.No;
		this.CloseButton.Size = new System.Drawing.Size(73, 25);
		this.CloseButton.TabIndex = 3;
		this.CloseButton.Text = ResourceStrings.GetString(-782348966);
		this.CloseButton.UseVisualStyleBackColor = false;
		this.CloseButton.Click += new System.EventHandler((sender, e) => Close());
		// 
		// FontPicker
		// 
		this.FontPicker.Color = System.Drawing.SystemColors.ControlText;
		// 
		// HelpButton
		// 
		this.HelpButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
		this.HelpButton.BackColor = System.Drawing.SystemColors.Control;
		this.HelpButton.Cursor = Cursors.Default;
		this.HelpButton.FlatStyle = FlatStyle.System;
		this.HelpButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.HelpButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.HelpButton.Location = new System.Drawing.Point(561, 338);
		this.HelpButton.Name = ResourceStrings.GetString(-782349004);
		this.HelpButton.RightToLeft = RightToLeft.No;
		this.HelpButton.Size = new System.Drawing.Size(73, 25);
		this.HelpButton.TabIndex = 4;
		this.HelpButton.Text = ResourceStrings.GetString(-782348986);
		this.HelpButton.UseVisualStyleBackColor = false;
		this.HelpButton.Click += new System.EventHandler(this.btnAbout_Click);
		// 
		// HelpProvider1
		// 
		this.HelpProvider1.HelpNamespace = ResourceStrings.GetString(-782348361);
		// 
		// SaveButton
		// 
		this.SaveButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
		this.SaveButton.BackColor = System.Drawing.SystemColors.Control;
		this.SaveButton.Cursor = Cursors.Default;
		this.SaveButton.FlatStyle = FlatStyle.System;
		this.SaveButton.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.SaveButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.SaveButton.Location = new System.Drawing.Point(401, 338);
		this.SaveButton.Name = ResourceStrings.GetString(-782348493);
		this.SaveButton.RightToLeft = RightToLeft.No;
		this.SaveButton.Size = new System.Drawing.Size(73, 25);
		this.SaveButton.TabIndex = 2;
		this.SaveButton.Text = ResourceStrings.GetString(-782364429);
		this.SaveButton.UseVisualStyleBackColor = false;
		this.SaveButton.Click += new System.EventHandler(this.btnDefaults_Click);
		// 
		// ParamTree
		// 
		this.ParamTree.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
		this.ParamTree.CheckBoxes = true;
		this.ParamTree.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.ParamTree.HotTracking = true;
		this.ParamTree.Location = new System.Drawing.Point(10, 28);
		this.ParamTree.Name = ResourceStrings.GetString(-782355707);
		this.ParamTree.Size = new System.Drawing.Size(340, 335);
		this.ParamTree.TabIndex = 0;
		this.ParamTree.AfterCheck += new TreeViewEventHandler((sender, e) => WinFormSupport.TreeNodeCheck(e.Node));
		this.ParamTree.AfterSelect += new TreeViewEventHandler(this.SelectParams_Reacting);
		// 
		// TreeLabel
		// 
		this.TreeLabel.BackColor = System.Drawing.SystemColors.Control;
		this.TreeLabel.Cursor = Cursors.Default;
		this.TreeLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.TreeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.TreeLabel.Location = new System.Drawing.Point(10, 10);
		this.TreeLabel.Name = ResourceStrings.GetString(-782356169);
		this.TreeLabel.RightToLeft = RightToLeft.No;
		this.TreeLabel.Size = new System.Drawing.Size(103, 15);
		this.TreeLabel.TabIndex = 10;
		this.TreeLabel.Text = ResourceStrings.GetString(-782313770);
		// 
		// DenNegativeCheck
		// 
		this.DenNegativeCheck.AutoSize = true;
		this.DenNegativeCheck.Location = new System.Drawing.Point(186, 105);
		this.DenNegativeCheck.Name = ResourceStrings.GetString(-782329165);
		this.DenNegativeCheck.Size = new System.Drawing.Size(57, 18);
		this.DenNegativeCheck.TabIndex = 5;
		this.DenNegativeCheck.Text = ResourceStrings.GetString(-782329151);
		this.DenNegativeCheck.UseVisualStyleBackColor = true;
		this.DenNegativeCheck.CheckStateChanged += new System.EventHandler(this.chkExpLowStart_CheckStateChanged);
		// 
		// NumNegativeCheck
		// 
		this.NumNegativeCheck.AutoSize = true;
		this.NumNegativeCheck.Location = new System.Drawing.Point(186, 17);
		this.NumNegativeCheck.Name = ResourceStrings.GetString(-782329136);
		this.NumNegativeCheck.Size = new System.Drawing.Size(57, 18);
		this.NumNegativeCheck.TabIndex = 4;
		this.NumNegativeCheck.Text = ResourceStrings.GetString(-782329151);
		this.NumNegativeCheck.UseVisualStyleBackColor = true;
		this.NumNegativeCheck.CheckedChanged += new System.EventHandler(this.chkExpHighStart_CheckedChanged);
		// 
		// NumHiBox
		// 
		this.NumHiBox.Location = new System.Drawing.Point(148, 16);
		this.NumHiBox.Name = ResourceStrings.GetString(-782329106);
		this.NumHiBox.Size = new System.Drawing.Size(33, 20);
		this.NumHiBox.TabIndex = 3;
		this.NumHiBox.Enter += new System.EventHandler(this.ParamValue_GotFocus);
		this.NumHiBox.Validating += new System.ComponentModel.CancelEventHandler(this.ErValue_Validating);
		this.NumHiBox.Validated += new System.EventHandler(this.ParamValue_Validated);
		// 
		// DetailGroup
		// 
		this.DetailGroup.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
		this.DetailGroup.BackColor = System.Drawing.SystemColors.Control;
		this.DetailGroup.Controls.Add(this.ValuePanel);
		this.DetailGroup.Controls.Add(this.SpeechPanel);
		this.DetailGroup.Controls.Add(this.SpectrumPanel);
		this.DetailGroup.Controls.Add(this.ErPanel);
		this.DetailGroup.Controls.Add(this.NumericPanel);
		this.DetailGroup.Controls.Add(this.RiPanel);
		this.DetailGroup.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.DetailGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		this.DetailGroup.Location = new System.Drawing.Point(356, 23);
		this.DetailGroup.Name = ResourceStrings.GetString(-782329089);
		this.DetailGroup.Padding = new Padding(0);
		this.DetailGroup.RightToLeft = RightToLeft.No;
		this.DetailGroup.Size = new System.Drawing.Size(282, 309);
		this.DetailGroup.TabIndex = 1;
		this.DetailGroup.TabStop = false;
		this.DetailGroup.Visible = false;
		// 
		// NumericPanel
		// 
		this.NumericPanel.Controls.Add(this.ExtraValueBox);
		this.NumericPanel.Controls.Add(this.ExtraUnitLabel);
		this.NumericPanel.Controls.Add(this.ExtraLabel);
		this.NumericPanel.Controls.Add(this.SecondValueBox);
		this.NumericPanel.Controls.Add(this.SecondUnitLabel);
		this.NumericPanel.Controls.Add(this.SecondLabel);
		this.NumericPanel.Controls.Add(this.ValueBox);
		this.NumericPanel.Controls.Add(this.ValueUnitLabel);
		this.NumericPanel.Controls.Add(this.ValueCaptionLabel);
		this.NumericPanel.Location = new System.Drawing.Point(3, 102);
		this.NumericPanel.Name = ResourceStrings.GetString(-782329343);
		this.NumericPanel.Size = new System.Drawing.Size(275, 203);
		this.NumericPanel.TabIndex = 24;
		// 
		// ExtraValueBox
		// 
		this.ExtraValueBox.AcceptsReturn = true;
		this.ExtraValueBox.BackColor = System.Drawing.SystemColors.Window;
		this.ExtraValueBox.Cursor = Cursors.IBeam;
		this.ExtraValueBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.ExtraValueBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.ExtraValueBox.Location = new System.Drawing.Point(144, 68);
		this.ExtraValueBox.MaxLength = 0;
		this.ExtraValueBox.Name = ResourceStrings.GetString(-782329314);
		this.ExtraValueBox.RightToLeft = RightToLeft.No;
		this.ExtraValueBox.Size = new System.Drawing.Size(49, 20);
		this.ExtraValueBox.TabIndex = 26;
		this.ExtraValueBox.TextAlign = HorizontalAlignment.Center;
		this.ExtraValueBox.Visible = false;
		// 
		// ExtraUnitLabel
		// 
		this.ExtraUnitLabel.BackColor = System.Drawing.SystemColors.Control;
		this.ExtraUnitLabel.Cursor = Cursors.Default;
		this.ExtraUnitLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.ExtraUnitLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.ExtraUnitLabel.Location = new System.Drawing.Point(200, 72);
		this.ExtraUnitLabel.Name = ResourceStrings.GetString(-782329299);
		this.ExtraUnitLabel.RightToLeft = RightToLeft.No;
		this.ExtraUnitLabel.Size = new System.Drawing.Size(37, 17);
		this.ExtraUnitLabel.TabIndex = 27;
		this.ExtraUnitLabel.Text = ResourceStrings.GetString(-782362919);
		this.ExtraUnitLabel.Visible = false;
		// 
		// ExtraLabel
		// 
		this.ExtraLabel.BackColor = System.Drawing.SystemColors.Control;
		this.ExtraLabel.Cursor = Cursors.Default;
		this.ExtraLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.ExtraLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.ExtraLabel.Location = new System.Drawing.Point(18, 72);
		this.ExtraLabel.Name = ResourceStrings.GetString(-782329284);
		this.ExtraLabel.RightToLeft = RightToLeft.No;
		this.ExtraLabel.Size = new System.Drawing.Size(119, 17);
		this.ExtraLabel.TabIndex = 25;
		this.ExtraLabel.Text = ResourceStrings.GetString(-782329269);
		this.ExtraLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		this.ExtraLabel.Visible = false;
		// 
		// SecondValueBox
		// 
		this.SecondValueBox.AcceptsReturn = true;
		this.SecondValueBox.BackColor = System.Drawing.SystemColors.Window;
		this.SecondValueBox.Cursor = Cursors.IBeam;
		this.SecondValueBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.SecondValueBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.SecondValueBox.Location = new System.Drawing.Point(144, 42);
		this.SecondValueBox.MaxLength = 0;
		this.SecondValueBox.Name = ResourceStrings.GetString(-782329253);
		this.SecondValueBox.RightToLeft = RightToLeft.No;
		this.SecondValueBox.Size = new System.Drawing.Size(49, 20);
		this.SecondValueBox.TabIndex = 1;
		this.SecondValueBox.TextAlign = HorizontalAlignment.Center;
		this.SecondValueBox.Visible = false;
		this.SecondValueBox.Enter += new System.EventHandler(this.ParamValue_GotFocus);
		this.SecondValueBox.Validating += new System.ComponentModel.CancelEventHandler(this.txtRangeLo_Validating);
		this.SecondValueBox.Validated += new System.EventHandler(this.ParamValue_Validated);
		// 
		// SecondUnitLabel
		// 
		this.SecondUnitLabel.BackColor = System.Drawing.SystemColors.Control;
		this.SecondUnitLabel.Cursor = Cursors.Default;
		this.SecondUnitLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.SecondUnitLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.SecondUnitLabel.Location = new System.Drawing.Point(200, 46);
		this.SecondUnitLabel.Name = ResourceStrings.GetString(-782329226);
		this.SecondUnitLabel.RightToLeft = RightToLeft.No;
		this.SecondUnitLabel.Size = new System.Drawing.Size(37, 17);
		this.SecondUnitLabel.TabIndex = 24;
		this.SecondUnitLabel.Text = ResourceStrings.GetString(-782362919);
		// 
		// SecondLabel
		// 
		this.SecondLabel.BackColor = System.Drawing.SystemColors.Control;
		this.SecondLabel.Cursor = Cursors.Default;
		this.SecondLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.SecondLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.SecondLabel.Location = new System.Drawing.Point(18, 46);
		this.SecondLabel.Name = ResourceStrings.GetString(-782329223);
		this.SecondLabel.RightToLeft = RightToLeft.No;
		this.SecondLabel.Size = new System.Drawing.Size(119, 17);
		this.SecondLabel.TabIndex = 22;
		this.SecondLabel.Text = ResourceStrings.GetString(-782329269);
		this.SecondLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		this.SecondLabel.Visible = false;
		// 
		// ValueBox
		// 
		this.ValueBox.AcceptsReturn = true;
		this.ValueBox.BackColor = System.Drawing.SystemColors.Window;
		this.ValueBox.Cursor = Cursors.IBeam;
		this.ValueBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.ValueBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.ValueBox.Location = new System.Drawing.Point(144, 16);
		this.ValueBox.MaxLength = 0;
		this.ValueBox.Name = ResourceStrings.GetString(-782329452);
		this.ValueBox.RightToLeft = RightToLeft.No;
		this.ValueBox.Size = new System.Drawing.Size(49, 20);
		this.ValueBox.TabIndex = 0;
		this.ValueBox.TextAlign = HorizontalAlignment.Center;
		this.ValueBox.Enter += new System.EventHandler(this.ParamValue_GotFocus);
		this.ValueBox.Validating += new System.ComponentModel.CancelEventHandler(this.FailsafeValue_Validating);
		this.ValueBox.Validated += new System.EventHandler(this.ParamValue_Validated);
		// 
		// ValueUnitLabel
		// 
		this.ValueUnitLabel.BackColor = System.Drawing.SystemColors.Control;
		this.ValueUnitLabel.Cursor = Cursors.Default;
		this.ValueUnitLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.ValueUnitLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.ValueUnitLabel.Location = new System.Drawing.Point(200, 20);
		this.ValueUnitLabel.Name = ResourceStrings.GetString(-782329437);
		this.ValueUnitLabel.RightToLeft = RightToLeft.No;
		this.ValueUnitLabel.Size = new System.Drawing.Size(37, 17);
		this.ValueUnitLabel.TabIndex = 21;
		this.ValueUnitLabel.Text = ResourceStrings.GetString(-782362919);
		// 
		// ValueCaptionLabel
		// 
		this.ValueCaptionLabel.BackColor = System.Drawing.SystemColors.Control;
		this.ValueCaptionLabel.Cursor = Cursors.Default;
		this.ValueCaptionLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.ValueCaptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.ValueCaptionLabel.Location = new System.Drawing.Point(18, 19);
		this.ValueCaptionLabel.Name = ResourceStrings.GetString(-782329422);
		this.ValueCaptionLabel.RightToLeft = RightToLeft.No;
		this.ValueCaptionLabel.Size = new System.Drawing.Size(119, 17);
		this.ValueCaptionLabel.TabIndex = 19;
		this.ValueCaptionLabel.Text = ResourceStrings.GetString(-782329269);
		this.ValueCaptionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// RiPanel
		// 
		this.RiPanel.Controls.Add(this.radRi2016);
		this.RiPanel.Controls.Add(this.radRI);
		this.RiPanel.Location = new System.Drawing.Point(3, 104);
		this.RiPanel.Name = ResourceStrings.GetString(-782329407);
		this.RiPanel.Size = new System.Drawing.Size(275, 203);
		this.RiPanel.TabIndex = 23;
		this.RiPanel.Visible = false;
		// 
		// radRi2016
		// 
		this.radRi2016.AutoSize = true;
		this.radRi2016.Location = new System.Drawing.Point(91, 71);
		this.radRi2016.Name = ResourceStrings.GetString(-782329387);
		this.radRi2016.Size = new System.Drawing.Size(86, 18);
		this.radRi2016.TabIndex = 1;
		this.radRi2016.Text = ResourceStrings.GetString(-782329371);
		this.radRi2016.UseVisualStyleBackColor = true;
		this.radRi2016.CheckedChanged += new System.EventHandler(this.radRi2016_CheckedChanged);
		// 
		// radRI
		// 
		this.radRI.AutoSize = true;
		this.radRI.Checked = true;
		this.radRI.Location = new System.Drawing.Point(91, 47);
		this.radRI.Name = ResourceStrings.GetString(-782329357);
		this.radRI.Size = new System.Drawing.Size(86, 18);
		this.radRI.TabIndex = 0;
		this.radRI.TabStop = true;
		this.radRI.Text = ResourceStrings.GetString(-782329597);
		this.radRI.UseVisualStyleBackColor = true;
		this.radRI.CheckedChanged += new System.EventHandler((sender, e) =>
		{
			m_fRi2016 = !radRI.Checked;
		});
		// 
		// SpeechPanel
		// 
		this.SpeechPanel.Controls.Add(this.chkRiMTINoNoise);
		this.SpeechPanel.Controls.Add(this.lblRiStiWeighting);
		this.SpeechPanel.Controls.Add(this.cmbRiStititWeighting);
		this.SpeechPanel.Controls.Add(this.chkRiMTIHearingThreshold);
		this.SpeechPanel.Controls.Add(this.chkRiMTIAuditoryMasking);
		this.SpeechPanel.Controls.Add(this.lblRiSpeech);
		this.SpeechPanel.Controls.Add(this.cmbRiSpeech);
		this.SpeechPanel.Location = new System.Drawing.Point(3, 102);
		this.SpeechPanel.Name = ResourceStrings.GetString(-782329583);
		this.SpeechPanel.Size = new System.Drawing.Size(275, 203);
		this.SpeechPanel.TabIndex = 22;
		this.SpeechPanel.Visible = false;
		// 
		// lblRiStiWeighting
		// 
		this.lblRiStiWeighting.AutoSize = true;
		this.lblRiStiWeighting.Location = new System.Drawing.Point(8, 70);
		this.lblRiStiWeighting.Name = ResourceStrings.GetString(-782308544);
		this.lblRiStiWeighting.Size = new System.Drawing.Size(95, 14);
		this.lblRiStiWeighting.TabIndex = 5;
		this.lblRiStiWeighting.Text = ResourceStrings.GetString(-782329567);
		// 
		// cmbRiStititWeighting
		// 
		this.cmbRiStititWeighting.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cmbRiStititWeighting.FormattingEnabled = true;
		this.cmbRiStititWeighting.Items.AddRange(new object[] { ResourceStrings.GetString(-782356291), ResourceStrings.GetString(-782308180), ResourceStrings.GetString(-782308172), ResourceStrings.GetString(-782308164) });
		this.cmbRiStititWeighting.Location = new System.Drawing.Point(109, 66);
		this.cmbRiStititWeighting.Name = ResourceStrings.GetString(-782308555);
		this.cmbRiStititWeighting.Size = new System.Drawing.Size(157, 22);
		this.cmbRiStititWeighting.TabIndex = 4;
		this.cmbRiStititWeighting.SelectedIndexChanged += new System.EventHandler((sender, e) =>
		{
			try
			{
				ParamType selectedParameter = GetSelectedParam();
				if (selectedParameter != ParamType.PAR_NONE)
				{
					var newSelection = cmbRiStititWeighting.SelectedItem.ToString().Substring(0, 1);
					if (selectedParameter == ParamType.PAR_STIUSER)
					{
						m_StiWeighting = ((ListItemEx<WeightingType>)cmbRiStititWeighting.SelectedItem).ItemData;
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		});
		// 
		// chkRiMTIHearingThreshold
		// 
		this.chkRiMTIHearingThreshold.AutoSize = true;
		this.chkRiMTIHearingThreshold.Location = new System.Drawing.Point(84, 136);
		this.chkRiMTIHearingThreshold.Name = ResourceStrings.GetString(-782329530);
		this.chkRiMTIHearingThreshold.Size = new System.Drawing.Size(114, 18);
		this.chkRiMTIHearingThreshold.TabIndex = 3;
		this.chkRiMTIHearingThreshold.Text = ResourceStrings.GetString(-782329515);
		this.chkRiMTIHearingThreshold.UseVisualStyleBackColor = true;
		this.chkRiMTIHearingThreshold.CheckedChanged += new System.EventHandler(this.chkHearingThreshold_CheckedChanged);
		// 
		// chkRiMTIAuditoryMasking
		// 
		this.chkRiMTIAuditoryMasking.AutoSize = true;
		this.chkRiMTIAuditoryMasking.Location = new System.Drawing.Point(84, 112);
		this.chkRiMTIAuditoryMasking.Name = ResourceStrings.GetString(-782329491);
		this.chkRiMTIAuditoryMasking.Size = new System.Drawing.Size(109, 18);
		this.chkRiMTIAuditoryMasking.TabIndex = 2;
		this.chkRiMTIAuditoryMasking.Text = ResourceStrings.GetString(-782329478);
		this.chkRiMTIAuditoryMasking.UseVisualStyleBackColor = true;
		this.chkRiMTIAuditoryMasking.CheckedChanged += new System.EventHandler((sender, e) =>
		{
			bool isMti = GetSelectedParam() == ParamType.PAR_MTI;
			if (isMti)
				m_fMTI_AuditoryMask = chkRiMTIAuditoryMasking.Checked;
			else
				m_fSTI_AuditoryMask = chkRiMTIAuditoryMasking.Checked;
		});
		// 
		// lblRiSpeech
		// 
		this.lblRiSpeech.AutoSize = true;
		this.lblRiSpeech.Location = new System.Drawing.Point(8, 44);
		this.lblRiSpeech.Name = ResourceStrings.GetString(-782308423);
		this.lblRiSpeech.Size = new System.Drawing.Size(95, 14);
		this.lblRiSpeech.TabIndex = 1;
		this.lblRiSpeech.Text = ResourceStrings.GetString(-782329707);
		// 
		// cmbRiSpeech
		// 
		this.cmbRiSpeech.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cmbRiSpeech.FormattingEnabled = true;
		this.cmbRiSpeech.Items.AddRange(new object[] { ResourceStrings.GetString(-782356291), ResourceStrings.GetString(-782308180), ResourceStrings.GetString(-782308172), ResourceStrings.GetString(-782308164) });
		this.cmbRiSpeech.Location = new System.Drawing.Point(109, 40);
		this.cmbRiSpeech.Name = ResourceStrings.GetString(-782329684);
		this.cmbRiSpeech.Size = new System.Drawing.Size(157, 22);
		this.cmbRiSpeech.TabIndex = 0;
		this.cmbRiSpeech.SelectedIndexChanged += new System.EventHandler(this.cmbSpeechSpectrum_SelectedIndexChanged);
		// 
		// SpectrumPanel
		// 
		this.SpectrumPanel.Controls.Add(this.LnxOrderBox);
		this.SpectrumPanel.Controls.Add(this.OrderLabel);
		this.SpectrumPanel.Controls.Add(this.lblResponse);
		this.SpectrumPanel.Controls.Add(this.cmbResponse);
		this.SpectrumPanel.Controls.Add(this.lblFunction);
		this.SpectrumPanel.Controls.Add(this.cmbFunction);
		this.SpectrumPanel.Location = new System.Drawing.Point(3, 102);
		this.SpectrumPanel.Name = ResourceStrings.GetString(-782329670);
		this.SpectrumPanel.Size = new System.Drawing.Size(275, 203);
		this.SpectrumPanel.TabIndex = 2;
		this.SpectrumPanel.Visible = false;
		// 
		// LnxOrderBox
		// 
		this.LnxOrderBox.AcceptsReturn = true;
		this.LnxOrderBox.BackColor = System.Drawing.SystemColors.Window;
		this.LnxOrderBox.Cursor = Cursors.IBeam;
		this.LnxOrderBox.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.LnxOrderBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.LnxOrderBox.Location = new System.Drawing.Point(144, 118);
		this.LnxOrderBox.MaxLength = 0;
		this.LnxOrderBox.Name = ResourceStrings.GetString(-782329651);
		this.LnxOrderBox.RightToLeft = RightToLeft.No;
		this.LnxOrderBox.Size = new System.Drawing.Size(49, 20);
		this.LnxOrderBox.TabIndex = 0;
		this.LnxOrderBox.TextAlign = HorizontalAlignment.Center;
		this.LnxOrderBox.Enter += new System.EventHandler(this.ParamValue_GotFocus);
		this.LnxOrderBox.Validating += new System.ComponentModel.CancelEventHandler(this.txtLnxUnit_Validating);
		this.LnxOrderBox.Validated += new System.EventHandler(this.ParamValue_Validated);
		// 
		// OrderLabel
		// 
		this.OrderLabel.BackColor = System.Drawing.SystemColors.Control;
		this.OrderLabel.Cursor = Cursors.Default;
		this.OrderLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.OrderLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.OrderLabel.Location = new System.Drawing.Point(55, 121);
		this.OrderLabel.Name = ResourceStrings.GetString(-782329639);
		this.OrderLabel.RightToLeft = RightToLeft.No;
		this.OrderLabel.Size = new System.Drawing.Size(82, 17);
		this.OrderLabel.TabIndex = 12;
		this.OrderLabel.Text = ResourceStrings.GetString(-782329611);
		this.OrderLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// lblResponse
		// 
		this.lblResponse.AutoSize = true;
		this.lblResponse.Location = new System.Drawing.Point(55, 82);
		this.lblResponse.Name = ResourceStrings.GetString(-782329853);
		this.lblResponse.Size = new System.Drawing.Size(82, 14);
		this.lblResponse.TabIndex = 3;
		this.lblResponse.Text = ResourceStrings.GetString(-782329825);
		// 
		// cmbResponse
		// 
		this.cmbResponse.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cmbResponse.FormattingEnabled = true;
		this.cmbResponse.Items.AddRange(new object[] { ResourceStrings.GetString(-782329815), ResourceStrings.GetString(-782329796) });
		this.cmbResponse.Location = new System.Drawing.Point(145, 79);
		this.cmbResponse.Name = ResourceStrings.GetString(-782329789);
		this.cmbResponse.Size = new System.Drawing.Size(92, 22);
		this.cmbResponse.TabIndex = 2;
		this.cmbResponse.SelectedIndexChanged += new System.EventHandler(this.cmbResponse_SelectedIndexChanged);
		// 
		// lblFunction
		// 
		this.lblFunction.AutoSize = true;
		this.lblFunction.Location = new System.Drawing.Point(26, 46);
		this.lblFunction.Name = ResourceStrings.GetString(-782329761);
		this.lblFunction.Size = new System.Drawing.Size(112, 14);
		this.lblFunction.TabIndex = 1;
		this.lblFunction.Text = ResourceStrings.GetString(-782329749);
		// 
		// cmbFunction
		// 
		this.cmbFunction.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cmbFunction.FormattingEnabled = true;
		this.cmbFunction.Items.AddRange(new object[] { ResourceStrings.GetString(-782356291), ResourceStrings.GetString(-782308180), ResourceStrings.GetString(-782308172), ResourceStrings.GetString(-782308164) });
		this.cmbFunction.Location = new System.Drawing.Point(144, 40);
		this.cmbFunction.Name = ResourceStrings.GetString(-782329970);
		this.cmbFunction.Size = new System.Drawing.Size(92, 22);
		this.cmbFunction.TabIndex = 0;
		this.cmbFunction.SelectedIndexChanged += new System.EventHandler(this.cmbFunction_SelectedIndexChanged);
		// 
		// ErPanel
		// 
		this.ErPanel.BackgroundImage = (System.Drawing.Image)resources.GetObject(ResourceStrings.GetString(-782329958));
		this.ErPanel.BackgroundImageLayout = ImageLayout.Center;
		this.ErPanel.Controls.Add(this.TaperGroup);
		this.ErPanel.Controls.Add(this.CaptionLabel);
		this.ErPanel.Controls.Add(this.DenNegativeCheck);
		this.ErPanel.Controls.Add(this.NumNegativeCheck);
		this.ErPanel.Controls.Add(this.NumHiBox);
		this.ErPanel.Controls.Add(this.DenLoBox);
		this.ErPanel.Controls.Add(this.DenHiBox);
		this.ErPanel.Controls.Add(this.NumLoBox);
		this.ErPanel.Location = new System.Drawing.Point(3, 103);
		this.ErPanel.Name = ResourceStrings.GetString(-782329922);
		this.ErPanel.Size = new System.Drawing.Size(275, 202);
		this.ErPanel.TabIndex = 21;
		this.ErPanel.Visible = false;
		// 
		// DenLoBox
		// 
		this.DenLoBox.Location = new System.Drawing.Point(148, 166);
		this.DenLoBox.Name = ResourceStrings.GetString(-782329918);
		this.DenLoBox.Size = new System.Drawing.Size(33, 20);
		this.DenLoBox.TabIndex = 2;
		this.DenLoBox.Enter += new System.EventHandler(this.ParamValue_GotFocus);
		this.DenLoBox.Validating += new System.ComponentModel.CancelEventHandler(this.ErDenLo_Validating);
		this.DenLoBox.Validated += new System.EventHandler(this.ParamValue_Validated);
		// 
		// DenHiBox
		// 
		this.DenHiBox.Location = new System.Drawing.Point(148, 104);
		this.DenHiBox.Name = ResourceStrings.GetString(-782329901);
		this.DenHiBox.Size = new System.Drawing.Size(33, 20);
		this.DenHiBox.TabIndex = 1;
		this.DenHiBox.Enter += new System.EventHandler(this.ParamValue_GotFocus);
		this.DenHiBox.Validating += new System.ComponentModel.CancelEventHandler(this.ErDenValue_Validating);
		this.DenHiBox.Validated += new System.EventHandler(this.ParamValue_Validated);
		// 
		// NumLoBox
		// 
		this.NumLoBox.Location = new System.Drawing.Point(148, 78);
		this.NumLoBox.Name = ResourceStrings.GetString(-782329888);
		this.NumLoBox.Size = new System.Drawing.Size(33, 20);
		this.NumLoBox.TabIndex = 0;
		this.NumLoBox.Enter += new System.EventHandler(this.ParamValue_GotFocus);
		this.NumLoBox.Validating += new System.ComponentModel.CancelEventHandler(this.ErNumLo_Validating);
		this.NumLoBox.Validated += new System.EventHandler(this.ParamValue_Validated);
		// 
		// ErrorNotifier
		// 
		this.ErrorNotifier.ContainerControl = this;
		// 
		// chkRiMTINoNoise
		// 
		this.chkRiMTINoNoise.AutoSize = true;
		this.chkRiMTINoNoise.Location = new System.Drawing.Point(84, 160);
		this.chkRiMTINoNoise.Name = ResourceStrings.GetString(-782329871);
		this.chkRiMTINoNoise.Size = new System.Drawing.Size(94, 18);
		this.chkRiMTINoNoise.TabIndex = 6;
		this.chkRiMTINoNoise.Text = ResourceStrings.GetString(-782330098);
		this.chkRiMTINoNoise.UseVisualStyleBackColor = true;
		this.chkRiMTINoNoise.CheckedChanged += new System.EventHandler((sender, e) =>
		{
			bool isMti = GetSelectedParam() == ParamType.PAR_MTI;
			if (isMti)
				m_fMTI_NoNoise = chkRiMTINoNoise.Checked;
			else
				m_fSTI_NoNoise = chkRiMTINoNoise.Checked;
		});
		// 
		// ParameterEditorForm
		// 
		this.AcceptButton = this.SaveButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.CancelButton = this.CloseButton;
		this.ClientSize = new System.Drawing.Size(648, 372);
		this.Controls.Add(this.CloseButton);
		this.Controls.Add(this.HelpButton);
		this.Controls.Add(this.SaveButton);
		this.Controls.Add(this.ParamTree);
		this.Controls.Add(this.TreeLabel);
		this.Controls.Add(this.DetailGroup);
		this.HelpProvider1.SetHelpKeyword(this, ResourceStrings.GetString(-782330086));
		this.HelpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
		this.Icon = (System.Drawing.Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStrings.GetString(-782330053);
		this.HelpProvider1.SetShowHelp(this, true);
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = ResourceStrings.GetString(-782330025);
		this.Shown += new System.EventHandler(this.ParameterEditorForm_Shown);
		this.TaperGroup.ResumeLayout(false);
		this.TaperGroup.PerformLayout();
		this.ValuePanel.ResumeLayout(false);
		this.ValuePanel.PerformLayout();
		this.DetailGroup.ResumeLayout(false);
		this.NumericPanel.ResumeLayout(false);
		this.NumericPanel.PerformLayout();
		this.RiPanel.ResumeLayout(false);
		this.RiPanel.PerformLayout();
		this.SpeechPanel.ResumeLayout(false);
		this.SpeechPanel.PerformLayout();
		this.SpectrumPanel.ResumeLayout(false);
		this.SpectrumPanel.PerformLayout();
		this.ErPanel.ResumeLayout(false);
		this.ErPanel.PerformLayout();
		((System.ComponentModel.ISupportInitialize)this.ErrorNotifier).EndInit();
		this.ResumeLayout(false);
	}
}
