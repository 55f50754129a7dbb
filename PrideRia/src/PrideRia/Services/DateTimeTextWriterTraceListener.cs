/*
 * A trace listener that writes to the file named at construction and prefixes each Write call's
 * text with the local time as year-month-day hour:minute:second.
 */
using System;
using System.Diagnostics;

namespace PrideRia.Services
{
    public class DateTimeTextWriterTraceListener : TextWriterTraceListener
    {
        public DateTimeTextWriterTraceListener(string fileName) : base(fileName)
        {
        }

        public override void Write(string message)
        {
            base.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + message);
        }
    }
}
