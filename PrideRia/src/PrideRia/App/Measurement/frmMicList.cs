/*
 * Lists an empty entry followed by the names from Microphone.GetMicrophones, preselecting the
 * channel's current response; Add and Delete go through Microphone and then refill the list. The
 * form only reads the setup: the choice reaches the caller through SelectedMicrophone after OK.
 */
using System;
using System.Windows.Forms;
using PrideRia.Domain.Audio;

namespace PrideRia.App.Measurement
{
    /// <summary>
    /// Picks the microphone (its response file) of one channel of a measurement setup, from the
    /// microphones in the microphone folder; a response file can be added or removed there.
    /// </summary>
    internal sealed class frmMicList : Form
    {
        private readonly ListBox micList = new ListBox { Dock = DockStyle.Fill };

        internal frmMicList(MeasurementSetup setup, short channel)
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var addButton = new Button { Text = "Add" };
            var deleteButton = new Button { Text = "Delete" };
            addButton.Click += (sender, e) =>
            {
                using (var dialog = new OpenFileDialog { Filter = "*.mic|*.mic" })
                {
                    // Refills only when Microphone.Add succeeds; the new entry is selected by its
                    // file name without extension, and if the list holds no such name Fill selects
                    // the empty entry.
                    if (dialog.ShowDialog() == DialogResult.OK && Microphone.Add(dialog.FileName))
                        Fill(System.IO.Path.GetFileNameWithoutExtension(dialog.FileName));
                }
            };
            deleteButton.Click += (sender, e) =>
            {
                if (micList.SelectedItem != null && Microphone.Delete((string)micList.SelectedItem))
                    Fill(string.Empty);
            };
            buttons.Controls.AddRange(new Control[] { okButton, cancelButton, addButton, deleteButton });
            Controls.Add(micList);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            StartPosition = FormStartPosition.CenterParent;
            // channel + 1 is added as a number before the text is joined, so channel 0 gives a
            // title starting with "1: ".
            Text = channel + 1 + ": " + setup.Microphone(channel).Response;
            Fill(setup.Microphone(channel).Response);
        }

        private void Fill(string selected)
        {
            micList.Items.Clear();
            // The empty entry stands for no microphone response (no correction).
            micList.Items.Add(string.Empty);
            foreach (string name in Microphone.GetMicrophones())
                micList.Items.Add(name);
            // A name that is not in the list falls back to the empty entry, so the list always has
            // a selection after Fill.
            micList.SelectedItem = micList.Items.Contains(selected) ? selected : string.Empty;
        }

        internal string SelectedMicrophone
        {
            get { return (string)micList.SelectedItem ?? string.Empty; }
        }
    }
}
