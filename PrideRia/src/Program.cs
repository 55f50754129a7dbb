using System;
using System.Windows.Forms;

using PrideRia.App.Startup;
using PrideRia.Services;

/// <summary>
/// The program's entry point: sets WinForms up, hooks the exception handlers and runs the splash,
/// which starts the application and opens the first view.
/// </summary>
static class Program
{
   [STAThread]
   static void Main()
   {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Application.ThreadException += ExceptionHandler.UIThreadExceptionHandler;
      AppDomain.CurrentDomain.UnhandledException += ExceptionHandler.UnhandledExceptionHandler;
      Application.Run(new frmStartup());
   }
}
