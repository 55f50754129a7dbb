/*
 * Event arguments that carry one public boolean value, set at construction.
 */
using System;

namespace PrideRia.Services
{
    public class BoolEventArgs : EventArgs
    {
        public bool Value;

        public BoolEventArgs(bool value)
        {
            Value = value;
        }
    }
}
