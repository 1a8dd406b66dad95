/*
 * Builds the XML Details element sent to a reporting service for a low-cost booking, in an air
 * form and a rail form. Both forms write Status and OnHoldDate, a SegAry with one Seg per segment,
 * and a PassengerAry of Passenger entries. The rail form also writes PaymentType, FulfillmentType,
 * a TicketLink per segment and a Mail per passenger. Air passengers come from the booking file's
 * filed fares, chosen by number, and each carries its fare's amounts. Rail passengers come from
 * the booking file's passenger list, and all of them carry the same given total. The only state is
 * a fixed number format, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.TravelData.ContentBroker.Models.Rail;
using Fenvato.TravelData.ContentBroker.Properties;

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    public class ReportingServicesHelper
    {
        /// <summary>
        /// Every amount is formatted with en-US and user overrides turned off, so the decimal
        /// separator stays '.' whatever the machine or user settings say.
        /// </summary>
        private NumberFormatInfo UsaNumberFormat = new CultureInfo("en-US", false).NumberFormat;

        /// <summary>
        /// Create the object to send to the Reporting Service
        /// </summary>
        /// <param name="segments">List Segments to send</param>
        public XElement CreateReportingLowCostBookingRequest(BookingFile currentBf, List<AirSegment> segments, List<int> faresCreated, string status, string onHoldDate)
        {
            // SetElementValue drops the element when the value is null, so a null status or
            // on-hold date leaves no Status or OnHoldDate element, while an empty string writes an
            // empty one.
            var details = new XElement("Details");
            details.SetElementValue("Status", status);
            details.SetElementValue("OnHoldDate", onHoldDate);

            var segmentAry = new XElement("SegAry");
            // With null segments, SegAry is still added, just empty, so the reader always finds
            // it.
            if (segments != null)
            {
                segments.ForEach(segment =>
                {
                    var seg = new XElement("Seg");
                    seg.SetElementValue("AirV", segment.Carrier.Code);
                    // Each DateTime is split in two: the date goes to StartDt or EndDt, and the
                    // time of day goes to StartTm or EndTm through a separate format extension.
                    seg.SetElementValue("StartDt", segment.StartDateTime.ToElsavanFormat());
                    seg.SetElementValue("EndDt", segment.EndDateTime.ToElsavanFormat());
                    seg.SetElementValue("StartPt", segment.Origin.Code);
                    seg.SetElementValue("EndPt", segment.Destination.Code);
                    seg.SetElementValue("StartTm", segment.StartDateTime.ToElsavanTimeFormat());
                    seg.SetElementValue("EndTm", segment.EndDateTime.ToElsavanTimeFormat());
                    seg.SetElementValue("Class", segment.BookingClass);
                    seg.SetElementValue("FlightNum", segment.FlightNumber);
                    segmentAry.Add(seg);
                });
            }
            details.Add(segmentAry);

            var passengerAry = new XElement("PassengerAry");
            // Null and empty are handled differently: a null faresCreated yields a PassengerAry
            // holding one empty Passenger, while a list that matches no filed fare yields an empty
            // PassengerAry.
            if (faresCreated != null)
            {
                // Only filed fares whose Number is listed in faresCreated are read, and currentBf
                // must be non-null on this path. Each passenger of each qualifying fare gets its
                // own Passenger element carrying the whole fare's amounts. For example, a fare
                // with two passengers and a total of 200 writes a TotalAmt formatted from 200
                // twice, instead of splitting it.
                foreach (var filedFare in currentBf.FiledFares.Where(filedF => faresCreated.Contains(filedF.Number)))
                {
                    // A fare is reported when it is manual or when the first additional passenger
                    // entry has guarantee code "N". FirstOrDefault returns null on an empty list,
                    // so a non-manual fare with no such entry is not reported.
                    filedFare.Fares.Where(f => f.FareIsManual || filedFare.AdditionalPassengerInformation.FirstOrDefault()?.FareGuaranteeCode == "N")
                                   .ToList().ForEach(fare =>
                                   {
                                       foreach (var person in fare.Passengers)
                                       {
                                           var passenger = new XElement("Passenger");
                                           passenger.SetElementValue("PTC", fare.PassengerType.ToSimpleFormat());
                                           passenger.SetElementValue("PICPsgrs", person.PassengerNumber);
                                           passenger.SetElementValue("BaseFareAmt", string.Format(UsaNumberFormat, NonLocalizableResources.AMOUNTS_FORMAT, fare.BaseAmount));
                                           passenger.SetElementValue("TaxAmt", string.Format(UsaNumberFormat, NonLocalizableResources.AMOUNTS_FORMAT, fare.TaxAmount));
                                           passenger.SetElementValue("TotalAmt", string.Format(UsaNumberFormat, NonLocalizableResources.AMOUNTS_FORMAT, fare.TotalAmount));
                                           // The equivalent-amount currency is used when it is
                                           // non-null; only a null value, not an empty string,
                                           // falls back to TotalAmountCurrency.
                                           passenger.SetElementValue("Currency", fare.EquivalentAmountCurrency ?? fare.TotalAmountCurrency);
                                           passenger.SetElementValue("FirstName", person.FirstName);
                                           passenger.SetElementValue("LastName", person.LastName);
                                           passenger.SetElementValue("DOB", person.DateOfBirth);
                                           passengerAry.Add(passenger);
                                       }
                                   });
                }
            }
            else
            {
                passengerAry.Add(new XElement("Passenger"));
            }
            details.Add(passengerAry);

            return details;
        }

        /// <summary>
        /// Returns the payment type code of the first payment detail, or an empty string when the
        /// model, its fulfillment or the detail list is null, or the list is empty. The empty
        /// string still writes an empty PaymentType element, but a first detail with a null code
        /// makes SetElementValue leave the element out.
        /// </summary>
        private string GetPaymentType(RemarksInformationModel remarkInformationModel)
        {
            if (remarkInformationModel != null && remarkInformationModel.Fulfillment != null && remarkInformationModel.Fulfillment.PaymentDetails != null && remarkInformationModel.Fulfillment.PaymentDetails.Any())
            {
                return remarkInformationModel.Fulfillment.PaymentDetails.FirstOrDefault()?.PaymentTypeCode;
            }
            else
            {
                return string.Empty;
            }
        }

        public XElement CreateReportingLowCostBookingRequestRAIL(BookingFile currentBf, List<RailSegmentModel> segments, string status, double totalPrice, string currency, string onHoldDate, RemarksInformationModel remarkInformationModel, string mail)
        {
            var details = new XElement("Details");
            details.SetElementValue("Status", status);
            details.SetElementValue("OnHoldDate", onHoldDate);
            details.SetElementValue("PaymentType", GetPaymentType(remarkInformationModel));
            // FulfillmentType is written only when a fulfillment exists; otherwise no element is
            // created.
            if (remarkInformationModel != null && remarkInformationModel.Fulfillment != null)
            {
                details.SetElementValue("FulfillmentType", remarkInformationModel.Fulfillment.Type);
            }

            var segmentAry = new XElement("SegAry");
            if (segments != null)
            {
                segments.ForEach(segment =>
                {
                    // Blank or missing station names are replaced by fixed placeholder texts, so
                    // StartPt and EndPt are never empty; unlike the air form, names are written
                    // instead of codes.
                    var departure = segment.Origin != null && !string.IsNullOrWhiteSpace(segment.Origin.Name) ? segment.Origin.Name : "DEPARTURE STATION";
                    var destination = segment.Destination != null && !string.IsNullOrWhiteSpace(segment.Destination.Name) ? segment.Destination.Name : "ARRIVAL STATION";

                    var seg = new XElement("Seg");
                    // For rail, AirV holds the marketing company Id and FlightNum holds the train
                    // number, reusing the air element names.
                    seg.SetElementValue("AirV", segment.MarketingCompany.Id);
                    seg.SetElementValue("StartDt", segment.Departure.ToElsavanFormat());
                    seg.SetElementValue("EndDt", segment.Arrival.ToElsavanFormat());
                    seg.SetElementValue("StartPt", departure);
                    seg.SetElementValue("EndPt", destination);
                    seg.SetElementValue("StartTm", segment.Departure.ToElsavanTimeFormat());
                    seg.SetElementValue("EndTm", segment.Arrival.ToElsavanTimeFormat());
                    // ClassCodes must not be null. An empty list gives an empty Class element;
                    // otherwise the first code is used.
                    seg.SetElementValue("Class", segment.ClassCodes.Any() ? segment.ClassCodes.FirstOrDefault()?.Code : string.Empty);
                    seg.SetElementValue("FlightNum", segment.TrainNumber);
                    // The link is looked up with the same formatted departure date and departure
                    // and arrival times written into StartDt, StartTm and EndTm, plus the train
                    // number as text, so the lookup key matches what this Seg reports.
                    seg.SetElementValue("TicketLink", remarkInformationModel.GetTicketLinkBySegment(segment.Departure.ToElsavanFormat(), segment.Departure.ToElsavanTimeFormat(), segment.Arrival.ToElsavanTimeFormat(), segment.TrainNumber.ToString()));
                    segmentAry.Add(seg);
                });
            }
            details.Add(segmentAry);
            details.Add(CreateReportingLowCostBookingRequestPersonRAIL(currentBf, totalPrice, currency, mail));

            return details;
        }

        /// <summary>
        /// Builds one Passenger per booking-file passenger, and all of them share totalPrice as
        /// both BaseFareAmt and TotalAmt. For example, totalPrice 120.5 with three passengers gives
        /// three entries, each formatted from 120.5 rather than 40.17. Currency and mail are copied
        /// unchanged to every entry.
        /// </summary>
        private XElement CreateReportingLowCostBookingRequestPersonRAIL(BookingFile currentBf, double totalPrice, string currency, string mail)
        {
            var passengerAry = new XElement("PassengerAry");
            currentBf.Passengers.ToList().ForEach(p =>
            {
                var passenger = new XElement("Passenger");
                passenger.SetElementValue("PTC", p.PassengerType.ToSimpleFormat());
                passenger.SetElementValue("PICPsgrs", p.PassengerNumber);
                passenger.SetElementValue("BaseFareAmt", string.Format(UsaNumberFormat, NonLocalizableResources.AMOUNTS_FORMAT, totalPrice));
                // TaxAmt is written as a literal text, not passed through the amount format.
                passenger.SetElementValue("TaxAmt", "0.00");
                passenger.SetElementValue("TotalAmt", string.Format(UsaNumberFormat, NonLocalizableResources.AMOUNTS_FORMAT, totalPrice));
                passenger.SetElementValue("Currency", currency);
                passenger.SetElementValue("Mail", mail);
                passenger.SetElementValue("FirstName", p.FirstName);
                passenger.SetElementValue("LastName", p.LastName);
                passenger.SetElementValue("DOB", p.DateOfBirth);
                passengerAry.Add(passenger);
            });

            return passengerAry;
        }
    }
}
