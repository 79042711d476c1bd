/*
 * Opens the main window through Harness.Open and checks the counts the laid-out shell gives: three
 * skin images with three large thumbnails, two background panels and three dialog panels.
 */
using System.Windows.Forms;
using MS3Config;
using Xunit;

public class MainFormTests
{
    [Fact]
    public void OpensOnTheShellWithItsImagesAndPanelsListed()
    {
        using (MainForm form = Harness.Open())
        {
            SkinImageListView images = Harness.Get<SkinImageListView>(form, "uiImageList");
            Assert.Equal(3, images.Count);
            Assert.Equal(2, Harness.Get<BackgroundPanelListView>(form, "uiBackgroundList").Count);
            DialogPanelListView panels = Harness.Get<DialogPanelListView>(form, "uiPanelList");
            Assert.Equal(3, panels.Count);
            Assert.Equal(3, images.LargeThumbs.Images.Count);
        }
    }
}
