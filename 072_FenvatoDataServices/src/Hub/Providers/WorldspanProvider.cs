/*
 * Serves as the Worldspan hotel provider, running every request over a TCP message bus as a
 * blocking round trip. A request goes out through SendCommand, and the caller waits on the shared
 * auto-reset event. The subscription handler for the matching reply type stores the payload in a
 * volatile field and sets the event, and the caller then reads that field. Requests that wait for
 * a reply do so while holding syncDirectCommand, so replies land in the right field for the one
 * waiting caller. Three caches sit on top: direct-command replies kept for one second, exchange
 * rates kept for under a day, and hotel description text kept per hotel and keyword. Brand data is
 * loaded lazily from the loyalty command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services.SearchParser.Worldspan;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.DataServices.Helper;
using Fenvato.DataServices.NewSearchBookService.Pnr;
using Fenvato.MessageExchange;
using Fenvato.MessageExchange.MessageTypes;
using Fenvato.Tracking;
using System.Runtime.Caching;
using System.Threading;

namespace Fenvato.DataServices.Hub.Providers
{
    internal class WorldspanProvider : IHotelBookingProvider,
        IProvider,
        IWorldSpanCommandProvider,
        ICurrencyConvertionProvider,
        IReferencesProvider,
        IUserSettingsProvider,
        IHotelDescriptionProvider,
        IBookingModifiersStorageProvider,
        IDisposable
    {
        /// <summary>
        /// Used as the booking error text when no reply arrives, and as the single description line
        /// when a description lookup returns nothing.
        /// </summary>
        private const string TimeoutError = "Timeout";
        private readonly IBookingCommandCompiler bookingCommandCompiler;
        private readonly IBookingTrackHelperService bookingTrackHelperService;
        private readonly ISettingsManager settingsManager;
        /// <summary>
        /// Default wait for direct commands and agent-data requests; bookings use the 60-second
        /// value below.
        /// </summary>
        private readonly TimeSpan timeout = new TimeSpan(0, 0, 30);
        private readonly TimeSpan bookingTimeout = new TimeSpan(0, 0, 60);
        /// <summary>
        /// Direct-command replies expire one second after they are stored, so repeated identical
        /// commands in quick succession reuse one host round trip.
        /// </summary>
        private readonly TimeSpan directCommandsCacheExpiration = new TimeSpan(0, 0, 1);
        private readonly TcpSocketMessageBus tcpMbus;
        /// <summary>
        /// A single auto-reset event is shared by every request type. Each request sends and then
        /// waits for one Set while holding syncDirectCommand, so only one request waits at a time.
        /// </summary>
        private readonly AutoResetEvent resetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Keyed by (source currency, target currency); the value holds the time the rate was
        /// fetched and the rate itself.
        /// </summary>
        private readonly Dictionary<Tuple<string, string>, Tuple<DateTime, double>> exangeRatesCache = new Dictionary<Tuple<string, string>, Tuple<DateTime, double>>();
        /// <summary>
        /// Maps hotel id to a map of description keyword to stripped description text; entries are
        /// never removed.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> hotelDetailsCache = new Dictionary<string, Dictionary<string, string>>();
        private readonly object sync = new object();
        private readonly object syncSendCommand = new object();
        private readonly object syncDirectCommand = new object();
        private readonly MemoryCache directCommandsCache = new MemoryCache("directCommands");
        private readonly WorldspanIwfParser iwfParser;

        public Dictionary<ModifierType, object> BookingModifiers { get; } = new Dictionary<ModifierType, object>();

        public WorldspanProvider(
            IBookingCommandCompiler bookingCommandCompiler,
            IBookingTrackHelperService bookingTrackHelperService,
            ISettingsManager settingsManager)
        {
            // The parser receives this provider, so it can issue its own commands through it while
            // parsing.
            iwfParser = new WorldspanIwfParser(this);
            this.bookingCommandCompiler = bookingCommandCompiler;
            this.bookingTrackHelperService = bookingTrackHelperService;
            this.settingsManager = settingsManager;

            // The factory can return null; every subscription and Notify below uses ?., so with no
            // bus each wait simply runs out its timeout.
            tcpMbus = TcpSocketMessageBusFactory.GetInstance(MessageBusHost.TmcGuiWorldSpan, MessageBusHost.WorldSpan, null);
            // Each handler stores its payload in the field its requester reads, then sets the
            // event to release the waiting caller.
            tcpMbus?.Subscribe<WsBookingResponseMessage>(response =>
            {
                bookingResult = new BookingResult { ErrorMessage = response.ErrorMessage, IsSuccess = response.IsSuccess, SuccessMessage = response.SuccessMessage };
                resetEvent.Set();
            });

            tcpMbus?.Subscribe<WsDirectCommandResponseMessage>(response =>
            {
                directResult = response.Response;
                resetEvent.Set();
            });

            tcpMbus?.Subscribe<WsCurrentAgencyCurrencyResponseMessage>(response =>
            {
                agencyCurrency = response.AgencyCurrency;
                resetEvent.Set();
            });

            tcpMbus?.Subscribe<WsCurrentPccAndSignInResponseMessage>(response =>
            {
                currentPcc = response.CurrentPcc;
                currentAgentSignIn = response.CurrectAgentSignIn;
                resetEvent.Set();
            });

            tcpMbus?.Subscribe<WsCurrentAgencyCityCodeResponseMessage>(response =>
            {
                agencyCityCode = response.AgencyCityCode;
                resetEvent.Set();
            });
        }

        public ProviderType ProviderType => ProviderType.Worldspan;

        public List<CurrencyInfo> Currencies => WorldspanCurrencyList.AllCurrencies;

        /// <summary>
        /// Double-checked lock on a volatile field: the loyalty command runs once, and later reads
        /// skip the lock.
        /// </summary>
        public Dictionary<string, List<HotelBrandInfo>> Brands
        {
            get
            {
                if (brands == null)
                {
                    lock (sync)
                    {
                        if (brands == null)
                        {
                            brands = GetBrands();
                        }
                    }
                }

                return brands;
            }
        }

        /// <summary>
        /// Yields zero or one entry: the agency number from the current user settings, left out
        /// when blank.
        /// </summary>
        public List<string> IataNumbers
        {
            get
            {
                List<string> list = new List<string>();
                string travelAgentIata = GetUserSettings()?.TravelAgentIata;

                if (!string.IsNullOrWhiteSpace(travelAgentIata))
                {
                    list.Add(travelAgentIata);
                }

                return list;
            }
        }

        /// <summary>
        /// Before sending, the booking's corporate discount number can be copied into the
        /// CorporateDiscountId modifier. This happens only when the hotel chain is known and no
        /// modifier is already set. The general setting must list brands, and the hotel's brand
        /// code (or the chain code when no brand is found) must be among them in upper case.
        /// </summary>
        public IBookingResult BookProperty(IBookingInfo bookingParameters)
        {
            DateTimeOffset now = DateTimeOffset.Now;
            string corporateCode = bookingParameters.CorporateDiscountNumber?.Trim();
            string vendorCode = bookingParameters?.HotelIdentifier?.HotelChain;
            bookingParameters.Modifiers.TryGetValue(ModifierType.CorporateDiscountId, out var val);
            string corporateCodeFromModifiers = (val as string) ?? string.Empty;

            if (!string.IsNullOrWhiteSpace(vendorCode) && string.IsNullOrWhiteSpace(corporateCodeFromModifiers) && !string.IsNullOrWhiteSpace(corporateCode) && settingsManager != null && settingsManager.GeneralApplicationSettings != null && settingsManager.GeneralApplicationSettings.BrandsRequireCorporateDiscountWhenRacSetWorldspan != null && settingsManager.GeneralApplicationSettings.BrandsRequireCorporateDiscountWhenRacSetWorldspan.Any())
            {
                // Brand lookup goes through the lazily loaded Brands, so the first booking may
                // also run the loyalty command.
                string hotelBrand = GetHotelBrandInfo(vendorCode)?.BrandCode;

                if (string.IsNullOrWhiteSpace(hotelBrand))
                {
                    hotelBrand = vendorCode;
                }

                if (settingsManager.GeneralApplicationSettings.BrandsRequireCorporateDiscountWhenRacSetWorldspan.Contains(hotelBrand.ToUpperInvariant()))
                {
                    bookingParameters.Modifiers[ModifierType.CorporateDiscountId] = corporateCode;
                }
            }

            // The compiled command text is also stored on the result as BookingEntry after the
            // reply.
            WsBookingRequestMessage p = new WsBookingRequestMessage
            {
                Command = bookingCommandCompiler.CompileBookingCommand(bookingParameters)
            };

            // Uses the 60-second booking wait; on timeout a failed result carrying TimeoutError is
            // put in place of a host reply.
            lock (syncDirectCommand)
            {
                SendCommand(p);
                if (!resetEvent.WaitOne(bookingTimeout))
                {
                    bookingResult = new BookingResult
                    {
                        IsSuccess = false,
                        ErrorMessage = TimeoutError
                    };
                }
            }

            // These fields are set on whichever result was stored, whether it came from the host
            // or from the timeout branch.
            bookingResult.BookingEntry = p.Command;
            bookingResult.BookingTime = DateTimeOffset.Now.Subtract(now);

            bookingTrackHelperService.Track(bookingResult, bookingParameters, new RatesBookingInfo());

            if (bookingResult.IsSuccess)
            {
                ++AnalyticHelper.Analytic.SuccessfulBookings;
            }
            else
            {
                if (!string.IsNullOrEmpty(bookingResult.ErrorMessage))
                {
                    // Host lines are pipe-separated. For example, "NO AVAIL|TRY LATER|" becomes
                    // "NO AVAIL" and "TRY LATER" on separate lines.
                    bookingResult.ErrorMessage = bookingResult.ErrorMessage.TrimEnd('|').Replace("|", "\n");
                    // Only a message that equals a sign-in reply exactly is swapped for the
                    // signed-out text.
                    bookingResult.ErrorMessage = this.signInResponses.Contains(bookingResult.ErrorMessage) ? "YOU HAVE SIGNED OUT OR YOUR SESSION HAS EXPIRED. PLEASE RETURN TO SMARTPOINT TO SINE IN" : bookingResult.ErrorMessage;
                }

                ++AnalyticHelper.Analytic.FailedBookings;
            }

            return bookingResult;
        }

        /// <summary>
        /// Public overload with the 30-second default; replies are cached unless useCommandCache is
        /// false.
        /// </summary>
        public string RunDirectCommand(string command, bool useCommandCache = true)
        {
            return RunDirectCommand(command, timeout, useCommandCache);
        }

        public List<IClientFile> GetClientFiles()
        {
            return new List<IClientFile>();
        }

        public IPnrDetails GetPnrDetails()
        {
            // The "*AD" reply is parsed into PNR details. The attached delegate lets the PNR
            // object run further commands through this provider with caching on.
            var pnr = WorldspanPnrParser.ParsePnr(RunDirectCommand("*AD"));
            pnr.GetPnrDetailsByCustomCommandFunc = cmd => RunDirectCommand(cmd);
            return pnr;
        }

        public GeoCoordinates GetGeoCoordinatesByCode(bool isAirport, string code)
        {
            // The command prefix depends on whether the code is an airport or a city; both ask for
            // the same "/R" form.
            string response = (isAirport
                ? RunDirectCommand("HHGMA" + code + "/R")
                : RunDirectCommand("HHGMC" + code + "/R"));

            // When the city lookup replies with the error prefix, the same code is retried as an
            // airport.
            if (isAirport == false && !string.IsNullOrEmpty(response) && response.StartsWith("\x11\fERROR"))
            {
                response = RunDirectCommand("HHGMA" + code + "/R");
            }

            // An empty reply, or one that still starts with the error prefix after the retry,
            // yields null instead of parsed coordinates.
            if (!(string.IsNullOrEmpty(response) || response.StartsWith("\x11\fERROR")))
            {
                return WorldSpanGeoCoordinatesParser.Parse(response);
            }

            return null;
        }

        public IBookingPreferences GetBookingPreferences(IHotelIdentifier hotelIdentifier, string locationCode, ISearchParameters searchParameters)
        {
            var bookingPreferences = new BookingPreferences();
            var pnr = GetPnrDetails();
            // The parser fills the empty preferences object in place from the current PNR and the
            // given hotel and search data.
            iwfParser.ParseIwfIntoBookingPreferences(bookingPreferences, pnr, hotelIdentifier, locationCode, searchParameters);
            return bookingPreferences;
        }

        public List<HotelDescriptionType> GetHotelDescriptionIndex(string hotelIdentifier)
        {
            return GetHotelDescriptionIndexByHotel(hotelIdentifier);
        }

        public List<string> GetHotelDescription(string hotelIdentifier, string hotelDescriptionKeyword, DateTime checkInDate)
        {
            string result = GetHotelDescriptionByIndex(hotelIdentifier, hotelDescriptionKeyword);
            // A null lookup result is turned into a one-line TimeoutError list; otherwise each
            // pipe-separated host line becomes one entry.
            return result == null
                ? new List<string> { TimeoutError }
                : result.Split('|').ToList();
        }

        public IBookingOptionalFieldsSettings GetBookingOptionalFieldsSettings(IHotelIdentifier hotelIdentifier, DateTime checkinDate, DateTime checkoutDate)
        {
            return null;
        }

        /// <summary>
        /// Asks the host for the current PCC and sign-in, returning null if that reply times out.
        /// Currency and city code are fetched only when the PCC differs from the one already stored
        /// in AgencyInfoHelper. Each of those two waits is independent, so a timeout leaves that
        /// value unchanged while the new PCC is still recorded.
        /// </summary>
        public AgentData1P GetCurrentAgentData()
        {
            lock (syncDirectCommand)
            {
                WsCurrentPccAndSignInRequestMessage request = new WsCurrentPccAndSignInRequestMessage();
                SendCommand(request);

                if (!resetEvent.WaitOne(timeout))
                {
                    return null;
                }

                if (currentPcc != AgencyInfoHelper.AgencyInfo?.CurrentPcc)
                {
                    SendCommand(new WsCurrentAgencyCurrencyRequestMessage());
                    // Creates the shared agency info on first use so the assignments below have a
                    // target.
                    AgencyInfoHelper.AgencyInfo = AgencyInfoHelper.AgencyInfo ?? new AgencyInfo();

                    if (resetEvent.WaitOne(timeout))
                    {
                        AgencyInfoHelper.AgencyInfo.AgencyCurrency = agencyCurrency;
                    }

                    AgencyInfoHelper.AgencyInfo.CurrentPcc = currentPcc;
                    Fenvato.Tracking.Telemetry.Context.CurrentPcc = currentPcc;

                    SendCommand(new WsCurrentAgencyCityCodeRequestMessage());
                    if (resetEvent.WaitOne(timeout))
                    {
                        AgencyInfoHelper.AgencyInfo.AgentCityCode = agencyCityCode;
                        Fenvato.Tracking.Telemetry.Context.AgentCityCode = agencyCityCode;
                    }
                }

                // Built from the fields the PCC reply handler set during this call.
                return new AgentData1P
                {
                    Pcc = currentPcc,
                    SignIn = currentAgentSignIn
                };
            }
        }

        public string GetAgencyFile()
        {
            return RunDirectCommand("G*");
        }

        public string GetBusinessFile(string name)
        {
            // The name is upper-cased before being appended after the business-file prefix;
            // GetPersonalFile does the same with its own prefix.
            return RunDirectCommand("G**" + name.ToUpperInvariant());
        }

        public string GetPersonalFile(string name)
        {
            return RunDirectCommand("G*-" + name.ToUpperInvariant());
        }

        public string GetGrsFile()
        {
            return RunDirectCommand("INFO HTLINTERFACE");
        }

        private string GetHotelDescriptionByIndex(string hotelId, string index)
        {
            Dictionary<string, string> hotelDetails;
            // On a miss for the hotel, an empty inner map is registered now, so the description
            // fetched below is stored into it without a second lookup.
            lock (hotelDetailsCache)
            {
                if (hotelDetailsCache.TryGetValue(hotelId, out hotelDetails))
                {
                    if (hotelDetails.TryGetValue(index, out var description))
                    {
                        return description;
                    }
                }
                else
                {
                    hotelDetails = new Dictionary<string, string>();
                    hotelDetailsCache[hotelId] = hotelDetails;
                }
            }

            // Uses a 60-second wait and the one-second command cache; an empty reply, including
            // one from a timeout, returns null and nothing is cached.
            var descriptionResult = RunDirectCommand("HD" + hotelId + "*" + index, new TimeSpan(0, 0, 60), true);
            if (string.IsNullOrEmpty(descriptionResult))
            {
                return null;
            }

            // Strips trailing display boilerplate from the reply: a "PROPERTY KEYWORD INDEX" block
            // of HD* links, a dotted run ending in "END OF DISPLAY", or the ALL/INDEX link footer.
            Regex regex = new Regex("\\|{0,}\\s{0,}PROPERTY KEYWORD INDEX\\|{0,1}\\s{0,}(\\>HD\\*[a-zA-Z\\s\\/]{0,}\\(\\|{1,2}\\s{0,}\\|{0,}\\s{0,})+$|(\\|\\s\\.)+\\|END OF DISPLAY[\\s\\|]{0,}$|\\|{0,}[\\s\\.]{0,}HD\\*ALL\\(\\s{0,}\\>HD\\*INDEX\\(\\s{0,}\\|END OF DISPLAY[\\|\\s]{0,}$", RegexOptions.Compiled);
            descriptionResult = regex.Replace(descriptionResult, string.Empty);
            // A stripped reply equal to a sign-in response is still returned but not stored, so
            // the next call asks the host again.
            if (!this.signInResponses.Contains(descriptionResult.ToUpper()))
            {
                lock (hotelDetailsCache)
                {
                    hotelDetails[index] = descriptionResult;
                }
            }

            return descriptionResult;
        }

        private List<HotelDescriptionType> GetHotelDescriptionIndexByHotel(string hotelId)
        {
            var directCommandResult = RunDirectCommand("HD" + hotelId + "*INDEX");
            return WorldSpanHotelDescriptionIndexParser.Parse(directCommandResult);
        }

        /// <summary>
        /// Matches a three-letter code followed by an amount with one or two decimals. "USD120.50"
        /// matches, while "USD120" does not, so whole amounts pass through unchanged.
        /// </summary>
        private static readonly Regex PricePattern = new Regex("(?<currency>[A-Z]{3})(?<value>\\d+(\\.\\d{1,2}))", RegexOptions.Compiled);
        private static readonly Regex ExchRatePattern = new Regex("EXCH RATE (?<rate>\\d*\\.\\d*)", RegexOptions.Compiled);
        /// <summary>
        /// Example: "usd120.5" to "EUR" is upper-cased and splits into USD and 120.5. With a rate
        /// of 0.9 it returns "EUR108.45". Null input returns null, and any input without a match or
        /// without a rate comes back as given.
        /// </summary>
        public string ConvertCurrency(string priceStr, string currencyToConvert)
        {
            if (priceStr == null)
            {
                return null;
            }
            Match match = PricePattern.Match(priceStr.ToUpper());
            if (!match.Success)
            {
                return priceStr;
            }

            string currency = match.Groups["currency"].Value;
            double value = 0;
            double.TryParse(match.Groups["value"].Value, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out value);

            double exchangeRate;
            if (!TryGetExchangeRate(currency, currencyToConvert, out exchangeRate))
            {
                return priceStr;
            }

            return currencyToConvert + (value * exchangeRate).ToString("0.00",
                       System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Built fresh on each call from AgencyInfoHelper; when no agency info exists yet, every
        /// field except ProviderCode is null.
        /// </summary>
        public IUserSettings GetUserSettings()
        {
            return new UserSettings
            {
                PccCode = AgencyInfoHelper.AgencyInfo?.AgentPcc,
                PccCityCode = AgencyInfoHelper.AgencyInfo?.AgentCityCode,
                PccCountryCode = AgencyInfoHelper.AgencyInfo?.AgentCountryCode,
                TravelAgentIata = AgencyInfoHelper.AgencyInfo?.AgencyNumber,
                ProviderCode = "1P"
            };
        }

        public Dictionary<ModifierType, object> GetBookingModifiers()
        {
            return BookingModifiers;
        }

        /// <summary>
        /// Falls back to an empty map when the parser returns null, so Brands is never null after
        /// the first load.
        /// </summary>
        private Dictionary<string, List<HotelBrandInfo>> GetBrands()
        {
            return WorldSpanHotelLoyaltyAssociatesParser.Parse(GetLoyaltyAssociates()) ?? new Dictionary<string, List<HotelBrandInfo>>();
        }

        private string GetLoyaltyAssociates()
        {
            return RunDirectCommand("HC-LOYALTY");
        }

        /// <summary>
        /// Serves a cached reply when allowed. On timeout it returns string.Empty, which is not
        /// cached. A reply equal to a sign-in response throws SignedOffException and is not cached.
        /// Any other reply is cached for one second when allowed, copied, and the shared field
        /// cleared before return.
        /// </summary>
        private string RunDirectCommand(string command, TimeSpan commandTimeout, bool useCommandCache)
        {
            lock (syncDirectCommand)
            {
                if (useCommandCache)
                {
                    // The check runs inside the lock, so a reply cached by a concurrent caller of
                    // the same command is seen here.
                    if (directCommandsCache.Get(command) is string cached)
                    {
                        return cached;
                    }
                }

                WsDirectCommandRequestMessage message = new WsDirectCommandRequestMessage
                {
                    Command = command
                };

                SendCommand(message);
                if (!resetEvent.WaitOne(commandTimeout))
                {
                    return string.Empty;
                }

                if (this.signInResponses.Contains(this.directResult.ToUpper()))
                {
                    throw new SignedOffException("YOU HAVE SIGNED OUT OR YOUR SESSION HAS EXPIRED. PLEASE RETURN TO SMARTPOINT TO SINE IN");
                }

                if (useCommandCache)
                {
                    directCommandsCache.Set(command, directResult, DateTimeOffset.Now.Add(directCommandsCacheExpiration));
                }

                var result = directResult;
                directResult = null;
                return result;
            }
        }

        /// <summary>
        /// Bypasses the cache so the host is actually asked. Only a signed-off reply gives false; a
        /// timeout returns an empty string without throwing, so it counts as accessible.
        /// </summary>
        public bool CheckProviderAccessibility()
        {
            try
            {
                RunDirectCommand("KGB", false);
                return true;
            }
            catch (SignedOffException)
            {
                return false;
            }
        }

        /// <summary>
        /// The target must be a key in CurrencyCountryMapping. Its mapped value goes into the host
        /// command, while the cache key uses the target code itself. A cached rate is reused while
        /// it is under one full day old, since TimeSpan.Days truncates.
        /// </summary>
        private bool TryGetExchangeRate(string currency, string currencyToConvert, out double exchangeRate)
        {
            if (!WorldspanCurrencyList.CurrencyCountryMapping.TryGetValue(currencyToConvert, out string ccy))
            {
                exchangeRate = 0;
                return false;
            }

            Tuple<DateTime, double> cachedRate;
            lock (exangeRatesCache)
            {
                if (exangeRatesCache.TryGetValue(new Tuple<string, string>(currency, currencyToConvert), out cachedRate))
                {
                    if ((DateTime.Now - cachedRate.Item1).Days < 1)
                    {
                        exchangeRate = cachedRate.Item2;
                        return true;
                    }
                }
            }

            // For example, USD to a target whose mapped value is X sends "4C@1/USD#X", and "EXCH
            // RATE 0.91" in the reply gives 0.91.
            string cmd = "4C@1/" + currency + "#" + ccy;
            string result = RunDirectCommand(cmd);

            // An empty reply from a timeout does not match, so no rate is returned and nothing is
            // cached.
            Match match = ExchRatePattern.Match(result);
            if (!match.Success)
            {
                exchangeRate = 0;
                return false;
            }

            double.TryParse(match.Groups["rate"].Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out exchangeRate);

            cachedRate = new Tuple<DateTime, double>(DateTime.Now, exchangeRate);
            lock (exangeRatesCache)
            {
                exangeRatesCache[new Tuple<string, string>(currency, currencyToConvert)] = cachedRate;
            }

            return true;
        }

        /// <summary>
        /// Clears any pending signal before sending, so the caller's WaitOne is not released by a
        /// Set left over from an earlier reply.
        /// </summary>
        private void SendCommand<T>(T command) where T : class
        {
            lock (syncSendCommand)
            {
                resetEvent.Reset();
                tcpMbus?.Notify(command);
            }
        }

        /// <summary>
        /// Returns the first brand entry whose chain code matches, taken from the first brand group
        /// containing such an entry; no match, or a group with an empty key, yields null.
        /// </summary>
        private HotelBrandInfo GetHotelBrandInfo(string vendorCode)
        {
            HotelBrandInfo hotelBrandInfoPartial = null;
            KeyValuePair<string, List<HotelBrandInfo>>? hotelBrand = Brands?.FirstOrDefault(x => x.Value.Exists(y => y.ChainCode == vendorCode));
            if (!string.IsNullOrEmpty(hotelBrand?.Key))
            {
                hotelBrandInfoPartial = hotelBrand?.Value.FirstOrDefault(x => x.ChainCode == vendorCode);
            }

            return hotelBrandInfoPartial;
        }

        /// <summary>
        /// These fields are written on the message bus's handler threads and read by the waiting
        /// request thread; volatile keeps each read current.
        /// </summary>
        private volatile Dictionary<string, List<HotelBrandInfo>> brands;
        private volatile BookingResult bookingResult;
        private volatile string directResult;
        private volatile string currentPcc;
        private volatile string currentAgentSignIn;
        private volatile string agencyCurrency;
        private volatile string agencyCityCode;
        /// <summary>
        /// Compared against whole replies, after upper-casing at most call sites, so only a reply
        /// that is exactly one of these values counts as a sign-in response.
        /// </summary>
        private readonly List<string> signInResponses = new List<string> { "SIGN IN", "SINE IN" };

        /// <summary>
        /// Releases only the direct-command memory cache.
        /// </summary>
        public void Dispose()
        {
            this.directCommandsCache?.Dispose();
        }
    }
}
