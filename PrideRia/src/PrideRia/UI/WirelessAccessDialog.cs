/*
 * Shows stored wireless access entries as a checklist, optionally limited to one service, and
 * writes each check change straight back to the store. The list is filled on Load and refilled
 * after a removal, and a guard flag stops the fill's own check changes from being written back.
 * The Remove button is enabled only while an item is selected, and Close ends the dialog with OK.
 * Exceptions in the Load, Remove and Close handlers go to the shared exception handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using PrideRia.Services;
using PrideRia.App.Settings;
using PrideRia.Domain.Audio;

#pragma warning disable 1591

namespace PrideRia.UI
{
    /// <summary>
    /// Implements a 'Wireless Access' window, a windows form which lists wireless access entries and lets the user allow or remove them
    /// </summary>
    internal class WirelessAccessDialog : Form
    {
        /// <summary>
        /// creates a new instance of this form
        /// </summary>
        /// <param name="filter">only entries for the given service will be listed</param>
        internal WirelessAccessDialog(string filter)
        {
            // Stored before the controls are built; it is read each time the list is filled.
            _filter = filter;
            InitializeComponent();
        }

        /// <summary>
        /// called whenever user displays the help page
        /// </summary>
        private void _helpRequested(object sender, EventArgs e)
        {
            Help.ShowHelp(this, WinFormSupport.HelpUrl, HelpNavigator.Topic, _hp.GetHelpKeyword(this));
        }

        private void FillView()
        {
            _checkedListBox.BeginUpdate();
            _checkedListBox.Items.Clear();
            // Clearing the items also clears the selection, so Remove stays off until the user
            // picks an entry again.
            _removeButton.Enabled = false;
            _noEvent = true;
            List<WirelessAccessItem> itemList = WirelessAccessStore.GetInstance().GetItems();
            foreach(WirelessAccessItem it in itemList)
            {
                // A null or empty filter shows every entry; otherwise the service must match
                // exactly.
                if (string.IsNullOrEmpty(_filter) || it.service == _filter)
                {
                    int t = _checkedListBox.Items.Add(it);
                    _checkedListBox.SetItemChecked(t, it.allow);
                }
            }
            _noEvent = false;
            _checkedListBox.EndUpdate();
        }

        private void _itemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!_noEvent)
            {
                WirelessAccessItem item = (WirelessAccessItem)_checkedListBox.Items[e.Index];
                // ItemCheck is raised before the box changes, so NewValue, not the current state,
                // holds the user's choice.
                bool allow = e.NewValue == CheckState.Checked;
                // The entry is identified to the store by its service and display name.
                WirelessAccessStore.GetInstance().SetAllowed(item.service, item.displayName, allow);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose( disposing );
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WirelessAccessDialog));
            this._partialSplit = new System.Windows.Forms.SplitContainer();
            this._checkedListBox = new System.Windows.Forms.CheckedListBox();
            this._removeButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this._helpButton = new System.Windows.Forms.Button();
            this._hp = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this._partialSplit)).BeginInit();
            this._partialSplit.Panel1.SuspendLayout();
            this._partialSplit.Panel2.SuspendLayout();
            this._partialSplit.SuspendLayout();
            this.SuspendLayout();
            // 
            // _partialSplit
            // 
            this._partialSplit.Cursor = System.Windows.Forms.Cursors.Default;
            this._partialSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this._partialSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this._partialSplit.IsSplitterFixed = true;
            this._partialSplit.Location = new System.Drawing.Point(0, 0);
            this._partialSplit.Name = "_partialSplit";
            this._partialSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _partialSplit.Panel1
            // 
            this._partialSplit.Panel1.Controls.Add(this._checkedListBox);
            // 
            // _partialSplit.Panel2
            // 
            this._partialSplit.Panel2.Controls.Add(this._removeButton);
            this._partialSplit.Panel2.Controls.Add(this._closeButton);
            this._partialSplit.Panel2.Controls.Add(this._helpButton);
            this._partialSplit.Size = new System.Drawing.Size(341, 280);
            this._partialSplit.SplitterDistance = 230;
            this._partialSplit.TabIndex = 1;
            // 
            // _checkedListBox
            // 
            this._checkedListBox.Cursor = System.Windows.Forms.Cursors.Default;
            this._checkedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._checkedListBox.FormattingEnabled = true;
            this._checkedListBox.Location = new System.Drawing.Point(0, 0);
            this._checkedListBox.Name = "_checkedListBox";
            this._checkedListBox.ScrollAlwaysVisible = true;
            this._checkedListBox.Size = new System.Drawing.Size(341, 230);
            this._checkedListBox.TabIndex = 1;
            this._checkedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._itemCheck);
            this._checkedListBox.SelectedIndexChanged += new System.EventHandler((object sender, EventArgs e) =>
            {
                _removeButton.Enabled = _checkedListBox.SelectedIndex != -1;
            });
            // 
            // _removeButton
            // 
            this._removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._removeButton.Enabled = false;
            this._removeButton.Location = new System.Drawing.Point(11, 11);
            this._removeButton.Name = "_removeButton";
            this._removeButton.Size = new System.Drawing.Size(75, 23);
            this._removeButton.TabIndex = 11;
            this._removeButton.Text = "&Remove";
            this._removeButton.UseVisualStyleBackColor = true;
            this._removeButton.Click += new System.EventHandler((object sender, EventArgs e) =>
            {
                try
                {
                    int index = _checkedListBox.SelectedIndex;
                    if (index != -1)
                    {
                        WirelessAccessItem it = (WirelessAccessItem)this._checkedListBox.SelectedItem;
                        WirelessAccessStore.GetInstance().Remove(it);
                        FillView();
                    }
                }
                catch(Exception ex)
                {
                    ExceptionHandler.HandleException( ex );
                }
            });
            // 
            // _closeButton
            // 
            this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeButton.Location = new System.Drawing.Point(173, 11);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 8;
            this._closeButton.Text = "&Close";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler((object sender, EventArgs e) =>
            {
                try
                {
					DialogResult = DialogResult.OK;
					Close();
                }
                catch(Exception ex)
                {
                    ExceptionHandler.HandleException( ex );
                }
            });
            // 
            // _helpButton
            // 
            this._helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._helpButton.Location = new System.Drawing.Point(254, 11);
            this._helpButton.Name = "_helpButton";
            this._helpButton.Size = new System.Drawing.Size(75, 23);
            this._helpButton.TabIndex = 10;
            this._helpButton.Text = "&Help";
            this._helpButton.UseVisualStyleBackColor = true;
            this._helpButton.Click += new System.EventHandler(this._helpRequested);
            // 
            // WirelessAccessDialog
            // 
            this.AcceptButton = this._closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(341, 280);
            this.Controls.Add(this._partialSplit);
            this._hp.SetHelpKeyword(this, "IxvoRix_MinimalAudibleChange");
            this._hp.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HelpWindow";
            this._hp.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wireless Access";
            this.Load += new System.EventHandler((object sender, EventArgs e) =>
            {
                try
                {
                    FillView();
                }
                catch(Exception ex)
                {
                    ExceptionHandler.HandleException( ex );
                }
            });
            this._partialSplit.Panel1.ResumeLayout(false);
            this._partialSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._partialSplit)).EndInit();
            this._partialSplit.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
		
        System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer _partialSplit;
        private System.Windows.Forms.CheckedListBox _checkedListBox;
        private System.Windows.Forms.Button _removeButton;
        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.HelpProvider _hp;
        private System.Windows.Forms.Button _helpButton;

        /// <summary>
        /// only these services are displayed
        /// </summary>
        string _filter;

        /// <summary>
        /// true to prevent event loops when we modify the view
        /// </summary>
        bool _noEvent = false;
    }
}
