using System;
#pragma warning disable 1591

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    public enum BookingClassStatusCodes {
        
        /// <remarks/>
        Available,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Waitlist Open")]
        WaitlistOpen,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Waitlist Closed")]
        WaitlistClosed,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Not Available")]
        NotAvailable,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("On Request")]
        OnRequest,
    }
}
#pragma warning restore 1591
