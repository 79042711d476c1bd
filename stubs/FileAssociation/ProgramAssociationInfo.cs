// Stand-in: a small replacement for the program-association helper class that no package serves,
// written from AssociationManager's calls. It keeps HKEY_CLASSES_ROOT\<progId>\shell\<verb>\command
// through the RegistryWrapper beside AssociationManager.
using Microsoft.Win32;

namespace BrendanGrant.Helpers.FileAssociation
{
	public class ProgramAssociationInfo
	{
		private RegistryWrapper registry = new RegistryWrapper();
		private string progId;

		public ProgramAssociationInfo(string progId)
		{
			this.progId = progId;
		}

		public bool Exists
		{
			get
			{
				using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(progId))
				{
					return key != null;
				}
			}
		}

		public void Create()
		{
			registry.Write(progId, "", progId);
		}

		public void AddVerb(ProgramVerb verb)
		{
			registry.Write(progId + "\\shell\\" + verb.Name + "\\command", "", verb.Command);
		}
	}
}
