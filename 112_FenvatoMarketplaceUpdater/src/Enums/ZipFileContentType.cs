/*
 * Kinds of zip entry; Invalid is the zero, default value.
 */
namespace Fenvato.Marketplace.Updater.Enums
{
    internal enum ZipFileContentType
    {
        Invalid,
        Manifest,


        Setup,
        Msi
    }
}
