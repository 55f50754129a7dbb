/*
 * Hands out one lazily created, process-wide EventNotifier through a static method. The first call
 * creates it, and later calls return the same instance.
 */
namespace PRIROLOR.Platform.Presentation.WPFStyles.Utilities
{
    public sealed class EventNotifierFactory
    {
        private static IEventNotifier m_eventNotifier;

        public static IEventNotifier GetEventNotifierInstance()
        {
            if (m_eventNotifier == null)
            {
                m_eventNotifier = new EventNotifier();
            }
            return m_eventNotifier;
        }

        public EventNotifierFactory()
        {
        }
    }
}
