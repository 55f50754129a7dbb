/*
 * Keeps the proxy settings in one shared instance and mirrors them to a JSON file in the common
 * application data folder. Each setter rewrites the whole file when its value changes, Instance
 * loads the file once on first use, and Proxy turns the settings into a WebProxy or null. File
 * errors are swallowed, so a missing or unreadable file leaves the defaults of no proxy, an empty
 * address and port 80.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;

namespace PrideRia.App.Updates
{
    public class ProxyConfig
    {
        private bool _useProxy ;
        private string _proxyAddress = string.Empty;
        private int _proxyPort = 80;
        /// <summary>
        /// Creates the folder if needed before returning the file path; any exception makes the
        /// result null.
        /// </summary>
        public static string GetProxyPath()
        {
            string proxyPath = null;
            try
            {
                string rootPath = "";
                rootPath =
                    Environment.GetFolderPath(
                        Environment.SpecialFolder.CommonApplicationData);
                rootPath += @"\AcustiCore\";
                if (!Directory.Exists(rootPath))
                {
                    Directory.CreateDirectory(rootPath);
                }

                proxyPath = rootPath + @"proxyconfig.json";
            }
            catch
            {
            }

            return proxyPath;
        }

        public bool UseProxy
        {
            get
            {
                return _useProxy;
            }

            // The file is written only when the value actually changes, so assigning the current
            // value does not touch the disk.
            set
            {
                if (_useProxy != value)
                {
                    _useProxy = value;
                    WriteSettingsFile();
                }
            }
        }

        public string ProxyAddress
        {
            get
            {
                return _proxyAddress;
            }

            set
            {
                if (_proxyAddress != value)
                {
                    _proxyAddress = value;
                    WriteSettingsFile();
                }
            }
        }

        public int ProxyPort
        {
            get
            {
                return _proxyPort;
            }

            set
            {
                if (_proxyPort != value)
                {
                    _proxyPort = value;
                    WriteSettingsFile();
                }
            }
        }

        public WebProxy Proxy
        {
            get
            {
                if (UseProxy)
                {
                    // Joins address and port with a colon, so an address of proxyhost and a port
                    // of 3128 give proxyhost:3128.
                    return new WebProxy(ProxyAddress + ":" + ProxyPort.ToString());
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The field already starts false, so this assignment changes nothing and no file is
        /// written during construction.
        /// </summary>
        private ProxyConfig()
        {
            UseProxy = false;
        }

        #region Singleton Implementation
        /// <summary>
        /// The instance is created when the type is initialised, but the file is read only on the
        /// first call to Instance.
        /// </summary>
        private static ProxyConfig _instance = new ProxyConfig();

        private static bool firstCall = false;

        public static ProxyConfig Instance()
        {
            if (firstCall == false)
            {
                // Reading goes through the property setters, so each loaded value that differs
                // from the current one writes the file again.
                _instance.ReadSettingsFile();
                firstCall = true;
            }
            return _instance;
        }
        #endregion

        /// <summary>
        /// Writes all three keys and overwrites the file; if writing fails, the new value stays in
        /// memory anyway.
        /// </summary>
        private void WriteSettingsFile()
        {
            try
            {
                JObject o = new JObject(

                    new JProperty("UseProxy", UseProxy),
                    new JProperty("ProxyAddress", ProxyAddress),
                    new JProperty("ProxyPort", ProxyPort));
                using (StreamWriter file = File.CreateText(GetProxyPath()))
                {
                    file.Write(o.ToString());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A missing key keeps the current value; if parsing or conversion fails, keys already
        /// applied stay applied and the rest are skipped.
        /// </summary>
        private void ReadSettingsFile()
        {
            try
            {
                if (File.Exists(GetProxyPath()))
                {
                    using (StreamReader file = File.OpenText(GetProxyPath()))
                    {
                        JObject o = JObject.Parse(file.ReadToEnd());
                        if (o["UseProxy"] != null)
                        {
                            UseProxy = o["UseProxy"].Value<bool>();
                        }

                        if (o["ProxyAddress"] != null)
                        {
                            ProxyAddress = o["ProxyAddress"].Value<string>();
                        }

                        if (o["ProxyPort"] != null)
                        {
                            ProxyPort = o["ProxyPort"].Value<int>();
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
