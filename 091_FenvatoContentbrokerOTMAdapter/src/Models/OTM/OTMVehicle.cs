using System;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4", IsNullable = false)]
    public class VehicleRentalPolicy : VehicleRentalPolicy_ID
    {

        private TextTitleAndDescription ageInfoField;

        private TextTitleAndDescription coverageInfoField;

        private TextTitleAndDescription documentField;

        private TextTitleAndDescription locationInfoField;

        private TextTitleAndDescription aboutCompanyField;

        private TextTitleAndDescription operationTimeField;

        private TextTitleAndDescription paymentOptionsInfoField;

        private TextTitleAndDescription refuelingPolicyField;

        private TextTitleAndDescription shuttleInfoField;

        private TextTitleAndDescription additionalEquipmentField;

        private TextTitleAndDescription taxInfoField;

        private TextTitleAndDescription vehicleInfoField;

        private TextTitleAndDescription legalInfoField;

        private TextTitleAndDescription feeInfoField;

        private TextTitleAndDescription guaranteeInfoField;

        private TextTitleAndDescription surchargeInfoField;

        private TextTitleAndDescription lostRentalField;

        private TextTitleAndDescription alpineRentalsField;

        private TextTitleAndDescription miscellaneousChargeField;

        private TextTitleAndDescription premiumCarField;

        private TextTitleAndDescription ratePolicyField;

        private TextTitleAndDescription rentalQualificationField;

        private TextTitleAndDescription restrictionAndExceptionField;

        private TextTitleAndDescription returnPolicyField;

        private TextTitleAndDescription emergencyContactField;

        private TextTitleAndDescription earlyReturnField;

        private TextTitleAndDescription cancellationInfoField;

        private TextTitleAndDescription miscellaneousField;

        private TextTitleAndDescription childSeatsField;

        private TextTitleAndDescription drivingRestrictionField;

        private SpecialEquipment specialEquipmentField;

        private ServicesOffered servicesOfferedField;

        private TextTitleAndDescription tollPaymentTagOrPassField;

        public TextTitleAndDescription AgeInfo
        {
            get
            {
                return this.ageInfoField;
            }
            set
            {
                this.ageInfoField = value;
            }
        }

        public TextTitleAndDescription CoverageInfo
        {
            get
            {
                return this.coverageInfoField;
            }
            set
            {
                this.coverageInfoField = value;
            }
        }

        public TextTitleAndDescription Document
        {
            get
            {
                return this.documentField;
            }
            set
            {
                this.documentField = value;
            }
        }

        public TextTitleAndDescription LocationInfo
        {
            get
            {
                return this.locationInfoField;
            }
            set
            {
                this.locationInfoField = value;
            }
        }

        public TextTitleAndDescription AboutCompany
        {
            get
            {
                return this.aboutCompanyField;
            }
            set
            {
                this.aboutCompanyField = value;
            }
        }

        public TextTitleAndDescription OperationTime
        {
            get
            {
                return this.operationTimeField;
            }
            set
            {
                this.operationTimeField = value;
            }
        }

        public TextTitleAndDescription PaymentOptionsInfo
        {
            get
            {
                return this.paymentOptionsInfoField;
            }
            set
            {
                this.paymentOptionsInfoField = value;
            }
        }

        public TextTitleAndDescription RefuelingPolicy
        {
            get
            {
                return this.refuelingPolicyField;
            }
            set
            {
                this.refuelingPolicyField = value;
            }
        }

        public TextTitleAndDescription ShuttleInfo
        {
            get
            {
                return this.shuttleInfoField;
            }
            set
            {
                this.shuttleInfoField = value;
            }
        }

        public TextTitleAndDescription AdditionalEquipment
        {
            get
            {
                return this.additionalEquipmentField;
            }
            set
            {
                this.additionalEquipmentField = value;
            }
        }

        public TextTitleAndDescription TaxInfo
        {
            get
            {
                return this.taxInfoField;
            }
            set
            {
                this.taxInfoField = value;
            }
        }

        public TextTitleAndDescription VehicleInfo
        {
            get
            {
                return this.vehicleInfoField;
            }
            set
            {
                this.vehicleInfoField = value;
            }
        }

        public TextTitleAndDescription LegalInfo
        {
            get
            {
                return this.legalInfoField;
            }
            set
            {
                this.legalInfoField = value;
            }
        }

        public TextTitleAndDescription FeeInfo
        {
            get
            {
                return this.feeInfoField;
            }
            set
            {
                this.feeInfoField = value;
            }
        }

        public TextTitleAndDescription GuaranteeInfo
        {
            get
            {
                return this.guaranteeInfoField;
            }
            set
            {
                this.guaranteeInfoField = value;
            }
        }

        public TextTitleAndDescription SurchargeInfo
        {
            get
            {
                return this.surchargeInfoField;
            }
            set
            {
                this.surchargeInfoField = value;
            }
        }

        public TextTitleAndDescription LostRental
        {
            get
            {
                return this.lostRentalField;
            }
            set
            {
                this.lostRentalField = value;
            }
        }

        public TextTitleAndDescription AlpineRentals
        {
            get
            {
                return this.alpineRentalsField;
            }
            set
            {
                this.alpineRentalsField = value;
            }
        }

        public TextTitleAndDescription MiscellaneousCharge
        {
            get
            {
                return this.miscellaneousChargeField;
            }
            set
            {
                this.miscellaneousChargeField = value;
            }
        }

        public TextTitleAndDescription PremiumCar
        {
            get
            {
                return this.premiumCarField;
            }
            set
            {
                this.premiumCarField = value;
            }
        }

        public TextTitleAndDescription RatePolicy
        {
            get
            {
                return this.ratePolicyField;
            }
            set
            {
                this.ratePolicyField = value;
            }
        }

        public TextTitleAndDescription RentalQualification
        {
            get
            {
                return this.rentalQualificationField;
            }
            set
            {
                this.rentalQualificationField = value;
            }
        }

        public TextTitleAndDescription RestrictionAndException
        {
            get
            {
                return this.restrictionAndExceptionField;
            }
            set
            {
                this.restrictionAndExceptionField = value;
            }
        }

        public TextTitleAndDescription ReturnPolicy
        {
            get
            {
                return this.returnPolicyField;
            }
            set
            {
                this.returnPolicyField = value;
            }
        }

        public TextTitleAndDescription EmergencyContact
        {
            get
            {
                return this.emergencyContactField;
            }
            set
            {
                this.emergencyContactField = value;
            }
        }

        public TextTitleAndDescription EarlyReturn
        {
            get
            {
                return this.earlyReturnField;
            }
            set
            {
                this.earlyReturnField = value;
            }
        }

        public TextTitleAndDescription CancellationInfo
        {
            get
            {
                return this.cancellationInfoField;
            }
            set
            {
                this.cancellationInfoField = value;
            }
        }

        public TextTitleAndDescription Miscellaneous
        {
            get
            {
                return this.miscellaneousField;
            }
            set
            {
                this.miscellaneousField = value;
            }
        }

        public TextTitleAndDescription ChildSeats
        {
            get
            {
                return this.childSeatsField;
            }
            set
            {
                this.childSeatsField = value;
            }
        }

        public TextTitleAndDescription DrivingRestriction
        {
            get
            {
                return this.drivingRestrictionField;
            }
            set
            {
                this.drivingRestrictionField = value;
            }
        }

        public SpecialEquipment SpecialEquipment
        {
            get
            {
                return this.specialEquipmentField;
            }
            set
            {
                this.specialEquipmentField = value;
            }
        }

        public ServicesOffered ServicesOffered
        {
            get
            {
                return this.servicesOfferedField;
            }
            set
            {
                this.servicesOfferedField = value;
            }
        }

        public TextTitleAndDescription TollPaymentTagOrPass
        {
            get
            {
                return this.tollPaymentTagOrPassField;
            }
            set
            {
                this.tollPaymentTagOrPassField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4", IsNullable = false)]
    public class PaymentPolicy
    {

        private PaymentPurpose_Enum purposeField;

        private CurrencyAmount amountField;

        private string creditCardsAcceptedField;

        private ExtensionPoint extensionPointField;

        private decimal percentField;

        private bool percentFieldSpecified;

        private string typeField;

        private string optionTypeField;

        private System.DateTime dueDateField;

        private bool dueDateFieldSpecified;

        private string numberOfDaysField;

        private bool requiredIndField;

        private bool requiredIndFieldSpecified;

        public PaymentPurpose_Enum Purpose
        {
            get
            {
                return this.purposeField;
            }
            set
            {
                this.purposeField = value;
            }
        }

        public CurrencyAmount Amount
        {
            get
            {
                return this.amountField;
            }
            set
            {
                this.amountField = value;
            }
        }

        public string CreditCardsAccepted
        {
            get
            {
                return this.creditCardsAcceptedField;
            }
            set
            {
                this.creditCardsAcceptedField = value;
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal percent
        {
            get
            {
                return this.percentField;
            }
            set
            {
                this.percentField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool percentSpecified
        {
            get
            {
                return this.percentFieldSpecified;
            }
            set
            {
                this.percentFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string optionType
        {
            get
            {
                return this.optionTypeField;
            }
            set
            {
                this.optionTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime dueDate
        {
            get
            {
                return this.dueDateField;
            }
            set
            {
                this.dueDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dueDateSpecified
        {
            get
            {
                return this.dueDateFieldSpecified;
            }
            set
            {
                this.dueDateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "positiveInteger")]
        public string numberOfDays
        {
            get
            {
                return this.numberOfDaysField;
            }
            set
            {
                this.numberOfDaysField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool requiredInd
        {
            get
            {
                return this.requiredIndField;
            }
            set
            {
                this.requiredIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool requiredIndSpecified
        {
            get
            {
                return this.requiredIndFieldSpecified;
            }
            set
            {
                this.requiredIndFieldSpecified = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4", IsNullable = false)]
    public class PrePayCancelPolicy
    {

        private CurrencyAmount amountField;

        private ExtensionPoint extensionPointField;

        private string cancelCodeField;

        private string percentField;

        private string numberOfDaysHoursField;

        private string rentalDaysField;

        public CurrencyAmount Amount
        {
            get
            {
                return this.amountField;
            }
            set
            {
                this.amountField = value;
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cancelCode
        {
            get
            {
                return this.cancelCodeField;
            }
            set
            {
                this.cancelCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string percent
        {
            get
            {
                return this.percentField;
            }
            set
            {
                this.percentField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string numberOfDaysHours
        {
            get
            {
                return this.numberOfDaysHoursField;
            }
            set
            {
                this.numberOfDaysHoursField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rentalDays
        {
            get
            {
                return this.rentalDaysField;
            }
            set
            {
                this.rentalDaysField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4")]
    public class OperationTime
    {

        private DayOfWeek_Enum[] dayOfWeekField;

        private System.DateTime openTimeField;

        private bool openTimeFieldSpecified;

        private System.DateTime closeTimeField;

        private bool closeTimeFieldSpecified;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DayOfWeek_Enum[] dayOfWeek
        {
            get
            {
                return this.dayOfWeekField;
            }
            set
            {
                this.dayOfWeekField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "time")]
        public System.DateTime openTime
        {
            get
            {
                return this.openTimeField;
            }
            set
            {
                this.openTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool openTimeSpecified
        {
            get
            {
                return this.openTimeFieldSpecified;
            }
            set
            {
                this.openTimeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "time")]
        public System.DateTime closeTime
        {
            get
            {
                return this.closeTimeField;
            }
            set
            {
                this.closeTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool closeTimeSpecified
        {
            get
            {
                return this.closeTimeFieldSpecified;
            }
            set
            {
                this.closeTimeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4", IsNullable = false)]
    public class AgeSurcharge
    {

        private CurrencyAmount currencyAmountGroupField;

        private ExtensionPoint extensionPointField;

        private string ageField;

        public CurrencyAmount CurrencyAmountGroup
        {
            get
            {
                return this.currencyAmountGroupField;
            }
            set
            {
                this.currencyAmountGroupField = value;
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string age
        {
            get
            {
                return this.ageField;
            }
            set
            {
                this.ageField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4", IsNullable = false)]
    public class AgeRequirement
    {

        private AgeSurcharge[] ageSurchargeField;

        private ExtensionPoint extensionPointField;

        private string minimumAgeField;

        private string maximumAgeField;

        [System.Xml.Serialization.XmlElementAttribute("AgeSurcharge")]
        public AgeSurcharge[] AgeSurcharge
        {
            get
            {
                return this.ageSurchargeField;
            }
            set
            {
                this.ageSurchargeField = value;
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

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "positiveInteger")]
        public string minimumAge
        {
            get
            {
                return this.minimumAgeField;
            }
            set
            {
                this.minimumAgeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "positiveInteger")]
        public string maximumAge
        {
            get
            {
                return this.maximumAgeField;
            }
            set
            {
                this.maximumAgeField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4")]
    [System.Xml.Serialization.XmlRootAttribute("VehicleRentalFacilityID", Namespace = "http://www.fenvato.com/schema/organization/v4", IsNullable = false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VehicleRentalFacility))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VehicleRentalFacility_PolicyText))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VehicleRentalFacility_Detail))]
    public class VehicleRentalFacility_ID
    {

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "ID")]
        public string ID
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
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4", IsNullable = false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VehicleRentalFacility_PolicyText))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VehicleRentalFacility_Detail))]
    public class VehicleRentalFacility : VehicleRentalFacility_ID
    {

        private Company_Name vendorField;

        private TextTitleAndDescription facilityDescriptionField;

        private AgeRequirement ageRequirementField;

        private string airport_Code_IATAField;

        private OperationTime[] operationTimeField;

        public Company_Name Vendor
        {
            get
            {
                return this.vendorField;
            }
            set
            {
                this.vendorField = value;
            }
        }

        public TextTitleAndDescription FacilityDescription
        {
            get
            {
                return this.facilityDescriptionField;
            }
            set
            {
                this.facilityDescriptionField = value;
            }
        }

        public AgeRequirement AgeRequirement
        {
            get
            {
                return this.ageRequirementField;
            }
            set
            {
                this.ageRequirementField = value;
            }
        }

        public string Airport_Code_IATA
        {
            get
            {
                return this.airport_Code_IATAField;
            }
            set
            {
                this.airport_Code_IATAField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("OperationTime")]
        public OperationTime[] OperationTime
        {
            get
            {
                return this.operationTimeField;
            }
            set
            {
                this.operationTimeField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/organization/v4")]
    [System.Xml.Serialization.XmlRootAttribute("VehicleRentalFacilityDetail", Namespace = "http://www.fenvato.com/schema/organization/v4", IsNullable = false)]
    public class VehicleRentalFacility_Detail : VehicleRentalFacility
    {

        private PrePayCancelPolicy[] prePayCancelPolicyField;

        private PaymentPolicy[] paymentPolicyField;

        [System.Xml.Serialization.XmlElementAttribute("PrePayCancelPolicy")]
        public PrePayCancelPolicy[] PrePayCancelPolicy
        {
            get
            {
                return this.prePayCancelPolicyField;
            }
            set
            {
                this.prePayCancelPolicyField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PaymentPolicy")]
        public PaymentPolicy[] PaymentPolicy
        {
            get
            {
                return this.paymentPolicyField;
            }
            set
            {
                this.paymentPolicyField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/vehicle/v3")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/catalog/vehicle/v3", IsNullable = false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Vehicle_Detail))]
    public class Vehicle : Vehicle_ID
    {

        private string vehicleDescriptionField;

        private VehicleDateLocation vehicleDateLocationField;

        private NextSteps nextStepsField;

        private ExtensionPoint extensionPoint_SummaryField;

        private VehicleCategoryCode_Enum vehicleCategoryCodeField;

        private bool vehicleCategoryCodeFieldSpecified;

        private VehicleClass_Enum vehicleClassField;

        private bool vehicleClassFieldSpecified;

        private VehicleSizeCode_Enum vehicleSizeCodeField;

        private bool vehicleSizeCodeFieldSpecified;

        public string VehicleDescription
        {
            get
            {
                return this.vehicleDescriptionField;
            }
            set
            {
                this.vehicleDescriptionField = value;
            }
        }

        public VehicleDateLocation VehicleDateLocation
        {
            get
            {
                return this.vehicleDateLocationField;
            }
            set
            {
                this.vehicleDateLocationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.fenvato.com/schema/common/v3")]
        public NextSteps NextSteps
        {
            get
            {
                return this.nextStepsField;
            }
            set
            {
                this.nextStepsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Summary
        {
            get
            {
                return this.extensionPoint_SummaryField;
            }
            set
            {
                this.extensionPoint_SummaryField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public VehicleCategoryCode_Enum vehicleCategoryCode
        {
            get
            {
                return this.vehicleCategoryCodeField;
            }
            set
            {
                this.vehicleCategoryCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vehicleCategoryCodeSpecified
        {
            get
            {
                return this.vehicleCategoryCodeFieldSpecified;
            }
            set
            {
                this.vehicleCategoryCodeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public VehicleClass_Enum vehicleClass
        {
            get
            {
                return this.vehicleClassField;
            }
            set
            {
                this.vehicleClassField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vehicleClassSpecified
        {
            get
            {
                return this.vehicleClassFieldSpecified;
            }
            set
            {
                this.vehicleClassFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public VehicleSizeCode_Enum vehicleSizeCode
        {
            get
            {
                return this.vehicleSizeCodeField;
            }
            set
            {
                this.vehicleSizeCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vehicleSizeCodeSpecified
        {
            get
            {
                return this.vehicleSizeCodeFieldSpecified;
            }
            set
            {
                this.vehicleSizeCodeFieldSpecified = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/common/v3")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/common/v3", IsNullable = false)]
    public class NextSteps
    {

        private NextStep[] nextStepField;

        private ExtensionPoint extensionPointField;

        private string baseURIField;

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute("NextStep")]
        public NextStep[] NextStep
        {
            get
            {
                return this.nextStepField;
            }
            set
            {
                this.nextStepField = value;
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

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "anyURI")]
        public string baseURI
        {
            get
            {
                return this.baseURIField;
            }
            set
            {
                this.baseURIField = value;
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
    }
}
