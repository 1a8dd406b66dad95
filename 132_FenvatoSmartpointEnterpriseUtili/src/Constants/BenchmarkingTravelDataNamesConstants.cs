namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    /// <summary>
    /// Class with the name of the travel data for Corporate travel agent.
    /// </summary>
    public abstract class BenchmarkingTravelDataNamesConstants
    {
        /// <summary>
        /// Travel data names are uppercase with no spaces.
        /// </summary>
        public const string AirfareSearchCriteria = "AIRFARESEARCHCRITERIA";
        public const string LowCostFareSearch = "LOWCOSTFARESEARCH";
        public const string AirfareSearch = "AIRFARESEARCH";
    }
}
