using System;
using Fenvato.Smartpanel.Interfaces.Models.Rail;


namespace Fenvato.Smartpanel.Models.Rail
{
    /// <summary>
    /// Class to serialize the Model of Iata in Eurostar Content
    /// </summary>
    [Serializable]
    public class IataModel : IIataModel
    {
        /// <summary>
        ///  Initializes a new instance of the IataModel.
        /// </summary>
        /// <param name="cityName">City Name</param>
        /// <param name="cityCode">City Code</param>
        public IataModel(string cityName, string cityCode)
        {
            // Both values are stored as given, with no null or format check, so the pair stays
            // exactly as the caller built it.
            CityName = cityName;
            CityCode = cityCode;
        }
        /// <summary>
        /// Get Or Sets the CityName
        /// </summary>
        public string CityName { get; set; }
        /// <summary>
        /// Get or Set the CityCode
        /// </summary>
        public string CityCode { get; set; }
    }
}
