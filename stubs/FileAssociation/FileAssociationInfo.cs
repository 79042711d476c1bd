// Stand-in: a small replacement for the file-association helper class that no package serves,
// written from AssociationManager's calls. It keeps HKEY_CLASSES_ROOT\<extension> through the
// RegistryWrapper beside AssociationManager.
using Microsoft.Win32;

namespace BrendanGrant.Helpers.FileAssociation
{
	public class FileAssociationInfo
	{
		private RegistryWrapper registry = new RegistryWrapper();
		private string extension;

		public FileAssociationInfo(string extension)
		{
			this.extension = extension;
		}

		public bool Exists
		{
			get
			{
				using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension))
				{
					return key != null;
				}
			}
		}

		/// <summary>
		/// The default value of the extension's key names the program it opens with.
		/// </summary>
		public string ProgID
		{
			get { return registry.Read(extension, "") as string; }
			set { registry.Write(extension, "", value); }
		}

		public void Create(string progId)
		{
			ProgID = progId;
		}
	}
}
