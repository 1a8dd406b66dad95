/*
 * Fetches hotel rates through the hads client and reshapes them into HotelInfo entries keyed by
 * hotel and currency. GetHotelRatesFast and GetHotelRates both delegate to GetHotelRatesInternal,
 * differing only in which client method is called, while GetMoreHotelRates fetches further rates
 * for a single hotel. Every failure except cancellation is logged, reported to Tracker and
 * rethrown as RatesProviderException. Whether the call succeeds or fails, the finally blocks fill
 * a HotelRatesBunchesLoadingEventTracking with the loaded rates and loading statistics and pass it
 * to statisticTrackingService; RateLoadProgressChanged is raised with 100 for fast and "more
 * rates" loads when the token is not cancelled.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Domain;
using Fenvato.Core.Events;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Interfaces.Clients;
using Fenvato.Core.Services;
using Fenvato.Core.Tracking;
using Fenvato.Core.Tracking.Events;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Hads;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.DataServices.Hub.Providers
{
    public class HadsProvider : IHotelRatesProvider
    {
        private readonly IStatisticTrackingService statisticTrackingService;
        private readonly ILoggingService loggingService;
        private readonly IHadsClient hadsClient;

        public HadsProvider(IHadsClient hadsClient, IStatisticTrackingService statisticTrackingService, ILoggingService loggingService)
        {
            this.hadsClient = hadsClient;
            this.statisticTrackingService = statisticTrackingService;
            this.loggingService = loggingService;
        }      

        /// <summary>
        /// Raised only through OnProgressChanged, and always with a value of 100; the non-fast
        /// GetHotelRates path never raises it.
        /// </summary>
        public event ProgressChangedEvent RateLoadProgressChanged;

        public ProviderType ProviderType => ProviderType.HotelAvailabilityDomainService;

       

        public async Task<IDictionary<IHotelIdentifier, HotelInfo>> GetHotelRatesFast(IEnumerable<IHotelIdentifier> hotels, ISearchParameters searchParameters,
            CancellationToken token)
        {
            loggingService.LogInfo();
            // Passing true selects GetHotelRatesFastAsync on the client and makes the call
            // eligible to raise progress.
            var result = await GetHotelRatesInternal(hotels, searchParameters, token, true);
            return result;
        }

        public async Task<IDictionary<IHotelIdentifier, HotelInfo>> GetHotelRates(IEnumerable<IHotelIdentifier> hotels, ISearchParameters searchParameters,
         CancellationToken token)
        {
            loggingService.LogInfo();
            var result = await GetHotelRatesInternal(hotels, searchParameters, token, false);
            return result;
        }

        public async Task<IDictionary<IHotelIdentifier, HotelInfo>> GetMoreHotelRates(IHotelIdentifier hotelIdentifier, 
            ISearchParameters searchParameters, List<RateReference> rateReferences, CancellationToken token)
        {
            loggingService.LogInfo();
            var loadingTracking = new HotelRatesBunchesLoadingEventTracking
            {
                SearchParameters = searchParameters,
                ProviderType = ProviderType
            };

            // Both are declared outside the try so the finally block can see them; rates stays
            // null whenever the client call throws.
            Exception exception = null;
            RateList rates = null;

            try
            {
                rates = await hadsClient.GetMoreHotelRatesAsync(hotelIdentifier, rateReferences, searchParameters, token);
            }
            catch (OperationCanceledException e)
            {
                loggingService.LogError(e);
                exception = e;
                // Cancellation is rethrown unwrapped and not sent to Tracker, but the finally
                // block still records the tracking event with its message.
                throw;
            }
            catch (UserMessageException ex)
            {
                loggingService.LogError(ex);
                exception = ex;
                Tracker.TrackError(ex);
                // Keeps the original message on the wrapper so it can still be shown to the user.
                throw new RatesProviderException(ex.Message, ex);
            }
            catch (HadsClientException ex)
            {
                loggingService.LogError(ex);
                exception = ex;
                Tracker.TrackError(ex);
                // A client failure caused by a timeout gets the fixed "Service Request Timeout"
                // message; any other client failure is wrapped as it is.
                if (ex.InnerException is TimeoutException)
                {
                    throw new RatesProviderException("Service Request Timeout", ex);
                }
                throw new RatesProviderException(ex);
            }
            catch (Exception ex)
            {
                loggingService.LogError(ex);
                exception = ex;
                Tracker.TrackError(ex);
                throw new RatesProviderException(ex);
            }
            finally
            {
                // The single entry maps the hotel to rates, which is null when the call failed.
                loadingTracking.RatesLoaded = new Dictionary<IHotelIdentifier, RateList>
                {
                    {hotelIdentifier, rates},
                };

                // Null both when rates is null and when the client returned a plain RateList
                // rather than a HotelMoreRatesLoadingResult.
                var ratesLoadingResult = rates as HotelMoreRatesLoadingResult;
                ProcessException(exception, out var exceptionDataKeyRatesLoadingStatistics,
                    out string[] exceptionMessages);
                // Statistics carried on the result take precedence over those attached to the
                // exception's Data.
                if (ratesLoadingResult != null)
                {
                    loadingTracking.RatesLoadingStatistics = ratesLoadingResult.RatesLoadingStatistics;
                }
                else if (exceptionDataKeyRatesLoadingStatistics != null)
                {
                    loadingTracking.RatesLoadingStatistics = exceptionDataKeyRatesLoadingStatistics;
                }

                statisticTrackingService.TrackEvent(loadingTracking, exceptionMessages);

                // Because this is in finally, progress 100 is also raised after a non-cancellation
                // failure.
                if (!token.IsCancellationRequested)
                {
                    OnProgressChanged(new ProgressChangedArgs(100));
                }
            }

            // The result is keyed by the requested currency; rates may be null here only if the
            // client returned null without throwing.
            return new Dictionary<IHotelIdentifier, HotelInfo>()
            {
                {
                    hotelIdentifier,  new HotelInfo
                    {
                        RatesByCurrency = new Dictionary<string, RateList>()
                        {
                            {
                                searchParameters.Currency, rates
                            }
                        }
                    }
                }
            };
        }

        protected virtual void OnProgressChanged(ProgressChangedArgs args)
        {
            RateLoadProgressChanged?.Invoke(this, args);
        }

        /// <summary>
        /// Turns an optional exception into tracking inputs: its message as a one-element array,
        /// plus any IDictionary&lt;string, long&gt; stored under the "RatesLoadingStatistics" key
        /// of exception.Data. Both outputs are null when exception is null, and the statistics are
        /// also null when that key is absent or holds another type.
        /// </summary>
        private static void ProcessException(Exception exception, out IDictionary<string, long> exceptionDataKeyRatesLoadingStatistics,
            out string[] exceptionMessages)
        {
            exceptionDataKeyRatesLoadingStatistics = null;
            if (exception != null)
            {
                exceptionMessages = new[] { exception.Message };
                exceptionDataKeyRatesLoadingStatistics = exception.Data["RatesLoadingStatistics"] as IDictionary<string, long>;
            }
            else
            {
                exceptionMessages = null;
            }
        }

        private async Task<IDictionary<IHotelIdentifier, HotelInfo>> GetHotelRatesInternal(IEnumerable<IHotelIdentifier> hotels, ISearchParameters searchParameters, CancellationToken token, bool isFastLoading)
        {
            loggingService.LogInfo();
            // Materialized once so the count and the later missing-hotel check use the same
            // sequence.
            var hotelsList = hotels.ToList();
            // Captured before any currency swap, so the returned rates stay keyed by the currency
            // the caller asked for even when the request uses the agency currency.
            var currency = searchParameters.Currency;
            var agencyCurrencyRequest = false;

            var loadingTracking = new HotelRatesBunchesLoadingEventTracking
            {
                SearchParameters = searchParameters,
                ProviderType = ProviderType,
                ProceedItemsAmount = hotelsList.Count,
                IsFastLoading = isFastLoading,
            };

            // When the default currency is in use and an agency currency is set, the request goes
            // out in the agency currency; the change is made on the copy from GetShallowCopy
            // rather than on the caller's object.
            if (searchParameters.IsDefaultCurrency && !string.IsNullOrEmpty(searchParameters.AgencyCurrency))
            {
                searchParameters = searchParameters.GetShallowCopy();
                searchParameters.Currency = searchParameters.AgencyCurrency;
                agencyCurrencyRequest = true;
            }

            Exception exception = null;
            Dictionary<IHotelIdentifier, RateList> rates = null;

            try
            {
                if (isFastLoading)
                {
                    rates = await hadsClient.GetHotelRatesFastAsync(hotelsList, searchParameters, token);
                }
                else
                {
                    rates = await hadsClient.GetHotelRatesAsync(hotelsList, searchParameters, token);
                }
            }
            catch (OperationCanceledException e)
            {
                loggingService.LogError(e);
                exception = e;
                throw;
            }
            catch (UserMessageException ex)
            {
                loggingService.LogError(ex);
                exception = ex;
                Tracker.TrackError(ex);
                throw new RatesProviderException(ex.Message, ex);
            }
            catch (HadsClientException ex)
            {
                loggingService.LogError(ex);
                exception = ex;
                Tracker.TrackError(ex);
                if (ex.InnerException is TimeoutException)
                {
                    throw new RatesProviderException("Service Request Timeout", ex);
                }
                throw new RatesProviderException(ex);
            }
            catch (Exception ex)
            {
                loggingService.LogError(ex);
                exception = ex;
                Tracker.TrackError(ex);
                throw new RatesProviderException(ex);
            }
            finally
            {
                // Copies the returned dictionary so that adding placeholders below does not alter
                // rates itself.
                loadingTracking.RatesLoaded = rates != null ? new Dictionary<IHotelIdentifier, RateList>(rates) : new Dictionary<IHotelIdentifier, RateList>();
                // Every requested hotel missing from the result gets an empty RateList(0), and all
                // of them do when rates is null; for example, requesting A, B and C with only A
                // returned records B and C as empty.
                hotelsList.Where(hotel => rates == null || !rates.Keys.Any(hotel.Equals)).ToList().ForEach((hotel) => { loadingTracking.RatesLoaded.Add(hotel, new RateList(0)); });

                ProcessException(exception, out var exceptionDataKeyRatesLoadingStatistics,
                    out string[] exceptionMessages);

                // Same precedence as in GetMoreHotelRates: result statistics first, then those
                // taken from exception data.
                if (rates is HotelsRatesLoadingResult ratesLoadingResult)
                {
                    loadingTracking.RatesLoadingStatistics = ratesLoadingResult.RatesLoadingStatistics;
                }
                else if (exceptionDataKeyRatesLoadingStatistics != null)
                {
                    loadingTracking.RatesLoadingStatistics = exceptionDataKeyRatesLoadingStatistics;
                }

                statisticTrackingService.TrackEvent(loadingTracking, exceptionMessages);

                // Unlike GetMoreHotelRates, progress is raised here only for fast loading.
                if (isFastLoading && !token.IsCancellationRequested)
                {
                    OnProgressChanged(new ProgressChangedArgs(100));
                }
            }
                      

            if (rates != null)
            {
                // For an agency-currency request, each rate's headline prices are replaced by its
                // "Default" entry from RatePrices; rates without that entry keep the values they
                // came with.
                if (agencyCurrencyRequest)
                {
                    foreach (var rate in rates)
                    {
                        foreach (var rateInfo in rate.Value)
                        {
                            if (rateInfo.RatePrices.TryGetValue("Default", out var defaultPrice))
                            {
                                rateInfo.Base = defaultPrice.Base;
                                rateInfo.Tax = defaultPrice.Tax;
                                rateInfo.Total = defaultPrice.Total;
                                rateInfo.DailyRate = defaultPrice.DailyRate;
                                // A new dictionary is built so the rate does not share the
                                // DailyRates instance with its "Default" price.
                                rateInfo.DailyRatePrices = new Dictionary<DailyRatePriceType, string>(defaultPrice.DailyRates);
                            }
                        }
                    }
                }

                // Reads from the possibly copied parameters; each rate's daily prices are switched
                // to the selling-price type.
                if (searchParameters.ShowAverageDailyRates)
                {
                    foreach (var rate in rates)
                    {
                        foreach (var rateInfo in rate.Value)
                        {
                            rateInfo.SwapDailyPriceType(DailyRatePriceType.SellingPrice);
                        }
                    }
                }
            }

            // Returns null when rates is null; otherwise one HotelInfo per hotel with its rates
            // under the original currency.
            return rates?.ToDictionary(rate => rate.Key, rate => new HotelInfo
            {
                RatesByCurrency = new Dictionary<string, RateList>()
                            {
                                {
                                    currency, rate.Value
                                }
                            }
            });
        }
    }
}
