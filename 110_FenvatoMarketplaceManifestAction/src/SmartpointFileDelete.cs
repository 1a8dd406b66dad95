/*
 * Deletes one file given relative to the SmartpointCoreInstallLocation variable, after confirming
 * the resolved path stays inside that folder. A file that does not exist still returns true, while
 * an empty FilePath or an out-of-root path returns false. Any delete failure is rethrown as a
 * manifest exception naming FilePath, and Undo does nothing.
 */
using System;
using System.Xml.Linq;
using Fenvato.Marketplace.Manifest.Actions;
using Fenvato.Marketplace.Manifest.Exceptions;
using System.IO;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class SmartpointFileDelete : IManifestAction
    {

        #region Constructor

        public SmartpointFileDelete()
        {
        }

        #endregion
       #region IManifestAction Members

        public bool CanBeUndone
        {
            get { return false; }
        }

        public bool Execute(PackageManifestContext context)
        {
            if (string.IsNullOrEmpty(FilePath))
            {
                return false;
            }

            // The FileManager builds the resolved name from the core install location variable and
            // FilePath.
            string filePath = context.FileManager.GetTargetName(context.Variables["SmartpointCoreInstallLocation"], FilePath);
            // The check runs on the resolved path, so a FilePath such as ..\..\other.txt, or an
            // absolute path elsewhere, is rejected: Execute returns false and no file is touched.
            if (!IsUnderFolder(context.Variables["SmartpointCoreInstallLocation"], filePath))
            {
                return false;
            }

            try
            {

                if (File.Exists(filePath))
                    File.Delete(filePath);
            }

            catch (Exception ex)
            {

                // ex is handed to SmartpointFileDeleteException together with the unresolved
                // FilePath.
                throw ManifestException.SmartpointFileDeleteException(FilePath, ex);
            }
            

           
            return true;
           

            
        }

        public bool Undo(PackageManifestContext context)
        {
            return true;
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// With base C:\Core the root becomes C:\Core\. C:\Core\Themes\a.xml passes, but
        /// C:\CoreOld\a.xml fails because of the trailing separator. An empty base means the
        /// current directory, and letter case is ignored.
        /// </summary>
        private static bool IsUnderFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private void CreateNewFile(PackageManifestContext context, string locFileName, string targetPath)
        {
            string newTargetPath = context.Variables.Substitute(targetPath);

            XDocument doc = new XDocument
            (
                    new XElement("root",
                        new XElement("folder",
                            new XAttribute("relative", "false"),
                        newTargetPath
                        )
                    )
            );

            string folder = System.IO.Path.GetDirectoryName(locFileName);
            if (!System.IO.Directory.Exists(folder)) System.IO.Directory.CreateDirectory(folder);
            doc.Save(locFileName);
        }

        #endregion

        #region Properties
        
        public string FilePath { get; set; }

        #endregion
    }
}
