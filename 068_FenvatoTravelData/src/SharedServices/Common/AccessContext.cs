/*
 * Groups the string codes that describe one caller's access, together with one
 * AchProviderAccessContext and one GdsProviderAccessContext. AgentDutyCode has a public setter;
 * every other property has an internal setter, so code outside this assembly can read them but not
 * assign them. Nothing is validated or defaulted here, so unset properties stay null.
 */
namespace Fenvato.TravelData.SharedServices.Common
{
    public class AccessContext
    {
        public string AgentDutyCode { get; set; }

        public string AirlineDepartmentCode { get; internal set; }

        public string AirlineSpecificCode { get; internal set; }

        public string CountryCode { get; internal set; }

        public string CRSDepartmentCode { get; internal set; }

        public string CurrencyCode { get; internal set; }

        public string ERSPNumber { get; internal set; }

        public string GeoCityCode { get; internal set; }

        public string IataCode { get; internal set; }

        public string LNIATA { get; internal set; }

        public string OriginApplication { get; internal set; }

        public string PseudoCityCode { get; internal set; }

        public string PccGdsAffinity { get; internal set; }

        public AchProviderAccessContext AchAccessContext { get; internal set; }

        public GdsProviderAccessContext GdsAccessContext { get; internal set; }
    }
}
