/*
 * Describes a modify operation on a booking; the constructor sets the inherited Type to
 * OperationType.Modify, and OperationDetails uses the ShoppingBroker detail model through the
 * alias.
 */
namespace Fenvato.TravelData.ContentBroker.Models
{
    using System.Collections.Generic;

    using Fenvato.TravelData.ContentBroker.Models.Rail;
    using ModifyOperationDetailModel = Fenvato.TravelData.ShoppingBroker.Models.ModifyOperationDetailModel;

    public class ModifyOperationModel : OperationModel
    {

        public ModifyOperationModel()
        {
            this.Type = OperationType.Modify;
        }

        public string BookingReference { get; set; }

        public List<ModifyOperationDetailModel> OperationDetails { get; set; }

    }
}
