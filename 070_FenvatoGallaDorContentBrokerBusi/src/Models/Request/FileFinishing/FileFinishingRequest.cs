/*
 * Extends the base request with a tenant identifier, a reservation, an earlier cancel response and
 * an action string, plus the end-transact and MIR-skip flags also found on booking requests.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Response;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request.FileFinishing
{
    public class FileFinishingRequest : BaseRequest
    {
        public string TenantIdentifier { get; set; }

        public Reservation Reservation { get; set; }

        public bool EndTransactAlways { get; set; }

        public bool SkipMIRIssue { get; set; }

        public CancelResponse CancelResponse { get; set; }

        public string Action { get; set; }
    }
}
