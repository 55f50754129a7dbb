/*
 * Shows modal error, warning and information dialogs whose texts come from resources keyed by an
 * enum code. Each method builds a resource key from the code and reads the message through
 * Resources2's resource manager. It builds a caption from a resource prefix plus the code's
 * numeric value, and an instruction from the code's name, then shows them in a frmMessage with a
 * matching system icon. The params overloads also fill placeholders in the message with
 * String.Format. Any exception in these steps goes to ExceptionHandler.HandleException instead of
 * reaching the caller.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using PrideRia.Domain.Audio;
using PrideRia.App.Settings;
using PrideRia.App.Measurement;


namespace PrideRia.Services
{
    /// <summary>
    /// Event argument that carries one Error value in a public, writable field.
    /// </summary>
    public class CalvevanErrorEventArgs : EventArgs
    {
        public PrideRia.Services.Error error;

        public CalvevanErrorEventArgs(PrideRia.Services.Error error)
        {
            this.error = error;
        }
    }
    
    /// <summary>
    /// Display Warning and Error Dialog Boxes.
    /// </summary>
    public static class ErrorHandler
    {
        /// <summary>
        /// Shows the resource message for ErrorCode in a modal error dialog and then writes it to
        /// the trace. Of the overloads here, only this one traces. The caption shows the code as a
        /// number (cast to short) and the instruction shows its enum member name.
        /// </summary>
        public static void HandleError(Error ErrorCode)
        {
            try
            {
                //read the error string from the error resource
                string errStr = Resources2.GetResourceManager().GetString(ResourceStrings.GetString(-782243683) + ErrorCode.ToString(ResourceStrings.GetString(-782243677)));

                //prepare message box sections
                string Caption = Resources2.GetResourceManager().GetString(ResourceStrings.GetString(-782247669)) + ((short)ErrorCode).ToString() + ResourceStrings.GetString(-782358632);
                string Instruction = ResourceStrings.GetString(-782243462) + ErrorCode.ToString() + ResourceStrings.GetString(-782243690);
                string Message = errStr;

                //display the error box
                using (var frm = new frmMessage(Caption, Message, Instruction, SystemIcons.Error))
                {
                    // ShowDialog blocks until the user closes the form, so the trace entry is
                    // written only after dismissal. The using block disposes the form even if
                    // ShowDialog throws.
                    frm.ShowDialog();
                }

                //log error in trace
                Trace.TraceError(Message);
                // Flush makes the trace listeners write out the entry now rather than whenever
                // their buffers fill.
                Trace.Flush();
            }
            catch (Exception ex)
            {
                // Callers need no try block of their own: a failure while building the texts or
                // showing the dialog appears in the exception dialog instead.
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Same lookup as the overload above, but fills composite-format placeholders in the
        /// message with args and writes no trace entry.
        /// </summary>
        public static void HandleError(Error ErrorCode, params object[] args)
        {
            try
            {
                //read the error string from the error resource
                string errStr = Resources2.GetResourceManager().GetString(ResourceStrings.GetString(-782243683) + ErrorCode.ToString(ResourceStrings.GetString(-782243677)));

                //prepare message box sections
                string Caption = Resources2.GetResourceManager().GetString(ResourceStrings.GetString(-782247669)) + ((short)ErrorCode).ToString() + ResourceStrings.GetString(-782358632);
                string Instruction = ResourceStrings.GetString(-782243462) + ErrorCode.ToString() + ResourceStrings.GetString(-782243690);
                // Next, String.Format fills the placeholders. Example: a message "Cannot open {0}"
                // with args ["a.wav"] becomes "Cannot open a.wav". A placeholder index at or past
                // args.Length, or a null message, makes String.Format throw, which lands in the
                // catch below.
                string Message = errStr;

                //replace with argument values if any
                Message = String.Format(Message, args);

                using (var frm = new frmMessage(Caption, Message, Instruction, SystemIcons.Error))
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }


        /// <summary>
        /// Warning variant without arguments: it uses its own caption prefix resource and the
        /// warning icon, but builds the message key the same way as errors, and writes no trace
        /// entry.
        /// </summary>
        public static void HandleWarning(Warning WarningCode)
        {
            try
            {
                //prepare message box sections
                string Instruction = ResourceStrings.GetString(-782243462) + WarningCode.ToString() + ResourceStrings.GetString(-782243690);
                string Caption = Resources2.GetResourceManager().GetString(ResourceStrings.GetString(-782243258)) + ((short)WarningCode).ToString() + ResourceStrings.GetString(-782358632);
                string Message = Resources2.GetResourceManager().GetString(ResourceStrings.GetString(-782243683) + WarningCode.ToString(ResourceStrings.GetString(-782243677)));

                //display the error box
                using (var frm = new frmMessage(Caption, Message, Instruction, SystemIcons.Warning))
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Warning counterpart of the params error overload, with the same String.Format
        /// substitution and the same failure handling.
        /// </summary>
        public static void HandleWarning(Warning WarningCode, params object[] args)
        {
            try
            {
                //read the error string from the error resource
                string errStr = Resources2.GetResourceManager().GetString(ResourceStrings.GetString(-782243683) + WarningCode.ToString(ResourceStrings.GetString(-782243677)));

                //prepare message box sections
                string Caption = Resources2.GetResourceManager().GetString(ResourceStrings.GetString(-782243258)) + ((short)WarningCode).ToString() + ResourceStrings.GetString(-782358632);
                string Instruction = ResourceStrings.GetString(-782243462) + WarningCode.ToString() + ResourceStrings.GetString(-782243690);
                string Message = errStr;

                //replace with argument values if any
                Message = String.Format(Message, args);

                using (var frm = new frmMessage(Caption, Message, Instruction, SystemIcons.Warning))
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }


        /// <summary>
        /// Informational variant: its caption prefix has its own resource key and the dialog shows
        /// the information icon; otherwise it follows HandleWarning.
        /// </summary>
        public static void HandleMessage(Messages MessageCode)
        {
            try
            {
                //prepare message box sections
                string Instruction = ResourceStrings.GetString(-782243462) + MessageCode.ToString() + ResourceStrings.GetString(-782243690);
                string Caption = Resources2.GetResourceManager().GetString(ResourceStrings.GetString(-782248555)) + ((short)MessageCode).ToString() + ResourceStrings.GetString(-782358632);
                string Message = Resources2.GetResourceManager().GetString(ResourceStrings.GetString(-782243683) + MessageCode.ToString(ResourceStrings.GetString(-782243677)));

                //display the error box
                using (var frm = new frmMessage(Caption, Message, Instruction, SystemIcons.Information))
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Information counterpart with argument substitution. Literal braces in the resource text
        /// must be doubled, or String.Format throws and the exception dialog appears instead.
        /// </summary>
        public static void HandleMessage(Messages MessageCode, params object[] args)
        {
            try
            {
                //read the error string from the error resource
                string errStr = Resources2.GetResourceManager().GetString(ResourceStrings.GetString(-782243683) + MessageCode.ToString(ResourceStrings.GetString(-782243677)));

                //prepare message box sections
                string Caption = Resources2.GetResourceManager().GetString(ResourceStrings.GetString(-782248555)) + ((short)MessageCode).ToString() + ResourceStrings.GetString(-782358632);
                string Instruction = ResourceStrings.GetString(-782243462) + MessageCode.ToString() + ResourceStrings.GetString(-782243690);
                string Message = errStr;

                //replace with argument values if any
                Message = String.Format(Message, args);

                using (var frm = new frmMessage(Caption, Message, Instruction, SystemIcons.Information))
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }
    }
}
