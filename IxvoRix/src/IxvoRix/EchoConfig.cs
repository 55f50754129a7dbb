/*
 * Loads echo-stimulus settings once per process into a singleton. The static initializer builds
 * the instance, and its constructor counts the echo types that resolve to a path, then reads
 * echo.xml from the install directory. That file may set raisedlevel and two semicolon-separated
 * spectrum lists. Without the file, the raised level stays 12 and both spectra stay zero.
 * GetStimulusPath maps each echo type to a wav file name appended to the install directory.
 */
using System;
using System.Linq.Expressions;

using System.Globalization;
using System.Xml;
using System.IO;

namespace IxvoRix

{
    public class EchoConfig
    {
        public static EchoConfig Instance => _instance;
        /// <summary>
        /// True when at least one non-none echo type gave a non-empty path at construction. The
        /// count is set only in LoadEchoInfo, so it never changes afterwards.
        /// </summary>
        public bool IsAllowed => _stimulusCount > 0;
        public float RaisedLevel => _raisedLevel;
        /// <summary>
        /// Low-band types read the low spectrum and high-band types the high one, at the slot given
        /// by the filter's integer value, which must stay below 49. Any other type, none included,
        /// yields 0.
        /// </summary>
        public float Spectrum(AudioFile.EchoType etype, FilterId filter) {
            float ret;
            switch (etype) {
            case AudioFile.EchoType.contlow:
            case AudioFile.EchoType.interlow:
                // Yields zero if no config file was found, since the spectrum arrays are allocated
                // all zero.
                ret = _loSpectrum[(int)filter];
                break;
            case AudioFile.EchoType.conthigh:
            case AudioFile.EchoType.interhigh:
                ret = _hiSpectrum[(int)filter];
                break;
            default:
                ret = 0;
                break;
            }
            return ret;
        }
        public static unsafe string GetStimulusPath(AudioFile.EchoType type) {
            if (type == AudioFile.EchoType.none) {
                return null;
            }
            // The file name is appended with no separator, so the install directory text must
            // already end in one. Types outside the four cases get the bare directory.
            string tmppath = new string(Module1.GetInstallDir());
            switch (type) {
            case AudioFile.EchoType.contlow:
                tmppath = tmppath + "contlow.wav";
                break;
            case AudioFile.EchoType.conthigh:
                tmppath = tmppath + "conthigh.wav";
                break;
            case AudioFile.EchoType.interlow:
                tmppath = tmppath + "interlow.wav";
                break;
            case AudioFile.EchoType.interhigh:
                tmppath = tmppath + "interhigh.wav";
                break;
            }
            return tmppath;
        }
        private void LoadEchoInfo() {
            _stimulusCount = GetStimulusCount();
            XmlElement echo = GetConfig();
            if (echo != null) {
                XmlNode tmp = echo.SelectSingleNode("raisedlevel");
                if (tmp != null) {
                    // Parsed with the invariant culture, so a period is always the decimal mark. A
                    // missing node keeps the static default of 12.
                    _raisedLevel = Single.Parse(tmp.InnerText, CultureInfo.InvariantCulture);
                }
                // Slots fill from index 0 in order, so "1.5;2;-3" gives 1.5, 2, -3 and zeros in
                // the other 46 slots. More than 49 entries throws IndexOutOfRangeException, and an
                // empty entry such as a trailing semicolon makes Single.Parse throw.
                _hiSpectrum = new float[49];
                tmp = echo.SelectSingleNode("hispectrum");
                if (tmp != null) {
                    string inner = tmp.InnerText;
                    if (!string.IsNullOrEmpty(inner)) {
                        string[] lvals = inner.Split(';');
                        for (int i = 0 ; i < lvals.Length ; ++i) {
                            _hiSpectrum[i] = Single.Parse(lvals[i], CultureInfo.InvariantCulture);
                        }
                    }
                }
                _loSpectrum = new float[49];
                tmp = echo.SelectSingleNode("lospectrum");
                if (tmp != null) {
                    string inner = tmp.InnerText;
                    if (!string.IsNullOrEmpty(inner)) {
                        string[] lvals = inner.Split(';');
                        for (int i = 0 ; i < lvals.Length ; ++i) {
                            _loSpectrum[i] = Single.Parse(lvals[i], CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
        }
        private short GetStimulusCount() {
            short count = 0;
            foreach (AudioFile.EchoType t in Enum.GetValues(typeof(AudioFile.EchoType))) {
                if ((t != AudioFile.EchoType.none) && !string.IsNullOrEmpty(GetStimulusPath(t))) {
                    ++count;
                }
            }
            return count;
        }
        private XmlElement GetConfig() {
            XmlElement echo = null;
            string path = GetConfigPath();
            if (!string.IsNullOrEmpty(path) && File.Exists(path)) {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                using (StreamReader sr = new StreamReader(path)) {
                    doc.LoadXml(sr.ReadToEnd());
                }
                echo = doc.DocumentElement;
            }
            return echo;
        }
        private unsafe string GetConfigPath() {
            string fullname = new string(Module1.GetInstallDir());
            string path = fullname  + "echo.xml";
            GC.KeepAlive(this);
            return path;
        }

        // constructor
        private EchoConfig() {
            // Runs while _instance is statically initialized, after _raisedLevel was set to 12
            // because it is declared earlier. A raisedlevel read here therefore survives.
            // Declaring _raisedLevel below _instance would reset it to 12.
            LoadEchoInfo();
        }

        // static
        static float _raisedLevel = 12;
        
        // singleton
        private static readonly EchoConfig _instance = new EchoConfig();
        
        // instance
        int _stimulusCount;
        /// <summary>
        /// LoadEchoInfo swaps in fresh 49-slot arrays whenever the file exists, even if the
        /// spectrum nodes are missing.
        /// </summary>
        private float[] _hiSpectrum = new float[49];
        private float[] _loSpectrum = new float[49];
    }
}
