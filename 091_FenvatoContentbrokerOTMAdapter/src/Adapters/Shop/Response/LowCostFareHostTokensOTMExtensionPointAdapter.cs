/*
 * Serializes low-cost fare host tokens into an OTM extension point. Each token becomes a HostToken
 * element with Host, Key and Value children, nested as Any/HostTokens/HostToken, which is the
 * shape OTMExtensionPointHostTokensAdapter reads back.
 */
using System.Xml.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.Domain.Common;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response
{
	internal class LowCostFareHostTokensOTMExtensionPointAdapter
	{
		public static Fenvato.Contentbroker.OTM.Adapter.Models.OTM.ExtensionPoint PerformConversion(System.Collections.ObjectModel.ReadOnlyCollection<HostToken> hostTokens)
		{
			// A null collection yields no extension point, but an empty one still yields an
			// extension point holding an empty HostTokens element.
			if (hostTokens == null)
				return null;

			var hostTokensXml = new XElement("Any");

			var hostTokensXmlElement = new XElement("HostTokens");

			foreach (var hostToken in hostTokens)
			{
				var hostTokenXmlElement = new XElement("HostToken");
				hostTokenXmlElement.Add(new XElement("Host", hostToken.Host));
				hostTokenXmlElement.Add(new XElement("Key", hostToken.Key));
				hostTokenXmlElement.Add(new XElement("Value", hostToken.Value));

				hostTokensXmlElement.Add(hostTokenXmlElement);
			}

			hostTokensXml.Add(hostTokensXmlElement);

			return new Fenvato.Contentbroker.OTM.Adapter.Models.OTM.ExtensionPoint()
			{
				Any = new System.Xml.XmlElement[] { hostTokensXml.GetXmlElement() }
			};
		}

	}
}
