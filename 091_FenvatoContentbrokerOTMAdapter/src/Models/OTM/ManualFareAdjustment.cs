using System;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/catalog/air/v5", IsNullable = false)]
    public class ManualFareAdjustment
    {

        private AppliedOn_Enum appliedOnField;

        private AdjustmentType_Enum adjustmentTypeField;

        private decimal valueField;

        private string passengerRefField;

        private string ticketDesignatorField;

        private string fareTypeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AppliedOn_Enum appliedOn
        {
            get
            {
                return this.appliedOnField;
            }
            set
            {
                this.appliedOnField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AdjustmentType_Enum adjustmentType
        {
            get
            {
                return this.adjustmentTypeField;
            }
            set
            {
                this.adjustmentTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal value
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

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "IDREFS")]
        public string passengerRef
        {
            get
            {
                return this.passengerRefField;
            }
            set
            {
                this.passengerRefField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ticketDesignator
        {
            get
            {
                return this.ticketDesignatorField;
            }
            set
            {
                this.ticketDesignatorField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fareType
        {
            get
            {
                return this.fareTypeField;
            }
            set
            {
                this.fareTypeField = value;
            }
        }
    }
}
