/*
 * Declares folder lookups: finding the installation folder, collecting plugin locations, and
 * turning a directory, a file or an XML element into lists of path strings under a relative path.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Fenvato.Smartpoint.SdkReflector.Interfaces
{
    public interface IFoldersManagerWrapper
    {
        string GetSmartpointInstallationFolder();
        List<string> GetPluginLocations();
        void AddPluginsLocation(string path, List<string> locations);
        List<string> GetPluginsFromPath(DirectoryInfo pluginLocations, string relativePath);
        List<string> GetPluginsFromFile(FileInfo file, string relativePath);
        List<string> GetPluginsFromXmlElement(XElement descendant, string relativePath);
    }
}
