namespace Fenvato.Smartpoint.Enterprise
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;

    /// <summary>
    /// Shopping work of the enterprise helpers (ApolloShoppingHelper): files a manual fare again on the host.
    /// </summary>
    public class ShoppingHelper
    {
        /// <summary>
        /// Files the given manual fare again as a new stored fare, for its passengers, on the given
        /// segments (the segments take the place of the fare's own segments, in their order).
        /// </summary>
        /// <param name="currentFactory">The factory of the current host session.</param>
        /// <param name="manualFare">The manual filed fare to file again.</param>
        /// <param name="segments">The segments the fare is filed on.</param>
        /// <param name="errorMessage">The host's error texts when the fare could not be filed.</param>
        /// <returns><c>true</c> when the host filed the fare.</returns>
        public bool ReCreateManualFare(ElsavanFactory currentFactory, AirFiledFareQuote manualFare, List<AirSegment> segments, out string errorMessage)
        {
            errorMessage = string.Empty;
            var manipulation = new AirFareManipulation
            {
                FareNumber = 0,
                PlantingCarrier = manualFare.PlatingCarrier != null ? manualFare.PlatingCarrier.Code : string.Empty,
                TourCode = manualFare.TourCode,
                TicketDesignator = manualFare.TicketDesignator,
                Endorsement1 = manualFare.EndorsementLine1,
                Endorsement2 = manualFare.EndorsementLine2,
                Endorsement3 = manualFare.EndorsementLine3,
                CommissionValue = manualFare.CommissionValue,
                CommissionPercentageSpecified = manualFare.CommissionIsPercent
            };

            foreach (var filedFare in manualFare.Fares)
            {
                manipulation.FareConstructText = filedFare.FareConstruction;
                var fare = new Airfare
                {
                    BaseAmount = filedFare.BaseAmount,
                    BaseAmountCurrency = filedFare.BaseAmountCurrency,
                    BaseAmountDecimalPlaces = filedFare.BaseAmountDecimalPlaces,
                    TotalAmount = filedFare.TotalAmount,
                    TotalAmountCurrency = filedFare.TotalAmountCurrency,
                    TotalAmountDecimalPlaces = filedFare.TotalAmountDecimalPlaces,
                    EquivalentAmount = filedFare.EquivalentAmount,
                    EquivalentAmountCurrency = filedFare.EquivalentAmountCurrency,
                    EquivalentAmountDecimalPlaces = filedFare.EquivalentAmountDecimalPlaces,
                    TotalTaxAmount = filedFare.TaxAmount,
                    TotalTaxAmountCurrency = filedFare.TaxCurrency,
                    Taxes = filedFare.Taxes,
                    FareConstruction = filedFare.FareConstruction,
                    PlatingCarrier = manipulation.PlantingCarrier,
                    TourCode = manualFare.TourCode,
                    SegmentInformationList = MapSegments(filedFare.SegmentInformation.ToList(), segments)
                };
                manipulation.AddFare(fare);
                filedFare.Passengers.ToList().ForEach(manipulation.AddPassenger);
            }

            var firstFare = manipulation.FareList != null ? manipulation.FareList.FirstOrDefault() : null;
            if (firstFare != null)
            {
                firstFare.SegmentInformationList.ForEach(manipulation.AddSegmentRelatedInfo);
            }

            var response = currentFactory.CreateManualFare(manipulation);
            if (!response.Successful || response.ErrorMessages.Any())
            {
                errorMessage = string.Join(Environment.NewLine, response.ErrorMessages);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The fare's segment information moved onto the new segments: the n-th new segment takes
        /// the n-th segment information of the fare (fare basis, validity, baggage), with its own
        /// segment number.
        /// </summary>
        private static List<AirFiledFareSegment> MapSegments(List<AirFiledFareSegment> fareSegments, List<AirSegment> segments)
        {
            var mapped = new List<AirFiledFareSegment>();
            for (var i = 0; i < segments.Count; i++)
            {
                var source = i < fareSegments.Count ? fareSegments[i] : null;
                mapped.Add(new AirFiledFareSegment
                {
                    SegmentNumber = segments[i].SegmentNumber,
                    RelativeSegmentNumber = i + 1,
                    FareBasis = source != null ? source.FareBasis : null,
                    NetFareBasis = source != null ? source.NetFareBasis : null,
                    TicketDesignator = source != null ? source.TicketDesignator : null,
                    BaggageAllowance = source != null ? source.BaggageAllowance : null,
                    NotValidBeforeDate = source != null ? source.NotValidBeforeDate : null,
                    NotValidAfterDate = source != null ? source.NotValidAfterDate : null,
                    StopOver = source != null ? source.StopOver : null
                });
            }

            return mapped;
        }
    }
}
