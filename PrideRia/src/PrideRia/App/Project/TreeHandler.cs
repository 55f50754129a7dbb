/*
 * Keeps a two-level WinForms tree in step with a project: top-level nodes are groups and their
 * children are files, and each node's Tag holds the clsGroup or clsParams it shows. FillTree
 * rebuilds every node and the image list from project.Groups. The form's selection, check,
 * double-click and drag events come through here and read those Tags back. ItemDrag starts a drag
 * of file names from inside the tree and sets isSelfDrag, so DragDrop, which runs during that
 * drag, leaves rebuilding to ItemDrag. Most handlers pass exceptions to ExceptionHandler.
 */
using PrideRia.Services;
using PrideRia.Domain;
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace PrideRia.App.Project
{
	public class TreeHandler
	{
		private TreeView tree;
		private ContextMenuStrip shortMenu;
		private ContextMenuStrip groupMenu;
		private ContextMenuStrip fileMenu;
		/// <summary>
		/// True only while tree.DoDragDrop in ItemDrag is running; DragDrop reads it to skip adding
		/// or rebuilding nodes that ItemDrag still walks afterwards.
		/// </summary>
		private bool isSelfDrag = false;
		private clsGroup selectedGroup;
		private clsParams selectedFile;

		public TreeHandler(TreeView tree, ContextMenuStrip shortMenu, ContextMenuStrip groupMenu, ContextMenuStrip fileMenu)
		{
			this.tree = tree;
			this.shortMenu = shortMenu;
			this.groupMenu = groupMenu;
			this.fileMenu = fileMenu;
		}

		public clsGroup Group
		{
			get { return selectedGroup; }
		}

		private void SetGroup(clsGroup value)
		{
			selectedGroup = value;
		}

		public clsParams File
		{
			get { return selectedFile; }
		}

		private void SetFile(clsParams value)
		{
			selectedFile = value;
		}


		/// <summary>
		/// Picks the context menu by node level: none when nothing is selected, the group menu for
		/// level 0, and the file menu for level 1, where the group comes from the parent node.
		/// </summary>
		public void CheckSelection()
		{
			try
			{
				if (tree.SelectedNode == null)
				{
					// No selection - use short menu

					SetGroup(null);
					SetFile(null);
					tree.ContextMenuStrip = shortMenu;
				}
				else if (tree.SelectedNode.Level == 0)
				{
					// A group node -- use group menu

					SetGroup((clsGroup)tree.SelectedNode.Tag);
					SetFile(null);
					tree.ContextMenuStrip = groupMenu;
				}
				else
				{
					// A file node -- use file menu

					SetGroup((clsGroup)tree.SelectedNode.Parent.Tag);
					SetFile((clsParams)tree.SelectedNode.Tag);
					tree.ContextMenuStrip = fileMenu;
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

		/// <summary>
		/// The selected node's Tag is also set to null, so that node no longer maps back to its
		/// group or file until FillTree runs.
		/// </summary>
		public void ClearSelection()
		{
			SetGroup(null);
			SetFile(null);
			if (tree.SelectedNode != null)
			{
				tree.SelectedNode.Tag = null;
				tree.SelectedNode = null;
			}
		}

		/// <summary>
		/// Only changes made by mouse or keyboard are applied, so Checked values set in code, as in
		/// AddGroupNode and AddFileNodes, do not write back into the model. Only a group change
		/// sets project.Changed; a file change shows only in the return value.
		/// </summary>
		public bool AfterCheck(clsProject project, TreeViewEventArgs e)
		{
			bool changed = false;
			try
			{
				if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
				{
					tree.Enabled = false;
					if (e.Node.Level == 0)
					{
						clsGroup Group = (clsGroup)e.Node.Tag;
						Group.Visible = e.Node.Checked;
						project.Changed = true;
						changed = true;
					}
					else
					{
						clsParams File = (clsParams)e.Node.Tag;
						File.Visible = e.Node.Checked;
						changed = true;
					}
					tree.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
			return changed;
		}

		public void DragEnter(DragEventArgs e)
		{
			try
			{
				e.Effect = DragDropEffects.None;

				if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
					// Any one name with a valid extension sets an effect, and later names cannot
					// reset it to None.
					foreach (string fileName in fileNames)
					{
						if (PathUtil.HasValidExtension(fileName))
						{
							// KeyState 9 is the left button (1) plus Ctrl (8); any other key
							// state, such as left button alone, gives Move.
							if (e.KeyState == 9) // CTRL + Left mouse key
							{
								e.Effect = DragDropEffects.Copy;
							}
							else
							{
								e.Effect = DragDropEffects.Move;
							}
						}
					}

					// e.X and e.Y are screen coordinates. The group under the cursor is expanded
					// and selected so the user sees where the files will land.
					if (e.Effect != DragDropEffects.None && IsTreeNodeAtCursor(e.X, e.Y))
					{
						TreeNode node = GetGroupNodeAtCursor(e.X, e.Y);
						node.Expand();
						tree.SelectedNode = node;
						tree.Focus();
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

		public bool DragDrop(clsProject project, DragEventArgs e)
		{
			try
			{
				project.Cancel();
				clsGroup Group = GetGroupAtCursor(e.X, e.Y);
				// Dropping below the last node, where no node is hit, creates a new group for the
				// files.
				if (Group == null)
				{
					Group = project.NewGroup();
					project.AddGroup(Group);
					// During a drag from inside the tree no node is added here; ItemDrag rebuilds
					// the whole tree after DoDragDrop returns.
					if (!isSelfDrag)
					{
						AddGroupNode(Group);
					}
				}

				string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
				foreach (string fileName in fileNames)
				{
					if (PathUtil.HasValidExtension(fileName))
					{
						Group.Add(fileName, false);
					}
				}

				if (!isSelfDrag)
				{
					FillTree(project);
					ExpandGroup(Group);
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
			return true;
		}

		/// <summary>
		/// Selects the group under the cursor and scrolls near the edges. With ItemHeight 16 and a
		/// client height of 200, Y below 16 reveals the previous sibling or the parent, and Y above
		/// 184 reveals the next sibling and the next group.
		/// </summary>
		internal void AutoScrollOnDrag(DragEventArgs e)
		{
			try
			{
				Point point = tree.PointToClient(new Point(e.X, e.Y));
				TreeNode node = tree.GetNodeAt(point);
				if (node != null)
				{
					tree.SelectedNode = node.Level > 0 ? node.Parent : node;

					if (point.Y < tree.ItemHeight)
					{
						if (node.Index > 0)
						{
							node.PrevNode.EnsureVisible();
						}
						else if (node.Level > 0)
						{
							node.Parent.EnsureVisible();
						}
					}
					else if (point.Y > tree.ClientSize.Height - tree.ItemHeight)
					{
						if (node.NextNode != null)
						{
							node.NextNode.EnsureVisible();
						}
						if (node.Level > 0 && node.Parent.NextNode != null)
						{
							node.Parent.NextNode.EnsureVisible();
						}
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

		/// <summary>
		/// Only a left-button drag starts. A group node drags all its files and a file node drags
		/// its one file.
		/// </summary>
		public bool ItemDrag(clsProject project, ItemDragEventArgs e)
		{
			bool itemDragged = false;
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					project.Cancel();
					StringCollection fileNames = new StringCollection();
					TreeNode selectedNode = (TreeNode)e.Item;

					if (selectedNode.Level == 0)
					{
						clsGroup Group = (clsGroup)selectedNode.Tag;
						foreach (clsParams File in Group)
						{
							fileNames.Add(File.FileName);
						}
					}
					else
					{
						fileNames.Add(((clsParams)selectedNode.Tag).FileName);
					}

					DataObject data = new DataObject();
					data.SetFileDropList(fileNames);
					isSelfDrag = true;

					// DoDragDrop blocks until the drop ends, so DragDrop runs in between while
					// isSelfDrag is true.
					DragDropEffects result = tree.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
					isSelfDrag = false;
					// On Move the target group already holds the files, so they are removed from
					// the source. A dragged group stays in place with its files removed.
					if (result == DragDropEffects.Move)
					{
						if (selectedNode.Level == 0)
						{
							clsGroup Group = (clsGroup)selectedNode.Tag;
							foreach (TreeNode node in selectedNode.Nodes)
							{
								Group.Remove((clsParams)node.Tag);
							}
						}
						else
						{
							clsGroup Group = (clsGroup)selectedNode.Parent.Tag;
							Group.Remove((clsParams)selectedNode.Tag);
						}
					}
					// The node selected when the drag ends is the drop target picked in DragEnter
					// or AutoScrollOnDrag, so its group is expanded again after the rebuild.
					clsGroup selGroup = null;
					if (tree.SelectedNode != null)
					{
						selGroup = (clsGroup)tree.SelectedNode.Tag;
					}
					FillTree(project);
					if (selGroup != null)
					{
						ExpandGroup(selGroup);
					}
					itemDragged = true;
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
			return itemDragged;
		}

		internal void SelectNodeOnRightClick(TreeNodeMouseClickEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				tree.SelectedNode = e.Node;
			}
		}

		/// <summary>
		/// Only file nodes react, by calling Show on their clsParams; group nodes ignore
		/// double-clicks.
		/// </summary>
		public void NodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
		{
			try
			{
				if (e.Node.Level != 0)
				{
					clsParams File = (clsParams)e.Node.Tag;
					File.Show();
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

		/// <summary>
		/// x and y are screen coordinates, as in DragEventArgs; they are converted to tree client
		/// coordinates before the hit test.
		/// </summary>
		public TreeNode GetTreeNodeAtCursor(int x, int y)
		{
			Point point = tree.PointToClient(new Point(x, y));
			return tree.GetNodeAt(point);
		}

		public bool IsTreeNodeAtCursor(int x, int y)
		{
			return GetTreeNodeAtCursor(x, y) != null;
		}

		/// <summary>
		/// A file node is mapped to its parent group node; the result is null when no node is under
		/// the cursor.
		/// </summary>
		public TreeNode GetGroupNodeAtCursor(int X, int Y)
		{
			TreeNode node = GetTreeNodeAtCursor(X, Y);
			if (node != null && node.Level != 0)
			{
				node = node.Parent;
			}

			return node;
		}

		public clsGroup GetGroupAtCursor(int X, int Y)
		{
			TreeNode node = GetGroupNodeAtCursor(X, Y);
			if (node == null)
			{
				return null;
			}

			return (clsGroup)node.Tag;
		}

		/// <summary>
		/// Scans only top-level nodes and compares Tags with Equals; returns null for a null group
		/// or when no node matches.
		/// </summary>
		public TreeNode GetGroupNode(clsGroup group)
		{
			TreeNode result = null;

			if (group != null)
			{
				foreach (TreeNode node in tree.Nodes)
				{
					if (group.Equals((clsGroup)node.Tag))
					{
						result = node;
						break;
					}
				}
			}
			return result;
		}

		public void ExpandGroup(clsGroup group)
		{
			try
			{
				TreeNode node = GetGroupNode(group);
				if (node != null)
				{
					node.Expand();
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

		public TreeNode GetFileNode(clsGroup group, clsParams file)
		{
			TreeNode result;

			TreeNode groupNode = GetGroupNode(group);
			result = null;

			if (group != null && file != null)
			{
				foreach (TreeNode node in groupNode.Nodes)
				{
					if (file.Equals((clsParams)node.Tag))
					{
						result = node;
						break;
					}
				}
			}

			return result;
		}

		public clsGroup GetSelectedGroup()
		{
			clsGroup Group = null;
			if (tree.SelectedNode != null)
			{
				if (tree.SelectedNode.Level == 0)
				{
					Group = (clsGroup)tree.SelectedNode.Tag;
				}
				else
				{
					Group = (clsGroup)tree.SelectedNode.Parent.Tag;
				}
			}

			return Group;
		}

		public clsParams GetSelectedFile()
		{
			clsParams File = null;
			if (tree.SelectedNode != null && tree.SelectedNode.Level == 1)
			{
				File = (clsParams)tree.SelectedNode.Tag;
			}

			return File;
		}

		/// <summary>
		/// Compares FileName with ==, which is exact and case-sensitive, and selects the node of
		/// the first match. It returns without selecting anything if that file has no node.
		/// </summary>
		internal void SelectFileByName(clsGroup group, string fileName)
		{
			ExpandGroup(group);

			foreach (clsParams File in group)
			{
				if (File.FileName == fileName)
				{
					TreeNode fileNode = GetFileNode(group, File);
					if (fileNode == null)
					{
						break;
					}

					tree.SelectedNode = fileNode;
					return;
				}
			}
		}

		/// <summary>
		/// Matches Tags by reference, unlike GetFileNode, which uses Equals, and stops at the first
		/// match across all groups.
		/// </summary>
		internal void SelectFileNode(clsParams param)
		{
			bool fileFound = false;

			foreach (TreeNode groupNode in tree.Nodes)
			{
				foreach (TreeNode fileNode in groupNode.Nodes)
				{
					if (fileNode.Tag == param)
					{
						ExpandGroup((clsGroup)groupNode.Tag);
						tree.SelectedNode = fileNode;
						fileFound = true;
						break;
					}
				}

				if (fileFound)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Image index 0 is a blank white image; each group then adds its own image keyed by its
		/// ID. BeginUpdate holds off redrawing until all nodes are added.
		/// </summary>
		public void FillTree(clsProject project)
		{
			try
			{
				tree.BeginUpdate();
				tree.Nodes.Clear();
				tree.ImageList.Images.Clear();
				tree.ImageList.Images.Add(CreateEmptyImage());
				foreach (clsGroup Group in project.Groups)
				{
					AddGroupNode(Group);
				}

				tree.EndUpdate();
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}
		}

		public void AddGroupNode(clsGroup group)
		{
			TreeNode groupNode = new TreeNode(group.Name);
			// The node Name and image key are both the group ID, so each group's colour image is
			// looked up by that key.
			groupNode.Name = group.ID.ToString();
			groupNode.Tag = group;
			if (group.Visible)
			{
				groupNode.Checked = true;
			}

			tree.Nodes.Add(groupNode);
			string sKey = group.ID.ToString();
			tree.ImageList.Images.Add(sKey, group.ColorImage);
			groupNode.ImageKey = sKey;
			groupNode.SelectedImageKey = sKey;
			AddFileNodes(group, groupNode);
			// Each added group is selected in turn, so after FillTree the last group ends up
			// selected.
			tree.SelectedNode = groupNode;

			if (group.IsExpanded)
			{
				groupNode.Expand();
			}
		}

		public void AddFileNodes(clsGroup group, TreeNode groupNode)
		{
			foreach (clsParams File in group)
			{
				// The node text drops the folder and the extension, so a file named
				// C:\data\run1.dat is shown as run1.
				string fileTag = System.IO.Path.GetFileNameWithoutExtension(File.FileName);
				TreeNode fileNode = new TreeNode(fileTag);
				fileNode.Name = fileTag;
				fileNode.Tag = File;
				fileNode.Checked = File.Visible;
				groupNode.Nodes.Add(fileNode);
			}
		}

		/// <summary>
		/// Builds a 16 by 16 bitmap filled white; the bitmap is returned even if the fill throws.
		/// </summary>
		private Image CreateEmptyImage()
		{
			Bitmap result = new Bitmap(16, 16);
			try
			{
				using (Graphics gfx = Graphics.FromImage(result))
				using (SolidBrush brush = new SolidBrush(Color.White))
				{
					gfx.FillRectangle(brush, 0, 0, result.Width, result.Height);
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler.HandleException(ex);
			}

			return result;
		}

	}
}
