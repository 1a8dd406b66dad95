/*
 * Loads the four button state images (default, hover, click and select) from one location prefix,
 * each as a frozen BitmapImage. The short constructor supplies the standard file names and passes
 * them to the full constructor, which loads every image at once, so all four properties are filled
 * when construction ends.
 */
using System;
using System.Windows.Media.Imaging;
using Fenvato.GallaDor.Models.Interfaces;

namespace Fenvato.GallaDor.Models
{
    public class ThemeImages : IThemeImages
    {
        private const string DefaultImageName = "Default.png";
        private const string OnHoverImageName = "OnHover.png";
        private const string OnClickImageName = "OnClick.png";
        private const string OnSelectImageName = "OnSelect.png";

        public ThemeImages(string imagesNamespace)
            : this(imagesNamespace, DefaultImageName, OnHoverImageName, OnClickImageName, OnSelectImageName)
        {

        }

        public ThemeImages(string imagesNamespace, string defaultImageName, string onHoverImageName, string onClickImageName, string onSelectImageName)
        {
            this.LoadImages(imagesNamespace, defaultImageName, onHoverImageName, onClickImageName, onSelectImageName);
        }

        public BitmapImage DefaultImage { get; set; }
        public BitmapImage OnHoverImage { get; set; }
        public BitmapImage OnClickedImage { get; set; }
        public BitmapImage OnSelectedImage { get; set; }

        private void LoadImages(string imagesNamespace, string defaultImageName, string onHoverImageName, string onClickImageName, string onSelectImageName)
        {
            this.DefaultImage = this.CreateImage(imagesNamespace, defaultImageName);
            this.OnHoverImage = this.CreateImage(imagesNamespace, onHoverImageName);
            this.OnClickedImage = this.CreateImage(imagesNamespace, onClickImageName);
            this.OnSelectedImage = this.CreateImage(imagesNamespace, onSelectImageName);
        }

        private BitmapImage CreateImage (string imagesNamespace, string imageName)
        {
            var img = new BitmapImage(this.CreateImageUri(imagesNamespace, imageName));
            // Freezing makes the image read-only, so it can be shared across threads and bindings.
            img.Freeze();
            return img;
        }

        /// <summary>
        /// Prefix and name are joined with no separator, so "Images/" plus "Default.png" gives
        /// "Images/Default.png"; a prefix without a trailing slash would fuse into the file name.
        /// </summary>
        private Uri CreateImageUri(string imagesNamespace, string imageName) => new Uri(imagesNamespace + imageName, UriKind.RelativeOrAbsolute);
    }
}
