/*
 * Holds an exception with a separately captured stack-trace string and a calibration name, for the
 * reporting code to pass along.
 */
using System;

namespace PrideRia.Services
{
    /// <summary>
    /// Extended ExceptionInfo containing information on stack traces
    /// </summary>
    public class ExceptionInfo
    {
        private Exception m_ex;
        private string m_str;
        private string m_cal;

        /// <summary>
        /// Values are stored exactly as given. A null trace makes the report text leave out the
        /// stack trace section.
        /// </summary>
        public ExceptionInfo(Exception ex, string trace, string calibration)
        {
            Ex = ex;
            Trace = trace;
            Calibration = calibration;
        }

        public Exception Ex
        {
            get { return m_ex; }
            set { m_ex = value; }
        }
        public string Trace
        {
            get { return m_str; }
            set { m_str = value; }
        }
        public string Calibration
        {
            get { return m_cal; }
            set { m_cal = value; }
        }
    }
}
