/*
 * Wraps the .NET registry API in calls shaped like the device's registry functions. Each read
 * opens the subkey, fetches one value and returns 0 on success, or 2 when the key or the value is
 * missing; it leaves the caller's ref variable untouched on failure, so that variable's starting
 * value acts as a default. Writes create any missing keys on the way and release each handle
 * before returning.
 */
using System;
using Microsoft.Win32;

namespace obbeVo.Win32
{
    /// <summary>
    /// Registry calls in the device's style: reads return 0 on success or a Win32 error code.
    /// </summary>
    public static class Registry
    {
        /// <summary>
        /// Returned when the key or the value is missing, because GetValue folds both cases into a
        /// null.
        /// </summary>
        const int ERROR_FILE_NOT_FOUND = 2;

        public static readonly RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine;

        public static int GetStringValue(RegistryKey Root, string Key, string Name, ref string Value)
        {
            object Read = GetValue(Root, Key, Name);
            if (Read == null)
                return ERROR_FILE_NOT_FOUND;

            Value = Read.ToString();
            return 0;
        }

        /// <summary>
        /// Convert.ToInt32 accepts a stored DWORD or a numeric string. The unchecked cast keeps the
        /// 32 bits, so a stored -1 comes back as 4294967295.
        /// </summary>
        public static int GetDWORDValue(RegistryKey Root, string Key, string Name, ref uint Value)
        {
            object Read = GetValue(Root, Key, Name);
            if (Read == null)
                return ERROR_FILE_NOT_FOUND;

            Value = unchecked((uint)Convert.ToInt32(Read));
            return 0;
        }

        static object GetValue(RegistryKey Root, string Key, string Name)
        {
            // OpenSubKey opens the key read-only and gives null for a missing key; the handle is
            // disposed once the value is fetched.
            using (RegistryKey Opened = Root.OpenSubKey(Key))
            {
                return Opened == null ? null : Opened.GetValue(Name);
            }
        }

        /// <summary>
        /// Deletes the key with its subkeys; a missing key is no error.
        /// </summary>
        public static void DeleteKey(RegistryKey Root, string Key)
        {
            Root.DeleteSubKeyTree(Key, false);
        }

        public static void CreateKey(RegistryKey Root, string Key)
        {
            // CreateSubKey opens an existing key or creates it; only its existence matters here,
            // so the handle is closed at once.
            Root.CreateSubKey(Key).Close();
        }

        public static void CreateValueString(RegistryKey Root, string Key, string Name, string Value)
        {
            using (RegistryKey Created = Root.CreateSubKey(Key))
            {
                Created.SetValue(Name, Value, RegistryValueKind.String);
            }
        }

        public static void CreateValueDWORD(RegistryKey Root, string Key, string Name, uint Value)
        {
            using (RegistryKey Created = Root.CreateSubKey(Key))
            {
                // The unchecked cast stores the same 32 bits as an int, so 4294967295 is written
                // as -1.
                Created.SetValue(Name, unchecked((int)Value), RegistryValueKind.DWord);
            }
        }
    }
}
