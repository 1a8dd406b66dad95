/*
 * Extends the content broker BaseRequest, not CommercialCardsModels.BaseRequest, with a filter,
 * page info and a Booking that validation requires.
 */
using System.ComponentModel.DataAnnotations;
using Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Models;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Request
{
    public class ReportingRequest : BaseRequest
    {
        public ReportingFilter Filter { get; set; }
        [Required]
        public ReportingBookingModel Booking { get; set; }
        public ReportingPageRequest PageInfo { get; set; }
    }
}
