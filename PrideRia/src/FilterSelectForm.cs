/*
 * Shows a grid of toggle-style radio buttons from which the user picks one FilterId. On Load, each
 * button's Name is parsed from character 11 onward as a short and mapped to its button. On Shown,
 * buttons for filters the target does not support are disabled, and the current selection is
 * checked and highlighted. Later check changes update the selection. Releasing the mouse on a
 * button or pressing Escape closes the form, and the caller then reads GetSelectedFilter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain.Filter;
using PrideRia.Services;

internal sealed class FilterSelectForm : Form
{
	/// <summary>
	/// Stays true from construction until OnFormShown ends, so OnFilterCheckedChanged ignores the
	/// programmatic Checked = true made there.
	/// </summary>
	private bool isInitializing;

	private int filterTarget;

	private bool showExtended;

	private bool disableEffects;

	/// <summary>
	/// Filled only in OnFormLoad. A FilterId without a button makes the later indexer lookups
	/// throw, and the handlers route that exception to ExceptionHandler.
	/// </summary>
	private Dictionary<FilterId, RadioButton> radioButtons;

	private FilterId selectedFilter;

	private IContainer components;

	internal RadioButton FilterOption82;

	internal RadioButton FilterOption81;

	internal RadioButton FilterOption80;

	internal RadioButton FilterOption79;

	internal RadioButton FilterOption77;

	internal RadioButton FilterOption76;

	internal ToolTip toolTip;

	internal RadioButton FilterOption78;

	internal RadioButton FilterOption75;

	internal RadioButton FilterOption74;

	internal RadioButton FilterOption73;

	internal RadioButton FilterOption72;

	internal RadioButton FilterOption71;

	internal RadioButton FilterOption70;

	internal RadioButton FilterOption69;

	internal RadioButton FilterOption68;

	internal RadioButton FilterOption67;

	internal RadioButton FilterOption66;

	internal RadioButton FilterOption65;

	internal RadioButton FilterOption64;

	internal RadioButton FilterOption63;

	internal RadioButton FilterOption62;

	internal RadioButton FilterOption61;

	internal RadioButton FilterOption60;

	internal RadioButton FilterOption59;

	internal RadioButton FilterOption58;

	internal RadioButton FilterOption57;

	internal RadioButton FilterOption56;

	internal RadioButton FilterOption55;

	internal RadioButton FilterOption54;

	internal RadioButton FilterOption42;

	internal RadioButton FilterOption83;

	internal RadioButton FilterOption52;

	internal RadioButton FilterOption51;

	internal RadioButton FilterOption50;

	internal RadioButton FilterOption49;

	internal HelpProvider helpProvider;

	internal RadioButton FilterOption48;

	internal RadioButton FilterOption53;

	internal RadioButton FilterOption47;

	internal RadioButton FilterOption46;

	internal RadioButton FilterOption45;

	internal RadioButton FilterOption44;

	internal RadioButton FilterOption43;

	internal FilterSelectForm(int target, FilterId filter, bool extended, bool noEffects)
	{
		isInitializing = true;
		filterTarget = target;
		showExtended = extended;
		disableEffects = noEffects;
		SetSelectedFilter(filter);
		radioButtons = new Dictionary<FilterId, RadioButton>();
		InitializeComponent();
	}

	internal FilterId GetSelectedFilter()
	{
		return selectedFilter;
	}

	internal void SetSelectedFilter(FilterId filter)
	{
		selectedFilter = filter;
	}

	private void OnFormLoad(object sender, EventArgs e)
	{
		try
		{
			if (!showExtended)
			{
				// Cuts the form just below the top of FilterOption83 (301 + 4 = 305), hiding it
				// and FilterOption42 at y 325.
				Height = FilterOption83.Top + 4;
			}
			radioButtons.Clear();
			foreach (Control control in Controls)
			{
				// The exact type test skips subclasses. A RadioButton whose name does not parse,
				// or that repeats an id, throws and leaves the rest of the buttons unmapped.
				if (control.GetType() == typeof(RadioButton))
				{
					RadioButton radioButton = (RadioButton)control;
					FilterId key = (FilterId)short.Parse(radioButton.Name.Substring(11));
					radioButtons.Add(key, radioButton);
				}
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void OnFormShown(object sender, EventArgs e)
	{
		try
		{
			// Both ranges are inclusive enum spans. Every id in them needs a mapped button, or the
			// loop stops at the first missing one and the selection is never checked.
			for (FilterId filterId = FilterId.AMPLITUDE; filterId <= FilterId.FADER; filterId++)
			{
				if (!FilterSupport.IsValidFilter(filterId, filterTarget))
				{
					radioButtons[filterId].Enabled = false;
				}
			}
			for (FilterId filterId2 = FilterId.DISTANCING; filterId2 <= FilterId.TIMEBOMB; filterId2++)
			{
				// When effects are off, the whole range is disabled regardless of the target.
				if (disableEffects || !FilterSupport.IsValidFilter(filterId2, filterTarget))
				{
					radioButtons[filterId2].Enabled = false;
				}
			}
			// Runs while isInitializing is still true, so this check does not pass through the
			// selection-change logic. Settings colour index 5 marks the current choice.
			radioButtons[GetSelectedFilter()].Checked = true;
			radioButtons[GetSelectedFilter()].BackColor = Settings.Instance().Color[5];
			radioButtons[GetSelectedFilter()].Select();
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
		finally
		{
			isInitializing = false;
		}
	}

	private void OnFilterCheckedChanged(object sender, EventArgs e)
	{
		try
		{
			if (!isInitializing && ((RadioButton)sender).Checked)
			{
				RadioButton radioButton = (RadioButton)sender;
				short num = short.Parse(radioButton.Name.Substring(11));
				// Clears the old highlight before the selection moves, so at most one button keeps
				// the colour.
				radioButtons[GetSelectedFilter()].BackColor = SystemColors.Control;
				SetSelectedFilter((FilterId)num);
				Refresh();
			}
		}
		catch (Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void OnFilterMouseUp(object sender, MouseEventArgs e)
	{
		// Windows Forms raises Click, which checks the button, before MouseUp, so the new
		// selection is already stored when the form closes.
		Close();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void ConfigureFilterButton(RadioButton button, Point location, Size size, int tabIndex, string name, string text)
	{
		// Button appearance makes each radio button draw as a push-style toggle while keeping
		// single-choice behaviour within the form.
		button.Appearance = Appearance.Button;
		button.BackColor = SystemColors.Control;
		button.Cursor = Cursors.Default;
		button.FlatStyle = FlatStyle.System;
		button.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
		button.ForeColor = SystemColors.ControlText;
		button.Location = location;
		button.Name = name;
		button.RightToLeft = RightToLeft.No;
		button.Size = size;
		button.TabIndex = tabIndex;
		button.TabStop = true;
		button.Text = text;
		button.TextAlign = ContentAlignment.MiddleCenter;
		button.UseVisualStyleBackColor = false;
		button.CheckedChanged += OnFilterCheckedChanged;
		button.MouseUp += OnFilterMouseUp;
	}

	/// <summary>
	/// Lays the buttons out in columns at x 0, 44, 88 and 132: short buttons step 20 pixels, tall
	/// ones 60, and two wide bars sit at the bottom. KeyPreview lets the form see Escape (27) even
	/// when a button has focus.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		FilterOption82 = new RadioButton();
		FilterOption81 = new RadioButton();
		FilterOption80 = new RadioButton();
		FilterOption79 = new RadioButton();
		FilterOption77 = new RadioButton();
		FilterOption76 = new RadioButton();
		toolTip = new ToolTip(components);
		FilterOption78 = new RadioButton();
		FilterOption75 = new RadioButton();
		FilterOption74 = new RadioButton();
		FilterOption73 = new RadioButton();
		FilterOption72 = new RadioButton();
		FilterOption71 = new RadioButton();
		FilterOption70 = new RadioButton();
		FilterOption69 = new RadioButton();
		FilterOption68 = new RadioButton();
		FilterOption67 = new RadioButton();
		FilterOption66 = new RadioButton();
		FilterOption65 = new RadioButton();
		FilterOption64 = new RadioButton();
		FilterOption63 = new RadioButton();
		FilterOption62 = new RadioButton();
		FilterOption61 = new RadioButton();
		FilterOption60 = new RadioButton();
		FilterOption59 = new RadioButton();
		FilterOption58 = new RadioButton();
		FilterOption57 = new RadioButton();
		FilterOption56 = new RadioButton();
		FilterOption55 = new RadioButton();
		FilterOption54 = new RadioButton();
		FilterOption42 = new RadioButton();
		FilterOption83 = new RadioButton();
		FilterOption52 = new RadioButton();
		FilterOption51 = new RadioButton();
		FilterOption50 = new RadioButton();
		FilterOption49 = new RadioButton();
		helpProvider = new HelpProvider();
		FilterOption48 = new RadioButton();
		FilterOption53 = new RadioButton();
		FilterOption47 = new RadioButton();
		FilterOption46 = new RadioButton();
		FilterOption45 = new RadioButton();
		FilterOption44 = new RadioButton();
		FilterOption43 = new RadioButton();
		SuspendLayout();
		Size shortSize = new Size(41, 17);
		Size tallSize = new Size(41, 57);
		Size wideSize = new Size(173, 21);
		ConfigureFilterButton(FilterOption82, new Point(132, 281), shortSize, 82, ResourceStrings.GetString(-782284715), ResourceStrings.GetString(-782346926));
		ConfigureFilterButton(FilterOption81, new Point(132, 261), shortSize, 81, ResourceStrings.GetString(-782284703), ResourceStrings.GetString(-782346884));
		ConfigureFilterButton(FilterOption80, new Point(132, 241), shortSize, 80, ResourceStrings.GetString(-782284675), ResourceStrings.GetString(-782347098));
		ConfigureFilterButton(FilterOption79, new Point(132, 221), shortSize, 79, ResourceStrings.GetString(-782284919), ResourceStrings.GetString(-782347072));
		ConfigureFilterButton(FilterOption77, new Point(132, 181), shortSize, 77, ResourceStrings.GetString(-782284891), ResourceStrings.GetString(-782347241));
		ConfigureFilterButton(FilterOption76, new Point(132, 161), shortSize, 76, ResourceStrings.GetString(-782284879), ResourceStrings.GetString(-782347216));
		ConfigureFilterButton(FilterOption78, new Point(132, 201), shortSize, 78, ResourceStrings.GetString(-782284851), ResourceStrings.GetString(-782347030));
		ConfigureFilterButton(FilterOption75, new Point(132, 141), shortSize, 75, ResourceStrings.GetString(-782284839), ResourceStrings.GetString(-782347171));
		ConfigureFilterButton(FilterOption74, new Point(132, 121), shortSize, 74, ResourceStrings.GetString(-782284811), ResourceStrings.GetString(-782347386));
		ConfigureFilterButton(FilterOption73, new Point(132, 101), shortSize, 73, ResourceStrings.GetString(-782285055), ResourceStrings.GetString(-782347357));
		ConfigureFilterButton(FilterOption72, new Point(132, 81), shortSize, 72, ResourceStrings.GetString(-782285027), ResourceStrings.GetString(-782347316));
		ConfigureFilterButton(FilterOption71, new Point(132, 61), shortSize, 71, ResourceStrings.GetString(-782285015), ResourceStrings.GetString(-782347287));
		ConfigureFilterButton(FilterOption70, new Point(132, 41), shortSize, 70, ResourceStrings.GetString(-782284987), ResourceStrings.GetString(-782347502));
		ConfigureFilterButton(FilterOption69, new Point(132, 21), shortSize, 69, ResourceStrings.GetString(-782284975), ResourceStrings.GetString(-782347457));
		ConfigureFilterButton(FilterOption68, new Point(132, 1), shortSize, 68, ResourceStrings.GetString(-782284947), ResourceStrings.GetString(-782347432));
		ConfigureFilterButton(FilterOption67, new Point(44, 281), shortSize, 67, ResourceStrings.GetString(-782284935), ResourceStrings.GetString(-782347644));
		ConfigureFilterButton(FilterOption66, new Point(44, 261), shortSize, 66, ResourceStrings.GetString(-782285163), ResourceStrings.GetString(-782347616));
		ConfigureFilterButton(FilterOption65, new Point(44, 241), shortSize, 65, ResourceStrings.GetString(-782285151), ResourceStrings.GetString(-782347572));
		ConfigureFilterButton(FilterOption64, new Point(44, 221), shortSize, 64, ResourceStrings.GetString(-782285123), ResourceStrings.GetString(-782347544));
		ConfigureFilterButton(FilterOption63, new Point(44, 201), shortSize, 63, ResourceStrings.GetString(-782285111), ResourceStrings.GetString(-782347756));
		ConfigureFilterButton(FilterOption62, new Point(44, 181), shortSize, 62, ResourceStrings.GetString(-782285083), ResourceStrings.GetString(-782347728));
		ConfigureFilterButton(FilterOption61, new Point(44, 161), shortSize, 61, ResourceStrings.GetString(-782285071), ResourceStrings.GetString(-782347684));
		ConfigureFilterButton(FilterOption60, new Point(44, 141), shortSize, 60, ResourceStrings.GetString(-782285299), ResourceStrings.GetString(-782347656));
		ConfigureFilterButton(FilterOption59, new Point(44, 121), shortSize, 59, ResourceStrings.GetString(-782285287), ResourceStrings.GetString(-782347868));
		ConfigureFilterButton(FilterOption58, new Point(44, 101), shortSize, 58, ResourceStrings.GetString(-782285259), ResourceStrings.GetString(-782347840));
		ConfigureFilterButton(FilterOption57, new Point(44, 81), shortSize, 57, ResourceStrings.GetString(-782285247), ResourceStrings.GetString(-782347793));
		ConfigureFilterButton(FilterOption56, new Point(44, 61), shortSize, 56, ResourceStrings.GetString(-782285219), ResourceStrings.GetString(-782348022));
		ConfigureFilterButton(FilterOption55, new Point(44, 41), shortSize, 55, ResourceStrings.GetString(-782285207), ResourceStrings.GetString(-782347077));
		FilterOption55.Tag = string.Empty;
		ConfigureFilterButton(FilterOption54, new Point(44, 21), shortSize, 54, ResourceStrings.GetString(-782285435), ResourceStrings.GetString(-782347953));
		FilterOption54.Tag = string.Empty;
		ConfigureFilterButton(FilterOption42, new Point(0, 325), wideSize, 42, ResourceStrings.GetString(-782285423), ResourceStrings.GetString(-782285395));
		ConfigureFilterButton(FilterOption83, new Point(0, 301), wideSize, 83, ResourceStrings.GetString(-782285377), ResourceStrings.GetString(-782285365));
		ConfigureFilterButton(FilterOption52, new Point(88, 241), tallSize, 52, ResourceStrings.GetString(-782285350), ResourceStrings.GetString(-782346884));
		FilterOption52.Tag = string.Empty;
		ConfigureFilterButton(FilterOption51, new Point(88, 181), tallSize, 51, ResourceStrings.GetString(-782285322), ResourceStrings.GetString(-782347030));
		ConfigureFilterButton(FilterOption50, new Point(88, 121), tallSize, 50, ResourceStrings.GetString(-782285563), ResourceStrings.GetString(-782347171));
		ConfigureFilterButton(FilterOption49, new Point(88, 61), tallSize, 49, ResourceStrings.GetString(-782285552), ResourceStrings.GetString(-782347316));
		helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
		ConfigureFilterButton(FilterOption48, new Point(88, 1), tallSize, 48, ResourceStrings.GetString(-782285521), ResourceStrings.GetString(-782347457));
		ConfigureFilterButton(FilterOption53, new Point(44, 1), shortSize, 53, ResourceStrings.GetString(-782285510), ResourceStrings.GetString(-782347549));
		FilterOption53.Tag = string.Empty;
		ConfigureFilterButton(FilterOption47, new Point(0, 241), tallSize, 47, ResourceStrings.GetString(-782285482), ResourceStrings.GetString(-782347616));
		ConfigureFilterButton(FilterOption46, new Point(0, 181), tallSize, 46, ResourceStrings.GetString(-782285467), ResourceStrings.GetString(-782347756));
		ConfigureFilterButton(FilterOption45, new Point(0, 121), tallSize, 45, ResourceStrings.GetString(-782285456), ResourceStrings.GetString(-782347656));
		ConfigureFilterButton(FilterOption44, new Point(0, 61), tallSize, 44, ResourceStrings.GetString(-782285681), ResourceStrings.GetString(-782347793));
		ConfigureFilterButton(FilterOption43, new Point(0, 1), tallSize, 43, ResourceStrings.GetString(-782285670), ResourceStrings.GetString(-782347953));
		FilterOption43.Tag = string.Empty;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(174, 348);
		ControlBox = false;
		Controls.AddRange(new Control[]
		{
			FilterOption82, FilterOption81, FilterOption80, FilterOption79, FilterOption77, FilterOption76, FilterOption78, FilterOption75,
			FilterOption74, FilterOption73, FilterOption72, FilterOption71, FilterOption70, FilterOption69, FilterOption68, FilterOption67,
			FilterOption66, FilterOption65, FilterOption64, FilterOption63, FilterOption62, FilterOption61, FilterOption60, FilterOption59,
			FilterOption58, FilterOption57, FilterOption56, FilterOption55, FilterOption54, FilterOption42, FilterOption83, FilterOption52,
			FilterOption51, FilterOption50, FilterOption49, FilterOption48, FilterOption53, FilterOption47, FilterOption46, FilterOption45,
			FilterOption44, FilterOption43
		});
		FormBorderStyle = FormBorderStyle.FixedSingle;
		helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782285655));
		helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
		KeyPreview = true;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = ResourceStrings.GetString(-782285622);
		helpProvider.SetShowHelp(this, true);
		ShowIcon = false;
		ShowInTaskbar = false;
		SizeGripStyle = SizeGripStyle.Hide;
		StartPosition = FormStartPosition.Manual;
		TopMost = true;
		Load += OnFormLoad;
		Shown += OnFormShown;
		KeyPress += (sender, e) =>
		{
			if (e.KeyChar == 27)
			{
				Close();
			}
		};
		ResumeLayout(false);
	}
}
