/*
 * Builds a small folder and drives BrowseForm through its private handlers. The checks cover the
 * listing, the view switches, deleting, renaming, picking a file, cancelling with Escape, and
 * expanding the folder tree from the default root. Each action inside a dialog runs from a
 * Harness.OnDialog timer within ShowDialog's modal loop. The results are collected in a list and
 * asserted after the dialog closes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using obbeVo.WinForms;
using Xunit;

public class BrowseFormTests
{
    /// <summary>
    /// Calls the private KeyPress handler with a null sender, as a key typed into the form would.
    /// </summary>
    static void Key(Form browse, char key)
    {
        browse.GetType().GetMethod("BrowseForm_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(browse, new object[] { null, new KeyPressEventArgs(key) });
    }

    [Fact]
    public void ListsAFolderThroughTheShellDeletesAndRenamesFiles()
    {
        string root = Path.Combine(Harness.Bin, "browse");
        // The folder is cleared first, so files left by an earlier run don't change the listing or
        // the counts.
        if (Directory.Exists(root))
            Directory.Delete(root, true);
        Directory.CreateDirectory(Path.Combine(root, "sub"));
        File.WriteAllText(Path.Combine(root, "notes.txt"), "notes");
        File.WriteAllText(Path.Combine(root, "old.txt"), "old");
        using (Bitmap picture = new Bitmap(8, 8))
            picture.Save(Path.Combine(root, "a.bmp"), ImageFormat.Bmp);

        List<string> seen = new List<string>();
        using (BrowseForm browse = new BrowseForm())
        {
            browse.RootFolder = root;
            browse.DefaultView = View.Details;
            Harness.OnDialog(form =>
            {
                TreeView tree = Harness.Get<TreeView>(form, "uiFolderTree");
                ListView files = Harness.Get<ListView>(form, "uiFileList");
                // The root node should have one child, for the subfolder "sub".
                seen.Add(tree.Nodes[0].Nodes.Count.ToString());
                tree.SelectedNode = tree.Nodes[0];
                foreach (ListViewItem item in files.Items)
                    seen.Add(item.Text + ":" + item.SubItems[2].Text);

                Harness.Click(form, "uiLargeIconView_Click");
                // Two icons are expected here, for three files of two types.
                seen.Add(files.LargeImageList.Images.Count + " large icons");
                Harness.Click(form, "uiSmallIconView_Click");
                Harness.Click(form, "uiListView_Click");
                Harness.Click(form, "uiDetailView_Click");

                Harness.Select(files, "notes.txt");
                Harness.Click(form, "uiDelete_Click");
                Harness.Select(files, "old.txt");
                Harness.Click(form, "uiRename_Click");
                // Ctrl+C (character 3) is sent while the rename box is open; the rename still
                // completes afterwards.
                Key(form, (char)3);
                Harness.Get<TextBox>(form, "uiRenameBox").Text = "new.txt";
                Key(form, '\r');
                // Two files are left: notes.txt was deleted and old.txt became new.txt.
                seen.Add(files.Items.Count + " files");
                files.Focus();
                Harness.Select(files, "new.txt");
                // Enter on the selected file closes the dialog with OK and sets Selected to that
                // file.
                Key(form, '\r');
            });
            Assert.Equal(DialogResult.OK, browse.ShowDialog());
            Assert.Equal(new[] { "1", "a.bmp:BMP File", "notes.txt:TXT File", "old.txt:TXT File", "2 large icons", "2 files" }, seen);
            Assert.EndsWith("new.txt", browse.Selected.ToString());

        }
        using (BrowseForm browse = new BrowseForm())
        {
            browse.RootFolder = root;
            // Escape (character 27) closes the dialog with Cancel.
            Harness.OnDialog(form => Key(form, (char)27));
            Assert.Equal(DialogResult.Cancel, browse.ShowDialog());
        }
        // From the default root, the folders below the first level are listed too.
        using (BrowseForm browse = new BrowseForm())
        {
            Harness.Click(browse, "BrowseForm_Load");
            // This expects a path that starts with '/': element 1 is the first folder below the
            // root, and element 2 the next one.
            string first = Harness.Bin.Split('/')[1];
            TreeNode top = Harness.Get<TreeView>(browse, "uiFolderTree").Nodes[0].Nodes.Cast<TreeNode>().First(node => node.Text.EndsWith(first));
            top.Expand();
            Assert.Contains(top.Nodes.Cast<TreeNode>(), node => node.Text.EndsWith(Harness.Bin.Split('/')[2]));
        }
        // The disk itself must show the deletion and the rename.
        Assert.Equal(new[] { "a.bmp", "new.txt" }, Directory.GetFiles(root).Select(Path.GetFileName).OrderBy(name => name));
    }
}
