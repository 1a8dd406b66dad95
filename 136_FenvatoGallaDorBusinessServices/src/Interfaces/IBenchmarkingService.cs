using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.BenchmarkingService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IBenchmarkingService
    {
        /// <summary>Returns the preference rules of the current flow; null when there is no current flow.</summary>
        List<PreferenceRule> GetBenchmarkingRulesForCurrentFlow();

        /// <summary>Returns the time window, in hours, that the current flow's rules set for a trip through the given airports; -1 when none.</summary>
        int GetTimeWindow(List<string> airportCodes);
    }
}
