/*
 * Exercises the shared library types directly: FilePath's parsing, joining, comparison and file
 * operations; the XML round trip of a PanelEditorCollection; nested GP blocks read through the
 * main window's progress bar; and GL blocks written to the log file. The path and element tests
 * work in folders under Harness.Bin. The progress test needs the main window open through
 * Harness.Open so its bar and status box can be read. The log test reads back the file named by
 * GL.FileName after its blocks are disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using MS3Config;
using obbeVo.Common;
using obbeVo.Diagnostics;
using obbeVo.WinForms;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void FilePathSplitsOnWhatExistsAndJoinsWithBackslashes()
    {
        Assert.True(new FilePath("a.txt").IsFile);
        // The test expects \Temp\logs to be read as a folder just as \Temp\ is, so the split does
        // not rest on a trailing backslash alone.
        Assert.True(new FilePath(@"\Temp\logs").IsFolder);
        Assert.True(new FilePath(@"\Temp\").IsFolder);
        FilePath full = new FilePath(@"\Temp\new.txt");
        Assert.True(full.IsFull);
        Assert.Equal("new.txt", full.File.Full);
        // Comparing with null ranks the path after it (1), and new.txt sorts before old.txt, so
        // that comparison is negative.
        Assert.Equal(1, full.CompareTo(null));
        Assert.True(full.CompareTo(@"\Temp\old.txt") < 0);
        // Setting Full parses the path again, so the same object now reports a folder.
        full.Full = @"\Temp\logs";
        Assert.True(full.IsFolder);

        // Joining onto a lone root backslash adds no second separator, and equality with a string
        // ignores case: dir plus A.TXT equals DIR\a.txt.
        Assert.Equal(@"\a.txt", new FilePath(@"\", "a.txt").Full);
        Assert.Equal(@"dir\a.txt", new FilePath("dir", "a.txt").Full);
        Assert.True(new FilePath("dir", "A.TXT") == @"DIR\a.txt");

        FilePath photo = new FilePath("Photo.JPG");
        // Replacing the name keeps the extension, but the expected result has it lowercased:
        // Photo.JPG becomes x.jpg.
        photo.FileWithoutExtension = "x";
        Assert.Equal("x.jpg", photo.Full);

        string folder = Path.Combine(Harness.Bin, "paths");
        Directory.CreateDirectory(folder);
        // 2048 zero bytes are written so the formatted size comes to exactly 2KB (2048 / 1024).
        File.WriteAllBytes(Path.Combine(folder, "two.bin"), new byte[2048]);
        FilePath two = new FilePath(folder, "two.bin");
        Assert.Equal("2KB", two.SizeAsFormattedString());
        // Copying a file onto itself is expected to report false. Moving into a gone subfolder
        // that was never created is expected to return an empty path and leave the source in
        // place.
        Assert.False(two.Copy(two));
        Assert.Equal("", two.Move(new FilePath(folder, "gone\\two.bin")).Full);
        Assert.True(two.Exists);
        FilePath made = new FilePath(folder, "made.txt");
        // Delete runs first so that Create is tested on a file left by no earlier run.
        made.Delete();
        made.Create();
        Assert.True(made.Exists);
    }

    [Fact]
    public void ElementsSerializeByClassNameAndRefuseAnotherType()
    {
        string cache = Path.Combine(Harness.Bin, "elements");
        Directory.CreateDirectory(cache);
        // The stock states are copied into the cache folder as MS3CPanelStates.xml before the
        // parameterless DeSerializeSelf, and the later lookups of Night depend on them.
        File.Copy(Path.Combine(Harness.Bin, "MS3CStockPanelStates.xml"), Path.Combine(cache, "MS3CPanelStates.xml"), true);
        PanelEditorCollection panels = new PanelEditorCollection(Path.Combine(cache, "none.dat"), cache);
        panels.DeSerializeSelf();
        ((PanelEditor.AttributeChange)panels["Night"][0]).NewValue = "Moon";

        XmlDocument saved = new XmlDocument();
        // The XPath expects the returned element to be named after the class,
        // PanelEditorCollection, rather than Root. It also expects the edited value under the
        // first AttributeChange's Value attribute.
        saved.AppendChild(panels.SerializeSelf(saved.CreateElement("Root")));
        Assert.Equal("Moon", saved.SelectSingleNode("PanelEditorCollection/PanelEditor[@Name='Night']/AttributeChange/@Value").Value);

        PanelEditorCollection copy = new PanelEditorCollection(Path.Combine(cache, "none.dat"), cache);
        // Reading the saved document into a fresh collection must restore panel order, background
        // assignments, enabled flags, panel types and each change's node.
        copy.DeSerializeSelf(saved.DocumentElement);
        Assert.Equal(new[] { "Stock", "Night" }, copy.BackgroundPanels.Select(p => p.Name));
        Assert.Equal("Night", copy["messages.xml"].Background.BackgroundPanelName);
        Assert.True(copy["messages.xml"].Enabled);
        Assert.Equal(PanelEditor.PanelType.PopUp, copy["menu.xml"].Type);
        Assert.Equal("layout/softkeys", ((PanelEditor.AttributeChange)copy["Night"][4]).Node);

        // Handing an element written by another class to a PanelCarouselEntry must throw, and the
        // message names PanelCarouselEntry.
        Exception refused = Assert.Throws<Exception>(() => new PanelCarouselEntry("HOME").DeSerializeSelf(saved.DocumentElement.FirstChild));
        Assert.Contains("PanelCarouselEntry", refused.Message);
    }

    [Fact]
    public void ProgressAddsUpThroughWantedChildBlocksAndIgnoresOthers()
    {
        using (MainForm form = Harness.Open())
        {
            ProgressBar bar = Harness.Get<ProgressBar>(form, "uiProgress");
            GP.Identifier outer = new GP.Identifier("outer"), inner = new GP.Identifier("inner");
            List<int> values = new List<int>();
            // The outer block is given 2 steps plus the inner identifier. The asserted values
            // count that matching child block as one more step, so the bar moves in thirds.
            using (new GP.Block(outer, "Outer", 2, inner))
            {
                GP.Inc();
                values.Add(bar.Value);
                using (new GP.Block(inner, "Inner", 4))
                {
                    GP.Inc();
                    values.Add(bar.Value);
                    GP.Inc();
                    values.Add(bar.Value);
                }
                values.Add(bar.Value);
                // This block uses a new identifier object that is also named inner. The unchanged
                // 66 below shows that matching goes by the object, not its name, and that the
                // block nested under it is ignored too.
                using (new GP.Block(new GP.Identifier("inner"), "Not wanted", 1))
                using (new GP.Block(new GP.Identifier("nested"), "Nested in the unwanted", 1))
                    GP.Inc();
                values.Add(bar.Value);
            }
            // Traced, the first outer step gives 33. The inner block splits its third over 4 steps
            // of about 8 each, giving 41 and 49, and closing it completes the third at 66. The
            // unwanted blocks leave 66.
            Assert.Equal(new[] { 33, 41, 49, 66, 66 }, values);
            // Closing the outer block is expected to fill the bar and set the status box to
            // Complete.
            Assert.Equal(100, bar.Value);
            Assert.Equal("Complete", Harness.Get<TextBox>(form, "uiStatus").Text);
        }
    }

    [Fact]
    public void LogBlocksNameTheirCallerAndNestExceptionsWithTheirCauses()
    {
        // The parameterless block is expected to take its title from the calling method, which the
        // reading below searches for.
        using (new GL.Block())
        {
            try
            {
                // An exception with a cause is posted so the log shows both, with the cause nested
                // inside the outer one.
                try { throw new ArgumentException("inner"); }
                catch (Exception inner) { throw new InvalidOperationException("outer", inner); }
            }
            catch (Exception E) { GL.Post("Logged", E); }
            using (ZipFile zip = new ZipFile())
            using (new GL.Block("Saving a zip", zip))
            {
                zip.AddEntry("a.txt", "a");
                using (new GL.Block("Inside the zip's block")) { }
                zip.Save(new MemoryStream());
            }
        }

        string log;
        // FileShare.ReadWrite lets the test read the log while the logger may still hold it open.
        using (FileStream stream = new FileStream(Path.Combine(Harness.Bin, GL.FileName), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            log = new StreamReader(stream).ReadToEnd();
        // Lines are cut from the first mention of this method and trimmed. Index 0 is the caller's
        // title, 1 its opening brace, and 2 to 8 the posted entry with its nested cause.
        string[] lines = log.Substring(log.IndexOf("LibraryTests.LogBlocksNameTheirCaller")).Split('\n').Select(line => line.Trim()).ToArray();
        Assert.Equal("{", lines[1]);
        Assert.Equal(new[] { "Logged", "Exception.  Type: System.InvalidOperationException", "{", "Message: outer", "Exception.  Type: System.ArgumentException", "{", "Message: inner" },
            lines.Skip(2).Take(7));
        Assert.Contains("saving....", lines);
        // Equal counts of { and } show that every block, the empty inner one included, closed its
        // section.
        Assert.Equal(lines.Count(line => line == "{"), lines.Count(line => line == "}"));
    }
}
