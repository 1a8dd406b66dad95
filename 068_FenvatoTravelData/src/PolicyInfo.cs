/*
 * Holds a policy target and a preference level, plus an optional logo.
 */
namespace Fenvato.TravelData
{
    public class PolicyInfo
    {
        public PolicyInfo()
        {
        }

        /// <summary>
        /// Leaves PreferenceLogo null.
        /// </summary>
        public PolicyInfo(string policyTarget, string policyPreferenceLevel)
        {
            Target = policyTarget;
            PreferenceLevel = policyPreferenceLevel;
        }

        public string Target { get; set; }

        public string PreferenceLevel { get; set; }

        public string PreferenceLogo { get; set; }

        /// <summary>
        /// Formats as "Target - PreferenceLevel".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", Target, PreferenceLevel);
        }
    }
}
