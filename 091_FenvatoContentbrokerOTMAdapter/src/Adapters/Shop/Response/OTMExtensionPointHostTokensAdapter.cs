/*
 * Reads host tokens back out of an OTM extension point and adds each one to the low-cost fare
 * response, the inverse of LowCostFareHostTokensOTMExtensionPointAdapter.
 */
using System.Linq;
using System.Xml.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.Domain.Common;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response
{
	internal class OTMExtensionPointHostTokensAdapter
	{
		public static void PerformConversion(ExtensionPoint extensionPoint_Summary, ref LowCostFareResponse response)
		{
			if (response == null)
				return;

			if (extensionPoint_Summary?.Any != null && extensionPoint_Summary.Any.Any())
			{
				foreach (var any in extensionPoint_Summary.Any)
				{
					var myXMLdoc = any.GetXElement();
					// Descendants finds HostToken elements at any depth, so the wrapping
					// HostTokens element is not required; a missing Host, Key or Value child gives
					// null for that part.
					var queryResults = myXMLdoc.Descendants("HostToken");
					foreach (var hostTokenXmlElement in queryResults)
					{
						var host = hostTokenXmlElement.Element("Host")?.Value;
						var key = hostTokenXmlElement.Element("Key")?.Value;
						var value = hostTokenXmlElement.Element("Value")?.Value;

						response.AddHostToken(new HostToken(host, key, value));
					}
				}
			}
		}
	}
}
