using System;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData.Search
{
    /// <summary>
    /// A fare display search: the city pair and dates, the carriers and passenger types, and the
    /// display and fare type options of the request, on top of the private fare and pricing
    /// criteria of <see cref="AirfareSearchCriteria"/>.
    /// </summary>
    public class AirfareSearch : AirfareSearchCriteria
    {
        public AirfareSearch()
        {
            Carriers = new Collection<AirVendor>();
            PassengerTypeCodes = new Collection<string>();
            BookingClassCodes = new Collection<string>();
            FareSearchTypeIndicators = new Collection<string>();
            SecuRateIndicators = new Collection<string>();
            UltimateFareSearchIndicators = new Collection<UltimateFareSearchInformation>();
            OutboundDate = DateTime.MinValue;
            InboundDate = DateTime.MinValue;
            TicketDate = DateTime.MinValue;
        }

        #region City pair and dates

        public IataLocation Origin { get; set; }

        public IataLocation Destination { get; set; }

        /// <summary>Departure date; <see cref="DateTime.MinValue"/> when not given.</summary>
        public DateTime OutboundDate { get; set; }

        /// <summary>Return date; <see cref="DateTime.MinValue"/> when not given.</summary>
        public DateTime InboundDate { get; set; }

        /// <summary>Ticketing date; <see cref="DateTime.MinValue"/> when not given.</summary>
        public DateTime TicketDate { get; set; }

        /// <summary>The agency's city, whose local date the host uses.</summary>
        public IataLocation CurrentAgencyCity { get; set; }

        #endregion

        #region Carriers, passengers and classes

        public Collection<AirVendor> Carriers { get; private set; }

        public Collection<string> PassengerTypeCodes { get; private set; }

        public string FareBasis { get; set; }

        public string BookingClass { get; set; }

        public Collection<string> BookingClassCodes { get; private set; }

        public string CabinClassIndicator { get; set; }

        public string GlobalIndicatorSearch { get; set; }

        public PrivateFareCriteria PrivateFareCriteria2 { get; set; }

        public PrivateFareCriteria PrivateFareCriteria3 { get; set; }

        #endregion

        #region Fare types

        public bool OneWayFaresOnly { get; set; }

        public bool ReturnFaresOnly { get; set; }

        public bool RoundTheWorldSearch { get; set; }

        public bool CircleTripSearch { get; set; }

        public bool HalfRoundtripSearch { get; set; }

        public Collection<string> FareSearchTypeIndicators { get; private set; }

        public Collection<string> SecuRateIndicators { get; private set; }

        public Collection<UltimateFareSearchInformation> UltimateFareSearchIndicators { get; private set; }

        #endregion

        #region Display options

        /// <summary>True when the host is to check the fares against the city pair and date.</summary>
        public bool ValidateSearch { get; set; }

        public bool DisplayInNucs { get; set; }

        public bool DisplayInLocal { get; set; }

        public bool LongDisplay { get; set; }

        public bool BaseFaresOnly { get; set; }

        public bool HighLowDisplay { get; set; }

        public bool IncEstTax { get; set; }

        public bool IncludeTaxes { get; set; }

        public bool IncludeSurcharge { get; set; }

        public Currency SellCurrency { get; set; }

        #endregion

        /// <summary>
        /// Checks that the search can be sent: it needs an origin, and a return date cannot come
        /// before the departure date.
        /// </summary>
        public void ValidateSearchParameters()
        {
            if (Origin == null)
            {
                throw new InvalidOperationException("A fare search needs an origin.");
            }

            if (OutboundDate != DateTime.MinValue && InboundDate != DateTime.MinValue && InboundDate < OutboundDate)
            {
                throw new InvalidOperationException("The return date of a fare search cannot come before its departure date.");
            }
        }
    }
}
