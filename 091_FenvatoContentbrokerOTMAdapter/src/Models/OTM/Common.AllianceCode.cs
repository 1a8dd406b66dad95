using System;
#pragma warning disable 1591

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common/v3")]
    public enum AllianceCode {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("*A")]
        A,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("*O")]
        O,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("*S")]
        S,
    }
}
#pragma warning restore 1591
