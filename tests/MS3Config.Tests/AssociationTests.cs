using BrendanGrant.Helpers.FileAssociation;
using Microsoft.Win32;
using Xunit;

public class AssociationTests
{
    [Fact]
    public void AssociatesExtensionsAndReportsOnesThatPointElsewhere()
    {
        AssociationManager manager = new AssociationManager();
        manager.Associate("MS3Config.Skin", "/opt/ms3config/MS3Config.exe", ".ms3a", ".ms3b");
        manager.Associate("Other.Program", new[] { ".ms3b" });

        Assert.Equal(new[] { ".ms3b", ".ms3none" }, manager.CheckAssociation("MS3Config.Skin", ".ms3a", ".ms3b", ".ms3none"));
        using (RegistryKey command = Registry.ClassesRoot.OpenSubKey(@"MS3Config.Skin\shell\open\command"))
            Assert.Equal("/opt/ms3config/MS3Config.exe", command.GetValue(""));
    }
}
