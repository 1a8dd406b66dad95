/*
 * Holds a Resource Id together with an ID_Context string; the parameterless constructor leaves Id
 * empty through Resource.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class OTA_UniqueID : Resource
    {
        public OTA_UniqueID(string id) : base(id)
        {
        }

        public OTA_UniqueID()
        {
        }

        public string ID_Context { get; set; }
    }
}
