using System.Drawing;
using System.Windows.Forms;

namespace PrideRia.Services
{
    /// <summary>
    /// Message box of ErrorHandler: the caption as title, the instruction as heading, the message
    /// text and the icon of its kind (error, warning or information).
    /// </summary>
    public partial class frmMessage : Form
    {
        public frmMessage(string caption, string message, string instruction, Icon icon)
        {
            InitializeComponent();
            this.Text = caption;
            this.instructionLabel.Text = instruction;
            this.messageLabel.Text = message;
            this.iconBox.Image = icon.ToBitmap();
        }
    }
}
