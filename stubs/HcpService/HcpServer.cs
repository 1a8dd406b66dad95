// Stand-in for the hotel content API (HCP), which is not rebuilt. It answers on loopback the two
// calls the content client makes, from the hotels it is given: the details of the hotels asked
// for by chain and property number, and the hotels around a position within a radius, with their
// distance. Calls without the agreed Basic credentials are refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace HcpService
{
    /// <summary>A hotel as the content service holds it.</summary>
    public class HcpHotel
    {
        public string ChainCode { get; set; }

        public string PropertyNumber { get; set; }

        public string Name { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        /// <summary>The hotel's descriptive content, as JSON.</summary>
        public string DescriptiveContent { get; set; }
    }

    public sealed class HcpServer : IDisposable
    {
        private const double EarthRadiusKm = 6371.0;
        private const double KmPerMile = 1.609344;
        private readonly HttpListener listener = new HttpListener();
        private readonly List<HcpHotel> hotels;
        private readonly string expectedAuthorization;

        public HcpServer(IEnumerable<HcpHotel> hotels, string login, string password, string detailsPath, string geoSearchPath)
        {
            this.hotels = hotels.ToList();
            expectedAuthorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(login + ":" + password));
            DetailsPath = "/" + detailsPath.Trim('/');
            GeoSearchPath = "/" + geoSearchPath.Trim('/');
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            listener.Start();
            Task.Run(Serve);
        }

        public int Port { get; }

        public string Endpoint => $"http://127.0.0.1:{Port}";

        public string DetailsPath { get; }

        public string GeoSearchPath { get; }

        /// <summary>Each request received: path and body.</summary>
        public List<(string Path, string Body)> Requests { get; } = new List<(string, string)>();

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch
                {
                    return;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                var path = context.Request.Url.AbsolutePath;
                lock (Requests)
                {
                    Requests.Add((path, body));
                }

                string answer = string.Empty;
                if (context.Request.Headers["Authorization"] != expectedAuthorization)
                {
                    context.Response.StatusCode = 401;
                }
                else if (path == DetailsPath)
                {
                    answer = Details(JObject.Parse(body)).ToString();
                }
                else if (path == GeoSearchPath)
                {
                    answer = GeoSearch(JObject.Parse(body)).ToString();
                }
                else
                {
                    context.Response.StatusCode = 404;
                }

                context.Response.ContentType = "application/json";
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// For the "1P" system the property number asked for is the chain code followed by the
        /// number.
        /// </summary>
        private HcpHotel Find(string gds, string chainCode, string propertyNumber)
        {
            return hotels.FirstOrDefault(h => h.ChainCode == chainCode
                && (gds == "1P" ? h.ChainCode + h.PropertyNumber : h.PropertyNumber) == propertyNumber);
        }

        private JObject Details(JObject request)
        {
            var gds = (string)request["GDS"];
            var results = new JArray();
            foreach (var id in (JArray)request["propertyIds"])
            {
                var chainCode = (string)id["chainCode"];
                var propertyNumber = (string)id["propertyNumber"];
                var hotel = Find(gds, chainCode, propertyNumber);
                var result = new JObject
                {
                    ["chainCode"] = chainCode,
                    ["propertyNumber"] = propertyNumber,
                    ["searchResult"] = hotel == null ? "NOT_FOUND" : "OK"
                };
                if (hotel != null)
                {
                    result["property"] = new JObject
                    {
                        ["chainCode"] = hotel.ChainCode,
                        ["propertyNumber"] = hotel.PropertyNumber,
                        ["propertyNumber1P"] = hotel.ChainCode + hotel.PropertyNumber,
                        ["hotelDescriptiveContent"] = JObject.Parse(hotel.DescriptiveContent ?? "{}")
                    };
                }

                results.Add(result);
            }

            return new JObject { ["httpStatusCode"] = 200, ["searchResults"] = results };
        }

        private JObject GeoSearch(JObject request)
        {
            var latitude = (double)request["position"]["latitude"];
            var longitude = (double)request["position"]["longitude"];
            var radius = request["radius"] as JObject;
            var unit = (string)radius?["unit"] ?? "mi";
            var perKm = unit == "km" ? 1.0 : 1.0 / KmPerMile;

            var found = hotels
                .Select(h => new { Hotel = h, Distance = DistanceKm(latitude, longitude, h.Latitude, h.Longitude) * perKm })
                .Where(h => radius == null || h.Distance <= (double)radius["value"])
                .OrderBy(h => h.Distance)
                .Select(h => new JObject
                {
                    ["chainCode"] = h.Hotel.ChainCode,
                    ["propertyNumber"] = h.Hotel.PropertyNumber,
                    ["propertyNumber1P"] = h.Hotel.ChainCode + h.Hotel.PropertyNumber,
                    ["hotelName"] = h.Hotel.Name,
                    ["distance"] = new JObject { ["value"] = Math.Round(h.Distance, 2), ["unit"] = unit }
                });

            return new JObject { ["httpStatusCode"] = 200, ["searchResults"] = new JArray(found) };
        }

        private static double DistanceKm(double lat1, double lon1, double lat2, double lon2)
        {
            double Rad(double degrees) => degrees * Math.PI / 180.0;
            var dLat = Rad(lat2 - lat1);
            var dLon = Rad(lon2 - lon1);
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(Rad(lat1)) * Math.Cos(Rad(lat2)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return EarthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        public void Dispose() => listener.Close();
    }
}
