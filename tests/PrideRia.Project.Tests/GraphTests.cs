using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using PrideRia.App.Project;
using PrideRia.Domain;
using PrideRia.Domain.Parameters;
using PrideRia.Services.UI;
using Xunit;

/// <summary>
/// The project window's graph and the print of its table.
/// </summary>
public class GraphTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "prideria-graph-" + Guid.NewGuid().ToString("N"));

    public GraphTests()
    {
        Directory.CreateDirectory(dir);
        SettingsStore.Ensure();
        // The program's UI thread is the first to use WinForms, before the graph below is made.
        Assert.NotNull(TestUi.Form);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Levels in dB below zero, the first of them a silent -infinity: the auto range the drawn
    /// graph reports spans the levels, not zero nor the float limits.
    /// </summary>
    [Fact]
    public void TheDrawnGraphsAutoRangeSpansItsLevels()
    {
        var graph = new AEGraph();
        graph.Init();
        AETrace trace = graph.AddTrace(Color.Blue, AETrace.TraceStyle.line, 1, DashStyle.Solid, "levels");
        trace.AddPointNoSort(1, double.NegativeInfinity);
        trace.AddPointNoSort(2, -60);
        trace.AddPointNoSort(3, -40);
        Assert.Equal(-40, trace.MaxY);

        using (var page = new Bitmap(400, 400))
        using (Graphics g = Graphics.FromImage(page))
            graph.PrintPicture(g, new Rectangle(0, 0, 400, 400));
        Assert.InRange(graph.YMin, -100, -60);
        Assert.InRange(graph.YMax, -40, -1);
    }

    /// <summary>
    /// The distance table of three groups printed on narrow pages, one group across: whatever
    /// the page height, the print ends.
    /// </summary>
    [Fact]
    public void ThePrintOfTheDistanceTableEndsOnPagesOfAnyHeight()
    {
        TestUi.Form.Invoke((Action)PrintTheDistanceTable);
    }

    private void PrintTheDistanceTable()
    {
        var project = new clsProject();
        project.Groups[0].Add(Wave("a.wav"), true);
        for (int i = 0; i < 2; i++)
        {
            clsGroup group = project.NewGroup();
            project.AddGroup(group);
            group.Add(Wave("b" + i + ".wav"), true);
        }
        var props = new GraphProps { Mode = GraphMode.distance, Param = ParamType.PAR_T30 };
        var grid = new DataGridView { AllowUserToAddRows = false };
        var table = new GraphGridPresenter(grid);
        table.FillGrid(project, new List<short> { 0 }, props);

        using (var page = new Bitmap(400, 1000))
        using (Graphics g = Graphics.FromImage(page))
            for (int height = 120; height <= 400; height += 10)
            {
                table.OnBeginPrint(null, new PrintEventArgs());
                int pages = 0;
                PrintPageEventArgs e;
                do
                {
                    e = new PrintPageEventArgs(g, new Rectangle(0, 0, 400, height), new Rectangle(0, 0, 400, 1000), new PageSettings());
                    table.PrintPage(project, props, e);
                }
                while (e.HasMorePages && ++pages < 30);
                Assert.False(e.HasMorePages, "page height " + height);
            }
    }

    private string Wave(string name)
    {
        string path = Path.Combine(dir, name);
        var random = new Random(7);
        TestWave.WritePcm16(path, 48000, 1, 24000, (i, channel) => (short)(16000 * (random.NextDouble() - 0.5) * Math.Exp(-6.9 * i / 48000.0 / 0.5)));
        return path;
    }
}
