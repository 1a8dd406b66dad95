/*
 * Recursively deletes a folder given relative to the SmartpointCoreInstallLocation variable, but
 * only after confirming the combined path resolves inside that root. Empty or refused paths return
 * false, and a folder that does not exist still returns true. CanBeUndone is false and Undo does
 * nothing, so deleted contents are not restored.
 */
using System;
using System.Linq;
using System.IO;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class SmartpointFolderDelete:IManifestAction
    {
        /// <summary>
        /// Public Constructor
        /// </summary>
        public SmartpointFolderDelete() { }

        /// <summary>
        /// Folder path relative to the core install location
        /// </summary>
        public string FolderPath { get; set; }
        /// <summary>
        ///  redescribing the CanBeUndone
        /// </summary>
        public bool CanBeUndone
        {
            get { return false; }
        }

        /// <summary>
        /// Redescribing the Execute from IManifestAction
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public bool Execute(PackageManifestContext context)
        {
            if (string.IsNullOrEmpty(FolderPath))
            {
                return false;
            }

            string folderPath = Path.Combine(context.Variables["SmartpointCoreInstallLocation"], FolderPath);
            // With root C:\Core, Themes\Old resolves to C:\Core\Themes\Old and is deleted, while
            // ..\Data resolves to C:\Data and returns false.
            if (!IsUnderFolder(context.Variables["SmartpointCoreInstallLocation"], folderPath))
            {
                return false;
            }

            try
            {
               // Recursive true removes every file and subfolder too; if an entry cannot be
               // removed, Directory.Delete throws and the exception reaches the caller.
               if (Directory.Exists(folderPath))
               Directory.Delete(folderPath, true);
            }
            catch (Exception ex)
            {
                throw ex;
            }


            return true;
        }
        
        /// <summary>
        /// Redescribing the Undo method from the interface
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public bool Undo(PackageManifestContext context)
        {
            return true;
        }

        /// <summary>
        /// The root must be followed by a separator, so FolderPath . resolves to the root itself,
        /// for example C:\Core, which lacks the trailing C:\Core\ and is refused; the install root
        /// can never be deleted.
        /// </summary>
        private static bool IsUnderFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
       


    }
}
