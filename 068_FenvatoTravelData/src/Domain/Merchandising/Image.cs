namespace Fenvato.TravelData.Domain.Merchandising
{
    using System.Diagnostics.CodeAnalysis;
    using Fenvato.TravelData.Domain.Enumerations;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// This entity represents the logo image of the carrier.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Design",
        "CA1062:Validate arguments of public methods",
        Justification = "The parameter legality checks are done inside the constructor.")]
    public class Image
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Image"/> class.
        /// </summary>
        /// <param name="height">Height of the image.</param>
        /// <param name="width">Width of the image.</param>
        /// <param name="type"><paramref name="Type"/> of the image.</param>
        /// <param name="url">Url of the image.</param>
        public Image(int height, int width, ImageCategory type, string url)
        {
            // Only the url is validated; height and width may be zero or negative.
            Verify.ArgumentIsNotNullOrEmpty("url", url);
            Height = height;
            Width = width;
            Type = type;
            Url = url;
        }

        /// <summary>
        /// Gets the height of image.
        /// </summary>
        /// <value>Image Height.</value>
        public int Height { get; private set; }

        /// <summary>
        /// Gets the width of image.
        /// </summary>
        /// <value>Image Width.</value>
        public int Width { get; private set; }

        /// <summary>
        /// Gets the type of the image.
        /// </summary>
        /// <value><paramref name="Type"/> of the image.</value>
        public ImageCategory Type { get; private set; }

        /// <summary>
        /// Gets the url of image.
        /// </summary>
        /// <value>Image url.</value>
        public string Url { get; private set; }
    }
}
