/*
 * Tests the skin image handlers against the image archive and the Cache folder: how Refresh finds
 * a thumbnail, how SetImage replaces it, and when Flush writes the archive's index. ArchiveEntry
 * opens the archive with its password and returns an entry's bytes, or null when the entry is
 * absent. Each test opens the main window through Harness.Open(false) and works on
 * MainForm.SEditor.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Ionic.Zip;
using MS3Config;
using obbeVo.Imaging;
using Xunit;

public class SkinTests
{
    static readonly string Cache = Path.Combine(Harness.Bin, "Cache");

    static byte[] ArchiveEntry(string name)
    {
        using (ZipFile zip = ZipFile.Read(Harness.Images))
        using (MemoryStream stream = new MemoryStream())
        {
            zip.Password = "ARCHIVE_PASSWORD_PLACEHOLDER";
            // A missing entry returns null rather than throwing, and the first Refresh check
            // relies on that.
            if (zip[name] == null)
                return null;
            zip[name].Extract(stream);
            return stream.ToArray();
        }
    }

    [Fact]
    public void RefreshRebuildsAMissingThumbnailThenExtractsItUnlessTheImageIsNewer()
    {
        using (Harness.Open(false))
        {
            SkinImageHandler night = MainForm.SEditor["Night"];
            string thumb = Path.Combine(Cache, "night.thm");

            // No thumbnail anywhere: it is rebuilt from the archived image and stored in the archive.
            Assert.Null(ArchiveEntry("night.thm"));
            night.Refresh();
            Assert.Equal(File.ReadAllBytes(thumb), ArchiveEntry("night.thm"));

            // The cached thumbnail is gone: the archived one is extracted.
            File.Delete(thumb);
            night.Refresh();
            Assert.Equal(ArchiveEntry("night.thm"), File.ReadAllBytes(thumb));

            // A cached image newer than the archived thumbnail wins, and nothing is written yet.
            File.Delete(thumb);
            using (Bitmap edit = new Bitmap(10, 10))
                edit.Save(Path.Combine(Cache, "night.bmp"), ImageFormat.Bmp);
            File.SetLastWriteTime(Path.Combine(Cache, "night.bmp"), DateTime.Now.AddMinutes(1));
            // With Expanded cleared, the thumbnail is expected to come from the 10 by 10 bitmap
            // scaled to 128 by 128, and no night.thm is written yet.
            night.Expanded = false;
            night.Refresh();
            Assert.Equal(new Size(128, 128), night.Thumb.Size);
            Assert.False(File.Exists(thumb));

            // A new image replaces the loaded thumbnail.
            using (Bitmap wide = new Bitmap(20, 10))
                wide.Save(Path.Combine(Harness.Bin, "wide.bmp"), ImageFormat.Bmp);
            using (BitmapEx wide = new BitmapEx(Path.Combine(Harness.Bin, "wide.bmp")))
                night.SetImage(wide);
            // A 20 by 10 image fits the 128 square as 128 by 64, keeping its 2:1 ratio.
            Assert.Equal(new Size(128, 64), night.Thumb.Size);
        }
    }

    [Fact]
    public void FlushWritesTheIndexWhenTheThumbnailsComeFromTheCache()
    {
        using (Harness.Open(false))
        {
            SkinEditor skin = MainForm.SEditor;
            // The second refresh finds the thumbnails the first one left in the cache, which is
            // the case this test names.
            skin.RefreshChildren();
            skin.RefreshChildren();
            skin["Night"].Name = "Midnight";

            skin.Flush();
            // A successful flush clears Changed, and the index lists the new name.
            Assert.False(skin.Changed);
            Assert.NotNull(Harness.Entry(Harness.Images, "Index.xml").SelectSingleNode("skin/items/item/Bitmap[@Name='Midnight']"));
        }
    }

    [Fact]
    public void FlushOfAnImageInNeitherCacheNorArchiveLeavesTheArchiveAndKeepsTheChange()
    {
        using (Harness.Open(false))
        {
            SkinEditor skin = MainForm.SEditor;
            skin.RefreshChildren();
            byte[] before = File.ReadAllBytes(Harness.Images);
            // Ghost has no file in the cache or the archive. The flush must leave the archive
            // unchanged byte for byte and keep Changed set.
            skin.AddChild(new SkinImageHandler("Ghost", "ghost.bmp", DateTime.Now, new Size(4, 4)));

            skin.Flush();
            Assert.True(skin.Changed);
            Assert.Equal(before, File.ReadAllBytes(Harness.Images));
        }
    }
}
