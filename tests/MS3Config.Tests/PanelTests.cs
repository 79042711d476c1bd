/*
 * Checks through the main window that panel edits reach the saved layouts. It covers a
 * background's portrait image, a panel's chosen background, a cancelled edit, checked panels
 * taking an assigned background, and removing a background. Layout reads one background attribute
 * from a panel's layout entry and State finds a panel's element in the stored states, both read
 * from the layouts archive after each step.
 */
using System.Windows.Forms;
using System.Xml;
using MS3Config;
using Xunit;

public class PanelTests
{
    static string Layout(string panel, string attribute)
    {
        return Harness.Entry(Harness.Layouts, panel).SelectSingleNode("layout/background/@" + attribute).Value;
    }

    static XmlNode State(string panel)
    {
        return Harness.Entry(Harness.Layouts, "MS3CPanelStates.xml").SelectSingleNode("PanelEditorCollection/PanelEditor[@Name='" + panel + "']");
    }

    [Fact]
    public void EditsAssignmentsChecksAndRemovalsReachTheLayouts()
    {
        using (MainForm form = Harness.Open())
        {
            TabControl tabs = Harness.Get<TabControl>(form, "uiTabs");
            BackgroundPanelListView backgrounds = Harness.Get<BackgroundPanelListView>(form, "uiBackgroundList");
            DialogPanelListView panels = Harness.Get<DialogPanelListView>(form, "uiPanelList");

            // The Night background, which Messages shows, takes another portrait image.
            tabs.SelectedIndex = 1;
            // Only the portrait slot is set, so the landscape slot still reads Night.
            Harness.Select(backgrounds, "Night");
            Harness.OnDialog(editor =>
            {
                Harness.Select(Harness.Get<ListView>(editor, "uiImageList"), "Stock Landscape");
                Harness.Click(editor, "uiImageSetAsPortrait_Click");
                Harness.Click(editor, "menuApply_Click");
            });
            Harness.Click(form, "menuEditPanel_Click");
            Assert.Equal("Stock Landscape", Layout("messages.xml", "portrait"));
            Assert.Equal("Night", Layout("messages.xml", "landscape"));

            // Call chooses Night, and a cancelled edit of Messages is dropped.
            tabs.SelectedIndex = 2;
            Harness.Select(panels, "Call");
            Harness.OnDialog(editor =>
            {
                Harness.Select(Harness.Get<ListView>(editor, "uiBackgroundList"), "Night");
                Harness.Click(editor, "menuApply_Click");
            });
            Harness.Click(form, "menuEditPanel_Click");
            // The chosen background is kept in the panel states as BackgroundPanelName.
            Assert.Equal("Night", State("call.xml").Attributes["BackgroundPanelName"].Value);
            Harness.Select(panels, "Messages");
            Harness.OnDialog(editor =>
            {
                Harness.Select(Harness.Get<ListView>(editor, "uiBackgroundList"), "Stock");
                Harness.Click(editor, "menuCancel_Click");
            });
            Harness.Click(form, "menuEditPanel_Click");
            // Cancel leaves Messages on Night, as set before.
            Assert.Equal("Night", MainForm.PEColl["messages.xml"].Background.BackgroundPanelName);

            // Menu alone is checked, takes the selected Stock background, and the checks are applied.
            Harness.Click(form, "menuCheckAll_Click");
            // Check all followed by invert leaves every panel unchecked before Menu alone is
            // checked by hand.
            Harness.Click(form, "menuInvertChecks_Click");
            foreach (ListViewItem item in ((ListView)panels).Items)
                item.Checked = item.Text == "Menu";
            Harness.Select(backgrounds, "Stock");
            Harness.Click(form, "menuAssignBackground_Click");
            Harness.Click(form, "menuApply_Click");
            Assert.Equal("Stock Portrait", Layout("menu.xml", "portrait"));
            Assert.Equal("Stock Portrait", Layout("messages.xml", "portrait"));
            // Applied and Enabled are stored as the strings True and False.
            Assert.Equal("True", State("menu.xml").Attributes["Applied"].Value);
            Assert.Equal("False", State("messages.xml").Attributes["Enabled"].Value);

            Harness.Select(backgrounds, "Night");
            Harness.Click(form, "menuRemoveBackground_Click");
            // Removing Night drops its state element and leaves one background.
            Assert.Null(State("Night"));
            Assert.Equal(1, backgrounds.Count);
        }
    }
}
