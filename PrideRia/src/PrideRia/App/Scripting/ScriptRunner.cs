/*
 * Runs one script file on a new ScriptHost, which is disposed when ExecuteFile returns or throws.
 */
using IronPython.Hosting;
using PrideRia.Services;
using Microsoft.Scripting.Hosting;

namespace PrideRia.App.Scripting {
    /// <summary>
    /// Wrapper class around python running
    /// </summary>
    public static class ScriptRunner {
        public static void RunScript(string filePath) {
            using (var ff = new ScriptHost()) {
                ff.ExecuteFile(filePath);
            }
        }
    }
}
