/*
 * Shows a directivity plot window that hands most user actions to a Controller and redraws when
 * the controller signals. The constructor gives the controller an audio-file or text-file adapter,
 * then listens for its Exit, Progress, Update and UpdateSelection events. UpdateSelection switches
 * the left pane between a grid of filter toggle buttons for audio sources and a checkable curve
 * list for other sources. Painting, clicks, the mouse wheel and keyboard shortcuts all call back
 * into the same controller. The form owns the controller and releases it once, on closing or
 * disposal. Event handlers catch their own exceptions and pass them to ExceptionHandler.
 */
using PrideRia.App.DirectivityPlot;
using PrideRia.Services;
using PrideRia.Services.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class DirectivityPlotForm : Form
{
	/// <summary>
	/// Owned by this form. ReleaseController disposes it and sets it to null, and after that the
	/// SizeChanged handler stops using it.
	/// </summary>
	private global::PrideRia.App.DirectivityPlot.Controller controller;

	private global::System.ComponentModel.IContainer components;

	internal global::System.Windows.Forms.ToolStripProgressBar progressBar;

	internal global::System.Windows.Forms.ToolStripButton saveButton;

	internal global::System.Windows.Forms.ToolStripButton separatorButton;

	internal global::System.Windows.Forms.ToolStripButton propertiesButton;

	internal global::System.Windows.Forms.HelpProvider helpProvider;

	internal global::System.Windows.Forms.PictureBox plotBox;

	private global::System.Windows.Forms.ToolStripButton openButton;

	private global::System.Windows.Forms.SplitContainer mainSplitContainer;

	private global::System.Windows.Forms.SplitContainer filterSplitContainer;

	/// <summary>
	/// One of 40 filter checkboxes drawn as toggle buttons. Each Tag holds text that the filter
	/// handlers convert to Int16 and cast to a FilterId.
	/// </summary>
	private global::System.Windows.Forms.CheckBox filterCheckBox01;

	private global::System.Windows.Forms.CheckBox filterCheckBox02;

	private global::System.Windows.Forms.CheckBox filterCheckBox03;

	private global::System.Windows.Forms.CheckBox filterCheckBox04;

	private global::System.Windows.Forms.CheckBox filterCheckBox05;

	private global::System.Windows.Forms.CheckBox filterCheckBox06;

	private global::System.Windows.Forms.CheckBox filterCheckBox07;

	private global::System.Windows.Forms.CheckBox filterCheckBox08;

	private global::System.Windows.Forms.CheckBox filterCheckBox09;

	private global::System.Windows.Forms.CheckBox filterCheckBox10;

	private global::System.Windows.Forms.CheckBox filterCheckBox11;

	private global::System.Windows.Forms.CheckBox filterCheckBox12;

	private global::System.Windows.Forms.CheckBox filterCheckBox13;

	private global::System.Windows.Forms.CheckBox filterCheckBox14;

	private global::System.Windows.Forms.CheckBox filterCheckBox15;

	private global::System.Windows.Forms.CheckBox filterCheckBox16;

	private global::System.Windows.Forms.CheckBox filterCheckBox17;

	private global::System.Windows.Forms.CheckBox filterCheckBox18;

	private global::System.Windows.Forms.CheckBox filterCheckBox19;

	private global::System.Windows.Forms.CheckBox filterCheckBox20;

	private global::System.Windows.Forms.CheckBox filterCheckBox21;

	private global::System.Windows.Forms.CheckBox filterCheckBox22;

	private global::System.Windows.Forms.CheckBox filterCheckBox23;

	private global::System.Windows.Forms.CheckBox filterCheckBox24;

	private global::System.Windows.Forms.CheckBox filterCheckBox25;

	private global::System.Windows.Forms.CheckBox filterCheckBox26;

	private global::System.Windows.Forms.CheckBox filterCheckBox27;

	private global::System.Windows.Forms.CheckBox filterCheckBox28;

	private global::System.Windows.Forms.CheckBox filterCheckBox29;

	private global::System.Windows.Forms.CheckBox filterCheckBox30;

	private global::System.Windows.Forms.CheckBox filterCheckBox31;

	private global::System.Windows.Forms.CheckBox filterCheckBox32;

	private global::System.Windows.Forms.CheckBox filterCheckBox33;

	private global::System.Windows.Forms.CheckBox filterCheckBox34;

	private global::System.Windows.Forms.CheckBox filterCheckBox35;

	private global::System.Windows.Forms.CheckBox filterCheckBox36;

	private global::System.Windows.Forms.CheckBox filterCheckBox37;

	private global::System.Windows.Forms.CheckBox filterCheckBox38;

	private global::System.Windows.Forms.CheckBox filterCheckBox39;

	private global::System.Windows.Forms.CheckBox filterCheckBox40;

	internal global::System.Windows.Forms.ImageList treeImages;

	/// <summary>
	/// A checkable list of curves, shown in place of the filter grid when the source is not an
	/// audio file. Each node's Tag holds its Curve.
	/// </summary>
	private global::System.Windows.Forms.TreeView curveTree;

	internal global::System.Windows.Forms.PrintDialog printDialog;

	internal global::System.Windows.Forms.StatusStrip statusBar;

	internal global::System.Windows.Forms.ImageList iconSetOne;

	internal global::System.Windows.Forms.ImageList toolbarImages;

	internal global::System.Windows.Forms.ImageList iconSetTwo;

	internal global::System.Windows.Forms.ToolStrip toolStrip;

	internal global::System.Windows.Forms.ToolStripStatusLabel leftStatusLabel;

	internal global::System.Windows.Forms.ToolStripButton closeButton;

	internal global::System.Windows.Forms.ToolStripButton renderButton;

	internal global::System.Windows.Forms.ToolStripButton printButton;

	internal global::System.Windows.Forms.ToolStripStatusLabel messageLabel;

	internal DirectivityPlotForm(global::IxvoRix.AudioFile audioFile)
	{
		InitializeComponent();
		// Double buffering and a full repaint on resize let the plot redraw cleanly while the
		// window changes size.
		SetStyle(global::System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
		SetStyle(global::System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
		SetStyle(global::System.Windows.Forms.ControlStyles.ResizeRedraw, true);
		if (audioFile != null)
		{
			controller = new global::PrideRia.App.DirectivityPlot.Controller(new global::PrideRia.App.DirectivityPlot.AudioFileAdapter(audioFile));
		}
		else
		{
			// With no audio file, the controller still gets a source: a text-file adapter with an
			// empty name. So controller is never null once construction finishes.
			controller = new global::PrideRia.App.DirectivityPlot.Controller(new global::PrideRia.App.DirectivityPlot.TextFileAdapter(string.Empty));
		}
		controller.Exit += ControllerExit;
		controller.Progress += ControllerProgress;
		// Data changes from the controller only invalidate the plot box. The drawing itself
		// happens in the box's Paint handler through DrawCurves.
		controller.Update += delegate(object sender, global::System.EventArgs e)
		{
			plotBox.Invalidate();
		};
		controller.UpdateSelection += ControllerUpdateSelection;
	}

	private void FormShown(object sender, global::System.EventArgs e)
	{
		try
		{
			// The side pane starts collapsed. It reappears only when UpdateSelection picks a view
			// through ShowFilterButtons or ShowCurveList.
			mainSplitContainer.Panel1Collapsed = true;
			mainSplitContainer.SplitterDistance = filterSplitContainer.Panel1.Width;
			// RefreshSelection is skipped when the controller reports no file name.
			if (!string.IsNullOrEmpty(controller.FileName))
			{
				controller.RefreshSelection();
			}
		}
		catch (global::System.Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void FormLoad(object sender, global::System.EventArgs e)
	{
		try
		{
			MouseWheel += delegate(object wheelSender, global::System.Windows.Forms.MouseEventArgs wheelArgs)
			{
				try
				{
					// Integer division turns the wheel delta into whole steps. For example, 240
					// gives 2, -120 gives -1, and a partial delta of 60 gives 0, which means no
					// rotation.
					controller.RotateCurves(wheelArgs.Delta / 120);
				}
				catch (global::System.Exception wheelException)
				{
					ExceptionHandler.HandleException(wheelException);
				}
			};
			// GetFileName strips the directory, so the title shows only the file name after the
			// resource prefix.
			Text = ResourceStrings.GetString(-782346321) + global::System.IO.Path.GetFileName(controller.FileName);
		}
		catch (global::System.Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void FormClosingHandler(object sender, global::System.Windows.Forms.FormClosingEventArgs e)
	{
		ReleaseController();
	}

	private void PlotBoxMouseLeave(object sender, global::System.EventArgs e)
	{
		plotBox.Cursor = global::System.Windows.Forms.Cursors.Default;
	}

	private void PlotBoxResize(object sender, global::System.EventArgs e)
	{
		plotBox.Invalidate();
	}

	private void OpenButtonClick(object sender, global::System.EventArgs e)
	{
		try
		{
			controller.Open();
			// The title is rebuilt after Open so that it shows the newly opened file.
			Text = ResourceStrings.GetString(-782346321) + global::System.IO.Path.GetFileName(controller.FileName);
		}
		catch (global::System.Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void RenderButtonClick(object sender, global::System.EventArgs e)
	{
		try
		{
			// The ratio passed is the plot box height over its width. For example, 443 / 446 ≈
			// 0.993, so the controller receives the on-screen proportions.
			controller.CopyImageToClipboard(Handle, (float)plotBox.Height / (float)plotBox.Width);
		}
		catch (global::System.Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void PrintButtonClick(object sender, global::System.EventArgs e)
	{
		try
		{
			controller.Print();
		}
		catch (global::System.Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void ControllerExit(object sender, global::System.EventArgs e)
	{
		try
		{
			Close();
		}
		catch (global::System.Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void ControllerProgress(object sender, global::System.ComponentModel.ProgressChangedEventArgs e)
	{
		// Negative percentages are ignored, and the bar keeps its previous value.
		if (e.ProgressPercentage >= 0)
		{
			progressBar.Value = e.ProgressPercentage;
		}
	}

	private void ControllerUpdateSelection(object sender, global::System.EventArgs e)
	{
		// The source type alone decides which view fills the left pane.
		if (controller.IsAudioFile)
		{
			ShowFilterButtons();
		}
		else
		{
			ShowCurveList();
		}
	}

	private void FilterCheckedChanged(object sender, global::System.EventArgs e)
	{
		try
		{
			// The CursorKeeper is disposed when the block ends, including when the controller
			// throws.
			using (new global::PrideRia.Services.UI.CursorKeeper(global::System.Windows.Forms.Cursors.WaitCursor))
			{
				global::System.Windows.Forms.CheckBox checkBox = sender as global::System.Windows.Forms.CheckBox;
				global::IxvoRix.FilterId key = (global::IxvoRix.FilterId)global::System.Convert.ToInt16(checkBox.Tag);
				// A checked button adds the filter and an unchecked one deactivates it. When
				// ShowFilterButtons sets Checked, this handler also runs whenever the value
				// actually changes.
				if (checkBox.Checked)
				{
					controller.AddFilter(key);
				}
				else
				{
					controller.DeactivateFilter(key);
				}
				// The frame is redrawn after each change so that it uses the controller's current
				// color for this filter.
				DrawFilterFrame(checkBox);
			}
		}
		catch (global::System.Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void FilterMouseUp(object sender, global::System.Windows.Forms.MouseEventArgs e)
	{
		try
		{
			// Only a right-button release opens color selection for the filter. Left clicks are
			// handled by the toggle itself.
			if (e.Button == global::System.Windows.Forms.MouseButtons.Right)
			{
				global::System.Windows.Forms.CheckBox checkBox = sender as global::System.Windows.Forms.CheckBox;
				global::IxvoRix.FilterId filterId = (global::IxvoRix.FilterId)global::System.Convert.ToInt16(checkBox.Tag);
				controller.SelectFilterColor(filterId);
			}
		}
		catch (global::System.Exception ex)
		{
			ExceptionHandler.HandleException(ex);
		}
	}

	private void DrawFilterFrame(global::System.Windows.Forms.CheckBox checkBox)
	{
		global::IxvoRix.FilterId key = (global::IxvoRix.FilterId)global::System.Convert.ToInt16(checkBox.Tag);
		global::System.Drawing.Color color = controller.FindFilterColor(key);
		using (global::System.Drawing.Pen pen = new global::System.Drawing.Pen(color))
		{
			// The Graphics from CreateGraphics is disposed once the frame is drawn.
			using (global::System.Drawing.Graphics graphics = filterSplitContainer.Panel1.CreateGraphics())
			{
				// The frame sits one pixel outside the button. For a button at (135, 283) sized
				// 41×17, the rectangle starts at (134, 282) with size 42×18.
				graphics.DrawRectangle(pen, checkBox.Left - 1, checkBox.Top - 1, checkBox.Width + 1, checkBox.Height + 1);
			}
		}
	}

	private void ShowCurveList()
	{
		if (!controller.IsAudioFile)
		{
			// The splitter stays movable here, unlike the filter view, so the curve list can be
			// widened.
			mainSplitContainer.Panel1Collapsed = false;
			mainSplitContainer.IsSplitterFixed = false;
			filterSplitContainer.Panel1Collapsed = true;
			filterSplitContainer.Panel2Collapsed = false;
			curveTree.BeginUpdate();
			// Nodes and images are cleared together so that the string keys, which restart at "0",
			// line up again.
			curveTree.Nodes.Clear();
			curveTree.ImageList.Images.Clear();
			// The curves are copied to an array first, so the loop walks a fixed snapshot.
			global::PrideRia.App.DirectivityPlot.Curve[] curves = System.Linq.Enumerable.ToArray(controller.Curves);
			foreach (global::PrideRia.App.DirectivityPlot.Curve curve in curves)
			{
				// The key is the node count before adding. The first curve gets "0" and the second
				// "1", and each node shares its key with its thumbnail image.
				string text = curveTree.Nodes.Count.ToString();
				curveTree.ImageList.Images.Add(text, curve.GetThumbnail());
				global::System.Windows.Forms.TreeNode treeNode = new global::System.Windows.Forms.TreeNode(curve.GetLabel());
				treeNode.Name = text;
				treeNode.Tag = curve;
				treeNode.ImageKey = text;
				treeNode.SelectedImageKey = text;
				if (curve.IsEnabled())
				{
					// Setting Checked here raises AfterCheck with an unknown action. The tree's
					// AfterCheck handler then only repaints and does not call SetEnabled.
					treeNode.Checked = true;
				}
				curveTree.Nodes.Add(treeNode);
			}
			curveTree.EndUpdate();
		}
	}

	private void ShowFilterButtons()
	{
		if (controller.IsAudioFile)
		{
			mainSplitContainer.Panel1Collapsed = false;
			// The splitter is pinned to the filter panel width and fixed, so dragging cannot
			// resize the button grid.
			mainSplitContainer.SplitterDistance = filterSplitContainer.Panel1.Width;
			mainSplitContainer.IsSplitterFixed = true;
			filterSplitContainer.Panel1Collapsed = false;
			filterSplitContainer.Panel2Collapsed = true;
			foreach (global::System.Windows.Forms.Control control in filterSplitContainer.Panel1.Controls)
			{
				if (control is global::System.Windows.Forms.CheckBox checkBox)
				{
					global::IxvoRix.FilterId key = (global::IxvoRix.FilterId)global::System.Convert.ToInt16(checkBox.Tag);
					// Checked follows the controller's active state and Enabled follows its
					// validity. The frame is redrawn because CreateGraphics drawing is lost when
					// the panel repaints, and SizeChanged calls this method again for that reason.
					checkBox.Checked = controller.IsActiveFilter(key);
					checkBox.Enabled = controller.IsValidFilter(key);
					DrawFilterFrame(checkBox);
				}
			}
		}
	}

	private void ReleaseController()
	{
		// The null check and reset make repeated calls harmless. The FormClosing call and the
		// later Dispose call release the controller only once.
		if (controller != null)
		{
			controller.Dispose();
			controller = null;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		if (disposing)
		{
			// The controller is released only on explicit disposal, after the designer components.
			ReleaseController();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the toolbar, the status bar and a split container. The left side of the split holds
	/// the filter buttons over the curve tree, and the right side holds the plot box. It wires
	/// Paint to DrawCurves, left click to SelectCurveAt and mouse move to GetCursorAt. The tree's
	/// AfterCheck handler disables the tree while it toggles a Curve, and only for mouse or
	/// keyboard actions. KeyPreview lets the form see control characters 3, 16, 19 and 27 (Ctrl+C,
	/// Ctrl+P, Ctrl+S and Esc) before child controls do. They map to copy, print, save and close.
	/// </summary>
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(DirectivityPlotForm));
		printDialog = new global::System.Windows.Forms.PrintDialog();
		statusBar = new global::System.Windows.Forms.StatusStrip();
		leftStatusLabel = new global::System.Windows.Forms.ToolStripStatusLabel();
		progressBar = new global::System.Windows.Forms.ToolStripProgressBar();
		messageLabel = new global::System.Windows.Forms.ToolStripStatusLabel();
		iconSetOne = new global::System.Windows.Forms.ImageList(components);
		toolbarImages = new global::System.Windows.Forms.ImageList(components);
		iconSetTwo = new global::System.Windows.Forms.ImageList(components);
		toolStrip = new global::System.Windows.Forms.ToolStrip();
		openButton = new global::System.Windows.Forms.ToolStripButton();
		saveButton = new global::System.Windows.Forms.ToolStripButton();
		closeButton = new global::System.Windows.Forms.ToolStripButton();
		renderButton = new global::System.Windows.Forms.ToolStripButton();
		printButton = new global::System.Windows.Forms.ToolStripButton();
		separatorButton = new global::System.Windows.Forms.ToolStripButton();
		propertiesButton = new global::System.Windows.Forms.ToolStripButton();
		helpProvider = new global::System.Windows.Forms.HelpProvider();
		plotBox = new global::System.Windows.Forms.PictureBox();
		mainSplitContainer = new global::System.Windows.Forms.SplitContainer();
		filterSplitContainer = new global::System.Windows.Forms.SplitContainer();
		filterCheckBox01 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox02 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox03 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox04 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox05 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox06 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox07 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox08 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox09 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox10 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox11 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox12 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox13 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox14 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox15 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox16 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox17 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox18 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox19 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox20 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox21 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox22 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox23 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox24 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox25 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox26 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox27 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox28 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox29 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox30 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox31 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox32 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox33 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox34 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox35 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox36 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox37 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox38 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox39 = new global::System.Windows.Forms.CheckBox();
		filterCheckBox40 = new global::System.Windows.Forms.CheckBox();
		curveTree = new global::System.Windows.Forms.TreeView();
		treeImages = new global::System.Windows.Forms.ImageList(components);
		statusBar.SuspendLayout();
		toolStrip.SuspendLayout();
		((global::System.ComponentModel.ISupportInitialize)plotBox).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)mainSplitContainer).BeginInit();
		mainSplitContainer.Panel1.SuspendLayout();
		mainSplitContainer.Panel2.SuspendLayout();
		mainSplitContainer.SuspendLayout();
		((global::System.ComponentModel.ISupportInitialize)filterSplitContainer).BeginInit();
		filterSplitContainer.Panel1.SuspendLayout();
		filterSplitContainer.Panel2.SuspendLayout();
		filterSplitContainer.SuspendLayout();
		SuspendLayout();
		statusBar.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		statusBar.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[3] { leftStatusLabel, progressBar, messageLabel });
		statusBar.Location = new global::System.Drawing.Point(0, 477);
		statusBar.Name = ResourceStrings.GetString(-782346299);
		statusBar.Size = new global::System.Drawing.Size(765, 22);
		statusBar.TabIndex = 5;
		leftStatusLabel.AutoSize = false;
		leftStatusLabel.BorderSides = global::System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
		leftStatusLabel.BorderStyle = global::System.Windows.Forms.Border3DStyle.RaisedInner;
		leftStatusLabel.Enabled = false;
		leftStatusLabel.Margin = new global::System.Windows.Forms.Padding(0);
		leftStatusLabel.Name = ResourceStrings.GetString(-782346284);
		leftStatusLabel.Size = new global::System.Drawing.Size(67, 22);
		progressBar.Name = ResourceStrings.GetString(-782346258);
		progressBar.Size = new global::System.Drawing.Size(150, 16);
		progressBar.Step = 1;
		progressBar.Style = global::System.Windows.Forms.ProgressBarStyle.Continuous;
		messageLabel.AutoSize = false;
		messageLabel.BorderSides = global::System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
		messageLabel.BorderStyle = global::System.Windows.Forms.Border3DStyle.SunkenOuter;
		messageLabel.Margin = new global::System.Windows.Forms.Padding(0);
		messageLabel.Name = ResourceStrings.GetString(-782346490);
		messageLabel.Size = new global::System.Drawing.Size(761, 22);
		messageLabel.Spring = true;
		messageLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
		iconSetOne.ImageStream = (global::System.Windows.Forms.ImageListStreamer)resources.GetObject(ResourceStrings.GetString(-782346480));
		iconSetOne.TransparentColor = global::System.Drawing.Color.Fuchsia;
		iconSetOne.Images.SetKeyName(0, ResourceStrings.GetString(-782346455));
		iconSetOne.Images.SetKeyName(1, ResourceStrings.GetString(-782346435));
		iconSetOne.Images.SetKeyName(2, ResourceStrings.GetString(-782346432));
		iconSetOne.Images.SetKeyName(3, ResourceStrings.GetString(-782346409));
		iconSetOne.Images.SetKeyName(4, ResourceStrings.GetString(-782346405));
		iconSetOne.Images.SetKeyName(5, ResourceStrings.GetString(-782346390));
		iconSetOne.Images.SetKeyName(6, ResourceStrings.GetString(-782346371));
		iconSetOne.Images.SetKeyName(7, ResourceStrings.GetString(-782346610));
		toolbarImages.ImageStream = (global::System.Windows.Forms.ImageListStreamer)resources.GetObject(ResourceStrings.GetString(-782346593));
		toolbarImages.TransparentColor = global::System.Drawing.Color.FromArgb(255, 0, 255);
		toolbarImages.Images.SetKeyName(0, ResourceStrings.GetString(-782346455));
		toolbarImages.Images.SetKeyName(1, ResourceStrings.GetString(-782346435));
		toolbarImages.Images.SetKeyName(2, ResourceStrings.GetString(-782346432));
		toolbarImages.Images.SetKeyName(3, ResourceStrings.GetString(-782346409));
		toolbarImages.Images.SetKeyName(4, ResourceStrings.GetString(-782346405));
		toolbarImages.Images.SetKeyName(5, ResourceStrings.GetString(-782346390));
		toolbarImages.Images.SetKeyName(6, ResourceStrings.GetString(-782346371));
		toolbarImages.Images.SetKeyName(7, ResourceStrings.GetString(-782346610));
		iconSetTwo.ImageStream = (global::System.Windows.Forms.ImageListStreamer)resources.GetObject(ResourceStrings.GetString(-782346573));
		iconSetTwo.TransparentColor = global::System.Drawing.Color.FromArgb(255, 0, 255);
		iconSetTwo.Images.SetKeyName(0, ResourceStrings.GetString(-782346455));
		iconSetTwo.Images.SetKeyName(1, ResourceStrings.GetString(-782346435));
		iconSetTwo.Images.SetKeyName(2, ResourceStrings.GetString(-782346432));
		iconSetTwo.Images.SetKeyName(3, ResourceStrings.GetString(-782346409));
		iconSetTwo.Images.SetKeyName(4, ResourceStrings.GetString(-782346405));
		iconSetTwo.Images.SetKeyName(5, ResourceStrings.GetString(-782346390));
		iconSetTwo.Images.SetKeyName(6, ResourceStrings.GetString(-782346371));
		iconSetTwo.Images.SetKeyName(7, ResourceStrings.GetString(-782346610));
		toolStrip.CanOverflow = false;
		toolStrip.ImageList = toolbarImages;
		toolStrip.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[7] { openButton, saveButton, closeButton, renderButton, printButton, separatorButton, propertiesButton });
		toolStrip.Location = new global::System.Drawing.Point(0, 0);
		toolStrip.Name = ResourceStrings.GetString(-782346539);
		toolStrip.Size = new global::System.Drawing.Size(765, 34);
		toolStrip.TabIndex = 6;
		openButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		openButton.Image = (global::System.Drawing.Image)resources.GetObject(ResourceStrings.GetString(-782346526));
		openButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
		openButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
		openButton.Name = ResourceStrings.GetString(-782346497);
		openButton.Size = new global::System.Drawing.Size(28, 31);
		openButton.Text = ResourceStrings.GetString(-782346738);
		openButton.ToolTipText = ResourceStrings.GetString(-782346727);
		openButton.Click += OpenButtonClick;
		saveButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		saveButton.Image = (global::System.Drawing.Image)resources.GetObject(ResourceStrings.GetString(-782346711));
		saveButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
		saveButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
		saveButton.Name = ResourceStrings.GetString(-782346686);
		saveButton.Size = new global::System.Drawing.Size(28, 31);
		saveButton.ToolTipText = ResourceStrings.GetString(-782346667);
		saveButton.Click += delegate
		{
			try
			{
				controller.Save((float)plotBox.Height / (float)plotBox.Width);
			}
			catch (global::System.Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		};
		closeButton.AutoSize = false;
		closeButton.ImageKey = ResourceStrings.GetString(-782346455);
		closeButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
		closeButton.Name = ResourceStrings.GetString(-782346651);
		closeButton.Size = new global::System.Drawing.Size(31, 31);
		closeButton.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageAboveText;
		closeButton.ToolTipText = ResourceStrings.GetString(-782346635);
		closeButton.Click += delegate
		{
			Close();
		};
		renderButton.AutoSize = false;
		renderButton.ImageKey = ResourceStrings.GetString(-782346435);
		renderButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
		renderButton.Name = ResourceStrings.GetString(-782346631);
		renderButton.Size = new global::System.Drawing.Size(31, 31);
		renderButton.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageAboveText;
		renderButton.ToolTipText = ResourceStrings.GetString(-782346872);
		renderButton.Click += RenderButtonClick;
		printButton.AutoSize = false;
		printButton.ImageKey = ResourceStrings.GetString(-782346409);
		printButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
		printButton.Name = ResourceStrings.GetString(-782346848);
		printButton.Size = new global::System.Drawing.Size(31, 31);
		printButton.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageAboveText;
		printButton.ToolTipText = ResourceStrings.GetString(-782346832);
		printButton.Click += PrintButtonClick;
		separatorButton.AutoSize = false;
		separatorButton.AutoToolTip = false;
		separatorButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.None;
		separatorButton.Enabled = false;
		separatorButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
		separatorButton.Name = ResourceStrings.GetString(-782346812);
		separatorButton.Size = new global::System.Drawing.Size(10, 31);
		separatorButton.Text = ResourceStrings.GetString(-782346812);
		separatorButton.ToolTipText = ResourceStrings.GetString(-782345174);
		propertiesButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		propertiesButton.Image = (global::System.Drawing.Image)resources.GetObject(ResourceStrings.GetString(-782346785));
		propertiesButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
		propertiesButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
		propertiesButton.Name = ResourceStrings.GetString(-782346766);
		propertiesButton.Size = new global::System.Drawing.Size(28, 31);
		propertiesButton.ToolTipText = ResourceStrings.GetString(-782346338);
		propertiesButton.Click += delegate
		{
			try
			{
				controller.SetProperties();
			}
			catch (global::System.Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		};
		helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
		plotBox.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
		plotBox.Dock = global::System.Windows.Forms.DockStyle.Fill;
		plotBox.Location = new global::System.Drawing.Point(0, 0);
		plotBox.Margin = new global::System.Windows.Forms.Padding(0);
		plotBox.Name = ResourceStrings.GetString(-782346993);
		plotBox.Size = new global::System.Drawing.Size(446, 443);
		plotBox.TabIndex = 7;
		plotBox.TabStop = false;
		plotBox.Paint += delegate(object sender, global::System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				controller.DrawCurves(e.Graphics, plotBox.ClientRectangle);
			}
			catch (global::System.Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		};
		plotBox.MouseClick += delegate(object sender, global::System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				plotBox.Focus();
				if (e.Button == global::System.Windows.Forms.MouseButtons.Left)
				{
					using (new global::PrideRia.Services.UI.CursorKeeper(global::System.Windows.Forms.Cursors.Default))
					{
						controller.SelectCurveAt(e.Location);
					}
				}
			}
			catch (global::System.Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		};
		plotBox.MouseLeave += PlotBoxMouseLeave;
		plotBox.MouseMove += delegate(object sender, global::System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				plotBox.Cursor = controller.GetCursorAt(e.Location);
			}
			catch (global::System.Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		};
		plotBox.Resize += PlotBoxResize;
		mainSplitContainer.Dock = global::System.Windows.Forms.DockStyle.Fill;
		mainSplitContainer.FixedPanel = global::System.Windows.Forms.FixedPanel.Panel1;
		mainSplitContainer.Location = new global::System.Drawing.Point(0, 34);
		mainSplitContainer.Name = ResourceStrings.GetString(-782346991);
		mainSplitContainer.Panel1.Controls.Add(filterSplitContainer);
		mainSplitContainer.Panel1MinSize = 175;
		mainSplitContainer.Panel2.Controls.Add(plotBox);
		mainSplitContainer.Size = new global::System.Drawing.Size(765, 443);
		mainSplitContainer.SplitterDistance = 315;
		mainSplitContainer.TabIndex = 8;
		filterSplitContainer.Dock = global::System.Windows.Forms.DockStyle.Fill;
		filterSplitContainer.FixedPanel = global::System.Windows.Forms.FixedPanel.Panel1;
		filterSplitContainer.IsSplitterFixed = true;
		filterSplitContainer.Location = new global::System.Drawing.Point(0, 0);
		filterSplitContainer.Name = ResourceStrings.GetString(-782346962);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox01);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox02);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox03);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox04);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox05);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox06);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox07);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox08);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox09);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox10);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox11);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox12);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox13);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox14);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox15);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox16);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox17);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox18);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox19);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox20);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox21);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox22);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox23);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox24);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox25);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox26);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox27);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox28);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox29);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox30);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox31);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox32);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox33);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox34);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox35);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox36);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox37);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox38);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox39);
		filterSplitContainer.Panel1.Controls.Add(filterCheckBox40);
		filterSplitContainer.Panel2.Controls.Add(curveTree);
		filterSplitContainer.Size = new global::System.Drawing.Size(315, 443);
		filterSplitContainer.SplitterDistance = 180;
		filterSplitContainer.TabIndex = 1;
		filterCheckBox01.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox01.BackColor = global::System.Drawing.SystemColors.Control;
		filterCheckBox01.FlatAppearance.BorderColor = global::System.Drawing.Color.Red;
		filterCheckBox01.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Red;
		filterCheckBox01.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox01.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox01.ForeColor = global::System.Drawing.SystemColors.ControlText;
		filterCheckBox01.Location = new global::System.Drawing.Point(135, 283);
		filterCheckBox01.Name = ResourceStrings.GetString(-782346948);
		filterCheckBox01.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox01.TabIndex = 79;
		filterCheckBox01.Tag = ResourceStrings.GetString(-782346931);
		filterCheckBox01.Text = ResourceStrings.GetString(-782346926);
		filterCheckBox01.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox01.UseVisualStyleBackColor = false;
		filterCheckBox01.CheckedChanged += FilterCheckedChanged;
		filterCheckBox01.MouseUp += FilterMouseUp;
		filterCheckBox02.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox02.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox02.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox02.Location = new global::System.Drawing.Point(135, 263);
		filterCheckBox02.Name = ResourceStrings.GetString(-782346906);
		filterCheckBox02.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox02.TabIndex = 78;
		filterCheckBox02.Tag = ResourceStrings.GetString(-782346889);
		filterCheckBox02.Text = ResourceStrings.GetString(-782346884);
		filterCheckBox02.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox02.UseVisualStyleBackColor = false;
		filterCheckBox02.CheckedChanged += FilterCheckedChanged;
		filterCheckBox02.MouseUp += FilterMouseUp;
		filterCheckBox03.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox03.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox03.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox03.Location = new global::System.Drawing.Point(135, 243);
		filterCheckBox03.Name = ResourceStrings.GetString(-782347136);
		filterCheckBox03.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox03.TabIndex = 77;
		filterCheckBox03.Tag = ResourceStrings.GetString(-782347119);
		filterCheckBox03.Text = ResourceStrings.GetString(-782347098);
		filterCheckBox03.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox03.UseVisualStyleBackColor = false;
		filterCheckBox03.CheckedChanged += FilterCheckedChanged;
		filterCheckBox03.MouseUp += FilterMouseUp;
		filterCheckBox04.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox04.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox04.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox04.Location = new global::System.Drawing.Point(135, 223);
		filterCheckBox04.Name = ResourceStrings.GetString(-782347094);
		filterCheckBox04.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox04.TabIndex = 76;
		filterCheckBox04.Tag = ResourceStrings.GetString(-782347077);
		filterCheckBox04.Text = ResourceStrings.GetString(-782347072);
		filterCheckBox04.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox04.UseVisualStyleBackColor = false;
		filterCheckBox04.CheckedChanged += FilterCheckedChanged;
		filterCheckBox04.MouseUp += FilterMouseUp;
		filterCheckBox05.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox05.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox05.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox05.Location = new global::System.Drawing.Point(135, 203);
		filterCheckBox05.Name = ResourceStrings.GetString(-782347052);
		filterCheckBox05.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox05.TabIndex = 75;
		filterCheckBox05.Tag = ResourceStrings.GetString(-782347035);
		filterCheckBox05.Text = ResourceStrings.GetString(-782347030);
		filterCheckBox05.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox05.UseVisualStyleBackColor = false;
		filterCheckBox05.CheckedChanged += FilterCheckedChanged;
		filterCheckBox05.MouseUp += FilterMouseUp;
		filterCheckBox06.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox06.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox06.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox06.Location = new global::System.Drawing.Point(135, 183);
		filterCheckBox06.Name = ResourceStrings.GetString(-782347023);
		filterCheckBox06.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox06.TabIndex = 74;
		filterCheckBox06.Tag = ResourceStrings.GetString(-782347250);
		filterCheckBox06.Text = ResourceStrings.GetString(-782347241);
		filterCheckBox06.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox06.UseVisualStyleBackColor = false;
		filterCheckBox06.CheckedChanged += FilterCheckedChanged;
		filterCheckBox06.MouseUp += FilterMouseUp;
		filterCheckBox07.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox07.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox07.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox07.Location = new global::System.Drawing.Point(135, 163);
		filterCheckBox07.Name = ResourceStrings.GetString(-782347238);
		filterCheckBox07.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox07.TabIndex = 73;
		filterCheckBox07.Tag = ResourceStrings.GetString(-782347221);
		filterCheckBox07.Text = ResourceStrings.GetString(-782347216);
		filterCheckBox07.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox07.UseVisualStyleBackColor = false;
		filterCheckBox07.CheckedChanged += FilterCheckedChanged;
		filterCheckBox07.MouseUp += FilterMouseUp;
		filterCheckBox08.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox08.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox08.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox08.Location = new global::System.Drawing.Point(135, 143);
		filterCheckBox08.Name = ResourceStrings.GetString(-782347193);
		filterCheckBox08.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox08.TabIndex = 72;
		filterCheckBox08.Tag = ResourceStrings.GetString(-782347180);
		filterCheckBox08.Text = ResourceStrings.GetString(-782347171);
		filterCheckBox08.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox08.UseVisualStyleBackColor = false;
		filterCheckBox08.CheckedChanged += FilterCheckedChanged;
		filterCheckBox08.MouseUp += FilterMouseUp;
		filterCheckBox09.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox09.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox09.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox09.Location = new global::System.Drawing.Point(135, 123);
		filterCheckBox09.Name = ResourceStrings.GetString(-782347168);
		filterCheckBox09.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox09.TabIndex = 71;
		filterCheckBox09.Tag = ResourceStrings.GetString(-782347151);
		filterCheckBox09.Text = ResourceStrings.GetString(-782347386);
		filterCheckBox09.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox09.UseVisualStyleBackColor = false;
		filterCheckBox09.CheckedChanged += FilterCheckedChanged;
		filterCheckBox09.MouseUp += FilterMouseUp;
		filterCheckBox10.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox10.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox10.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox10.Location = new global::System.Drawing.Point(135, 103);
		filterCheckBox10.Name = ResourceStrings.GetString(-782347379);
		filterCheckBox10.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox10.TabIndex = 70;
		filterCheckBox10.Tag = ResourceStrings.GetString(-782347366);
		filterCheckBox10.Text = ResourceStrings.GetString(-782347357);
		filterCheckBox10.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox10.UseVisualStyleBackColor = false;
		filterCheckBox10.CheckedChanged += FilterCheckedChanged;
		filterCheckBox10.MouseUp += FilterMouseUp;
		filterCheckBox11.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox11.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox11.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox11.Location = new global::System.Drawing.Point(135, 83);
		filterCheckBox11.Name = ResourceStrings.GetString(-782347338);
		filterCheckBox11.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox11.TabIndex = 69;
		filterCheckBox11.Tag = ResourceStrings.GetString(-782347321);
		filterCheckBox11.Text = ResourceStrings.GetString(-782347316);
		filterCheckBox11.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox11.UseVisualStyleBackColor = false;
		filterCheckBox11.CheckedChanged += FilterCheckedChanged;
		filterCheckBox11.MouseUp += FilterMouseUp;
		filterCheckBox12.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox12.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox12.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox12.Location = new global::System.Drawing.Point(135, 63);
		filterCheckBox12.Name = ResourceStrings.GetString(-782347309);
		filterCheckBox12.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox12.TabIndex = 68;
		filterCheckBox12.Tag = ResourceStrings.GetString(-782347296);
		filterCheckBox12.Text = ResourceStrings.GetString(-782347287);
		filterCheckBox12.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox12.UseVisualStyleBackColor = false;
		filterCheckBox12.CheckedChanged += FilterCheckedChanged;
		filterCheckBox12.MouseUp += FilterMouseUp;
		filterCheckBox13.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox13.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox13.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox13.Location = new global::System.Drawing.Point(135, 43);
		filterCheckBox13.Name = ResourceStrings.GetString(-782347268);
		filterCheckBox13.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox13.TabIndex = 67;
		filterCheckBox13.Tag = ResourceStrings.GetString(-782347507);
		filterCheckBox13.Text = ResourceStrings.GetString(-782347502);
		filterCheckBox13.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox13.UseVisualStyleBackColor = false;
		filterCheckBox13.CheckedChanged += FilterCheckedChanged;
		filterCheckBox13.MouseUp += FilterMouseUp;
		filterCheckBox14.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox14.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox14.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox14.Location = new global::System.Drawing.Point(135, 23);
		filterCheckBox14.Name = ResourceStrings.GetString(-782347495);
		filterCheckBox14.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox14.TabIndex = 66;
		filterCheckBox14.Tag = ResourceStrings.GetString(-782347466);
		filterCheckBox14.Text = ResourceStrings.GetString(-782347457);
		filterCheckBox14.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox14.UseVisualStyleBackColor = false;
		filterCheckBox14.CheckedChanged += FilterCheckedChanged;
		filterCheckBox14.MouseUp += FilterMouseUp;
		filterCheckBox15.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox15.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox15.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox15.Location = new global::System.Drawing.Point(135, 3);
		filterCheckBox15.Name = ResourceStrings.GetString(-782347454);
		filterCheckBox15.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox15.TabIndex = 65;
		filterCheckBox15.Tag = ResourceStrings.GetString(-782347437);
		filterCheckBox15.Text = ResourceStrings.GetString(-782347432);
		filterCheckBox15.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox15.UseVisualStyleBackColor = false;
		filterCheckBox15.CheckedChanged += FilterCheckedChanged;
		filterCheckBox15.MouseUp += FilterMouseUp;
		filterCheckBox16.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox16.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox16.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox16.Location = new global::System.Drawing.Point(47, 283);
		filterCheckBox16.Name = ResourceStrings.GetString(-782347410);
		filterCheckBox16.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox16.TabIndex = 64;
		filterCheckBox16.Tag = ResourceStrings.GetString(-782347393);
		filterCheckBox16.Text = ResourceStrings.GetString(-782347644);
		filterCheckBox16.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox16.UseVisualStyleBackColor = false;
		filterCheckBox16.CheckedChanged += FilterCheckedChanged;
		filterCheckBox16.MouseUp += FilterMouseUp;
		filterCheckBox17.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox17.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox17.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox17.Location = new global::System.Drawing.Point(47, 263);
		filterCheckBox17.Name = ResourceStrings.GetString(-782347638);
		filterCheckBox17.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox17.TabIndex = 63;
		filterCheckBox17.Tag = ResourceStrings.GetString(-782347621);
		filterCheckBox17.Text = ResourceStrings.GetString(-782347616);
		filterCheckBox17.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox17.UseVisualStyleBackColor = false;
		filterCheckBox17.CheckedChanged += FilterCheckedChanged;
		filterCheckBox17.MouseUp += FilterMouseUp;
		filterCheckBox18.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox18.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox18.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox18.Location = new global::System.Drawing.Point(47, 243);
		filterCheckBox18.Name = ResourceStrings.GetString(-782347594);
		filterCheckBox18.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox18.TabIndex = 62;
		filterCheckBox18.Tag = ResourceStrings.GetString(-782347577);
		filterCheckBox18.Text = ResourceStrings.GetString(-782347572);
		filterCheckBox18.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox18.UseVisualStyleBackColor = false;
		filterCheckBox18.CheckedChanged += FilterCheckedChanged;
		filterCheckBox18.MouseUp += FilterMouseUp;
		filterCheckBox19.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox19.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox19.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox19.Location = new global::System.Drawing.Point(47, 223);
		filterCheckBox19.Name = ResourceStrings.GetString(-782347566);
		filterCheckBox19.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox19.TabIndex = 61;
		filterCheckBox19.Tag = ResourceStrings.GetString(-782347549);
		filterCheckBox19.Text = ResourceStrings.GetString(-782347544);
		filterCheckBox19.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox19.UseVisualStyleBackColor = false;
		filterCheckBox19.CheckedChanged += FilterCheckedChanged;
		filterCheckBox19.MouseUp += FilterMouseUp;
		filterCheckBox20.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox20.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox20.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox20.Location = new global::System.Drawing.Point(47, 203);
		filterCheckBox20.Name = ResourceStrings.GetString(-782347522);
		filterCheckBox20.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox20.TabIndex = 60;
		filterCheckBox20.Tag = ResourceStrings.GetString(-782347761);
		filterCheckBox20.Text = ResourceStrings.GetString(-782347756);
		filterCheckBox20.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox20.UseVisualStyleBackColor = false;
		filterCheckBox20.CheckedChanged += FilterCheckedChanged;
		filterCheckBox20.MouseUp += FilterMouseUp;
		filterCheckBox21.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox21.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox21.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox21.Location = new global::System.Drawing.Point(47, 183);
		filterCheckBox21.Name = ResourceStrings.GetString(-782347750);
		filterCheckBox21.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox21.TabIndex = 59;
		filterCheckBox21.Tag = ResourceStrings.GetString(-782347733);
		filterCheckBox21.Text = ResourceStrings.GetString(-782347728);
		filterCheckBox21.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox21.UseVisualStyleBackColor = false;
		filterCheckBox21.CheckedChanged += FilterCheckedChanged;
		filterCheckBox21.MouseUp += FilterMouseUp;
		filterCheckBox22.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox22.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox22.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox22.Location = new global::System.Drawing.Point(47, 163);
		filterCheckBox22.Name = ResourceStrings.GetString(-782347706);
		filterCheckBox22.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox22.TabIndex = 58;
		filterCheckBox22.Tag = ResourceStrings.GetString(-782347689);
		filterCheckBox22.Text = ResourceStrings.GetString(-782347684);
		filterCheckBox22.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox22.UseVisualStyleBackColor = false;
		filterCheckBox22.CheckedChanged += FilterCheckedChanged;
		filterCheckBox22.MouseUp += FilterMouseUp;
		filterCheckBox23.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox23.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox23.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox23.Location = new global::System.Drawing.Point(47, 143);
		filterCheckBox23.Name = ResourceStrings.GetString(-782347678);
		filterCheckBox23.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox23.TabIndex = 57;
		filterCheckBox23.Tag = ResourceStrings.GetString(-782347661);
		filterCheckBox23.Text = ResourceStrings.GetString(-782347656);
		filterCheckBox23.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox23.UseVisualStyleBackColor = false;
		filterCheckBox23.CheckedChanged += FilterCheckedChanged;
		filterCheckBox23.MouseUp += FilterMouseUp;
		filterCheckBox24.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox24.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox24.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox24.Location = new global::System.Drawing.Point(47, 123);
		filterCheckBox24.Name = ResourceStrings.GetString(-782347890);
		filterCheckBox24.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox24.TabIndex = 56;
		filterCheckBox24.Tag = ResourceStrings.GetString(-782347873);
		filterCheckBox24.Text = ResourceStrings.GetString(-782347868);
		filterCheckBox24.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox24.UseVisualStyleBackColor = false;
		filterCheckBox24.CheckedChanged += FilterCheckedChanged;
		filterCheckBox24.MouseUp += FilterMouseUp;
		filterCheckBox25.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox25.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox25.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox25.Location = new global::System.Drawing.Point(47, 103);
		filterCheckBox25.Name = ResourceStrings.GetString(-782347862);
		filterCheckBox25.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox25.TabIndex = 55;
		filterCheckBox25.Tag = ResourceStrings.GetString(-782347845);
		filterCheckBox25.Text = ResourceStrings.GetString(-782347840);
		filterCheckBox25.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox25.UseVisualStyleBackColor = false;
		filterCheckBox25.CheckedChanged += FilterCheckedChanged;
		filterCheckBox25.MouseUp += FilterMouseUp;
		filterCheckBox26.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox26.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox26.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox26.Location = new global::System.Drawing.Point(47, 83);
		filterCheckBox26.Name = ResourceStrings.GetString(-782347831);
		filterCheckBox26.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox26.TabIndex = 54;
		filterCheckBox26.Tag = ResourceStrings.GetString(-782347802);
		filterCheckBox26.Text = ResourceStrings.GetString(-782347793);
		filterCheckBox26.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox26.UseVisualStyleBackColor = false;
		filterCheckBox26.CheckedChanged += FilterCheckedChanged;
		filterCheckBox26.MouseUp += FilterMouseUp;
		filterCheckBox27.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox27.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox27.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox27.Location = new global::System.Drawing.Point(47, 63);
		filterCheckBox27.Name = ResourceStrings.GetString(-782347788);
		filterCheckBox27.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox27.TabIndex = 53;
		filterCheckBox27.Tag = ResourceStrings.GetString(-782348027);
		filterCheckBox27.Text = ResourceStrings.GetString(-782348022);
		filterCheckBox27.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox27.UseVisualStyleBackColor = false;
		filterCheckBox27.CheckedChanged += FilterCheckedChanged;
		filterCheckBox27.MouseUp += FilterMouseUp;
		filterCheckBox28.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox28.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox28.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox28.Location = new global::System.Drawing.Point(47, 43);
		filterCheckBox28.Name = ResourceStrings.GetString(-782348013);
		filterCheckBox28.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox28.TabIndex = 52;
		filterCheckBox28.Tag = ResourceStrings.GetString(-782348000);
		filterCheckBox28.Text = ResourceStrings.GetString(-782347077);
		filterCheckBox28.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox28.UseVisualStyleBackColor = false;
		filterCheckBox28.CheckedChanged += FilterCheckedChanged;
		filterCheckBox28.MouseUp += FilterMouseUp;
		filterCheckBox29.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox29.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox29.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox29.Location = new global::System.Drawing.Point(47, 23);
		filterCheckBox29.Name = ResourceStrings.GetString(-782347991);
		filterCheckBox29.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox29.TabIndex = 51;
		filterCheckBox29.Tag = ResourceStrings.GetString(-782347962);
		filterCheckBox29.Text = ResourceStrings.GetString(-782347953);
		filterCheckBox29.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox29.UseVisualStyleBackColor = false;
		filterCheckBox29.CheckedChanged += FilterCheckedChanged;
		filterCheckBox29.MouseUp += FilterMouseUp;
		filterCheckBox30.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox30.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox30.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox30.Location = new global::System.Drawing.Point(47, 3);
		filterCheckBox30.Name = ResourceStrings.GetString(-782347950);
		filterCheckBox30.Size = new global::System.Drawing.Size(41, 17);
		filterCheckBox30.TabIndex = 50;
		filterCheckBox30.Tag = ResourceStrings.GetString(-782347933);
		filterCheckBox30.Text = ResourceStrings.GetString(-782347549);
		filterCheckBox30.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox30.UseVisualStyleBackColor = false;
		filterCheckBox30.CheckedChanged += FilterCheckedChanged;
		filterCheckBox30.MouseUp += FilterMouseUp;
		filterCheckBox31.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox31.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox31.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox31.Location = new global::System.Drawing.Point(91, 243);
		filterCheckBox31.Name = ResourceStrings.GetString(-782347928);
		filterCheckBox31.Size = new global::System.Drawing.Size(41, 57);
		filterCheckBox31.TabIndex = 49;
		filterCheckBox31.Tag = ResourceStrings.GetString(-782347911);
		filterCheckBox31.Text = ResourceStrings.GetString(-782346884);
		filterCheckBox31.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox31.UseVisualStyleBackColor = false;
		filterCheckBox31.CheckedChanged += FilterCheckedChanged;
		filterCheckBox31.MouseUp += FilterMouseUp;
		filterCheckBox32.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox32.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox32.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox32.Location = new global::System.Drawing.Point(91, 183);
		filterCheckBox32.Name = ResourceStrings.GetString(-782348146);
		filterCheckBox32.Size = new global::System.Drawing.Size(41, 57);
		filterCheckBox32.TabIndex = 48;
		filterCheckBox32.Tag = ResourceStrings.GetString(-782348130);
		filterCheckBox32.Text = ResourceStrings.GetString(-782347030);
		filterCheckBox32.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox32.UseVisualStyleBackColor = false;
		filterCheckBox32.CheckedChanged += FilterCheckedChanged;
		filterCheckBox32.MouseUp += FilterMouseUp;
		filterCheckBox33.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox33.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox33.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox33.Location = new global::System.Drawing.Point(91, 123);
		filterCheckBox33.Name = ResourceStrings.GetString(-782348122);
		filterCheckBox33.Size = new global::System.Drawing.Size(41, 57);
		filterCheckBox33.TabIndex = 47;
		filterCheckBox33.Tag = ResourceStrings.GetString(-782348106);
		filterCheckBox33.Text = ResourceStrings.GetString(-782347171);
		filterCheckBox33.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox33.UseVisualStyleBackColor = false;
		filterCheckBox33.CheckedChanged += FilterCheckedChanged;
		filterCheckBox33.MouseUp += FilterMouseUp;
		filterCheckBox34.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox34.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox34.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox34.Location = new global::System.Drawing.Point(91, 63);
		filterCheckBox34.Name = ResourceStrings.GetString(-782348098);
		filterCheckBox34.Size = new global::System.Drawing.Size(41, 57);
		filterCheckBox34.TabIndex = 46;
		filterCheckBox34.Tag = ResourceStrings.GetString(-782348082);
		filterCheckBox34.Text = ResourceStrings.GetString(-782347316);
		filterCheckBox34.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox34.UseVisualStyleBackColor = false;
		filterCheckBox34.CheckedChanged += FilterCheckedChanged;
		filterCheckBox34.MouseUp += FilterMouseUp;
		filterCheckBox35.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox35.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox35.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox35.Location = new global::System.Drawing.Point(91, 3);
		filterCheckBox35.Name = ResourceStrings.GetString(-782348074);
		filterCheckBox35.Size = new global::System.Drawing.Size(41, 55);
		filterCheckBox35.TabIndex = 45;
		filterCheckBox35.Tag = ResourceStrings.GetString(-782348058);
		filterCheckBox35.Text = ResourceStrings.GetString(-782347457);
		filterCheckBox35.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox35.UseVisualStyleBackColor = false;
		filterCheckBox35.CheckedChanged += FilterCheckedChanged;
		filterCheckBox35.MouseUp += FilterMouseUp;
		filterCheckBox36.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox36.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox36.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox36.Location = new global::System.Drawing.Point(3, 243);
		filterCheckBox36.Name = ResourceStrings.GetString(-782348050);
		filterCheckBox36.Size = new global::System.Drawing.Size(41, 57);
		filterCheckBox36.TabIndex = 44;
		filterCheckBox36.Tag = ResourceStrings.GetString(-782348034);
		filterCheckBox36.Text = ResourceStrings.GetString(-782347616);
		filterCheckBox36.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox36.UseVisualStyleBackColor = false;
		filterCheckBox36.CheckedChanged += FilterCheckedChanged;
		filterCheckBox36.MouseUp += FilterMouseUp;
		filterCheckBox37.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox37.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox37.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox37.Location = new global::System.Drawing.Point(3, 183);
		filterCheckBox37.Name = ResourceStrings.GetString(-782348282);
		filterCheckBox37.Size = new global::System.Drawing.Size(41, 57);
		filterCheckBox37.TabIndex = 43;
		filterCheckBox37.Tag = ResourceStrings.GetString(-782348266);
		filterCheckBox37.Text = ResourceStrings.GetString(-782347756);
		filterCheckBox37.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox37.UseVisualStyleBackColor = false;
		filterCheckBox37.CheckedChanged += FilterCheckedChanged;
		filterCheckBox37.MouseUp += FilterMouseUp;
		filterCheckBox38.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox38.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox38.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox38.Location = new global::System.Drawing.Point(3, 123);
		filterCheckBox38.Name = ResourceStrings.GetString(-782348258);
		filterCheckBox38.Size = new global::System.Drawing.Size(41, 57);
		filterCheckBox38.TabIndex = 42;
		filterCheckBox38.Tag = ResourceStrings.GetString(-782348242);
		filterCheckBox38.Text = ResourceStrings.GetString(-782347656);
		filterCheckBox38.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox38.UseVisualStyleBackColor = false;
		filterCheckBox38.CheckedChanged += FilterCheckedChanged;
		filterCheckBox38.MouseUp += FilterMouseUp;
		filterCheckBox39.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox39.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox39.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox39.Location = new global::System.Drawing.Point(3, 63);
		filterCheckBox39.Name = ResourceStrings.GetString(-782348234);
		filterCheckBox39.Size = new global::System.Drawing.Size(41, 57);
		filterCheckBox39.TabIndex = 41;
		filterCheckBox39.Tag = ResourceStrings.GetString(-782348218);
		filterCheckBox39.Text = ResourceStrings.GetString(-782347793);
		filterCheckBox39.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox39.UseVisualStyleBackColor = false;
		filterCheckBox39.CheckedChanged += FilterCheckedChanged;
		filterCheckBox39.MouseUp += FilterMouseUp;
		filterCheckBox40.Appearance = global::System.Windows.Forms.Appearance.Button;
		filterCheckBox40.FlatAppearance.BorderColor = global::System.Drawing.Color.Red;
		filterCheckBox40.FlatAppearance.BorderSize = 2;
		filterCheckBox40.FlatStyle = global::System.Windows.Forms.FlatStyle.System;
		filterCheckBox40.Font = new global::System.Drawing.Font(ResourceStrings.GetString(-782348532), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		filterCheckBox40.ForeColor = global::System.Drawing.SystemColors.ControlText;
		filterCheckBox40.Location = new global::System.Drawing.Point(3, 3);
		filterCheckBox40.Name = ResourceStrings.GetString(-782348210);
		filterCheckBox40.Size = new global::System.Drawing.Size(41, 57);
		filterCheckBox40.TabIndex = 40;
		filterCheckBox40.Tag = ResourceStrings.GetString(-782348194);
		filterCheckBox40.Text = ResourceStrings.GetString(-782347953);
		filterCheckBox40.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		filterCheckBox40.UseVisualStyleBackColor = false;
		filterCheckBox40.CheckedChanged += FilterCheckedChanged;
		filterCheckBox40.MouseUp += FilterMouseUp;
		curveTree.CheckBoxes = true;
		curveTree.Dock = global::System.Windows.Forms.DockStyle.Fill;
		curveTree.ImageIndex = 0;
		curveTree.ImageList = treeImages;
		curveTree.Location = new global::System.Drawing.Point(0, 0);
		curveTree.Name = ResourceStrings.GetString(-782348186);
		curveTree.SelectedImageIndex = 0;
		curveTree.ShowLines = false;
		curveTree.ShowPlusMinus = false;
		curveTree.ShowRootLines = false;
		curveTree.Size = new global::System.Drawing.Size(131, 443);
		curveTree.TabIndex = 9;
		curveTree.AfterCheck += delegate(object sender, global::System.Windows.Forms.TreeViewEventArgs e)
		{
			curveTree.Enabled = false;
			try
			{
				if (e.Action == global::System.Windows.Forms.TreeViewAction.ByMouse || e.Action == global::System.Windows.Forms.TreeViewAction.ByKeyboard)
				{
					global::PrideRia.App.DirectivityPlot.Curve curve = e.Node.Tag as global::PrideRia.App.DirectivityPlot.Curve;
					curve.SetEnabled(e.Node.Checked);
				}
				plotBox.Invalidate();
			}
			catch (global::System.Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
			finally
			{
				curveTree.Enabled = true;
			}
		};
		curveTree.MouseUp += delegate(object sender, global::System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (e.Button == global::System.Windows.Forms.MouseButtons.Right)
				{
					global::System.Windows.Forms.TreeNode nodeAt = curveTree.GetNodeAt(e.Location);
					if (nodeAt != null)
					{
						global::PrideRia.App.DirectivityPlot.Curve curve = nodeAt.Tag as global::PrideRia.App.DirectivityPlot.Curve;
						controller.SelectCurveColor(curve);
					}
				}
			}
			catch (global::System.Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		};
		treeImages.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth8Bit;
		treeImages.ImageSize = new global::System.Drawing.Size(16, 16);
		treeImages.TransparentColor = global::System.Drawing.Color.Transparent;
		base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new global::System.Drawing.Size(765, 499);
		base.Controls.Add(mainSplitContainer);
		base.Controls.Add(toolStrip);
		base.Controls.Add(statusBar);
		base.DoubleBuffered = true;
		helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782348169));
		helpProvider.SetHelpNavigator(this, global::System.Windows.Forms.HelpNavigator.Topic);
		base.Icon = (global::System.Drawing.Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
		base.Name = ResourceStrings.GetString(-782340194);
		helpProvider.SetShowHelp(this, true);
		base.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
		base.Text = ResourceStrings.GetString(-782340194);
		base.FormClosing += FormClosingHandler;
		base.Load += FormLoad;
		base.Shown += FormShown;
		SizeChanged += delegate(object sender, global::System.EventArgs e)
		{
			if (controller != null)
			{
				ShowFilterButtons();
			}
		};
		base.KeyPreview = true;
		base.KeyPress += delegate(object sender, global::System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				switch (e.KeyChar)
				{
				case '\u0003':
					RenderButtonClick(sender, e);
					e.Handled = true;
					break;
				case '\u0010':
					PrintButtonClick(sender, e);
					e.Handled = true;
					break;
				case '\u0013':
					controller.Save((float)plotBox.Height / (float)plotBox.Width);
					e.Handled = true;
					break;
				case '\u001b':
					Close();
					e.Handled = true;
					break;
				}
			}
			catch (global::System.Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		};
		statusBar.ResumeLayout(performLayout: false);
		statusBar.PerformLayout();
		toolStrip.ResumeLayout(performLayout: false);
		toolStrip.PerformLayout();
		((global::System.ComponentModel.ISupportInitialize)plotBox).EndInit();
		mainSplitContainer.Panel1.ResumeLayout(performLayout: false);
		mainSplitContainer.Panel2.ResumeLayout(performLayout: false);
		((global::System.ComponentModel.ISupportInitialize)mainSplitContainer).EndInit();
		mainSplitContainer.ResumeLayout(performLayout: false);
		filterSplitContainer.Panel1.ResumeLayout(performLayout: false);
		filterSplitContainer.Panel2.ResumeLayout(performLayout: false);
		((global::System.ComponentModel.ISupportInitialize)filterSplitContainer).EndInit();
		filterSplitContainer.ResumeLayout(performLayout: false);
		ResumeLayout(performLayout: false);
		PerformLayout();
	}
}
