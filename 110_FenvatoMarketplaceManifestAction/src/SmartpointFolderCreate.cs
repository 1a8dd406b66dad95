/*
 * Creates a folder given relative to the SmartpointCoreInstallLocation variable, refusing any path
 * that resolves outside that root. An empty FolderPath or a refused path returns false, and Undo
 * leaves the folder in place.
 */
using System;
using System.IO;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class SmartpointFolderCreate:IManifestAction
    {
        public bool Execute(PackageManifestContext context)
        {
            if (string.IsNullOrEmpty(FolderPath))
            {
                return false;
            }

            // A rooted FolderPath replaces the base in Path.Combine, which is why the containment
            // check follows.
            string folderPath = Path.Combine(context.Variables["SmartpointCoreInstallLocation"],FolderPath);
            if (!IsUnderFolder(context.Variables["SmartpointCoreInstallLocation"], folderPath))
            {
                return false;
            }

            try
            {
                // CreateDirectory also creates missing parents, so Themes\New\Sub is made in one
                // step; an existing folder is left as is.
                if (!Directory.Exists(folderPath))
                    Directory.CreateDirectory(folderPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
                

            return true;
        }

        public bool Undo(PackageManifestContext context)
        {
            return true;
        }

        public bool CanBeUndone
        {
            get { return false; }
        }


        public string FolderPath { get; set; }

        private static bool IsUnderFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
