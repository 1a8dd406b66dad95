// The client of the CDS web service (cdsservice.asmx) that CdsInterface calls, and the event
// argument types that the proxy delegates of both service versions name. The calls are plain
// document/literal SOAP in the ASMX default namespace, one string in and one string out.
namespace PriveNo.com.elberel
{
    public class GetAllWorkstationDevicesExCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal GetAllWorkstationDevicesExCompletedEventArgs(System.Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class GetPoolInformationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal GetPoolInformationCompletedEventArgs(System.Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class UpdateHPMInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal UpdateHPMInfoCompletedEventArgs(System.Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }
}

namespace PriveNo.com.elberel.cdspp
{
    using System.Web.Services;
    using System.Web.Services.Protocols;

    [WebServiceBinding(Name = "CDSServiceSoap", Namespace = "http://tempuri.org/")]
    public class CDSServiceVersion71020 : SoapHttpClientProtocol
    {
        /// <summary>Sends a GetAllWorkstationDevicesEx request (XML text) and returns the reply text.</summary>
        [SoapDocumentMethod("http://tempuri.org/GetAllWorkstationDevicesEx", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetAllWorkstationDevicesEx(string request)
        {
            return (string)Invoke("GetAllWorkstationDevicesEx", new object[] { request })[0];
        }

        /// <summary>Sends a GetPoolInformation request (XML text) and returns the reply text.</summary>
        [SoapDocumentMethod("http://tempuri.org/GetPoolInformation", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetPoolInformation(string request)
        {
            return (string)Invoke("GetPoolInformation", new object[] { request })[0];
        }
    }
}
