/*
 * Gives paths under the user's local application data folder in a HotelRetail subfolder. Both
 * methods create the folder when it is missing, so callers can write to the returned path at once.
 */
using System;
using System.IO;

namespace Fenvato.Core.Helpers
{
    public static class HotelRetailLocalDirectoryHelper
    {
        /// <summary>
        /// Read once when the type is initialized.
        /// </summary>
        private static readonly string LocalApplicationDataDirectory =
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        private const string HotelRetailFolderName = "HotelRetail";

        public static string HotelRetailDirectory()
        {
            var folderPath = Path.Combine(LocalApplicationDataDirectory, HotelRetailFolderName);
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);
            return folderPath;
        }

        /// <summary>
        /// The path is combined under the HotelRetail folder; a rooted path replaces that base
        /// under Path.Combine.
        /// </summary>
        public static string CompileDirectory(string path)
        {
            var directory = Path.Combine(HotelRetailDirectory(), path);

            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
          
            return directory;
        }
    }
}
