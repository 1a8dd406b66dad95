namespace Fenvato.TravelData.Search
{
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using Fenvato.TravelData.Air;
    using Fenvato.TravelData.Domain.Common;
    using Fenvato.TravelData.Helpers;
    using Fenvato.TravelData.Request;

    /// <summary>
    /// Represents the search information used to perform a low fare search.
    /// </summary>
    public class AirfareSearchCriteria : BaseRequest
    {
        /// <summary>
        /// Underlying readonly collections
        /// </summary>
        private ReadOnlyCollection<PaymentMethod> _readOnlyPaymentMethods;

        /// <summary>
        /// Underlying payment Method list.
        /// </summary>
        private List<PaymentMethod> _underlyingPaymentMethods;

        /// <summary>
        /// Gets the list of underlying PaymentMethod collection, initializing the collection if needed.
        /// </summary>
        /// <value>The underlying PaymentMethod list.</value>
        private List<PaymentMethod> UnderlyingPaymentMethods
        {
            get
            {
                // The same initializer is used by PaymentMethods, so the list and its read-only
                // view are set up together whichever property is read first.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<PaymentMethod>(ref _underlyingPaymentMethods, ref _readOnlyPaymentMethods);
                return _underlyingPaymentMethods;
            }
        }

        /// <summary>
        /// Initializes a new instance of the AirfareSearchCriteria class.
        /// </summary>
        public AirfareSearchCriteria()
        {
            // Published fares are on by default so a new criteria object passes the "at least one
            // fare type" check.
            this.IncludePublishedFares = true;
            this.Passengers = new Collection<Person>();
            this.ExemptTaxCodes = new Collection<string>();
            this.ExemptTaxCountryCodes = new Collection<string>();
            this.IncludeFaresWithAccountCodesOnly = new Collection<bool>();
            this.PrivateFareAccountCodes = new Collection<string>();
            this.AirSegments = new Collection<AirSegment>(); 
            // Both constructors set this same default.
            this.FareFamilyDisplayModifierType = BrandModifierType.FareFamily;
        }

        /// <summary>
        /// Initializes a new instance of the AirfareSearchCriteria class that searches for private fares with a specified PCC.
        /// </summary>
        /// <param name="pcc">Private fare PCC assigned to the search.</param>
        public AirfareSearchCriteria(string pcc)
            : this()
        {
            this.PrivateFarePcc = pcc;
            // Supplying a PCC turns on both kinds of private fares, which is the condition under
            // which validation requires PrivateFarePcc.
            this.IncludeAgencyPrivateFares = true;
            this.IncludeAirlinePrivateFares = true;
            this.FareFamilyDisplayModifierType = BrandModifierType.FareFamily;
        }
  
        /// <summary>Gets or sets fare calculation currency to use for search.</summary>
        public Currency Currency { get; set; }

        /// <summary>
        /// Gets or sets the currency from the fare calculation as displayed on the FC line.
        /// </summary>
        public Currency FiledCurrency { get; set; }
        
        /// <summary>Gets or sets the country of sale for the travel agency and airline fares to be searched.</summary>        
        public string CountryOfSale { get; set; }

        /// <summary>Gets or sets the country of ticketing of the travel agency and airline fares to be searched.</summary>
        public string CountryOfTicketing { get; set; }      

        /// <summary>Gets or sets the GDS type to use for the air availability search.</summary>
        public Gds Gds { get; set; }            
        
        /// <summary>Gets or sets whether to display free carry on  free checked bag allowance details.</summary>
        public bool IncludeFreeCheckedBaggage { get; set; }

        /// <summary>Gets or sets whether to include airline published fares in the search.</summary>
        public bool IncludePublishedFares { get; set; }

        /// <summary>Gets or sets whether to include agency private fares in the search.</summary>
        public bool IncludeAgencyPrivateFares { get; set; }

        /// <summary>Gets or sets whether to include airline private fares in the search.</summary>
        public bool IncludeAirlinePrivateFares { get; set; }
        
        /// <summary>Gets or sets whether to only display net fares.</summary>
        public bool IncludeNetFaresOnly { get; set; }

        /// <summary>Gets or Sets whether to inlcude Net fares in all fares</summary>
        public bool IncludeAllFaresInclusiveNetFares { get; set; }
        
        /// <summary>Gets whether the fares should be private or net or private and net fares.</summary>
        public bool PrivateOrNetFaresIncluded 
        { 
            get 
            { 
                // IncludeAllFaresInclusiveNetFares does not take part in this result.
                return this.IncludeAgencyPrivateFares || this.IncludeAirlinePrivateFares || this.IncludeNetFaresOnly || this.IncludePrivateFares; 
            } 
        } 

        /// <summary>Gets or sets whether the agency allows any private fares.</summary>
        public bool AgencyAllowsPrivateFares { get; set; } 

        /// <summary>Gets or sets whether to include private fares in the search.</summary>
        public bool IncludePrivateFares { get; set; }

        /// <summary>Gets or sets whether to only include normal fares in the search.</summary>
        public bool IncludeOnlyNormalFares { get; set; }

        /// <summary>Gets whether to search for a combination of private fares.</summary>
        public bool AddPrivateFareModifiers 
        { 
            get 
            {
                // Agency permission is required, and restricting to normal fares overrides it.
                return this.AgencyAllowsPrivateFares && !this.IncludeOnlyNormalFares; 
            } 
        }

        /// <summary>Gets or sets whether to only include fares that contains accounted codes.</summary>
        public bool IncludeOnlyFaresWithAccountCodeMatch { get; set; }
             
        /// <summary>Gets or sets whether to check if an account code exists for the associated private fare PCC.</summary>
        public Collection<bool> IncludeFaresWithAccountCodesOnly { get; set; }

        /// <summary>Gets or sets the private fare PCC to include in the search.</summary>
        public string PrivateFarePcc { get; set; }
    
        /// <summary>Gets or sets the private fare account code to include in the search.</summary>
        public string PrivateFareAccountCode { get; set; }

        /// <summary>Gets or sets multiple private fare account codes to include in the search.</summary>
        public Collection<string> PrivateFareAccountCodes { get; set; }

        /// <summary>Gets or sets air segments to apply to low fare search.</summary>
        public Collection<AirSegment> AirSegments { get; set; }

        /// <summary>Gets or sets the SITA code of the airline the private fare was filed for.</summary>
        public string DirectPaymentCarrierFareAccountCode { get; set; }

        /// <summary>Gets or sets the carrier code for the direct payment fare account code validation.</summary>
        public string DirectPaymentCarrierCode { get; set; }

        /// <summary>
        /// Gets or sets a promotional code.
        /// </summary>
        public PromotionalCode DirectPaymentCarrierPromotionalCode { get; set; }      

        /// <summary>Gets or sets the carrier specified contract fare code for Brand search.</summary>
        public string PrivateFareContractCode { get; set; }

        /// <summary>Gets search passenger types.</summary>
        public Collection<Person> Passengers { get; internal set; }

        /// <summary>Gets or sets the plating carrier for which the search is being performed.</summary>
        public AirVendor PlatingCarrier { get; set; }

        /// <summary>Gets or sets the override with carrier for which they requestted the search for.</summary>
        /// <example>BA</example>
        public AirVendor OverrideWithCarrier { get; set; }
         
        /// <summary>Gets or sets the maximum allowed fare penalty as a percentage.</summary>
        /// <remarks>Cannot be combined with DisallowFarePenalty.</remarks>
        public int? AllowedFarePenaltyPercentage { get; set; }

        /// <summary>Gets or sets whether to disallow fares that have a penalty for changes or refunds.</summary>
        /// <remarks>Cannot be combined with AllowedFarePenaltyPercentage.</remarks>
        public bool DisallowFarePenalty { get; set; }

        /// <summary>
        /// Gets or Sets Whether Tour Basing fares are allowed in Lowfare search
        /// </summary>
        public bool AllowTourBasingfareType { get; set; }

        /// <summary>
        /// Gets or Sets Whether only Normal fares are allowed in Lowfare search, when set as false, Network Excursions and Normal fares are returned in results.
        /// True Value is effective only if AllowTourBasingfares is false.
        /// </summary>
        public bool AllowNormalFarType { get; set; }

        /// <summary>
        /// Gets or Sets Whether the fares returned in result are either normal or Excursion fares. This is valid only if AllowNormalFareType is set to false explicitly.
        /// False will be returned in all cases where any one of above conditions is not met.
        /// </summary>
        public bool AllowExcursionAndNormalFareType { get; set; }

        /// <summary>Gets or sets whether to include fare restrictions.</summary>
        public bool DisallowFaresWithRestrictions { get; set; }

        /// <summary>Gets or sets whether to include advance purchase fare restrictions.</summary>
        public bool DisallowAdvancePurchaseRestrictions { get; set; }

        /// <summary>Gets or sets whether to include maximum stay fare restrictions.</summary>
        public bool DisallowMaximumStayRestrictions { get; set; }

        /// <summary>Gets or sets whether to restrict fares without a minimum stay.</summary>
        public bool DisallowMinimumStayRestrictions { get; set; }

        /// <summary>Gets or sets whether to restrict fares without both max/min stay.</summary>
        public bool DisallowMiniMaxStayRestrictions { get; set; }

        /// <summary>
        /// Gets a value indicating whether there are penalty conditions that must be fulfilled.
        /// </summary>
        public bool PenaltyConditionsExist
        {
            get
            {
                // IncludeFreeCheckedBaggage and DisallowFarePenalty are not part of this test; a
                // penalty percentage counts once it has any value, including 0.
                return this.DisallowFaresWithRestrictions || this.DisallowAdvancePurchaseRestrictions 
                    || this.AllowedFarePenaltyPercentage.HasValue || this.DisallowMinimumStayRestrictions
                    || this.DisallowMaximumStayRestrictions || this.DisallowMiniMaxStayRestrictions;
            }
        }

        /// <summary>Gets or sets whether to ignore all fuel surcharges and government fees in fares returned.</summary>
        public bool ExemptAllTaxes { get; set; }

        /// <summary>Gets country optional pricing mnemonics for which to not calculate taxes.</summary>
        public Collection<string> ExemptTaxCountryCodes { get; internal set; }

        /// <summary>Gets optional pricing mnemonics for which to not calculate taxes.</summary>
        public Collection<string> ExemptTaxCodes { get; internal set; }

        /// <summary>Gets or sets  whether to allow unbundling of services by the airline for Economy Fares.</summary>
        public bool ExcludeEconomyUnbundledFares { get; set; }

        /// <summary>Gets or sets the manual fare type to use in the search.</summary>
        public string ManualFareAdjustmentFareType { get; internal set; }

        /// <summary>Gets or sets the type of channel making the request.</summary> 
        public string ChannelId { get; set; }

        /// <summary>Gets or sets The NSCC ID.</summary> 
        public string NsccId { get; set; }

        /// <summary>
        /// Gets or sets whether to calculate other bag fees for each of the checked bag priced
        /// </summary>                
        public string CheckOBFees { get; set; }

        /// <summary>Gets the PaymentMethod collection.</summary>
        public ReadOnlyCollection<PaymentMethod> PaymentMethods
        {
            get
            {
                // The read-only view is what callers get; additions go through AddPaymentMethod so
                // the 400 limit is checked.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<PaymentMethod>(ref _underlyingPaymentMethods, ref _readOnlyPaymentMethods);
                return _readOnlyPaymentMethods;
            }
        }

        /// <summary>Gets or sets whether to search specific segments from a low fare search.</summary>
        /// <remarks>Cannot be combined with availability options in the air shopping.</remarks>
        public bool SegmentSelection { get; set; }

        /// <summary>
        /// Gets or Sets whether to price by brands in a low fare search
        /// </summary>
        public string PriceByBrandModifier { get; set; }

        /// <summary>
        /// Gets or Sets whether to display Brand Names as Fare Family names in the results of a low fare search with Brands option enabled through PriceByBranchModifier option.
        /// </summary>
        public string FareFamilyDisplayModifierType { get; set; }

        /// <summary>
        /// Gets or sets to apply ticketing modifiers in pricing search.        
        /// </summary>
        public bool ApplyExistingTicketingModifiers { get; set; }

        /// <summary>
        /// Gets or sets commission amount for ticketing modifiers in pricing search.        
        /// </summary>
        public string TicketingModifierCommissionAmount { get; set; }

        /// <summary>
        /// Gets or sets commission percentage for ticketing modifiers in pricing search.        
        /// </summary>
        public string TicketingModifierCommissionPercentage { get; set; }

        /// <summary>
        /// Gets or sets the tour code; low fare searches use a single tour code.
        /// </summary>
        public string TourCode { get; set; }

        /// <summary>
        /// Adds a PaymentMethod to the request.
        /// </summary>
        /// <returns>Error message if anything goes wrong, otherwise null if the mnemonic was added properly.</returns>
        public string AddPaymentMethod(PaymentMethod paymentMethod)
        {
            Verify.ArgumentIsNotNull("paymentMethod", paymentMethod);
            // The check covers the current count plus the one method to be added against a limit
            // of 400.
            string error = ValidationHelper.ValidateMaximumInCollection<PaymentMethod>(UnderlyingPaymentMethods, string.Empty, "PaymentMethod", 1, 400);

            // The method is added only when no error came back, so a failed call leaves the list
            // unchanged.
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingPaymentMethods.Add(paymentMethod);
            }

            return error;
        }

        /// <summary>
        /// Adds a list of PaymentMethods to the request.
        /// </summary>
        /// <returns>Error message if anything goes wrong, otherwise null if the mnemonic was added properly.</returns>
        public string AddPaymentMethod(ICollection<PaymentMethod> paymentMethods)
        {
            Verify.ArgumentIsNotNull("paymentMethods", paymentMethods);
            // The whole batch is checked as one block, so it is either added entirely or not at
            // all.
            string error = ValidationHelper.ValidateMaximumInCollection<PaymentMethod>(UnderlyingPaymentMethods, string.Empty, "PaymentMethod", paymentMethods.Count, 400);

            if (string.IsNullOrEmpty(error))
            {
                // AddRange keeps the order of the incoming collection.
                UnderlyingPaymentMethods.AddRange(paymentMethods);
            }

            return error;
        }

        /// <summary>
        /// Verify that the search parameters are valid.
        /// </summary>
        public virtual void ValidateSearchParameters()
        {
            // If searching for a private fare, the PCC must be set
            if (this.IncludeAgencyPrivateFares || this.IncludeAirlinePrivateFares)
            {
                // The PCC must be set for searching for private fares
                if (string.IsNullOrEmpty(this.PrivateFarePcc))
                {
                    // Required for both agency and airline private fares, even though only one of
                    // the two flags may be set.
                    throw new System.InvalidOperationException("The private fare PCC must be set when searching for private fares.");
                }
            }

             // If searching for an fare with a specific account code, that account code must be set
            if (this.IncludeOnlyFaresWithAccountCodeMatch && string.IsNullOrEmpty(PrivateFareAccountCode))
            {
                // Only the single PrivateFareAccountCode is checked; PrivateFareAccountCodes does
                // not satisfy this rule.
                throw new System.InvalidOperationException("The account code must be set when searching only for fares that matches a specific account code.");
            }
           
            //  Need to search for at least one type of fares
            if (!this.IncludePublishedFares && !this.IncludeAgencyPrivateFares && !this.IncludeAirlinePrivateFares)
            {
                // Net-only and IncludePrivateFares do not count here; one of the three flags shown
                // must be on.
                throw new System.InvalidOperationException("At least one type of fares must be searched.");
            }

            //  Checking to see if the caller is trying to search both net and published fares
            if (this.IncludeNetFaresOnly && this.IncludePublishedFares)
            {
                // With net-only fares, IncludePublishedFares has to be turned off, and then one
                // private-fare flag is needed to pass the check above.
                throw new System.InvalidOperationException("Net fares and published fares cannot be searched for at the same time.");
            }

            // A null percentage compares false on both sides through lifted comparison, so an
            // unset value passes. The allowed range is 0 to 99 inclusive.
            if (this.AllowedFarePenaltyPercentage < 0 || this.AllowedFarePenaltyPercentage > 99)
            {
                throw new System.InvalidOperationException("Allowed fare penalty cannot be less than 0 or greater than 99.");
            }

            // The two lists share one limit; for example, five tax codes and four country codes
            // make nine and are rejected.
            if (this.ExemptTaxCodes.Count + this.ExemptTaxCountryCodes.Count > 8)
            {
                throw new System.InvalidOperationException("The number of exempt taxes and country codes combined must be eight or less.");
            }
        }

        /// <summary>Gets the preferred cabin class for this search.</summary>
        /// <returns>Preferred cabin class, or null if none.</returns>
        public virtual string GetPreferredCabinClass()
        {
            // The base class has no preference; derived searches override this method to supply
            // one.
            return null;
        }
    }
}
