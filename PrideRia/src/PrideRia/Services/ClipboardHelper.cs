/*
 * Copies the enhanced-metafile handle of a GDI+ Metafile onto the Windows clipboard and reports
 * whether the clipboard accepted the copy.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace PrideRia.Services
{
    public static class ClipboardHelper
    {
        public static bool PutEnhMetafileOnClipboard(IntPtr hWnd, Metafile mf)
        {
            bool ok = false;
            IntPtr hEMF = mf.GetHenhmetafile();
            if (!hEMF.Equals(new IntPtr(0)))
            {
                // The clipboard receives a copy, so the source handle can be deleted below whether
                // or not the clipboard calls succeed.
                IntPtr hEMF2 = NativeMethods.CopyEnhMetaFile(hEMF, new IntPtr(0));
                if (!hEMF2.Equals(new IntPtr(0)) && NativeMethods.OpenClipboard(hWnd) && NativeMethods.EmptyClipboard())
                {
                    IntPtr hRes = NativeMethods.SetClipboardData(
                        NativeMethods.ClipboardFormats.CF_ENHMETAFILE, hEMF2);
                    // SetClipboardData returns the stored handle on success, so equality with the
                    // copy signals success.
                    ok = hRes.Equals(hEMF2);
                    NativeMethods.CloseClipboard();
                }
                NativeMethods.DeleteEnhMetaFile(hEMF);
            }
            return ok;
        }
    }
}
