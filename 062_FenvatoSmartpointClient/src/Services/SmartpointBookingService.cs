namespace Fenvato.SmartpointClient.Services
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using Core.Domain;
    using Core.Domain.Booking;
    using Core.Interfaces;
    using Core.Interfaces.Models;
    using Core.Services;
    using Core.Services.Interfaces;
    using Core.Settings.Interfaces;
    using Core.Tracking;
    using Factories.Interfaces;
    using Helpers.Interfaces;
    using TravelData;
    using static Fenvato.Tracking.Telemetry;

    /// <summary>
    ///     Provides services for booking properties through the Smartpoint automation interface.
    /// </summary>
    public class SmartpointBookingService : ISmartpointBookingService
    {
        #region Constants and Fields

        /// <summary>
        /// Refresh calls slower than this many milliseconds make every later refresh wait longer
        /// before it starts.
        /// </summary>
        private const int RefreshMaxDelay = 2000;

        /// <summary>
        /// Step added to the refresh delay after each slow refresh. Nothing lowers it again, so the
        /// delay only grows for the life of this instance; after four slow refreshes it is 250 + 4
        /// × 75 = 550 ms.
        /// </summary>
        private const int AdaptiveDelayStepMs = 75;

        /// <summary>
        /// Fixed text returned to the caller when the desktop reports a concurrent transaction, in
        /// place of the exception message.
        /// </summary>
        private const string TransactionInProgressMessage = "ANOTHER TRANSACTION ALREADY IN PROGRESS. PLEASE TRY AGAIN.";

        /// <summary>
        ///     Represents the booking command compiler.
        /// </summary>
        private readonly IBookingCommandCompiler bookingCommandCompiler;

        /// <summary>
        ///     Represents the conversion factory.
        /// </summary>
        private readonly IConversionFactory conversionFactory;

        /// <summary>
        ///     Provides logging services.
        /// </summary>
        private readonly ILoggingService loggingService;

        /// <summary>
        ///     Represents the settings manager.
        /// </summary>
        private readonly ISettingsManager settingsManager;

        /// <summary>
        ///     Represents the desktop factory.
        /// </summary>
        private readonly IDesktopFactory desktopFactory;

        /// <summary>
        ///     Represents the references provider.
        /// </summary>
        private readonly IReferencesProvider referencesProvider;

        /// <summary>
        ///     Helps in executing SmartPoint actions
        /// </summary>
        private readonly ISmartpointBookingHelper smartpointBookingHelper;

        /// <summary>
        ///     Represents the live optimizer for the delay before refreshing the booking file.
        /// </summary>
        private int refreshDelayMs = 250;
        #endregion

        /// <summary>
        ///     Initializes a new instance of the <see cref="SmartpointBookingService" /> class.
        /// </summary>
        /// <param name="bookingCommandCompiler">
        /// Represents the booking command compiler.
        /// </param>
        /// <param name="conversionFactory">
        /// Represents the conversion factory.
        /// </param>
        /// <param name="loggingService">
        /// Represents the logging service.
        /// </param>
        /// <param name="settingsManager">
        /// Represents the settings manager.
        /// </param>
        /// <param name="desktopFactory">
        /// Represents the desktop factory.
        /// </param>
        /// <param name="referencesProvider">
        /// Represents the references provider.
        /// </param>
        /// <param name="smartpointBookingHelper">
        /// Represents the booking helper.
        /// </param>
        public SmartpointBookingService(
            IBookingCommandCompiler bookingCommandCompiler,
            IConversionFactory conversionFactory,
            ILoggingService loggingService,
            ISettingsManager settingsManager,
            IDesktopFactory desktopFactory,
            IReferencesProvider referencesProvider,
            ISmartpointBookingHelper smartpointBookingHelper)
        {
            this.bookingCommandCompiler = bookingCommandCompiler;
            this.conversionFactory = conversionFactory;
            this.loggingService = loggingService;
            this.settingsManager = settingsManager;
            this.desktopFactory = desktopFactory;
            this.referencesProvider = referencesProvider;
            this.smartpointBookingHelper = smartpointBookingHelper;
        }

        /// <summary>
        ///     Books the specified property.
        /// </summary>
        /// <param name="bookingInfo">
        ///     Represents the booking details for which booking should be done.
        /// </param>
        /// <returns>
        ///     Returns the booking result which represents whether booking was successful or the corresponding error message.
        /// </returns>
        public IBookingResult BookProperty(IBookingInfo bookingInfo)
        {
            this.loggingService.LogInfo();

            var bookingStartTime = DateTimeOffset.Now;

            var bookingEntry = this.bookingCommandCompiler.CompileBookingCommand(bookingInfo);

            var bookingpar = new HotelBookingParameters { SegmentNumber = bookingInfo.Segment };

            var hotelsegment = new HotelRoom();

            try
            {
                // Fills bookingpar and hotelsegment from the compiled entry; the store location,
                // payment instruction and discount steps below only adjust what this call left in
                // them.
                this.conversionFactory.PopulateHotelObjectsForSell(bookingEntry, bookingpar, hotelsegment);

                // Set Hotel Fax Number if situable
                if (bookingInfo.Modifiers?.TryGetValue(ModifierType.ConfermaStoreLocation, out var temp) ?? false)
                {
                    // The modifier value may be of another type; the cast then yields null and the
                    // null-conditional check below skips the copy.
                    var storeLocation = temp as ConfermaDetails;
                    // A fax number already set by the conversion is kept; the store location only
                    // fills a blank one.
                    if (bookingpar.ConfermaPaymentType != null &&
                        string.IsNullOrWhiteSpace(bookingpar.ConfermaPaymentType.HotelFaxNumber))
                    {
                        if (!string.IsNullOrWhiteSpace(storeLocation?.HotelFaxNumber))
                        {
                            bookingpar.ConfermaPaymentType.HotelFaxNumber = storeLocation.HotelFaxNumber;
                        }
                    }
                }

                if (bookingInfo.Modifiers?.TryGetValue(ModifierType.ConfermaPaymentMethodInstructions, out temp) ?? false)
                {
                    var paymentMethodInstructions = temp as ConfermaDetails;
                    // Instructions are replaced only when the modifier has at least one entry and
                    // the current list exists and differs. A null current list makes the
                    // comparison null, not false, so nothing is copied into it.
                    if (bookingpar.ConfermaPaymentType != null && paymentMethodInstructions != null &&
                        (paymentMethodInstructions.PaymentInstructions?.Any() ?? false) &&
                        bookingpar.ConfermaPaymentType.PaymentInstructions?.SequenceEqual(paymentMethodInstructions.PaymentInstructions) == false)
                    {
                        bookingpar.ConfermaPaymentType.PaymentInstructions.Clear();
                        bookingpar.ConfermaPaymentType.PaymentInstructions.AddRange(paymentMethodInstructions.PaymentInstructions);
                    }

                    // The rate code is forced to the requested one only when payment instructions
                    // were supplied, whether or not the instruction list was replaced.
                    if (hotelsegment.RateCode != bookingInfo.RateCode)
                    {
                        hotelsegment.RateCode = bookingInfo.RateCode;
                    }
                }

                // Corporate discount code
                var crCode = bookingInfo.CorporateDiscountNumber;
                var vendorCode = hotelsegment.HotelProperty?.Vendor?.Code;
                // The corporate discount number is added only when the vendor is known, none was
                // set by the conversion, the request carries one and at least one brand is
                // configured as requiring it.
                if (!string.IsNullOrWhiteSpace(vendorCode) &&
                    string.IsNullOrWhiteSpace(bookingpar.CorporateDiscountNumber) &&
                    !string.IsNullOrWhiteSpace(crCode) &&
                    this.settingsManager.GeneralApplicationSettings.BrandsRequireCorporateDiscountWhenRacSet.Any())
                {
                    // Maps the chain code to its brand across every brand group; the first match
                    // wins. When no brand lists the chain, the vendor code itself is looked up
                    // below.
                    var brandCode = this.referencesProvider?.Brands.SelectMany(p => p.Value).FirstOrDefault(b => b.ChainCode == vendorCode)?.BrandCode;
                    if (string.IsNullOrWhiteSpace(brandCode))
                    {
                        brandCode = vendorCode;
                    }

                    // The lookup upper-cases the brand code, so the configured list must hold
                    // upper-case codes to match.
                    if (!string.IsNullOrEmpty(brandCode) &&
                        this.settingsManager.GeneralApplicationSettings.BrandsRequireCorporateDiscountWhenRacSet
                            .Contains(brandCode.ToUpperInvariant()))
                    {
                        bookingpar.CorporateDiscountNumber = crCode;
                    }
                }

                // A segment number of zero, negative or null books without a segment number.
                var bookHotelResponse = bookingpar.SegmentNumber is > 0
                    ? this.desktopFactory.BookHotelSegment(hotelsegment, bookingpar, bookingpar.SegmentNumber.Value)
                    : this.desktopFactory.BookHotelSegment(hotelsegment, bookingpar);

                return this.ProcessBookingResponse(bookHotelResponse, bookingEntry, bookingInfo, bookingStartTime);
            }
            catch (TransactionInProgressException exc)
            {
                this.loggingService.LogError(exc);
                return new BookingResult
                {
                    IsSuccess = false,
                    ErrorMessage = TransactionInProgressMessage
                };
            }
            catch (Exception exc)
            {
                this.loggingService.LogError(exc);
                return new BookingResult
                {
                    IsSuccess = false,
                    ErrorMessage = exc.Message
                };
            }
        }

        /// <summary>
        ///     Refreshes the booking file displayed on the terminal screen.
        /// </summary>
        public void RefreshBookingFile()
        {
            this.loggingService.LogInfo();

            // Action to actually execute
            var refreshAction = new Action(
                () =>
                {
                    // Measure how long the refresh takes
                    try
                    {
                        // The measured time covers only the refresh call, not the delay before it.
                        var sw = Stopwatch.StartNew();

                        this.smartpointBookingHelper.RefreshCurrentBookingFileInSmartpoint();

                        sw.Stop();
                        // Only a completed refresh that runs over the limit raises the delay; a
                        // refresh that throws never adjusts it.
                        if (sw.ElapsedMilliseconds > RefreshMaxDelay)
                        {
                            this.refreshDelayMs += AdaptiveDelayStepMs;
                        }
                    }
                    catch (TransactionInProgressException exc)
                    {
                        this.loggingService.LogError(exc);
                    }
                });

            // Track dependency including delay
            Tracker.TrackDependency(
                TrackingDependencyTypes.IO.ToString(),
                "Smartpoint SDK: Delay Booking File Refreshing",
                () =>
                {
                    // Blocks the calling thread for the current adaptive delay before the refresh
                    // is queued.
                    Thread.Sleep(this.refreshDelayMs);
                });

            // Runs the refresh through the helper's Smartpoint thread call rather than on the
            // calling thread.
            this.smartpointBookingHelper.ExecuteInSmartpointThread(refreshAction);
        }

        /// <summary>
        ///     Processes the smartpoint's booking response and returns a booking result based on the response.
        /// </summary>
        /// <param name="response">
        ///     Represents the smartpoint booking response.
        /// </param>
        /// <param name="bookingEntry">
        ///     Represents the booking entry.
        /// </param>
        /// <param name="bookingInfo">
        ///     Represents the booking details.
        /// </param>
        /// <param name="bookingStartTime">
        ///     Represents the booking start time.
        /// </param>
        /// <returns>
        ///     Returns booking result.
        /// </returns>
        private BookingResult ProcessBookingResponse(
            BookingFileResponse response,
            string bookingEntry,
            IBookingInfo bookingInfo,
            DateTimeOffset bookingStartTime)
        {
            this.loggingService.LogInfo();

            BookingResult bookingResult;
            if (response.Successful)
            {
                bookingResult = new BookingResult
                {
                    IsSuccess = true,
                    SuccessMessage = string.Join(Environment.NewLine, response.InformationMessages)
                };

                // Prevents Exception if Thread was Destroyed
                this.smartpointBookingHelper.ExecuteInSmartpointThread(() =>
                {
                    this.smartpointBookingHelper.RefreshCurrentBookingFileInSmartpoint();
                    this.smartpointBookingHelper.AddMessageInTerminal(bookingResult.SuccessMessage);
                });
            }
            else
            {
                bookingResult = new BookingResult
                {
                    IsSuccess = false,
                    ErrorMessage = string.Join(Environment.NewLine, response.ErrorMessages.Union(response.InformationMessages))
                };
            }

            bookingResult.BookingEntry = bookingEntry;

            // Elapsed time from the start of BookProperty, including compilation, conversion and
            // the post-booking refresh.
            bookingResult.BookingTime = DateTimeOffset.Now.Subtract(bookingStartTime);

            return bookingResult;
        }
    }
}
