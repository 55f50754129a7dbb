using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PrideRia.App.Project;
using PrideRia.Services;
using Xunit;

/// <summary>
/// The project of the project window: groups of wave files, saved to and loaded from its XML file.
/// </summary>
public class ProjectTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "prideria-project-" + Guid.NewGuid().ToString("N"));

    public ProjectTests()
    {
        Directory.CreateDirectory(dir);
        SettingsStore.Ensure();
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// The project window as the wave window and the measurement open it: files added to two
    /// named groups, the table of their parameter, the project saved and loaded in a new window.
    /// </summary>
    [Fact]
    public void ProjectWindowOfTwoGroupsShowsEachWaveAndLoadsAgainWithTheSameFilesAndGroups()
    {
        string a1 = Wave("a1.wav", 0.5), a2 = Wave("a2.wav", 0.6), b1 = Wave("b1.wav", 1.0);
        string file = ProjectFile("two.dxp");
        frmParameters window = OnUi(() => new frmParameters("two"));
        OnUi(() => { window.AddFilesToGroup("HallA", new System.Collections.Generic.List<string> { a1, a2 }); return 0; });
        WaitUntilCalculated(window);
        OnUi(() => { window.AddFilesToGroup("HallB", new System.Collections.Generic.List<string> { b1 }); return 0; });
        WaitUntilCalculated(window);
        string[] columns = OnUi(() => ((DataGridView)window.Controls.Find("grid", true)[0]).Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray());
        OnUi(() => { window.Project.SaveProject(file); return 0; });

        frmParameters loaded = OnUi(() => new frmParameters("other"));
        OnUi(() => { loaded.LoadProject(file); return 0; });
        WaitUntilCalculated(loaded);

        Assert.Contains("a1", columns);
        Assert.Contains("a2", columns);
        Assert.Contains("b1", columns);
        Assert.Equal(file, loaded.GetProjectName());
        Assert.Equal(new[] { "Gruppe1", "HallA", "HallB" }, loaded.Project.Groups.Select(g => g.Name));
        Assert.Equal(new short[] { 1, 2, 3 }, loaded.Project.Groups.Select(g => g.ID));
        Assert.Equal(new[] { "a1.wav", "a2.wav" }, Files(loaded.Project.Groups[1]));
        Assert.Equal(new[] { "b1.wav" }, Files(loaded.Project.Groups[2]));
        Assert.Equal(clsReference.RefType.REF_NONE, loaded.Project.Reference.ReferenceType);
        OnUi(() => { window.Dispose(); loaded.Dispose(); return 0; });
    }

    [Fact]
    public void SavingAgainDropsARemovedGroupAndAFileMissingOnLoadIsLeftOut()
    {
        OnUi(() => { SavingAgainDropsARemovedGroup(); return 0; });
    }

    private void SavingAgainDropsARemovedGroup()
    {
        clsProject project = new clsProject();
        string gone = Wave("gone.wav", 0.5);
        project.Groups[0].Add(Wave("kept.wav", 0.5));
        project.Groups[0].Add(gone);
        clsGroup second = project.NewGroup();
        project.AddGroup(second);
        second.Add(Wave("b.wav", 0.5));
        string file = ProjectFile("p.dxp");
        project.SaveProject(file);
        project.RemoveGroup(second);
        project.SaveProject(file);
        File.Delete(gone);

        clsProject loaded = new clsProject();
        loaded.LoadProject(file);

        Assert.Single(loaded.Groups);
        Assert.Equal(new[] { "kept.wav" }, Files(loaded.Groups[0]));
    }

    [Fact]
    public void GroupingRules()
    {
        OnUi(() => { GroupingRulesOnUi(); return 0; });
    }

    private void GroupingRulesOnUi()
    {
        clsProject project = new clsProject();
        clsGroup second = project.NewGroup();
        project.AddGroup(second);
        clsGroup third = project.NewGroup();
        project.AddGroup(third);
        Assert.Equal(new short[] { 1, 2, 3 }, project.Groups.Select(g => g.ID));

        // A removed group's ID is the next one given out: the smallest ID not in use.
        project.RemoveGroup(second);
        Assert.Equal(2, project.NewGroup().ID);
        Assert.Same(third, project.FindGroup(third.Name));
        Assert.Null(project.FindGroup("none"));

        // A wave is added hidden unless asked for; a group with two files has statistics.
        Assert.Equal(0, third.Add(Wave("w.wav", 0.5)));
        Assert.Equal(1, third.Add(Wave("v.wav", 0.5), true));
        Assert.Equal(2, project.FileCount);
        Assert.Equal(1, project.VisibleFiles);
        Assert.True(project.HasStatistics);
        // Moving a group up swaps it with the one before; the first group stays first.
        project.MoveGroupUp(third);
        Assert.Equal(new short[] { 3, 1 }, project.Groups.Select(g => g.ID));
        project.MoveGroupUp(third);
        Assert.Equal(new short[] { 3, 1 }, project.Groups.Select(g => g.ID));
    }

    private static void WaitUntilCalculated(frmParameters window)
    {
        DateTime end = DateTime.Now.AddSeconds(60);
        while (OnUi(() => window.Project.Busy) && DateTime.Now < end)
            Thread.Sleep(100);
        OnUi(() => { Application.DoEvents(); return 0; });
    }

    /// <summary>Runs on the one UI thread (a hidden form pumping on an STA thread), as the program does.</summary>
    private static T OnUi<T>(Func<T> action)
    {
        return (T)Ui.Invoke(action);
    }

    private static readonly Form Ui = TestUi.Form;

    /// <summary>The empty store a project file starts as (the program names its new stores after the entry assembly, which a test host lacks).</summary>
    private string ProjectFile(string name)
    {
        string file = Path.Combine(dir, name);
        File.WriteAllText(file, "<?xml version=\"1.0\"?><TopNode> </TopNode>");
        return file;
    }

    private static string[] Files(clsGroup group)
    {
        return group.Cast<PrideRia.Domain.clsParams>().Select(p => Path.GetFileName(p.FileName)).ToArray();
    }

    /// <summary>A made impulse response: 16-bit mono, 48 kHz, noise decaying 60 dB in rt seconds.</summary>
    private string Wave(string name, double rt)
    {
        string path = Path.Combine(dir, name);
        var random = new Random(7);
        int samples = 24000;
        TestWave.WritePcm16(path, 48000, 1, samples, (i, channel) => (short)(16000 * (random.NextDouble() - 0.5) * Math.Exp(-6.9 * i / 48000.0 / rt)));
        return path;
    }
}
