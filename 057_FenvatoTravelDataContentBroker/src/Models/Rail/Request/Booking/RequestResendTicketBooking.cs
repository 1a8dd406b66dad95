/*
 * Extends BaseRequest's session, security-context, provider and PCC fields with a confirmation
 * number and an email address.
 */
namespace Fenvato.TravelData.ContentBroker.Models.Rail.Request.Booking
{
    public class RequestResendTicketBooking : BaseRequest
    {
        /// <summary>
        /// ConfirmationNumber.
        /// </summary>
        public string ConfirmationNumber { get; set; }

        /// <summary>
        /// EmailAddress.
        /// </summary>
        public string EmailAddress { get; set; }
    }
}
