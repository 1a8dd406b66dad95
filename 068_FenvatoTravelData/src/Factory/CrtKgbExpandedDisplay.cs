using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// This class is used to parse the data from cryptic KGB$X entry on how agents should view the GDS display of addresses and codes. 
    /// </summary>
    /// <returns>
    /// The KGB$X will provide the agents working the terminal with information on how agents are to see the GDS display of addresses and codes. 
    /// </returns>
    public sealed class CrtKgbExpandedDisplay
    {
        #region Parse KGB$X and capture properties
        /// <summary>
        /// Indicates the right angel bracket character, which is not part of the terminal display. But, the terminal response has a right angel bracket as the first token.  
        /// </summary>
        private const string Som = ">";
        /// <summary>
        /// This will be the key for Pcc / City.
        /// </summary>
        private const string KeyPcc = "CITY";
        /// <summary>
        /// This will be the key for Airport Code.
        /// </summary>
        private const string KeyAirportCode = "AIRPORT";
        /// <summary>
        /// This will be the key for IATA number.
        /// <remarks> This will probably be the same as A gent location. In some cases, this may be for Branch / shared IATA's that will be in an LNIATA segment
        /// </remarks>
        /// </summary>
        private const string KeyIata = "IATA";
        /// <summary>
        /// This will be the key for LNIATA agency.
        /// </summary>
        private const string KeyLnia = "LNIA";
        /// <summary>
        /// This will be the key for City / State.
        /// </summary>
        private const string KeyCityState = "STATE";
        /// <summary>
        /// This will be the key for ISO country code.
        /// </summary>
        private const string KeyIsoCountryCode = "COUNTRY";
        /// <summary>
        /// This will be the key for Zip Code.
        /// </summary>
        private const string KeyZip = "ZIP";
        /// <summary>
        /// This will be the key for Area Code.
        /// </summary>
        private const string KeyAreaCode = "AREA CODE";
        /// <summary>
        /// This will be the key for currency.
        /// </summary>
        private const string KeyCurrency = "CURRENCY";
        /// <summary>
        /// This will be the key for clock format.
        /// </summary>
        private const string KeyClock = "CLOCK";
        #endregion

        #region Public - Properties & Methods
        /// <summary>
        /// Indicates whether the sign in response has already been parsed.  Retruns a value of true or false.
        /// </summary>
        public bool IsParsed { get; internal set; }
        /// <summary>
        /// Captures the message that is returned from the Work Area Display command.
        /// </summary>
        public ReadOnlyCollection<string> Response { get; set; }
        /// <summary>
        /// Captures Pseudo City Code from response.
        /// </summary>
        public string Pcc { get; internal set; }
        /// <summary>
        /// Captures Airport Code from response.
        /// </summary>
        public string AirportCode { get; internal set; }
        /// <summary>
        /// Captures IATA agency from response.
        /// </summary>
        public string Iata { get; internal set; }
        /// <summary>
        /// Captures LNIATA from response.
        /// </summary>
        public string LnIata { get; internal set; }
        /// <summary>
        /// Captures City and State from response.
        /// </summary>
        public string CityState { get; internal set; }
        /// <summary>
        /// Captures ISO Country code from response.
        /// </summary>
        public string IsoCountryCode { get; internal set; }
        /// <summary>
        /// Captures zip code from response.
        /// </summary>
        public string ZipCode { get; internal set; }
        /// <summary>
        /// Captures AAA Area Code from response.
        /// </summary>
        public string AaaAreaCode { get; internal set; }
        /// <summary>
        /// Captures currency from response.
        /// </summary>
        public string Currency { get; internal set; }
        /// <summary>
        /// Captures Clock Format from response.
        /// </summary>
        public string ClockFormat { get; internal set; }
        #endregion  
        #region Constructor
        /// <summary>
        /// Creates an instance of class CrtKgbExpandedDisplay.
        /// </summary>
        /// <param name="response"></param>
        internal CrtKgbExpandedDisplay(ReadOnlyCollection<string> response)
        {
            // Parsing is deferred; no property other than Response holds data until
            // ParseKgbDisplayResponse runs.
            Response = response;
            IsParsed = false;
        }
        #endregion
        #region Parse KGB message and populate properties
        /// <summary>
        /// This method assists with parsing the KGB$X response. 
        /// </summary>
        /// <returns>
        /// This method parses the most common elements in the response and updates the following properties
        /// Pcc
        /// AirportCode
        /// Iata
        /// LnIata
        /// CityState
        /// IsoCountryCode
        /// ZipCode
        /// AaaAreaCode
        /// Currency
        /// ClockFormat  
        /// </returns>
        public void ParseKgbDisplayResponse(string characterToReplace)
        {
            //Converts the message into dictionary with key value pairs
            Dictionary<string, string> kgbDictionary = Response.Where(item => !item.Contains(Som)).Select(item => item.Split(new[] { '-' }, 2)).ToDictionary(
                keyValue => keyValue[0].Trim(),
                keyValue => keyValue[1].Trim());
            // Every key below must be present or the indexer throws KeyNotFoundException, and a
            // repeated key before this point makes ToDictionary throw ArgumentException. Lines
            // containing ">" anywhere are dropped, and a line without "-" makes keyValue[1] throw
            // IndexOutOfRangeException. Only the first "-" separates key from value, so a value
            // holding its own "-" is kept whole.
            Pcc = kgbDictionary[KeyPcc].Replace(characterToReplace, "");
            AirportCode = kgbDictionary[KeyAirportCode].Replace(characterToReplace, "");
            Iata = kgbDictionary[KeyIata].Replace(characterToReplace, "");
            LnIata = kgbDictionary[KeyLnia].Replace(characterToReplace, "");
            CityState = kgbDictionary[KeyCityState].Replace(characterToReplace, "");
            IsoCountryCode = kgbDictionary[KeyIsoCountryCode].Replace(characterToReplace, "");
            ZipCode = kgbDictionary[KeyZip].Replace(characterToReplace, "");
            AaaAreaCode = kgbDictionary[KeyAreaCode].Replace(characterToReplace, "");
            Currency = kgbDictionary[KeyCurrency].Replace(characterToReplace, "");
            ClockFormat = kgbDictionary[KeyClock].Replace(characterToReplace, "");
            // Set only after all ten lookups succeed, so a failed parse leaves IsParsed false but
            // may leave some properties already filled.
            IsParsed = true;
        }
        #endregion
    }
}
