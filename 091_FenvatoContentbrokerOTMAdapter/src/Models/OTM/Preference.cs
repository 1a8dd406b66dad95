namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Ancillary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Rail))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Activity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Vehicle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Hospitality))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Air))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Preference_Detail))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/person/preference/v2", IsNullable=false)]
    public class Preference : Preference_ID {
        
        private NextSteps1 nextStepsField;
        
        private CommonPreference_ID commonPreferenceSubGrpField;
        
        private ExtensionPoint extensionPoint_SummaryField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common/v2")]
        public NextSteps1 NextSteps {
            get {
                return this.nextStepsField;
            }
            set {
                this.nextStepsField = value;
            }
        }
        
        public CommonPreference_ID CommonPreferenceSubGrp {
            get {
                return this.commonPreferenceSubGrpField;
            }
            set {
                this.commonPreferenceSubGrpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Summary {
            get {
                return this.extensionPoint_SummaryField;
            }
            set {
                this.extensionPoint_SummaryField = value;
            }
        }
    }
}
