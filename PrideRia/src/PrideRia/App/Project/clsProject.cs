using PrideRia.Domain;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace PrideRia.App.Project
{
    /// <summary>
    /// Project class that manages complete project as loaded by user.
    /// </summary>
    public class clsProject : IDisposable, IEnumerable
    {
        #region events

        /// <summary>
        /// Progress event to notify progress update of calculation to project.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> Progress = delegate { };

        /// <summary>
        /// Complete event to notify end of calculation to project.
        /// </summary>
        public event EventHandler<RunWorkerCompletedEventArgs> Completed = delegate { };

        #endregion events

        #region attributes

        /// <summary>
        /// Groups of this project.
        /// </summary>
        public List<clsGroup> Groups = new List<clsGroup>();

        /// <summary>
        /// Queue of colors for new groups.
        /// </summary>
        private Services.ColorQueue m_ColorQueue;

        /// <summary>
        /// Flag to indicate changed project.
        /// </summary>
        private bool mChanged;

        /// <summary>
        /// Number of outstanding calculations.
        /// </summary>
        private long mOutstanding;

        /// <summary>
        /// Set only by Dispose(bool); the rest of the class never checks it, so members can still
        /// be called after disposal and will then fail on the null Groups list.
        /// </summary>
        private bool mDisposed;
        private string mName;
        private bool mNew;
        private readonly clsReference mReference;
        private bool mWorking;

        /// <summary>
        /// Holds a single permit: Calculate takes it and the final group completion releases it, so
        /// only one project-wide calculation runs at a time.
        /// </summary>
        private Semaphore semMultipleCalc;
        /// <summary>
        /// Progress and completion use separate locks, so a progress report never blocks a
        /// completion being counted, or the reverse.
        /// </summary>
        private object syncObjProgress;
        private object syncObjDone;

        #endregion attributes

        #region constructor, destructor

        /// <summary>
        /// Constructs project, method is equal to default constructor.
        /// </summary>
        public clsProject()
        {
            // Order matters here: the reference and color queue must exist before the default
            // group is built, because GetNextColorPair reads the queue.
            mDisposed = false;
            Name = "Unbenannt";
            mNew = true;
            mReference = new clsReference(this);
            // set reference group;
            Reference.ReferenceType = clsReference.RefType.REF_NONE;
            mWorking = false;
            mOutstanding = 0;

            m_ColorQueue = new ColorQueue();

            // Every new project starts with one visible group with ID 1, so ID 1 is taken before
            // GetFreeID is first called.
            clsGroup defGroup = new clsGroup(GetNextColorPair());
            defGroup.Init(this, 1);
            defGroup.Visible = true;
            Groups.Add(defGroup);
            // Without wiring, this group's completions would never lower mOutstanding, and
            // Calculate would wait forever on the semaphore the next time.
            WireGroupEvents(defGroup);

            semMultipleCalc = new Semaphore(1, 1);

            syncObjProgress = new object();
            syncObjDone = new object();

            // Cleared last, because the setup steps above must not leave a fresh project marked as
            // changed.
            mChanged = false;
        }

        #endregion constructor, destructor

        #region properties

        /// <summary>
        /// Determines if the object is disposed of or not.
        /// </summary>
        public bool IsDisposed { get { return mDisposed; } }

        /// <summary>
        /// Name of project.
        /// </summary>
        public string Name { get { return mName; } set { mName = value; } }

        /// <summary>
        /// Flag to indicate if calculation not yet done.
        /// </summary>
        public bool IsNew { get { return mNew; } }

        /// <summary>
        /// Reference group, for example for relative calculations.
        /// </summary>
        public clsReference Reference { get { return mReference; } }

        #region ProtectedPor

        /// <summary>
        /// Flag to indicate currently working on project.
        /// </summary>
        public bool Busy { get { return mWorking; } }



        #endregion ProtectedPor

        /// <summary>
        /// Gets/sets flag to indicate project structure changes like add/remove group
        /// or like flags for group.
        /// </summary>
        public bool Changed {
            get { return mChanged; }
            // The setter only does work when set to true; setting false never touches the
            // reference or any group.
            set {
                mChanged = value;
                // Update returns true only when the reference type is group and its ID is still in
                // the list; the group's cached values and statistics are then cleared so they are
                // recalculated against the re-copied reference.
                if (mChanged)
                {
                    // reset reference group if not valid any more
                    if (Reference.Update())
                        ResetGroupFlags();
                }
            }
        }

        /// <summary>
        /// Number of groups in project.
        /// </summary>
        public int GroupCount { get { return this.Groups.Count; } }

        /// <summary>
        /// Flag to indicate if project has at least one group with
        /// more then one file.
        /// </summary>
        public bool HasStatistics {
            get {
                bool result = false;
                foreach (clsGroup gr in Groups)
                {
                    // Statistics need more than one file, so groups with 0 or 1 files, and hidden
                    // groups, do not count.
                    if (gr.Visible && gr.FileCount > 1)
                        result = true;
                }
                return result;
            }
        }

        /// <summary>
        /// Number of groups that are visible and have at least one file.
        /// </summary>
        public int VisibleGroups {
            get {
                // Counts in a short, which limits the count to 32767 before it is widened to int
                // on return.
                short result = 0;
                foreach (clsGroup gr in Groups)
                {
                    if (gr.Visible && gr.FileCount > 0) result++;
                }
                return result;
            }
        }

        /// <summary>
        /// Files in project.
        /// </summary>
        public int FileCount {
            get {
                int result = 0;
                foreach (clsGroup gr in Groups)
                {
                    result += gr.FileCount;
                }
                return result;
            }
        }

        /// <summary>
        /// Number of files in visible groups.
        /// </summary>
        public int VisibleFileCount {
            get {
                int i = 0;
                foreach (var gr in Groups)
                {
                    if (gr.Visible) i += gr.FileCount;
                }

                return i;
            }
        }

        /// <summary>
        /// Total number of visible files in project.
        /// </summary>
        public int VisibleFiles {
            get {
                int result = 0;
                foreach (clsGroup gr in Groups)
                {
                    result += gr.VisibleFiles;
                }
                return result;
            }
        }

        #endregion properties

        #region Methodes

        /// <summary>
        /// Checks if all groups contain given calculated parameter.
        /// </summary>
        /// <param name="param">parameter to check</param>
        /// <returns>true, if all groups contain parameter.</returns>
        public bool ValidParam(ParamType param)
        {
            bool result = true;
            foreach (clsGroup gr in Groups)
            {
                // A group is skipped only when it is hidden and has no visible files as well; a
                // hidden group that still has visible files is checked.
                if (!gr.Visible && gr.VisibleFiles == 0) continue;
                // all files in group need to have this parameter in calculated filter set
                if (!gr.ValidParam(param))
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets number of files in project that contain calculations of given
        /// parameter.
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public int ValidFileCount(ParamType param)
        {
            int result = 0;
            foreach (clsGroup gr in Groups)
            {
                result += gr.ValidFileCount(param);
            }
            return result;
        }

        /// <summary>
        /// Method to indicate that a given wave object has changed and must be reloaded.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns>true, if wave object is found, otherwise false.</returns>
        public bool WaveChanged(string FileName)
        {
            bool result = false;
            try
            {
                foreach (clsGroup gr in Groups)
                {
                    // A file can appear in more than one group, so the loop goes on after the
                    // first match and clears the calculations of every group that holds it.
                    if (gr.WaveChanged(FileName))
                    {
                        gr.ClearValuesCalculated();
                        gr.ClearStatisticsCalculated();
                        gr.ClearGroupParams();
                        result = true;
                    }
                }
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }

            return result;
        }

        /// <summary>
        /// Fills Group ComboBox with group objects.
        /// </summary>
        /// <param name="cmbGroup">combo box object to fill with groups.</param>
        public void FillGroupCombo(ComboBox cmbGroup)
        {
            cmbGroup.BeginUpdate();
            cmbGroup.Items.Clear();
            foreach (clsGroup gr in Groups)
            {
                cmbGroup.Items.Add(gr);
            }
            // Throws when the project has no groups, since index 0 then does not exist.
            cmbGroup.SelectedIndex = 0;
            cmbGroup.EndUpdate();
        }

        /// <summary>
        /// Method to save project to project file.
        /// </summary>
        public void Save()
        {
            try
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();

                saveFileDialog.Title = "Save an Image File";
                saveFileDialog.FileName = Name;
                saveFileDialog.Filter = "Project Files (*.dxp)|*.dxp|All Files (*.*)|*.*";
                saveFileDialog.FilterIndex = 1;
                string pathName = System.IO.Path.GetDirectoryName(Name);
                // Name is only a bare title until the project has been saved or opened, and then
                // it has no directory part, so the stored data directory is used.
                saveFileDialog.InitialDirectory = string.IsNullOrEmpty(pathName) ? Settings.Settings.Instance().DataDir : pathName;
                saveFileDialog.AddExtension = true;

                saveFileDialog.AutoUpgradeEnabled = true;
                saveFileDialog.CheckPathExists = true;
                saveFileDialog.DefaultExt = "dxp";
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.RestoreDirectory = true;

                System.Windows.Forms.DialogResult result = saveFileDialog.ShowDialog();

                // The name is taken over only after SaveProject returns; SaveProject catches its
                // own exceptions, so a failed write still renames the project and clears the new
                // flag.
                if (result == System.Windows.Forms.DialogResult.OK && saveFileDialog.FileName != string.Empty)
                {
                    Settings.Settings.Instance().DataDir = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);

                    // start project save
                    SaveProject(saveFileDialog.FileName);

                    this.Name = saveFileDialog.FileName;
                    this.mNew = false;
                }
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }
        }

        /// <summary>
        /// Save project to given file (with absolute path).
        /// </summary>
        /// <param name="fileName">file name with absolute path to save to.</param>
        public void SaveProject(string fileName)
        {
            try
            {
                // Groups are cleared first, so groups removed since the last save do not stay in
                // the file.
                DataStore ds = new DataStore(fileName);
                string rootFolder = System.IO.Path.GetDirectoryName(fileName);

                // clear project file
                ds.DeleteValue(Constants.Project + Constants.Groups);

                // The reference clears the whole project node before it writes itself, so it
                // goes before the groups.
                Reference.Save(ds, rootFolder);

                foreach (clsGroup gr in Groups)
                    gr.Save(ds, rootFolder);

                // Flags are reset only after Detach, so a failure in any step before it leaves the
                // project marked as changed or new.
                ds.Detach();
                mChanged = false;
                mNew = false;
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }
        }

        /// <summary>
        /// Shows dialog to file select project for opening.
        /// </summary>
        /// <returns>absolute path of selected project (if selected).</returns>
        public string SelectProject()
        {
            string result = string.Empty;
            try
            {
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();

                openFileDialog.Title = "Projekt Datei öffnen";
                openFileDialog.FileName = string.Empty;
                openFileDialog.Filter = "Project Files (*.dxp)|*.dxp|All Files (*.*)|*.*";
                openFileDialog.FilterIndex = 1;
                openFileDialog.InitialDirectory = Settings.Settings.Instance().DataDir;
                openFileDialog.AddExtension = true;

                openFileDialog.AutoUpgradeEnabled = true;
                openFileDialog.CheckFileExists = true;
                openFileDialog.CheckPathExists = true;
                openFileDialog.DefaultExt = "dxp";
                openFileDialog.Multiselect = false;
                openFileDialog.RestoreDirectory = true;
                openFileDialog.ShowReadOnly = false;


                System.Windows.Forms.DialogResult openResult = openFileDialog.ShowDialog();

                // The data directory is saved even when the chosen name is empty; in that case an
                // empty string is returned.
                if (openResult == System.Windows.Forms.DialogResult.OK)
                {
                    // remember last used directory
                    Settings.Settings.Instance().DataDir = System.IO.Path.GetDirectoryName(openFileDialog.FileName);

                    if (openFileDialog.FileName != string.Empty)
                        result = openFileDialog.FileName;
                }
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }

            return result;
        }

        /// <summary>
        /// Loads project from project file.
        /// </summary>
        public void LoadProject(string fileName)
        {
            DataStore ds;
            clsGroup group;
            bool resumeNoError = true;

            // load project file
            ds = null;
            try
            {
                // If the file cannot be opened, ds stays null; the next block then fails on it and
                // the load error is reported on top of the attach error.
                ds = new DataStore(fileName);
            }
            catch
            {
                ErrorHandler.HandleError(Error.E_ATTACH_PROJECT);
            }

            try
            {
                // The current groups are dropped before the file is read, so a failed load leaves
                // the project with no groups, or only some of them.
                Groups.Clear();
                // Refilling restarts the color sequence, so a loaded project gets the same group
                // colors each time it is opened.
                m_ColorQueue.Refill();

                string rootFolder = System.IO.Path.GetDirectoryName(fileName);

                List<string> sections = new List<string>();
                // search for groups
                sections = ds.GetList(Constants.Project + Constants.Groups);
                foreach (string section in sections)
                {
                    // The group ID is the section name after its first five characters; a name
                    // that is too short or not numeric makes the whole load fail.
                    short groupID = short.Parse(section.Substring(5));
                    group = new clsGroup(GetNextColorPair());
                    group.Init(this, groupID);
                    group.Load(ds, rootFolder);

                    Groups.Add(group);
                    WireGroupEvents(group);
                }

                // Read after all groups are in the list, because a group reference looks up its
                // group by ID among them.
                Reference.Load(ds, rootFolder);

                ds.Detach();
                mChanged = false;
                mNew = false;
                Name = fileName;
            }
            catch
            {
                resumeNoError = false;
            }
            finally
            {
                if (!resumeNoError)
                {
                    ErrorHandler.HandleError(Error.E_LOAD_PROJECT);
                }
            }
        }

        #endregion Methodes

        #region project manipulation

        /// <summary>
        /// Creates new group object and adds to this project.
        /// </summary>
        /// <returns>created group.</returns>
        public clsGroup NewGroup()
        {
            // The new group is not added to Groups; the caller must pass it to AddGroup to include
            // it in the project and connect its events.
            clsGroup group = new clsGroup(GetNextColorPair());
            try
            {
                // The ID is only free among the groups already in the list, so two groups made
                // with NewGroup before either is added get the same ID.
                group.Init(this, GetFreeID());
                group.Visible = true;
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }

            return group;
        }

        /// <summary>
        /// Gets group with given id from list of groups,
        /// if not found null is returned.
        /// </summary>
        /// <param name="id">id of group.</param>
        /// <returns>the found group or null</returns>
        public clsGroup GetGroupByID(short id)
        {
            clsGroup result = null;

            foreach (clsGroup gr in Groups)
            {
                // No break, so if IDs repeat, the last matching group wins.
                if (gr.ID == id) result = gr;
            }

            return result;
        }

        /// <summary>
        /// Adds group to group list.
        /// </summary>
        /// <param name="group">the group to add to the group list.</param>
        public void AddGroup(clsGroup group)
        {
            try
            {
                Groups.Add(group);
                WireGroupEvents(group);
                this.Changed = true;
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }
        }

        /// <summary>
        /// Removes group from group list.
        /// </summary>
        /// <param name="group">the group to remove from list.</param>
        public void RemoveGroup(clsGroup group)
        {
            try
            {
                // The group's events stay connected to this project after it is removed.
                Groups.Remove(group);
                this.Changed = true;
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }
        }

        /// <summary>
        /// Finds group with given group name.
        /// </summary>
        /// <param name="groupName">name of group to find.</param>
        /// <returns>found group.</returns>
        public clsGroup FindGroup(string groupName)
        {
            clsGroup result = null;

            foreach (clsGroup gr in Groups)
            {
                // Without a break, duplicate names give the last match; null is returned when none
                // match.
                if (gr.Name == groupName) result = gr;
            }

            return result;
        }

        #endregion project manipulation

        #region flags

        /// <summary>
        /// Resets all group flags. Method recursively calls all lower group flags and file flags.
        /// </summary>
        public void ResetAllFlags()
        {
            foreach (clsGroup gr in Groups)
            {
                gr.ResetAllFlags();
            }
        }

        /// <summary>
        /// Resets calculated values and statistics flags of all groups.
        /// </summary>
        public void ResetGroupFlags()
        {
            foreach (clsGroup gr in Groups)
            {
                gr.ClearValuesCalculated();
                gr.ClearStatisticsCalculated();
            }
        }

        #endregion flags

        #region calculation stuff

        #region methodes

        /// <summary>
        /// Gets gets maximum filename lenght (used for report).
        /// </summary>
        /// <returns></returns>
        public int MaxFilenameLength()
        {
            int max = 0;
            foreach (clsGroup gr in Groups)
            {
                // Calls MaxFilenameLength twice for each group that sets a new maximum.
                if (gr.MaxFilenameLength() > max) max = gr.MaxFilenameLength();
            }
            return max;
        }

        /// <summary>
        /// Maximum channels in project.
        /// </summary>
        /// <param name="visible">only visible groups?</param>
        public short MaxChannels(bool visible = true)
        {
            short result = 0;

            foreach (clsGroup gr in Groups)
            {
                // With visible set to false, hidden groups count as well.
                if (gr.Visible || visible == false)
                {
                    short max = gr.MaxChannels();
                    if (max > result) result = max;
                }
            }

            return result;
        }

        /// <summary>
        /// Maximum channels in project.
        /// </summary>
        /// <param name="param">param to check.</param>
        /// <param name="visible">only visible groups?</param>
        public short MaxChannels(ParamType param, bool visible = true)
        {
            short result = 0;

            foreach (clsGroup gr in Groups)
            {
                if (gr.Visible || visible == false)
                {
                    short max = gr.MaxChannels(param);
                    if (max > result) result = max;
                }
            }

            return result;
        }

        /// <summary>
        /// Maximum sample rate of all files in project. returns 22050 if no files.
        /// </summary>
        public int MaxSampleRate()
        {
            // The 22050 floor means a higher rate is returned only when a file actually has one.
            int result = 22050;

            foreach (clsGroup gr in Groups)
            {
                result = Math.Max(gr.MaxSampleRate(), result);
            }

            return result;
        }

        #endregion methodes

        /// <summary>
        /// Calculates free group id.
        /// </summary>
        /// <returns></returns>
        private short GetFreeID()
        {
            short freeID = 0;
            bool finished = false;

            while (!finished)
            {
                // Starts at 1 and takes the smallest ID not in use; for IDs {1, 2, 4} it returns
                // 3.
                freeID++;
                finished = true;

                foreach (clsGroup gr in Groups)
                {
                    if (gr.ID == freeID) finished = false;
                }
            }

            return freeID;
        }

        /// <summary>
        /// Gets next two colors from color queue.
        /// </summary>
        private Color[] GetNextColorPair()
        {
            Color[] mColor = new Color[2];
            for (int i = 0; i < 2; i++)
            {
                // A group takes two colors; the queue is refilled whenever it runs empty, even
                // halfway through a pair.
                if (m_ColorQueue.Count == 0) m_ColorQueue.Refill();
                mColor[i] = m_ColorQueue.Dequeue();
            }

            return mColor;
        }

        private Image GetImage()
        {
            Bitmap image = new Bitmap(16, 16);

            try
            {
                using (Graphics gr = Graphics.FromImage(image))
                {
                    Brush brush = Brushes.White;
                    RectangleF rec = new RectangleF(0, 0, image.Width, image.Height);

                    gr.FillRectangle(brush, rec);
                }
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }

            return image;
        }

        internal void MoveGroupUp(clsGroup group)
        {
            int i = Groups.IndexOf(group);
            if (i > 0)
            {
                // Reversing two items swaps the group with the one before it; at index 0 nothing
                // changes.
                Groups.Reverse(i - 1, 2);
            }
        }

        internal void MoveGroupDown(clsGroup group)
        {
            int i = Groups.IndexOf(group);
            // When the group is not found, IndexOf returns -1 and Reverse(-1, 2) throws.
            if (i < Groups.Count - 1)
            {
                Groups.Reverse(i, 2);
            }
        }

        public List<clsParams> GetCheckedFiles()
        {
            List<clsParams> result = new List<clsParams>();

            foreach (clsGroup gr in Groups)
            {
                // Collects every visible file, whether or not its group is visible.
                foreach (clsParams par in gr)
                {
                    if (par.Visible)
                        result.Add(par);
                }
            }

            return result;
        }

        /// <summary>
        /// Calculates all visible files with given parameter.
        /// </summary>
        /// <param name="param">parameter to calculate.</param>
        /// <param name="bandWidth">band width that should be calculated.</param>
        public void Calculate(ParamType param, BandWidthType bandWidth)
        {
            bool acquired = false;
            try
            {
                // if there are calculations in progess cancel them first
                if (Busy) Cancel();

                // wait for last calculation to finish		
                semMultipleCalc.WaitOne();
                acquired = true;

                // if reference group is a file or group recalculate reference group
                if (Reference.ReferenceType == clsReference.RefType.REF_FILE || Reference.ReferenceType == clsReference.RefType.REF_GROUP)
                    Reference.Calculate(param, bandWidth);

                // set outstanding calculations to zero
                mOutstanding = 0;
                // set calculating flag to indicate working
                mWorking = true;

                // start new calculation

                if (Groups.Count > 0)
                {
                    // A group is counted before its worker starts, so a quick completion cannot
                    // bring the count to zero while later groups are still being started.
                    foreach (clsGroup gr in Groups)
                    {
                        Interlocked.Increment(ref mOutstanding);
                        gr.StartCalcWorker(param, bandWidth);
                    }
                }
                else
                {
                    // no group to calculate
                    // abort calculation
                    clsGroup_calcWorkerCompleted(this, new RunWorkerCompletedEventArgs(null, null, false));
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
                // count the failed start as done, so the permit is given back once nothing is left running
                if (acquired)
                    clsGroup_calcWorkerCompleted(this, new RunWorkerCompletedEventArgs(null, null, false));
            }
        }

        /// <summary>
        /// Cancel all running calculation (recursively calls group - file - calc job cancel).
        /// </summary>
        public void Cancel()
        {
            try
            {
                // request cancle from all running background workers
                foreach (clsGroup gr in Groups)
                    gr.Cancel();

                // wait until groups and lower levels are ready with cancelling all calculations
                while (Busy)
                {
                    // wait some time
                    Thread.Sleep(100);

                    // let windows do some update on GUI
                    Application.DoEvents();
                }
            }
            catch (Exception e) { ExceptionHandler.HandleException(e); }
        }

        /// <summary>
        /// Wires events of group.
        /// </summary>
        /// <param name="group">group to wire.</param>
        private void WireGroupEvents(clsGroup group)
        {
            group.Completed += clsGroup_calcWorkerCompleted;
            group.Progress += this.clsGroup_calcWorkerProgressChanged;
        }

        /// <summary>
        /// Internal event handler to receive calculation complete event of
        /// groups.
        /// </summary>
        /// <param name="sender">sender of event</param>
        /// <param name="e">event args.</param>
        private void clsGroup_calcWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                lock (syncObjDone)
                {
                    Interlocked.Decrement(ref mOutstanding);
                    // Reaching zero raises Completed before Busy is cleared, so a Completed
                    // handler still sees the project as busy.
                    if (Interlocked.Read(ref mOutstanding) <= 0)
                    {
                        Completed(this, new RunWorkerCompletedEventArgs(null, null, false));
                        // request overall complete for project
                        mWorking = false;
                        // Released only here, so a run finishes only when every started group has
                        // reported completion.
                        semMultipleCalc.Release();
                    }
                    else if (mOutstanding < 0)
                    {
                        // some error mOutstanding is smaller than zero
                        throw new IndexOutOfRangeException("Some thread seems to crash...");
                    }
                }
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        /// <summary>
        /// Internal event handler to receive calculation progress changed event of
        /// groups and to report overall calculation progress.
        /// </summary>
        /// <param name="sender">sender of event</param>
        /// <param name="e">event args.</param>
        private void clsGroup_calcWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                lock (syncObjProgress)
                {
                    int progValue = 0;
                    // Gives the mean progress of all groups; for group values 100, 50 and 0 it
                    // reports 50.
                    foreach (clsGroup gr in Groups)
                    {
                        progValue += gr.CalcProgress;
                    }
                    // Division by zero would throw if there were no groups; the exception is
                    // caught by the handler.
                    progValue /= GroupCount;

                    Progress(this, new ProgressChangedEventArgs(progValue, null));
                }
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        #endregion calculation stuff

        #region ClassDisposition
        /// <summary>
        /// Dispose of object.
        /// </summary>
        /// <param name="disposing">Flag to determine if disposition is already running.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.IsDisposed) // only dispose once!
            {
                if (disposing)
                {
                    Groups.Clear();
                    semMultipleCalc.Dispose();
                    //get rid of managed resources
                }

                // Runs for finalizer calls too, without disposing the semaphore.
                Groups = null;
            }
            // Set outside the check, so repeated calls are harmless.
            mDisposed = true;
        }

        /// <summary>
        /// Method to free resources of object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public IEnumerator GetEnumerator()
        {
            return this.Groups.GetEnumerator();
        }

        #endregion ClassDisposition
    }
}
