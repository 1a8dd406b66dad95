using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {

    /// <remarks/>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/organization/v3")]
    [System.Xml.Serialization.XmlRootAttribute("TravelOrganizationTravelerMembers", Namespace="http://www.fenvato.com/schema/organization/v3", IsNullable=false)]
    public partial class TravelOrganization_TravelerMembers : TravelOrganization {
        
        private string travelerRefField;
        
        private ExtensionPoint extensionPoint_CustomField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="IDREF")]
        public string TravelerRef {
            get {
                return this.travelerRefField;
            }
            set {
                this.travelerRefField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
    }
}
