namespace MS3Config
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuFile;
        private System.Windows.Forms.MenuItem menuSave;
        private System.Windows.Forms.MenuItem menuOptions;
        private System.Windows.Forms.MenuItem menuExit;
        private System.Windows.Forms.MenuItem menuImage;
        private System.Windows.Forms.MenuItem menuImport;
        private System.Windows.Forms.MenuItem menuRename;
        private System.Windows.Forms.MenuItem menuDelete;
        private System.Windows.Forms.MenuItem menuEdit;
        private System.Windows.Forms.MenuItem menuResize;
        private System.Windows.Forms.MenuItem menuRefreshThumbs;
        private System.Windows.Forms.MenuItem menuRegenerateThumbs;
        private System.Windows.Forms.MenuItem menuRevertImages;
        private System.Windows.Forms.MenuItem menuPanels;
        private System.Windows.Forms.MenuItem menuEditPanel;
        private System.Windows.Forms.MenuItem menuRemoveBackground;
        private System.Windows.Forms.MenuItem menuAssignBackground;
        private System.Windows.Forms.MenuItem menuCheckAll;
        private System.Windows.Forms.MenuItem menuUncheckAll;
        private System.Windows.Forms.MenuItem menuInvertChecks;
        private System.Windows.Forms.MenuItem menuApply;
        private System.Windows.Forms.TabControl uiTabs;
        private System.Windows.Forms.TabPage uiImagesTab;
        private System.Windows.Forms.TabPage uiBackgroundsTab;
        private System.Windows.Forms.TabPage uiPanelsTab;
        private SkinImageListView uiImageList;
        private BackgroundPanelListView uiBackgroundList;
        private DialogPanelListView uiPanelList;
        private System.Windows.Forms.TextBox uiStatus;
        private System.Windows.Forms.ProgressBar uiProgress;
        private System.Windows.Forms.Timer uiClearStatusTimer;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuSave = new System.Windows.Forms.MenuItem();
            this.menuOptions = new System.Windows.Forms.MenuItem();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.menuImage = new System.Windows.Forms.MenuItem();
            this.menuImport = new System.Windows.Forms.MenuItem();
            this.menuRename = new System.Windows.Forms.MenuItem();
            this.menuDelete = new System.Windows.Forms.MenuItem();
            this.menuEdit = new System.Windows.Forms.MenuItem();
            this.menuResize = new System.Windows.Forms.MenuItem();
            this.menuRefreshThumbs = new System.Windows.Forms.MenuItem();
            this.menuRegenerateThumbs = new System.Windows.Forms.MenuItem();
            this.menuRevertImages = new System.Windows.Forms.MenuItem();
            this.menuPanels = new System.Windows.Forms.MenuItem();
            this.menuEditPanel = new System.Windows.Forms.MenuItem();
            this.menuRemoveBackground = new System.Windows.Forms.MenuItem();
            this.menuAssignBackground = new System.Windows.Forms.MenuItem();
            this.menuCheckAll = new System.Windows.Forms.MenuItem();
            this.menuUncheckAll = new System.Windows.Forms.MenuItem();
            this.menuInvertChecks = new System.Windows.Forms.MenuItem();
            this.menuApply = new System.Windows.Forms.MenuItem();
            this.uiTabs = new System.Windows.Forms.TabControl();
            this.uiImagesTab = new System.Windows.Forms.TabPage();
            this.uiImageList = new MS3Config.SkinImageListView();
            this.uiBackgroundsTab = new System.Windows.Forms.TabPage();
            this.uiBackgroundList = new MS3Config.BackgroundPanelListView();
            this.uiPanelsTab = new System.Windows.Forms.TabPage();
            this.uiPanelList = new MS3Config.DialogPanelListView();
            this.uiStatus = new System.Windows.Forms.TextBox();
            this.uiProgress = new System.Windows.Forms.ProgressBar();
            this.uiClearStatusTimer = new System.Windows.Forms.Timer(this.components);
            this.uiTabs.SuspendLayout();
            this.uiImagesTab.SuspendLayout();
            this.uiBackgroundsTab.SuspendLayout();
            this.uiPanelsTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuFile);
            this.mainMenu1.MenuItems.Add(this.menuImage);
            this.mainMenu1.MenuItems.Add(this.menuPanels);
            // 
            // menuFile
            // 
            this.menuFile.MenuItems.Add(this.menuSave);
            this.menuFile.MenuItems.Add(this.menuOptions);
            this.menuFile.MenuItems.Add(this.menuExit);
            this.menuFile.Text = "File";
            // 
            // menuSave
            // 
            this.menuSave.Text = "Save";
            this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
            // 
            // menuOptions
            // 
            this.menuOptions.Text = "Options";
            this.menuOptions.Click += new System.EventHandler(this.menuOptions_Click);
            // 
            // menuExit
            // 
            this.menuExit.Text = "Exit";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuImage
            // 
            this.menuImage.MenuItems.Add(this.menuImport);
            this.menuImage.MenuItems.Add(this.menuRename);
            this.menuImage.MenuItems.Add(this.menuDelete);
            this.menuImage.MenuItems.Add(this.menuEdit);
            this.menuImage.MenuItems.Add(this.menuResize);
            this.menuImage.MenuItems.Add(this.menuRefreshThumbs);
            this.menuImage.MenuItems.Add(this.menuRegenerateThumbs);
            this.menuImage.MenuItems.Add(this.menuRevertImages);
            this.menuImage.Text = "Image";
            // 
            // menuImport
            // 
            this.menuImport.Text = "Import";
            this.menuImport.Click += new System.EventHandler(this.menuImport_Click);
            // 
            // menuRename
            // 
            this.menuRename.Text = "Rename";
            this.menuRename.Click += new System.EventHandler(this.menuRename_Click);
            // 
            // menuDelete
            // 
            this.menuDelete.Text = "Delete";
            this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
            // 
            // menuEdit
            // 
            this.menuEdit.Text = "Edit";
            this.menuEdit.Click += new System.EventHandler(this.menuEdit_Click);
            // 
            // menuResize
            // 
            this.menuResize.Text = "Constrained resize";
            this.menuResize.Click += new System.EventHandler(this.menuResize_Click);
            // 
            // menuRefreshThumbs
            // 
            this.menuRefreshThumbs.Text = "Refresh thumbnails";
            this.menuRefreshThumbs.Click += new System.EventHandler(this.menuRefreshThumbs_Click);
            // 
            // menuRegenerateThumbs
            // 
            this.menuRegenerateThumbs.Text = "Regenerate thumbnails";
            this.menuRegenerateThumbs.Click += new System.EventHandler(this.menuRegenerateThumbs_Click);
            // 
            // menuRevertImages
            // 
            this.menuRevertImages.Text = "Revert images";
            this.menuRevertImages.Click += new System.EventHandler(this.menuRevertImages_Click);
            // 
            // menuPanels
            // 
            this.menuPanels.MenuItems.Add(this.menuEditPanel);
            this.menuPanels.MenuItems.Add(this.menuRemoveBackground);
            this.menuPanels.MenuItems.Add(this.menuAssignBackground);
            this.menuPanels.MenuItems.Add(this.menuCheckAll);
            this.menuPanels.MenuItems.Add(this.menuUncheckAll);
            this.menuPanels.MenuItems.Add(this.menuInvertChecks);
            this.menuPanels.MenuItems.Add(this.menuApply);
            this.menuPanels.Text = "Panels";
            // 
            // menuEditPanel
            // 
            this.menuEditPanel.Text = "Edit";
            this.menuEditPanel.Click += new System.EventHandler(this.menuEditPanel_Click);
            // 
            // menuRemoveBackground
            // 
            this.menuRemoveBackground.Text = "Remove background";
            this.menuRemoveBackground.Click += new System.EventHandler(this.menuRemoveBackground_Click);
            // 
            // menuAssignBackground
            // 
            this.menuAssignBackground.Text = "Assign background to checked";
            this.menuAssignBackground.Click += new System.EventHandler(this.menuAssignBackground_Click);
            // 
            // menuCheckAll
            // 
            this.menuCheckAll.Text = "Check all";
            this.menuCheckAll.Click += new System.EventHandler(this.menuCheckAll_Click);
            // 
            // menuUncheckAll
            // 
            this.menuUncheckAll.Text = "Uncheck all";
            this.menuUncheckAll.Click += new System.EventHandler(this.menuUncheckAll_Click);
            // 
            // menuInvertChecks
            // 
            this.menuInvertChecks.Text = "Invert";
            this.menuInvertChecks.Click += new System.EventHandler(this.menuInvertChecks_Click);
            // 
            // menuApply
            // 
            this.menuApply.Text = "Apply";
            this.menuApply.Click += new System.EventHandler(this.menuApply_Click);
            // 
            // uiTabs
            // 
            this.uiTabs.Controls.Add(this.uiImagesTab);
            this.uiTabs.Controls.Add(this.uiBackgroundsTab);
            this.uiTabs.Controls.Add(this.uiPanelsTab);
            this.uiTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTabs.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.uiTabs.Location = new System.Drawing.Point(0, 0);
            this.uiTabs.Name = "uiTabs";
            this.uiTabs.SelectedIndex = 0;
            this.uiTabs.Size = new System.Drawing.Size(480, 456);
            this.uiTabs.TabIndex = 0;
            // 
            // uiImagesTab
            // 
            this.uiImagesTab.Controls.Add(this.uiImageList);
            this.uiImagesTab.Location = new System.Drawing.Point(0, 0);
            this.uiImagesTab.Name = "uiImagesTab";
            this.uiImagesTab.Size = new System.Drawing.Size(480, 412);
            this.uiImagesTab.Text = "Images";
            // 
            // uiImageList
            // 
            this.uiImageList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiImageList.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular);
            this.uiImageList.Location = new System.Drawing.Point(0, 0);
            this.uiImageList.Name = "uiImageList";
            this.uiImageList.Size = new System.Drawing.Size(480, 412);
            this.uiImageList.TabIndex = 0;
            // 
            // uiBackgroundsTab
            // 
            this.uiBackgroundsTab.Controls.Add(this.uiBackgroundList);
            this.uiBackgroundsTab.Location = new System.Drawing.Point(0, 0);
            this.uiBackgroundsTab.Name = "uiBackgroundsTab";
            this.uiBackgroundsTab.Size = new System.Drawing.Size(480, 412);
            this.uiBackgroundsTab.Text = "Backgrounds";
            // 
            // uiBackgroundList
            // 
            this.uiBackgroundList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiBackgroundList.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular);
            this.uiBackgroundList.Location = new System.Drawing.Point(0, 0);
            this.uiBackgroundList.Name = "uiBackgroundList";
            this.uiBackgroundList.Size = new System.Drawing.Size(480, 412);
            this.uiBackgroundList.TabIndex = 0;
            // 
            // uiPanelsTab
            // 
            this.uiPanelsTab.Controls.Add(this.uiPanelList);
            this.uiPanelsTab.Location = new System.Drawing.Point(0, 0);
            this.uiPanelsTab.Name = "uiPanelsTab";
            this.uiPanelsTab.Size = new System.Drawing.Size(480, 412);
            this.uiPanelsTab.Text = "Panels";
            // 
            // uiPanelList
            // 
            this.uiPanelList.CheckBoxes = true;
            this.uiPanelList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiPanelList.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular);
            this.uiPanelList.Location = new System.Drawing.Point(0, 0);
            this.uiPanelList.Name = "uiPanelList";
            this.uiPanelList.Size = new System.Drawing.Size(480, 412);
            this.uiPanelList.TabIndex = 0;
            // 
            // uiStatus
            // 
            this.uiStatus.BackColor = System.Drawing.Color.Gray;
            this.uiStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiStatus.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Italic);
            this.uiStatus.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.uiStatus.Location = new System.Drawing.Point(0, 456);
            this.uiStatus.Name = "uiStatus";
            this.uiStatus.ReadOnly = true;
            this.uiStatus.Size = new System.Drawing.Size(480, 40);
            this.uiStatus.TabIndex = 1;
            // 
            // uiProgress
            // 
            this.uiProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uiProgress.Location = new System.Drawing.Point(0, 496);
            this.uiProgress.Name = "uiProgress";
            this.uiProgress.Size = new System.Drawing.Size(480, 40);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.uiTabs);
            this.Controls.Add(this.uiStatus);
            this.Controls.Add(this.uiProgress);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "MainForm";
            this.Text = "MS3 Config";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.uiTabs.ResumeLayout(false);
            this.uiImagesTab.ResumeLayout(false);
            this.uiBackgroundsTab.ResumeLayout(false);
            this.uiPanelsTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
