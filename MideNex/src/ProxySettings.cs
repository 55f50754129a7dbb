/*
 * Keeps the proxy on/off flag, host and port as a lazily loaded singleton and stores them as JSON
 * in a file under the common application data folder. Each setter rewrites the file when its value
 * changes, and Load goes through those setters, so reading the file also rewrites it for any value
 * that differs from the current one. Read and write failures are swallowed, which leaves the
 * defaults or the last in-memory values. CreateWebProxy turns the current values into a WebProxy,
 * or into null when disabled.
 */
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;

public sealed class ProxySettings
{
    private bool enabled = false;

    private string host = string.Empty;

    private int port = 80;

    private ProxySettings()
    {
        // Does nothing, because enabled already starts false, so constructing the instance never
        // writes the file.
        this.SetEnabled(false);
    }

    private static ProxySettings instance = new ProxySettings();

    private static bool loaded = false;

    /// <summary>
    /// The first call reads the file into the shared instance; later calls return the same object
    /// without reading it again.
    /// </summary>
    public static ProxySettings GetInstance()
    {
        if (!ProxySettings.loaded)
        {
            ProxySettings.instance.Load();
            ProxySettings.loaded = true;
        }
        return ProxySettings.instance;
    }

    public bool IsEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool value)
    {
        if (this.enabled != value)
        {
            this.enabled = value;
            this.Save();
        }
    }

    public string GetHost()
    {
        return this.host;
    }

    public void SetHost(string value)
    {
        if (this.host != value)
        {
            this.host = value;
            this.Save();
        }
    }

    public int GetPort()
    {
        return this.port;
    }

    public void SetPort(int value)
    {
        if (this.port != value)
        {
            this.port = value;
            this.Save();
        }
    }

    /// <summary>
    /// Joins host and port as host:port, e.g. host "proxy" and port 8080 give "proxy:8080"; returns
    /// null when the proxy is disabled.
    /// </summary>
    public WebProxy CreateWebProxy()
    {
        if (this.IsEnabled())
        {
            return new WebProxy(this.GetHost() + (":" + this.GetPort().ToString()));
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Overwrites the file with all three values; if GetSettingsPath returned null, File.CreateText
    /// throws and the empty catch ignores it.
    /// </summary>
    private void Save()
    {
        try
        {
            JObject json = new JObject(new JProperty("AppProxyEnabled", this.IsEnabled()), new JProperty("AppProxyIPAdr", this.GetHost()), new JProperty("AppProxyIPPort", this.GetPort()));
            using (StreamWriter writer = File.CreateText(ProxySettings.GetSettingsPath()))
            {
                writer.Write(json.ToString());
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// A missing key keeps the current value; a value of the wrong type throws, and the keys
    /// applied before it stay in effect while the rest are skipped.
    /// </summary>
    private void Load()
    {
        try
        {
            if (File.Exists(ProxySettings.GetSettingsPath()))
            {
                using (StreamReader reader = File.OpenText(ProxySettings.GetSettingsPath()))
                {
                    JObject json = JObject.Parse(reader.ReadToEnd());
                    if (json["AppProxyEnabled"] != null)
                    {
                        this.SetEnabled(json["AppProxyEnabled"].Value<bool>());
                    }
                    if (json["AppProxyIPAdr"] != null)
                    {
                        this.SetHost(json["AppProxyIPAdr"].Value<string>());
                    }
                    if (json["AppProxyIPPort"] != null)
                    {
                        this.SetPort(json["AppProxyIPPort"].Value<int>());
                    }
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Creates the folder when it is absent and returns the full file path, or null when the folder
    /// lookup or creation fails.
    /// </summary>
    public static string GetSettingsPath()
    {
        string path = null;
        try
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            folder += "\\Calvevan";
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            path = folder + "\\CalvevanProxy.cfg";
        }
        catch
        {
        }
        return path;
    }
}
