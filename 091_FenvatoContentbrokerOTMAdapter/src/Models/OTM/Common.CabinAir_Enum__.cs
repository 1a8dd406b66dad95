using System;
#pragma warning disable 1591

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common/v3")]
    public enum CabinAir_Enum {
        
        /// <remarks/>
        Cockpit,
        
        /// <remarks/>
        Suite,
        
        /// <remarks/>
        First,
        
        /// <remarks/>
        PremiumBusiness,
        
        /// <remarks/>
        Business,
        
        /// <remarks/>
        PremiumEconomy,
        
        /// <remarks/>
        Economy,
        
        /// <remarks/>
        All,
        
        /// <remarks/>
        PremiumFirst,
    }
}
#pragma warning restore 1591
