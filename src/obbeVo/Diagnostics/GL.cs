/*
 * Writes an indented text log to a file beside the executing assembly, opened on the first Enter
 * or Post. Enter writes a heading and an opening brace and raises the indent, and Exit lowers it
 * and closes the brace. Block pairs these two calls through a using statement. Import blocks hand
 * a ZipFile a memory-backed writer for its status messages, and that text is copied into the log,
 * indented, when the import block exits. Post writes single lines, or an exception with its inner
 * exceptions and stack trace.
 */
using System;
using System.IO;
using System.Reflection;
using Ionic.Zip;

namespace obbeVo.Diagnostics
{
  class GL
  {
    #region Structures
		/// <summary>
		/// Calls Enter at the start and Exit at the end of a code block in using statements.
		/// </summary>
		public class Block : IDisposable
		{
			public Block() { GL.Enter(); }
			public Block(string Message) { GL.Enter(Message); }
			/// <summary>
			/// Import blocks route the zip's status messages into the log until this block is
			/// disposed.
			/// </summary>
			public Block(ZipFile Zip) { GL.EnterImport(Zip); }
			public Block(string Message, ZipFile Zip) { GL.EnterImport(Message, Zip); }
			
			public void Dispose() { GL.Exit(); }
		}
    #endregion

    #region Members
    /// <summary>
    /// CodeBase is a file URI, so an assembly App.exe gives "App_log.txt".
    /// </summary>
    public static string FileName = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().GetName().CodeBase) + "_log.txt";
    private static FileStream Log;
    private static StreamWriter LogSW;
    private static StreamWriter ImportSW;

    /// <summary>
    /// Counts open Enter blocks, and IndentString adds five spaces per level.
    /// </summary>
    private static int Indent = 0;
    /// <summary>
    /// Position in the import memory stream up to which text has already been copied into the log.
    /// </summary>
    private static long ImportIndex = 0;
    /// <summary>
    /// Indent level just inside the import block, which Exit compares with the current level to
    /// find that block's own exit.
    /// </summary>
    private static int ImportIndent = 0;
    private static string IndentString 
    { 
      get 
      {
        string Str = "";
        for (int i = 0; i < Indent; i++)
        {
          Str += "     ";
        }
        return Str;
      }
    }
    #endregion 

    #region Methods
		private static void EnterImport(ZipFile Zip)
		{
			Zip.StatusMessageTextWriter = EnterImport(Zip.GetType().ToString() + " (" + Zip.Name + ")");
		}

		private static void EnterImport(string Message, ZipFile Zip)
		{
			Zip.StatusMessageTextWriter = EnterImport(Message);
		}

		private static StreamWriter EnterImport(string Message)
		{
			MemoryStream ms = new MemoryStream();
			// Starting an import replaces the current import writer and resets the copy position
			// to zero.
			ImportSW = new StreamWriter(ms);
			ImportIndex = 0;
			Enter("Importing log: " + Message);
			// This is recorded after Enter, so it equals the indent inside the new block.
			ImportIndent = Indent;

			return ImportSW;
		}
		private static void FlushImport()
		{
			if (ImportSW == null) return;

			ImportSW.Flush();
			StreamReader sr = new StreamReader(ImportSW.BaseStream);
			// Seeking to ImportIndex reads only lines written since the last copy, and the line
			// that stores the position afterwards marks them as copied.
			sr.BaseStream.Seek(ImportIndex, SeekOrigin.Begin);
			while (!(sr.EndOfStream))
			{
				LogSW.WriteLine(IndentString + sr.ReadLine());
			}
			ImportIndex = sr.BaseStream.Position;
			Flush();
		}

    private static void OpenStream(string filename)
    {
      FileName = filename;
      OpenStream();
    }
    private static void OpenStream()
    {
      string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\" + FileName;
      // Any earlier log of the same name is removed, so each opening starts an empty file.
      File.Delete(path);

      Log = new FileStream(path, System.IO.FileMode.OpenOrCreate);
      LogSW = new StreamWriter(Log);
    }

    public static void Flush()
    {
      LogSW.Flush();
    }

    private static void Enter()
    {
      StackTraceCF stack = new StackTraceCF();
      Enter(stack.CallersCaller); //Callers is main except from Block, which is really where it was called from.
    }
    private static void Enter(string name)
    {
      if (Log == null || LogSW == null)
      {
        OpenStream();
      }

      LogSW.WriteLine(IndentString + name);
      LogSW.WriteLine(IndentString + "{");
      Indent++;
      Flush();
    }
    private static void Exit()
    {
			// Import output is copied before Indent drops, so it lands inside the import block's
			// braces. Only the import block's own Exit does this; blocks inside it leave the writer
			// open.
			if (ImportSW != null && Indent == ImportIndent)
			{
				FlushImport();
				ImportSW.Close();
				ImportSW = null;
				ImportIndex = 0;
			}

			Indent--;
      LogSW.WriteLine(IndentString + "}");
      LogSW.WriteLine("");
      Flush();
    }

    public static void Post(string message)
    {
      if (Log == null || LogSW == null)
      {
        OpenStream();
      }

      LogSW.WriteLine(IndentString + message);
      Flush();
    }
    public static void Post(Exception ex)
    {
      if (Log == null || LogSW == null)
      {
        OpenStream();
      }
      
      // Builds nested blocks: the exception heading, its message, then each inner exception as its
      // own block inside it, then a StackTrace block. The two Exit calls at the end close the
      // StackTrace block and the exception block.
      Enter("Exception.  Type: " + ex.GetType().ToString());
      Post("Message: " + ex.Message);
      if (ex.InnerException != null)
      {
        Post(ex.InnerException);
      }

      Enter("StackTrace");
      StackTraceCF stack = new StackTraceCF(ex.StackTrace);
      foreach(string Name in (string[])stack)
      {
        Post(Name);
      }
      Exit();
      Exit();
    }
    public static void Post(string message, Exception ex)
    {
      Post(message);
      Post(ex);
    }
    #endregion
  }
}
