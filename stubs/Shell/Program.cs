// Stand-in for the phone shell whose files and registry MS3Config edits: the shell itself is a
// host program that can't be had here. Given a folder, it lays it out as the shell's folder and
// writes the shell's registry values, so that MS3Config has a shell to work on:
// - qa_layouts.dat, zipped from the layout files kept as text in stubs/Shell/layouts (embedded
//   in this exe), with the stock panel index as MS3CPanelStates.xml at its root;
// - MS3Config.dat, a copy of the stock image archive;
// - InstallDir under the shell's key, and the carousel panels that PanelCarouselEditor reads.
// Usage: mono Shell.exe [shell folder] [folder of MS3Config.exe]; both default beside this exe.
using System;
using System.IO;
using System.Reflection;
using Ionic.Zip;
using Microsoft.Win32;

namespace Shell
{
    public static class Program
    {
        const string ShellKey = @"Software\Spb Software House 2\Spb Mobile Shell";

        public static void Main(string[] args)
        {
            string stock = args.Length > 1 ? args[1] : AppDomain.CurrentDomain.BaseDirectory;
            string folder = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(stock, "shell"));
            Directory.CreateDirectory(folder);

            using (ZipFile layouts = new ZipFile())
            {
                Assembly self = typeof(Program).Assembly;
                foreach (string name in self.GetManifestResourceNames())
                    layouts.AddEntry(name, self.GetManifestResourceStream(name));
                layouts.AddEntry("MS3CPanelStates.xml", File.ReadAllBytes(Path.Combine(stock, "MS3CStockPanelStates.xml")));
                layouts.Save(Path.Combine(folder, "qa_layouts.dat"));
            }
            File.Copy(Path.Combine(stock, "MS3Config.dat"), Path.Combine(folder, "MS3Config.dat"), true);

            RegistryKey machine = Registry.LocalMachine;
            using (RegistryKey shell = machine.CreateSubKey(ShellKey))
                shell.SetValue("InstallDir", folder);

            machine.DeleteSubKeyTree(ShellKey + @"\NowScreen", false);
            AddPanel(0, "Home", "Home", true, false, false);
            AddPanel(1, "Contacts", "Favourite contacts", false, true, true);
            AddPanel(2, "Weather", "Weather", false, false, false);
            AddPanel(3, "Calendar", "Calendar", false, false, false);
            Console.WriteLine("Stand-in shell laid out in " + folder);
        }

        static void AddPanel(int index, string name, string text, bool home, bool manageFavs, bool dualMode)
        {
            using (RegistryKey panel = Registry.LocalMachine.CreateSubKey(ShellKey + @"\NowScreen\Panels\" + index))
            {
                panel.SetValue("Name", ":" + name.ToUpper());
                panel.SetValue("Text", text);
                if (home)
                    panel.SetValue("Home", 1, RegistryValueKind.DWord);
                if (manageFavs)
                    panel.SetValue("ManageFavs", 1, RegistryValueKind.DWord);
            }

            string file = name.ToLower() + ".xml";
            using (RegistryKey layout = Registry.LocalMachine.CreateSubKey(ShellKey + @"\NowScreen\Layouts\:" + name.ToUpper()))
            {
                layout.SetValue("", file);
                layout.SetValue(file, "Normal Mode");
                if (dualMode)
                    layout.SetValue(file + "2", "Advanced Mode");
            }
        }
    }
}
