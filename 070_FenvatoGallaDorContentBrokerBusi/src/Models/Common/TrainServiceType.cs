/*
 * Train service type code, created with an id and a null value.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using Interfaces.Common;
    public class TrainServiceType : CodedValue, ITrainServiceType
    {
        public TrainServiceType(string id) : base(id, null)
        {
        }
    }
}
