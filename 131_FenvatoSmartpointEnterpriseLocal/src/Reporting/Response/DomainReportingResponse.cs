/*
 * Reporting response on top of BaseResponse with the bookings and their paging counts;
 * DomainBooking is an IEnumerable, so it may be a deferred sequence.
 */
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Response;
using Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Models;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Response
{
    public class DomainReportingResponse : BaseResponse
    {
        public IEnumerable<DomainReportingBooking> DomainBooking { get; set; }
        public Pagination Pagination { get; set; }
    }

    /// <summary>
    /// NumberOfPage, TotalPages and TotalItemCounts are independent fields; nothing here derives
    /// one from another.
    /// </summary>
    public class Pagination
    {
        public int NumberOfPage { get; set; }
        public int ItemsPerPage { get; set; }
        public int TotalPages { get; set; }
        public int TotalItemCounts { get; set; }
    }
}
