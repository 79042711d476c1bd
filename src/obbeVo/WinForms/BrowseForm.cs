using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using obbeVo.Common;

namespace obbeVo.WinForms
{
	/// <summary>
	/// Dialog for Browsing & Selecting Files and/or Folders
	/// </summary>
	public class BrowseForm : Form
	{

		public enum SelectableType : int { Files = 0, Folders = 1, Both = 2 };

		/// <summary>
		/// Where to start browsing from (some commonly used locations are:
		/// 
		/// "\\Windows\\Start Menu\\Programs"
		/// "\\Program Files"
		/// "\\My Documents"
		/// "\\"
		/// </summary>
		public FilePath RootFolder;

		/// <summary>
		/// These are patterns (e.g. "*.lnk", "abc?.*", ...) used to filter what's shown.
		/// </summary>
		public List<string> VisibleFilePatterns;

		/// <summary>
		/// Files with these extensions are shown in an expanded view
		/// (only if ImagesAsThumbnails is true).
		/// </summary>
		public List<string> ImageExtensions;

		/// <summary>
		/// Files with a matching extension will get an expanded view of small thumbnails.
		/// </summary>
		public bool ImagesAsThumbnails;

		/// <summary>
		/// The user is allowed to select *files* only, *folders* only, or *both*.
		/// </summary>
		public SelectableType Selectable;

		/// <summary>
		/// Sets whether the user is allowed to select the list view.
		/// </summary>
		public bool ListViewAvailable = true;

		/// <summary>
		/// Sets whether the user is allowed to select the detail view.
		/// </summary>
		public bool DetailViewAvailable = true;
		
		/// <summary>
		/// Set this to true if you want the user to be able to select
		/// the small icon view (views correlate 1-to-1 to other flags,
		/// e.g. SmallIconViewAvailable and its corresponding SmallIconView)
		/// </summary>
		public bool SmallIconViewAvailable;
		
		/// <summary>
		/// Set this to true if you want the user to be able to select
		/// the large icon view (views correlate 1-to-1 to other flags,
		/// e.g. LargeIconViewAvailable and its corresponding LargeIconView)
		/// </summary>
		public bool LargeIconViewAvailable;
		
		/// <summary>
		/// The default view to present when the BrowseForm appears to the user.
		/// </summary>
		public View DefaultView = View.List;

		/// <summary>
		/// The current selection (null if nothing is currently seleted)
		/// <para/>Set this to null to deselect any currently selected elements.
		/// </summary>
		public FilePath Selected;

		/// <summary>
		/// Every tree node created by TraverseFolderTree is registered here; AfterSelect,
		/// RefreshFileView and BeforeExpand all index by node and would throw for an unregistered
		/// one.
		/// </summary>
		Dictionary<TreeNode, FilePath> folders = new Dictionary<TreeNode, FilePath>();
		Dictionary<ListViewItem, FilePath> files = new Dictionary<ListViewItem, FilePath>();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TreeView uiFolderTree;
		private System.Windows.Forms.ImageList uiFolderTreeImage;
		private System.Windows.Forms.Button uiCancelButton;
		private System.Windows.Forms.Splitter uiSplitter;
		private System.Windows.Forms.ListView uiFileList;
		private System.Windows.Forms.ContextMenu uiFileContext;
		private System.Windows.Forms.MenuItem uiViewMenu;
		private System.Windows.Forms.MenuItem uiListView;
		private System.Windows.Forms.MenuItem uiDetailView;
		private System.Windows.Forms.MenuItem uiSmallIconView;
		private System.Windows.Forms.MenuItem uiLargeIconView;
		private System.Windows.Forms.ColumnHeader uiNameColumn;
		private System.Windows.Forms.ColumnHeader uiSizeColumn;
		private System.Windows.Forms.ColumnHeader uiTypeColumn;
		private System.Windows.Forms.MenuItem uiDelete;
		private System.Windows.Forms.MenuItem uiRename;
		private System.Windows.Forms.ProgressBar uiProgressBar;
		private System.Windows.Forms.TextBox uiRenameBox;
		
		public BrowseForm()
		{
			InitializeComponent();
			SetDefaults();
		}

		public BrowseForm(params string[] filterPatterns)
		{
			InitializeComponent();
			SetDefaults();

			// When patterns are given, RefreshFileView filters by them. Otherwise
			// VisibleFilePatterns stays null and all files are listed.
			VisibleFilePatterns = new List<string>(filterPatterns.Count());
			foreach (string pattern in filterPatterns)
				VisibleFilePatterns.Add(pattern);
		}

		private void SetDefaults()
		{
			// The file system's root: "\" on the device, "/" here.
			RootFolder = System.IO.Path.DirectorySeparatorChar.ToString();
			ImageExtensions = new List<string>();
			ImageExtensions.Add(".bmp");
			ImageExtensions.Add(".jpg");
			ImageExtensions.Add(".jpeg");
			ImageExtensions.Add(".gif");
			ImageExtensions.Add(".png");
			uiFileList.SmallImageList = new ImageList();
			uiFileList.LargeImageList = new ImageList();
			// A temporary file is created only so the shell will report the system small and large
			// icon sizes. Those sizes then set the image lists before any image is added. It is
			// deleted once both sizes are read.
			FilePath tmp = new FilePath("tmp.tmp");
			tmp.Create();
			uiFileList.SmallImageList.ImageSize = obbeVo.Imaging.IconEx.SystemIconFromFile(tmp, obbeVo.Imaging.IconEx.SystemIconType.Small).Size;
			uiFileList.LargeImageList.ImageSize = obbeVo.Imaging.IconEx.SystemIconFromFile(tmp, obbeVo.Imaging.IconEx.SystemIconType.Large).Size;
			// The folder tree uses the small-icon size, so tree and list rows line up.
			uiFolderTree.ImageList.ImageSize = uiFileList.SmallImageList.ImageSize;
			tmp.Delete();

			// The cursor is hidden when idle and shown only as a wait cursor during long work, as
			// Load and RefreshFileView do.
			System.Windows.Forms.Cursor.Hide();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Initialize the Folder Tree on Load
		/// </summary>
		private void BrowseForm_Load(object sender, EventArgs e)
		{
			uiFileList.View = this.DefaultView;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			System.Windows.Forms.Cursor.Show();
			uiFolderTree.BeginUpdate();
			TreeNode rootNode = uiFolderTree.Nodes.Add(GetDeepestFolderFromFilePath(RootFolder));
			folders.Add(rootNode, RootFolder);
			TraverseFolderTree(rootNode, 0);
			uiFolderTree.Nodes[0].Expand();
			if (this.Selectable == SelectableType.Folders)
			{
				uiFileList.Visible = false;
				uiSplitter.Visible = false;
				uiFolderTree.Dock = DockStyle.Fill;
			}
			uiFolderTree.EndUpdate();
			System.Windows.Forms.Cursor.Hide();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Rebuilds the info in the file list pane based on the selected folder in the tree.
		/// </summary>
		public void RefreshFileView()
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			System.Windows.Forms.Cursor.Show();
			FilePath[] folderFiles;
			if (VisibleFilePatterns == null)
			{
				folderFiles = folders[uiFolderTree.SelectedNode].EnumerateFiles();
			}
			else folderFiles = folders[uiFolderTree.SelectedNode].EnumerateFiles(VisibleFilePatterns);
			uiProgressBar.Value = 0;
			// The maximum is the file count, so each loop pass adds one. With 0 files the bar
			// shows briefly and is hidden again.
			uiProgressBar.Maximum = folderFiles.Count();
			// The bar is 75% of the form width, centred horizontally, and three quarters of the
			// way down the free vertical space. For a 480-wide form it is 360 wide at Left 60.
			uiProgressBar.Width = (int)(this.Width * 0.75);
			uiProgressBar.Left = (int)((this.Width - uiProgressBar.Width) * 0.5);
			uiProgressBar.Top = (int)((this.Height - uiProgressBar.Height) * 0.75);
			uiProgressBar.Visible = true;
			// The item-to-path map is cleared together with the list items; every ListViewItem
			// shown must have an entry here, or selection, delete and rename will fail on lookup.
			this.files.Clear();
			uiFileList.BeginUpdate();
			uiFileList.Items.Clear();
			uiFileList.SmallImageList.Images.Clear();
			uiFileList.LargeImageList.Images.Clear();
			// Maps a shell system icon index to its slot in the current image list, so files
			// sharing an icon add it only once. It is rebuilt on every refresh because both image
			// lists are cleared above.
			Dictionary<int, int> systemIndices = new Dictionary<int, int>();
			foreach (FilePath file in folderFiles)
			{
				// Subitems (size, type) are added only for Details and List views. Switching view
				// therefore needs a full refresh, which the view menu handlers do.
				ListViewItem LVI = uiFileList.Items.Add(new ListViewItem(file.File));
				this.files.Add(LVI, file);
				switch (uiFileList.View)
				{
					case View.Details:
					case View.List: // Name, Size, Type
						LVI.SubItems.Add(file.SizeAsFormattedString());
						// Only szTypeName is read from the result.
						var shFileInfo = file.GetShellInfo(FilePath.InfoFlags.TypeName);
						LVI.SubItems.Add(shFileInfo.szTypeName);
						AddFileImage(file, LVI, uiFileList.SmallImageList, obbeVo.Imaging.IconEx.SystemIconType.Small, systemIndices);
						break;
					case View.SmallIcon:
						AddFileImage(file, LVI, uiFileList.SmallImageList, obbeVo.Imaging.IconEx.SystemIconType.Small, systemIndices);
						break;
					case View.LargeIcon:
						AddFileImage(file, LVI, uiFileList.LargeImageList, obbeVo.Imaging.IconEx.SystemIconType.Large, systemIndices);
						break;
				}
				uiProgressBar.Value++;
			}
			uiProgressBar.Visible = false;
			System.Windows.Forms.Cursor.Hide();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			uiFileList.EndUpdate();
		}

		/// <summary>
		/// Adds a thumbnail (for images) or the system icon of the file to the image list
		/// and assigns it to the list view item.
		/// </summary>
		private void AddFileImage(FilePath file, ListViewItem LVI, ImageList imageList, obbeVo.Imaging.IconEx.SystemIconType iconType, Dictionary<int, int> systemIndices)
		{
			bool isImage = false;
			if (ImagesAsThumbnails)
			{
				foreach (string ext in ImageExtensions)
				{
					// The match is an exact string comparison, so its result depends on the case
					// and leading dot of file.Extension.
					if (file.Extension == ext)
					{
						isImage = true;
						break;
					}
				}
			}
			// Thumbnails are scaled to the list's image size and padded to it with the form back
			// colour, so every entry has the same size. If loading fails, no ImageIndex is set.
			if (isImage)
			{
				try {
					obbeVo.Imaging.BitmapEx bmp = obbeVo.Imaging.BitmapEx.LoadScaledBitmap(file, imageList.ImageSize).IncreaseCanvas(
						imageList.ImageSize, this.BackColor);
					imageList.Images.Add((Bitmap)bmp);
					LVI.ImageIndex = imageList.Images.Count - 1;
				} catch {
					// this image cannot be loaded (size is too big for the handheld memory) so the default Icon will be used
				}
			}
			else
			{
				try
				{
					obbeVo.Imaging.IconEx icon = obbeVo.Imaging.IconEx.SystemIconFromFile(file, iconType);
					if (systemIndices.ContainsKey(icon.SystemIndex))
					{
						LVI.ImageIndex = systemIndices[icon.SystemIndex];
					}
					else
					{
						imageList.Images.Add((Icon)icon);
						LVI.ImageIndex = imageList.Images.Count - 1;
						systemIndices.Add(icon.SystemIndex, LVI.ImageIndex);
					}
				} catch {
					// this image cannot be loaded (size is too big for the handheld memory) so the default Icon will be used
				}
			}
		}

		private void BrowseForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Deep window refresh
		/// </summary>
		private void uiFolderTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			System.Windows.Forms.Cursor.Show();
			TraverseFolderTree(e.Node, 1);
			System.Windows.Forms.Cursor.Hide();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Renders the browse window nicely
		/// </summary>
		private void BrowseForm_Resize(object sender, EventArgs e)
		{
			// The tree takes half the screen working area whatever the form size. The cancel
			// button stays 3 pixels from the right edge.
			uiFolderTree.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height / 2;
			uiCancelButton.Left = this.Width - (uiCancelButton.Width + 3);
		}

		/// <summary>
		/// Traverses one or more levels deep in the folder tree, adding into [folders] along the way.
		/// </summary>
		/// <param name="lastNode">Last node in tree.</param>
		/// <param name="Depth">Desired Depth of action.</param>
		///
		private void TraverseFolderTree(TreeNode lastNode, int Depth)
		{
			// Depth 0 adds one level of children; depth 1 adds children and grandchildren. Load
			// uses 0 and BeforeExpand uses 1, so each node already has its children loaded before
			// it is shown, and the expand glyph appears only where subfolders exist.
			if (Depth >= 0) {
				// Clear the last node of any subnodes
				lastNode.Nodes.Clear();
				// Add subfolders to the last node
				foreach (FilePath subfolder in folders[lastNode].EnumerateFolders())
				{
					TreeNode tempNode = lastNode.Nodes.Add(GetDeepestFolderFromFilePath(subfolder));
					folders.Add(tempNode, subfolder);
					TraverseFolderTree(tempNode, Depth - 1);
				}
			}
		}

		/// <summary>
		/// Strips any extensions and folder indicators off last part of path.
		/// </summary>
		private string GetDeepestFolderFromFilePath(FilePath path)
		{
			string name = path.Folder;
			name = name.Substring(name.LastIndexOf('\\') + 1);
			// The path of the root folder ends in a backslash, which leaves nothing after the last
			// separator, so it is shown as "Root".
			return name != "" ? name : "Root";
		}
		 
		/// <summary>
		/// Select a specific folder.
		/// </summary>
		private void uiFolderTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// In folder-only mode the file pane is hidden, so no file enumeration is done. In Both
			// mode a folder pick is stored and can then be overridden by a file pick.
			if (Selectable == SelectableType.Folders)
			{
				Selected = folders[uiFolderTree.SelectedNode];
				return;
			}
			if (Selectable == SelectableType.Both)
			{
				Selected = folders[uiFolderTree.SelectedNode];
			}
			RefreshFileView();
		}

		/// <summary>
		/// Select a specific file.
		/// </summary>
		private void uiFileList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Multiple or empty selections leave Selected unchanged rather than clearing it.
			if (uiFileList.SelectedIndices.Count != 1) return;
			Selected = files[uiFileList.Items[uiFileList.SelectedIndices[0]]];
		}

		/// <summary>
		/// On "Enter" key, the BrowseForm returns a DialogResult of Ok.
		/// </summary>
		private void BrowseForm_KeyPress(object sender, KeyPressEventArgs e)
		{
			switch (e.KeyChar)
			{
			// While the rename box has focus, Enter commits the rename instead of closing the
			// dialog. The list text changes only if the moved path exists afterwards.
			case (char)Keys.Enter:
				if (uiRenameBox.Focused)
				{
					FilePath oldPath = (FilePath)uiRenameBox.Tag;
					if (oldPath.Move(new FilePath(oldPath.Folder, uiRenameBox.Text)).Exists)
					{
						// This assumes the selection has not changed while renaming; the LostFocus
						// handler keeps focus in the box while it is visible.
						uiFileList.Items[uiFileList.SelectedIndices[0]].Text = uiRenameBox.Text;
						// The item and the selection take the moved path.
						files[uiFileList.Items[uiFileList.SelectedIndices[0]]] = Selected = oldPath;
					}
					uiRenameBox.Hide();
				} else
				{
					e.Handled = true;
					// Return Dialog
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
					this.Close();
				}
				break;
			// Char 3 (Keys.Cancel) is Ctrl+C; it cancels the same way as Escape, but in the rename
			// box it is left to the box to copy.
			case (char)Keys.Cancel:
			case (char)Keys.Escape:
				if (e.KeyChar == (char)Keys.Cancel && uiRenameBox.Focused) break;
				// Cancel Dialog
				e.Handled = true;
				this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.Close();
				break;
			}
		}

		/// <summary>
		/// Dynamically toggles whether views are available or not.
		/// </summary>
		private void uiFileContext_Popup(object sender, EventArgs e)
		{
			uiListView.Enabled = ListViewAvailable;
			uiDetailView.Enabled = DetailViewAvailable;
			uiSmallIconView.Enabled = SmallIconViewAvailable;
			uiLargeIconView.Enabled = LargeIconViewAvailable;
			// Delete and Rename act on SelectedIndices[0], so they are enabled only with exactly
			// one selection.
			uiDelete.Enabled = uiRename.Enabled = uiFileList.SelectedIndices.Count == 1;
		}

		/// <summary>
		/// Computer-like view of folder.
		/// </summary>
		private void uiListView_Click(object sender, EventArgs e)
		{
			uiFileList.View = View.List;
			RefreshFileView();
		}

		/// <summary>
		/// Computer-like view of folder.
		/// </summary>
		private void uiDetailView_Click(object sender, EventArgs e)
		{
			uiFileList.View = View.Details;
			RefreshFileView();
		}

		/// <summary>
		/// Small-icon view of folder.
		/// </summary>
		private void uiSmallIconView_Click(object sender, EventArgs e)
		{
			uiFileList.View = View.SmallIcon;
			RefreshFileView();
		}

		/// <summary>
		/// Large-icon view of folder.
		/// </summary>
		private void uiLargeIconView_Click(object sender, EventArgs e)
		{
			uiFileList.View = View.LargeIcon;
			RefreshFileView();
		}

		/// <summary>
		/// Deletes selected file
		/// </summary>
		private void uiDelete_Click(object sender, EventArgs e)
		{
			ListViewItem item = uiFileList.Items[uiFileList.SelectedIndices[0]];
			FilePath path = files[item];
			if (path.Delete())
			{
				files.Remove(item);
				uiFileList.Items.Remove(item);
			}
		}

		/// <summary>
		/// Shows the rename box
		/// </summary>
		private void uiRename_Click(object sender, EventArgs e)
		{
			FilePath path = files[uiFileList.Items[uiFileList.SelectedIndices[0]]];
			uiRenameBox.Tag = path;
			uiRenameBox.Text = path.File;
			uiRenameBox.Width = (int)(this.Width * 0.75);
			uiRenameBox.Left = (int)((this.Width - uiRenameBox.Width) * 0.5);
			uiRenameBox.Top = (int)((this.Height - uiRenameBox.Height) * 0.25);
			uiRenameBox.Visible = true;
			uiRenameBox.Focus();
			// Only the base name is preselected, so typing keeps the extension. For "photo.jpg",
			// characters 0..4 ("photo") are selected.
			uiRenameBox.Select(0, path.FileWithoutExtension.Full.Length);
		}

		/// <summary>
		/// Stop the rename box from loosing focus
		/// </summary>
		private void uiRenameBox_LostFocus(object sender, EventArgs e)
		{
			if (uiRenameBox.Visible) uiRenameBox.Focus();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowseForm));
			this.uiFolderTree = new System.Windows.Forms.TreeView();
			this.uiFolderTreeImage = new System.Windows.Forms.ImageList();
			this.uiCancelButton = new System.Windows.Forms.Button();
			this.uiSplitter = new System.Windows.Forms.Splitter();
			this.uiFileList = new System.Windows.Forms.ListView();
			this.uiNameColumn = new System.Windows.Forms.ColumnHeader();
			this.uiSizeColumn = new System.Windows.Forms.ColumnHeader();
			this.uiTypeColumn = new System.Windows.Forms.ColumnHeader();
			this.uiFileContext = new System.Windows.Forms.ContextMenu();
			this.uiViewMenu = new System.Windows.Forms.MenuItem();
			this.uiListView = new System.Windows.Forms.MenuItem();
			this.uiDetailView = new System.Windows.Forms.MenuItem();
			this.uiSmallIconView = new System.Windows.Forms.MenuItem();
			this.uiLargeIconView = new System.Windows.Forms.MenuItem();
			this.uiDelete = new System.Windows.Forms.MenuItem();
			this.uiRename = new System.Windows.Forms.MenuItem();
			this.uiProgressBar = new System.Windows.Forms.ProgressBar();
			this.uiRenameBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// uiFolderTree
			// 
			this.uiFolderTree.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiFolderTree.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.uiFolderTree.ImageIndex = 0;
			this.uiFolderTree.ImageList = this.uiFolderTreeImage;
			this.uiFolderTree.Indent = 35;
			this.uiFolderTree.Location = new System.Drawing.Point(0, 0);
			this.uiFolderTree.Name = "uiFolderTree";
			this.uiFolderTree.SelectedImageIndex = 0;
			this.uiFolderTree.Size = new System.Drawing.Size(480, 280);
			this.uiFolderTree.TabIndex = 0;
			this.uiFolderTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.uiFolderTree_BeforeExpand);
			this.uiFolderTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.uiFolderTree_AfterSelect);
			// 
			// uiFolderTreeImage
			// 
			this.uiFolderTreeImage.ImageSize = new System.Drawing.Size(1, 1);
			this.uiFolderTreeImage.Images.Clear();
			this.uiFolderTreeImage.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			// 
			// uiCancelButton
			// 
			this.uiCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.uiCancelButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.uiCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uiCancelButton.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Bold);
			this.uiCancelButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.uiCancelButton.Location = new System.Drawing.Point(404, 3);
			this.uiCancelButton.Name = "uiCancelButton";
			this.uiCancelButton.Size = new System.Drawing.Size(73, 29);
			this.uiCancelButton.TabIndex = 1;
			this.uiCancelButton.Text = "Cancel";
			// 
			// uiSplitter
			// 
			this.uiSplitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.uiSplitter.Location = new System.Drawing.Point(0, 280);
			this.uiSplitter.MinExtra = 100;
			this.uiSplitter.MinSize = 100;
			this.uiSplitter.Name = "uiSplitter";
			this.uiSplitter.Size = new System.Drawing.Size(480, 10);
			// 
			// uiFileList
			// 
			this.uiFileList.Columns.Add(this.uiNameColumn);
			this.uiFileList.Columns.Add(this.uiSizeColumn);
			this.uiFileList.Columns.Add(this.uiTypeColumn);
			this.uiFileList.ContextMenu = this.uiFileContext;
			this.uiFileList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiFileList.Font = new System.Drawing.Font("Tahoma", 5F, System.Drawing.FontStyle.Regular);
			this.uiFileList.Location = new System.Drawing.Point(0, 290);
			this.uiFileList.Name = "uiFileList";
			this.uiFileList.Size = new System.Drawing.Size(480, 298);
			this.uiFileList.TabIndex = 3;
			this.uiFileList.View = System.Windows.Forms.View.List;
			this.uiFileList.SelectedIndexChanged += new System.EventHandler(this.uiFileList_SelectedIndexChanged);
			// 
			// uiNameColumn
			// 
			this.uiNameColumn.Text = "Name";
			this.uiNameColumn.Width = 269;
			// 
			// uiSizeColumn
			// 
			this.uiSizeColumn.Text = "Size";
			this.uiSizeColumn.Width = 66;
			// 
			// uiTypeColumn
			// 
			this.uiTypeColumn.Text = "Type";
			this.uiTypeColumn.Width = 142;
			// 
			// uiFileContext
			// 
			this.uiFileContext.MenuItems.Add(this.uiViewMenu);
			this.uiFileContext.MenuItems.Add(this.uiDelete);
			this.uiFileContext.MenuItems.Add(this.uiRename);
			this.uiFileContext.Popup += new System.EventHandler(this.uiFileContext_Popup);
			// 
			// uiViewMenu
			// 
			this.uiViewMenu.MenuItems.Add(this.uiListView);
			this.uiViewMenu.MenuItems.Add(this.uiDetailView);
			this.uiViewMenu.MenuItems.Add(this.uiSmallIconView);
			this.uiViewMenu.MenuItems.Add(this.uiLargeIconView);
			this.uiViewMenu.Text = "View";
			// 
			// uiListView
			// 
			this.uiListView.Text = "List";
			this.uiListView.Click += new System.EventHandler(this.uiListView_Click);
			// 
			// uiDetailView
			// 
			this.uiDetailView.Text = "Details";
			this.uiDetailView.Click += new System.EventHandler(this.uiDetailView_Click);
			// 
			// uiSmallIconView
			// 
			this.uiSmallIconView.Text = "Small Icons";
			this.uiSmallIconView.Click += new System.EventHandler(this.uiSmallIconView_Click);
			// 
			// uiLargeIconView
			// 
			this.uiLargeIconView.Text = "Large Icons";
			this.uiLargeIconView.Click += new System.EventHandler(this.uiLargeIconView_Click);
			// 
			// uiDelete
			// 
			this.uiDelete.Text = "Delete";
			this.uiDelete.Click += new System.EventHandler(this.uiDelete_Click);
			// 
			// uiRename
			// 
			this.uiRename.Text = "Rename";
			this.uiRename.Click += new System.EventHandler(this.uiRename_Click);
			// 
			// uiProgressBar
			// 
			this.uiProgressBar.Location = new System.Drawing.Point(58, 401);
			this.uiProgressBar.Name = "uiProgressBar";
			this.uiProgressBar.Size = new System.Drawing.Size(364, 40);
			this.uiProgressBar.Visible = false;
			// 
			// uiRenameBox
			// 
			this.uiRenameBox.BackColor = System.Drawing.SystemColors.ControlLight;
			this.uiRenameBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.uiRenameBox.Location = new System.Drawing.Point(142, 156);
			this.uiRenameBox.Name = "uiRenameBox";
			this.uiRenameBox.Size = new System.Drawing.Size(200, 41);
			this.uiRenameBox.TabIndex = 5;
			this.uiRenameBox.Visible = false;
			this.uiRenameBox.LostFocus += new System.EventHandler(this.uiRenameBox_LostFocus);
			// 
			// BrowseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(480, 588);
			this.Controls.Add(this.uiRenameBox);
			this.Controls.Add(this.uiCancelButton);
			this.Controls.Add(this.uiProgressBar);
			this.Controls.Add(this.uiFileList);
			this.Controls.Add(this.uiSplitter);
			this.Controls.Add(this.uiFolderTree);
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 52);
			this.MinimizeBox = false;
			this.Name = "BrowseForm";
			this.Text = "Browse";
			this.Load += new System.EventHandler(this.BrowseForm_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.BrowseForm_Closing);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BrowseForm_KeyPress);
			this.Resize += new System.EventHandler(this.BrowseForm_Resize);
			this.ResumeLayout(false);

		}
	}
}
