using System.Drawing;
using System.Windows.Forms;

namespace PrideRia.Services
{
    /// <summary>
    /// Asks for one line of text: the title, a prompt, an optional default value and an optional
    /// icon. Input holds the text after the dialog closes.
    /// </summary>
    public partial class frmInput : Form
    {
        public frmInput(string title, string prompt, string defaultValue, Icon icon)
        {
            InitializeComponent();
            this.Text = title;
            this.promptLabel.Text = prompt;
            this.inputBox.Text = defaultValue ?? string.Empty;
            if (icon != null)
                this.Icon = icon;
        }

        public string Input
        {
            get { return inputBox.Text; }
        }
    }
}
