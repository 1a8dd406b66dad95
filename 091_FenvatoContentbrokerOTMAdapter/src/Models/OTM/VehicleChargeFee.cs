namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/vehicle/v3")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/catalog/vehicle/v3", IsNullable = false)]
    public class VehicleChargeFee : VehicleChargeFee_ID
    {

        private ChargeAmount[] amountField;

        private ExtensionPoint extensionPointField;

        private string categoryField;

        private VehicleChargePurpose_Enum vehicleChargePurposeField;

        private bool vehicleChargePurposeFieldSpecified;

        private string typeField;

        private decimal percentageField;

        private bool percentageFieldSpecified;

        private string nameField;

        private string descriptionField;

        private bool taxInclusiveIndField;

        private bool taxInclusiveIndFieldSpecified;

        private bool includedInPayableNowIndField;

        private bool includedInPayableNowIndFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute("Amount")]
        public ChargeAmount[] Amount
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
        public string category
        {
            get
            {
                return this.categoryField;
            }
            set
            {
                this.categoryField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public VehicleChargePurpose_Enum vehicleChargePurpose
        {
            get
            {
                return this.vehicleChargePurposeField;
            }
            set
            {
                this.vehicleChargePurposeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vehicleChargePurposeSpecified
        {
            get
            {
                return this.vehicleChargePurposeFieldSpecified;
            }
            set
            {
                this.vehicleChargePurposeFieldSpecified = value;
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
        public decimal percentage
        {
            get
            {
                return this.percentageField;
            }
            set
            {
                this.percentageField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool percentageSpecified
        {
            get
            {
                return this.percentageFieldSpecified;
            }
            set
            {
                this.percentageFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool taxInclusiveInd
        {
            get
            {
                return this.taxInclusiveIndField;
            }
            set
            {
                this.taxInclusiveIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool taxInclusiveIndSpecified
        {
            get
            {
                return this.taxInclusiveIndFieldSpecified;
            }
            set
            {
                this.taxInclusiveIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool includedInPayableNowInd
        {
            get
            {
                return this.includedInPayableNowIndField;
            }
            set
            {
                this.includedInPayableNowIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool includedInPayableNowIndSpecified
        {
            get
            {
                return this.includedInPayableNowIndFieldSpecified;
            }
            set
            {
                this.includedInPayableNowIndFieldSpecified = value;
            }
        }
    }
}
