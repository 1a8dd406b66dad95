/*
 * Declares request models for booking, cancelling, passive segment deletion, ticket resend and
 * ticketing, each adding its own fields to BaseRequest. ConfirmationNumber is a list on the
 * booking and ticketing requests but a single string on resend.
 */
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Request;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;
using Fenvato.Rail.RCS.Credentials;
using Fenvato.Rail.RCH;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request.Booking
{
    public class RequestBookingDomainModel : BaseRequest
    {
        public List<string> ConfirmationNumber { get; set; }

        public bool EndTransactAlways { get; set; }

        public bool SkipMIRIssue { get; set; }
    }

    public class RequestCancelDomainModel : BaseRequest
    {
        public RequestCancelDomainModel()
        {
            // ReferenceNumber starts as an empty string rather than null, while the inherited
            // tokens and credentials come from BaseRequest.
            ReferenceNumber = string.Empty;
        }
        public string ReferenceNumber { get; set; }
    }

    /// <summary>
    /// This one does not derive from BaseRequest: it pairs a RailBook request with the two tokens
    /// and the Credentials type from the Rail.RCS library, not the RCSCredentials model.
    /// </summary>
    public class RequestIBookTicketingDTO : IRequestIBookTicketingDTO
    {
        public RailBookAPIRequestRailBookRQ Request { get; set; }
        
        public string SecurityContextToken { get; set; }
        
        public string SessionToken { get; set; }
        
        public Rail.RCS.Credentials.Credentials RCSCredentials { get; set; }
    }

    public class RequestPassiveSegmentDeleteDomainModel : BaseRequest
    {
        public string BookingId { get; set; }

        public string VendorCode { get; set; }
    }

    public class RequestResendTicketBookingDomainModel : BaseRequest
    {
        public string ConfirmationNumber { get; set; }

        public string EmailAddress { get; set; }
    }

    public class RequestTicketBookingDomainModel : BaseRequest
    {
        public List<string> ConfirmationNumber { get; set; }
        
        public string FulFillmentType { get; set; }

        public BillingDetails BillingDetails { get; set; }
        
        public bool EndTransactAlways { get; set; }
    }
}
