/*
 * DemoHelper serves fixed sample data in place of a live host: traveller statistics, a booking
 * history with two entries, and the segments for those two bookings. RetrieveBookingHistories
 * wraps the private GetBookingHistory list in the main view model. RetrievePNRSegments picks its
 * segments by record locator and builds car and hotel entries through CreateCarSegment and
 * CreateHotelSegment. The record locators in the history are the same two that RetrievePNRSegments
 * handles, so choosing a history entry gives its segments. Every public method sets its error
 * message to empty, and RecordLocator is the only request field read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.RecentTripGateway.Models.BookingHistory;
using Fenvato.RecentTripGateway.Models.TravellerStatistics;
using Fenvato.RecentTripGateway.ViewModels;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

using System.Globalization;

namespace Fenvato.RecentTripProvider.Demo.Helpers
{
    /// <summary>
    /// Helper class for the demo provider module
    /// </summary>
    public static class DemoHelper
    {
        /// <summary>
        /// Get the traveller statistics
        /// </summary>
        /// <param name="travellerStatisticsRequest">Request to send Traveller Statistics to host</param>
        /// <param name="errorMessage">error message string</param>
        /// <returns>The traveller statistics view model</returns>
        public static TravellerStatisticsViewModel GetTravellerStatistics(TravellerStatisticsRequestModel travellerStatisticsRequest, out string errorMessage)
        {
            // Data for Travellers Statistics
            List<Country> countriesList = new List<Country> { new Country("GB"), new Country("AU"), new Country("NZ") };
            // Each code is passed unchanged to its vendor or country constructor. These lists go
            // straight into the "used" properties below.
            List<AirVendor> airSupplierList = new List<AirVendor> { new AirVendor("QF"), new AirVendor("TT") };
            List<HotelVendor> hotelSupplierList = new List<HotelVendor> { new HotelVendor("HI"), new HotelVendor("RT"), new HotelVendor("SI") };
            List<CarRentalVendor> carSupplierList = new List<CarRentalVendor> { new CarRentalVendor("ZI") };
            List<string> bookingClassList = new List<string> { "J", "Y", "F" };

            TravellerStatisticsViewModel viewModel = new TravellerStatisticsViewModel();
            viewModel.BookingsMade = 3;
            viewModel.AverageItineraryChanges = 1;
            // The cast to double avoids integer division, which would give 0. Here 2/3 = 0.6667,
            // times 100 = 66.67, which rounds to 67.
            viewModel.BookingsTicketedPercentage = (int)Math.Round((2 / (double)3) * 100);
            // Likewise 1/3 * 100 = 33.33 rounds to 33, so the ticketed and cancelled figures add
            // up to 100.
            viewModel.BookingsCancelledPercentage = (int)Math.Round((1 / (double)3) * 100);
            viewModel.AdvancePurchaseAverageDays = 16;
            viewModel.CountriesVisited = countriesList;
            viewModel.AirSuppliersUsed = airSupplierList;
            viewModel.HotelChainsUsed = hotelSupplierList;
            viewModel.CarSuppliersUsed = carSupplierList;
            // A new list is built from bookingClassList, while the other lists are assigned as
            // they are.
            viewModel.BookingClassesUsed = new List<string>(bookingClassList);
            // This uses the current culture, so the month abbreviation follows the user's locale.
            // The booking history dates use the invariant culture instead.
            viewModel.StartDateStatisticsRange = DateTime.Now.ToString("dd MMM yyyy");
            errorMessage = string.Empty;

            return viewModel;
        }

        /// <summary>
        /// Supplier Station Summary for the History Trips
        /// </summary>
        /// <param name="recentTripRequest">Booking History Request model</param>
        /// <returns>Return main view model</returns>
        public static RecentTripsMainViewModel RetrieveBookingHistories(BookingHistoryRequestModel recentTripRequest)
        {
            // GetBookingHistory always sets this to empty, and the value is discarded. The request
            // is passed on but not read.
            string errorMessage;
            return new RecentTripsMainViewModel(GetBookingHistory(recentTripRequest, out errorMessage));
        }
        
        /// <summary>
        /// Supplier Station Summary for the Trip PNR Segements
        /// </summary>
        /// <param name="pnrSegmentsRequest">PNR Segments Request model</param>
        /// <param name="errorMessage">error message string</param>
        /// <returns>ObservableCollection of BaseSegmentModel</returns>
        public static ObservableCollection<BaseSegmentModel> RetrievePNRSegments(BasePNRSegmentsRequestModel pnrSegmentsRequest, out string errorMessage)
        {
            // An empty collection is returned for any record locator other than the two matched
            // below. A null request throws at the first comparison.
            ObservableCollection<BaseSegmentModel> segmentModelCollection = new ObservableCollection<BaseSegmentModel>();

            // String == is an ordinal, case-sensitive match, so a lowercase locator falls through
            // to the empty result.
            if (pnrSegmentsRequest.RecordLocator == "L2M9P0")
            {
                ObservableCollection<BaseSegmentModel> segmentModelCollection1 = new ObservableCollection<BaseSegmentModel>();

                // Segment numbers run 1 to 3 across flight, hotel and flight. The hotel gets
                // number 2 through the segmentNumber argument of CreateHotelSegment.
                segmentModelCollection1.Add(new AirSegmentModel(new AirSegment(new AirVendor("TT"), 353, new IataLocation("BNE", LocationType.City), new IataLocation("SYD", LocationType.AirportCityNotSpecified), "J", new DateTime(2015, 2, 10, 6, 25, 00), new DateTime(2015, 2, 10, 9, 0, 00)) { SegmentNumber = 1, NumberOfSeats = 1}));
                segmentModelCollection1.Add(CreateHotelSegment(new DateTime(2015, 2, 10), new DateTime(2015, 2, 15), "SYD", "SI", "58047", "753951456", "199.00", "AUD", 2, 4, "SHERATON ON THE PARK"));
                // The arrival time falls on the next calendar day after departure.
                segmentModelCollection1.Add(new AirSegmentModel(new AirSegment(new AirVendor("TT"), 369, new IataLocation("SYD", LocationType.City), new IataLocation("BNE", LocationType.AirportCityNotSpecified), "J", new DateTime(2015, 2, 15, 12, 15, 00), new DateTime(2015, 2, 16, 2, 5, 00)) { SegmentNumber = 3, NumberOfSeats = 1 }));

                segmentModelCollection = segmentModelCollection1;
            }
            else if (pnrSegmentsRequest.RecordLocator == "M3V8E1")
            {
                ObservableCollection<BaseSegmentModel> segmentModelCollection1 = new ObservableCollection<BaseSegmentModel>();

                // Three connecting flights carry segment numbers 1 to 3. The car and hotel below
                // continue with 4 and 5.
                segmentModelCollection1.Add(new AirSegmentModel(new AirSegment(new AirVendor("QF"), 102, new IataLocation("LON", LocationType.City), new IataLocation("MEL", LocationType.AirportCityNotSpecified), "J", new DateTime(2015, 4, 11, 13, 30, 00), new DateTime(2015, 4, 11, 21, 55, 00)) { SegmentNumber = 1, NumberOfSeats = 1 }));
                segmentModelCollection1.Add(new AirSegmentModel(new AirSegment(new AirVendor("QF"), 151, new IataLocation("MEL", LocationType.City), new IataLocation("AKL", LocationType.AirportCityNotSpecified), "J", new DateTime(2015, 4, 11, 23, 35, 00), new DateTime(2015, 4, 12, 5, 15, 00)) { SegmentNumber = 2, NumberOfSeats = 1 }));
                segmentModelCollection1.Add(new AirSegmentModel(new AirSegment(new AirVendor("QF"), 498, new IataLocation("AKL", LocationType.City), new IataLocation("ZQN", LocationType.AirportCityNotSpecified), "J", new DateTime(2015, 4, 12, 7, 0, 0), new DateTime(2015, 4, 12, 8, 55, 00)) { SegmentNumber = 3, NumberOfSeats = 1 }));
                // Pick-up at 09:30 on the day the last flight lands at 08:55, with return three
                // days later at the same time. The arguments follow CreateCarSegment's order: rate
                // code, then supplier code, yield number, confirmation, currency and amount.
                segmentModelCollection1.Add(CreateCarSegment(new DateTime(2015, 4, 12, 9, 30, 00), new DateTime(2015, 4, 15, 9, 30, 00), 4, "ZQN", "ZQNT01", "DYTK", "EP", "3328", "1023225207", "NZD", "81.97"));
                segmentModelCollection1.Add(CreateHotelSegment(new DateTime(2015, 4, 12), new DateTime(2015, 4, 15), "ZQN", "RT", "26026", "125937069", "179.00", "NZD", 5, 3, "NOVOTEL QUEENSTOWN LAKESIDE"));

                segmentModelCollection = segmentModelCollection1;
            }

            // Set on every path, including when no locator matched.
            errorMessage = string.Empty;
            return segmentModelCollection;
        }

        #region Private Methods

        /// <summary>
        /// Creates the dummy booking history
        /// </summary>
        /// <param name="recentTripRequest">BookingHistory Request model</param>
        /// <param name="errorMessage">Error message that signifies the processing</param>
        /// <returns>A list of pnr details satisfying the booking history request</returns>
        private static ObservableCollection<BaseBookingHistoryModel> GetBookingHistory(BookingHistoryRequestModel recentTripRequest, out string errorMessage)
        {
            // Each string lists codes separated by commas. The first two go into the first
            // booking, the last two into the second.
            string cities = "BNE,SYD";
            string secondTripCities = "LHR,MEL,AKL,ZQN";
            string firstTripCountries = "AU";
            string sydCountries = "GB,AU,NZ";

            // Both entries have today as their creation date, with travel two and four days later.
            // Dates are written as dd/MM/yyyy in the invariant culture. The record locators match
            // the ones RetrievePNRSegments handles, and an empty PNRCancelled marks neither
            // booking as cancelled.
            ObservableCollection<BaseBookingHistoryModel> bookingHistoryModelCollection = new ObservableCollection<BaseBookingHistoryModel>
            {
                new BaseBookingHistoryModel() { ActivityRef = "A1", DestinationCities = cities, DestinationCountries = firstTripCountries, LastActAgentID = "LA1", PNRCancelled = "", PNRCreationDate = DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), PNRTicketed = "T1", RecordLocator = "L2M9P0", TransactionAgent = "TA1", TravelDate = DateTime.Today.AddDays(2).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) },
                new BaseBookingHistoryModel() { ActivityRef = "A2", DestinationCities = secondTripCities, DestinationCountries = sydCountries, LastActAgentID = "LA2", PNRCancelled = "", PNRCreationDate = DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), PNRTicketed = "T2", RecordLocator = "M3V8E1", TransactionAgent = "TA2", TravelDate = DateTime.Today.AddDays(4).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) }
            };

            errorMessage = string.Empty;
            return bookingHistoryModelCollection;
        }

        /// <summary>
        /// Utility method to generate CarSegmentModel objects to add to the Demo Provider's host response
        /// </summary>
        /// <param name="startDateTime">Start date</param>
        /// <param name="endDateTime">End date </param>
        /// <param name="segmentNumber">Segment Number of the segment</param>
        /// <param name="location">String value of airport code for vendor location</param>
        /// <param name="supplierAddress">Supplier address</param>
        /// <param name="rateCode">Rate code</param>
        /// <param name="supplierCode">Supplier code</param>
        /// <param name="yieldManagementNumber">Supplier yield management number</param>
        /// <param name="confirmationNumber">Confimation number</param>
        /// <param name="currencyCode">Rate currency code</param>
        /// <param name="rateAmount">Rate amount</param>
        /// <returns>A populated CarSegmentModel object</returns>
        private static CarSegmentModel CreateCarSegment(DateTime startDateTime, DateTime endDateTime, int segmentNumber, string location, string supplierAddress, string rateCode, string supplierCode, string yieldManagementNumber, string confirmationNumber, string currencyCode, string rateAmount)
        {
            // Every generated car segment is marked as having a guaranteed rate.
            bool isRteGuaranteed = true;
            // The communication factory comes from the current control's connection, so this call
            // depends on a current control with a connection being set up.
            CarRentalSegment carSegment = new CarRentalSegment(UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory);
            carSegment.SegmentNumber = segmentNumber;
            carSegment.ActualPickUpLocation = new IataLocation(location, LocationType.AirportCityNotSpecified);
            carSegment.Address = supplierAddress;
            carSegment.RateCode = rateCode;
            carSegment.RateType = CarRateType.Daily;
            carSegment.Vendor = new CarRentalVendor(supplierCode);
            carSegment.YieldManagementCode = yieldManagementNumber;
            carSegment.ConfirmationNumber = confirmationNumber;
            carSegment.Currency = new Currency(currencyCode);
            carSegment.StartDateTime = startDateTime;
            carSegment.EndDateTime = endDateTime;
            carSegment.SegmentNumberOfCars = 1;

            // A null or empty amount leaves BaseRateAmount at whatever the segment defaults to,
            // without parsing.
            if (!string.IsNullOrEmpty(rateAmount))
            {
                NumberFormatInfo invariantInfo = NumberFormatInfo.InvariantInfo;
                // Parsing with the invariant culture reads "81.97" as 81.97 even where the user's
                // culture uses a comma as the decimal separator.
                double rAmount = Convert.ToDouble(rateAmount, invariantInfo);
                carSegment.BaseRateAmount = rAmount;
            }

            carSegment.RateIsGuaranteed = isRteGuaranteed; // is Guaranteed

            // Car segments take status "S"; hotel segments set the same code through StatusCode.
            carSegment.SegmentStatus = "S";

            return new CarSegmentModel(carSegment);
        }

        /// <summary>
        /// Utility method to generate HotelSegmentModel objects to add to the Demo Provider's host response
        /// </summary>
        /// <param name="startDate">Start date.<see cref="DateTime"/></param>
        /// <param name="endDate">End date.<see cref="DateTime"/></param>
        /// <param name="iataLocation">String for the Hotel location</param>
        /// <param name="hotelVendor">Hotel supplier code</param>
        /// <param name="propertyNumber">Hotel property number</param>
        /// <param name="confirmationNumber">Confimation number</param>
        /// <param name="rateAmount">Rate amount</param>
        /// <param name="rateCurrency">Rate currency code</param>
        /// <param name="segmentNumber">Segment number of the segment</param>
        /// <param name="numberOfNights">Number of nights for the segment</param>
        /// <param name="propertyDescription">Hotel property name</param>
        /// <returns>Populated HotelSegmentModel class w/ corresponding data</returns>
        private static HotelSegmentModel CreateHotelSegment(DateTime startDate, DateTime endDate, string iataLocation, string hotelVendor, string propertyNumber, string confirmationNumber, string rateAmount, string rateCurrency, int segmentNumber, int numberOfNights, string propertyDescription)
        {
            // Every generated hotel segment is marked as having a guaranteed rate.
            bool isRteGuaranteed = true;

            NumberFormatInfo invariantInfo = NumberFormatInfo.InvariantInfo;
            // Unlike the car helper, this parses without a guard. A null amount becomes 0, while
            // an empty or non-numeric string throws FormatException.
            double rAmount = Convert.ToDouble(rateAmount, invariantInfo);

            // Booking hotel search object
            HotelSegment hotelSegment = new HotelSegment();

            hotelSegment.SegmentNumber = segmentNumber;
            hotelSegment.StatusCode = "S";
            hotelSegment.PropertyLocation = new IataLocation(iataLocation, LocationType.City);
            hotelSegment.StartDateTime = startDate;
            hotelSegment.EndDateTime = endDate;
            // The night count is stored as the caller gives it; it is not computed from startDate
            // and endDate.
            hotelSegment.NumberOfNights = numberOfNights;
            hotelSegment.Vendor = new HotelVendor(hotelVendor);
            hotelSegment.PropertyNumber = propertyNumber;
            hotelSegment.PropertyName = propertyDescription;
            hotelSegment.ConfirmationNumber = confirmationNumber;
            hotelSegment.RateIsGuaranteed = isRteGuaranteed;
            hotelSegment.RateAmount = rAmount;
            hotelSegment.RateAmountCurrency = rateCurrency;
            // Each generated hotel segment books exactly one room.
            hotelSegment.NumberOfRooms = 1;

            return new HotelSegmentModel(hotelSegment);
        }

        #endregion
    }
}
