/*
 * Two tests drive MainForm's menu handlers against the image archive and the Cache folder. The
 * first test imports, renames, resizes, deletes and saves images, then reads Index.xml and the
 * stored entries back from the archive. The second test refreshes and regenerates thumbnails,
 * resizes an image and reverts the images, and checks the cached files. Modal dialogs are answered
 * through Harness.OnDialog timers, which are armed before the handler that opens them.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using MS3Config;
using obbeVo.WinForms;
using Xunit;

public class ImageTests
{
    [Fact]
    public void ImportRenameDeleteResizeAndSaveReachTheImageArchive()
    {
        // A 20x10 red PNG is written as the file to import.
        string source = Path.Combine(Harness.Bin, "imported.png");
        using (Bitmap red = new Bitmap(20, 10))
        {
            using (Graphics g = Graphics.FromImage(red))
                g.Clear(Color.Red);
            red.Save(source, ImageFormat.Png);
        }

        using (MainForm form = Harness.Open())
        {
            SkinImageListView images = Harness.Get<SkinImageListView>(form, "uiImageList");
            Harness.OnDialog(browse => { ((BrowseForm)browse).Selected = source; browse.DialogResult = DialogResult.OK; });
            Harness.Click(form, "menuImport_Click");
            // The import adds one entry; the later delete brings the count back to three.
            Assert.Equal(4, images.Count);

            Harness.Select(images, "imported");
            DialogResult afterCopy = DialogResult.Abort;
            Harness.OnDialog(input =>
            {
                // Sends Ctrl+C (character 3) to the popup's text box; the popup must stay open,
                // which the check on afterCopy confirms.
                input.GetType().GetMethod("uiText_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(input, new object[] { null, new KeyPressEventArgs((char)3) });
                afterCopy = input.DialogResult;
                ((TextInputPopUp)input).InputText = "Sunset";
                // This arms a timer before OK is set, so the next modal window that opens after
                // the rename is accepted is closed with No.
                Harness.Answer(DialogResult.No);
                input.DialogResult = DialogResult.OK;
            });
            Harness.Click(form, "menuRename_Click");
            Assert.Equal(DialogResult.None, afterCopy);
            Assert.Equal("Sunset", images.SelectedValue.Name);

            MainForm.CanvasColor = Color.Blue;
            Harness.OnDialog(input => { ((TextInputPopUp)input).InputText = "40,40"; input.DialogResult = DialogResult.OK; });
            Harness.Click(form, "menuResize_Click");

            Harness.Select(images, "Night");
            Harness.Click(form, "menuDelete_Click");
            Assert.Equal(3, images.Count);

            Harness.Click(form, "menuSave_Click");
        }

        // The renamed image keeps its file name imported.bmp, and its Size shows the resize.
        XmlDocument index = Harness.Entry(Harness.Images, "Index.xml");
        Assert.Null(index.SelectSingleNode("skin/items/item/Bitmap[@Name='Night']"));
        Assert.Equal("40,40", index.SelectSingleNode("skin/items/item/Bitmap[@Name='Sunset']/@Size").Value);
        Assert.Equal("imported.bmp", index.SelectSingleNode("skin/items/item/Bitmap[@Name='Sunset']/@Image").Value);
        using (ZipFile zip = ZipFile.Read(Harness.Images))
        using (MemoryStream stream = new MemoryStream())
        {
            // Deleting an image removes its bitmap from the archive, and the imported image gains
            // a .thm thumbnail entry.
            Assert.Null(zip["night.bmp"]);
            Assert.NotNull(zip["imported.thm"]);
            zip.Password = "ARCHIVE_PASSWORD_PLACEHOLDER";
            zip["imported.bmp"].Extract(stream);
            using (Bitmap saved = new Bitmap(stream))
            {
                // The 20x10 red image is expected centred on a 40x40 blue canvas. Columns 10 to 29
                // and rows 15 to 24 are red, so (20, 2) is blue and (20, 20) is red.
                Assert.Equal(Color.Blue.ToArgb(), saved.GetPixel(20, 2).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), saved.GetPixel(20, 20).ToArgb());
            }
        }
    }

    [Fact]
    public void RefreshRegenerateAndRevertRebuildThumbnailsAndImages()
    {
        using (MainForm form = Harness.Open())
        {
            string cache = Path.Combine(Harness.Bin, "Cache");
            SkinImageListView images = Harness.Get<SkinImageListView>(form, "uiImageList");

            // A refresh keeps a rename that is not saved yet.
            MainForm.SEditor["Night"].Name = "Moon";
            // Refresh must rebuild the deleted thumbnail, and the unsaved rename must still find
            // the image as Moon.
            File.Delete(Path.Combine(cache, "night.thm"));
            Harness.Click(form, "menuRefreshThumbs_Click");
            Assert.True(File.Exists(Path.Combine(cache, "night.thm")));
            Assert.NotNull(MainForm.SEditor["Moon"]);
            // The name is restored so that the later steps can find Night.
            MainForm.SEditor["Moon"].Name = "Night";

            // Regenerating rebuilds the thumbnail rather than taking the archived one.
            using (Bitmap dot = new Bitmap(1, 1))
                dot.Save(Path.Combine(cache, "night.thm"), ImageFormat.Jpeg);
            using (ZipFile zip = ZipFile.Read(Harness.Images))
            {
                zip.Password = "ARCHIVE_PASSWORD_PLACEHOLDER";
                // An empty directory path puts the 1x1 thumbnail at the archive root, in place of
                // the stored one.
                zip.UpdateFile(Path.Combine(cache, "night.thm"), "");
                zip.Save();
            }
            Harness.Click(form, "menuRegenerateThumbs_Click");
            using (Bitmap thumb = new Bitmap(Path.Combine(cache, "night.thm")))
                Assert.Equal(128, thumb.Height);

            Harness.Select(images, "Night");
            Harness.OnDialog(input => { ((TextInputPopUp)input).InputText = "10,10"; input.DialogResult = DialogResult.OK; });
            Harness.Click(form, "menuResize_Click");
            Assert.Equal(new Size(10, 10), MainForm.SEditor["Night"].ImageSize);

            Harness.Click(form, "menuRevertImages_Click");
            // Revert restores the stock 48x64 size, both in the editor and in the cached
            // night.bmp, and leaves three images.
            Assert.Equal(new Size(48, 64), MainForm.SEditor["Night"].ImageSize);
            using (Bitmap image = new Bitmap(Path.Combine(cache, "night.bmp")))
                Assert.Equal(new Size(48, 64), image.Size);
            Assert.Equal(3, images.Count);
        }
    }
}
