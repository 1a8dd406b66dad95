using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class BenchmarkingService : IBenchmarkingService
    {
        private readonly IFlowService flowservice;

        public BenchmarkingService(IFlowService flowservice)
        {
            this.flowservice = flowservice;
        }

        /// <summary>
        /// Returns null when there is no current flow. Otherwise it returns the flow's preference
        /// rules, in their stored order.
        /// </summary>
        public List<PreferenceRule> GetBenchmarkingRulesForCurrentFlow()
        {
            var flow = flowservice.CurrentFlow;
            if (flow == null)
            {
                return null;
            }

            return flow.PreferenceRule.ToList();
        }

        /// <summary>
        /// The widest time-window policy of the current flow's rules, in hours. Returns -1 when
        /// no airport is given, there is no current flow or no rule holds a positive window.
        /// </summary>
        public int GetTimeWindow(List<string> airportCodes)
        {
            var rules = airportCodes != null && airportCodes.Any() ? GetBenchmarkingRulesForCurrentFlow() : null;
            var windows = rules?.Where(r => r.TimeWindowPolicy > 0).Select(r => r.TimeWindowPolicy.Value).ToList();

            return windows != null && windows.Any() ? windows.Max() : -1;
        }
    }
}
