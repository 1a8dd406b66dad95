namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Container for all journey data based on an origin and destination
    /// </summary>
    [Serializable]
    public class JourneyModel
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the direction type.
        /// </summary>
        /// <value>
        /// The direction type.
        /// </value>
        public string Direction { get; set; }

        /// <summary>
        /// Gets or sets the segments.
        /// </summary>
        /// <value>
        /// The segments.
        /// </value>
        public List<RailSegmentModel> Segments { get; set; }

        /// <summary>
        /// Gets or sets the destination.
        /// </summary>
        /// <value>
        /// The destination.
        /// </value>
        public LocationModel Destination { get; set; }

        /// <summary>
        /// Gets or sets the origin
        /// </summary>
        /// <value>
        /// The origin.
        /// </value>
        public LocationModel Origin { get; set; }

        /// <summary>
        /// Gets or sets the train segment RPH.
        /// </summary>
        /// <value>
        /// The train segment RPH.
        /// </value>
        public List<string> TrainSegmentRPH { get; set; }

        /// <summary>
        /// Remarks attached to this journey.
        /// </summary>
        public List<RemarksModel> Remarks { get; set; }
    }
}
