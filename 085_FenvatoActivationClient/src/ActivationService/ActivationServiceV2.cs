using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Fenvato.Activation.Client.ActivationService
{
	/// <summary>
	/// SOAP client of the activation web service (version 2): registers a product and updates a
	/// registration after an upgrade. A refusal by the service comes back as a SoapException.
	/// </summary>
	[WebServiceBinding(Name = "ActivationServiceV2Soap", Namespace = ActivationServiceV2.ServiceNamespace)]
	public class ActivationServiceV2 : SoapHttpClientProtocol
	{
		internal const string ServiceNamespace = "http://fenvato.com/ActivationService/";

		public ActivationServiceV2()
		{
			Url = Properties.Settings.Default.Fenvato_Activation_Client_ActivationService_ActivationServiceV2;
		}

		[SoapDocumentMethod(ServiceNamespace + "ActivateProduct", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
			Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ActivationData ActivateProduct(string applicationName, string applicationVersion, string terminalId, string pcc,
			string companyName, string email, DateTime expiryDate, string focalpointVersion, string operatingSystem)
		{
			object[] results = Invoke("ActivateProduct", new object[] { applicationName, applicationVersion, terminalId, pcc,
				companyName, email, expiryDate, focalpointVersion, operatingSystem });
			return (ActivationData)results[0];
		}

		[SoapDocumentMethod(ServiceNamespace + "UpdateActivationData", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace,
			Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ActivationData UpdateActivationData(int id, string signature, string applicationName, string applicationVersion,
			string previousVersion, string terminalId, string pcc, string companyName, string email, DateTime expiryDate,
			string focalpointVersion, string operatingSystem)
		{
			object[] results = Invoke("UpdateActivationData", new object[] { id, signature, applicationName, applicationVersion,
				previousVersion, terminalId, pcc, companyName, email, expiryDate, focalpointVersion, operatingSystem });
			return (ActivationData)results[0];
		}
	}

	/// <summary>
	/// A registration as the service returns it: its Id and the service's signature over it.
	/// </summary>
	[XmlType(Namespace = ActivationServiceV2.ServiceNamespace)]
	public class ActivationData
	{
		public int Id { get; set; }
		public string Signature { get; set; }
	}
}
