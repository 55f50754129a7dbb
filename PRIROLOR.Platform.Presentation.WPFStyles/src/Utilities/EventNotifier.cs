/*
 * Turns button tracking calls into EventNotifierChange events. A plain event name is sent as a
 * string, and a timed request is wrapped in a RequestInfo first. Handlers run synchronously on the
 * caller's thread, and nothing is raised when none are attached.
 */
using System;

namespace PRIROLOR.Platform.Presentation.WPFStyles.Utilities
{
    public class EventNotifier : IEventNotifier, IEventNotifierChange
    {
        /// <summary>
        /// This flag is only stored and returned here; nothing in this class reads it.
        /// </summary>
        private bool disableBKButtonIntercept;

        public EventNotifier()
        {
        }

        public void TrackEvent(string eventName)
        {
            OnEventNotifierChange(EventNotifierChangeEventType.ButtonOnClickEvent, eventName);
        }

        public void TrackRequest(string requestName, DateTimeOffset startTime, TimeSpan duration, Exception exception = null)
        {
            RequestInfo requestInfo = new RequestInfo(requestName, startTime, duration, exception);
            OnEventNotifierChange(EventNotifierChangeEventType.ButtonOnClickRequest, requestInfo);
        }

        public bool DisableBKButtonIntercept
        {
            get
            {
                return disableBKButtonIntercept;
            }
            set
            {
                disableBKButtonIntercept = value;
            }
        }

        public event EventNotifierEventHandler EventNotifierChange;

        protected virtual void OnEventNotifierChange(EventNotifierChangeEventType eventType, object eventObject)
        {
            if (EventNotifierChange != null)
            {
                EventNotifierChange(this, new EventNotifierChangeEventArgs(eventType, eventObject));
            }
        }
    }
}
