/*
 * Immutable record of one tracked request, built by EventNotifier.TrackRequest and sent as the
 * payload of a ButtonOnClickRequest notification. Exception stays null when the caller passed
 * none.
 */
using System;

namespace PRIROLOR.Platform.Presentation.WPFStyles.Utilities
{
    public class RequestInfo
    {
        private string requestName;
        private DateTimeOffset startTime;
        private TimeSpan timeSpan;
        private Exception exception;

        public RequestInfo(string requestName, DateTimeOffset startTime, TimeSpan timeSpan, Exception exception = null)
        {
            this.requestName = requestName;
            this.startTime = startTime;
            this.timeSpan = timeSpan;
            this.exception = exception;
        }

        public string RequestName
        {
            get
            {
                return requestName;
            }
        }

        public DateTimeOffset StartTime
        {
            get
            {
                return startTime;
            }
        }

        /// <summary>
        /// Returns the value passed as timeSpan to the constructor.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                return timeSpan;
            }
        }

        public Exception Exception
        {
            get
            {
                return exception;
            }
        }
    }
}
