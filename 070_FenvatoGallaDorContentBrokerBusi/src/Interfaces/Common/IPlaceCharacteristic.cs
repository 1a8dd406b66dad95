/*
 * One place characteristic, with its type and its value each given as a code and as text.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    public interface IPlaceCharacteristic
    {
        string TypeCode { get; set; }

        string TypeText { get; set; }

        string ValueCode { get; set; }

        string ValueText { get; set; }
    }
}
