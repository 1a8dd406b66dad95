/*
 * Finds an uploaded update package under a per-application folder and computes its MD5 hash. Paths
 * run from the root to the application id, then the version folder, then binaries.zip. For
 * example, root C:\pkgs, id 42 and version 1.2 give C:\pkgs\42\1.2\binaries.zip. A missing version
 * folder or missing zip yields null rather than an exception.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace Fenvato.Marketplace.ClientLibrary
{
    public class SmartpointUpdatePackageHasher
    {
        #region Private Members

        private readonly string appid;
        private readonly string appPath;

        #endregion

        /// <summary>
        /// The id is stored as its decimal string and fixed into appPath once, so every lookup for
        /// this instance stays under that one application folder.
        /// </summary>
        public SmartpointUpdatePackageHasher(string absolutePath, int id)
        {
            appid = id.ToString();
            appPath = Path.Combine(absolutePath, appid);
        }

        #region Public Members

        /// <summary>
        /// Returns a 16-byte MD5 digest, or null when GetUploadedVersionPath finds no package.
        /// </summary>
        public byte[] ComputeHashOfIncrementalVersion(string versionNumber)
        {
            string filePath = GetUploadedVersionPath(versionNumber);
            if (filePath == null) return null;

            using (MD5 md5 = MD5.Create())
            using (var stream = File.OpenRead(filePath))
                return md5.ComputeHash(stream);
        }

        public static byte[] ComputeHashOfBinaryFile(string filePath)
        {
            byte[] hashValue = null;

            // A null or empty path returns null without touching the file system, while a path
            // that does not exist makes File.OpenRead throw.
            if (!String.IsNullOrEmpty(filePath))
            {
                using (MD5 md5 = MD5.Create())
                using (var stream = File.OpenRead(filePath))
                    return md5.ComputeHash(stream);
            }

            return hashValue;
        }

        #endregion
        #region Private Members

        private string GetVersionPath(string versionNumber)
        {
            return Path.Combine(appPath, versionNumber);
        }

        public string GetUploadedVersionPath(string versionNumber)
        {
            var fileName = GetFileName(versionNumber);
            
            // For a missing version folder GetFileName returns an empty string, which File.Exists
            // reports as false. So both a missing folder and a missing zip give null.
            return File.Exists(fileName) ? fileName : null;
        }

        private string GetFileName(string versionNumber)
        {
            var fileName = string.Empty;

            var dir = GetVersionPath(versionNumber);
            if (Directory.Exists(dir))
            {
                fileName = Path.Combine(dir, "binaries.zip");
            }

            return fileName;            
        }

        #endregion
    }
}
