using System;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlRootAttribute("FareSelectionDetail", Namespace = "http://www.fenvato.com/schema/catalog/air/v5", IsNullable = false)]
    public class FareSelection_Detail : FareSelection
    {

        private ExtensionPoint extensionPoint_DetailField;

        private bool prohibitMinStayFaresIndField;

        private bool prohibitMinStayFaresIndFieldSpecified;

        private bool prohibitMaxStayFaresIndField;

        private bool prohibitMaxStayFaresIndFieldSpecified;

        private bool refundableOnlyIndField;

        private bool refundableOnlyIndFieldSpecified;

        private bool prohibitAdvancePurchaseFaresIndField;

        private bool prohibitAdvancePurchaseFaresIndFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Detail
        {
            get
            {
                return this.extensionPoint_DetailField;
            }
            set
            {
                this.extensionPoint_DetailField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool prohibitMinStayFaresInd
        {
            get
            {
                return this.prohibitMinStayFaresIndField;
            }
            set
            {
                this.prohibitMinStayFaresIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool prohibitMinStayFaresIndSpecified
        {
            get
            {
                return this.prohibitMinStayFaresIndFieldSpecified;
            }
            set
            {
                this.prohibitMinStayFaresIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool prohibitMaxStayFaresInd
        {
            get
            {
                return this.prohibitMaxStayFaresIndField;
            }
            set
            {
                this.prohibitMaxStayFaresIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool prohibitMaxStayFaresIndSpecified
        {
            get
            {
                return this.prohibitMaxStayFaresIndFieldSpecified;
            }
            set
            {
                this.prohibitMaxStayFaresIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool refundableOnlyInd
        {
            get
            {
                return this.refundableOnlyIndField;
            }
            set
            {
                this.refundableOnlyIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool refundableOnlyIndSpecified
        {
            get
            {
                return this.refundableOnlyIndFieldSpecified;
            }
            set
            {
                this.refundableOnlyIndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool prohibitAdvancePurchaseFaresInd
        {
            get
            {
                return this.prohibitAdvancePurchaseFaresIndField;
            }
            set
            {
                this.prohibitAdvancePurchaseFaresIndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool prohibitAdvancePurchaseFaresIndSpecified
        {
            get
            {
                return this.prohibitAdvancePurchaseFaresIndFieldSpecified;
            }
            set
            {
                this.prohibitAdvancePurchaseFaresIndFieldSpecified = value;
            }
        }
    }
}
