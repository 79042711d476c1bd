using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using MS3Config;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Lays out a stand-in shell with the program in stubs/, opens MainForm on it, and drives its
/// handlers and the dialogs they open.
/// </summary>
static class Harness
{
    public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
    public static readonly string ShellFolder = Path.Combine(Bin, "shell");
    public static string Layouts { get { return Path.Combine(ShellFolder, "qa_layouts.dat"); } }
    public static string Images { get { return Path.Combine(ShellFolder, "MS3Config.dat"); } }

    /// <summary>
    /// A fresh stand-in shell and an empty cache.
    /// </summary>
    public static void LayOutShell()
    {
        foreach (string folder in new[] { ShellFolder, Path.Combine(Bin, "Cache") })
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        Shell.Program.Main(new[] { ShellFolder });
    }

    /// <summary>
    /// The main window on a fresh shell, shown unless show is false, when nothing is loaded yet.
    /// </summary>
    public static MainForm Open(bool show = true)
    {
        LayOutShell();
        MainForm.PromptUpdateAfterRename = true;
        MainForm.CanvasColor = System.Drawing.Color.Black;
        MainForm.ExternalImageEditor = "";
        MainForm form = new MainForm();
        if (show)
        {
            form.Show();
            Application.DoEvents();
        }
        return form;
    }

    public static T Get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    /// <summary>
    /// Calls an event handler such as a menu's Click, then takes the messages it left, such as the
    /// quit that Application.Exit posts.
    /// </summary>
    public static void Click(object owner, string handler)
    {
        owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, EventArgs.Empty });
        Application.DoEvents();
    }

    /// <summary>
    /// Runs act on the next modal window that opens, from inside its loop.
    /// </summary>
    public static Timer OnDialog(Action<Form> act)
    {
        Timer timer = new Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.Modal && form.Visible && form.DialogResult == DialogResult.None)
                {
                    timer.Dispose();
                    act(form);
                    return;
                }
            }
        };
        timer.Start();
        return timer;
    }

    /// <summary>
    /// Closes the next modal window with result, as its button would.
    /// </summary>
    public static void Answer(DialogResult result)
    {
        OnDialog(form => form.DialogResult = result);
    }

    /// <summary>
    /// Selects the item with this text, as a tap on it would.
    /// </summary>
    public static void Select(ListView list, string text)
    {
        foreach (ListViewItem item in list.Items)
            item.Selected = item.Text == text;
    }

    public static XmlDocument Entry(string archive, string name)
    {
        using (ZipFile zip = ZipFile.Read(archive))
        using (MemoryStream stream = new MemoryStream())
        {
            zip.Password = "ARCHIVE_PASSWORD_PLACEHOLDER";
            zip[name].Extract(stream);
            stream.Position = 0;
            XmlDocument document = new XmlDocument();
            document.Load(stream);
            return document;
        }
    }
}
