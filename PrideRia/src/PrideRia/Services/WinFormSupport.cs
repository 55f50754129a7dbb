using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PrideRia.Services
{
    /// <summary>
    /// Small WinForms helpers shared by the forms: help file, progress bars, lists, colours, trees,
    /// combo boxes and label lookup.
    /// </summary>
    public static class WinFormSupport
    {
        /// <summary>The help file next to the executable.</summary>
        public static string HelpUrl
        {
            get { return Path.ChangeExtension(Application.ExecutablePath, ".chm"); }
        }

        /// <summary>Sets a progress bar to a percentage, clipped to its range.</summary>
        public static void UpdateProgressBar(ProgressBar progressBar, int percent)
        {
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, percent));
        }

        /// <summary>Whether the list box holds an item with this text (case ignored).</summary>
        public static bool IsInList(ListBox list, string text)
        {
            foreach (object item in list.Items)
            {
                if (string.Compare(item.ToString(), text, StringComparison.OrdinalIgnoreCase) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>Lets the user pick a colour; Cancel keeps the given one.</summary>
        public static Color ShowColorDialog(Color color)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = color;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.Color : color;
            }
        }

        /// <summary>Calls the action for every node of the tree, parents before children.</summary>
        public static void ForEachNode(TreeNodeCollection nodes, Action<TreeNode> action)
        {
            foreach (TreeNode node in nodes)
            {
                action(node);
                ForEachNode(node.Nodes, action);
            }
        }

        /// <summary>Gives all children the check state of a node that the user checked.</summary>
        public static void TreeNodeCheck(TreeNode node)
        {
            foreach (TreeNode child in node.Nodes)
            {
                if (child.Checked != node.Checked)
                    child.Checked = node.Checked;
            }
        }

        /// <summary>Widens the drop-down list of a combo box to its widest item.</summary>
        public static void AdjustDropDownWidth(ComboBox comboBox)
        {
            int width = comboBox.DropDownWidth;
            foreach (object item in comboBox.Items)
            {
                width = Math.Max(width, TextRenderer.MeasureText(comboBox.GetItemText(item), comboBox.Font).Width + SystemInformation.VerticalScrollBarWidth);
            }
            comboBox.DropDownWidth = width;
        }

        /// <summary>
        /// Collects the controls of one type whose name is the prefix followed by a number, keyed
        /// by that number, searching the controls and their children.
        /// </summary>
        public static void CollectControls<TKey, TControl>(Dictionary<TKey, TControl> found, Control.ControlCollection controls, string prefix) where TControl : Control
        {
            foreach (Control control in controls)
            {
                int index;
                if (control is TControl && control.Name.StartsWith(prefix) && int.TryParse(control.Name.Substring(prefix.Length), out index))
                    found[typeof(TKey).IsEnum ? (TKey)Enum.ToObject(typeof(TKey), index) : (TKey)Convert.ChangeType(index, typeof(TKey))] = (TControl)control;
                CollectControls(found, control.Controls, prefix);
            }
        }

        /// <summary>Sets a tool-strip progress bar to a percentage, clipped to its range.</summary>
        public static void UpdateProgressBar(ToolStripProgressBar progressBar, int percent)
        {
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, percent));
        }
    }
}
