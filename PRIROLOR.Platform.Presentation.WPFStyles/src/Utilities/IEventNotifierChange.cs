/*
 * Declares an interface exposing a change event, the delegate its handlers must match, and an enum
 * naming two change kinds.
 */
namespace PRIROLOR.Platform.Presentation.WPFStyles.Utilities
{
    public enum EventNotifierChangeEventType
    {
        ButtonOnClickEvent,
        ButtonOnClickRequest,
    }

    public delegate void EventNotifierEventHandler(object sender, EventNotifierChangeEventArgs e);

    public interface IEventNotifierChange
    {
        event EventNotifierEventHandler EventNotifierChange;
    }
}
