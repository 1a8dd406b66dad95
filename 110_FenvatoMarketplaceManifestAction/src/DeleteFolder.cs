/*
 * Deletes the folder at FolderDestinationPath, used exactly as given, along with everything inside
 * it. An empty path returns false, and Undo cannot bring the contents back.
 */
using System;
using System.IO;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class DeleteFolder:IManifestAction
    {
        public bool Execute(PackageManifestContext context)
        {
            if (string.IsNullOrEmpty(FolderDestinationPath))
            {
                return false;
            }

            string folderDestinationPath = FolderDestinationPath;

            try
            {
                // A folder that is already gone still counts as success, so a repeated run returns
                // true.
                if (Directory.Exists(folderDestinationPath))
                    Directory.Delete(folderDestinationPath, true);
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


        public string FolderDestinationPath { get; set; }
    }
}
