/*
 * Writes a small XML settings file only when it is missing. CreateIfNotExist checks the file path,
 * creates its folder, then saves a root element holding one folder element marked relative, whose
 * text is the hybrid plugin folder location. An existing file is never read or overwritten.
 */
using System.IO;
using System.Xml.Linq;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations
{
    public class StandardWebPluginFile : IStandardWebPluginFile
    {
        private readonly Logger logger = Logger.Create(nameof(StandardWebPluginFile));

        public void CreateIfNotExist()
        {
            if (!File.Exists(PathLocation.StandardWebPluginFileLocation))
            {
                logger.LogInfo($"StandardWebPluginFile not exists, creating");
                // The folder has to exist before saving, because XDocument.Save does not create
                // directories.
                EnsureFolderExists(PathLocation.StandardWebPluginFileFolderLocation);
                CreateFile(PathLocation.StandardWebPluginFileLocation,
                    PathLocation.HybridPluginFolderLocation);
            }
        }

        private void CreateFile(string filepath, string hybridPluginLocation)
        {
            try
            {
                var xDocument
                    = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XElement("root",
                        new XElement("folder", new XAttribute("relative", true), hybridPluginLocation)));
                // Only IOException is caught and logged here; any other exception reaches the
                // caller of CreateIfNotExist.
                xDocument.Save(filepath);
            }
            catch (IOException ex)
            {
                logger.LogError(ex, $"An error occurred while saving to file {filepath}");
            }
        }

        internal static void EnsureFolderExists(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
