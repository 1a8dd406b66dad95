/*
 * Builds AccessContext objects for service calls by combining fixed provider settings with values
 * read from the current terminal control's host user settings. Each overload reads the live state
 * through UIHelper.Instance.CurrentTEControl at call time, so the result follows whichever
 * terminal is current. Where an optional settings object is null, a fixed default string is used
 * in its place. The overloads differ in which provider sub-context they fill and in which settings
 * fields they read.
 */
using System.Windows;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;
using Fenvato.TravelData.SharedServices.Common;

namespace Fenvato.Smartpoint.Helpers
{
	public static class CreateAccessContext
	{
		/// <summary>
		/// Builds a context from the active session. Each fallback covers only the object it tests,
		/// so a null CurrentSession still throws on the earlier dereferences.
		/// </summary>
		public static AccessContext GetAccessContext()
		{
			// AgentDutyCode uses the same ActiveArea null check as further down, falling back to an
			// empty string when ActiveArea is null.
			var achAccess = new AchProviderAccessContext
			{
				ProviderCode = UIHelper.Instance.GetPrimaryCrypticLanguage(UIHelper.Instance.CurrentTEControl),
				AgentDutyCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea.AgentDutyCode : "",
				AccessProfile = "AR",
				Password = "<PASSWORD>",
				UserId = "<USER_ID>"
			};
			// Only the ACH sub-context is attached, and GdsAccessContext stays unset.
			// PseudoCityCode comes from HostUserSettings.CurrentPcc and GeoCityCode from
			// LocalCity.Code, whereas the other overloads use CurrentAgencyInformation.Identifier
			// and LocalCity.CityCode. The ACH provider code built above comes from the current
			// control's primary cryptic language, not a fixed value.
			var ctx = new AccessContext
							{
								AchAccessContext = achAccess,
								PseudoCityCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc : "11B1",
								AgentDutyCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea.AgentDutyCode : "",
								CRSDepartmentCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea.SignOnDepartmentCode : "",
                                CountryCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation.IsoCountryCode : "US",
                                GeoCityCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.LocalCity != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.LocalCity.Code : "DFW",
                                IataCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation.AgencyAccountNumber : "03461286",
                                CurrencyCode = "USD"
							};
			return ctx;
		}

		/// <summary>
		/// Fills exactly one provider sub-context, chosen by the segment. A segment whose
		/// ProviderCode is "1V" gets an ACH context and a null GDS context. Any other segment, or a
		/// null one, gets a GDS context and a null ACH context, so passing null takes the else
		/// branch.
		/// </summary>
		public static AccessContext GetAccessContext(AirSegment airSegment)
		{
			AchProviderAccessContext achAccess = null;
			GdsProviderAccessContext gdsAccess = null;
			// The null test comes first, so a null segment short-circuits before ProviderCode is
			// read.
			if (airSegment != null && airSegment.ProviderCode == "1V")
			{
				achAccess =
					new AchProviderAccessContext
						{
							AgentSine = "981",
							ProviderCode = "1V",
							AccessProfile = "AP*AMA",
							UserId = "<ACH_USER_ID>",
							Password = "<ACH_PASSWORD>",
							AirlineVendorId = "VV"
						};
			}
			else
			{
				gdsAccess = new GdsProviderAccessContext(
						"AP*AMA",
						"VV",
						"<ACH_USER_ID>",
						"<ACH_PASSWORD>");
			}

			// GeoCityCode is guarded by LocalCity, so a null LocalCity falls back to "DFW".
			var ctx = new AccessContext
			{
				PccGdsAffinity = "VV",
				AchAccessContext = achAccess,
				GdsAccessContext = gdsAccess,
				CountryCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation.IsoCountryCode : "US",
				GeoCityCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.LocalCity != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.LocalCity.CityCode : "DFW",
				IataCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation.AgencyAccountNumber : "03461286",
				PseudoCityCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation.Identifier : "11B1",
                CurrencyCode = "USD"
			};
			return ctx;
		}

		/// <summary>
		/// Always fills both the ACH and GDS sub-contexts with the same vendor/affinity value. It
		/// also sets ERSPNumber, which the other overloads leave unset.
		/// </summary>
		public static AccessContext GetAccessContext(AirSegment airSegment, bool isAncillary)
		{
			AchProviderAccessContext achAccess = null;
			GdsProviderAccessContext gdsAccess = null;

            // The connection type decides the value: Apollo gives "2F2X" and any other GDS gives
            // "VV". It is reused as the ACH AirlineVendorId, the second GDS constructor argument
            // and PccGdsAffinity, so these three always agree.
            var pcc = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Apollo ? "2F2X" : "VV";
			achAccess =
				new AchProviderAccessContext
					{
						AgentSine = "981",
						AirlineVendorId = pcc,
						ProviderCode = "1V",
						AccessProfile = "AP*AMA",
						UserId = "<ANCILLARY_ACH_USER_ID>",
						Password = "<ANCILLARY_ACH_PASSWORD>"
					};

			gdsAccess = new GdsProviderAccessContext(
						"1X8C",
						pcc,
						"<GDS_USER_ID>",
						"<GDS_PASSWORD>");

			// Country, IATA and pseudo-city codes fall back to fixed defaults when
			// CurrentAgencyInformation is null. GeoCityCode falls back on its own when LocalCity
			// is null.
			var ctx = new AccessContext
			{
				PccGdsAffinity = pcc,
				AchAccessContext = achAccess,
				GdsAccessContext = gdsAccess,
				CountryCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation.IsoCountryCode : "US",
				GeoCityCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.LocalCity != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.LocalCity.CityCode : "DFW",
				IataCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation.AgencyAccountNumber : "03461286",
				PseudoCityCode = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation != null ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation.Identifier : "11B1",
				ERSPNumber = "03461286",
				CurrencyCode = "USD"
			};
			return ctx;
		}
	}
}
