using System.Threading;
using System.Windows.Forms;

/// <summary>
/// The program's UI thread: a hidden form pumping on an STA thread that is the first to use
/// WinForms, so that awaits in forms resume on it as they do in the program.
/// </summary>
internal static class TestUi
{
    internal static readonly Form Form = Start();

    private static Form Start()
    {
        Form ui = null;
        var ready = new ManualResetEventSlim();
        var thread = new Thread(() =>
        {
            ui = new Form { ShowInTaskbar = false, Opacity = 0 };
            ui.Load += (sender, e) => ready.Set();
            Application.Run(ui);
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
        ready.Wait();
        return ui;
    }
}
