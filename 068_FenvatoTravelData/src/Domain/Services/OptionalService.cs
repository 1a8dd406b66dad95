namespace Fenvato.TravelData.Domain.Services
{
    using System;
    using System.Collections.ObjectModel;
    using Fenvato.TravelData.Domain.Air;
    using Fenvato.TravelData.Domain.Common;
    using Fenvato.TravelData.Domain.Enumerations;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// Optional services that are booked through an UBS.
    /// </summary>
    public class OptionalService : ICloneable
    {
        /// <summary>
        /// Type must be a non-empty string. It is set only here, so every instance carries a
        /// service type from construction on.
        /// </summary>
        public OptionalService(string type)
        {
            Verify.ArgumentIsNotNullOrEmpty("type", type);
            Type = type;
        }

        /// <summary>
        /// Gets Baggage Info list
        /// </summary>
        private ReadOnlyCollection<BaggageInfo> _readOnlyBaggageInfos = null;
        
        /// <summary>
        /// Gets Underlying Baggage Info list to internally achieve PNR booking.
        /// </summary>
        private System.Collections.Generic.List<BaggageInfo> UnderlyingBaggageInfos
        {
            // Reading this property creates the private list and its read-only wrapper together if
            // they do not exist yet. Internal writes and the public BaggageInfos view therefore
            // always see the same list.
            get
            {
                // The list and the wrapper are passed by reference so the helper can assign both
                // fields on first use. Every later call reuses the same pair.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingBaggageInfos, ref this._readOnlyBaggageInfos);
                return this._underlyingBaggageInfos;
            }
        }
        
        /// <summary>
        /// Gets Underlying Baggage Info list to internally achieve PNR booking.
        /// </summary>
        private System.Collections.Generic.List<BaggageInfo> _underlyingBaggageInfos = null;

        /// <summary>
        /// Gets Remark list
        /// </summary>
        private ReadOnlyCollection<Remark> _readOnlyRemarks = null;

        /// <summary>
        /// Gets Underlying Remark list to internally achieve PNR booking.
        /// </summary>
        private System.Collections.Generic.List<Remark> UnderlyingRemarks
        {
            // Remarks use the same lazy pairing as baggage info. Items added through this list
            // show up in the public Remarks view.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingRemarks, ref this._readOnlyRemarks);
                return this._underlyingRemarks;
            }
        }
        
        /// <summary>
        /// Gets Underlying Remark list to internally achieve PNR booking.
        /// </summary>
        private System.Collections.Generic.List<Remark> _underlyingRemarks = null;

        /// <summary>
        /// Gets SeatAttribute list
        /// </summary>
        private ReadOnlyCollection<string> _readOnlySeatAttributes = null;

        /// <summary>
        /// Gets Underlying Seat Attribute list to internally achieve PNR booking.
        /// </summary>
        private System.Collections.Generic.List<string> UnderlyingSeatAttributes
        {
            // Seat attributes use the same lazy pairing. Values added here appear in
            // SeatAttributes.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingSeatAttributes, ref this._readOnlySeatAttributes);
                return this._underlyingSeatAttributes;
            }
        }
        
        /// <summary>
        /// Gets Underlying Seat Attribute list to internally achieve PNR booking.
        /// </summary>
        private System.Collections.Generic.List<string> _underlyingSeatAttributes = null;
        
        /// <summary>
        /// Gets Service Data list
        /// </summary>
        private ReadOnlyCollection<ServiceData> _readOnlyServiceDatas = null;

        /// <summary>
        /// Gets Underlying Service Data list to internally achieve PNR booking.
        /// </summary>
        private System.Collections.Generic.List<ServiceData> UnderlyingServiceDatas
        {
            // Service data uses the same lazy pairing. ClearServiceData and the Add methods all go
            // through this property.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingServiceDatas, ref this._readOnlyServiceDatas);
                return this._underlyingServiceDatas;
            }
        }
        
        /// <summary>
        /// Gets Underlying Service Data list to internally achieve PNR booking.
        /// </summary>
        private System.Collections.Generic.List<ServiceData> _underlyingServiceDatas = null;
        
        /// <summary>
        /// Gets Tax Info list
        /// </summary>
        private ReadOnlyCollection<Common.TaxInfo> _readOnlyTaxInfos = null;
       
        /// <summary>
        /// Gets Underlying Tax Info list to internally achieve PNR booking.
        /// </summary>
        public System.Collections.Generic.List<Common.TaxInfo> UnderlyingTaxInfos
        {
            // This is the only underlying list exposed publicly. Callers can read it and also
            // mutate it directly, which skips the 400-item cap that AddTaxInfo enforces.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingTaxInfos, ref this._readOnlyTaxInfos);
                return this._underlyingTaxInfos;
            }
            // The assignment replaces only the underlying field. The read-only wrapper is not
            // touched here.
            set
            {
                this._underlyingTaxInfos = value;
            }
        }
        
        /// <summary>
        /// Gets Underlying Tax Info list to internally achieve PNR booking.
        /// </summary>
        private System.Collections.Generic.List<Common.TaxInfo> _underlyingTaxInfos = null;

        /// <summary>
        /// Gets Fee Info list
        /// </summary>
        private ReadOnlyCollection<FeeInfo> _readOnlyFeeInfos = null;

        /// <summary>
        /// Gets or Sets Underlying Fee Info list to internally achieve PNR booking.
        /// </summary>
        private System.Collections.Generic.List<FeeInfo> UnderlyingFeeInfos
        {
            // Fee infos use the same lazy pairing as the other lists. Fees added here appear in
            // FeeInfos.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingFeeInfos, ref this._readOnlyFeeInfos);
                return this._underlyingFeeInfos;
            }
        }
        
        /// <summary>
        /// Gets Underlying Fee Info list to internally achieve PNR booking.
        /// </summary>
        private System.Collections.Generic.List<FeeInfo> _underlyingFeeInfos = null;

        /// <summary>
        /// Gets Bundle Service list
        /// </summary>
        private ReadOnlyCollection<BundledService> _readOnlyBundledServices = null;
        
        /// <summary>
        /// Gets Underlying Bundle Service list to internally achieve PNR booking.
        /// </summary>
        private System.Collections.Generic.List<BundledService> UnderlyingBundledServices
        {
            // Bundled services use the same lazy pairing. Services added here appear in
            // BundledServices.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingBundledServices, ref this._readOnlyBundledServices);
                return this._underlyingBundledServices;
            }
        }
        
        /// <summary>
        /// Gets Underlying Bundle Service list to internally achieve PNR booking.
        /// </summary>
        private System.Collections.Generic.List<BundledService> _underlyingBundledServices = null;

        /// <summary>
        /// Determines the service fee appliceability. Eg: When its set to 'Always', service fee is always 
        /// applicable for the service irrespective of whether the service is purchased or not. When its set 
        /// to 'Selected', service fee is applicable only when the service is purchased. When its set to 
        /// 'Refundable', service fee is always applicable for the service irrespective of whether the service 
        /// is purchased or not, but the fee is refundable if the service is not purchased.
        /// </summary>
        public FeeApplicationType? FeeApplicationType { get; internal set; }
        
        /// <summary>
        /// Gets the type of Optional Service offered.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// Gets the the frequent flyer program level(s) that is applicable to this service.
        /// </summary>
        public int? ApplicableFrequentFlyerLevel { get; internal set; }

        /// <summary>
        /// Gets the flight baggage charge details.
        /// </summary>
        public ReadOnlyCollection<BaggageInfo> BaggageInfos
        {
            // Callers get a read-only view over the live list. Later additions show up in a
            // collection already handed out, but callers cannot add to it themselves.
            get
            {
                // Initialization runs here too, so reading the property before anything has been
                // added yields an empty collection rather than null.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingBaggageInfos, ref this._readOnlyBaggageInfos);
                return this._readOnlyBaggageInfos;
            }
        }

        /// <summary>
        /// Gets the method in which the optional service should be booked through a GDS.
        /// </summary>
        public string BookingMethod { get; internal set; }

        /// <summary>
        /// Gets the branding related info for the Baggage services
        /// </summary>
        public BrandOptionalService BrandingInfo { get; internal set; }

        /// <summary>
        /// Gets the list of services offered within a Optional Service.
        /// </summary>
        public ReadOnlyCollection<BundledService> BundledServices
        {
            // This is the same read-only view pattern as BaggageInfos. The collection is never
            // null and always reflects the current bundled services.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingBundledServices, ref this._readOnlyBundledServices);
                return this._readOnlyBundledServices;
            }
        }

        /// <summary>
        /// Gets the cabin class for which the Optional Service is applicable.
        /// </summary>
        public ClassOfService? CabinClass { get; internal set; }

        /// <summary>
        /// Determines if the price of the Optional Service is calculated per traveler or not 
        /// </summary>
        public bool? ChargePerTraveler { get; internal set; }

        /// <summary>
        /// Gets the confirmation or reference number of the purchased Optional Service.
        /// </summary>
        public string ConfirmationNumber { get; internal set; }

        /// <summary>
        /// Gets the creation date and time of the Optional Service.
        /// </summary>
        public DateTime? CreateDate { get; internal set; }

        /// <summary>
        /// Gets the descriptive text about the comment field.
        /// </summary>
        public TextInfo DisplayText { get; internal set; }

        /// <summary>
        /// Gets or sets the charge details for an Optional Service paid in EMD.
        /// </summary>
        public EmdInfo EmdInfo { get; set; }
        /// <summary>
        /// Gets the total weight and unit of measure of a package.
        /// </summary>        
		public string Weight { get; set; }
        /// <summary>
        /// Gets the Purchased Service Reprice Status
        /// </summary>        
		public bool IsRepriceRequired { get; set; }
        /// <summary>
        ///Gets or Sets service group code
        /// </summary>        
        public string Group { get; set; }

        /// <summary>
        /// Gets the BookedQuantity for the service.
        /// </summary>
        public string BookedQuantity { get; set; }
		/// <summary>
        /// Gets the list of fees associated with the optional service.
        /// </summary>
        public ReadOnlyCollection<FeeInfo> FeeInfos
        {
            // The fee list is exposed read-only. New fees must go through AddFeeInfo, which caps
            // the count at 400.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingFeeInfos, ref this._readOnlyFeeInfos);
                return this._readOnlyFeeInfos;
            }
        }

        /// <summary>
        /// Determines whether Optional Service price information inclusive of tax information
        /// will be returned or not.
        /// Note: This indicator is only applicable for an Optional Service with Taxable Fees.
        /// </summary>
        public bool? InclusiveOfTax { get; internal set; }

        /// <summary>
        /// Gets the indicating whether the service can be sold and settled separately from the air ticket
        /// </summary>
        public bool? InterlineSettlementAllowed { get; internal set; }

        /// <summary>
        /// Represents if the service is available or not
        /// </summary>
        public bool? IsAvailable { get; internal set; }

        /// <summary>
        /// Determines if the Optional Service is entitled without a service related charge.
        /// </summary>
        public bool? IsEntitledWithoutCharge { get; internal set; }

        /// <summary>
        /// Determines whether the Optional Service is private or not.
        /// </summary>
        public bool? IsPrivate { get; internal set; }

        /// <summary>
        /// Determines if the Optional Service is Viewable Only.
        /// </summary>
        public bool? IsViewableOnly { get; internal set; }

        /// <summary>
        /// Issuance reason for the optional service.
        /// </summary>
        public IssuanceReasonType? IssuanceReasonType { get; internal set; }

        /// <summary>
        /// Reference to the generated optional service key.
        /// </summary>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets the grouping of the prices.
        /// </summary>
        public PriceInfo OptionalServicePriceInfo { get; internal set; }

        /// <summary>
        /// Gets the reference to the optional services rule.
        /// </summary>
        public string OptionalServicesRuleReference { get; internal set; }

        /// <summary>
        /// Gets the payment method reference.
        /// </summary>
        public string PaymentReference { get; internal set; }

        /// <summary>
        /// Gets the priority order for purchasing Optional Service offerings.
        /// </summary>
        public int? Priority { get; internal set; }

        /// <summary>
        /// Gets the code of UAP to which Optional Service is available.
        /// </summary>
        public string ProviderCode { get; internal set; }

        /// <summary>
        /// Gets the UAP’s Defined Code.
        /// </summary>
        public string ProviderDefinedType { get; internal set; }

        /// <summary>
        /// Gets the value of the purchase window in hours after the reservation for the Optional Service or in purchase rules.
        /// </summary>
        public PurchaseWindowType? PurchaseWindow { get; internal set; }

        /// <summary>
        /// Gets the quantity sold.
        /// </summary>
        public int? Quantity { get; internal set; }
        /// <summary>
        /// Gets the IsMainOptionalService
        /// </summary>
        public bool IsMainOptionalService { get; set; }
        /// <summary>
        /// Gets the Group Number
        /// </summary>
        public int GroupNumber { get; set; }
        /// <summary>
        /// Gets the list of free form text comments entered by an agent during a reservation.
        /// </summary>
        public ReadOnlyCollection<Remark> Remarks
        {
            // The remark list is exposed read-only and is never null, even when no remark has been
            // added.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingRemarks, ref this._readOnlyRemarks);
                return this._readOnlyRemarks;
            }
        }

        /// <summary>
        /// Gets the data about the seat attribute for purchase.
        /// </summary>
        public ReadOnlyCollection<string> SeatAttributes
        {
            // The seat attribute list is exposed read-only. Entries are added only through
            // AddSeatAttribute.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingSeatAttributes, ref this._readOnlySeatAttributes);
                return this._readOnlySeatAttributes;
            }
        }

        /// <summary>
        /// Gets the code used to refine the optional services by the UAP.
        /// </summary>
        public string SecondaryOptionCode { get; internal set; }

        /// <summary>
        /// Gets the number representing the sequence of the Optional Service for data persistence.
        /// </summary>
        public int? SequenceNumber { get; internal set; }

        /// <summary>
        /// Gets the Service Data list
        /// </summary>
        public ReadOnlyCollection<ServiceData> ServiceDatas
        {
            // The service data list is exposed read-only. It can be emptied through
            // ClearServiceData.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingServiceDatas, ref this._readOnlyServiceDatas);
                return this._readOnlyServiceDatas;
            }
        }

        /// <summary>
        /// Gets the indicator that Optional Service is sold and rendered by a third party.
        /// </summary>
        public ServiceGroup ServiceGroup { get; internal set; }

        /// <summary>
        /// Gets the description of the Optional Service.
        /// </summary>
        public ServiceInfo ServiceInfo { get; internal set; }

        /// <summary>
        /// Gets the source of Optional Service sale.
        /// </summary>
        public OptionalServiceSourceType? Source { get; internal set; }

        /// <summary>
        /// Gets the Special Service Request (SSR) code.
        /// </summary>
        public string SpecialServiceRequestCode { get; internal set; }

        /// <summary>
        /// Gets the reference to the SSR associated with an Optional Service.
        /// </summary>
        public string SpecialServiceRequestReference { get; internal set; }

        /// <summary>
        /// Gets the status of the Optional Service.
        /// </summary>
        public OptionalServiceStatus? Status { get; internal set; }

        /// <summary>
        /// Gets the indicator if the fee is a stopOver.
        /// </summary>
        public ConnectionIndicatorType? StopOverConnectionIndicatorType { get; internal set; }

        /// <summary>
        /// Gets the subcode for finer classification of an Optional Service within an optional service type.
        /// </summary>
        public string SubCode { get; internal set; }

        /// <summary>
        /// Gets the Optional Services supplier code.
        /// </summary>
        public string SupplierCode { get; internal set; }

        /// <summary>
        /// Gets the read-only list of tax information.
        /// </summary>
        public ReadOnlyCollection<TaxInfo> TaxInfos
        {
            // This view wraps the same list as UnderlyingTaxInfos, so direct edits to that list
            // show up here.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingTaxInfos, ref this._readOnlyTaxInfos);
                return this._readOnlyTaxInfos;
            }
        }

        /// <summary>
        /// Gets the reference of the tour associated to the Optional Service
        /// </summary>
        public string TourCode { get; internal set; }

        /// <summary>
        /// Gets the cart related travel unit type
        /// </summary>
        public TravelUnitType? TravelUnitType { get; internal set; }
        /// <summary>
        /// Gets or sets the action type to indicate the type of purchase service necessary for the PNR Synchronizer
        /// </summary>
        public BookingActionType ActionType { get; set; }
        /// <summary>
        /// Gets or sets the code used for the PNR Sync that defines the geographical details of the service target
        /// </summary>
        public GeographicSpecificationType? GeographySpecification { get; set; }
        /// <summary>
        /// Gets or sets a bool indicating a second service belonging to the same shopping vendor, among the same service request
        /// </summary>
        public bool IsSamePriceService { get; set; }
        
        /// <summary>
        /// Gets the fee application operator.
        /// </summary>
        public FeeApplication FeeApplication { get; internal set; }
        
        /// <summary>
        /// Adds the Baggage Info
        /// </summary>
        /// <param name="baggageInfo">Baggage Info</param>
        public string AddBaggageInfo(BaggageInfo baggageInfo)
        {
            // A null item is rejected before the count check runs.
            Verify.ArgumentIsNotNull("baggageInfo", baggageInfo);      
            // This checks whether one more item fits under the 400 limit. For example, 399
            // existing items pass and 400 existing items do not.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingBaggageInfos, string.Empty, "BaggageInfo", 1, 400);
            // The item is added only when the validator returns no message.
            if (string.IsNullOrEmpty(validationMessageResult)) 
            {
                UnderlyingBaggageInfos.Add(baggageInfo);
            }
            return string.Empty; 
        }

        /// <summary>
        /// Adds the Baggage Info
        /// </summary>
        /// <param name="baggageInfos">Baggage Infos</param>
        public string AddBaggageInfo(System.Collections.Generic.ICollection<BaggageInfo> baggageInfos)
        {
            // A null collection is rejected. An empty collection passes the check and adds
            // nothing.
            Verify.ArgumentIsNotNull("baggageInfos", baggageInfos);
            // The whole batch is checked against the limit at once. For example, 390 existing
            // items plus a batch of 15 exceeds 400, so no item from the batch is added.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingBaggageInfos, string.Empty, "BaggageInfo", baggageInfos.Count, 400);
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingBaggageInfos.AddRange(baggageInfos);
            }
            return string.Empty; 
        }

        /// <summary>
        /// Adds the bundled service.
        /// </summary>
        /// <param name="bundledService">Bundled Service</param>
        public string AddBundledService(BundledService bundledService)
        {
            // A null bundled service is rejected with an argument error rather than a validation
            // message.
            Verify.ArgumentIsNotNull("bundledService", bundledService);
            // This checks that one more bundled service fits under the 400 cap.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingBundledServices, string.Empty, "BundledService", 1, 400);
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingBundledServices.Add(bundledService);
            }
            // An empty string means the item was added. Any other value is the validator's
            // message, and in that case the list is left unchanged.
            return validationMessageResult;
        }

        /// <summary>
        /// Adds the bundled services.
        /// </summary>
        /// <param name="bundledServices">Bundled Services</param>
        public string AddBundledService(System.Collections.Generic.ICollection<BundledService> bundledServices)
        {
            Verify.ArgumentIsNotNull("bundledServices", bundledServices);
            // The batch is accepted or rejected as a whole. A partial add never happens.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingBundledServices, string.Empty, "BundledService", bundledServices.Count, 400);
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingBundledServices.AddRange(bundledServices);
            }
            // The validator's message is returned so the caller can tell whether the batch was
            // stored.
            return validationMessageResult;            
        }

        /// <summary>
        /// Adds the fee info.
        /// </summary>
        /// <param name="feeInfo">Fee Info</param>
        public string AddFeeInfo(FeeInfo feeInfo)
        {
            Verify.ArgumentIsNotNull("feeInfo", feeInfo);
            // Fee infos share the 400 limit. The label passed to the validator is "feeInfo".
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingFeeInfos, string.Empty, "feeInfo", 1, 400);
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingFeeInfos.Add(feeInfo);
            }
            // An empty result means the fee was added.
            return validationMessageResult;
        }

        /// <summary>
        /// Adds the fee info.
        /// </summary>
        /// <param name="feeInfos">Fee Infos</param>
        public string AddFeeInfo(System.Collections.Generic.ICollection<FeeInfo> feeInfos)
        {
            Verify.ArgumentIsNotNull("feeInfos", feeInfos);
            // The fee batch is checked as a whole against the 400 limit.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingFeeInfos, string.Empty, "feeInfo", feeInfos.Count, 400);
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingFeeInfos.AddRange(feeInfos);
            }
            return validationMessageResult;
        }

        /// <summary>
        /// Adds the remark
        /// </summary>
        /// <param name="remark">remark</param>
        public string AddRemark(Remark remark)
        {
            // A null remark is rejected before any count check.
            Verify.ArgumentIsNotNull("remark", remark);            
            // Remarks are capped at 400. The remark is added only when validation passes.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingRemarks, string.Empty, "Remark", 1, 400);
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingRemarks.Add(remark);
            }
            return string.Empty; 
        }

        /// <summary>
        /// Adds the Remark
        /// </summary>
        /// <param name="remarks">Remarks</param>
        public string AddRemark(System.Collections.Generic.ICollection<Remark> remarks)
        {
            Verify.ArgumentIsNotNull("remarks", remarks);
            // The remark batch is all-or-nothing against the 400 limit.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingRemarks, string.Empty, "Remark", remarks.Count, 400);
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingRemarks.AddRange(remarks);
            }
            return string.Empty; 
        }

        /// <summary>
        /// Adds the seat attribute
        /// </summary>
        /// <param name="seatAttribute">SeatAttribute</param>
        public string AddSeatAttribute(string seatAttribute)
        {
            // Seat attributes must be non-empty strings, which is a stricter check than the
            // null-only check in the batch overload.
            Verify.ArgumentIsNotNullOrEmpty("seatAttribute", seatAttribute);
            // A seat attribute is added only while fewer than 400 are stored.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingSeatAttributes, string.Empty, "SeatAttribute", 1, 400);
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingSeatAttributes.Add(seatAttribute);
            }
            return string.Empty; 
        }

        /// <summary>
        /// Adds the Seat Attribute
        /// </summary>
        /// <param name="seatAttributes">List of Seat Attribute</param>
        public string AddSeatAttribute(System.Collections.Generic.ICollection<string> seatAttributes)
        {
            // Only the collection itself is checked for null. Its elements are added as given.
            Verify.ArgumentIsNotNull("seatAttributes", seatAttributes);
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingSeatAttributes, string.Empty, "SeatAttribute", seatAttributes.Count, 400);
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingSeatAttributes.AddRange(seatAttributes);
            }
            return string.Empty; 
        }
        
        /// <summary>
        /// Adds the Service Data
        /// </summary>
        /// <param name="serviceData">Service Data</param>
        public string AddServiceData(ServiceData serviceData)
        {
            Verify.ArgumentIsNotNull("serviceData", serviceData);
            
            // This checks that one more service data entry fits under the 400 limit.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingServiceDatas, string.Empty, "ServiceData", 1, 400);
            
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingServiceDatas.Add(serviceData);
            }

            // A non-empty result means the list was not changed.
            return validationMessageResult;
        }
        
        /// <summary>
        /// Adds the Service Data
        /// </summary>
        /// <param name="serviceDatas">Service Data List</param>
        public string AddServiceData(System.Collections.Generic.ICollection<ServiceData> serviceDatas)
        {
            Verify.ArgumentIsNotNull("serviceDatas", serviceDatas);
            
            // The service data batch is accepted or rejected as a whole.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingServiceDatas, string.Empty, "ServiceData", serviceDatas.Count, 400);
            
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingServiceDatas.AddRange(serviceDatas);
            }

            return validationMessageResult;
        }

        /// <summary>
        /// Adds the tax info.
        /// </summary>
        /// <param name="taxInfo">Tax Info</param>
        public string AddTaxInfo(Common.TaxInfo taxInfo)
        {
            Verify.ArgumentIsNotNull("taxInfo", taxInfo);
            // The single-item tax check passes an empty first label to the validator.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingTaxInfos, string.Empty, "TaxInfo", 1, 400);
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingTaxInfos.Add(taxInfo);
            }
            return validationMessageResult;
        }

        /// <summary>
        /// Adds the tax info.
        /// </summary>
        /// <param name="taxInfos">Tax Infos</param>
        public string AddTaxInfo(System.Collections.Generic.ICollection<Common.TaxInfo> taxInfos)
        {
            Verify.ArgumentIsNotNull("taxInfos", taxInfos);
            // The batch tax check passes "Tax Info" as the first label, so its messages can differ
            // from the single-item overload.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingTaxInfos, "Tax Info", "TaxInfo", taxInfos.Count, 400);
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingTaxInfos.AddRange(taxInfos);
            }
            return validationMessageResult;
        }

        /// <summary>
        /// Clone Method to create a duplicate copy of the object
        /// </summary>
        /// <returns>Object</returns>
        public object Clone()
        {
            // MemberwiseClone makes a shallow copy. The clone shares every underlying list,
            // read-only wrapper and referenced object with the original, so adding to one shows up
            // in the other.
            return this.MemberwiseClone(); 
        }

        /// <summary>
        /// Clears the Service Data
        /// </summary>
        public void ClearServiceData()
        {
            // Clear runs only when there is something to remove. The list object is kept, so
            // existing ServiceDatas views stay valid and become empty.
            if (UnderlyingServiceDatas != null && UnderlyingServiceDatas.Count > 0)
            {
                UnderlyingServiceDatas.Clear();
            }
        }
        /// <summary>
        /// Clears the BrandingInfo
        /// </summary>
        public void ClearBrandingInfoData()
        {
            // Setting BrandingInfo to null drops the reference. Any other holder of the object
            // keeps it.
            this.BrandingInfo = null;
        }
        /// <summary>
        /// Removes the Baggage Info.   
        /// </summary>
        /// <param name="baggageInfo">Baggage Info which needs to be removed</param>
        internal void RemoveBaggageInfo(Domain.Air.BaggageInfo baggageInfo)
        {
           // The item is removed by the list's equality test, which for reference types means the
           // first matching instance. If nothing matches, nothing changes.
           Verify.ArgumentIsNotNull("baggageInfo", baggageInfo);
           UnderlyingBaggageInfos.Remove(baggageInfo);
        }
    }

    /// <summary>
    /// Service data.
    /// </summary>
    public class ServiceData
    {
        /// <summary>
        /// The class holds plain settable references linking a data item to a segment and traveler.
        /// Nothing is validated here.
        /// </summary>
        public string ResponseAirSegmentReference { get; set; }
        public string AirSegmentReference { get; set; }
        public string BookingTravelerReference { get; set; }
        public string Data { get; set; }
        public bool IsPaid { get; set; }
    }
}
