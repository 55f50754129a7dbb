using System;
using System.Configuration;
using System.Threading;

namespace PrideRia.Domain
{
    /// <summary>Counts the wave documents that Waves creates.</summary>
    internal sealed class WaveTracker : IDisposable
    {
        private int _count;

        internal void increment()
        {
            Interlocked.Increment(ref _count);
        }

        public void Dispose()
        {
            _count = 0;
        }
    }
}

namespace PrideRia.Properties
{
    /// <summary>
    /// Application settings. max_documents names the settings section of the recent-files list;
    /// its default is the section MRUlist uses when none is given.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        internal static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [DefaultSettingValue("General")]
        public string max_documents
        {
            get { return (string)this["max_documents"]; }
        }
    }
}

/// <summary>Separators of the exported text tables.</summary>
internal static class TextFileSupport
{
    internal const string TAB = "\t";
}
