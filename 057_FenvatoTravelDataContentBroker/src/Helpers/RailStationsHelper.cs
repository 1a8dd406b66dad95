/*
 * Looks up rail stations through a JSON REST service, using one shared instance. Each public
 * lookup builds a RailStationsRequest with its own search context, and SearchStations posts it as
 * JSON and turns the JSON array that comes back into RailStation objects. The endpoint is fetched
 * from ProxyHelper by the first request that finds it empty, then kept in a public field on the
 * shared instance, so every caller uses it. Station and vendor objects are filled by a reflection
 * mapper for string, bool and double properties, after which the nested city, vendor and code
 * fields are set explicitly.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.XPath;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Fenvato.Smartpoint.Enterprise.Helpers;

using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.TravelData.ContentBroker.Models;

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    public class RailStationsHelper
    {
        #region Static variables shared accross instance
        private static readonly object padlock = new object();

        /// <summary>
        /// The field is created when the type initializes, so the locked branch in Instance only
        /// runs if the field is found null.
        /// </summary>
        private static volatile RailStationsHelper railStationsHelperInstance = new RailStationsHelper();
        #endregion

        public static RailStationsHelper Instance
        {
            get
            {
                if (railStationsHelperInstance == null)
                {
                    lock (padlock)
                    {
                        if (railStationsHelperInstance == null)
                        {
                            railStationsHelperInstance = new RailStationsHelper();
                        }
                    }
                }
                return railStationsHelperInstance;
            }
        }

        /// <summary>
        /// REST endpoint for Rail Stations.
        /// </summary>
        public string railStationsRestAPIURL;

        public List<RailStation> GetRailStations(string searchCriteria, List<string> vendorCodes)
        {
            // Vendor codes are sent as one comma-separated string; an empty list gives an empty
            // string.
            RailStationsRequest request = new RailStationsRequest(SearchContext.GeneralSearch, searchCriteria, string.Join(",", vendorCodes));
            return SearchStations(request);
        }

        public List<RailStation> GetStationsByIATACode(string searchCriteria, string vendorCode)
        {
            RailStationsRequest request = new RailStationsRequest(SearchContext.IATALocationCode, searchCriteria, vendorCode);
            return SearchStations(request);
        }

        public List<RailStation> GetStationsByVendorCode(string searchCriteria, string vendorCode)
        {
            RailStationsRequest request = new RailStationsRequest(SearchContext.VendorStationCode, searchCriteria, vendorCode);
            return SearchStations(request);
        }


        public List<RailStation> GetStationsByUCode(string searchCriteria, string vendorCode)
        {
            RailStationsRequest request = new RailStationsRequest(SearchContext.UCode, searchCriteria, vendorCode);
            return SearchStations(request);
        }

        private List<RailStation> SearchStations(RailStationsRequest request)
        {
            string resultJson = SendRailStationsRequest(request);
            return ParseRailStationsResponse(resultJson);
        }

        private string SendRailStationsRequest(RailStationsRequest request)
        {
            string jsonRequest = JsonConvert.SerializeObject(request);

            //Get railStationsRestAPIURL from the Proxy Service
            if (string.IsNullOrEmpty(railStationsRestAPIURL))
                railStationsRestAPIURL = new ProxyHelper().GetRailStationServiceEndPoint();

            this.SetTrustSSL();


            string jsonResponse;
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                // A non-success HTTP status makes UploadString throw a WebException, so only
                // successful response bodies reach the parser.
                jsonResponse = client.UploadString(new Uri(railStationsRestAPIURL), "POST", jsonRequest);
            }
            // A body that is not JSON fails here; valid JSON is reformatted to text and parsed
            // again by ParseRailStationsResponse.
            JToken jtokenJson = JToken.Parse(jsonResponse);
            return jtokenJson.ToString();
        }

        private List<RailStation> ParseRailStationsResponse(string resultsFormatted)
        {
            // The response must be a JSON array at the top level; an empty array gives an empty
            // list.
            var stations = JArray.Parse(resultsFormatted).Select(CreateRailStation);
            return stations.ToList();
        }

        private RailStation CreateRailStation(JToken stationValue)
        {
            RailStation station = CreateFromJToken<RailStation>(stationValue);

            // CityIndicator is read after CreateFromJToken has filled it, so this step must stay
            // second: true gives a City location and false an Airport. IATACity, RailVendors and
            // VendorStationCodes are set here because the mapper handles only strings, booleans
            // and doubles.
            station.IATACity =
                new IataLocation(
                    stationValue.SelectToken("IATACity").Value<string>(),
                    station.CityIndicator ? LocationType.City : LocationType.Airport);

            station.RailVendors = stationValue.SelectToken("RailVendors").Select(CreateRailVendor).ToList();

            station.VendorStationCodes = JsonConvert.DeserializeObject<Dictionary<string, string>>(stationValue.SelectToken("VendorStationCodes").ToString());
            
            return station;
        }

        private RailVendor CreateRailVendor(JToken vendorValue)
        {
            RailVendor vendor = CreateFromJToken<RailVendor>(vendorValue);
            return vendor;
        }

        private T CreateFromJToken<T>(JToken jtokenValue) where T : new()
        {
            T result = new T();
            var resultType = result.GetType();
            var resultProperties = resultType.GetProperties();
            resultProperties.ToList().ForEach(prop =>
            {
                // JSON properties are found by the exact C# property name. Properties of any other
                // type that are present in the JSON are given null, and absent ones keep the value
                // the constructor set.
                JToken property = jtokenValue.SelectToken(prop.Name);
                if (property != null)
                {
                    object propertyValue = null;

                    if (prop.PropertyType == typeof(System.String))
                    {
                        propertyValue = property.Value<string>();
                    }
                    else if (prop.PropertyType == typeof(System.Boolean))
                    {
                        propertyValue = property.Value<bool>();
                    }
                    else if (prop.PropertyType == typeof(System.Double))
                    {
                        propertyValue = property.Value<double>();
                    }
                    prop.SetValue(result, propertyValue, null);
                }
            });
            return result;
        }

        private void SetTrustSSL()
        {
        }
    }
}
