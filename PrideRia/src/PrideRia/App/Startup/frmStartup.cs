/*
 * Holds the non-designer half of the startup splash form. The constructor builds the controls, a
 * click on the picture or overlay hides the form, and VerifyMemoryFile runs the license checks
 * whose result decides whether the warning label is shown when the form appears.
 */
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Services;
using System;
using System.Windows.Forms;

namespace PrideRia.App.Startup
{
    public partial class frmStartup : Form
    {
        /// <summary>
        /// Assigned in the Load handler and passed to OpenFromCommandLine; make_visible_once lets
        /// its timer and license-and-update check run only once.
        /// </summary>
        private EventHandler make_visible;

        private bool make_visible_once = false;

        public frmStartup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The registration and activation checks run between Enter and Exit on the slocker
        /// instance. The result is true only when the chosen check reported true and IsVerified is
        /// false, and every false result also calls SetVerifiedState(true).
        /// </summary>
        private bool VerifyMemoryFile(short warning)
        {
            bool createNewMemFile = false;
            slocker.Instance().Enter();
            if (ProtectionGuard.ValidateRegistration(false))
            {
                createNewMemFile = ProtectionGuard.IsStateActive();
            }
            else if (ProtectionGuard.ActivateLicense())
            {
                createNewMemFile = ProtectionGuard.IsActivated();
            }

            slocker.Instance().Exit();

            if (ProtectionGuard.IsVerified() && createNewMemFile)
            {
                createNewMemFile = false;
            }
            else if (!createNewMemFile)
            {
                ProtectionGuard.SetVerified(true);
            }
            if (!createNewMemFile)
            {
                ProtectionGuard.SetVerifiedState(true);
            }
            return createNewMemFile;
        }

        #region private local event handlers

        private void PictureBox1_Click(object sender, EventArgs e)
        {
            Hide();
        }

        #endregion private local event handlers
    }
}
