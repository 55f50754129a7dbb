/*
 * Lets the user store, delete and reapply named sets of speech levels, held as a 2×2×7 float array
 * plus two flags. Save flattens the current arrays into one delimited string and hands it to a
 * SettingsList. Selecting a list entry fetches that string, rebuilds fresh arrays into Levels and
 * Deltas and raises LevelsChangedEvent. The list box is rebuilt from the SettingsList on load and
 * after each save or delete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using PrideRia.Services;
namespace PrideRia.App.View
{
    public class frmSpeechPresets : Form
    {
        /// <summary>
        /// Read by the serializer as [position, function, component] with bounds 2, 2 and 7. A
        /// smaller array makes Save throw, and its handler reports the error.
        /// </summary>
        public float[,,] Levels;
        public bool[] Deltas;

        private SettingsList presets;
        private IContainer components;
        internal Button deleteButton;
        internal Button saveButton;
        internal ListBox presetList;
        internal Button cancelButton;
        internal Button okButton;
        internal Button helpButton;
        internal ToolTip toolTip;
        internal HelpProvider helpProvider;

        /// <summary>
        /// Starts as an empty delegate that no outside code can remove, so RaiseLevelsChanged can
        /// invoke it without a null check even when nothing has subscribed.
        /// </summary>
        private EventHandler levelsChanged = delegate { };

        public frmSpeechPresets(float[,,] levels, bool[] deltas)
        {
            Levels = levels;
            Deltas = deltas;
            // The store is created before the controls, but its entries reach the list only when
            // the Load event calls RefreshPresetList.
            presets = new SettingsList(ResourceStrings.GetString(-782286196));
            InitializeComponent();
        }

        public event EventHandler LevelsChangedEvent
        {
            // Lock-free subscribe: build the combined list and swap it in only if no other thread
            // changed the field in the meantime. If one did, retry with the newer list.
            add
            {
                var eventHandler = levelsChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    var value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref levelsChanged, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            // Same compare-and-swap retry as add, with the handler removed instead.
            remove
            {
                var eventHandler = levelsChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    var value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref levelsChanged, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        private void FormLoad(object sender, EventArgs e)
        {
            RefreshPresetList();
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

        private void SaveButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Serializes the current fields, so a save stores whatever the last selection
                // applied.
                string value = SerializeSettings(Levels, Deltas);
                if (!string.IsNullOrEmpty(value))
                {
                    presets.AddFromInput(value);
                }

                RefreshPresetList();
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        private void DeleteButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (presetList.SelectedItem != null)
                {
                    presets.Remove(presetList.SelectedItem.ToString());
                    RefreshPresetList();
                }
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        private void PresetListSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Skips the -1 index of an empty selection, so there is no lookup when nothing is
                // chosen.
                if (presetList.SelectedIndex != -1)
                {
                    string name = presetList.SelectedItem.ToString();
                    string settings = presets.GetValueByName(name);
                    // Replaces Levels and Deltas with new arrays instead of writing into the ones
                    // given to the constructor. Older references therefore keep the old values,
                    // and handlers must reread the fields.
                    DeserializeSettings(settings, ref Levels, ref Deltas);
                    RaiseLevelsChanged();
                }
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        private void RefreshPresetList()
        {
            // BeginUpdate and EndUpdate keep the list from repainting once per added item.
            presetList.BeginUpdate();
            presetList.Items.Clear();
            var settingsList = presets.GetSettingValues();
            foreach (string item in settingsList)
            {
                presetList.Items.Add(item);
            }

            presetList.EndUpdate();
        }

        /// <summary>
        /// Writes in row-major order with the last index changing fastest: levels[0,0,0..6],
        /// [0,1,…], [1,0,…], [1,1,…], then deltas[0] and deltas[1]. That is 30 values, each
        /// followed by the separator. The invariant culture keeps the decimal point independent of
        /// the locale.
        /// </summary>
        private string SerializeSettings(float[,,] levels, bool[] deltas)
        {
            string text = null;
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    for (int k = 0; k < 7; k++)
                    {
                        text = text + levels[i, j, k].ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(-782363528);
                    }
                }
            }

            for (int l = 0; l < 2; l++)
            {
                text = text + deltas[l].ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(-782363528);
            }

            return text;
        }

        /// <summary>
        /// Counts in the same order SerializeSettings writes: component fastest, then function,
        /// then position. For example, the 15th non-empty value lands in levels[1,0,0]. After the
        /// 28th float, function has wrapped to 0, so the next two values fill deltas[0] and
        /// deltas[1], and any later values are ignored. Values that are missing leave the fresh
        /// arrays at 0 and false.
        /// </summary>
        private void DeserializeSettings(string settings, ref float[,,] levels, ref bool[] deltas)
        {
            var range = settings.Split(';');
            short position = 0;
            short function = 0;
            short component = 0;
            bool deltaSection = false;
            levels = new float[2, 2, 7];
            deltas = new bool[2];
            foreach (string text in range)
            {
                var value = text.Contains(ResourceStrings.GetString(-782363528)) ? text.Remove(text.IndexOf(';')) : text;
                // Empty pieces, such as the one after a trailing ';', are skipped without
                // advancing the counters.
                if (string.IsNullOrEmpty(value))
                    continue;
                if (!deltaSection)
                {
                    levels[(int)position, (int)function, (int)component] = DataStore.ParseFloat(value, 0f);
                    if ((component = (short)(component + 1)) == 7)
                    {
                        component = 0;
                        if ((function = (short)(function + 1)) == 2)
                        {
                            function = 0;
                            if ((position = (short)(position + 1)) == 2)
                            {
                                deltaSection = true;
                            }
                        }
                    }
                }
                else if (function < 2)
                {
                    deltas[function++] = DataStore.ParseBool(value, false);
                }
            }
        }

        private void RaiseLevelsChanged()
        {
            levelsChanged(this, new EventArgs());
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
        /// AcceptButton and CancelButton map Enter and Escape to OK and Cancel. The help keyword
        /// set here is what HelpButtonClick and F1 look up.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(frmSpeechPresets));
            deleteButton = new Button();
            saveButton = new Button();
            presetList = new ListBox();
            cancelButton = new Button();
            okButton = new Button();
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
            deleteButton.TabIndex = 2;
            deleteButton.Text = ResourceStrings.GetString(-782363671);
            deleteButton.UseVisualStyleBackColor = false;
            deleteButton.Click += DeleteButtonClick;
            // saveButton
            saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            saveButton.BackColor = SystemColors.Control;
            saveButton.Cursor = Cursors.Default;
            saveButton.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            saveButton.ForeColor = SystemColors.ControlText;
            saveButton.Location = new Point(12, 134);
            saveButton.Name = ResourceStrings.GetString(-782349754);
            saveButton.RightToLeft = RightToLeft.No;
            saveButton.Size = new Size(49, 21);
            saveButton.TabIndex = 1;
            saveButton.Text = ResourceStrings.GetString(-782349749);
            saveButton.UseVisualStyleBackColor = false;
            saveButton.Click += SaveButtonClick;
            // presetList
            presetList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            presetList.BackColor = SystemColors.Window;
            presetList.Cursor = Cursors.Default;
            presetList.Font = new Font(ResourceStrings.GetString(-782348532), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            presetList.ForeColor = SystemColors.WindowText;
            presetList.ItemHeight = 14;
            presetList.Location = new Point(12, 12);
            presetList.Name = ResourceStrings.GetString(-782363652);
            presetList.RightToLeft = RightToLeft.No;
            presetList.Size = new Size(302, 116);
            presetList.TabIndex = 0;
            presetList.SelectedIndexChanged += PresetListSelectedIndexChanged;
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
            cancelButton.TabIndex = 4;
            cancelButton.Text = ResourceStrings.GetString(-782348966);
            cancelButton.UseVisualStyleBackColor = false;
            cancelButton.Click += (sender, e) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };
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
            okButton.TabIndex = 3;
            okButton.Text = ResourceStrings.GetString(-782348473);
            okButton.UseVisualStyleBackColor = false;
            okButton.Click += OkButtonClick;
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
            helpButton.TabIndex = 5;
            helpButton.Text = ResourceStrings.GetString(-782348986);
            helpButton.UseVisualStyleBackColor = false;
            helpButton.Click += HelpButtonClick;
            // helpProvider
            helpProvider.HelpNamespace = ResourceStrings.GetString(-782348361);
            // frmSpeechPresets
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new Size(327, 205);
            Controls.Add(deleteButton);
            Controls.Add(cancelButton);
            Controls.Add(saveButton);
            Controls.Add(okButton);
            Controls.Add(presetList);
            Controls.Add(helpButton);
            helpProvider.SetHelpKeyword(this, ResourceStrings.GetString(-782286181));
            helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
            Icon = (Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = ResourceStrings.GetString(-782286138);
            helpProvider.SetShowHelp(this, true);
            StartPosition = FormStartPosition.CenterScreen;
            Text = ResourceStrings.GetString(-782286127);
            Load += FormLoad;
            ResumeLayout(false);
        }
    }
}
