/*
 * Listens for Windows device-change broadcasts through a hidden SpongeWindow and turns volume
 * arrivals and removals into navigation requests. The first arrival navigates to step one and
 * clears a static first-time flag; later arrivals go to step two, and a completed removal returns
 * to drive selection. The flag is shared by every instance, and UpdateFirstTime can also clear it.
 */
namespace LicenseUpdaterApp
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    public class WndProcService
    {
        private readonly Action<object> _navigate;
        private readonly SpongeWindow _sponge;

        /// <summary>
        /// Static, so once cleared it stays cleared for later NavigationViewModel instances in the
        /// same process.
        /// </summary>
        private static bool firstTime = true;

        private enum WindowMessage
        {
            WM_DEVICECHANGE = 0x219, // WM_DEVICECHANGE
            DBT_DEVICEARRIVAL = 0x8000, // System detected a  new device
            DBT_DEVICEREMOVECOMPLETE = 0x8004, // Device is gone
            DBT_DEVTYP_VOLUME = 0x00000002, // Drive type is logical volume
        }

        /// <inheritdoc />
        public WndProcService(Action<object> navigate)
        {
            this._sponge = new SpongeWindow();
            this._sponge.WndProcCalled += (s, e) =>
            {
                this.ProcessMessage(e);
            };

            this._navigate = navigate;
        }

        /// <summary>
        /// Matches the sequential Win32 layout of the volume broadcast so that PtrToStructure can
        /// read it from LParam.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DEV_BROADCAST_VOLUME
        {
            public int dbcv_size;
            public int dbcv_devicetype;
            public int dbcv_reserved;
            public int dbcv_unitmask;
        }

        private string ToDriveName(int mask)
        {
            int rc;
            // Finds the lowest set bit of the unit mask, with bit 0 meaning drive A; mask 0x10
            // stops at rc 4 and yields "E", and a mask with none of the low 26 bits set yields an
            // empty string.
            for (rc = 0; rc < 26; rc++, mask >>= 1)
            {
                if ((mask & 0x01) > 0)
                {
                    break;
                }
            }

            return rc < 26 ? $"{Convert.ToChar(Convert.ToInt32('A') + rc)}" : "";
        }

        public static void UpdateFirstTime()
        {
            firstTime = false;
        }

        private void ProcessMessage(System.Windows.Forms.Message message)
        {
            if (message.Msg == (int)WindowMessage.WM_DEVICECHANGE)
            {
                // Device-change messages without a broadcast structure have a zero LParam and are
                // ignored.
                if (message.LParam != IntPtr.Zero)
                {
                    var devInfo = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(message.LParam, typeof(DEV_BROADCAST_VOLUME));
                    if (devInfo.dbcv_devicetype == (int)WindowMessage.DBT_DEVTYP_VOLUME)
                    {
                        if (message.WParam.ToInt32() == (int)WindowMessage.DBT_DEVICEARRIVAL && firstTime)
                        {
                            firstTime = false;
                            this._navigate(new KeyValuePair<string, string>("1", this.ToDriveName(devInfo.dbcv_unitmask)));
                        }
                        else if (message.WParam.ToInt32() == (int)WindowMessage.DBT_DEVICEARRIVAL && !firstTime)
                        {
                            this._navigate(new KeyValuePair<string, string>("2", this.ToDriveName(devInfo.dbcv_unitmask)));
                        }
                        else if (message.WParam.ToInt32() == (int)WindowMessage.DBT_DEVICEREMOVECOMPLETE)
                        {
                            this._navigate(new KeyValuePair<string, string>("NoUSB", null));
                        }
                    }
                }
            }
        }
    }
}
