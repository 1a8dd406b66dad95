/*
 * Extends the base request with the traveler's name, email address, fulfillment and payment types
 * and confirmation number used to resend a ticket.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Request;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.RCS
{
  public interface IRequestResendTicketModel : IBaseRequest
  {
    string FirstName { get; set; }
    string Surname { get; set; }
    string EmailAddress { get; set; }
    /// <summary>
    /// Fulfillment and payment types are plain strings here, not enums.
    /// </summary>
    string FulFillmentType { get; set; }
    string PaymentType { get; set; }
    string ConfirmationNumber { get; set; }
  }
}
