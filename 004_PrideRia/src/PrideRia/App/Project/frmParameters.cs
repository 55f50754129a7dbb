using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrideRia.App.Project
{
    /// <summary>
    /// The project window: the groups of files of one clsProject and their parameters. Its
    /// behaviour comes with the project-window job.
    /// </summary>
    public class frmParameters : Form
    {
        public enum ViewMode
        {
            TABLE
        }

        public frmParameters(string projectName)
        {
            throw new NotImplementedException();
        }

        public clsProject Project
        {
            get { throw new NotImplementedException(); }
        }

        public void AddCompletedHandler(EventHandler handler)
        {
            throw new NotImplementedException();
        }

        public void LoadProject(string fileName)
        {
            throw new NotImplementedException();
        }

        public void AddFilesToProject(string[] fileNames)
        {
            throw new NotImplementedException();
        }

        public void AddFilesToGroup(string groupName, List<string> fileNames)
        {
            throw new NotImplementedException();
        }

        public string GetProjectName()
        {
            throw new NotImplementedException();
        }

        public bool IsClosing()
        {
            throw new NotImplementedException();
        }

        public void SetViewMode(ViewMode mode)
        {
            throw new NotImplementedException();
        }
    }
}
