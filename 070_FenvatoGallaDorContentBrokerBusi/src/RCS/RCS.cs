/*
 * Adds a ticketing request with a single confirmation number, fulfilment type and payment type,
 * and a retrieve response that carries a reservation with the base lists.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Response;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Response;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.RCS {
    public class RequestBookTicketingModel : BaseRequest
    {
        public string ConfirmationNumber { get; set; }
        
        public string FulFillmentType { get; set; }
        
        public string PaymentType { get; set; }
    }

    public class RetrieveResponse : BaseResponse, IBookingResponse
    {
        /// <summary>
        /// The base constructor still runs, so Warnings and Errors start empty while Reservation
        /// stays null.
        /// </summary>
        public RetrieveResponse()
        {
        }

        public Models.Common.Reservation Reservation { get; set; }
    }
}
