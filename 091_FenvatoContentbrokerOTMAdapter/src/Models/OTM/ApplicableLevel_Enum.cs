using System;
#pragma warning disable 1591

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/catalog/ancillary/v3")]
    public enum ApplicableLevel_Enum {
        
        /// <remarks/>
        PassengerSegment,
        
        /// <remarks/>
        Segment,
        
        /// <remarks/>
        Itinerary,
    }
}
#pragma warning restore 1591
