/*
 * Builds fresh resource dictionaries for the policy header control: one maps three representation
 * keys to single-character strings made from fixed code points, the other maps tooltip keys to
 * header texts.
 */
using System.Globalization;
using System.Windows;
using Fenvato.Smartpoint.Enterprise.Highlighting.Properties;

namespace Fenvato.Smartpoint.Enterprise.Highlighting.Helpers
{
	public static class ResourcesHelper
	{
		public static ResourceDictionary GetPolicyHeaderSymbols()
		{
			return new ResourceDictionary
			{
				{ "AgencyRepresentation", ((char)0xE95A).ToString(CultureInfo.InvariantCulture) },
				{ "ClientRepresentation", ((char)0xE967).ToString(CultureInfo.InvariantCulture) },
				{ "TravellerRepresentation", ((char)0xE984).ToString(CultureInfo.InvariantCulture) }
			};
		}

		public static ResourceDictionary GetCustomTooltips()
		{
			return new ResourceDictionary
			{
				{ "ClientTooltip", NonLocalizableResources.POLICY_CLIENT_HEADER },
				{ "AgencyTooltip", string.Format(NonLocalizableResources.POLICY_AGENCY_HEADER, Settings.Default.AgencyName) },
				{ "TravellerTooltip", NonLocalizableResources.POLICY_TRAVELLER_HEADER }
			};
		}
	}
}
