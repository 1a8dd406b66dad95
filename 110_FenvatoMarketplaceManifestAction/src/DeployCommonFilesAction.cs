/*
 * Deploys every file that context.FileManager lists as common into a named folder under the target
 * location, keeping each file's relative path. A reader and writer map the action to and from a
 * deployCommonFiles element. Undo chooses an install root variable from Scope and recursively
 * deletes the named folder beneath it, but only if that folder resolves inside the root.
 */
using System;
using System.IO;

namespace Fenvato.Marketplace.Manifest.Actions
{
	internal class DeployCommonFilesWriter : ManifestActionWriterBase<DeployCommonFilesAction>
	{
        /// <summary>
        /// Scope is stored by its enum member name and read back by DeployCommonFilesReader from
        /// the same scope attribute.
        /// </summary>
        public override System.Xml.Linq.XElement GetActionElement(DeployCommonFilesAction action)
        {
            return new System.Xml.Linq.XElement("deployCommonFiles",
                new System.Xml.Linq.XAttribute("scope", action.Scope.ToString()),
                new System.Xml.Linq.XAttribute("folder", action.CommonFolderName));
        }
	}

	internal class DeployCommonFilesReader : IManifestActionReader
	{
        public IManifestAction ReadNode(System.Xml.Linq.XElement actionNode)
        {
            // Local is passed as the default to SafeEnumValue, matching the default set in the
            // constructor.
            return new DeployCommonFilesAction()
            {
                CommonFolderName = actionNode.Attribute("folder").SafeStringValue(),
                Scope = actionNode.Attribute("scope").SafeEnumValue<PluginLocationScope>(PluginLocationScope.Local)
            };
        }
	}
	public class DeployCommonFilesAction : IManifestAction
	{
        public DeployCommonFilesAction()
        {
            this.Scope = PluginLocationScope.Local;
        }

		#region IManifestAction Members

		public bool CanBeUndone
		{
			get { return false; }
		}

        public PluginLocationScope Scope { get; set; }
        public string CommonFolderName { get; set; }

        
		public bool Execute(PackageManifestContext context)
		{
			if (string.IsNullOrEmpty(CommonFolderName))
			{
				return false;
			}

			var commonFolder = context.FileManager.CommonFiles;

			foreach (var fileName in commonFolder)
			{
				var sourceName = context.FileManager.GetSourceName(fileName);

				var relativePath = context.FileManager.GetRelativePath(fileName);

				// For example, folder Shared with relative path img\a.png targets
				// Shared\img\a.png. Its directory is created first, and an existing file there is
				// overwritten.
				var dest = context.FileManager.GetTargetName(Path.Combine(CommonFolderName, relativePath));
				var destPath = Path.GetDirectoryName(dest);
				if (!Directory.Exists(destPath))
				{
					Directory.CreateDirectory(destPath);
				}
				System.IO.File.Copy(sourceName, dest, true);
			}

			return true;
		}


		public bool Undo(PackageManifestContext context)
		{
			if (string.IsNullOrEmpty(CommonFolderName))
			{
				return false;
			}

			// Local scope reads SmartpointCustomInstallLocation; every other scope reads
			// SmartpointFolder.
			var appLocationName = (Scope == PluginLocationScope.Local) ? "SmartpointCustomInstallLocation" : "SmartpointFolder";

			string folder = Path.Combine(context.Variables[appLocationName], CommonFolderName);

			// A folder name such as ..\Other resolves outside the root, so Undo returns false
			// without deleting anything.
			if (!IsUnderFolder(context.Variables[appLocationName], folder))
				return false;

			if (Directory.Exists(folder))
				Directory.Delete(folder, true);

			return true;
		}

		private static bool IsUnderFolder(string baseFolder, string path)
		{
			string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		#endregion
	}
}
