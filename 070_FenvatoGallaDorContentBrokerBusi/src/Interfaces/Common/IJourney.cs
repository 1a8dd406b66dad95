namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using System.Collections.Generic;
    using Models.Common;
    using Enums;

    /// <summary>
    /// A rail journey (also known in RCH as ServiceResult) offered by the supplier as a result of a journey search.
    /// From other point of view using RCH vocabulary doesn't represents a journey, it propounds the service that carries the user like
    /// train, bus, charter... Maybe it would be named lately that way.
    /// </summary>
    public interface IJourney : IResource, ITravelSegment
    {
        /// <summary>
        /// Clone the current railway by value
        /// </summary>
        /// <returns>Returns a clone of current railway</returns>
        Journey Clone();

        /// <summary>
        /// Whether on outward service on round trip searches
        /// </summary>
        Direction Direction { get; set; }

        /// <summary>
        /// (X+P review on RCS 3.4)
        /// RCS 3.3 response for debug purpouses
        /// </summary>
        string RCSResponse { get; set; }

        /// <summary>
        /// Caught fares. Also named travel solutions or travel options.
        /// Tickets that satisfies the needs of the railway in question
        /// </summary>
        IEnumerable<Fare> Fares { get; }

        /// <summary>
        /// An offer is a bundle of products that can be purchased together. The components included in
        /// the offer and possibly the entire offer itself may be optional. (RCH Offer 2.14.5.3.7)
        /// </summary>
        IEnumerable<Offer> Offers { get; }

        /// <summary>
        /// Legs that make up the journey.
        /// </summary>
        IEnumerable<Segment> Segments { get; }

        IEnumerable<string> TrainSegmentRPH { get; set; }

        Status Status { get; set; }
    }
}
