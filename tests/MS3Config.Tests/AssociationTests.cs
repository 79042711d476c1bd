/*
 * Associates two extensions with a program, moves one of them to another program, and checks which
 * extensions are reported as not pointing at the first program. It then writes an enum through
 * RegistryWrapper into existing values of two different kinds.
 */
using System;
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
        // This moves .ms3b over to Other.Program, so CheckAssociation lists it alongside .ms3none,
        // which was never registered.
        manager.Associate("Other.Program", new[] { ".ms3b" });

        Assert.Equal(new[] { ".ms3b", ".ms3none" }, manager.CheckAssociation("MS3Config.Skin", ".ms3a", ".ms3b", ".ms3none"));
        // The program path is stored as the command of the open verb.
        using (RegistryKey command = Registry.ClassesRoot.OpenSubKey(@"MS3Config.Skin\shell\open\command"))
            Assert.Equal("/opt/ms3config/MS3Config.exe", command.GetValue(""));

        // An enum is written in the kind that the value already has.
        using (RegistryKey key = Registry.ClassesRoot.CreateSubKey("MS3Config.Kinds"))
        {
            key.SetValue("Binary", new byte[4], RegistryValueKind.Binary);
            key.SetValue("String", "x00000000");
        }
        RegistryWrapper registry = new RegistryWrapper();
        registry.Write("MS3Config.Kinds", "Binary", AttributeTargets.Field);
        registry.Write("MS3Config.Kinds", "String", AttributeTargets.Field);

        // AttributeTargets.Field is 256, or 0x100. The binary value holds it as the little-endian
        // bytes 0, 1, 0, 0, and the string keeps its x-prefixed form of eight hex digits.
        Assert.Equal(new byte[] { 0, 1, 0, 0 }, (byte[])registry.Read("MS3Config.Kinds", "Binary"));
        Assert.Equal("x00000100", registry.Read("MS3Config.Kinds", "String"));
    }
}
