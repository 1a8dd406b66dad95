namespace Fenvato.TravelData.UniversalApiAir
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v8_0")]
    public enum ActionStatusType {
        /// <remarks/>
        TAW,

        /// <remarks/>
        TTL,

        /// <remarks/>
        TLCXL,

        /// <remarks/>
        ACTIVE,

        /// <remarks/>
        CXL,

        /// <remarks/>
        TAU,

        /// <remarks/>
        NA,
    }
}
