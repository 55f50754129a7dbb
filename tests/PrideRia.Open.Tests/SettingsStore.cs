using System.IO;
using PrideRia.Services;

namespace PrideRia.Open.Tests
{
    /// <summary>
    /// Settings make their store file on first use and name it after the entry assembly, which a
    /// test host does not have; the tests lay down the empty store the program would make.
    /// </summary>
    internal static class SettingsStore
    {
        internal static void Ensure()
        {
            string file = PathUtil.GetUserDataPath() + Resources2.StringResource325();
            if (!File.Exists(file))
            {
                File.WriteAllText(file, "<?xml version=\"1.0\"?><TopNode> </TopNode>");
            }
        }
    }
}
