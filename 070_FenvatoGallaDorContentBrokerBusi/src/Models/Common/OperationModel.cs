/*
 * Pairs an ActionType with a flag telling whether that operation has been set; other models
 * inherit both.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using Fenvato.Rail.RCH;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class OperationModel : IOperationModel
    {
        public ActionType Operation
        { get; set; }

        public bool OperationSpecified
        { get; set; }
    }
}
