/*
 * Holds the policy levels that belong to a provider.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    public class ProviderSpecificInfo
    {
        public ProviderSpecificInfo()
        {
            // Starts as an empty read-only collection rather than null; the public setter can
            // replace it.
            PolicyLevels = new List<PolicyInfo>().AsReadOnly();
        }

        public ReadOnlyCollection<PolicyInfo> PolicyLevels { get; set; }
    }
}
