/*
 * A settings form that reads and writes static values on MainForm and runs file operations on the
 * theme data. The checkbox and the editor and colour pickers write to MainForm as soon as the user
 * acts. Backup copies qa_layouts.dat and MS3Config.dat from the Spb install folder into backupa
 * and backupb in the program folder, and saves the panel carousel state as XML in backupc. Restore
 * copies those files back and reloads the carousel. Restore and the two stock-reset actions then
 * replace shared editors or delete the cache, and call Application.Exit.
 */
namespace MS3Config {
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.XPath;
    using obbeVo;
    using obbeVo.Diagnostics;
    using obbeVo.Common;
    using obbeVo.WinForms;
    using static obbeVo.WinForms.GP;

    
    public class OptionsForm : Form {
        
        /// <summary>
        /// Passed to each progress Block as its owner; the step count of 4 given there matches the
        /// four G.Increment calls in both backup and restore.
        /// </summary>
        Identifier GPI = new Identifier("OptionsForm");
        private System.ComponentModel.IContainer components;
        System.Windows.Forms.MainMenu mainMenu1;
        private TabControl tabControl1;
        private TabPage uiOptionsTab;
        private TabPage uiAdvancedTab;
        private Button uiRestoreSpbDefault;
        private Button uiRestoreStockPanelStates;
        private Button uiRestoreStockImageArchive;
        private Button uiBackup;
        private Button uiRestore;
        private Button uiChooseImageEditor;
        private TextBox uiImageEditorPath;
        private CheckBox uiPromptOnRename;
        private Button uiChooseCanvasColor;
        private Panel panel1;
        private Panel panel2;

        public OptionsForm () {
            InitializeComponent();

            uiImageEditorPath.Text = MainForm.ExternalImageEditor;

            // The CheckStateChanged handler is already wired at this point, so if the value
            // differs from the designer default it fires and writes the same value straight back
            // to MainForm.
            uiPromptOnRename.Checked = MainForm.PromptUpdateAfterRename;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)  {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.uiOptionsTab = new System.Windows.Forms.TabPage();
            this.uiChooseCanvasColor = new System.Windows.Forms.Button();
            this.uiPromptOnRename = new System.Windows.Forms.CheckBox();
            this.uiImageEditorPath = new System.Windows.Forms.TextBox();
            this.uiChooseImageEditor = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.uiRestore = new System.Windows.Forms.Button();
            this.uiBackup = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.uiAdvancedTab = new System.Windows.Forms.TabPage();
            this.uiRestoreSpbDefault = new System.Windows.Forms.Button();
            this.uiRestoreStockPanelStates = new System.Windows.Forms.Button();
            this.uiRestoreStockImageArchive = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.uiOptionsTab.SuspendLayout();
            this.panel1.SuspendLayout();
            this.uiAdvancedTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.uiOptionsTab);
            this.tabControl1.Controls.Add(this.uiAdvancedTab);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(480, 536);
            this.tabControl1.TabIndex = 0;
            // 
            // uiOptionsTab
            // 
            this.uiOptionsTab.Controls.Add(this.uiChooseCanvasColor);
            this.uiOptionsTab.Controls.Add(this.uiPromptOnRename);
            this.uiOptionsTab.Controls.Add(this.uiImageEditorPath);
            this.uiOptionsTab.Controls.Add(this.uiChooseImageEditor);
            this.uiOptionsTab.Controls.Add(this.panel1);
            this.uiOptionsTab.Controls.Add(this.panel2);
            this.uiOptionsTab.Location = new System.Drawing.Point(0, 0);
            this.uiOptionsTab.Name = "uiOptionsTab";
            this.uiOptionsTab.Size = new System.Drawing.Size(480, 492);
            this.uiOptionsTab.Text = "Options";
            // 
            // uiChooseCanvasColor
            // 
            this.uiChooseCanvasColor.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.uiChooseCanvasColor.Location = new System.Drawing.Point(18, 290);
            this.uiChooseCanvasColor.Name = "uiChooseCanvasColor";
            this.uiChooseCanvasColor.Size = new System.Drawing.Size(445, 44);
            this.uiChooseCanvasColor.TabIndex = 5;
            this.uiChooseCanvasColor.Text = "Choose color for Constrained Resize";
            this.uiChooseCanvasColor.Click += new System.EventHandler(this.uiChooseCanvasColor_Click);
            // 
            // uiPromptOnRename
            // 
            this.uiPromptOnRename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiPromptOnRename.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.uiPromptOnRename.Location = new System.Drawing.Point(18, 349);
            this.uiPromptOnRename.Name = "uiPromptOnRename";
            this.uiPromptOnRename.Size = new System.Drawing.Size(445, 46);
            this.uiPromptOnRename.TabIndex = 4;
            this.uiPromptOnRename.Text = "Prompt to update referances after renaming";
            this.uiPromptOnRename.CheckStateChanged += new System.EventHandler(this.uiPromptOnRename_CheckStateChanged);
            // 
            // uiImageEditorPath
            // 
            this.uiImageEditorPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiImageEditorPath.Location = new System.Drawing.Point(18, 171);
            this.uiImageEditorPath.Multiline = true;
            this.uiImageEditorPath.Name = "uiImageEditorPath";
            this.uiImageEditorPath.ReadOnly = true;
            this.uiImageEditorPath.Size = new System.Drawing.Size(445, 86);
            this.uiImageEditorPath.TabIndex = 3;
            // 
            // uiChooseImageEditor
            // 
            this.uiChooseImageEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiChooseImageEditor.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.uiChooseImageEditor.Location = new System.Drawing.Point(18, 125);
            this.uiChooseImageEditor.Name = "uiChooseImageEditor";
            this.uiChooseImageEditor.Size = new System.Drawing.Size(445, 40);
            this.uiChooseImageEditor.TabIndex = 2;
            this.uiChooseImageEditor.Text = "Choose image editor";
            this.uiChooseImageEditor.Click += new System.EventHandler(this.uiChooseImageEditor_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gray;
            this.panel1.Controls.Add(this.uiRestore);
            this.panel1.Controls.Add(this.uiBackup);
            this.panel1.Location = new System.Drawing.Point(11, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(458, 100);
            // 
            // uiRestore
            // 
            this.uiRestore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiRestore.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.uiRestore.Location = new System.Drawing.Point(7, 53);
            this.uiRestore.Name = "uiRestore";
            this.uiRestore.Size = new System.Drawing.Size(445, 40);
            this.uiRestore.TabIndex = 1;
            this.uiRestore.Text = "Restore";
            this.uiRestore.Click += new System.EventHandler(this.uiRestore_Click);
            // 
            // uiBackup
            // 
            this.uiBackup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiBackup.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.uiBackup.Location = new System.Drawing.Point(7, 7);
            this.uiBackup.Name = "uiBackup";
            this.uiBackup.Size = new System.Drawing.Size(445, 40);
            this.uiBackup.TabIndex = 0;
            this.uiBackup.Text = "Backup";
            this.uiBackup.Click += new System.EventHandler(this.uiBackup_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gray;
            this.panel2.Location = new System.Drawing.Point(11, 116);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(458, 148);
            // 
            // uiAdvancedTab
            // 
            this.uiAdvancedTab.Controls.Add(this.uiRestoreSpbDefault);
            this.uiAdvancedTab.Controls.Add(this.uiRestoreStockPanelStates);
            this.uiAdvancedTab.Controls.Add(this.uiRestoreStockImageArchive);
            this.uiAdvancedTab.Location = new System.Drawing.Point(0, 0);
            this.uiAdvancedTab.Name = "uiAdvancedTab";
            this.uiAdvancedTab.Size = new System.Drawing.Size(472, 498);
            this.uiAdvancedTab.Text = "Advanced";
            // 
            // uiRestoreSpbDefault
            // 
            this.uiRestoreSpbDefault.Enabled = false;
            this.uiRestoreSpbDefault.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.uiRestoreSpbDefault.Location = new System.Drawing.Point(7, 99);
            this.uiRestoreSpbDefault.Name = "uiRestoreSpbDefault";
            this.uiRestoreSpbDefault.Size = new System.Drawing.Size(466, 40);
            this.uiRestoreSpbDefault.TabIndex = 2;
            this.uiRestoreSpbDefault.Text = "Restore Spb default values";
            // 
            // uiRestoreStockPanelStates
            // 
            this.uiRestoreStockPanelStates.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.uiRestoreStockPanelStates.Location = new System.Drawing.Point(7, 53);
            this.uiRestoreStockPanelStates.Name = "uiRestoreStockPanelStates";
            this.uiRestoreStockPanelStates.Size = new System.Drawing.Size(466, 40);
            this.uiRestoreStockPanelStates.TabIndex = 1;
            this.uiRestoreStockPanelStates.Text = "Restore stock panel states";
            this.uiRestoreStockPanelStates.Click += new System.EventHandler(this.uiRestoreStockPanelStates_Click);
            // 
            // uiRestoreStockImageArchive
            // 
            this.uiRestoreStockImageArchive.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.uiRestoreStockImageArchive.Location = new System.Drawing.Point(7, 7);
            this.uiRestoreStockImageArchive.Name = "uiRestoreStockImageArchive";
            this.uiRestoreStockImageArchive.Size = new System.Drawing.Size(466, 40);
            this.uiRestoreStockImageArchive.TabIndex = 0;
            this.uiRestoreStockImageArchive.Text = "Restore stock image archive";
            this.uiRestoreStockImageArchive.Click += new System.EventHandler(this.uiRestoreStockImageArchive_Click);
            // 
            // OptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.tabControl1);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "OptionsForm";
            this.Text = "MS3 Config";
            this.tabControl1.ResumeLayout(false);
            this.uiOptionsTab.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.uiAdvancedTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Confirms, overwrites the Spb copy of MS3Config.dat with the bundled one, rebuilds the
        /// SkinEditor over it, clears the cache and exits; choosing No changes nothing.
        /// </summary>
        private void uiRestoreStockImageArchive_Click(object sender, EventArgs e) {
            if (MessageBox.Show("This action will permanently over-write your images with the included MS3 Config images ... Continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                new FilePath(MainForm.MS3CInstallPath, "MS3Config.dat").Copy(new FilePath(MainForm.SpbMS3InstallPath, "MS3Config.dat"), true);

                // The old editor is released and a collection forced before a new SkinEditor is
                // built over the overwritten archive.
                MainForm.SEditor = null;
                GC.Collect();

                MainForm.SEditor = new SkinEditor(new FilePath(MainForm.SpbMS3InstallPath, "MS3Config.dat"), MainForm.MS3CCachePath);
                // Cached images and thumbnails would outlive the restored archive, so the next start
                // works from an empty cache.
                MainForm.MS3CCachePath.Delete();

                MessageBox.Show("Complete, re-starting. . .");
                
                Application.Exit();
            }
        }

        /// <summary>
        /// Confirms, then strips every custom background panel, writes the stock panel index into
        /// the layouts archive and rebuilds the PanelEditorCollection before exiting.
        /// </summary>
        private void uiRestoreStockPanelStates_Click(object sender, EventArgs e) {
            if (MessageBox.Show("This action will remove your custom backgrounds and permanently over-write the index file for your panels and backgrounds with the original included index ... Continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                // The removals and the Flush below run while Expanded is true; it is set back to
                // false afterwards.
                MainForm.PEColl.Expanded = true;

                // Always removing index 0 avoids skipping entries as the list shifts. The loop
                // ends only as each Remove shortens BackgroundPanels.
                while (MainForm.PEColl.BackgroundPanels.Count > 0) {
                    MainForm.PEColl.Remove(MainForm.PEColl.BackgroundPanels[0]);
                }

                MainForm.PEColl.Flush();
                MainForm.PEColl.Expanded = false;

                // The stock index is first copied into the cache under the working name, and then
                // UpdateFile adds or replaces the entry of that name at the archive root, since
                // the directory argument is empty.
                new FilePath(MainForm.MS3CInstallPath, "MS3CStockPanelStates.xml").Copy(new FilePath(MainForm.MS3CCachePath, "MS3CPanelStates.xml"), true);
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(MainForm.PEColl.FilePath)) {
                    zip.UpdateFile(new FilePath(MainForm.MS3CCachePath, "MS3CPanelStates.xml"), "");
                    zip.Save();
                }

                // The collection is dropped and then recreated from qa_layouts.dat, so it reloads
                // the archive just updated.
                MainForm.PEColl = null;
                GC.Collect();
                MainForm.PEColl = new PanelEditorCollection(new FilePath(MainForm.SpbMS3InstallPath, "qa_layouts.dat"), MainForm.MS3CCachePath);

                MessageBox.Show("Complete, re-starting. . .");
                
                Application.Exit();
            }
        }

        /// <summary>
        /// Runs four progress steps. Any exception, including the FileNotFoundException thrown
        /// below, shows "Failed", is logged, and returns before the success message. The using
        /// blocks still dispose on that return.
        /// </summary>
        private void uiBackup_Click(object sender, System.EventArgs e) {
            using (Block G = new Block(GPI, "Backing up theme files", 4)) {
                using (new GL.Block()) {

                    try {

                        // Seeds the Spb folder from the bundled archive when it has none, so a
                        // first backup can still succeed.
                        if (!new FilePath(MainForm.SpbMS3InstallPath, "MS3Config.dat").Exists) {
                            File.Copy(new FilePath(MainForm.MS3CInstallPath, "MS3Config.dat"), new FilePath(MainForm.SpbMS3InstallPath, "MS3Config.dat"));
                        }

                        G.Increment();

                        if (!new FilePath(MainForm.SpbMS3InstallPath, "qa_layouts.dat").Exists || !new FilePath(MainForm.SpbMS3InstallPath, "MS3Config.dat").Exists) {
                            throw new FileNotFoundException();
                        }
                        G.Increment();

                        // Overwrite is allowed, so each backup replaces the previous backupa and
                        // backupb.
                        File.Copy(new FilePath(MainForm.SpbMS3InstallPath, "qa_layouts.dat"), new FilePath(MainForm.MS3CInstallPath, "backupa"), true);
                        File.Copy(new FilePath(MainForm.SpbMS3InstallPath, "MS3Config.dat"), new FilePath(MainForm.MS3CInstallPath, "backupb"), true);
                        G.Increment();

                        MainForm.PCEditor.Revert();

                        // Restore reads back DocumentElement.FirstChild, which is the first node
                        // SerializeSelf places under this PanelCarousel root.
                        XmlDocument XD = new XmlDocument();
                        XD.AppendChild(XD.CreateElement("PanelCarousel"));
                        MainForm.PCEditor.SerializeSelf(XD.DocumentElement);

                        XD.Save(new FilePath(MainForm.MS3CInstallPath, "backupc"));
                        G.Increment();

                    } catch (Exception E) {
                        MessageBox.Show("Failed");

                        GL.Post("Failed to complete backup", E);
                        return;
                    }
                }
            }

            MessageBox.Show("Backup successful.");
        }

        /// <summary>
        /// Restores whichever of backupa and backupb exist and reloads the carousel from backupc.
        /// The form then deletes the cache and exits.
        /// </summary>
        private void uiRestore_Click(object sender, EventArgs e) {
            using (Block G = new Block(GPI, "Restoring theme files", 4)) {
                using (new GL.Block()) {

                    try {
                        // Fails only when both archives are missing. For example, with only
                        // backupa present, qa_layouts.dat is restored and MS3Config.dat is left as
                        // is.
                        if (!new FilePath(MainForm.MS3CInstallPath, "backupa").Exists && !new FilePath(MainForm.MS3CInstallPath, "backupb").Exists) {
                            throw new FileNotFoundException();
                        }
                        G.Increment();

                        if (new FilePath(MainForm.MS3CInstallPath, "backupa").Exists) {
                            File.Copy(new FilePath(MainForm.MS3CInstallPath, "backupa"), new FilePath(MainForm.SpbMS3InstallPath, "qa_layouts.dat"), true);
                        }
                        G.Increment();

                        if (new FilePath(MainForm.MS3CInstallPath, "backupb").Exists) {
                            File.Copy(new FilePath(MainForm.MS3CInstallPath, "backupb"), new FilePath(MainForm.SpbMS3InstallPath, "MS3Config.dat"), true);
                        }
                        G.Increment();

                        XmlDocument XD = new XmlDocument();
                        // backupc is loaded without an existence check. If it is missing, Load
                        // throws into the catch, and the .dat copies made above stay in place.
                        XD.Load(new FilePath(MainForm.MS3CInstallPath, "backupc"));
                        MainForm.PCEditor.DeSerializeSelf(XD.DocumentElement.FirstChild);
                        MainForm.PCEditor.Flush();
                        G.Increment();

                    } catch (Exception E) {
                        MessageBox.Show("Failed");

                        GL.Post("Failed to complete restore", E);
                        return;
                    }
                }
            }

            // Exiting forces a restart, so the rest of the program reloads from the restored
            // files, with an empty cache.
            MainForm.MS3CCachePath.Delete();
            MessageBox.Show("Complete, re-starting. . .");
            
            Application.Exit();
        }

        /// <summary>
        /// Opens a file browser limited to *.exe. On OK, the chained assignment stores the choice
        /// in both MainForm.ExternalImageEditor and the read-only text box; on cancel, both keep
        /// their value.
        /// </summary>
        private void uiChooseImageEditor_Click(object sender, EventArgs e) {
            BrowseForm diag = new BrowseForm(new string[] { "*.exe" });
            diag.Selectable = BrowseForm.SelectableType.Files;
            diag.DefaultView = View.Details;

            if (diag.ShowDialog() == DialogResult.OK) {
                this.uiImageEditorPath.Text = MainForm.ExternalImageEditor = diag.Selected;
            }
        }

        private void uiPromptOnRename_CheckStateChanged(object sender, EventArgs e) {
            // Applied on every toggle; the form has no separate OK or Cancel step.
            MainForm.PromptUpdateAfterRename = uiPromptOnRename.Checked;
        }

        private void uiChooseCanvasColor_Click(object sender, EventArgs e) {
            // The picker starts from the current canvas colour, and only OK writes the new colour
            // back to MainForm.
            ColorPickerForm picker = new ColorPickerForm();
            picker.Color = MainForm.CanvasColor;
            if (picker.ShowDialog() == DialogResult.OK) {
                MainForm.CanvasColor = picker.Color;
            }


        }
    }
}
