using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents fare quote metadata
    /// </summary>
    /// <remarks>
    /// The metadata information around a shopping response scoped to the set of legs  slices across which that response was issued.
    /// </remarks>
    ///<version>1.0.0</version>
    ///<since branch="Trunk">12.5</since>
    public class FareQuoteMetadata
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FareQuoteMetadata"/> class.
        /// </summary>
        public FareQuoteMetadata()
        {
            // All three collections start empty rather than null, so callers can add to them right
            // away. SegmentWiseFareComponentAndPricingUnit is not created here and stays null
            // until it is set.
            AirSegments = new Collection<AirSegment>();
            Persons = new Collection<Person>();
            // The keys are AirSegment references, so a lookup matches only by whatever equality
            // AirSegment defines.
            SegmentFareMetaData = new Dictionary<AirSegment, List<Airfare>>();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets/sets the currency code.
        /// </summary>
        /// <value>
        /// The currency code.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP2</since>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Gets / sets account code
        /// </summary>
        /// <value>
        /// The account code.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP2</since>
        public string AccountCode { get; set; }

        /// <summary>
        /// Gets/sets negotiated fare code.
        /// </summary>
        /// <value>
        /// The negotiated fare code.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP2</since>
        public string NegotiatedFareCode { get; set; }

        /// <summary>
        /// Gets / sets promo code
        /// </summary>
        /// <value>
        /// The promo code.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP2</since>
        public string PromoCode { get; set; }

        /// <summary>
        /// Gets / sets persons
        /// </summary>
        /// <value>
        /// The persons.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP2</since>
        public Collection<Person> Persons { get; set; }

        /// <summary>
        /// Gets / sets AirSegments
        /// </summary>
        /// <value>
        /// The AirSegments.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP2</since>
        public Collection<AirSegment> AirSegments { get; set; }

        /// <summary>
        /// Gets / sets a value indicating whether this <see cref="FareQuoteMetadata"/> is BrandAvailable.
        /// </summary>
        /// <value>
        /// <c>true</c> if BrandAvailable; otherwise, <c>false</c>.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP2</since>
        public bool BrandAvailable { get; set; }

        /// <summary>
        /// Gets / sets ProviderCode
        /// </summary>
        /// <value>
        /// The ProviderCode.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP2</since>
        public string ProviderCode { get; set; }

        /// <summary>
        /// Gets / sets TotalFareAmount
        /// </summary>
        /// <value>
        /// The TotalFareAmount.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP2</since>
        public decimal TotalFareAmount { get; set; }

        /// <summary>
        /// Gets / sets TotalFeeAmount
        /// </summary>
        /// <value>
        /// The TotalFeeAmount.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP2</since>
        public decimal TotalFeeAmount { get; set; }

        /// <summary>
        /// Gets / sets a value indicating whether this <see cref="FareQuoteMetadata"/> is OptionalServiceExists.
        /// </summary>
        /// <value>
        /// <c>true</c> if OptionalServiceExists; otherwise, <c>false</c>.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP2</since>
        public bool OptionalServiceExists { get; set; }

        /// <summary>
        /// gets / sets FareIndicator
        /// </summary>
        /// <value>
        /// The FareIndicator.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP2</since>
        public string FareIndicator { get; set; }

        /// <summary>
        /// gets / sets SegmentFareMetaData
        /// </summary>
        /// <value>
        /// The SegmentFareMetaData.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP2</since>
        public Dictionary<AirSegment, List<Airfare>> SegmentFareMetaData { get; set; }

        /// <summary>
        /// Gets/sets segment wise fare component and pricing unit.
        /// </summary>
        /// <value>
        /// The fare component and its corresponding pricing units.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP3</since>
        public Dictionary<AirSegment, Tuple<string, string>> SegmentWiseFareComponentAndPricingUnit { get; set; }

        /// <summary>
        /// Gets/sets the air fare search criteria for which this response was generated.
        /// </summary>
        /// <value>
        /// The air fare search criteria.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk">12.5 SP3</since>
        public AirfareSearchCriteria AirFareSearchCriteria { get; set; }

        #endregion Properties

    }
}
