/*
 * A travel leg with a direction, segments, fares and offers. The id constructor sets Outward and
 * empty lists, while the parameterless one leaves every one of them null or default. Json.NET
 * serialization skips Fares and Offers.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Journey : TravelSegment, IJourney
    {
        public Journey()
        {
        }

        public Journey(string id)
        {
            this.Id = id;
            this.Direction = Enums.Direction.Outward;
            this.Offers = new List<Offer>();
            this.Segments = new List<Segment>();
            this.Fares = new List<Fare>();
        }

        public Enums.Direction Direction { get; set; }

        [JsonIgnore]
        public IEnumerable<Fare> Fares{ get;set;}

        public string RCSResponse { get; set; }

        public string Id { get; set; }

        [JsonIgnore]
        public IEnumerable<Offer> Offers { get; set; }

        public IEnumerable<Segment> Segments { get; set; }

        public IEnumerable<string> TrainSegmentRPH { get; set; }

        public Status Status { get; set; }

        /// <summary>
        /// Makes a shallow copy: the new journey shares the same Offers, Segments and Fares
        /// sequences. RCSResponse, TrainSegmentRPH and Status are not carried over.
        /// </summary>
        public Journey Clone()
        {
            return new Journey()
            {
                Id = this.Id,
                Direction = Direction,
                Offers = this.Offers,
                Segments = this.Segments,
                Fares = this.Fares
            };
        }
    }
}
