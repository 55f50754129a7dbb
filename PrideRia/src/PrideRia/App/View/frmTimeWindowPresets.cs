/*
 * Keeps named presets of four window values (Rise, Flat, Fall and Pos) in the Settings singleton
 * and reapplies them. On load, the list is filled from a stored name list, or, when that list is
 * empty, seeded with two presets from WeightingCurves that are also written to settings. Add saves
 * the form's current four fields under a new name, and Delete removes the stored entry and the
 * list item. Selecting a name reads the four values back into the fields and then raises
 * WindowChangedEvent. Each value lives under a key built from a shared prefix, the preset name and
 * a per-value suffix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrideRia.Services;
namespace PrideRia.App.View
{
    public class frmTimeWindowPresets : Form
    {
        /// <summary>
        /// Public so the caller can set them before Add saves them and read them back after a
        /// selection overwrites them.
        /// </summary>
        public float Rise, Flat, Fall, Pos;

        private IContainer components;
        internal Button deleteButton;
        internal Button cancelButton;
        internal Button addButton;
        internal Button okButton;
        internal ListBox windowList;
        internal Button helpButton;
        internal ToolTip toolTip;
        internal HelpProvider helpProvider;

        /// <summary>
        /// The empty delegate keeps the field non-null, so RaiseWindowChanged needs no null check
        /// when nothing has subscribed.
        /// </summary>
        private EventHandler windowChanged = delegate { };

        public frmTimeWindowPresets()
        {
            InitializeComponent();
        }

        public event EventHandler WindowChangedEvent
        {
            // Compare-and-swap loop: if another thread changed the handler list between the read
            // and the exchange, it retries with the newer list. Remove works the same way.
            add
            {
                var eventHandler = windowChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    var value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref windowChanged, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                var eventHandler = windowChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    var value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref windowChanged, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }
        private void OkButtonClick(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        private void HelpButtonClick(object sender, EventArgs e)
        {
            Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, helpProvider.GetHelpKeyword(this));
        }

        private void AddButtonClick(object sender, EventArgs e)
        {
            try
            {
                // The using block disposes the input dialog on every exit path, including the
                // early return on cancel.
                using (var frmInput = new frmInput(Resources2.StringResource330(), Resources2.StringResource329(), null, null))
                {
                    if (frmInput.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    string input = frmInput.Input;
                    // Duplicates are checked against the visible list items before the name rule
                    // is applied, so a taken name reports E_DUP_NAME even if it is also invalid.
                    if (!WinFormSupport.IsInList(windowList, input))
                    {
                        if (Settings.Settings.Instance().IsValidName(input))
                        {
                            // SavePreset catches and reports its own failures, so the name is
                            // still added to the list even when a write throws.
                            SavePreset(input, Rise, Flat, Fall, Pos);
                            // Adding the item does not select it, so no change event fires and the
                            // fields stay as they were.
                            windowList.Items.Add(input);
                        }
                        else
                        {
                            ErrorHandler.HandleError(Error.E_BAD_NAME);
                        }
                    }
                    else
                    {
                        ErrorHandler.HandleError(Error.E_DUP_NAME);
                    }
                }
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        private void DeleteButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (windowList.SelectedIndex != -1 && !string.IsNullOrEmpty(windowList.SelectedItem.ToString()))
                {
                    // The key is built from SelectedItem before RemoveAt, because removing the
                    // item changes the selection.
                    Settings.Settings.Instance().RemoveSetting(ResourceStrings.GetString(-782360518) + windowList.SelectedItem);
                    windowList.Items.RemoveAt(windowList.SelectedIndex);
                }

                // Runs even when nothing was deleted, so the dialog always ends this handler with
                // no highlighted preset.
                windowList.SelectedIndex = -1;
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        private void WindowListSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The null check turns the -1 selections set by Delete and LoadPresets into a
                // no-op instead of a settings lookup.
                if (windowList.SelectedItem != null && !string.IsNullOrEmpty(windowList.SelectedItem.ToString()))
                {
                    string text = ResourceStrings.GetString(-782360518) + windowList.SelectedItem;
                    // Each read passes its own second argument to ReadSetting: 0.5, 5.18, 2.22 and
                    // -0.2 for Rise, Flat, Fall and Pos.
                    Rise = Settings.Settings.Instance().ReadSetting(text + ResourceStrings.GetString(-782360504), 0.5f);
                    Flat = Settings.Settings.Instance().ReadSetting(text + ResourceStrings.GetString(-782360488), 5.18f);
                    Fall = Settings.Settings.Instance().ReadSetting(text + ResourceStrings.GetString(-782360472), 2.22f);
                    Pos = Settings.Settings.Instance().ReadSetting(text + ResourceStrings.GetString(-782360456), -0.2f);
                    // Fires only after all four fields are updated, so handlers never see a
                    // half-applied preset.
                    RaiseWindowChanged();
                }
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        private void LoadPresets()
        {
            try
            {
                windowList.Items.Clear();
                List<string> value = Settings.Settings.Instance().GetSettingsList(ResourceStrings.GetString(-782352504));
                // Only an empty name list triggers seeding. Item1 to Item4 of each curve go to
                // rise, flat, fall and pos in SavePreset's parameter order.
                if (value.Count == 0)
                {
                    Tuple<float, float, float, float> tuple;
                    windowList.Items.Add(ResourceStrings.GetString(-782352487));
                    tuple = WeightingCurves.FirstCurve;
                    SavePreset(ResourceStrings.GetString(-782352487), tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4);
                    windowList.Items.Add(ResourceStrings.GetString(-782352472));
                    tuple = WeightingCurves.SecondCurve;
                    SavePreset(ResourceStrings.GetString(-782352472), tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4);
                }
                else
                {
                    foreach (string item in value)
                    {
                        windowList.Items.Add(item);
                    }
                }

                // Starting with no selection leaves the fields as the caller set them until the
                // user picks a preset.
                windowList.SelectedIndex = -1;
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        /// <summary>
        /// Writes under prefix + name + suffix, the same keys WindowListSelectedIndexChanged reads.
        /// A failing write skips the remaining writes and is reported here rather than passed to
        /// the caller.
        /// </summary>
        private void SavePreset(string name, float rise, float flat, float fall, float pos)
        {
            try
            {
                string text = ResourceStrings.GetString(-782360518) + name;
                Settings.Settings.Instance().WriteSetting(text + ResourceStrings.GetString(-782360504), rise);
                Settings.Settings.Instance().WriteSetting(text + ResourceStrings.GetString(-782360488), flat);
                Settings.Settings.Instance().WriteSetting(text + ResourceStrings.GetString(-782360472), fall);
                Settings.Settings.Instance().WriteSetting(text + ResourceStrings.GetString(-782360456), pos);
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        private void RaiseWindowChanged()
        {
            windowChanged(this, new EventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Load is wired to LoadPresets here, so the list is filled before the form first appears.
        /// AcceptButton and CancelButton map Enter and Escape to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(frmTimeWindowPresets));
            deleteButton = new Button();
            cancelButton = new Button();
            addButton = new Button();
            okButton = new Button();
            windowList = new ListBox();
            helpButton = new Button();
            toolTip = new ToolTip(components);
            helpProvider = new HelpProvider();
            SuspendLayout();
            // deleteButton
            deleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            deleteButton.BackColor = SystemColors.Control;
            deleteButton.Cursor = Cursors.Default;
            deleteButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            deleteButton.ForeColor = SystemColors.ControlText;
            deleteButton.Location = new Point(67, 134);
            deleteButton.Name = ResourceStrings.GetString(-782363676);
            deleteButton.RightToLeft = RightToLeft.No;
            deleteButton.Size = new Size(49, 21);
            deleteButton.TabIndex = 8;
            deleteButton.Text = ResourceStrings.GetString(-782363671);
            deleteButton.UseVisualStyleBackColor = false;
            deleteButton.Click += DeleteButtonClick;
            // cancelButton
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.BackColor = SystemColors.Control;
            cancelButton.Cursor = Cursors.Default;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.FlatStyle = FlatStyle.System;
            cancelButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            cancelButton.ForeColor = SystemColors.ControlText;
            cancelButton.Location = new Point(161, 169);
            cancelButton.Name = ResourceStrings.GetString(-782348982);
            cancelButton.RightToLeft = RightToLeft.No;
            cancelButton.Size = new Size(74, 24);
            cancelButton.TabIndex = 10;
            cancelButton.Text = ResourceStrings.GetString(-782348966);
            cancelButton.UseVisualStyleBackColor = false;
            cancelButton.Click += (sender, e) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };
            // addButton
            addButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            addButton.BackColor = SystemColors.Control;
            addButton.Cursor = Cursors.Default;
            addButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            addButton.ForeColor = SystemColors.ControlText;
            addButton.Location = new Point(12, 134);
            addButton.Name = ResourceStrings.GetString(-782349754);
            addButton.RightToLeft = RightToLeft.No;
            addButton.Size = new Size(49, 21);
            addButton.TabIndex = 7;
            addButton.Text = ResourceStrings.GetString(-782349749);
            addButton.UseVisualStyleBackColor = false;
            addButton.Click += AddButtonClick;
            // okButton
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.BackColor = SystemColors.Control;
            okButton.Cursor = Cursors.Default;
            okButton.FlatStyle = FlatStyle.System;
            okButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            okButton.ForeColor = SystemColors.ControlText;
            okButton.Location = new Point(81, 169);
            okButton.Name = ResourceStrings.GetString(-782348493);
            okButton.RightToLeft = RightToLeft.No;
            okButton.Size = new Size(74, 24);
            okButton.TabIndex = 9;
            okButton.Text = ResourceStrings.GetString(-782348473);
            okButton.UseVisualStyleBackColor = false;
            okButton.Click += OkButtonClick;
            // windowList
            windowList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            windowList.BackColor = SystemColors.Window;
            windowList.Cursor = Cursors.Default;
            windowList.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            windowList.ForeColor = SystemColors.WindowText;
            windowList.ItemHeight = 14;
            windowList.Location = new Point(12, 12);
            windowList.Name = ResourceStrings.GetString(-782363652);
            windowList.RightToLeft = RightToLeft.No;
            windowList.Size = new Size(302, 116);
            windowList.TabIndex = 6;
            windowList.SelectedIndexChanged += WindowListSelectedIndexChanged;
            // helpButton
            helpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            helpButton.BackColor = SystemColors.Control;
            helpButton.Cursor = Cursors.Default;
            helpButton.FlatStyle = FlatStyle.System;
            helpButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            helpButton.ForeColor = SystemColors.ControlText;
            helpButton.Location = new Point(241, 169);
            helpButton.Name = ResourceStrings.GetString(-782349004);
            helpButton.RightToLeft = RightToLeft.No;
            helpButton.Size = new Size(74, 24);
            helpButton.TabIndex = 11;
            helpButton.Text = ResourceStrings.GetString(-782348986);
            helpButton.UseVisualStyleBackColor = false;
            helpButton.Click += HelpButtonClick;
            // helpProvider
            helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
            // frmTimeWindowPresets
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new Size(326, 205);
            Controls.Add(deleteButton);
            Controls.Add(cancelButton);
            Controls.Add(addButton);
            Controls.Add(okButton);
            Controls.Add(windowList);
            Controls.Add(helpButton);
            helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782286092));
            helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
            Icon = (Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = ResourceStrings.GetString(-782286305);
            helpProvider.SetShowHelp(this, true);
            StartPosition = FormStartPosition.CenterScreen;
            Text = ResourceStrings.GetString(-782286286);
            Load += (sender, e) => LoadPresets();
            ResumeLayout(false);
        }
    }
}
