using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Fenvato.Smartpoint.CommonLibrary.Services
{
    /// <summary>
    /// The images downloaded for the program's skins and buttons, kept in a folder of the local
    /// application data so they are fetched once.
    /// </summary>
    public sealed class ImageCacheService
    {
        private static readonly ImageCacheService instance = new ImageCacheService(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fenvato", "Smartpoint", "ImageCache"));

        public ImageCacheService(string cacheFolder)
        {
            this.CacheFolder = cacheFolder;
        }

        public static ImageCacheService Instance
        {
            get { return instance; }
        }

        public string CacheFolder { get; private set; }

        /// <summary>True when the image at the address is already in the cache folder.</summary>
        public bool ExistImageInCache(Uri imageUri)
        {
            return imageUri != null && File.Exists(this.GetCachePath(imageUri));
        }

        /// <summary>The file that holds (or will hold) the image at the address: a hash of the address.</summary>
        public string GetCachePath(Uri imageUri)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(imageUri.AbsoluteUri));
                var name = new StringBuilder();
                foreach (byte b in hash)
                {
                    name.Append(b.ToString("x2"));
                }

                return Path.Combine(this.CacheFolder, name.ToString() + Path.GetExtension(imageUri.AbsolutePath));
            }
        }
    }
}
