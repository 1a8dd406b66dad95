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
    [System.Xml.Serialization.XmlRootAttribute("TravelOrganizationDetail", Namespace="http://www.fenvato.com/schema/organization/v3", IsNullable=false)]
    public partial class TravelOrganization_Detail : TravelOrganization {
        
        private object[] items1Field;
        
        private object[] items2Field;
        
        private EmailUse[] emailField;
        
        private Profile_ID itemField;
        
        private ExtensionPoint extensionPoint_DetailField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Telephone", typeof(Telephone1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("TelephoneDetail", typeof(Telephone_Detail1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("Telephone", typeof(Telephone), Namespace="http://www.fenvato.com/schema/common/v3")]
        [System.Xml.Serialization.XmlElementAttribute("TelephoneDetail", typeof(Telephone_Detail), Namespace="http://www.fenvato.com/schema/common/v3")]
        public object[] Items1 {
            get {
                return this.items1Field;
            }
            set {
                this.items1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Address", typeof(Address1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("AddressDetail", typeof(Address_Detail1), Namespace="http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("Address", typeof(Address), Namespace="http://www.fenvato.com/schema/common/v3")]
        [System.Xml.Serialization.XmlElementAttribute("AddressDetail", typeof(Address_Detail), Namespace="http://www.fenvato.com/schema/common/v3")]
        public object[] Items2 {
            get {
                return this.items2Field;
            }
            set {
                this.items2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Email")]
        public EmailUse[] Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Profile", typeof(Profile), Namespace="http://www.fenvato.com/schema/person/profile/v2")]
        [System.Xml.Serialization.XmlElementAttribute("ProfileID", typeof(Profile_ID), Namespace="http://www.fenvato.com/schema/person/profile/v2")]
        [System.Xml.Serialization.XmlElementAttribute("ProfileUniversalProfile", typeof(Profile_UniversalProfile), Namespace="http://www.fenvato.com/schema/person/profile/v2")]
        public Profile_ID Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Detail {
            get {
                return this.extensionPoint_DetailField;
            }
            set {
                this.extensionPoint_DetailField = value;
            }
        }
    }
}
