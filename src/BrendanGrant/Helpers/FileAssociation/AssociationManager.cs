/*
 * Checks and sets which program identifier each given file extension points to, through one
 * FileAssociationInfo per extension and, for the overload with an executable path, a
 * ProgramAssociationInfo. CheckAssociation only reads, while both Associate overloads create any
 * missing extension entry and then assign the identifier.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO;

namespace BrendanGrant.Helpers.FileAssociation
{
	class AssociationManager
	{
		public string[] CheckAssociation(string progId, params string[] extensions)
		{
			List<string> badExtensions = new List<string>();
			FileAssociationInfo info;

			foreach (string ext in extensions)
			{
				info = new FileAssociationInfo(ext);

				// An extension is reported when it has no entry or its ProgID differs by ordinal,
				// case-sensitive comparison. For example, ".txt" holding "txtfile" is returned
				// when progId is "MyApp.Doc".
				if (!info.Exists || info.ProgID != progId)
				{
					badExtensions.Add(ext);
				}
			}

			return badExtensions.ToArray();
		}

		public void Associate(string progId, string executablePath, params string[] extensions)
		{
			FileAssociationInfo fileAssociation;

			foreach (string ext in extensions)
			{
				fileAssociation = new FileAssociationInfo(ext);
				if (!fileAssociation.Exists)
				{
					fileAssociation.Create(progId);
				}
				// The identifier is assigned to new and existing entries alike, so an extension
				// already bound elsewhere is repointed.
				fileAssociation.ProgID = progId;

			}
			ProgramAssociationInfo programAssociationInfo = new ProgramAssociationInfo(progId);
			if (!programAssociationInfo.Exists)
			{
				programAssociationInfo.Create();
			}
			// The open verb is added whether or not the program entry existed before this call.
			programAssociationInfo.AddVerb(new ProgramVerb("open", executablePath));
		}

		public void Associate(string progId, params string[] extensions)
		{
			FileAssociationInfo fileAssociation;

			foreach (string ext in extensions)
			{
				fileAssociation = new FileAssociationInfo(ext);
				if (!fileAssociation.Exists)
				{
					fileAssociation.Create(progId);
				}
				fileAssociation.ProgID = progId;

			}
		}
	}
}
