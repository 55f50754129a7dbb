using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;

namespace PrideRia.Services
{
    /// <summary>
    /// Some additional helper functions for all controls (i.e. System.Windows.Forms.Control).
    /// The Invoke() extension method allows you to easily wrap up cross-thread calls in an extra exception-safety net.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Invoke a delegate without needing to explicitly call an anonymous method.
        /// Safely wrap even asynchronous cross-thread invoke calls with some extra excption safety.
        /// </summary>
        /// <param name="Control"></param>
        /// <param name="Action"></param>
        public static void Invoke(this Control Control, Action Action)
        {
            // Some GUI-related stuff run from background tasks might fail.
            // In the worst case we will ignore it.
            // It is important however, that we won't block the task!
            try
            {
                Control.Invoke((Delegate)Action);
            }
            catch (Exception exc)
            {
                Trace.TraceInformation("Failed to invoke task via GUI-Thread!" + exc.Message);
            }
        }
    }
}
