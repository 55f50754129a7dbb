/*
 * Appends timestamped lines to a per-day text file in the folder of the executing assembly, and
 * swallows failures that happen while writing so that logging does not interrupt callers.
 */
using System;
using System.IO;
using System.Reflection;

namespace BELROFEN.Insight.Core.Services
{
    public class LoggerService : ILogger
    {
        #region Fields

        private string _exePath = string.Empty;
        /// <summary>
        /// Serializes appends made through this instance, so concurrent calls don't interleave
        /// lines or collide on the open file.
        /// </summary>
        private readonly object _syncLock = new object();

        #endregion

        #region Methods

        /// <inheritdoc />
        public void Log(string message)
        {
            _exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            try
            {
                // The day is part of the file name, so a new file starts each calendar day, and
                // File.AppendText creates it on the first write.
                var date = DateTime.Now.ToString("yyyy-MM-dd");
                var logFilename = "BELROFEN_Software_Updater_" + date + ".txt";

                lock (_syncLock)
                {
                    using (var w = File.AppendText(_exePath + "\\" + logFilename))
                    {
                        Log(message, w);
                    }
                }
            }
            catch (Exception)
            {
                // ignore
            }
        }

        /// <inheritdoc />
        public void Log(string[] arguments)
        {
            foreach (var message in arguments)
            {
            }
        }

        private void Log(string logMessage, TextWriter txtWriter)
        {
            try
            {
                // Each line holds the long time, the long date, a colon and the message, all
                // formatted with the current culture.
                txtWriter.WriteLine("{0} {1} : {2}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString(),
                    logMessage);
            }
            catch (Exception)
            {
                // ignore
            }
        }

        #endregion
    }
}
