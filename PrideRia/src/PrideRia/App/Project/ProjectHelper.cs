using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using PrideRia.Domain;
using PrideRia.Services;

namespace PrideRia.App.Project
{
    /// <summary>
    /// Global helper methods related to the project window
    /// </summary>
    public static class ProjectHelper
    {
        //===============================================================================================================
        public static frmParameters FindProjectWindow(string projectName)
        {
            frmParameters frm = null;
            try
            {
                // A blank name maps to the default project name.
                string sName = string.IsNullOrWhiteSpace(projectName) ? Resources2.StringResource257() : projectName;
                foreach (Form form in Application.OpenForms)
                {
                    // Only the exact type is matched; subclasses are not. The last matching window
                    // wins.
                    if (form.GetType() == typeof(frmParameters))
                    {
                        string fName = Path.GetFileNameWithoutExtension(((frmParameters)form).GetProjectName());
                        if (fName == sName) { frm = (frmParameters)form; }
                    }
                }

                // No open window matches, so a new one is created. It stays hidden until shown.
                if (frm == null) { frm = new frmParameters(sName); }
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }

            return frm;
        }

        //===============================================================================================================
        public static frmParameters AddToProject(string projectName, string groupName, string fileName)
        {
            return AddToProject(projectName, groupName, new List<string>() { fileName });
        }

        //===============================================================================================================
        public static frmParameters AddToProject(string projectName, string groupName, List<string> fileNames)
        {
            frmParameters frm = null;

            try
            {
                string sName = string.IsNullOrWhiteSpace(projectName) ? Resources2.StringResource257() : projectName;

                frm = FindProjectWindow(sName);

                // Visibility must be captured before Show, because Show makes the window visible.
                bool hasBeenVisible = frm.Visible; //  Any time this is called, frm will be shown as consequence of the following operation, so determine in advance
                frm.Show();
                frm.AddFilesToGroup(groupName, fileNames);
                if (!hasBeenVisible) // Show() does not activate frm if it were visible. Need to do this to make it overlay the measurement form
                {
                    // The table view is set only for a window that has just been shown, so an
                    // already open window keeps its current view.
                    frm.SetViewMode(frmParameters.ViewMode.TABLE);
                }
                frm.Activate();
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }

            return frm;
        }

        //===============================================================================================================
        /// <summary>
        /// Returns the Project object for a project with the given name. If the project window isn't open, it will be opened. Do not call
        /// this method in the constructor of the project window, become it would cause re-entrance into that constructor!
        /// </summary>
        /// <param name="projectName">Name of a project to look for, or null for the default project</param>
        /// <returns></returns>
        public static clsProject GetProject(string projectName)
        {
            clsProject prj = null;
            string sName = string.IsNullOrWhiteSpace(projectName) ? Resources2.StringResource257() : projectName;
            // This can construct a new window, which is why it must not run from that window's
            // constructor.
            frmParameters frm = FindProjectWindow(sName);
            if (frm != null) { prj = frm.Project; }
            return prj;
        }
    }
} 
