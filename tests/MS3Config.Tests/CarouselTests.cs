/*
 * Lays out a fresh shell and reads the carousel panels from the NowScreen registry keys. It then
 * changes a display name, writes the panels back, and rereads them after a gap appears in the
 * panel numbers.
 */
using Microsoft.Win32;
using MS3Config;
using Xunit;

public class CarouselTests
{
    const string NowScreen = @"Software\Spb Software House 2\Spb Mobile Shell\NowScreen";

    [Fact]
    public void ReadsThePanelsInOrderAndWritesThemBack()
    {
        Harness.LayOutShell();
        // The device's reads keep a string's trailing null.
        using (RegistryKey home = Registry.LocalMachine.OpenSubKey(NowScreen + @"\Panels\0", true))
            home.SetValue("Name", home.GetValue("Name") + "\0");
        PanelCarouselEditor carousel = new PanelCarouselEditor();
        Assert.Equal(4, carousel.Count);
        // The stored name is ":HOME" plus a null, so the carousel drops both the colon prefix and
        // the trailing null.
        Assert.Equal("HOME", carousel[0].Name);
        PanelCarouselEntry contacts = carousel[1];
        Assert.Equal("CONTACTS", contacts.Name);
        Assert.Equal("Favourite contacts", contacts.DisplayName);
        Assert.Equal("contacts.xml", contacts.PanelFileName);
        Assert.Equal("Normal Mode", contacts.Mode);

        contacts.DisplayName = "People";
        // The layouts key is deleted before Flush. The checks below then show that Flush rewrites
        // it from the carousel's own data, including the second-mode entry.
        Registry.LocalMachine.DeleteSubKeyTree(NowScreen + @"\Layouts\:CONTACTS");
        carousel.Flush();
        using (RegistryKey panel = Registry.LocalMachine.OpenSubKey(NowScreen + @"\Panels\1"))
        {
            Assert.Equal("People", panel.GetValue("Text"));
            Assert.Equal(":CONTACTS", panel.GetValue("Name"));
            // The ManageFavs value survives the rewrite, and Home stays absent for a panel that
            // never had it.
            Assert.Equal(1, panel.GetValue("ManageFavs"));
            Assert.Null(panel.GetValue("Home"));
        }
        using (RegistryKey layout = Registry.LocalMachine.OpenSubKey(NowScreen + @"\Layouts\:CONTACTS"))
            Assert.Equal("Advanced Mode", layout.GetValue("contacts.xml2"));

        // A gap in the numbered panels hides the ones after it.
        Registry.LocalMachine.DeleteSubKeyTree(NowScreen + @"\Panels\2");
        carousel.Revert();
        // Panels 0, 1 and 3 remain, but reading stops at the missing 2. The renamed panel keeps
        // "People" because Flush saved it.
        Assert.Equal(2, carousel.Count);
        Assert.Equal("People", carousel[1].DisplayName);
    }
}
