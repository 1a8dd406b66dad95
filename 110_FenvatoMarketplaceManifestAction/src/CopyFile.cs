/*
 * Copies one file from the package source to the target location, resolving both names through
 * context.FileManager, and removes that copy on Undo. Undo deletes only the target file and, if
 * that leaves its folder empty, the folder itself.
 */
using System.IO;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class CopyFile : IManifestAction
    {
        #region IManifestAction Members

        public string ToFileName { get; set; }

        public string FromFileName { get; set; }

        public bool CanBeUndone
        {
            get { return true; }
        }

        public bool Execute(PackageManifestContext context)
        {
            string transactionPath = context.FileManager.GetSourceName(FromFileName);
            string physicalPath = context.FileManager.GetTargetName(ToFileName);
            // A missing source file makes Execute return false without touching the target.
            if (File.Exists(transactionPath))
            {
                string folder = System.IO.Path.GetDirectoryName(physicalPath);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // Overwrite is on, so an existing target file is replaced, and Undo has no copy of
                // its earlier content to restore.
                File.Copy(transactionPath, physicalPath, true);
                return true;
            }
            return false;
        }

        public bool Undo(PackageManifestContext context)
        {
            string filename = context.FileManager.GetTargetName(ToFileName);
            if (File.Exists(filename))
            {
                File.Delete(filename);
                string fileFolder = System.IO.Path.GetDirectoryName(filename);
                // Only the immediate folder is removed, and only when it is empty; parent folders
                // stay even if they also become empty.
                if (Directory.Exists(fileFolder) && Directory.GetFileSystemEntries(fileFolder).Length == 0)
                {
                    Directory.Delete(fileFolder, false);
                }
            }
            return true;
        }

        #endregion
    }
}
