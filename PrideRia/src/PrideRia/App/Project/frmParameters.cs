/*
 * Shows one clsProject as a tree of file groups, with the selected acoustic parameter for those
 * files shown either in a table or in a graph. The constructor creates the project and subscribes
 * to its Progress and Completed events. It then connects the tree handler and the two presenters
 * and fills the tree. Structural edits go through ProjectChanged: it refills the tree, updates the
 * title and calls Calculate, which hands the parameter and band width to project.Calculate. The
 * Completed event then refreshes whichever view is visible. Many edits call project.Cancel before
 * changing the project, and closing sets a flag so that late completions are ignored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PrideRia.Domain;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.Services;

namespace PrideRia.App.Project
{
    /// <summary>
    /// The project window: the groups of files of one clsProject in a tree, and the chosen
    /// parameter of their files and groups in a table or a graph.
    /// </summary>
    public partial class frmParameters : Form
    {
        /// <summary>
        /// Selects which of the grid and the graph control is visible; SetViewMode keeps visibility
        /// and the two menu checkmarks consistent with it.
        /// </summary>
        public enum ViewMode
        {
            TABLE,
            GRAPH
        }

        private clsProject project;
        private TreeHandler treeHandler;
        private GraphGridPresenter gridPresenter;
        private GraphPresenter graphPresenter;
        private GraphProps graphProps;
        /// <summary>
        /// The constructor still calls SetViewMode(TABLE), because this initial value alone does
        /// not set the controls or the menu checks.
        /// </summary>
        private ViewMode viewMode = ViewMode.TABLE;
        /// <summary>
        /// Channels 0 and 1 are passed to both presenters on every refresh; nothing in this window
        /// changes the list.
        /// </summary>
        private List<short> channels = new List<short> { 0, 1 };
        /// <summary>
        /// Set in OnFormClosing and read through IsClosing, so OnCalculationCompleted can skip
        /// refreshing a window that is going away.
        /// </summary>
        private bool closing;

        public frmParameters(string projectName)
        {
            InitializeComponent();
            project = new clsProject();
            project.Name = projectName;
            // The handlers are attached before any call to Calculate, so the first calculation
            // already reports progress and completion.
            project.Progress += OnCalculationProgress;
            project.Completed += OnCalculationCompleted;
            graphProps = new GraphProps();
            treeHandler = new TreeHandler(projectTree, shortMenu, groupMenu, fileMenu);
            gridPresenter = new GraphGridPresenter(grid);
            graphPresenter = new GraphPresenter(graph);
            // The tree is filled before SetViewMode, because RefreshView reads the selected group
            // and file from the tree.
            treeHandler.FillTree(project);
            SetViewMode(ViewMode.TABLE);
            UpdateTitle();
        }

        public clsProject Project
        {
            get { return project; }
        }

        /// <summary>The handler runs once the window is shown (the start-up's make-visible step).</summary>
        public void AddCompletedHandler(EventHandler handler)
        {
            // Subscribes the caller's handler to the form's Shown event, so it runs after the
            // window first appears rather than immediately.
            Shown += handler;
        }

        public void LoadProject(string fileName)
        {
            try
            {
                // Any running calculation is cancelled before the project's contents are replaced
                // by the loaded file.
                project.Cancel();
                project.LoadProject(fileName);
                // Passing null refills the tree without expanding a particular group.
                ProjectChanged(null);
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        /// <summary>Adds the files to the selected group, or to the first one.</summary>
        public void AddFilesToProject(string[] fileNames)
        {
            try
            {
                clsGroup group = treeHandler.GetSelectedGroup();
                // With no selection the first group is used; if the project has no groups, group
                // stays null and AddFiles creates an unnamed group.
                if (group == null && project.GroupCount > 0)
                    group = project.Groups[0];
                AddFiles(group, fileNames);
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        /// <summary>Adds the files to the group of that name, made first when the project has none.</summary>
        public void AddFilesToGroup(string groupName, List<string> fileNames)
        {
            try
            {
                // A null, empty or whitespace group name falls back to the selected-or-first-group
                // rule of AddFilesToProject.
                if (string.IsNullOrWhiteSpace(groupName))
                {
                    AddFilesToProject(fileNames.ToArray());
                    return;
                }
                // The group is looked up by name first, so repeated calls with the same name add
                // to one group instead of creating duplicates.
                AddFiles(project.FindGroup(groupName) ?? NewGroup(groupName), fileNames.ToArray());
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        public string GetProjectName()
        {
            return project.Name;
        }

        public bool IsClosing()
        {
            // A disposed form also counts as closing, which covers the case where OnFormClosing
            // never ran.
            return closing || IsDisposed;
        }

        public void SetViewMode(ViewMode mode)
        {
            viewMode = mode;
            grid.Visible = mode == ViewMode.TABLE;
            graph.Visible = mode == ViewMode.GRAPH;
            tableViewItem.Checked = mode == ViewMode.TABLE;
            graphViewItem.Checked = mode == ViewMode.GRAPH;
            RefreshView();
        }

        private clsGroup NewGroup(string groupName)
        {
            clsGroup group = project.NewGroup();
            // With a null name the group keeps whatever name project.NewGroup gave it.
            if (groupName != null)
                group.Name = groupName;
            project.AddGroup(group);
            return group;
        }

        private void AddFiles(clsGroup group, string[] fileNames)
        {
            // Cancelled before the group's file list changes, so a running calculation does not
            // keep working on the old set.
            project.Cancel();
            if (group == null)
                group = NewGroup(null);
            foreach (string fileName in fileNames)
                group.Add(fileName, true);
            // The group that received the files is expanded after the tree is rebuilt.
            ProjectChanged(group);
        }

        /// <summary>Shows the project's groups again and calculates the parameter for them.</summary>
        private void ProjectChanged(clsGroup expand)
        {
            treeHandler.FillTree(project);
            if (expand != null)
                treeHandler.ExpandGroup(expand);
            UpdateTitle();
            // Calculate runs last, after the tree and title show the new state; the views are
            // redrawn from the completion event, not from this method.
            Calculate();
        }

        private void UpdateTitle()
        {
            // Only the file name part is shown; for example, a project named "projects\hall.prj"
            // gives the title "hall".
            Text = System.IO.Path.GetFileNameWithoutExtension(project.Name);
        }

        private BandWidthType GetBandWidth()
        {
            // Frequency-independent parameters use Allpass; all others use full octaves or third
            // octaves according to the Octaves setting.
            if (ParamSupport.IsFrequencyIndependent(graphProps.Param))
                return BandWidthType.Allpass;
            return graphProps.Octaves ? BandWidthType.FullOctave : BandWidthType.ThirdOctave;
        }

        private void Calculate()
        {
            // When no parameter is chosen, nothing is calculated and the current view is only
            // redrawn.
            if (graphProps.Param == ParamType.PAR_NONE)
            {
                RefreshView();
                return;
            }
            // The progress bar is reset and the status shows the long name of the parameter before
            // the calculation starts.
            progressBar.Value = 0;
            statusLabel.Text = ParamSupport.GetParamTextLong(graphProps.Param);
            project.Calculate(graphProps.Param, GetBandWidth());
        }

        private void RefreshView()
        {
            try
            {
                // Both presenters get the selected group and, as reference, the selected file,
                // even though only the active view is drawn below.
                gridPresenter.SetSelectedGroup(treeHandler.GetSelectedGroup());
                gridPresenter.SetReferenceParams(treeHandler.GetSelectedFile());
                graphPresenter.SetSelectedGroup(treeHandler.GetSelectedGroup());
                graphPresenter.SetReferenceParams(treeHandler.GetSelectedFile());
                // Only the visible control is filled; switching modes goes through SetViewMode,
                // which redraws the newly shown view.
                if (viewMode == ViewMode.TABLE)
                    gridPresenter.FillGrid(project, channels, graphProps);
                else
                    graphPresenter.Draw(project, channels, graphProps);
            }
            catch (Exception ex) { ExceptionHandler.HandleException(ex); }
        }

        private void OnCalculationProgress(object sender, ProgressChangedEventArgs e)
        {
            // If the event arrives off the UI thread, it is re-posted to the UI thread with
            // BeginInvoke before any control is touched.
            if (InvokeRequired)
                BeginInvoke(new Action(() => OnCalculationProgress(sender, e)));
            else
                progressBar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
        }

        private void OnCalculationCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (InvokeRequired)
                BeginInvoke(new Action(() => OnCalculationCompleted(sender, e)));
            else if (!IsClosing())
                RefreshView();
        }

        #region Menu handlers

        private void OnOpenProject(object sender, EventArgs e)
        {
            string fileName = project.SelectProject();
            // Loading is skipped when SelectProject returns an empty string.
            if (fileName != string.Empty)
                LoadProject(fileName);
        }

        private void OnSaveProject(object sender, EventArgs e)
        {
            // A new project goes through Save, while an existing one is written back under its
            // current name; the title is updated afterwards because the name may have changed.
            if (project.IsNew)
                project.Save();
            else
                project.SaveProject(project.Name);
            UpdateTitle();
        }

        private void OnSaveProjectAs(object sender, EventArgs e)
        {
            project.Save();
            UpdateTitle();
        }

        private void OnAddFiles(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                AddFilesToProject(openFileDialog.FileNames);
        }

        private void OnNewGroup(object sender, EventArgs e)
        {
            // The group is created but only added to the project when the properties dialog
            // returns OK; on cancel it is dropped.
            clsGroup group = project.NewGroup();
            if (group.ShowProperties(this) == DialogResult.OK)
            {
                project.AddGroup(group);
                ProjectChanged(group);
            }
        }

        private void OnGroupSettings(object sender, EventArgs e)
        {
            clsGroup group = treeHandler.GetSelectedGroup();
            if (group != null && group.ShowProperties(this) == DialogResult.OK)
                ProjectChanged(group);
        }

        private void OnGroupFiles(object sender, EventArgs e)
        {
            clsGroup group = treeHandler.GetSelectedGroup();
            project.Cancel();
            // With no group selected, the dialog is opened with group ID 1.
            using (GroupFilesForm dialog = new GroupFilesForm(project, group != null ? group.ID : (short)1))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ProjectChanged(group);
            }
        }

        private void OnRemoveGroup(object sender, EventArgs e)
        {
            clsGroup group = treeHandler.GetSelectedGroup();
            if (group != null)
            {
                project.Cancel();
                project.RemoveGroup(group);
                ProjectChanged(null);
            }
        }

        private void OnMoveGroupUp(object sender, EventArgs e)
        {
            clsGroup group = treeHandler.GetSelectedGroup();
            if (group != null)
            {
                // Reordering groups does not cancel or recalculate; the tree is rebuilt and the
                // existing results are redrawn in the new order.
                project.MoveGroupUp(group);
                treeHandler.FillTree(project);
                RefreshView();
            }
        }

        private void OnMoveGroupDown(object sender, EventArgs e)
        {
            clsGroup group = treeHandler.GetSelectedGroup();
            if (group != null)
            {
                project.MoveGroupDown(group);
                treeHandler.FillTree(project);
                RefreshView();
            }
        }

        private void OnReference(object sender, EventArgs e)
        {
            project.Cancel();
            // The calculation is cancelled before the reference dialog opens and is restarted only
            // if the dialog returns OK.
            using (ReferenceForm dialog = new ReferenceForm(project))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Calculate();
            }
        }

        private void OnShowFile(object sender, EventArgs e)
        {
            clsParams file = treeHandler.GetSelectedFile();
            if (file != null)
                file.Show();
        }

        private void OnRemoveFile(object sender, EventArgs e)
        {
            clsGroup group = treeHandler.GetSelectedGroup();
            clsParams file = treeHandler.GetSelectedFile();
            if (group != null && file != null)
            {
                project.Cancel();
                group.Remove(file);
                ProjectChanged(group);
            }
        }

        private void OnMoveFileUp(object sender, EventArgs e)
        {
            clsGroup group = treeHandler.GetSelectedGroup();
            clsParams file = treeHandler.GetSelectedFile();
            if (group != null && file != null)
            {
                group.MoveWaveUp(file);
                treeHandler.FillTree(project);
                // After the tree is rebuilt, the moved file is selected again so the selection
                // follows it.
                treeHandler.SelectFileNode(file);
                RefreshView();
            }
        }

        private void OnMoveFileDown(object sender, EventArgs e)
        {
            clsGroup group = treeHandler.GetSelectedGroup();
            clsParams file = treeHandler.GetSelectedFile();
            if (group != null && file != null)
            {
                group.MoveWaveDown(file);
                treeHandler.FillTree(project);
                treeHandler.SelectFileNode(file);
                RefreshView();
            }
        }

        private void OnTableView(object sender, EventArgs e)
        {
            SetViewMode(ViewMode.TABLE);
        }

        private void OnGraphView(object sender, EventArgs e)
        {
            SetViewMode(ViewMode.GRAPH);
        }

        private void OnGraphSettings(object sender, EventArgs e)
        {
            // The dialog edits a clone, so cancelling it leaves the current settings untouched; on
            // OK the clone replaces them and a new calculation starts.
            GraphProps props = graphProps.Clone();
            using (GraphSettingsForm dialog = new GraphSettingsForm(project, props))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    graphProps = props;
                    Calculate();
                }
            }
        }

        private void OnBatchCalculation(object sender, EventArgs e)
        {
            project.Cancel();
            // The dialog's result is ignored, and this window neither recalculates nor refreshes
            // afterwards.
            using (ParamSelectionForm dialog = new ParamSelectionForm(project))
                dialog.ShowDialog(this);
        }

        private void OnClose(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Tree handlers

        private void OnTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            // The selection is checked before redrawing, because RefreshView reads the selected
            // group and file.
            treeHandler.CheckSelection();
            RefreshView();
        }

        private void OnTreeAfterCheck(object sender, TreeViewEventArgs e)
        {
            // A recalculation starts only when AfterCheck reports true.
            if (treeHandler.AfterCheck(project, e))
                Calculate();
        }

        private void OnTreeNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeHandler.SelectNodeOnRightClick(e);
            treeHandler.CheckSelection();
        }

        private void OnTreeNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeHandler.NodeMouseDoubleClick(e);
        }

        private void OnTreeItemDrag(object sender, ItemDragEventArgs e)
        {
            if (treeHandler.ItemDrag(project, e))
                Calculate();
        }

        private void OnTreeDragEnter(object sender, DragEventArgs e)
        {
            treeHandler.DragEnter(e);
        }

        private void OnTreeDragOver(object sender, DragEventArgs e)
        {
            // The DragEnter logic runs on every drag-over move to update the drop effect, and the
            // tree then scrolls near its edges.
            treeHandler.DragEnter(e);
            treeHandler.AutoScrollOnDrag(e);
        }

        private void OnTreeDragDrop(object sender, DragEventArgs e)
        {
            // A recalculation starts only when DragDrop reports that the drop changed the project.
            if (treeHandler.DragDrop(project, e))
                Calculate();
        }

        #endregion

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag is set before Cancel, so a completion that arrives during or after
            // cancelling skips its refresh.
            closing = true;
            project.Cancel();
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // The application shuts down once no document windows remain open.
            if (AppLifecycle.HasNoOpenDocuments())
                AppLifecycle.Shutdown();
        }
    }
}
