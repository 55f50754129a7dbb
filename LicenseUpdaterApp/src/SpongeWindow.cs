/*
 * Creates a hidden native window handle that receives Win32 messages and passes each one to
 * WndProcCalled subscribers before default processing.
 */
namespace LicenseUpdaterApp
{
    using System;
    using System.Windows.Forms;

    public sealed class SpongeWindow : NativeWindow
    {
        /// <inheritdoc />
        public SpongeWindow()
        {
            this.CreateHandle(new CreateParams());
        }

        public event EventHandler<Message> WndProcCalled;

        /// <inheritdoc />
        protected override void WndProc(ref Message m)
        {
            this.WndProcCalled?.Invoke(this, m);
            base.WndProc(ref m);
        }
    }
}
