/*
 * A fare offer that can be linked to a journey, with conditions, fulfillment options, class,
 * ticket type, price and name/value fare identifiers. The constructor fills the collections with
 * empty lists and sets flexibility to 0 and direction to Outward, so reads do not return null
 * unless a caller assigns null. Direction defers to the attached Journey when there is one.
 * VendorPaxType is found among FareIDs by name.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Fare : Resource, IFare
    {
        private IDictionary<string, string> additionalInformation;
        private IEnumerable<Condition> conditions;
        private uint? flexibilityLevel;
        private IEnumerable<FulfillmentCode> fulfillments;
        private Journey journey;
        private Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums.Direction direction;
        private CompoundPrice price;
        private IEnumerable<FareID> fareIds;

        /// <summary>
        /// Price, Class, Reference and TicketTypeCode are not set here and start null.
        /// </summary>
        public Fare(string id) : base(id)
        {
            // Free-form key/value data; it starts as an empty dictionary and can be replaced
            // wholesale through the setter.
            AdditionalInformation = new Dictionary<string, string>();
            journey = null;
            fulfillments = new List<FulfillmentCode>();
            // Starts at 0 rather than null, so an unset level reads as 0.
            flexibilityLevel = 0;
            conditions = new List<Condition>();
            Description = string.Empty;
            FareIDs = new List<Common.FareID>();
            // Used only while no Journey is attached; see the Direction getter.
            direction = Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums.Direction.Outward;
        }

        /// <summary>
        /// Empty id; every default comes from the main constructor.
        /// </summary>
        public Fare() : this(string.Empty) { }


        public IDictionary<string, string> AdditionalInformation
        {
            get
            {
                return additionalInformation;
            }

            set
            {
                additionalInformation = value;
            }
        }
        public IEnumerable<Condition> Conditions
        {
            get
            {
                return conditions;
            }

            set
            {
                conditions = value;
            }
        }

        public string Description { get; set; }

        public uint? FlexibilityLevel
        {
            get
            {
                return flexibilityLevel;
            }

            set
            {
                flexibilityLevel = value;
            }
        }

        public IEnumerable<FulfillmentCode> Fulfillments
        {
            get
            {
                return fulfillments;
            }

            set
            {
                fulfillments = value;
            }
        }

        public Journey Journey
        {
            get
            {
                return journey;
            }

            set
            {
                journey = value;
            }
        }

        public CompoundPrice Price
        {
            get
            {
                return price;
            }

            set
            {
                price = value;
            }
        }

        public string Reference { get; set; }

        public Enums.Direction Direction
        {
            get
            {
                // A linked journey takes precedence over the stored value. While Journey is
                // non-null, assigning Direction has no visible effect: a journey with a different
                // direction still decides what is read.
                if (this.Journey != null)
                {
                    return this.Journey.Direction;
                }
                return direction;
            }

            set
            {
                direction = value;
            }
        }

        public Class Class { get; set; }

        public string TicketTypeCode { get; set; }

        public IEnumerable<FareID> FareIDs {
            get
            {
                return fareIds;
            }

            set
            {
                fareIds = value;
            }
        }

        public string VendorPaxType
        {
            get
            {
                // Takes the first FareID named exactly "VendorPaxType", comparing
                // case-sensitively, and returns null when none matches. It throws if FareIDs was
                // set to null.
                var fareId = FareIDs.FirstOrDefault(e => e.Name == "VendorPaxType");
                if (fareId != null)
                {
                    return fareId.Value;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the rail shop response.
        /// </summary>
        /// <value>The rail shop response.</value>
        public string RCSResponse { get; set; }

        /// <summary>
        /// Gets or sets the journey RPH.
        /// </summary>
        /// <value>The journey RPH.</value>
        public string JourneyRPH { get; set; }

        /// <summary>
        /// Starts null; unlike the other sequences, the constructor does not initialize it.
        /// </summary>
        public IEnumerable<string> TrainSegmentRPH { get; set; }
    }
}
