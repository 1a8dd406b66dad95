/*
 * Provides the response base with warning and error lists and a status, and builds the segment,
 * ticketing and cancel responses on it. The cancel response also exposes flags that report whether
 * its comments, errors or warnings hold anything.
 */
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Response;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.RCS;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Extensions;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Response
{
    /// <summary>
    /// SegNum and LastSegmentNumber report segment numbers back from a segment add or update.
    /// </summary>
    public class TurSegmentResponse : BaseResponse
    {
        public int SegNum { get; set; }
        
        public int LastSegmentNumber { get; set; }
    }

    public class BaseResponse : IBaseResponse
    {
        /// <summary>
        /// Both the field initialisers and the constructor create the lists, so every response
        /// starts with non-null, empty Warnings and Errors.
        /// </summary>
        public List<string> Warnings { get; set; } = new List<string>();

        public List<string> Errors { get; set; } = new List<string>();

        public BaseResponse()
        {
            Warnings = new List<string>();
            Errors = new List<string>();
        }
        
        public string Status { get; set; }
    }

    public class BookTicketingResponse : BaseResponse, IBookingResponse
    {
        public Reservation Reservation { get; set; }
    }

    public class CancelResponse : BaseResponse, ICancelResponse
    {
        /// <summary>
        /// Starts Comments, Fares and Offers as empty collections, while CancelInfo and UniqueId
        /// stay null until set.
        /// </summary>
        public CancelResponse()
        {
            Warnings = new List<string>();
            Errors = new List<string>();
            Comments = new List<string>();
            Fares = new List<Fare>();
            Offers = new List<Offer>();
        }

        public CancelInfo CancelInfo { get; set; }

        public List<string> Comments { get; set; }

        public IEnumerable<Fare> Fares { get; set; }
        
        /// <summary>
        /// Each flag is true only when its list is non-null and holds at least one item, so a list
        /// set to null reads as false instead of throwing.
        /// </summary>
        public bool HasComments => !IEnumerable.IsNullOrEmpty(Comments);

        public bool HasErrors => !IEnumerable.IsNullOrEmpty(Errors);

        public bool HasWarnings => !IEnumerable.IsNullOrEmpty(Warnings);

        public IEnumerable<Offer> Offers { get; set; }

        public IEnumerable<UniqueId> UniqueId { get; set; }
    }
}
