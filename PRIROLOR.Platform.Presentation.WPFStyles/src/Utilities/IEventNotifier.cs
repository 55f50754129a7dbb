/*
 * Declares a contract for reporting named events and timed requests, plus a back-button flag.
 */
using System;

namespace PRIROLOR.Platform.Presentation.WPFStyles.Utilities
{
    public interface IEventNotifier
    {
        void TrackEvent(string eventName);
        /// <summary>
        /// The exception defaults to null, so callers may leave it out.
        /// </summary>
        void TrackRequest(string requestName, DateTimeOffset startTime, TimeSpan timeSpan, Exception exception = null);
        bool DisableBKButtonIntercept { get; set; }
    }
}
