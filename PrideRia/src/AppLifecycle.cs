/*
 * Drives the application from start to exit through static state that all its methods share.
 * StartApplication must run first: it sets up tracing, creates the protection controller and reads
 * the command-line switches that OpenFromCommandLine and InitAppUsage later rely on.
 * OpenFromCommandLine then prepares the settings and setup folders and opens a workspace, a script
 * or a wave file. CheckLicenseAndUpdates starts the update check only when the license result
 * allows it. Shutdown reverses startup: it asks each wave to quit, closes the forms, disposes the
 * shared services and the controller, and ends the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using PrideRia.App.Project;
using PrideRia.App.Settings;
using PrideRia.App.Scripting;
using PrideRia.App.Updates;
using PrideRia.Services;
using PrideRia.Domain;
using PrideRia.Domain.Audio;

static class AppLifecycle
{
   /// <summary>
   /// Created in StartApplication and released and set to null in Shutdown, so it can only be used
   /// between those two calls.
   /// </summary>
   internal static ProtectionGuard Controller;
   /// <summary>
   /// Set by the /bitmaploaderror switch; it makes OpenFromCommandLine show the parameters form
   /// instead of a wave.
   /// </summary>
   static bool mbBitmapLibError;
   static bool mExitPerformancePass;
   static Form formMain;

   /// <summary>
   /// Held in a field so the updater started by CheckLicenseAndUpdates stays referenced after that
   /// method returns.
   /// </summary>
   static UpdateHandler mAutoUpdate;
   /// <summary>
   /// Stops a second Shutdown from running while one is in progress; it is reset to false when the
   /// user or a wave cancels the exit.
   /// </summary>
   static bool mExiting;

   internal static bool IsExiting()
   {
      return mExiting;
   }
   static void SetExiting(bool value)
   {
      mExiting = value;
   }
   internal static void StartApplication(Form aForm)
   {
      try {
         formMain = aForm;
         // Must run before the first Trace call below; at the default Error level the start
         // message itself is filtered out.
         ConfigureTraceFile();
         Trace.TraceInformation(string.Format("Calvevan_GUI application started at {0:F}.", DateTime.Now));
         PrideRia.Domain.Parameters.ParamDB.Instance.Clean();
         Controller = new ProtectionGuard();
         Controller.RegisterAssembly();

         // Avoid GUI blinking
         clsWave.LastWindowState = PrideRia.App.Settings.Settings.Instance().ReadSetting("App.MainForm.WindowState", (int)FormWindowState.Normal);
         // Cleared before the argument scan, so the verified flag is set only when /ConsoleShow is
         // given on this run; both switch comparisons ignore case.
         ProtectionGuard.SetVerified(false);

         mbBitmapLibError = false;
         foreach (string lArg in Environment.GetCommandLineArgs()) {
            if (String.Compare(lArg, "/bitmaploaderror", true) == 0)
               mbBitmapLibError = true;
            if (String.Compare(lArg, "/ConsoleShow", true) == 0)
               ProtectionGuard.SetVerified(true);
         }
      } catch (Exception aException) {
         ExceptionHandler.HandleException(aException);
      }
   }

   internal static void OpenFromCommandLine(EventHandler aEventHandler)
   {
      try {
         InitCulture();
         // Expected Windows working directory
         Environment.CurrentDirectory = Path.GetDirectoryName(Application.ExecutablePath);

         InitUserSettings();
         InitMeasurementSettings();

         // Load File
         string lFileName = string.Empty;
         string lFileNameWorkspace = string.Empty;
         string lFileNameScript = string.Empty;
         if (Environment.GetCommandLineArgs().Length > 1)
            try {
               // skip starts as true, so the first argument, the executable path, is never taken
               // as a file. Arguments starting with /debug are ignored, and each later argument
               // replaces lFileName, so the last one wins.
               bool skip = true;
               foreach (string arg in Environment.GetCommandLineArgs()) {
                  if (!arg.StartsWith("/debug") && !skip) {
                     lFileName = arg;
                     if (lFileName.StartsWith("\""))
                        lFileName = lFileName.Substring(1);
                     if (lFileName.EndsWith("\""))
                        lFileName = lFileName.Substring(0, lFileName.Length - 1);
                     // The extension tests are substring matches on the upper-cased name, so
                     // Demo.dxp and DEMO.DXP both select the workspace path. A name that matches
                     // neither is still opened as a wave below.
                     if (lFileName.ToUpper().Contains(".DXP"))
                        lFileNameWorkspace = lFileName;
                     if (lFileName.ToUpper().Contains(".DSCP"))
                        lFileNameScript = lFileName;
                  }
                  skip = false;
               }
            } catch (Exception exception) {
               ExceptionHandler.HandleException(exception);
            }

         frmParameters lfrmParameters = null;
         // A workspace or the bitmap load error takes priority over a script, and a script takes
         // priority over a plain file; the handler goes to whichever path runs.
         if (mbBitmapLibError || !string.IsNullOrEmpty(lFileNameWorkspace)) {
            // Event handler for frmParameters Reset(OK/CANCEL)
            lfrmParameters = new frmParameters(Resources2.StringResource257());
            lfrmParameters.AddCompletedHandler(aEventHandler);
            lfrmParameters.Show();
            if (!string.IsNullOrEmpty(lFileNameWorkspace))
               lfrmParameters.LoadProject(lFileNameWorkspace);
         } else if (!string.IsNullOrEmpty(lFileNameScript)) {
            // Here the handler is raised at once, before the script runs. The loop then pumps
            // messages until only one form is left, and the application shuts down.
            aEventHandler(new object(), new EventArgs());
            ScriptRunner.RunScript(lFileNameScript);
            while (Application.OpenForms.Count > 1)
               Application.DoEvents();
            Shutdown();
         } else {
            // Event handler Default Open File
            Waves.Instance().ViewShownEvent += aEventHandler;
            // Do Not Create a Window 
            clsWave lWave = Waves.Instance().NewWave();
            if (!string.IsNullOrEmpty(lFileName))
               lWave.LoadFile(lFileName, string.Empty);
            lWave.Show(false);
         }
      } catch (Exception exception) {
         ExceptionHandler.HandleException(exception);
      }
   }


   internal static void CheckLicenseAndUpdates()
   {
      // InitAppUsage runs twice and repeats validation each time. A failed first call sets the
      // verified flag, which makes the second call return false as well, so the update check
      // starts only when the first call succeeded.
      if (!InitAppUsage(100))
         ErrorHandler.HandleMessage(Messages.M_DEMO);

      if (InitAppUsage(100)) {
         mAutoUpdate = new UpdateHandler(); 
         mAutoUpdate.AutoCheckForUpdates();
      }
   }
   internal static void Shutdown()
   {
      try {
         if (IsExiting() == false) {
            SetExiting(true);
            bool lbCancelClose = true;
            // With more than two forms open, the user must answer Yes to continue; otherwise the
            // close goes ahead without asking.
            if (Application.OpenForms.Count > 2)
            {
               DialogResult ldr = MessageBox.Show(Resources2.StringResource250(), "Calvevan", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
               lbCancelClose = (ldr == DialogResult.Yes);
            }
            if (lbCancelClose) {
               // The key list is taken first, and each key is looked up again before use, so a key
               // that is no longer present is skipped. A wave that refuses to quit cancels the
               // whole shutdown and clears the exiting flag so that it can be retried.
               string[] lKeys = Waves.Instance().KeyList();
               foreach (string lKey in lKeys) {

                  if (Waves.Instance().ContainsKey(lKey)) {
                     clsWave lWave = Waves.Instance()[lKey];
                     if (lWave.QuitFile()) {
                        while (lWave.RefCount > 0)
                           lWave.Detach();
                     } else {
                        SetExiting(false);
                        return;
                     }

                  }
               }
               // Closing a form removes it from OpenForms, so the loop keeps closing index 0 until
               // none are left.
               while (Application.OpenForms.Count > 0) {
                  try {
                     Application.OpenForms[0].Close();
                  } catch (Exception exception) {
                     Trace.TraceError("Error in Close Form: " + Application.OpenForms[0].Name + " - " + Application.OpenForms[0].Text + "/n" + exception.Message);
                  }
               }

               // Shared services are disposed only after the forms are closed, and the controller
               // is released after the license is deactivated.
               Waves.Instance().Dispose();
               SoundSystem.gSys.Dispose();
               SoundSystem.gSys = null;
               PrideRia.App.Settings.Settings.Instance().Dispose();

               if (ProtectionGuard.IsActivated())
                  ProtectionGuard.DeactivateLicense();

               Controller.ReleaseModule();
               Controller.Dispose();
               Controller = null;
               if (!IsExitComplete())
                  NativeMethods.DoKeyEvent(2);

               // Invalidation of Application Object
               formMain.Close();
               formMain = null;
               
               Trace.TraceInformation("Calvevan_GUI application terminated at {0:F}.", DateTime.Now);
               Trace.Close();
               Application.DoEvents();
               // Exit ends the process, so the SetExiting(false) below is reached only when the
               // user declined to close.
               try {
                  Environment.Exit(0);
               }
               catch {
               }
            }
            SetExiting(false);
         }
      } catch (Exception exception) {
         // A failure after SetExiting(true) leaves the flag set, so any later Shutdown call does
         // nothing.
         Trace.TraceError("Error in Save Project Settings: " + exception.Message);
      }
   }

   internal static bool HasNoOpenDocuments()
   {
      // result starts as false, so if enumeration throws, documents are reported as open. Only
      // wave editors and parameter forms count as documents.
      bool result = false;
      try {
         short lWave = 0;
         short lMeasurement = 0;
         foreach (System.Windows.Forms.Form lView in Application.OpenForms) {
            if (lView is WaveEditorForm) {
               lWave++;
            } else if (lView is frmParameters) {
               lMeasurement++;
            }
         }
         result = (lWave + lMeasurement) <= 0;
      } catch (Exception exception) {
         ExceptionHandler.HandleException(exception);
      }

      return result;
   }

   internal static void ConfigureTraceFile()
   {
      DateTimeTextWriterTraceListener lTraceListener = new DateTimeTextWriterTraceListener(PathUtil.GetReportFolder() + Resources2.StringResource415());
      SourceLevels lSourceLevels = PrideRia.App.Settings.Settings.Instance().ReadSetting<SourceLevels>("TraceLog.Level", SourceLevels.Error);
      // EventTypeFilter passes events at the configured level and at more severe levels; with the
      // default Error, information and warning messages are dropped.
      lTraceListener.Filter = new EventTypeFilter(lSourceLevels);
      Trace.Listeners.Add(lTraceListener);
   }

   internal static void Delay(float delay)
   {
      // delay is in seconds, and one second is 1E07 ticks of 100 ns, so 0.5 gives 5,000,000 ticks.
      // Each pass pumps messages and then sleeps, so the UI stays responsive and the wait can run
      // past the target by up to one sleep.
      long lTicks = (int)(delay * 1E07);
      TimeSpan waitfor = new TimeSpan(lTicks);
      DateTime t0 = DateTime.Now;
      while ((DateTime.Now.Subtract(t0)) < waitfor) {
         Application.DoEvents();
         NativeMethods.SleepEx(50);
      }
   }
   /// <summary>
   /// Trace.Assert is marked Conditional on TRACE, so without that symbol neither the call nor its
   /// argument is evaluated. In that case the flag stays false, this returns false, and Shutdown
   /// sends the key event.
   /// </summary>
   internal static bool IsExitComplete()
   {
      Trace.Assert(SetExitPerformancePass(), "");
      return mExitPerformancePass;
   }
   private static bool SetExitPerformancePass()
   {
      mExitPerformancePass = true;
      return mExitPerformancePass;
   }

   private static void InitCulture()
   {
      try {
         // Always store Settings in Neutral Culture
         PrideRia.App.Settings.Settings.Instance().WriteSetting("Application.CurrentCulture", (1).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
         short z = (short)float.Parse(PrideRia.App.Settings.Settings.Instance().ReadSetting("Application.CurrentCulture", "1"));
         if (z != 1)
            ErrorHandler.HandleError(Error.E_DECIMAL_SYMBOL);
      } catch (Exception exception) {
         ExceptionHandler.HandleException(exception);
      }
   }

   private static void InitUserSettings()
   {
      try {
         string targetPath = PathUtil.GetUserDataPath() + Resources2.StringResource410();
         // The config shipped next to the executable is copied into the user data folder only when
         // no copy exists there, so an existing file is kept.
         if (!File.Exists(targetPath)) {
            File.Copy(Path.GetDirectoryName(Application.ExecutablePath) + @"\CalvevanGUI.dll.config", targetPath);
         }
      } catch (Exception exception) {
         ExceptionHandler.HandleException(exception);
      }
   }
   private static void InitMeasurementSettings()
   {
      try {
         // My_Doc/Calvevan/measurement_setup ist empty
         var iterator = System.IO.Directory.EnumerateFiles(PathUtil.GetMeasurementSetupFolder(), Resources2.StringResource308(), SearchOption.TopDirectoryOnly);
         // Setup files are seeded from the executable folder only when no file in the setup folder
         // matches the pattern. The target path is built by concatenation, so the folder path must
         // end with a separator. File.Copy does not overwrite, and the first failure stops the
         // remaining copies.
         if (iterator.Count() == 0) {
            iterator = System.IO.Directory.EnumerateFiles(Path.GetDirectoryName(Application.ExecutablePath), Resources2.StringResource308() );
            foreach (string file in iterator) {
               File.Copy(file, PathUtil.GetMeasurementSetupFolder() + Path.GetFileName(file));
            }
         }
      } catch (Exception exception) {
         ExceptionHandler.HandleException(exception);
      }
   }

   private static bool InitAppUsage(short aDemo)
   {
      bool lbAppUsage = false;

      // Validation runs under the slocker lock: the existing registration is checked first, and
      // activation is tried only if that check fails.
      IxvoRix.slocker.Instance().Enter();
      if (ProtectionGuard.ValidateRegistration(false)) {
         lbAppUsage = ProtectionGuard.IsStateActive();
      } else if (ProtectionGuard.ActivateLicense()) {
         lbAppUsage = ProtectionGuard.IsActivated();
      }
      IxvoRix.slocker.Instance().Exit();
      

      // A true result becomes false when the verified flag is already set, for example by
      // /ConsoleShow. A false result sets both the verified flag and the verified state.
      if (ProtectionGuard.IsVerified() & lbAppUsage)
         lbAppUsage = false;
      else if (lbAppUsage == false)
         ProtectionGuard.SetVerified(true);

      if (lbAppUsage == false)
         ProtectionGuard.SetVerifiedState(true);

      return lbAppUsage;
   }
}
