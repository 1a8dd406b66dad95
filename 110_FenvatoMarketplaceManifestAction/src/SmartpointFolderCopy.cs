/*
 * Copies a folder tree whose origin and destination are both given relative to the
 * SmartpointCoreInstallLocation variable. Execute combines each path with that root and rejects
 * the action if either resolves outside it, then runs the recursive DirectoryCopy. Empty or
 * rejected paths return false, and Undo does nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class SmartpointFolderCopy:IManifestAction
    {
        public bool Execute(PackageManifestContext context)
        {
            if ((string.IsNullOrEmpty(FolderOriginPath)) || (string.IsNullOrEmpty(FolderDestinationPath)))
            {
                return false;
            }

            // Path.Combine returns the second argument unchanged when it is rooted, so an absolute
            // FolderOriginPath ignores the base. The IsUnderFolder check below is what keeps such
            // paths inside the core install location.
            string folderOriginPath = Path.Combine(context.Variables["SmartpointCoreInstallLocation"],FolderOriginPath);
            string folderDestinationPath = Path.Combine(context.Variables["SmartpointCoreInstallLocation"], FolderDestinationPath);
            // Both ends must pass. With root C:\Core, origin Themes\A gives C:\Core\Themes\A and
            // passes, while destination ..\Out resolves to C:\Out and returns false before
            // anything is copied.
            if (!IsUnderFolder(context.Variables["SmartpointCoreInstallLocation"], folderOriginPath) ||
                !IsUnderFolder(context.Variables["SmartpointCoreInstallLocation"], folderDestinationPath))
            {
                return false;
            }
            bool copySubDirs = CopySubDirs;
            try
            {
                DirectoryCopy(folderOriginPath, folderDestinationPath, copySubDirs);
            }
            catch (Exception ex )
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

        public string FolderOriginPath { get; set; }

        public string FolderDestinationPath { get; set; }

        public bool CopySubDirs { get; set; }

        /// <summary>
        /// Appending a separator after trimming stops C:\Core2 from matching root C:\Core.
        /// GetFullPath also collapses .. segments before the comparison, which ignores letter case.
        /// </summary>
        private static bool IsUnderFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Works top down: it creates destDirName if needed and copies the source folder's own
        /// files with overwrite. When copySubDirs is true it then recurses into each subfolder.
        /// Files already at the destination but absent from the source stay.
        /// </summary>
        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();


            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }


            // If the destination directory doesn't exist, create it. 
            if (!Directory.Exists(destDirName))
            {

                    Directory.CreateDirectory(destDirName);

            }


            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, true);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }
    }
}
