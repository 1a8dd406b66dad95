/*
 * Pairs an RCH ActionType operation with a flag telling whether it is set.
 */
using Fenvato.Rail.RCH;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    public interface IOperationModel
    {
        ActionType Operation { get; set; }
        bool OperationSpecified { get; set; }
    }
}
