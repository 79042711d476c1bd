/*
 * The main window of a configuration tool for the shell. It ties three list views (images,
 * backgrounds, panels) to one SkinEditor and one PanelEditorCollection built in the constructor,
 * and sends each menu command to them. Public static fields hold the editors, the three folders
 * and the session settings. The constructor has to finish before Load, because Load fills the
 * lists from the editors it assigns. Edits stay in memory until a Flush: Save flushes both
 * editors, and several panel commands flush the collection on their own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using obbeVo.Common;
using obbeVo.Diagnostics;
using obbeVo.Imaging;
using obbeVo.WinForms;

namespace MS3Config
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Assigned once in the constructor and then shared by every list view and dialog that
        /// reaches them.
        /// </summary>
        public static PanelEditorCollection PEColl;
        public static SkinEditor SEditor;
        public static PanelCarouselEditor PCEditor;

        /// <summary>
        /// The folder of MS3Config.exe, its cache folder, and the shell's folder
        /// </summary>
        public static FilePath MS3CInstallPath, MS3CCachePath, SpbMS3InstallPath;

        /// <summary>
        /// The settings last for the session
        /// </summary>
        public static string ExternalImageEditor = "";
        public static bool PromptUpdateAfterRename = true;
        public static Color CanvasColor = Color.Black;

        public MainForm()
        {
            InitializeComponent();
            this.Icon = Properties.Resources.MS3Config;

            // The cache is a Cache subfolder beside the executable, and it is created at startup
            // so the editors can write into it.
            MS3CInstallPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            MS3CCachePath = MS3CInstallPath + @"\Cache";
            MS3CCachePath.Create();

            string InstallDir = "";
            // The shell's install folder comes from this registry value under HKLM, and both data
            // files are looked up in that folder.
            obbeVo.Win32.Registry.GetStringValue(obbeVo.Win32.Registry.HKLM, @"Software\Spb Software House 2\Spb Mobile Shell", "InstallDir", ref InstallDir);
            SpbMS3InstallPath = InstallDir;

            GP.SetTextBox(uiStatus);
            GP.SetProgressBar(uiProgress);
            GP.SetFloating(new FloatingProgressPopUp("MS3 Config"));
            GP.SetClearStatusTimer(uiClearStatusTimer);

            // Each editor reads its data file from the shell's folder and keeps its working copies
            // under the cache path.
            SEditor = new SkinEditor(new FilePath(SpbMS3InstallPath, "MS3Config.dat"), MS3CCachePath);
            PEColl = new PanelEditorCollection(new FilePath(SpbMS3InstallPath, "qa_layouts.dat"), MS3CCachePath);
            PCEditor = new PanelCarouselEditor();

            // All three lists get the same editor instances, so a change made through one list
            // shows in the others once they are repopulated.
            uiImageList.SkinEditor = SEditor;
            uiBackgroundList.SkinEditor = uiPanelList.SkinEditor = SEditor;
            uiBackgroundList.SkinImageListView = uiPanelList.SkinImageListView = uiImageList;
            uiBackgroundList.PanelEditorCollection = uiPanelList.PanelEditorCollection = PEColl;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The panel lists take their thumbnails from the image list, so it is filled first.
            uiImageList.Populate();
            uiBackgroundList.Populate();
            uiPanelList.Populate();
        }

        private void menuSave_Click(object sender, EventArgs e)
        {
            // Both stores are flushed inside one block, skin images first and then the panel
            // collection.
            using (new GL.Block())
            {
                SEditor.Flush();
                PEColl.Flush();
            }
        }

        private void menuOptions_Click(object sender, EventArgs e)
        {
            new OptionsForm().ShowDialog();

            // The restores end with Application.Exit, which closes this window. Under Mono the
            // dialog's loop takes the quit it posts, so the program is ended here.
            if (IsDisposed)
                Environment.Exit(0);
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void menuImport_Click(object sender, EventArgs e)
        {
            // Only files matching these image extensions can be picked. The handler that Import
            // returns is added to the list directly, so the list is not rebuilt.
            BrowseForm diag = new BrowseForm(new string[] { "*.bmp", "*.jpg", "*.jpeg", "*.gif", "*.png" });
            diag.Selectable = BrowseForm.SelectableType.Files;
            diag.ImagesAsThumbnails = true;

            if (diag.ShowDialog() == DialogResult.OK)
            {
                uiImageList.AddItem(SEditor.Import(diag.Selected));
            }
        }

        private void menuRename_Click(object sender, EventArgs e)
        {
            // With nothing selected, the command does nothing.
            SkinImageHandler SIH = uiImageList.SelectedValue;
            if (SIH == null)
                return;

            TextInputPopUp Input = new TextInputPopUp("Rename", "New name", SIH.Name);
            if (Input.ShowDialog() != DialogResult.OK)
                return;

            using (new GL.Block())
            {
                // The old name is captured before the assignment because the background search
                // below matches against it.
                string OldName = SIH.Name;
                SIH.Name = Input.InputText;
                uiImageList.UpdateItem(uiImageList.Selected);

                // The backgrounds still name the old image until they are pointed at the new name.
                if (PromptUpdateAfterRename && MessageBox.Show("Update the backgrounds that use \"" + OldName + "\"?", "Rename", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    foreach (PanelEditor Background in PEColl.BackgroundPanels)
                    {
                        foreach (PanelEditor.AttributeChange Change in Background)
                        {
                            if (Change.Value == OldName)
                                Change.NewValue = SIH.Name;
                        }
                    }
                    // The collection is written right away and the background list rebuilt, so the
                    // list shows the new image names.
                    PEColl.Flush();
                    uiBackgroundList.Populate();
                }
            }
        }

        private void menuDelete_Click(object sender, EventArgs e)
        {
            if (!uiImageList.HasSelection)
                return;

            // The image is removed from the editor first and then from the list, while the
            // selection still points at it.
            SEditor.Remove(uiImageList.SelectedValue);
            uiImageList.RemoveItem(uiImageList.Selected);
        }

        private void menuEdit_Click(object sender, EventArgs e)
        {
            SkinImageHandler SIH = uiImageList.SelectedValue;
            if (SIH == null)
                return;

            // The editor path is a session setting, so an empty path stops the command with a
            // hint.
            if (ExternalImageEditor == "")
            {
                MessageBox.Show("Choose an image editor in Options first.");
                return;
            }

            // GetImage extracts the image into the cache, where the editor changes it.
            SIH.GetImage().Dispose();
            // The path is quoted so a cache path with spaces reaches the editor as one argument.
            Process.Start(ExternalImageEditor, "\"" + SIH.ImagePath + "\"");
        }

        private void menuResize_Click(object sender, EventArgs e)
        {
            SkinImageHandler SIH = uiImageList.SelectedValue;
            if (SIH == null)
                return;

            // The size is typed as in Index.xml, e.g. "320,240".
            TextInputPopUp Input = new TextInputPopUp("Constrained resize", "New size (width,height)", SIH.ImageSize.Width.ToString() + "," + SIH.ImageSize.Height.ToString());
            if (Input.ShowDialog() != DialogResult.OK)
                return;

            using (new GL.Block())
            {
                try
                {
                    // "320,240" splits into ["320","240"], giving Size(320,240). Input with no
                    // comma fails on ss[1], and non-numeric text fails in Convert. Both errors are
                    // caught below, so the image is left untouched. Parts after the second are
                    // ignored.
                    string[] ss = Input.InputText.Split(',');
                    Size s = new Size(Convert.ToInt32(ss[0]), Convert.ToInt32(ss[1]));

                    // The using blocks dispose each intermediate bitmap after SetImage has taken
                    // the final canvas, which is filled with CanvasColor.
                    using (BitmapEx Image = SIH.GetImage())
                    using (BitmapEx Resized = Image.ResizeConstrained(s))
                    using (BitmapEx Canvas = Resized.IncreaseCanvas(s, CanvasColor))
                    {
                        SIH.SetImage(Canvas);
                    }

                    // The thumbnail is regenerated because the stored image has just changed size.
                    SIH.Refresh(SkinEditor.RefreshType.RegenerateThumb);
                    uiImageList.UpdateItem(uiImageList.Selected);
                }
                catch (Exception E) { GL.Post("Failed to resize image", E); }
            }
        }

        private void menuRefreshThumbs_Click(object sender, EventArgs e)
        {
            RefreshImages(SkinEditor.RefreshType.Default);
        }

        private void menuRegenerateThumbs_Click(object sender, EventArgs e)
        {
            RefreshImages(SkinEditor.RefreshType.RegenerateThumb);
        }

        private void menuRevertImages_Click(object sender, EventArgs e)
        {
            RefreshImages(SkinEditor.RefreshType.RevertImageAndThumb);
        }

        /// <summary>
        /// All three lists are repopulated because the background and panel lists show thumbnails
        /// from the refreshed images.
        /// </summary>
        private void RefreshImages(SkinEditor.RefreshType type)
        {
            SEditor.RefreshChildren(type);
            uiImageList.Populate();
            uiBackgroundList.Populate();
            uiPanelList.Populate();
        }

        private void menuEditPanel_Click(object sender, EventArgs e)
        {
            PanelEditor PE = null;
            // The panel is taken from whichever of the two panel tabs is showing. On the Images
            // tab PE stays null and the command ends.
            if (uiTabs.SelectedTab == uiBackgroundsTab)
                PE = uiBackgroundList.SelectedValue;
            else if (uiTabs.SelectedTab == uiPanelsTab)
                PE = uiPanelList.SelectedValue;
            if (PE == null)
                return;

            // Cancel reloads the panel index from the cache, which drops the edit.
            if (new PanelEditorForm(PEColl, PE, uiImageList).ShowDialog() == DialogResult.OK)
                PEColl.Flush();
            else
                PEColl.DeSerializeSelf();

            // Both lists are rebuilt whether the edit was kept or reloaded.
            uiBackgroundList.Populate();
            uiPanelList.Populate();
        }

        private void menuRemoveBackground_Click(object sender, EventArgs e)
        {
            if (!uiBackgroundList.HasSelection)
                return;

            // The background leaves both the collection and the list, and the collection is
            // written at once.
            PEColl.Remove(uiBackgroundList.SelectedValue);
            uiBackgroundList.RemoveItem(uiBackgroundList.Selected);
            PEColl.Flush();
        }

        private void menuAssignBackground_Click(object sender, EventArgs e)
        {
            // The background always comes from the Backgrounds tab selection, even while the
            // Panels tab is showing.
            if (!uiBackgroundList.HasSelection)
            {
                MessageBox.Show("Select a background on the Backgrounds tab first.");
                return;
            }

            uiPanelList.AssignBackgroundToChecked(uiBackgroundList.SelectedValue);
        }

        private void menuCheckAll_Click(object sender, EventArgs e)
        {
            uiPanelList.CheckAll();
        }

        private void menuUncheckAll_Click(object sender, EventArgs e)
        {
            uiPanelList.UnCheckAll();
        }

        private void menuInvertChecks_Click(object sender, EventArgs e)
        {
            uiPanelList.InvertChecked();
        }

        private void menuApply_Click(object sender, EventArgs e)
        {
            // A checked panel shows its chosen background, an unchecked one its original.
            foreach (KeyValuePair<ListViewItem, PanelEditor> Item in uiPanelList.Dictionary)
            {
                // Every panel in the list is updated, not just the selected one, and a single
                // Flush then writes them all.
                Item.Value.Enabled = Item.Key.Checked;
            }
            PEColl.Flush();
        }
    }
}
