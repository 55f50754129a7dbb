/*
 * Event arguments carrying a single state value of any type, settable after construction.
 */
using System;

namespace PrideRia.Domain.Audio
{
    public class StateEventArgs<T> : EventArgs
    {
        public StateEventArgs(T state)
        {
            State = state;
        }

        public T State { get; set; }
    }
}
