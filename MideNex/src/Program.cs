using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("MideNex.Tests")]

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.Run(new UpdateForm());
    }
}
