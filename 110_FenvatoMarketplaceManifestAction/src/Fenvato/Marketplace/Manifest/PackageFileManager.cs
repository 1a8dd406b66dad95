using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Fenvato.Marketplace.Manifest
{
    /// <summary>
    /// Names the files of an unpacked package (sources, under the package folder) and where they
    /// go (targets: variables substituted, a relative path under SmartpointCustomInstallLocation).
    /// The files under the package's "Common" folder are its common files.
    /// </summary>
    public class PackageFileManager
    {
        public const string CommonFolderName = "Common";

        private readonly string folder;

        private readonly PackageManifestContext context;

        public PackageFileManager(string folder, PackageManifestContext context)
        {
            this.folder = folder;
            this.context = context;
        }

        /// <summary>
        /// The package's common files, as paths relative to the package folder.
        /// </summary>
        public IEnumerable<string> CommonFiles
        {
            get
            {
                string common = Path.Combine(folder, CommonFolderName);
                if (!Directory.Exists(common))
                {
                    return Enumerable.Empty<string>();
                }

                return Directory.GetFiles(common, "*", SearchOption.AllDirectories)
                    .Select(f => Path.Combine(CommonFolderName, f.Substring(common.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)))
                    .ToList();
            }
        }

        public string GetSourceName(string fileName)
        {
            return Path.Combine(folder, fileName);
        }

        public string GetTargetName(string fileName)
        {
            return GetTargetName(context.Variables["SmartpointCustomInstallLocation"] ?? string.Empty, fileName);
        }

        public string GetTargetName(string baseFolder, string fileName)
        {
            return Path.Combine(baseFolder ?? string.Empty, context.Variables.Substitute(fileName));
        }

        /// <summary>
        /// A common file's path relative to the package's Common folder.
        /// </summary>
        public string GetRelativePath(string fileName)
        {
            string prefix = CommonFolderName + Path.DirectorySeparatorChar;
            return fileName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? fileName.Substring(prefix.Length) : fileName;
        }
    }
}
