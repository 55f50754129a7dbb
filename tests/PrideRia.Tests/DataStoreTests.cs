/*
 * Each test gets its own temporary folder: the constructor creates it, and Dispose, which xUnit
 * calls after each test, deletes it with its contents. The test writes one value under a colon key
 * and one under a backslash key, saves, then opens the file in a new store and reads each value
 * through the other separator.
 */
using System;
using System.IO;
using PrideRia.Services;
using Xunit;

/// <summary>
/// The settings store the views keep their scales in ("UI:Xaxis:Freq"...): keys whose levels are
/// separated by colons or backslashes.
/// </summary>
public class DataStoreTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "prideria-store-" + Guid.NewGuid().ToString("N"));

    public DataStoreTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ColonAndBackslashKeysNameTheSameLevelsAndSurviveASave()
    {
        string file = Path.Combine(dir, "settings.xml");
        // The store is opened on an existing file that holds only an empty TopNode root.
        File.WriteAllText(file, "<?xml version=\"1.0\"?><TopNode> </TopNode>");
        using (var store = new DataStore(file))
        {
            store.SetValue("UI:Xaxis:Freq", 2);
            store.SetValue("UI\\Xaxis\\zero", 1);
            store.Save();
        }
        using (var store = new DataStore(file))
        {
            Assert.Equal(2, store.GetValue("UI\\Xaxis\\Freq", 0));
            Assert.Equal(1, store.GetValue("UI:Xaxis:zero", 0));
            // GetList of the parent key must give the child names in the order they were set, as
            // the expected array requires.
            Assert.Equal(new[] { "Freq", "zero" }, store.GetList("UI:Xaxis").ToArray());
        }
    }
}
