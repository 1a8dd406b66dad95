/*
 * Converts a GDI+ bitmap into a WPF image by writing it as PNG to memory and decoding it back.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace Fenvato.Smartpoint.CommonLibrary.ExtensionMethods
{
    public static class ImageExtensions
    {
        /// <summary>The bitmap as a frozen WPF image (copied through a PNG stream).</summary>
        public static BitmapImage ToBitmapImage(this Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad decodes the whole stream during EndInit, so the image stays usable after
                // the stream is disposed, and Freeze lets other threads read it.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}
