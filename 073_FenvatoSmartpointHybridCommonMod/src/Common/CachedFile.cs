namespace Fenvato.Smartpoint.HybridCommonModule.Common
{
    using System.IO;
    using Fenvato.Smartpoint.HybridCommonModule.Extensions;

    /// Handles the caching of files, ensuring that existing files are reused
    /// for resuming downloads.
    internal class CachedFile
    {
        /// <summary>
        /// Creates a new <see cref="FileStream"/> if it does not exist already.
        /// Or reuse the existing file using <see cref="CreateOrGet(string, string)"/>
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="version"></param>
        /// <returns>The <see cref="FileStream"/> of the local cached file.</returns>
        internal static FileStream CreateOrGet(string endpoint, string version)
        {
            var fileName = CachedFileName(endpoint, version);
            return CreateOrGet(fileName);
        }

        internal static Stream GetReadOnlyCached(string fileName)
        {
            var fullFilePath = CachedFilePath(fileName);
            return File.OpenRead(fullFilePath);
        }

        /// <summary>
        /// Creates a new <see cref="FileStream"/> if it does not exist already.
        /// Or reuses the existing <see cref="FileStream"/>.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static FileStream CreateOrGet(string fileName)
        {
            PathLocation.EnsureCachedFolderExists();
            var cachedFilePath = CachedFilePath(fileName);
            // Append is used so a later download continues after the existing bytes; Create starts
            // a new empty file.
            var fileMode = File.Exists(cachedFilePath) ? FileMode.Append : FileMode.Create; // Append acts as a resume
            logger.LogInfo($"(CachedFilePath={cachedFilePath}, FileMode={fileMode})");
            // FileShare.None blocks any other open of the same file until this stream is disposed,
            // including a second concurrent download.
            return new FileStream(cachedFilePath, fileMode, FileAccess.Write, FileShare.None);
        }

        private static string CachedFilePath(string fileName)
            => Path.Combine(PathLocation.PartialDownloadCacheFolderLocation, fileName);

        /// <summary>
        /// The cache name depends only on the file name and the version, so URLs that differ only
        /// in their query share one cached file.
        /// </summary>
        private static string CachedFileName(string endpoint, string version)
        {
            var fileName = ExtractFileNameFrom(endpoint);
            var cachedFileName = GenerateFileNameFrom(fileName, version);
            logger.LogInfo($"(FileName={fileName}, CacheFileName={cachedFileName})");
            return cachedFileName;
        }

        /// <summary>
        /// Example: "pkg.zip" with version "1.2" gives SHA-256("pkg.zip_1.2") followed by ".zip".
        /// </summary>
        private static string GenerateFileNameFrom(string fileName, string version)
        {
            var encodedFileName = HashFrom(fileName, version);
            var extension = Path.GetExtension(fileName);
            return Path.ChangeExtension(encodedFileName, extension);
        }

        /// <summary>
        /// Extract the file name from the endpoints path.
        /// Removing the path and the parameters.
        /// </summary>
        /// <remarks>
        /// * filename can then be checked if already present only resume download.
        /// </remarks>
        /// <param name="endpoint"></param>
        /// <returns></returns>
        private static string ExtractFileNameFrom(string endpoint)
        {
            // The query is cut off before GetFileName runs, so a '/' inside the query does not
            // change which part is kept.
            var paramaterIndex = endpoint.IndexOf('?');
            var path = Path.GetFileName(paramaterIndex >= 0
                ? endpoint.Substring(0, paramaterIndex) // remove everything after parameter declaraion.
                : endpoint);
            // An empty name, meaning the query directly follows a '/', keeps the name taken from the whole endpoint.
            var fileName = path.Length > 0 ? path : Path.GetFileName(endpoint);
            return fileName;
        }

        private static string HashFrom(string fileName, string version)
        {
            return (fileName + "_" + version).ToSha256();
        }

        private static readonly Logger logger = Logger.Create(nameof(CachedFile));
    }
}
