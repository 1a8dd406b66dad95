using System.Windows.Media.Imaging;

namespace Fenvato.GallaDor.Models.Interfaces
{
    /// <summary>The four images of a toolbar button in one theme.</summary>
    public interface IThemeImages
    {
        BitmapImage DefaultImage { get; set; }
        BitmapImage OnHoverImage { get; set; }
        BitmapImage OnClickedImage { get; set; }
        BitmapImage OnSelectedImage { get; set; }
    }
}
