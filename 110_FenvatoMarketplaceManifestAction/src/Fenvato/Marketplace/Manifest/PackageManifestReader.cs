/*
 * Turns a manifest XML document into a PackageManifest. The root's attributes fill the manifest's
 * identity and msi name. Each child of the actions element then goes to the reader registered
 * under its element name, and the action that reader returns is appended in document order. The
 * reader table is static, built once and shared by every read, and its lookups ignore case. An
 * element with no registered reader stops the whole read with a ManifestException, so a partly
 * read manifest is never returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Fenvato.Marketplace.Manifest.Actions;
using Fenvato.Marketplace.Manifest.Exceptions;

namespace Fenvato.Marketplace.Manifest
{
    /// <summary>
    /// Reads a package manifest (manifest.xml):
    /// <code>
    /// &lt;manifest id="guid" name="..." version="1.0.0.0" schemaVersion="1.0" msi="optional.msi"&gt;
    ///   &lt;actions&gt; one element per action, named as its writer names it &lt;/actions&gt;
    /// &lt;/manifest&gt;
    /// </code>
    /// Each action element is read by the reader registered for its name, in document order.
    /// </summary>
    public static class PackageManifestReader
    {
        /// <summary>
        /// Because the keys compare case-insensitively, 'copyfile' and 'CopyFile' reach the same
        /// reader. Each reader is a single instance reused for every manifest read.
        /// </summary>
        private static readonly Dictionary<string, IManifestActionReader> Readers =
            new Dictionary<string, IManifestActionReader>(StringComparer.OrdinalIgnoreCase)
            {
                { "CopyFile", new CopyFileReader() },
                { "CopyFolder", new CopyFolderReader() },
                { "CreateFolder", new CreateFolderReader() },
                { "DeleteFolder", new DeleteFolderReader() },
                { "smartpointFileDelete", new SmartpointFileDeleteReader() },
                { "smartpointFileReplaceOrCreate", new SmartpointFileReplaceOrCreateReader() },
                { "SmartpointFolderCopy", new SmartpointFolderCopyReader() },
                { "SmartpointFolderCreate", new SmartpointFolderCreateReader() },
                { "SmartpointFolderDelete", new SmartpointFolderDeleteReader() },
                { "smartpointMsiExecute", new SmartpointMsiExecuteReader() },
                { "deployCommonFiles", new DeployCommonFilesReader() },
                { "checkVariableIsDefined", new CheckVariableIsDefinedReader() },
            };

        public static PackageManifest Read(string path, bool isFullSmartpointUpdate = false)
        {
            // XDocument.Load throws on a missing file or malformed XML, and that error passes
            // through without being wrapped in a ManifestException.
            return Read(XDocument.Load(path), isFullSmartpointUpdate);
        }

        /// <summary>
        /// A full Smartpoint update runs its msi as SmartpointMsiExecute, any other package as
        /// InstallMsi.
        /// </summary>
        public static PackageManifest Read(XDocument document, bool isFullSmartpointUpdate = false)
        {
            XElement root = document.Root;
            var manifest = new PackageManifest(root.Attribute("msi").SafeStringValue(), isFullSmartpointUpdate);

            string id = root.Attribute("id").SafeStringValue();
            // Id, version and schema version are all optional. An absent or empty attribute leaves
            // the manifest's own value. A present value that does not parse makes the Parse call
            // throw, and that error is not wrapped.
            if (!string.IsNullOrEmpty(id))
            {
                manifest.Id = Guid.Parse(id);
            }

            manifest.Name = root.Attribute("name").SafeStringValue();

            string version = root.Attribute("version").SafeStringValue();
            if (!string.IsNullOrEmpty(version))
            {
                manifest.Version = Version.Parse(version);
            }

            string schemaVersion = root.Attribute("schemaVersion").SafeStringValue();
            if (!string.IsNullOrEmpty(schemaVersion))
            {
                // With the invariant culture, '1.5' still means one and a half on a machine whose
                // culture uses a comma as the decimal separator.
                manifest.SchemaVersion = float.Parse(schemaVersion, CultureInfo.InvariantCulture);
            }

            XElement actions = root.Element("actions");
            // A manifest with no actions element is accepted and yields no actions.
            if (actions != null)
            {
                foreach (XElement node in actions.Elements())
                {
                    IManifestActionReader reader;
                    // Only the local name is matched, so a namespace on an action element makes no
                    // difference to which reader is chosen.
                    if (!Readers.TryGetValue(node.Name.LocalName, out reader))
                    {
                        throw new ManifestException(string.Format("Unknown manifest action '{0}'.", node.Name.LocalName));
                    }

                    manifest.AddAction(reader.ReadNode(node));
                }
            }

            return manifest;
        }
    }
}
