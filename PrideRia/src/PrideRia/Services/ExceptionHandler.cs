using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using PrideRia.Domain.Audio;
using PrideRia.App.Settings;
using PrideRia.App.Measurement;


namespace PrideRia.Services
{
    /// <summary>
    /// Display Exception Dialog Boxes.
    /// </summary>
    public static class ExceptionHandler
    {
        /// <summary>
        /// Traces the message and shows the exception dialog. The captured trace is the stack where
        /// ex was thrown; for an exception that was never thrown it is the stack of this call.
        /// </summary>
        public static void HandleException(Exception ex)
        {
            //Notification
            ExceptionInfo exInfo = new ExceptionInfo(ex, ex.StackTrace ?? Environment.StackTrace, Settings.Instance().DeviceSetup);
            Trace.TraceError(ex.Message);
            Trace.Flush();

            //display exception msg box
            frmException frmAbout = new frmException(exInfo);
            // Modal; the dialog result is ignored here, so the application keeps running whatever
            // the user picks.
            frmAbout.ShowDialog();
            frmAbout.Dispose();
        }

        /// <summary>
        /// Handler for Application.ThreadException. Abort from the dialog exits the application;
        /// any failure inside the handler falls back to a plain message box and then always exits.
        /// </summary>
        public static void UIThreadExceptionHandler(object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                //The application is shutting down
                if (AppLifecycle.IsExiting())
                    return;

                ExceptionInfo exInfo = new ExceptionInfo(t.Exception, t.Exception.StackTrace, Settings.Instance().DeviceSetup);
                frmException MessageBox = new frmException(exInfo);

                // An Abort result is the only one that ends the application; any other result
                // continues.
                DialogResult dialogresult = MessageBox.ShowDialog();

                MessageBox.Dispose();

                if (dialogresult == DialogResult.Abort)
                    Application.Exit();
            }
            catch
            {
                try
                {
                    // Fallback for when the dialog itself fails; the outer catch swallows errors
                    // from this box too, and the finally always exits.
                    string outstr = ">> A fatal System Error occurred!" + Environment.NewLine + t.Exception.Message;
                    MessageBox.Show(outstr, "Win32 Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                catch
                {
                }
                finally
                {
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Handler for AppDomain.UnhandledException. ExceptionObject is not always an Exception, so
        /// its text is wrapped into a new Exception for the dialog.
        /// </summary>
        public static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {

                string errStr = ">> An unhandled exception occurred:" + e.ExceptionObject.ToString() + ResourceStrings.GetString(-782358632);

                //Notification
                ExceptionInfo exInfo = new ExceptionInfo(new Exception(errStr), Environment.StackTrace, Settings.Instance().DeviceSetup);

                //show error message
                frmException MessageBox = new frmException(exInfo);

                // When e.IsTerminating is true the runtime ends the process regardless, so Exit is
                // only a best effort.
                DialogResult dialogresult = MessageBox.ShowDialog();

                MessageBox.Dispose();

                //deal with the error
                if (dialogresult == DialogResult.Abort || e.IsTerminating)
                    Application.Exit();
            }
            catch
            {
                try
                {
                    string outstr = ">> A fatal System Error occurred!" + Environment.NewLine + e.ExceptionObject.ToString();
                    MessageBox.Show(outstr, "Win32 Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                catch
                {
                }
                finally
                {
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Report a crash/ exception to Calvevan Support. This method will generate a problem report and sent it to Calvevan Devlopment via eMail.
        /// </summary>
        /// <param name="exInfo">An ExceptionInfo object containing additional info like Calibration Version and Name used, and execution trace.</param>
        public static void ReportException(ExceptionInfo exInfo)
        {
            //Create Problem Report
            string arcPath = CreateReport(exInfo, Resources2.StringResource348());

            //Send Problem Report 
            SendReport(arcPath, Resources2.StringResource348(), Resources2.StringResource347());
        }

        /// <summary>
        /// Builds a user-initiated problem report. An empty Exception and a null trace make
        /// ReportText omit the stack trace section.
        /// </summary>
        public static void ReportProblem(string CalibrationName)
        {
            //Create Problem Report
            ExceptionInfo exInfo = new ExceptionInfo(new Exception(), null, CalibrationName);
            string arcPath = CreateReport(exInfo, Resources2.StringResource353());

            //Send Problem Report 
            SendReport(arcPath, Resources2.StringResource353(), Resources2.StringResource352());
        }

        /// <summary>
        /// Offers the archive by mail unless the FastSend setting is true. If mailing is skipped or
        /// fails, the user may add a note that is zipped in; cancelling deletes both the note and
        /// the archive. Errors are swallowed.
        /// </summary>
        private static void SendReport(string arcPath, string ReportType, string ReportSubject)
        {
            try
            {
                //Ask if report shall be saved without sending it via mail
                bool result = Settings.Instance().ReadSetting("Error.Mail.FastSend", false);
                // result is true when the report must be handled locally, either because FastSend
                // is set or because SendMail returned false.
                if (!result)
                    result = (!(SendMail(arcPath, ReportType, ReportSubject)));

                if (result)
                {
                    //Save bug report to file instead
                    string txtpath = Path.GetTempPath();
                    txtpath += ResourceStrings.GetString(-782243619);

                    // frmReport is handed the temp path, and a file existing there after OK is
                    // taken as the user's note.
                    frmReport frmReport = new frmReport(txtpath, ReportType, ReportSubject);
                    DialogResult dr = frmReport.ShowDialog();
                    frmReport.Dispose();

                    if (dr == DialogResult.OK)
                    {
                        if (File.Exists(txtpath))
                        {
                            //Add problem report to archive
                            Zipper zip = new Zipper(arcPath);
                            zip.AddFile(txtpath);
                            File.Delete(txtpath);
                        }
                    }
                    else
                    {
                        //Cleanup temporary Archive
                        if (File.Exists(txtpath))
                            File.Delete(txtpath);
                        // A cancelled report leaves no archive behind in the report folder.
                        if (File.Exists(arcPath))
                            File.Delete(arcPath);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Send a MAPI EMail
        /// </summary>
        /// <param name="attachmentFilePath">file path to be attached.</param>
        /// <param name="msgSubject">EMail Subject</param>
        /// <param name="msgText">EMail text.</param>
        /// <returns>true if the mail message was sent. False otherwise</returns>
        private static bool SendMail(string attachmentFilePath, string msgSubject, string msgText)
        {
            // Stays false on any exception, so the caller falls back to the local report dialog.
            bool result = false;
            try
            {
                //use the MAPI interface to automate outgoing messages.
                MapiMailMessage message = new MapiMailMessage();

                // new never yields null, so this branch is always taken.
                if (message != null)
                {

                    //Recipient address
                    message.Recipients.Add(Resources2.StringResource346());

                    //message subject
                    message.Subject = msgSubject + ">> " + System.DateTime.Now.ToString("yyyy-MM-dd", Cultures.InvariantCulture);

                    //message body
                    message.Body = msgText;

                    //Add archive as attachment
                    if (File.Exists(attachmentFilePath))
                        message.Files.Add(attachmentFilePath);

                    //Display message and wait for user interaction
                    result = message.ShowDialog();
                }
            }
            catch
            {
                result = false;
            }
            //byebye
            return result;
        }

        /// <summary>
        /// Create a compressed archive containing Bug report text and additional debug files.
        /// </summary>
        /// <param name="exInfo">Exception Info struct</param>
        /// <param name="ReportType">the type of the report</param>
        /// <returns>file path of created archive.</returns>
        private static string CreateReport(ExceptionInfo exInfo, string ReportType)
        {
            //Create Archive Name: report folder + Report Type + Date + suffix
            StringBuilder arcPath = new StringBuilder(PathUtil.GetReportFolder());
            // Example: "<report folder><ReportType> 2024-05-01-13-07<suffix>". Minute resolution
            // means two reports of the same type in one minute get the same name.
            arcPath.Append(ReportType);
            arcPath.Append(' ');
            arcPath.Append(System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm", Cultures.InvariantCulture));
            arcPath.Append(ResourceStrings.GetString(-782243835));

            Zipper Arc = new Zipper(arcPath.ToString());
            string txtSave;

            // Each part is added only if its file exists. The first exception stops the remaining
            // additions but still returns the archive path.
            try
            {
                //Problem Report Text
                txtSave = SaveTextReport(ReportText(exInfo), ResourceStrings.GetString(-782243832));
                // The text report is written to the temp folder first and removed once it is in
                // the archive.
                if (File.Exists(txtSave))
                {
                    Arc.AddFile(txtSave);
                    File.Delete(txtSave);
                }

                //add log file
                string logPath = PathUtil.GetReportFolder() + Resources2.StringResource415();
                // The log file is moved into the archive: it is added and then deleted.
                if (File.Exists(logPath))
                {
                    //Close log stream otherwise zip opertation will not be able to complete
                    Trace.Close();
                    // Trace.Close releases the listener's handle on the log file; the trace file
                    // is reconfigured below in either case.
                    Arc.AddFile(logPath);
                    File.Delete(logPath);
                }

                //reopen the trace file
                AppLifecycle.ConfigureTraceFile();

                //add measurement setup if autosaved
                string msetupPath = PathUtil.GetUserDataPath() + Resources2.StringResource325();
                if (File.Exists(msetupPath))
                    Arc.AddFile(msetupPath);

                //add measurement record if autosaved
                string mrecordPath = PathUtil.GetUserDataPath() + Resources2.StringResource410();
                if (File.Exists(mrecordPath))
                    Arc.AddFile(mrecordPath);

                //add eq file if present
                string eqsPath = PathUtil.GetDeviceSetupFolder() + SoundSystem.gSys.DeviceSetup.Name + ResourceStrings.GetString(-782291907);
                // Relies on SoundSystem.gSys.DeviceSetup being set; if it is null, this throws and
                // the files after it are skipped.
                if (File.Exists(eqsPath))
                    Arc.AddFile(eqsPath);

                //add driver file if present
                string drvspath = PathUtil.GetDeviceSetupFolder() + SoundSystem.gSys.DeviceSetup.Name + ResourceStrings.GetString(-782350453);
                if (File.Exists(drvspath))
                    Arc.AddFile(drvspath);
                
                //add speaker file if present
                string spath = MeasurementSetup.GetSetupPath(Resources2.StringResource256());
                if (File.Exists(spath))
                    Arc.AddFile(spath);
            }
            catch (Exception ex)
            {
                Trace.TraceError("SavedExceptionGenerator unable to generate archive. " + ex.Message);
            }

            //done
            return arcPath.ToString();
        }

        /// <summary>
        /// Generates a text based exception report
        /// </summary>
        /// <param name="exInfo">Exception to retrieve information about including version and platform info</param>
        /// <returns>a text blob</returns>
        private static string ReportText(ExceptionInfo exInfo)
        {
            string sStringHeaderEnd = Environment.NewLine;

            //Create header
            var version = Environment.OSVersion;
            // The header is built outside the try, so version, OS and date always appear even when
            // the exception details fail.
            string message = "Product version: " + GetVersionString() + sStringHeaderEnd +
                            version.VersionString + sStringHeaderEnd +
                            System.DateTime.Now.ToString("yyyy-MM-dd", Cultures.InvariantCulture) + sStringHeaderEnd;

            try
            {
                System.Exception ex = exInfo.Ex;
                string sIndent = string.Empty;
                // The exception text is appended as is, so braces in it are kept literally.
                message = message + sStringHeaderEnd + ExceptionMessage(ex, sIndent);
                // Inner exceptions are nested two more spaces per level.
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    sIndent += "  ";
                    message += ExceptionMessage(ex, sIndent);
                }

                //stack trace available?
                if (exInfo.Trace != null)
                    message += string.Format(Cultures.InvariantCulture, sStringHeaderEnd + "Stack Trace: " + sStringHeaderEnd + exInfo.Trace + sStringHeaderEnd + sStringHeaderEnd + sStringHeaderEnd, Array.Empty<object>());

                //open forms
                message += "Open Forms:" + Environment.NewLine + Environment.NewLine;
                // Enumerating OpenForms from a non-UI thread can throw; that is caught below, and
                // the report keeps what was gathered so far.
                foreach (Form f in Application.OpenForms)
                {
                    message += string.Format(Cultures.InvariantCulture, f.Name + " - " + f.Text + ResourceStrings.GetString(-782358632) + sStringHeaderEnd, Array.Empty<object>());
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("SavedExceptionGenerator unable to generate exceptioninfo. " + ex.Message);
            }

            //done
           
            return message;
        }

        #region Expectionzipper Private Methods
        public static string GetVersionString()
        {
            var version = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            return string.Format(Cultures.InvariantCulture, string.Format("{0}.{1}.{2}.{3}", version.FileMajorPart, version.FileMinorPart, version.FileBuildPart, version.FilePrivatePart), Array.Empty<object>());
        }

        private static string ExceptionMessage(Exception ex, string indent)
        {
            string sStringHeaderEnd = Environment.NewLine;
            string message = string.Format(Cultures.InvariantCulture,indent + " *EXCEPTION:  " + ex.GetType().Name + sStringHeaderEnd, Array.Empty<object>());
            message += indent + " Message: " + ex.Message + sStringHeaderEnd;
            message += string.Format(Cultures.InvariantCulture,indent + " Source: " + ex.Source + sStringHeaderEnd, Array.Empty<object>());
            message += string.Format(Cultures.InvariantCulture,string.Format(ResourceStrings.GetString(-782243897), indent, ex.TargetSite, sStringHeaderEnd), Array.Empty<object>());
            // The second argument is passed as a format argument, not as a value to insert in the
            // text.
            message += string.Format(Cultures.InvariantCulture,string.Format(ResourceStrings.GetString(-782243873), indent, 1), indent, sStringHeaderEnd);
            foreach (System.Collections.DictionaryEntry de in ex.Data)
                message += string.Format(Cultures.InvariantCulture,string.Format(ResourceStrings.GetString(-782243859), indent, de.Key, de.Value, sStringHeaderEnd), Array.Empty<object>());
            return message;
        }

        /// <summary>
        /// Overwrites any earlier file with the same name in the temp folder.
        /// </summary>
        private static string SaveTextReport(string report, string FileName)
        {
            //Write report to temporary file
            string tempreport = Path.GetTempPath() + FileName;

            using (StreamWriter sw = File.CreateText(tempreport))
            {
                sw.Write(report);
            }
            return tempreport;
        }
        #endregion //ExceptionZipper Private Methods

    }
}
