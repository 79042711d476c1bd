/*
 * Drives the options window against the main window and the shell laid out by Harness. It checks
 * backup and restore of the layout and image archives and of carousel panel keys in the registry,
 * and the restore of stock images and stock panel states. It also checks the session settings for
 * the external image editor, canvas colour and rename prompt. Dialogs are set up before each click
 * through Harness.Answer and Harness.OnDialog. ResizeNight leaves a change to Night, and
 * AfterANewStartNightIsStock opens a fresh main window to show that a restore replaced it.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using MS3Config;
using obbeVo.Common;
using obbeVo.Imaging;
using obbeVo.WinForms;
using Xunit;

public class OptionsTests
{
    /// <summary>
    /// Registry path under the local machine hive with one numbered subkey per carousel panel; the
    /// backup test edits keys 1 and 3.
    /// </summary>
    const string Panels = @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen\Panels";

    [Fact]
    public void BackupThenRestoreBringsBackTheArchivesAndTheCarouselPanels()
    {
        using (MainForm form = Harness.Open())
        using (OptionsForm options = new OptionsForm())
        {
            // The layouts archive is held in memory before the backup so the restore can be
            // compared byte for byte.
            byte[] layouts = File.ReadAllBytes(Harness.Layouts);
            Harness.Answer(DialogResult.OK);
            Harness.Click(options, "uiBackup_Click");
            // Night is resized after the backup, so the restore must undo a change that the backup
            // does not hold.
            ResizeNight(form);

            // Every backed-up source is damaged: layouts removed, images emptied, panel 3 deleted
            // and panel 1's text changed.
            File.Delete(Harness.Layouts);
            File.WriteAllText(Harness.Images, "");
            Registry.LocalMachine.DeleteSubKeyTree(Panels + @"\3");
            using (RegistryKey panel = Registry.LocalMachine.OpenSubKey(Panels + @"\1", true))
                panel.SetValue("Text", "Changed");

            Harness.Answer(DialogResult.OK);
            Harness.Click(options, "uiRestore_Click");
            Assert.Equal(layouts, File.ReadAllBytes(Harness.Layouts));
            // The restored images must match the backupb file in Harness.Bin and must not be
            // empty.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Harness.Bin, "backupb")), File.ReadAllBytes(Harness.Images));
            Assert.NotEqual(0, new FileInfo(Harness.Images).Length);
            using (RegistryKey panel = Registry.LocalMachine.OpenSubKey(Panels + @"\1"))
                Assert.Equal("Favourite contacts", panel.GetValue("Text"));
            using (RegistryKey panel = Registry.LocalMachine.OpenSubKey(Panels + @"\3"))
                Assert.Equal(":CALENDAR", panel.GetValue("Name"));
        }
        // The form is disposed at once; only its checks on Night's size matter here.
        AfterANewStartNightIsStock().Dispose();
    }

    [Fact]
    public void RestoreStockImageArchiveAndPanelStates()
    {
        using (MainForm form = Harness.Open())
        using (OptionsForm options = new OptionsForm())
        {
            ResizeNight(form);
            // The resize is saved first, so the image archive differs from stock before the
            // restore.
            Harness.Click(form, "menuSave_Click");
            // Two confirmations are set up: the warning is accepted with Yes and the next message
            // is answered OK.
            Harness.OnDialog(warning => { Harness.Answer(DialogResult.OK); warning.DialogResult = DialogResult.Yes; });
            Harness.Click(options, "uiRestoreStockImageArchive_Click");
            Assert.Equal(File.ReadAllBytes(Path.Combine(Harness.Bin, "MS3Config.dat")), File.ReadAllBytes(Harness.Images));
        }

        using (MainForm form = AfterANewStartNightIsStock())
        using (OptionsForm options = new OptionsForm())
        {
            // One of the two backgrounds is removed and flushed, so the stock restore has one to
            // bring back. The count of 2 is checked both in memory and in the archive's state
            // file.
            MainForm.PEColl.Remove(MainForm.PEColl.BackgroundPanels[0]);
            MainForm.PEColl.Flush();
            Harness.OnDialog(warning => { Harness.Answer(DialogResult.OK); warning.DialogResult = DialogResult.Yes; });
            Harness.Click(options, "uiRestoreStockPanelStates_Click");
            Assert.Equal(2, MainForm.PEColl.BackgroundPanels.Count);
            Assert.Equal(2, Harness.Entry(Harness.Layouts, "MS3CPanelStates.xml").SelectNodes("//PanelEditor[@Type='Background']").Count);
        }
    }

    /// <summary>
    /// Night resized in the cache, as Image > Constrained resize leaves it.
    /// </summary>
    static void ResizeNight(MainForm form)
    {
        Harness.Select(Harness.Get<SkinImageListView>(form, "uiImageList"), "Night");
        // The input "100,80" is read as width then height, as the size assertion shows.
        Harness.OnDialog(input => { ((TextInputPopUp)input).InputText = "100,80"; input.DialogResult = DialogResult.OK; });
        Harness.Click(form, "menuResize_Click");
        Assert.Equal(new Size(100, 80), MainForm.SEditor["Night"].ImageSize);
    }

    /// <summary>
    /// The main window started again on the restored shell, with Night read as the archive holds it.
    /// </summary>
    static MainForm AfterANewStartNightIsStock()
    {
        MainForm form = new MainForm();
        form.Show();
        // Pumping the message loop once lets the shown form finish loading before Night is read.
        Application.DoEvents();
        // 48 by 64 is Night's size as the archive holds it; both the handler's recorded size and
        // the decoded image must show it.
        Assert.Equal(new Size(48, 64), MainForm.SEditor["Night"].ImageSize);
        using (BitmapEx image = MainForm.SEditor["Night"].GetImage())
            Assert.Equal(new Size(48, 64), image.Size);
        return form;
    }

    [Fact]
    public void ImageEditorCanvasColourAndPromptOnRenameAreKeptForTheSession()
    {
        string editor = Path.Combine(Harness.Bin, "editor.sh");
        // The old args file is deleted first, so the wait below cannot see a file left by an
        // earlier run.
        File.Delete(editor + ".args");
        // The script writes its first argument to editor.sh.args, so the test can see which path
        // the edit passed on.
        File.WriteAllText(editor, "#!/bin/sh\nprintf '%s' \"$1\" > \"$0.args\"\n");
        Process.Start("chmod", "+x " + editor).WaitForExit();

        using (MainForm form = Harness.Open())
        using (OptionsForm options = new OptionsForm())
        {
            Harness.OnDialog(browse => { ((BrowseForm)browse).Selected = editor; browse.DialogResult = DialogResult.OK; });
            Harness.Click(options, "uiChooseImageEditor_Click");
            Assert.Equal(new FilePath(editor).Full, MainForm.ExternalImageEditor);
            Harness.Select(Harness.Get<SkinImageListView>(form, "uiImageList"), "Night");
            Harness.Click(form, "menuEdit_Click");
            // Polls up to 100 times at 50 ms, about five seconds, for the script to write its
            // argument.
            for (int i = 0; i < 100 && !File.Exists(editor + ".args"); i++)
                System.Threading.Thread.Sleep(50);
            // The editor must receive the cached image path, and that file must exist for it to
            // open.
            Assert.Equal(MainForm.SEditor["Night"].ImagePath.Full, File.ReadAllText(editor + ".args"));
            Assert.True(MainForm.SEditor["Night"].ImagePath.Exists);

            // The picker is closed without a dialog result, yet the chosen colour is still
            // expected to be kept.
            Harness.OnDialog(picker => { ((ColorPickerForm)picker).Color = Color.FromArgb(0, 128, 0); picker.Close(); });
            Harness.Click(options, "uiChooseCanvasColor_Click");
            Assert.Equal(Color.FromArgb(0, 128, 0).ToArgb(), MainForm.CanvasColor.ToArgb());

            // With the prompt on, a yes points the backgrounds at the new name; with it off nothing asks.
            SkinImageListView images = Harness.Get<SkinImageListView>(form, "uiImageList");
            Harness.OnDialog(input =>
            {
                ((TextInputPopUp)input).InputText = "Dusk";
                Harness.Answer(DialogResult.Yes);
                input.DialogResult = DialogResult.OK;
            });
            Harness.Click(form, "menuRename_Click");
            // Yes updates messages.xml, whose title portrait named Night, to the new name.
            Assert.Equal("Dusk", Harness.Entry(Harness.Layouts, "messages.xml").SelectSingleNode("layout/title/@portrait").Value);

            // Unchecking the box is expected to clear the setting at once, with no apply step.
            Harness.Get<CheckBox>(options, "uiPromptOnRename").CheckState = CheckState.Unchecked;
            Assert.False(MainForm.PromptUpdateAfterRename);
            bool asked = false;
            Timer question = null;
            Harness.OnDialog(input =>
            {
                ((TextInputPopUp)input).InputText = "Dawn";
                // This handler is set up only once the rename dialog is open, so it catches any
                // question that follows the rename.
                question = Harness.OnDialog(box => { asked = true; box.DialogResult = DialogResult.No; });
                input.DialogResult = DialogResult.OK;
            });
            Harness.Click(form, "menuRename_Click");
            // The timer behind that handler is disposed so it cannot answer dialogs in later
            // steps.
            question.Dispose();
            Assert.False(asked);
            Assert.Equal("Dawn", images.SelectedValue.Name);
            // Night's first change still names Dusk: with the prompt off, the rename to Dawn
            // leaves the panel references alone.
            Assert.Equal("Dusk", ((PanelEditor.AttributeChange)MainForm.PEColl["Night"][0]).Value);
        }
    }
}
