/*
 * Raises a shared static Update event with a null sender to all subscribers.
 */
using System;

namespace PrideRia.Services
{
    public static class TableEvents
    {
        public static event EventHandler Update = delegate { };

        public static void OnUpdate()
        {
            Update(null, new EventArgs());
        }
    }
}
