/*
 * Carries one notification's kind and payload to EventNotifierChange handlers, both fixed at
 * construction. When EventNotifier raises it, the payload is a string for ButtonOnClickEvent and a
 * RequestInfo for ButtonOnClickRequest.
 */
using System;

namespace PRIROLOR.Platform.Presentation.WPFStyles.Utilities
{
    public class EventNotifierChangeEventArgs : EventArgs
    {
        private EventNotifierChangeEventType eventType;
        private object eventObject;

        public EventNotifierChangeEventArgs(EventNotifierChangeEventType eventType, object eventObject)
        {
            this.eventType = eventType;
            this.eventObject = eventObject;
        }

        public virtual EventNotifierChangeEventType EventType
        {
            get
            {
                return eventType;
            }
        }

        public virtual object EventObject
        {
            get
            {
                return eventObject;
            }
        }
    }
}
