namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("OffersID", Namespace = "http://www.fenvato.com/schema/catalog/v5", IsNullable = false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Offers))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Offers_Detail))]
    public class Offers_ID
    {

        private Identifier identifierField;

        private string idField;

        /// <remarks/>
        public Identifier Identifier
        {
            get
            {
                return this.identifierField;
            }
            set
            {
                this.identifierField = value;
            }
        }

        /// <remarks/>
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
