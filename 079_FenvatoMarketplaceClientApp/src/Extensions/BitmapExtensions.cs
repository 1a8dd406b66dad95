namespace Fenvato.Marketplace.Client.App.Extensions
{
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Windows.Media.Imaging;

	/// <summary>
	/// Class with extensions for any image methods.
	/// </summary>
	internal static class BitmapExtensions
	{
		/// <summary>
		/// Extension method for Bitmap objects to convert the bitmap into BitmapImage.
		/// </summary>
		/// <param name="bitmap">The bitmap.</param>
		/// <returns>The bitmap image.</returns>
		public static BitmapImage ToBitmapImage(this Bitmap bitmap)
		{
			// A null bitmap yields a null image instead of an exception.
			if (bitmap == null)
			{
				return null;
			}

			BitmapImage image = null;
			using (MemoryStream stream = new MemoryStream())
			{
				image = new BitmapImage();
				bitmap.Save(stream, ImageFormat.Png);
				// Save leaves the position at the end of the data; rewinding lets the decoder read
				// from the first byte.
				stream.Position = 0;
				image.BeginInit();
				image.StreamSource = stream;
				// OnLoad decodes the whole stream during EndInit, so the image stays usable after
				// the using block disposes the stream.
				image.CacheOption = BitmapCacheOption.OnLoad;
				image.EndInit();
			}

			return image;
		}
	}
}
