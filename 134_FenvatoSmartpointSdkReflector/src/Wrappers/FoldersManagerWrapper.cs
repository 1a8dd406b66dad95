/*
 * Builds the list of plugin folders to scan from XML location files kept under two bases: a folder
 * in the roaming application data directory and an installation folder read from the local-machine
 * registry. GetPluginLocations calls AddPluginsLocation for each base. That method reads every
 * .xml file in the base's PluginLocations subfolder through GetPluginsFromPath and
 * GetPluginsFromFile, and each folder element then becomes a checked directory in
 * GetPluginsFromXmlElement. The base is passed down so that relative entries resolve against it.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Microsoft.Win32;
using Fenvato.Smartpoint.SdkReflector.Interfaces;

namespace Fenvato.Smartpoint.SdkReflector.Wrappers
{
    public class FoldersManagerWrapper : IFoldersManagerWrapper
    {
        public string SmartpointRegistryKey { get; set; } = "SOFTWARE\\\\Wow6432Node\\\\FenvaTo\\\\Smartpoint";

        public void AddPluginsLocation(string path, List<string> locations)
        {
            if(!string.IsNullOrEmpty(path))
            {
                var pluginLocationsPath = new DirectoryInfo(Path.Combine(path, "PluginLocations"));
                locations.AddRange(GetPluginsFromPath(pluginLocationsPath, path));
            }
        }

        public List<string> GetPluginLocations()
        {
            var locations = new List<string>();

            var appDataPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Fenvato");

            AddPluginsLocation(appDataPath, locations);

            // This is null when the registry key or its InstallDir value is absent, and
            // AddPluginsLocation then adds nothing. The application data base is tried first, so
            // its folders come first in the list.
            var smartpointInstallationFolder = GetSmartpointInstallationFolder();

            AddPluginsLocation(smartpointInstallationFolder, locations);

            return locations;
        }

        public List<string> GetPluginsFromFile(FileInfo file, string relativePath)
        {
            var locations = new List<string>();
            try
            {
                XDocument locationFile;
                // A failure to open or parse the file is caught below, and so is a non-boolean
                // relative attribute, which makes bool.Parse throw. Folders already gathered from
                // earlier elements of the same file are still returned.
                using (var stream = file.OpenRead())
                {
                    locationFile = XDocument.Load(stream, LoadOptions.None);
                }

                if (locationFile.Root != null)
                {
                    foreach (var descendant in locationFile.Root.Elements("folder"))
                    {
                        locations.AddRange(GetPluginsFromXmlElement(descendant, relativePath));
                    }
                }
            }
            catch(System.Exception e)
            {
                System.Console.WriteLine(e.StackTrace);
            }

            return locations;
        }

        public List<string> GetPluginsFromPath(DirectoryInfo pluginLocations, string relativePath)
        {
            var locations = new List<string>();

            if (pluginLocations.Exists)
            {
                foreach (var item in pluginLocations.GetFiles("*.xml"))
                {
                    locations.AddRange(GetPluginsFromFile(item, relativePath));
                }
            }

            return locations;
        }

        public List<string> GetPluginsFromXmlElement(XElement descendant, string relativePath)
        {
            var locations = new List<string>();
            var location = descendant.Value;

            var relativeAttribute = descendant.Attribute("relative");

            // An element is kept only when it has a non-empty relative attribute; the element's
            // text is the path.
            if (relativeAttribute != null)
            {
                var relative = relativeAttribute.Value;

                if (!string.IsNullOrEmpty(relative))
                {
                    if (bool.Parse(relative))//if it is a relative path we need to set the base before the FILE
                    {
                        // A relative entry resolves against the base its location file came from,
                        // or against the application's base directory when that base is empty; for
                        // example, base C:\App and text Plugins give C:\App\Plugins.
                        location = Path.Combine(!string.IsNullOrEmpty(relativePath) ? relativePath :
                            System.AppDomain.CurrentDomain.BaseDirectory, location);
                    }
                    // Paths that do not exist on disk are dropped, whether they are relative or
                    // absolute.
                    if (Directory.Exists(location))
                    {
                        locations.Add(location);
                    }
                }
            }

            return locations;
        }

        public string GetSmartpointInstallationFolder()
        {
            var registryKey = Registry.LocalMachine.OpenSubKey(SmartpointRegistryKey);

            return registryKey?.GetValue("InstallDir") as string;
        }
    }
}
