/*
 * Runs the built program under mono with command-line switches and checks what they leave in the
 * layouts archive. Run lays out a fresh shell and starts the process. It polls the log until as
 * many lines read } as there were switches, then kills the process. Layout and Backgrounds read
 * the results back from the archive entries.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Xunit;

public class SwitchTests
{
    /// <summary>
    /// Runs the built exe with the switches and stops it at its closing question, once the log
    /// shows the last switch's block closed.
    /// </summary>
    static void Run(params string[] switches)
    {
        Harness.LayOutShell();
        string log = Path.Combine(Harness.Bin, "MS3C_Log.txt");
        File.Delete(log);
        using (Process exe = Process.Start(new ProcessStartInfo("mono", "MS3Config.exe " + string.Join(" ", switches)) { WorkingDirectory = Harness.Bin, UseShellExecute = false }))
        {
            // Polls up to 600 times at 100 ms, about a minute. A run that never finishes fails the
            // assert below, which shows the log text as its message.
            for (int i = 0; i < 600 && !(File.Exists(log) && Closed(log, switches.Length)); i++)
                Thread.Sleep(100);
            exe.Kill();
        }
        Assert.True(Closed(log, switches.Length), File.Exists(log) ? File.ReadAllText(log) : "no log");
    }

    static bool Closed(string log, int blocks)
    {
        using (FileStream stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            return new StreamReader(stream).ReadToEnd().Split('\n').Count(line => line == "}") >= blocks;
    }

    static string Layout(string panel)
    {
        return Harness.Entry(Harness.Layouts, panel).SelectSingleNode("layout/background/@portrait").Value;
    }

    static XmlNodeList Backgrounds()
    {
        return Harness.Entry(Harness.Layouts, "MS3CPanelStates.xml").SelectNodes("PanelEditorCollection/PanelEditor[@Type='Background']");
    }

    [Fact]
    public void RestorePanelsShowsEachPanelsOriginal()
    {
        Run("-restorepanels");
        Assert.Equal("Stock Portrait", Layout("messages.xml"));
        Assert.Equal("Night", Layout("menu.xml"));
    }

    [Fact]
    public void DefaultPanelsShowsEachPanelsDefault()
    {
        Run("-defaultpanels");
        Assert.Equal("Stock Portrait", Layout("menu.xml"));
        Assert.Equal("Stock Portrait", Layout("messages.xml"));
    }

    [Fact]
    public void RemoveBackgroundsThenRestoreStockStates()
    {
        Run("-removebackgrounds");
        Assert.Equal(0, Backgrounds().Count);
        // Each Run lays out the shell afresh, so this run removes the backgrounds again, and the
        // stock states must bring back both with Messages back on Night.
        Run("-removebackgrounds", "-restorestockstates");
        Assert.Equal(2, Backgrounds().Count);
        Assert.Equal("Night", Layout("messages.xml"));
    }
}
