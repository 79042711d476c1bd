/*
 * Reads, writes and deletes named values under a backslash-separated key path below
 * HKEY_CLASSES_ROOT. Each method walks the path one segment at a time, opening each subkey from
 * the one before it and then closing that previous key. Read and Delete give up quietly when a key
 * is missing. Write creates missing keys and stores uint, enum and Guid values in a form that
 * matches the value's existing kind.
 */
using System;
using Microsoft.Win32;

namespace BrendanGrant.Helpers.FileAssociation
{
	class RegistryWrapper
	{
		public object Read(string path, string valueName)
		{
			RegistryKey baseKey = Registry.ClassesRoot;

			// Split up the path into segments
			string[] segments = path.Split('\\');
			if ((segments == null) || (segments.Length == 0)) return null;

			// Walk the tree.
			for (int i = 0; i < segments.Length; i++)
			{
				RegistryKey parentKey = baseKey;
				baseKey = baseKey.OpenSubKey(segments[i]);
				// The parent is closed only from the second step on, so the shared ClassesRoot key
				// is never closed here.
				if (i > 0) parentKey.Close();

				if (baseKey == null) return null;

				// Last one, see if the value name is there
				if (i == (segments.Length - 1))
				{
					// The using block closes the leaf key after the read, and a missing value
					// yields null.
					using (baseKey) return baseKey.GetValue(valueName, null);
				}
			}

			// Shouldn't ever hit this.
			return null;
		}

		public void Write(string path, string valueName, object value)
		{
			RegistryKey baseKey = Registry.ClassesRoot;
			RegistryKey parentKey = baseKey;

			// Split up the path into segments
			string[] segments = path.Split('\\');
			if ((segments == null) || (segments.Length == 0)) return;

			// Walk the tree.
			for (int i = 0; i < segments.Length; i++)
			{
				// Keys are opened writable because the leaf receives SetValue and a missing key is
				// created under parentKey.
				baseKey = baseKey.OpenSubKey(segments[i], true);
				if (baseKey == null)
				{
					baseKey = parentKey.CreateSubKey(segments[i]);
				}

				// Last one, set the value
				if (i == (segments.Length - 1))
				{
					if (value is string)
					{
						baseKey.SetValue(valueName, value.ToString());

					}
					else if ((value is uint) || value.GetType().IsEnum)
					{
						// An absent value is stored as a DWORD, while an existing value keeps its
						// current kind. For any kind other than DWORD, binary or string, nothing
						// is written.
						object val = baseKey.GetValue(valueName, null);
						if (val == null)
						{
							baseKey.SetValue(valueName, value, RegistryValueKind.DWord);
						}
						else
						{
							RegistryValueKind kind = baseKey.GetValueKind(valueName);
							if (kind == RegistryValueKind.DWord)
							{
								baseKey.SetValue(valueName, value, RegistryValueKind.DWord);
							}
							else if (kind == RegistryValueKind.Binary)
							{
								uint x = Convert.ToUInt32(value);

                          // Packs the number little-endian: 0x12345678 becomes the bytes 78 56 34
                          // 12.
                          byte[] b = new byte[4];
                          b[0] = (byte)( x         & 0xff);
                          b[1] = (byte)((x & 0xff00) >> 8);
                          b[2] = (byte)((x & 0xff0000) >> 16);
                          b[3] = (byte)((x & 0xff000000) >> 24);
								baseKey.SetValue(valueName, b, RegistryValueKind.Binary);
							}
							else if (kind == RegistryValueKind.String)
							{
								// The string form is "x" plus eight uppercase hex digits, so 255
								// is stored as "x000000FF".
								baseKey.SetValue(valueName, "x" + Convert.ToUInt32(value).ToString("X8"));
							}
						}
					}
					else if (value is Guid)
					{
						// Format "B" writes the GUID in braces, for example
						// {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
						baseKey.SetValue(valueName, ((Guid)value).ToString("B"));
					}
				}

				if (i > 0) parentKey.Close();
				// The current key becomes the parent, so a missing key at the next segment is
				// created beneath it.
				parentKey = baseKey;
			}

			if (baseKey != null)
				baseKey.Close();
		}

		public void Delete(string path, string valueName)
		{
			RegistryKey baseKey = Registry.ClassesRoot;

			// Split up the path into segments
			string[] segments = path.Split('\\');
			if ((segments == null) || (segments.Length == 0)) return;

			// Walk the tree.
			for (int i = 0; i < segments.Length; i++)
			{
				RegistryKey parentKey = baseKey;
				baseKey = baseKey.OpenSubKey(segments[i], true);
				if (i > 0) parentKey.Close();

				if (baseKey == null) return;

				// Last one, see if the value name is there
				if (i == (segments.Length - 1))
				{
					// Passing false makes a missing value a no-op instead of an exception.
					baseKey.DeleteValue(valueName, false);
					baseKey.Close();
				}
			}
		}
	}
}
