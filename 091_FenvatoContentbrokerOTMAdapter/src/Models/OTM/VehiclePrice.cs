namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/vehicle/v3")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/catalog/vehicle/v3", IsNullable = false)]
    public class VehiclePrice
    {

        private RateDistance rateDistanceField;

        private TextTitleAndDescriptions[] rateDescriptionField;

        private RateAvailability rateAvailabilityField;

        private bool rateAvailabilityFieldSpecified;

        private CurrencyAmount[] requiredChargesField;

        private string vendorCodeField;

        private PaymentPurpose_Enum rateQualifierField;

        private bool rateQualifierFieldSpecified;

        private RateInclusion rateInclusionField;

        private VehicleChargeFee_ID[] vehicleChargeSubGrpField;

        private VehicleChargeFee_ID[] vehicleFeeSubGrpField;

        private SupplierRate supplierRateField;

        private ApproximateRate approximateRateField;

        private LatePenalty[] latePenaltyField;

        private DiscountCode discountCodeField;

        private PromotionalCode promotionalCodeField;

        private CustomerLoyalty customerLoyaltyField;

        private RateHostIndicator rateHostIndicatorField;

        private string printTextField;

        private ExtensionPoint extensionPointField;

        private string idField;

        private string rateSourceField;

        private string rateCodeField;

        private RateCategoryCode_Enum rateCategoryCodeField;

        private bool rateCategoryCodeFieldSpecified;

        private string tourCodeField;

        private string advancedBookingField;

        private string quoteIDField;

        private string rateGuaranteeTypeField;

        private string bookingSourceCodeField;

        private BookingSourceType_Enum bookingSourceTypeField;

        private bool bookingSourceTypeFieldSpecified;

        private bool rateGuaranteedIndField;

        private bool rateGuaranteedIndFieldSpecified;

        private bool corporateRateIndField;

        private bool corporateRateIndFieldSpecified;

        private bool corporateRateAppliedIndField;

        private bool corporateRateAppliedIndFieldSpecified;

        private bool rentalRestrictionIndField;

        private bool rentalRestrictionIndFieldSpecified;

        private bool flightRestrictionIndField;

        private bool flightRestrictionIndFieldSpecified;

        private bool requestedCodeAppliedIndField;

        private bool requestedCodeAppliedIndFieldSpecified;

        private bool tourCodeAppliedIndField;

        private bool tourCodeAppliedIndFieldSpecified;

        private bool dropOffChargesIncludedIndField;

        private bool dropOffChargesIncludedIndFieldSpecified;

        private bool returnAtPickupIndField;

        private bool returnAtPickupIndFieldSpecified;

        private bool loyaltyCardAppliedIndField;

        private bool loyaltyCardAppliedIndFieldSpecified;

        private RatePeriod_Enum ratePeriodField;

        private bool ratePeriodFieldSpecified;

        public RateDistance RateDistance
        {
            get
            {
                return this.rateDistanceField;
            }
            set
            {
                this.rateDistanceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("RateDescription", Namespace = "http://www.fenvato.com/schema/common/v3")]
        public TextTitleAndDescriptions[] RateDescription
        {
            get
            {
                return this.rateDescriptionField;
            }
            set
            {
                this.rateDescriptionField = value;
            }
        }

        public RateAvailability RateAvailability
        {
            get
            {
                return this.rateAvailabilityField;
            }
            set
            {
                this.rateAvailabilityField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RateAvailabilitySpecified
        {
            get
            {
                return this.rateAvailabilityFieldSpecified;
            }
            set
            {
                this.rateAvailabilityFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("RequiredCharges")]
        public CurrencyAmount[] RequiredCharges
        {
            get
            {
                return this.requiredChargesField;
            }
            set
            {
                this.requiredChargesField = value;
            }
        }

        public string VendorCode
        {
            get
            {
                return this.vendorCodeField;
            }
            set
            {
                this.vendorCodeField = value;
            }
        }

        public PaymentPurpose_Enum RateQualifier
        {
            get
            {
                return this.rateQualifierField;
            }
            set
            {
                this.rateQualifierField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RateQualifierSpecified
        {
            get
            {
                return this.rateQualifierFieldSpecified;
            }
            set
            {
                this.rateQualifierFieldSpecified = value;
            }
        }

        public RateInclusion RateInclusion
        {
            get
            {
                return this.rateInclusionField;
            }
            set
            {
                this.rateInclusionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("VehicleChargeSubGrp")]
        public VehicleChargeFee_ID[] VehicleChargeSubGrp
        {
            get
            {
                return this.vehicleChargeSubGrpField;
            }
            set
            {
                this.vehicleChargeSubGrpField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("VehicleFeeSubGrp")]
        public VehicleChargeFee_ID[] VehicleFeeSubGrp
        {
            get
            {
                return this.vehicleFeeSubGrpField;
            }
            set
            {
                this.vehicleFeeSubGrpField = value;
            }
        }

        public SupplierRate SupplierRate
        {
            get
            {
                return this.supplierRateField;
            }
            set
            {
                this.supplierRateField = value;
            }
        }

        public ApproximateRate ApproximateRate
        {
            get
            {
                return this.approximateRateField;
            }
            set
            {
                this.approximateRateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("LatePenalty")]
        public LatePenalty[] LatePenalty
        {
            get
            {
                return this.latePenaltyField;
            }
            set
            {
                this.latePenaltyField = value;
            }
        }

        public DiscountCode DiscountCode
        {
            get
            {
                return this.discountCodeField;
            }
            set
            {
                this.discountCodeField = value;
            }
        }

        public PromotionalCode PromotionalCode
        {
            get
            {
                return this.promotionalCodeField;
            }
            set
            {
                this.promotionalCodeField = value;
            }
        }

        public CustomerLoyalty CustomerLoyalty
        {
            get
            {
                return this.customerLoyaltyField;
            }
            set
            {
                this.customerLoyaltyField = value;
            }
        }

        public RateHostIndicator RateHostIndicator
        {
            get
            {
                return this.rateHostIndicatorField;
            }
            set
            {
                this.rateHostIndicatorField = value;
            }
        }

        public string PrintText
        {
            get
            {
                return this.printTextField;
            }
            set
            {
                this.printTextField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint
        {
            get
            {
                return this.extensionPointField;
            }
            set
            {
                this.extensionPointField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rateSource
        {
            get
            {
                return this.rateSourceField;
            }
            set
            {
                this.rateSourceField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rateCode
        {
            get
            {
                return this.rateCodeField;
            }
            set
            {
                this.rateCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RateCategoryCode_Enum rateCategoryCode
        {
            get
            {
                return this.rateCategoryCodeField;
            }
            set
            {
                this.rateCategoryCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rateCategoryCodeSpecified
        {
            get
            {
                return this.rateCategoryCodeFieldSpecified;
            }
            set
            {
                this.rateCategoryCodeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tourCode
        {
            get
            {
                return this.tourCodeField;
            }
            set
            {
                this.tourCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string advancedBooking
        {
            get
            {
                return this.advancedBookingField;
            }
            set
            {
                this.advancedBookingField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string quoteID
        {
            get
            {
                return this.quoteIDField;
            }
            set
            {
                this.quoteIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rateGuaranteeType
        {
            get
            {
                return this.rateGuaranteeTypeField;
            }
            set
            {
                this.rateGuaranteeTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bookingSourceCode
        {
            get
            {
                return this.bookingSourceCodeField;
            }
            set
            {
                this.bookingSourceCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public BookingSourceType_Enum bookingSourceType
        {
            get
            {
                return this.bookingSourceTypeField;
            }
            set
            {
                this.bookingSourceTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bookingSourceTypeSpecified
        {
            get
            {
                return this.bookingSourceTypeFieldSpecified;
            }
            set
            {
                this.bookingSourceTypeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool rateGuaranteedInd
        {
            get
            {
                return this.rateGuaranteedIndField;
            }
            set
            {
                this.rateGuaranteedIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rateGuaranteedIndSpecified
        {
            get
            {
                return this.rateGuaranteedIndFieldSpecified;
            }
            set
            {
                this.rateGuaranteedIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool corporateRateInd
        {
            get
            {
                return this.corporateRateIndField;
            }
            set
            {
                this.corporateRateIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool corporateRateIndSpecified
        {
            get
            {
                return this.corporateRateIndFieldSpecified;
            }
            set
            {
                this.corporateRateIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool corporateRateAppliedInd
        {
            get
            {
                return this.corporateRateAppliedIndField;
            }
            set
            {
                this.corporateRateAppliedIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool corporateRateAppliedIndSpecified
        {
            get
            {
                return this.corporateRateAppliedIndFieldSpecified;
            }
            set
            {
                this.corporateRateAppliedIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool rentalRestrictionInd
        {
            get
            {
                return this.rentalRestrictionIndField;
            }
            set
            {
                this.rentalRestrictionIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rentalRestrictionIndSpecified
        {
            get
            {
                return this.rentalRestrictionIndFieldSpecified;
            }
            set
            {
                this.rentalRestrictionIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool flightRestrictionInd
        {
            get
            {
                return this.flightRestrictionIndField;
            }
            set
            {
                this.flightRestrictionIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool flightRestrictionIndSpecified
        {
            get
            {
                return this.flightRestrictionIndFieldSpecified;
            }
            set
            {
                this.flightRestrictionIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool requestedCodeAppliedInd
        {
            get
            {
                return this.requestedCodeAppliedIndField;
            }
            set
            {
                this.requestedCodeAppliedIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool requestedCodeAppliedIndSpecified
        {
            get
            {
                return this.requestedCodeAppliedIndFieldSpecified;
            }
            set
            {
                this.requestedCodeAppliedIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool tourCodeAppliedInd
        {
            get
            {
                return this.tourCodeAppliedIndField;
            }
            set
            {
                this.tourCodeAppliedIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tourCodeAppliedIndSpecified
        {
            get
            {
                return this.tourCodeAppliedIndFieldSpecified;
            }
            set
            {
                this.tourCodeAppliedIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool dropOffChargesIncludedInd
        {
            get
            {
                return this.dropOffChargesIncludedIndField;
            }
            set
            {
                this.dropOffChargesIncludedIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dropOffChargesIncludedIndSpecified
        {
            get
            {
                return this.dropOffChargesIncludedIndFieldSpecified;
            }
            set
            {
                this.dropOffChargesIncludedIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool returnAtPickupInd
        {
            get
            {
                return this.returnAtPickupIndField;
            }
            set
            {
                this.returnAtPickupIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool returnAtPickupIndSpecified
        {
            get
            {
                return this.returnAtPickupIndFieldSpecified;
            }
            set
            {
                this.returnAtPickupIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool loyaltyCardAppliedInd
        {
            get
            {
                return this.loyaltyCardAppliedIndField;
            }
            set
            {
                this.loyaltyCardAppliedIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool loyaltyCardAppliedIndSpecified
        {
            get
            {
                return this.loyaltyCardAppliedIndFieldSpecified;
            }
            set
            {
                this.loyaltyCardAppliedIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RatePeriod_Enum ratePeriod
        {
            get
            {
                return this.ratePeriodField;
            }
            set
            {
                this.ratePeriodField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ratePeriodSpecified
        {
            get
            {
                return this.ratePeriodFieldSpecified;
            }
            set
            {
                this.ratePeriodFieldSpecified = value;
            }
        }
    }
}
