/*
 * A console trace listener that prefixes each Write call's message with the local time as
 * year-month-day hour:minute:second.
 */
using System;
using System.Diagnostics;

namespace PrideRia.Services
{
    public class DateTimeConsoleTraceListener : ConsoleTraceListener
    {
        public DateTimeConsoleTraceListener() : base()
        {
        }

        public override void Write(string message)
        {
            base.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + message);
        }
    }
}
