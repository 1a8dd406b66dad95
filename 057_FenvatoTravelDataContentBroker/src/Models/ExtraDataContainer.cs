using System;
using System.Collections.Generic;
using Fenvato.TravelData.ContentBroker.Models.Rail;
using Markup = Fenvato.TravelData.ShoppingBroker.Models.Markup;

namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// Class holds information for FareRemarks when fareFamily availability is true and Vendor name will be used to 
    /// get Markup information from Room5 for both Family and NonFamily fares.
    /// </summary>
    public class ExtraDataContainer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExtraDataContainer"/> class.
        /// Constructor for ExtraDataContainer Class
        /// </summary>
        public ExtraDataContainer()
        {
            // Origin starts as Unknown, so IsRail is false until a caller sets Origin to Rail.
            this.Origin = DataOrigin.Unknown;
        }

        #region Properties
        /// <summary>
        /// Gets or sets markup information for fare family or not 
        /// </summary>
        public Markup Markup { get; internal set; }

        /// <summary>
        /// Gets or sets TokenAry
        /// </summary>
        public TokenAry TokenAry { get; internal set; }

        /// <summary>
        /// Gets or sets FareRemark
        /// </summary>
        public List<FareRemark> FareRemarkAry { get; internal set; }

        /// <summary>
        /// Gets or sets AltGenQuoteDetails
        /// </summary>
        public List<Airfare> AltGenQuoteDetails { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is a search with at least one child
        /// </summary>
        public bool DateOfBirthMandatoryForAllPassengers { get; set; }

        /// <summary>
        /// Gets or sets data origin
        /// </summary>
        public DataOrigin Origin { get; set; }

        /// <summary>
        /// Gets whether the data origin is rail
        /// </summary>
        public bool IsRail
        {
            get
            {
                // Derived only from Origin and has no setter of its own.
                return this.Origin == DataOrigin.Rail;
            }
        }

        /// <summary>
        /// Gets or sets segment direction
        /// </summary>
        public List<SegmentDirection> SegmentDirections { get; set; }

        /// <summary>
        /// Gets or sets airfare quotes
        /// </summary>
        public List<AirfareQuote> AirFareQuotes { get; set; }                

        /// <summary>
        /// Gets or sets AirSegments
        /// </summary>
        public List<RailAirSegmentContainer> AirSegments { get; set; }

        /// <summary>
        /// Gets or sets flexibility from flight selection
        /// </summary>
        public string Flexibility { get; set; }

        /// <summary>
        /// Gets or sets flexibility
        /// </summary>
        public string OriginalFlexibility { get; set; }

        /// <summary>
        /// Gets or sets session data
        /// </summary>
        public string SessionData { get; set; }

        /// <summary>
        /// Gets or sets fare ID
        /// </summary>
        public string FareId { get; set; }

        /// <summary>
        /// Gets or sets the fare family id
        /// </summary>
        public Guid FamilyId { get; set; }       

        /// <summary>
        /// Gets or sets the rail passengers list 
        /// </summary>
        public List<RailLoyaltyPassengerByVendor> PassengerAndCardsList { get; set; }
        #endregion
    }
}
