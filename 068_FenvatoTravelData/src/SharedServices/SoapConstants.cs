/*
 * Shared strings for reading SOAP faults and the common error details inside them. Each
 * ElementName constant is an expanded name in {namespace}local form, built on either the SOAP 1.1
 * envelope namespace or the common schema namespace. Each Key constant is the same name as bare or
 * prefix:local text. All members are internal, so only this assembly can use them, although the
 * class is public.
 */
namespace Fenvato.TravelData.SharedServices
{
    /// <summary>
    /// Allows sharing of related soap constant values.
    /// </summary>
    public static class SoapConstants
    {
        /// <summary>
        /// This is the SOAP 1.1 envelope namespace. The fault, faultcode, faultstring and detail
        /// names below embed this text literally.
        /// </summary>
        internal const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        internal const string FenvatoCommonNamespace = "http://www.fenvato.com/gds/common/schema/Common_v2_0";

        /// <summary>
        /// These four names repeat the envelope URI as literal text, so changing SoapNamespace
        /// alone leaves them unchanged.
        /// </summary>
        internal const string SoapFaultElementName = "{http://schemas.xmlsoap.org/soap/envelope/}Fault";

        internal const string FaultCodeElementName = "{http://schemas.xmlsoap.org/soap/envelope/}faultcode";

        internal const string FaultStringElementName = "{http://schemas.xmlsoap.org/soap/envelope/}faultstring";

        internal const string DetailElementName = "{http://schemas.xmlsoap.org/soap/envelope/}detail";

        /// <summary>
        /// Common_v2_0 is written out literally rather than built from FenvatoCommonNamespace, so
        /// the two must be changed together.
        /// </summary>
        internal const string CommonErrorInfoElementName = "{http://www.fenvato.com/gds/common/schema/Common_v2_0}ErrorInfo";

        internal const string CommonCodeElementName = "{http://www.fenvato.com/gds/common/schema/Common_v2_0}Code";

        internal const string CommonServiceElementName = "{http://www.fenvato.com/gds/common/schema/Common_v2_0}Service";

        internal const string CommonTypeElementName = "{http://www.fenvato.com/gds/common/schema/Common_v2_0}Type";

        internal const string CommonDescriptionElementName = "{http://www.fenvato.com/gds/common/schema/Common_v2_0}Description";

        internal const string CommonTransactionIdElementName = "{http://www.fenvato.com/gds/common/schema/Common_v2_0}TransactionId";

        /// <summary>
        /// A prefixed key such as common:Code matches only where that exact prefix is written, not
        /// wherever the namespace is bound.
        /// </summary>
        internal const string FaultCodeKey = "faultcode";

        internal const string FaultStringKey = "faultstring";

        internal const string CommonCodeKey = "common:Code";

        internal const string CommonServiceKey = "common:Service";

        internal const string CommonTypeKey = "common:Type";

        internal const string CommonDescriptionKey = "common:Description";

        internal const string CommonTransactionIdKey = "common:TransactionId";
    }
}
