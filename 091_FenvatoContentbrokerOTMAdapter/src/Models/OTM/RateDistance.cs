namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/vehicle/v3")]
    public class RateDistance
    {
        private bool unlimitedIndField;

        private bool unlimitedIndFieldSpecified;

        private bool requestedCodeAppliedIndField;

        private bool requestedCodeAppliedIndFieldSpecified;

        private string allowanceField;

        private UnitOfDistance distanceUnitsField;

        private bool distanceUnitsFieldSpecified;

        private RatePeriod_Enum ratePeriodField;

        private bool ratePeriodFieldSpecified;

        private string numberOfPeriodsField;

        private decimal extraMileageChargeField;

        private bool extraMileageChargeFieldSpecified;

        private decimal valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool unlimitedInd
        {
            get
            {
                return this.unlimitedIndField;
            }
            set
            {
                this.unlimitedIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unlimitedIndSpecified
        {
            get
            {
                return this.unlimitedIndFieldSpecified;
            }
            set
            {
                this.unlimitedIndFieldSpecified = value;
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

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "positiveInteger")]
        public string allowance
        {
            get
            {
                return this.allowanceField;
            }
            set
            {
                this.allowanceField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UnitOfDistance distanceUnits
        {
            get
            {
                return this.distanceUnitsField;
            }
            set
            {
                this.distanceUnitsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distanceUnitsSpecified
        {
            get
            {
                return this.distanceUnitsFieldSpecified;
            }
            set
            {
                this.distanceUnitsFieldSpecified = value;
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

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "positiveInteger")]
        public string numberOfPeriods
        {
            get
            {
                return this.numberOfPeriodsField;
            }
            set
            {
                this.numberOfPeriodsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal extraMileageCharge
        {
            get
            {
                return this.extraMileageChargeField;
            }
            set
            {
                this.extraMileageChargeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool extraMileageChargeSpecified
        {
            get
            {
                return this.extraMileageChargeFieldSpecified;
            }
            set
            {
                this.extraMileageChargeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value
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
}
