using System;

namespace PrideRia.Services
{
    /// <summary>
    /// Progress event Arguments container
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Stored as given, with no clamping to 0–100.
        /// </summary>
        public Int32 Percent;
        public ProgressEventArgs(Int32 percent)
        {
            Percent = percent;
        }
    }
}
