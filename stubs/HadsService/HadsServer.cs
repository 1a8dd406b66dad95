// Stand-in for the hotel availability service (HADS), which is not rebuilt. It answers
// HS3_HotelAvailRQ requests posted in a SOAP envelope on loopback from the rates it is given:
// for each hotel asked for, the rates matching the rate codes and categories asked for, priced
// for the stay, converted to the currency asked for where a conversion is known, a page at a
// time. Requests whose session token it does not know are refused as the service does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace HadsService
{
    /// <summary>A hotel's rate as the service holds it.</summary>
    public class HadsRate
    {
        public string BookingCode { get; set; }

        /// <summary>The rate access code; null for a public rate.</summary>
        public string RatePlanCode { get; set; }

        public string Category { get; set; }

        public decimal NightlyAmount { get; set; }

        /// <summary>Tax as a share of the amount, e.g. 0.1.</summary>
        public decimal TaxRate { get; set; }

        public string Description { get; set; }
    }

    /// <summary>A hotel as the service holds it, with its rates in its own currency.</summary>
    public class HadsHotel
    {
        public string ChainCode { get; set; }

        public string HotelCode { get; set; }

        public string Currency { get; set; }

        public List<HadsRate> Rates { get; set; } = new List<HadsRate>();
    }

    public sealed class HadsServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Hs3 = "http://www.fenvato.com/HS3";
        private readonly HttpListener listener = new HttpListener();
        private readonly List<HadsHotel> hotels;

        /// <param name="hotels">The hotels and rates the service answers from.</param>
        public HadsServer(IEnumerable<HadsHotel> hotels)
        {
            this.hotels = hotels.ToList();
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

        /// <summary>Session token identifiers accepted; when empty, every token is.</summary>
        public HashSet<string> ValidSessionTokens { get; } = new HashSet<string>();

        /// <summary>Conversion rates from a hotel currency to a requested one, keyed "EUR>USD".</summary>
        public Dictionary<string, decimal> CurrencyRates { get; } = new Dictionary<string, decimal>();

        /// <summary>Rates per hotel in one answer; the rest is paged by MoreRateToken.</summary>
        public int PageSize { get; set; } = 10;

        /// <summary>Each request received: path, Authorization header and body.</summary>
        public List<(string Path, string Authorization, string Body)> Requests { get; } = new List<(string, string, string)>();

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

                lock (Requests)
                {
                    Requests.Add((context.Request.Url.AbsolutePath, context.Request.Headers["Authorization"], body));
                }

                string answer = string.Empty;
                try
                {
                    var envelope = XDocument.Parse(body);
                    var token = envelope.Descendants().FirstOrDefault(e => e.Name.LocalName == "Identifier")?.Value;
                    if (ValidSessionTokens.Count > 0 && !ValidSessionTokens.Contains(token ?? string.Empty))
                    {
                        context.Response.StatusCode = 400;
                        context.Response.StatusDescription = "Invalid Session Context Token";
                    }
                    else
                    {
                        answer = Answer(envelope.Descendants(Hs3 + "HS3_HotelAvailRQ").Single()).ToString(SaveOptions.DisableFormatting);
                        context.Response.ContentType = "text/xml";
                    }
                }
                catch (Exception exception)
                {
                    context.Response.StatusCode = 500;
                    answer = new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                        new XElement(Soap + "Fault", new XElement("faultcode", "soapenv:Client"), new XElement("faultstring", exception.Message)))).ToString();
                }

                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private XElement Answer(XElement request)
        {
            var criteria = request.Element(Hs3 + "HotelSearchCriteria");
            var range = criteria.Element(Hs3 + "StayDateRange");
            var start = DateTime.Parse((string)range.Attribute("Start"), CultureInfo.InvariantCulture);
            var end = DateTime.Parse((string)range.Attribute("End"), CultureInfo.InvariantCulture);
            var nights = Math.Max(1, (end - start).Days);
            var requestedCurrency = (string)request.Element(Hs3 + "Source")?.Attribute("ISOCurrency");
            var candidates = criteria.Element(Hs3 + "RatePlanCandidates")?.Elements(Hs3 + "RatePlanCandidate").ToList() ?? new List<XElement>();
            var codes = candidates.Select(c => (string)c.Attribute("RatePlanCode")).Where(c => c != null).ToList();
            var categories = candidates.Select(c => (string)c.Attribute("RatePlanType")).Where(c => c != null).ToList();

            var conversions = new XElement(Hs3 + "CurrencyConversions");
            var stays = new XElement(Hs3 + "HotelStays");
            foreach (var hotelRef in criteria.Elements(Hs3 + "HotelRef"))
            {
                var chain = (string)hotelRef.Attribute("ChainCode");
                var code = (string)hotelRef.Attribute("HotelCode");
                var stay = new XElement(Hs3 + "HotelStay", new XElement(Hs3 + "HotelInfo", new XAttribute("ChainCode", chain), new XAttribute("HotelCode", code)));
                stays.Add(stay);

                var hotel = hotels.FirstOrDefault(h => h.ChainCode == chain && h.HotelCode == code);
                if (hotel == null)
                {
                    stay.Add(new XElement(Hs3 + "ExceptionMessages", new XElement(Hs3 + "Exception", new XAttribute("Code", "404"), "Hotel not found")));
                    continue;
                }

                var matching = hotel.Rates.Where(r => candidates.Count == 0
                    ? r.RatePlanCode == null
                    : codes.Contains(r.RatePlanCode) || categories.Contains(r.Category)).ToList();
                int.TryParse((string)hotelRef.Attribute("MoreRateToken"), out var offset);
                var page = matching.Skip(offset).Take(PageSize).ToList();
                var roomStays = new XElement(Hs3 + "RoomStays", new XAttribute("NumOfRates", page.Count));
                if (offset + page.Count < matching.Count)
                {
                    roomStays.Add(new XAttribute("MoreRatesExistInd", "Y"), new XAttribute("MoreRateToken", (offset + page.Count).ToString(CultureInfo.InvariantCulture)));
                }

                foreach (var rate in page)
                {
                    var total = rate.NightlyAmount * nights;
                    var tax = Math.Round(total * rate.TaxRate, 2);
                    var ratePlan = new XElement(Hs3 + "RatePlans",
                        new XAttribute("BookingCode", rate.BookingCode),
                        new XAttribute("RatePlanType", rate.Category ?? string.Empty),
                        new XElement(Hs3 + "Rate", new XAttribute("ISOCurrency", hotel.Currency),
                            new XElement(Hs3 + "RateDescription", rate.Description ?? string.Empty),
                            new XElement(Hs3 + "Total",
                                new XAttribute("AmountBeforeTax", Format(total)),
                                new XAttribute("AmountAfterTax", Format(total + tax)),
                                new XElement(Hs3 + "Taxes", new XAttribute("TotalTaxes", Format(tax)))),
                            new XElement(Hs3 + "Base",
                                new XAttribute("AmountBeforeTax", Format(rate.NightlyAmount)),
                                new XAttribute("DecimalPlaces", "2"),
                                new XAttribute("NumberOfNights", nights))));
                    if (rate.RatePlanCode != null)
                    {
                        ratePlan.Add(new XAttribute("RatePlanCode", rate.RatePlanCode));
                    }

                    roomStays.Add(new XElement(Hs3 + "RoomStay", ratePlan));
                }

                stay.Add(roomStays);

                if (!string.IsNullOrEmpty(requestedCurrency) && requestedCurrency != hotel.Currency
                    && CurrencyRates.TryGetValue(hotel.Currency + ">" + requestedCurrency, out var conversion)
                    && !conversions.Elements().Any(c => (string)c.Attribute("SourceCurrencyCode") == hotel.Currency))
                {
                    conversions.Add(new XElement(Hs3 + "CurrencyConversion",
                        new XAttribute("SourceCurrencyCode", hotel.Currency),
                        new XAttribute("RequestedCurrencyCode", requestedCurrency),
                        new XAttribute("RateConversion", Format(conversion)),
                        new XAttribute("DecimalPlaces", "2")));
                }
            }

            stays.Add(new XElement(Hs3 + "SearchCriteria", new XElement(Hs3 + "StayDateRange",
                new XAttribute("Start", start.ToString("yyyy-MM-dd")), new XAttribute("End", end.ToString("yyyy-MM-dd")))));

            var response = new XElement(Hs3 + "HS3_HotelAvailRS",
                new XAttribute("Version", (string)request.Attribute("Version") ?? "1"),
                new XAttribute("CorrelationId", (string)request.Attribute("CorrelationId") ?? string.Empty),
                stays,
                conversions);
            return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap), new XElement(Soap + "Body", response));
        }

        private static string Format(decimal value) => value.ToString(CultureInfo.InvariantCulture);

        public void Dispose() => listener.Close();
    }
}
