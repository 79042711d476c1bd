/*
 * Holds a path split into a folder part and a file-name part, and converts implicitly to and from
 * string. Assigning Full decides the split, partly by checking the disk, while Folder and File
 * write a single part. Equality and hashing compare Full lowercased, but CompareTo and the sorted
 * listings use plain string.CompareTo on Full. The file operations, timestamps, listings and size
 * wrap System.IO calls on Full. GetShellInfo reads icon and name data through SHGetFileInfo from
 * coredll.dll.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace obbeVo.Common
{
  public struct FilePath : IComparable
  {
    /// <summary>
    /// Filled by SHGetFileInfo. The field order and the fixed string lengths set the size that
    /// Marshal.SizeOf passes as cbSizeFileInfo.
    /// </summary>
    public struct ShellInfo
    {
      public IntPtr hIcon;        // out: icon
      
      public IntPtr iIcon;   // out: icon index
      
      public uint dwAttributes;      // out: SFGAO_ flags
      
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string szDisplayName; // out: display name (or path)
      
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
      public string szTypeName;  // out: type name
    }

    #region InfoFlags
    /// <summary>
    /// Bit values for uFlags, combined with OR. LargeIcon is zero, so it applies whenever no other
    /// size bit is set.
    /// </summary>
    public class InfoFlags		// uflags
    {
      public const uint Icon = 0x000000100;     // get icon
 
      public const uint DisplayName = 0x000000200;     // get display name
 
      public const uint TypeName = 0x000000400;     // get type name
 
      public const uint Attributes = 0x000000800;     // get attributes
 
      public const uint IconLocation = 0x000001000;     // get icon location

      public const uint ExeType = 0x000002000;     // return exe type

      public const uint SystemIconIndex = 0x000004000;     // get system icon index
 
      public const uint LinkOverlay = 0x000008000;     // put a link overlay on icon
 
      public const uint Selected = 0x000010000;     // show icon in selected state
 
      public const uint OnlySpecifiedAttr = 0x000020000;     // only return attributes in dwAttributes

      public const uint LargeIcon = 0x000000000;     // get large icon
 
      public const uint SmallIcon = 0x000000001;     // get small icon
 
      public const uint OpenIcon = 0x000000002;     // get open icon
 
      public const uint ShellIconSize = 0x000000004;     // get shell size icon
 
      public const uint Pidl = 0x000000008;     // psziPath is a pidl

      public const uint UseAttributes = 0x000000010;     // use passed dwFileAttribute
    }
    #endregion

    [DllImport("coredll.dll")]
    static extern IntPtr SHGetFileInfo
    (
        string pszPath,
        uint dwFileAttributes,
        ref ShellInfo psfi,
        uint cbSizeFileInfo,
        uint uFlags
    );

    /// <summary>
    /// The constructors set both fields to empty strings, while default(FilePath) leaves them null.
    /// </summary>
    string _folderPath;
    string _fileName;

    /// <summary>
    /// A separator is added only when both parts are non-empty and the folder is not the root.
    /// Folder \Temp with file a.txt gives \Temp\a.txt, and folder \ with file a.txt gives \a.txt.
    /// </summary>
    public string Full
    {
      get { return _folderPath + ((_folderPath != "" && _folderPath != "\\" && _fileName != "") ? @"\" : "") + _fileName; }
      // Null or empty clears both parts, and a trailing backslash keeps the whole text as the
      // folder. Other text is split into folder and file name, unless it is not an existing file
      // but is an existing directory or has no extension. For example, \Temp\new.txt, not on disk,
      // becomes folder \Temp plus file new.txt, while \Temp\notes stays a folder.
      set
      {
        // nil:
        if ((value ?? "") == "")
        {
          _folderPath = "";
          _fileName = "";
          return;
        }

        // check if folder path given:
        if (value[value.Length - 1] == '\\')
        {
          _folderPath = value;
          _fileName = "";
          return;
        }

        // Because of these disk checks, the same text can split differently depending on what
        // exists when it is assigned.
        if (!System.IO.File.Exists(value))
          // not an existing file:
          if (System.IO.Directory.Exists(value) || (System.IO.Path.GetExtension(value) ?? "") == "")
          {
            _folderPath = value;
            _fileName = "";
            return;
          }
        _folderPath = (System.IO.Path.GetDirectoryName(value) ?? "");
        _fileName = (System.IO.Path.GetFileName(value) ?? "");
      }
    }

    /// <summary>
    /// Both accessors go through the implicit conversions. The getter returns a FilePath reparsed
    /// from the folder text, and the setter stores the value's Full text.
    /// </summary>
    public FilePath Folder
    {
      get { return _folderPath; }
      set { _folderPath = value; }
    }

    /// <summary>
    /// The getter reparses the bare name: a.txt becomes a file-only value, but README, which has no
    /// extension, becomes a folder-only value.
    /// </summary>
    public FilePath File
    {
      get { return _fileName; }
      set { _fileName = value; }
    }

    /// <summary>
    /// The setter appends the lowercased Extension, so setting img on Photo.JPG gives img.jpg.
    /// </summary>
    public FilePath FileWithoutExtension
    {
      get { return System.IO.Path.GetFileNameWithoutExtension(_fileName); }
      set { _fileName = value + this.Extension; }
    }

    /// <summary>
    /// Works on the whole Full text, and the result is reparsed. Path.ChangeExtension keeps the
    /// case of the new extension as given.
    /// </summary>
    public FilePath WithNewExtension(string Extension)
    {
      return new FilePath(System.IO.Path.ChangeExtension(Full, Extension));
    }

    /// <summary>
    /// The getter returns the extension with its dot, lowercased, or empty if there is none. The
    /// setter lowercases too, so setting TXT on a.Doc gives a.txt.
    /// </summary>
    public string Extension
    {
      get { return System.IO.Path.GetExtension(_fileName).ToLower(); }
      set
      {
        _fileName = System.IO.Path.ChangeExtension(_fileName, value.ToLower());
      }
    }

    /// <summary>
    /// A struct constructor must assign every field before it can call a property setter on this.
    /// </summary>
    public FilePath(string Data)
    {
      _folderPath = "";
      _fileName = "";
      Full = Data;
    }

    /// <summary>
    /// The caller chooses which part each text goes into, so new FilePath(dir, "") places dir in
    /// the folder part without consulting the disk.
    /// </summary>
    public FilePath(string folder, string file)
    {
      _folderPath = "";
      _fileName = "";
      this.Folder = folder;
      this.File = file;
    }

    public static implicit operator string(FilePath Path)
    {
      return Path.Full;
    }
    
    public static implicit operator FilePath(string Data)
    {
      return new FilePath(Data);
    }

    /// <summary>
    /// \Temp\A.TXT equals \temp\a.txt. GetHashCode lowers the text the same way, so equal values
    /// hash alike.
    /// </summary>
    public static bool operator ==(FilePath Val1, FilePath Val2)
    {
      return Val1.Full.ToLower() == Val2.Full.ToLower();
    }

    public static bool operator !=(FilePath Val1, FilePath Val2)
    {
      return !(Val1 == Val2);
    }

    public override int GetHashCode()
    {
      return Full.ToLower().GetHashCode();
    }

    public override bool Equals(object obj)
    {
      // A boxed string is never equal here, although == against a string converts it and can
      // return true.
      return obj is FilePath && this == (FilePath)obj;
    }

    public override string ToString()
    {
      return Full;
    }


    /// <summary>
    /// These three tests are mutually exclusive. A value with both parts empty matches none of
    /// them, so Exists and Delete return false, Create does nothing, and the listings return empty
    /// arrays.
    /// </summary>
    public bool IsFull
    {
      get { return (_fileName != "" && _folderPath != ""); }
    }
    public bool IsFolder
    {
      get { return (_fileName == "" && _folderPath != ""); }
    }
    public bool IsFile
    {
      get { return (_fileName != "" && _folderPath == ""); }
    }

    public bool Exists
    {
      get
      {
        if (IsFull || IsFile)
          return System.IO.File.Exists(this);
        if (IsFolder)
          return System.IO.Directory.Exists(this);
        return false;
      }
    }

    /// <summary>
    /// Creates only the last element; a file's missing folder is not created. The stream from
    /// File.Create is closed at once, so the new file is empty and not held open.
    /// </summary>
    public void Create()
    {
      if (IsFolder)
        if (!this.Exists)
          System.IO.Directory.CreateDirectory(this.Full);

      if (IsFull || IsFile)
        if (!this.Exists)
          System.IO.File.Create(this.Full).Close();

    }

    /// <summary>
    /// Any exception, including an existing destination when overwrite is off, becomes false.
    /// </summary>
    public bool Copy(FilePath Destination)
    {
      try
      {
        System.IO.File.Copy(this, Destination, false);
      }
      catch
      {
        return false;
      }
      return true;
    }

    public bool Copy(FilePath Destination, bool overwrite)
    {
      try
      {
        System.IO.File.Copy(this, Destination, overwrite);
      }
      catch
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// On success, the assignment to Full updates the caller's struct variable to the destination.
    /// On failure, null converts through the string operator into an empty FilePath.
    /// </summary>
    public FilePath Move(FilePath Destination)
    {
      try
      {
        System.IO.File.Move(this, Destination);
      }
      catch
      {
        return null;
      }
      this.Full = Destination;
      return this;
    }

    /// <summary>
    /// An existing destination is deleted first when Overwrite is true, and a folder destination is
    /// deleted with its contents. With Overwrite false, the method returns the same empty value as
    /// a failed move.
    /// </summary>
    public FilePath Move(FilePath Destination, bool Overwrite)
    {
      // deal with destination:
      if (Destination.Exists && Overwrite != false)
        Destination.Delete();
      else if (Destination.Exists && !Overwrite)
        return new FilePath("", "");

      return Move(Destination);
    }

    /// <summary>
    /// Folders are deleted recursively. The result re-checks Exists, so it reports whether the path
    /// is now gone.
    /// </summary>
    public bool Delete()
    {
      if (!Exists)
        return false;

      if (IsFull || IsFile)
        System.IO.File.Delete(this);

      else if (IsFolder)
        System.IO.Directory.Delete(this, true);
      return !Exists;
    }

    public DateTime Created
    {
      get
      {
        return System.IO.File.GetCreationTime(this);
      }
    }

    public DateTime Modified
    {
      get
      {
        return System.IO.File.GetLastWriteTime(this);
      }
    }

    public DateTime Accessed
    {
      get
      {
        return System.IO.File.GetLastAccessTime(this);
      }
    }

    /// <summary>
    /// Lists only the folder's direct files, reparses each one, and sorts with CompareTo.
    /// </summary>
    public FilePath[] EnumerateFiles()
    {
      if (!this.IsFolder)
        return new FilePath[0];

      if (!Exists)
        return new FilePath[0];

      var files = System.IO.Directory.GetFiles(this._folderPath);
      var result = new FilePath[files.Length];
      for (int i = 0; i < result.Length; i++)
        result[i] = new FilePath(files[i]);

      Array.Sort(result);
      return result;
    }
    
    /// <summary>
    /// Results for each pattern are appended in turn, so a file matching two patterns appears
    /// twice. An empty pattern list yields an empty array.
    /// </summary>
    public FilePath[] EnumerateFiles(List<string> filterPatterns)
    {
      if (!this.IsFolder)
        return new FilePath[0];

      if (!Exists)
        return new FilePath[0];


      var files = new List<string>();

      foreach (string filter in filterPatterns)
      {
        files.AddRange(System.IO.Directory.GetFiles(this._folderPath, filter));
      }

      var result = new List<FilePath>();
      foreach (string file in files)
      {
        result.Add(new FilePath(file));
      }

      FilePath[] sorted = result.ToArray();
      Array.Sort(sorted);
      return sorted;
    }


    /// <summary>
    /// The two-part constructor keeps each subdirectory in the folder part even if its name
    /// contains a dot. Any exception while listing returns an empty array.
    /// </summary>
    public FilePath[] EnumerateFolders()
    {
      if (!this.IsFolder)
        return new FilePath[0];

      if (!Exists)
        return new FilePath[0];

      try
      {
        var files = System.IO.Directory.GetDirectories(this._folderPath);
        var result = new FilePath[files.Length];
        for (int i = 0; i < result.Length; i++)
          result[i] = new FilePath(files[i], "");

        Array.Sort(result);
        return result;
      }
      catch
      {
        return new FilePath[0];
      }
    }

    /// <summary>
    /// For a non-FilePath argument, Full is compared with that object, and string.CompareTo throws
    /// unless it is a string or null.
    /// </summary>
    public int CompareTo(object obj)
    {
      if (obj is FilePath)
        return this.Full.CompareTo(((FilePath)obj).Full);
      return this.Full.CompareTo(obj);
    }

    /// <summary>
    /// FileInfo.Length throws for a missing file or for a folder value.
    /// </summary>
    public long Size()
    {
      var info = new System.IO.FileInfo(this.Full);
      return info.Length;
    }

    /// <summary>
    /// KB values are rounded to whole numbers, while MB and GB values keep one decimal. 1536 bytes
    /// gives 2KB, 3670016 bytes gives 3.5MB, and 0 bytes stays 0B.
    /// </summary>
    public string SizeAsFormattedString()
    {
      string result = "0B";
      long size = this.Size();
      if (size >= 1024.0 * 1024 * 1024)
        result = String.Format("{0:##.#}", (size / (1024.0 * 1024 * 1024))) + "GB";
      else if (size >= 1024.0 * 1024)
        result = String.Format("{0:##.#}", (size / (1024.0 * 1024))) + "MB";
      else if (size >= 1024.0)
        result = String.Format("{0:##}", (size / 1024.0)) + "KB";
      else if (size > 0 && size < 1024.0)
        result = size.ToString() + "B";
      return result;
    }

    /// <summary>
    /// Clears UseAttributes, so the shell reads the real item at Full. The call's return value is
    /// discarded.
    /// </summary>
    public ShellInfo GetShellInfo(uint flags)
    {
      ShellInfo shellInfo = new ShellInfo();
      SHGetFileInfo(this.Full, 0, ref shellInfo, (uint)Marshal.SizeOf(shellInfo), flags & ~InfoFlags.UseAttributes);
      return shellInfo;
    }

    /// <summary>
    /// Sets UseAttributes, so the shell answers from the given attributes rather than from the item
    /// on disk.
    /// </summary>
    public ShellInfo GetShellInfo(uint flags, uint attributes)
    {
      ShellInfo shellInfo = new ShellInfo();
      SHGetFileInfo(this.Full, attributes, ref shellInfo, (uint)Marshal.SizeOf(shellInfo), flags | InfoFlags.UseAttributes);
      return shellInfo;
    }
  }
}
