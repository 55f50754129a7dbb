using System;
using System.Windows.Forms;
using PrideRia.Services;
using System.IO;
using PrideRia.App.Project;

namespace PrideRia.App.Scripting
{
    /// <summary>
    /// This class handles plugins through a filesystem watcher and the PluginRunner
    /// </summary>
    public class Plugins : IDisposable
    {

        #region Singleton
        private static object syncRoot = new object();
        private static Plugins plugins;
        #endregion

        private string plugingFolder;
        private FileSystemWatcher watcher;

        /// <summary>
        /// Occurs when [plugin changed event].
        /// </summary>
        public event EventHandler PluginChangedEvent = delegate { };


        private Plugins()
        {
            Initialize();
        }

        private void Initialize()
        {
            // Only this folder is watched. Plugins are listed from it and its subfolders.
            plugingFolder = Path.Combine(PathUtil.GetAppDataPath(), "Plugins");

            // if it doesnt exist, create plugin folder under app data
            if (!Directory.Exists(plugingFolder))
            {
                Directory.CreateDirectory(plugingFolder);
            }

            // set watcher
            watcher = new FileSystemWatcher(plugingFolder, "*.py");
            watcher.Created += OnFileContentChanged;
            watcher.Deleted += OnFileContentChanged;
            watcher.Renamed += OnFileRenamed;
            watcher.IncludeSubdirectories = false;
            watcher.EnableRaisingEvents = true;
        }

        private void OnFileContentChanged(object sender, FileSystemEventArgs e)
        {
            FireEvent();
        }

        private void OnFileRenamed(object sender, RenamedEventArgs e)
        {
            FireEvent();
        }

        /// <summary>
        /// Gibt den Pluginordner zurück.
        /// </summary>
        public string PluginsFolder { get => plugingFolder; }

        #region Public methods
        /// <summary>
        /// Returns the single instance of the Plugins class
        /// </summary>
        /// <returns></returns>
        public static Plugins Instance()
        {
            // The lock makes sure only one instance and one watcher are created, even with
            // concurrent first calls.
            lock (syncRoot)
            {
                if (plugins == null)
                {
                    plugins = new Plugins();
                }
            }
            return plugins;
        }

        public void ExecutePlugin(string plugin, clsProject project = null)
        {
            using (ScriptHost ph = new ScriptHost())
            {
                // The output listener is attached only for this run. The runner is disposed even
                // if the script throws.
                ph.AddOutputListener(OnError);
                ph.SetVariable("project", project);
                ph.ExecuteFile(plugin);
                ph.RemoveOutputListener(OnError);
            }
        }

        public void UpdateScriptMenu(ToolStripMenuItem mnScript, EventHandler clickHandler)
        {
            try
            {
                // if a menu item with the key "plugin" exists, remove the item at index 1
                if (mnScript.DropDownItems.ContainsKey("plugin"))
                {
                    mnScript.DropDownItems.RemoveAt(1);
                }

                // remove all menu items under script which has the key "plugin*"
                for (int i = 0; mnScript.DropDownItems.ContainsKey(string.Format("plugin{0}", i)); ++i)
                {
                    mnScript.DropDownItems.RemoveByKey(string.Format("plugin{0}", i));
                }

                // add separator
                if (Directory.GetDirectories(plugingFolder).Length + Directory.GetFiles(plugingFolder).Length > 0)
                {
                    mnScript.DropDownItems.Add(new ToolStripSeparator());
                    SetupPluginMenu(plugingFolder, mnScript, clickHandler);
                }

            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        private void SetupPluginMenu(string folderName, ToolStripMenuItem ownerMenu, EventHandler clickHandler)
        {
            int index = 0;
            foreach (string folder in Directory.GetDirectories(folderName))
            {
                string name = Path.GetFileName(folder);
                ToolStripMenuItem newMnu = new ToolStripMenuItem(name);
                // The index restarts at 0 in each submenu, and folders are numbered before files.
                newMnu.Name = string.Format("plugin{0}", index++);
                ownerMenu.DropDownItems.Add(newMnu);
                SetupPluginMenu(folder, newMnu, clickHandler);
            }
            foreach (string file in Directory.GetFiles(folderName))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                ToolStripMenuItem newMnu = new ToolStripMenuItem(name, null, clickHandler);
                newMnu.Name = string.Format("plugin{0}", index++);
                // The script path is kept in Tag for the click handler.
                newMnu.Tag = file;
                ownerMenu.DropDownItems.Add(newMnu);
            }
        }


        private void OnError(object sender, FileStatusEventArgs e)
        {
            if (e.GetNewRecording())
            {
                MessageBox.Show(e.GetFilePath(), "Plugin error");
            }
        }



        #endregion

        private void FireEvent()
        {
            this.PluginChangedEvent(this, new EventArgs());
        }

        #region IDisposable Support
        private bool disposedValue = false; // Liegt ein redundanter Aufruf vor?

        /// <summary>
        /// Führt anwendungsspezifische Aufgaben durch, die mit dem Freigeben, Zurückgeben oder Zurücksetzen von nicht verwalteten Ressourcen zusammenhängen.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> verwaltete Ressourcen werden freigegeben.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (watcher != null)
                    {
                        watcher.Dispose();
                    }
                }

                disposedValue = true;
            }
        }

        // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
        /// <summary>
        /// Führt anwendungsspezifische Aufgaben durch, die mit dem Freigeben, Zurückgeben oder Zurücksetzen von nicht verwalteten Ressourcen zusammenhängen.
        /// </summary>
        public void Dispose()
        {
            // Ändern Sie diesen Code nicht. Fügen Sie Bereinigungscode in Dispose(bool disposing) weiter oben ein.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
