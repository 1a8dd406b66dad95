using System;
#pragma warning disable 1591

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/air/v5")]
    public enum BookingPref_Enum {
        
        /// <remarks/>
        Similar,
        
        /// <remarks/>
        Only,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Cabin Class")]
        CabinClass,
    }
}
#pragma warning restore 1591
