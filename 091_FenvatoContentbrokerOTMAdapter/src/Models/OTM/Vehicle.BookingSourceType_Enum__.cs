using System;
#pragma warning disable 1591

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/vehicle/v3")]
    public enum BookingSourceType_Enum {
        
        /// <remarks/>
        PseudoCityCode,
        
        /// <remarks/>
        ArcNumber,
        
        /// <remarks/>
        IataNumber,
        
        /// <remarks/>
        CustomerId,
        
        /// <remarks/>
        BookingSourceOverride,
    }
}
#pragma warning restore 1591
