/*
 * Loads a semicolon-separated location table embedded in the assembly into an in-memory dictionary
 * on a thread-pool thread, and answers city-code and coordinate lookups from it. The constructor
 * only queues the load, so each lookup first blocks on the reset event until loading has ended.
 * The event is set in a finally block, so a failed load still releases callers, who then see only
 * the rows added before the error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Fenvato.Core.Domain;
using Fenvato.Core.Services;
using Fenvato.DataServices.Location.Models;

namespace Fenvato.DataServices.Location
{
    public class LocationService : ILocationService, IDisposable
    {
        private const string ResourceName = "Fenvato.DataServices.Resources.locations.csv";

        private readonly ILoggingService loggingService;
        /// <summary>
        /// Keyed by code plus airport flag; written only by Load before the event is set, and only
        /// read after that.
        /// </summary>
        private readonly Dictionary<LocationKey, LocationRow> locationsData = new Dictionary<LocationKey, LocationRow>();
        private readonly ManualResetEventSlim resetEvent = new ManualResetEventSlim(false);

        public LocationService(ILoggingService loggingService)
        {
            this.loggingService = loggingService;

            ThreadPool.QueueUserWorkItem(state => { Load(); });
        }

        public string GetLocationCodeByCityName(string cityName)
        {
            loggingService.LogInfo(cityName);

            resetEvent.Wait();

            // Case-insensitive match among non-airport rows; returns the first match's code in
            // dictionary order, or null when none match.
            var location =
                locationsData.Values.Where(el => el.CityName.Equals(cityName, StringComparison.InvariantCultureIgnoreCase) && el.IsAirport == false)
                             .Select(el => el.Code)
                             .FirstOrDefault();

            loggingService.LogInfo("Result: " + location);

            return location;
        }

        public GeoCoordinates GetCoordinates(string code, bool isAirport)
        {
            loggingService.LogInfo(code);

            resetEvent.Wait();

            LocationRow data;
            // An exact miss for a non-airport code falls back to the city: code X stored only as
            // an airport row with CityCode Y yields the coordinates of the first row whose Code is
            // Y. An airport miss, or a code found nowhere, gives null.
            if (!locationsData.TryGetValue(new LocationKey(code, isAirport), out data) && !isAirport)
            {
                var cityCode =
                    locationsData.Values.Where(el => el.Code == code).Select(el => el.CityCode).FirstOrDefault();
                
                data = locationsData.Values.FirstOrDefault(el => el.Code == cityCode);
            }

            var result = data != null ? new GeoCoordinates(data.Latitude, data.Longitude) : null;

            loggingService.LogInfo(string.Format("Result: {0}", result));

            return result;
        }

        private void Load()
        {
            loggingService.LogInfo();

            try
            {
                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourceName))
                {
                    using (var file = new StreamReader(stream))
                    {
                        while (file.EndOfStream == false)
                        {
                            // A line with fewer than 13 fields, or an unparsable number or bool,
                            // throws and ends the load at that line.
                            var row = file.ReadLine().Split(';');
                            var data = new LocationRow
                                {
                                    Code = row[0],
                                    Name = row[1],
                                    CityCode = row[2],
                                    CityName = row[3],
                                    MetroCode = row[4],
                                    StateCode = row[5],
                                    StateName = row[6],
                                    CountryCode = row[7],
                                    CountryName = row[8],
                                    Latitude = GetDouble(row[9]),
                                    Longitude = GetDouble(row[10]),
                                    IsAirport = bool.Parse(row[11]),
                                    LocationTypeCode = int.Parse(row[12])
                                };

                            // A repeated code and airport-flag pair makes Add throw, which also
                            // ends the load.
                            locationsData.Add(new LocationKey(data.Code, data.IsAirport), data);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                loggingService.LogError(e);
            }
            finally
            {
                resetEvent.Set();
            }
        }

        private static double GetDouble(string str)
        {
            // Accepts either decimal separator: "52,5" and "52.5" both give 52.5.
            return Convert.ToDouble(str.Replace(",", "."), CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
            resetEvent?.Dispose();
        }
    }
}
