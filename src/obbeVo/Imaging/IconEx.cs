using System;
using System.Drawing;
using obbeVo.Common;

namespace obbeVo.Imaging
{
    /// <summary>
    /// A file's icon as the shell reports it, with the shell's system icon index.
    /// </summary>
    public class IconEx
    {
        public enum SystemIconType { Small, Large }

        Icon _icon;
        int _systemIndex;

        public Size Size { get { return _icon.Size; } }

        /// <summary>
        /// Files that share a system index share their icon.
        /// </summary>
        public int SystemIndex { get { return _systemIndex; } }

        public static IconEx SystemIconFromFile(FilePath File, SystemIconType Type)
        {
            FilePath.ShellInfo Info = File.GetShellInfo(FilePath.InfoFlags.Icon | FilePath.InfoFlags.SystemIconIndex
                | (Type == SystemIconType.Small ? FilePath.InfoFlags.SmallIcon : FilePath.InfoFlags.LargeIcon));

            IconEx Result = new IconEx();
            Result._icon = Icon.FromHandle(Info.hIcon);
            Result._systemIndex = Info.iIcon.ToInt32();
            return Result;
        }

        public static implicit operator Icon(IconEx Icon)
        {
            return Icon._icon;
        }
    }
}
