/*
 * Describes a provider by code, names, logo, internal code and provider-specific data.
 */
namespace Fenvato.TravelData
{
    public class ProviderInfo
    {
        public ProviderInfo()
        {
        }

        /// <summary>
        /// Leaves Name, InternalCode and ProviderSpecificInfo null.
        /// </summary>
        public ProviderInfo(string providerCode, string providerShortName, string providerLogo)
        {
            Code = providerCode;
            ShortName = providerShortName;
            Logo = providerLogo;
        }

        public string Code { get; set; }

        public string ShortName { get; set; }

        public string Name { get; set; }

        public string Logo { get; set; }

        public string InternalCode { get; set; }

        public ProviderSpecificInfo ProviderSpecificInfo { get; set; }

        /// <summary>
        /// Formats as "Code - ShortName".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", Code, ShortName);
        }
    }
}
