/*
 * Turns a BookingFile into observable collections of display models for binding: hotel segments,
 * passengers, filed fares and remarks. Passenger first names carry a trailing title code, which is
 * split off using the Titles table filled in the constructor. FormatName then lays out a name
 * through bracketed placeholders. Dates use SettingsHelper.DateFormat.
 */
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;
using Fenvato.TravelData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    public class PNRHelper
    {
        /// <summary>
        /// Maps title codes to spoken forms. Only the keys are read, by ExtractName, to recognise a
        /// title suffix.
        /// </summary>
        public Dictionary<string, string> Titles;

        public PNRHelper()
        {
            SetTitles();
        }

        public void SetTitles()
        {
            var t = new Dictionary<string, string>()
            {
                {"MR","Mister"},
                {"MRS","Missus"},
                {"MS","Ms"},
                {"MSTR","Master"},
                {"CAPT","Captain"},
                {"DR","Doctor"},
                {"HON","Honorable"},
                {"LADY","Lady"},
                {"LORD","Lord"},
                {"PROF","Professor"},
                {"REV","Reverend"},
                {"SIR","Sir"},
                {"MISS","Miss"}
            };
            Titles = t;          
        }

        /// <summary>
        /// Price is built with two currency decimals. Vendor reads "Name - (Code)" and Location
        /// reads "City, Country".
        /// </summary>
        public ObservableCollection<Model.HotelSegment> GetHotelSegments(BookingFile bf)
        {
            var temp = bf.HotelSegments.Select(hotelSegment => new Model.HotelSegment
            {
                HotelName = hotelSegment.PropertyName,
                CheckinDate = hotelSegment.StartDateTime.ToString(SettingsHelper.DateFormat),
                CheckOutDate = hotelSegment.EndDateTime.ToString(SettingsHelper.DateFormat),
                ConfirmationNumber = hotelSegment.ConfirmationNumber,
                Nights = hotelSegment.NumberOfNights,
                Pax = hotelSegment.NumberOfPersons,
                Rooms = hotelSegment.NumberOfRooms,
                RateCode = hotelSegment.RateCode,
                Price = new Common.Money
                {
                    Amount = (decimal) hotelSegment.RateAmount,
                    Currency = new Currency(hotelSegment.RateAmountCurrency, 2)
                },
                RateGuranteed = hotelSegment.RateIsGuaranteed ? "Yes" : "No",
                Status = new SegmentStatus(hotelSegment.StatusCode).Name,
                Vendor = $"{hotelSegment.Vendor.Name} - ({hotelSegment.Vendor.Code})",
                Location = $"{hotelSegment.PropertyLocation.CityName}, {hotelSegment.PropertyLocation.CountryName}"
            }).ToList();
            
            return new ObservableCollection<Model.HotelSegment>(temp);
        }

        public ObservableCollection<Name> GetPassengers(BookingFile bf)
        {
            var names = new List<Name>();
            // Each passenger keeps booking order, with the title split off by ExtractName.
            foreach (Person person in bf.Passengers)
            {
                Name passenger = ExtractName(person.LastName, person.FirstName);
                names.Add(passenger);
            }
            return new ObservableCollection<Name>(names);
        }

        /// <summary>
        /// Only the first fare of each filed fare supplies guarantee, total, passengers and
        /// ticketing date. Segment numbers 1, 2 and 3 become "1-2-3". A guaranteed fare shows "G",
        /// otherwise an empty string.
        /// </summary>
        public ObservableCollection<Fare> GetFiledFares(BookingFile bf)
        {
            var temp = bf.FiledFares.Select(ff => new Fare
            {
                Segments = string.Join("-", ff.SegmentNumbers),
                Gurantee = ff.Fares.First().FareIsGuaranteed ? "G" : "",
                TotalFare = $"{ff.Fares.First().TotalAmountCurrency} {ff.Fares.First().TotalAmount.ToString("N2")}",
                Passengers = GetPax(ff.Fares.First().Passengers),
                TicketingDate = ff.Fares.First().LastDateToTicket
            }).ToList();
            return new ObservableCollection<Fare>(temp);
        }

        /// <summary>
        /// Remarks are collected in a fixed order: notepad, then itinerary, then invoice. An
        /// itinerary remark with a segment number gets that number as its SegmentId and the
        /// associated category. One without a segment number gets an empty SegmentId and
        /// "Unassociated".
        /// </summary>
        public ObservableCollection<Remark> GetRemarks(BookingFile bf)
        {
            var remarkList = new List<Remark>();
            if (bf.Remarks.Any())
            {
                remarkList.AddRange(bf.Remarks.Select(remark => new Remark()
                {
                    Text = remark.Text,
                    Category = "Notepad"
                }));
            }
            if (bf.ItineraryRemarks.Any())
            {
                remarkList.AddRange(bf.ItineraryRemarks.Select(remark => new Remark()
                {
                    Text = remark.Text,
                    SegmentId = !remark.SegmentNumber.HasValue ? "" : remark.SegmentNumber.ToString(),
                    Category = !remark.SegmentNumber.HasValue ? "Unassociated" : "Aassociated"
                }));
            }
            if (bf.InvoiceRemarks.Any())
            {
                remarkList.AddRange(bf.InvoiceRemarks.Select(remark => new Remark()
                {
                    Text = remark.Text,
                    Category = "Invoice Remark"
                }));
            }
            return new ObservableCollection<Remark>(remarkList);
        }

        /// <summary>
        /// The title is matched as a suffix of the first name, so "JOHNMR" yields Title "MR" and
        /// FirstName "JOHN". A first name with no matching suffix is kept whole and Title stays
        /// unset.
        /// </summary>
        public Name ExtractName(string lastName, string firstName)
        {
            var name = new Name() {FirstName = firstName, LastName = lastName};
            foreach (var title in Titles.Keys)
            {
                if (firstName.EndsWith(title))
                {
                    name.Title = title;
                    name.FirstName = name.FirstName.Substring(0, name.FirstName.Length - title.Length);
                }
            }
            return name;
        }

        /// <summary>
        /// With format "[LNM]/[FNM] [TTL]" and name LAST, FIRST, MR, the result is "LAST/FIRST MR".
        /// A null Title removes the [TTL] placeholder, because String.Replace treats a null
        /// replacement as empty.
        /// </summary>
        public String FormatName(Name name, string format)
        {
            var temp = format.Replace("[LNM]", name.LastName);
            temp = temp.Replace("[FNM]", name.FirstName);
            temp = temp.Replace("[TTL]", name.Title);
            return temp;
        }

        /// <summary>
        /// Numbers passengers from 1 and joins them with commas, for example "P1 LAST/FIRST,P2
        /// LAST/FIRST". The final Substring removes the trailing comma.
        /// </summary>
        private string GetPax(ReadOnlyCollection<Person> passengers)
        {
            var sb = new StringBuilder();
            var paxIndex = 1;
            foreach(var pax in passengers)
            {
               sb.AppendFormat("P{0} {1}/{2},",paxIndex, pax.LastName, pax.FirstName);
                paxIndex++;
            }
            return sb.ToString().Substring(0, sb.ToString().Length - 1);
        }
    }

}
