using System.IO;
using PrideRia.Services;

/// <summary>
/// Settings make their store file on first use and name it after the entry assembly, which a
/// test host does not have; the tests lay down the empty store the program would make.
/// </summary>
internal static class SettingsStore
{
    /// <summary>The program's settings store, and the saved-items store its wave windows read; returns the first's path.</summary>
    internal static string Ensure()
    {
        Ensure(PathUtil.GetUserDataPath() + Resources2.StringResource410());
        return Ensure(PathUtil.GetUserDataPath() + Resources2.StringResource325());
    }

    /// <summary>Lays down an empty store file where none is; returns its path.</summary>
    internal static string Ensure(string file)
    {
        if (!File.Exists(file))
            File.WriteAllText(file, "<?xml version=\"1.0\"?><TopNode> </TopNode>");
        return file;
    }
}
