/*
 * Shared fixed values: an image size code and two chunk sizes.
 */
namespace Fenvato.Uapi
{
    public static class Constants
    {
        public const string DefaultImageSize = "O";
        public const int DiscountCodeChunkSize = 4;
        public const int DiscountCodeChunkSize1P = 3;
    }
}
