using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Converters;

namespace Fenvato.TravelData.Factory.Elsavan
{
    /// <summary>
    /// Builds the booking file retrieval requests of the Elsavan host and reads its booking file
    /// answers into <see cref="BookingFile"/>.
    /// </summary>
    /// <remarks>
    /// A booking file answer holds a PNRBFRetrieve element: GenPNRInfo (RecLoc, FileAddr,
    /// OwningAgncyPCC, CurrentAgncyPCC, PriceDataExistInd, OrigBkLocn), one LNameInfo per surname
    /// group (LNameNum, NumPsgrs, NameType, LName), one FNameInfo per passenger (PsgrNum,
    /// AbsNameNum, FName), NameRmkInfo (LNameNum, PsgrNum, NameRmk), AirSeg (SegNum, Status, Dt,
    /// AirV, FltNum, BIC, StartAirp, EndAirp, StartTm, EndTm, DayChg, NumPsgrs), NonAirSeg, CarSeg
    /// (SegNum, Status, Vnd, Airp, LocnCat, LocnNum, StartDt, StartTm, EndDt, EndTm, Type, NumCars,
    /// RateCode, ConfNum), HtlSeg (the items of part 101's HotelSegment, its optional fields in
    /// the HtlSegOptFlds that follows it), PhoneInfo (PhoneFldNum, Pt, Type, Phone), the ticketing
    /// field TkArrangement (Type: the ticketing code T, TAU, TAW, TL..., Dt, Tm, PCC, Airp, AirV,
    /// Text), GenRmkInfo (GenRmkNum, GenlRmk), ProgramaticSSR, and with the items that part 101's
    /// classes read: OSI, NonProgramaticSSR, ItinRmk, SeatAssignment (SegNum, AbsNameNum and the
    /// seat), VndRmk and RevBook; then the form of payment. The filed fares
    /// (DocProdDisplayStoredQuote, with their forms of payment) follow it. Host messages come as
    /// ErrText/Text or TextMsg/Txt; a simultaneous changes warning as SimultaneousChgs/Text.
    /// </remarks>
    internal static class BookingFileRetrievalHelper
    {
        private const string RootName = "PNRBFManagement";

        /// <summary>
        /// A request for the booking file with the record locator (and optional file address), or
        /// for the current booking file when no record locator is given.
        /// </summary>
        internal static XmlNode CreateBookingFileRetrievalRequest(string recordLocator, string fileAddress, Gds gds, string version)
        {
            XmlNode request = GeneralHelper.CreateRootNode(RootName, version);
            XmlNode mods = request.AddNode("PNRBFRetrieveMods");
            if (string.IsNullOrEmpty(recordLocator))
            {
                mods.AddNode("CurrentPNR");
            }
            else
            {
                XmlNode address = mods.AddNode("PNRAddr");
                address.AddNode("FileAddr", fileAddress ?? string.Empty);
                address.AddNode("RecLoc", recordLocator.ToUpper(CultureInfo.InvariantCulture));
            }

            return request;
        }

        /// <summary>
        /// A request that ignores the current booking file and shows the next one of the queue.
        /// </summary>
        internal static XmlNode CreateBookingFileIgnore(string version)
        {
            XmlNode request = GeneralHelper.CreateRootNode(RootName, version);
            request.AddNode("IgnoreMods").AddNode("IgnoreNextInd", "Y");
            return request;
        }

        /// <summary>
        /// Reads a booking file answer. An answer without booking file data gives a booking file
        /// marked <see cref="BookingFile.BookingFileContainsNoData"/> that holds the host's
        /// messages as retrieval errors.
        /// </summary>
        internal static BookingFile ParseBookingFileResponse(XmlNode response, bool apolloMode)
        {
            // Every booking file has its ticketing field; Unknown where the answer gives none.
            var bookingFile = new BookingFile { TicketIssue = new BookingFileTicketIssue() };
            if (response == null)
            {
                bookingFile.BookingFileContainsNoData = true;
                return bookingFile;
            }

            foreach (XmlNode message in response.SelectNodes("//ErrText/Text | //TextMsg/Txt"))
            {
                if (!string.IsNullOrWhiteSpace(message.InnerText))
                {
                    bookingFile.RetrievalErrors.Add(message.InnerText.Trim());
                }
            }

            XmlNode simultaneous = response.SelectSingleNode("//SimultaneousChgs/Text");
            if (simultaneous != null)
            {
                bookingFile.SimultaneousUpdateText = simultaneous.InnerText.Trim();
            }

            XmlNode retrieve = response.SelectSingleNode("//PNRBFRetrieve");
            if (retrieve == null || !retrieve.HasChildNodes)
            {
                bookingFile.BookingFileContainsNoData = true;
                return bookingFile;
            }

            XmlNode general = retrieve.SelectSingleNode("GenPNRInfo");
            if (general != null)
            {
                bookingFile.RecordLocator = general.ToString("RecLoc");
                bookingFile.FileAddress = general.ToString("FileAddr");
                bookingFile.OwningAgencyPcc = general.ToString("OwningAgncyPCC");
                bookingFile.CurrentAgencyPcc = general.ToString("CurrentAgncyPCC");
                bookingFile.FareDataExistsInd = general.ToString("PriceDataExistInd") == "Y";
                bookingFile.OriginalBookingLocation = general.ToString("OrigBkLocn");
            }

            ParsePassengers(retrieve, bookingFile, apolloMode);
            ParseOtherSegments(retrieve, bookingFile);
            ParseCarSegments(retrieve, bookingFile);
            ParseHotelSegments(retrieve, bookingFile);
            ParseAirSegments(retrieve, bookingFile);
            ParsePhones(retrieve, bookingFile);
            ParseTicketing(retrieve.SelectSingleNode("TkArrangement"), bookingFile.TicketIssue);
            ParseRemarks(retrieve, bookingFile);
            ParseProgrammaticSsrs(retrieve, bookingFile);
            ParseSupplementarySections(retrieve, bookingFile);
            bookingFile.FormOfPayment = ParseFormsOfPayment(retrieve).FirstOrDefault();
            List<FormOfPayment> farePayments = ParseFormsOfPayment(response.SelectSingleNode("//DocProdDisplayStoredQuote"));
            foreach (AirFiledFareQuote filedFare in FaresHelper.SetFiledFareDetails(response))
            {
                filedFare.FormOfPayments = farePayments.AsReadOnly();
                // A quote names its segments and passengers by number: they are the booking's.
                filedFare.SegmentList.AddRange(bookingFile.SegmentList.Where(s => filedFare.SegmentNumbersList.Contains(s.SegmentNumber)));
                foreach (AirFiledFareSegment fareSegment in filedFare.Fares.SelectMany(f => f.SegmentInformation).Where(f => f.RelativeSegmentNumber > 0 && f.RelativeSegmentNumber <= filedFare.SegmentNumbersList.Count))
                {
                    fareSegment.SegmentNumber = filedFare.SegmentNumbersList[fareSegment.RelativeSegmentNumber - 1];
                }

                foreach (Person person in filedFare.Passengers.Concat(filedFare.Fares.SelectMany(f => f.Passengers)))
                {
                    Person named = bookingFile.PassengerList.FirstOrDefault(p => p.PassengerNumber == person.PassengerNumber);
                    if (named != null)
                    {
                        person.LastName = named.LastName;
                        person.FirstName = named.FirstName;
                    }
                }

                bookingFile.FiledFares.Add(filedFare);
            }

            bookingFile.BookingFileContainsNoData = string.IsNullOrEmpty(bookingFile.RecordLocator)
                && bookingFile.PassengerList.Count == 0 && bookingFile.SegmentList.Count == 0;
            return bookingFile;
        }

        private static void ParsePassengers(XmlNode retrieve, BookingFile bookingFile, bool apolloMode)
        {
            var lastNames = new Dictionary<int, XmlNode>();
            foreach (XmlNode lastNameNode in retrieve.SelectNodes("LNameInfo"))
            {
                lastNames[lastNameNode.ToInt("LNameNum")] = lastNameNode;
            }

            int lastNameNumber = 0;
            int firstNameNumber = 0;
            foreach (XmlNode firstNameNode in retrieve.SelectNodes("FNameInfo"))
            {
                // The first names follow the name group they belong to; PsgrNum counts within the
                // group and restarts at 1 with the next group.
                int passengerNumber = firstNameNode.ToInt("PsgrNum");
                if (passengerNumber <= firstNameNumber || lastNameNumber == 0)
                {
                    lastNameNumber++;
                }

                firstNameNumber = passengerNumber;
                XmlNode lastNameNode;
                lastNames.TryGetValue(lastNameNumber, out lastNameNode);

                var person = new Person
                {
                    LastNameNumber = lastNameNumber,
                    FirstNameNumber = passengerNumber,
                    PassengerNumber = firstNameNode.ToInt("AbsNameNum"),
                    LastName = lastNameNode == null ? string.Empty : lastNameNode.ToString("LName")
                };

                SplitFirstName(person, firstNameNode.ToString("FName"));
                if (lastNameNode != null && lastNameNode.ToInt("NumPsgrs") > 1 && lastNameNode.ToString("NameType") == "G")
                {
                    person.IsGroup = true;
                    person.NumberOfPassengers = lastNameNode.ToInt("NumPsgrs");
                }

                string nameType = lastNameNode == null ? string.Empty : lastNameNode.ToString("NameType");
                XmlNode remarkNode = retrieve.SelectNodes("NameRmkInfo").Cast<XmlNode>()
                    .FirstOrDefault(r => r.ToInt("LNameNum") == lastNameNumber && r.ToInt("PsgrNum") == passengerNumber);
                PassengerHelper.ParseFromRemarks(person, remarkNode == null ? null : remarkNode.ToString("NameRmk"), nameType);
                bookingFile.PassengerList.Add(person);
            }
        }

        /// <summary>
        /// The first name field holds the first name, then any middle name, then the title
        /// (MR, MRS...).
        /// </summary>
        private static void SplitFirstName(Person person, string firstNameField)
        {
            var parts = (firstNameField ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (parts.Count > 1 && person.StandardNamePrefixes.Contains(parts[parts.Count - 1]))
            {
                person.Prefix = parts[parts.Count - 1];
                parts.RemoveAt(parts.Count - 1);
            }

            person.FirstName = parts.Count > 0 ? parts[0] : string.Empty;
            person.MiddleName = parts.Count > 1 ? string.Join(" ", parts.Skip(1)) : null;
        }

        private static void ParseAirSegments(XmlNode retrieve, BookingFile bookingFile)
        {
            foreach (XmlNode segmentNode in retrieve.SelectNodes("AirSeg"))
            {
                var segment = new AirSegment
                {
                    SegmentNumber = segmentNode.ToInt("SegNum"),
                    Carrier = new AirVendor(segmentNode.ToString("AirV")),
                    FlightNumber = segmentNode.ToInt("FltNum"),
                    BookingClass = segmentNode.ToString("BIC"),
                    Origin = new IataLocation(segmentNode.ToString("StartAirp"), LocationType.Airport),
                    Destination = new IataLocation(segmentNode.ToString("EndAirp"), LocationType.Airport),
                    SegmentStatusCode = segmentNode.ToString("Status"),
                    NumberOfSeats = segmentNode.ToInt("NumPsgrs")
                };

                segment.StartDateTime = segmentNode.ToDateTime("Dt", "StartTm");
                segment.EndDateTime = segment.StartDateTime == DateTime.MinValue
                    ? DateTime.MinValue
                    : segmentNode.ToDateTime("Dt", "EndTm").AddDays(segmentNode.ToInt("DayChg"));
                bookingFile.SegmentList.Add(segment);
            }

            bookingFile.SegmentList.Sort((left, right) => left.SegmentNumber.CompareTo(right.SegmentNumber));
        }

        /// <summary>
        /// The passive segments (NonAirSeg: SegNum, Status, Type such as SVC, Vnd, Dt, StartPt,
        /// NumPersons, Text).
        /// </summary>
        private static void ParseOtherSegments(XmlNode retrieve, BookingFile bookingFile)
        {
            foreach (XmlNode segmentNode in retrieve.SelectNodes("NonAirSeg"))
            {
                bookingFile.SegmentList.Add(new OtherSegment
                {
                    SegmentNumber = segmentNode.ToInt("SegNum"),
                    SegmentStatusCode = segmentNode.ToString("Status"),
                    SegmentSubtype = segmentNode.ToString("Type"),
                    VendorCode = segmentNode.ToString("Vnd"),
                    StartDateTime = segmentNode.ToDate("Dt"),
                    StartLocation = new IataLocation(segmentNode.ToString("StartPt"), LocationType.AirportOrCityCityPreferred),
                    NumberOfPersons = segmentNode.ToInt("NumPersons"),
                    Description = segmentNode.ToString("Text")
                });
            }
        }

        /// <summary>
        /// The car segments (CarSeg): the pick-up and return date and time, the car type as the
        /// car sell writes it (Type), the pick-up location with its category and number as the
        /// car availability answer names them; each with the optional fields of the CarSegOptFlds
        /// that follows it, under the names the car sell writes them (OptFldIDAry/OptFldID: ID,
        /// Contents).
        /// </summary>
        private static void ParseCarSegments(XmlNode retrieve, BookingFile bookingFile)
        {
            foreach (XmlNode segmentNode in retrieve.SelectNodes("CarSeg"))
            {
                XmlNode optionalFields = segmentNode.NextSibling != null && segmentNode.NextSibling.Name == "CarSegOptFlds" ? segmentNode.NextSibling : null;
                bookingFile.SegmentList.Add(new CarRentalSegment(null)
                {
                    SegmentNumber = segmentNode.ToInt("SegNum"),
                    SegmentStatus = segmentNode.ToString("Status"),
                    Vendor = new CarRentalVendor(segmentNode.ToString("Vnd")),
                    Location = new IataLocation(segmentNode.ToString("Airp"), LocationType.AirportOrCityAirportPreferred),
                    LocationCategory = segmentNode.ToString("LocnCat").ConvertToCarLocation(),
                    LocationNumber = segmentNode.ToInt("LocnNum"),
                    StartDateTime = segmentNode.ToDate("StartDt").Add(segmentNode.ToTimeSpan("StartTm")),
                    EndDateTime = segmentNode.ToDate("EndDt").Add(segmentNode.ToTimeSpan("EndTm")),
                    CarType = new CarType(segmentNode.ToString("Type") ?? string.Empty),
                    SegmentNumberOfCars = segmentNode.ToInt("NumCars"),
                    RateCode = segmentNode.ToString("RateCode"),
                    ConfirmationNumber = segmentNode.ToString("ConfNum"),
                    OptionalData = (optionalFields == null ? Enumerable.Empty<XmlNode>() : optionalFields.SelectNodes("OptFldIDAry/OptFldID").Cast<XmlNode>())
                        .Select(f => new Keyword { Code = f.ToString("ID") ?? string.Empty, Description = f.ToString("Contents") ?? string.Empty }).ToList().AsReadOnly()
                });
            }
        }

        /// <summary>
        /// The hotel segments (HtlSeg, with the items part 101's HotelSegment reads: HtlV,
        /// HtlPropNum, PropName, Pt, StartDt, EndDt, NumNights, NumRooms, NumPersons, RateCode,
        /// RateAmt with RateDecPos, Currency, RateGuarInfo, ConfNum), each with the optional fields
        /// (FldAry/Fld: ID, Contents) of the HtlSegOptFlds that follows it.
        /// </summary>
        private static void ParseHotelSegments(XmlNode retrieve, BookingFile bookingFile)
        {
            foreach (XmlNode segmentNode in retrieve.SelectNodes("HtlSeg"))
            {
                XmlNode optionalFields = segmentNode.NextSibling != null && segmentNode.NextSibling.Name == "HtlSegOptFlds" ? segmentNode.NextSibling : null;
                bookingFile.SegmentList.Add(new HotelSegment
                {
                    SegmentNumber = segmentNode.ToInt("SegNum"),
                    StatusCode = segmentNode.ToString("Status"),
                    Vendor = new HotelVendor(segmentNode.ToString("HtlV")),
                    PropertyNumber = segmentNode.ToString("HtlPropNum"),
                    PropertyName = segmentNode.ToString("PropName"),
                    PropertyLocation = new IataLocation(segmentNode.ToString("Pt"), LocationType.AirportOrCityCityPreferred),
                    StartDateTime = segmentNode.ToDate("StartDt"),
                    EndDateTime = segmentNode.ToDate("EndDt"),
                    NumberOfNights = segmentNode.ToInt("NumNights"),
                    NumberOfRooms = segmentNode.ToInt("NumRooms"),
                    NumberOfPersons = segmentNode.ToInt("NumPersons"),
                    RateCode = segmentNode.ToString("RateCode"),
                    RateAmount = string.IsNullOrEmpty(segmentNode.ToString("RateAmt")) ? 0 : segmentNode.ToDouble("RateAmt", "RateDecPos"),
                    RateAmountDecimalPlaces = segmentNode.ToInt("RateDecPos"),
                    RateAmountCurrency = segmentNode.ToString("Currency"),
                    RateIsGuaranteed = segmentNode.ToBool("RateGuarInfo", "G"),
                    ConfirmationNumber = segmentNode.ToString("ConfNum"),
                    OptionalData = (optionalFields == null ? Enumerable.Empty<XmlNode>() : optionalFields.SelectNodes("FldAry/Fld").Cast<XmlNode>())
                        .Select(f => new Keyword { Code = f.ToString("ID") ?? string.Empty, Description = f.ToString("Contents") ?? string.Empty }).ToList().AsReadOnly()
                });
            }
        }

        /// <summary>
        /// The ticketing field: its code (T, TAU, TAW, TL... as the ticketing entries name them)
        /// gives the issuance type by the model's converter; the action date and time, the branch
        /// PCC, and for a ticketing time limit the airport and carrier.
        /// </summary>
        private static void ParseTicketing(XmlNode ticketingNode, BookingFileTicketIssue ticketIssue)
        {
            if (ticketingNode == null)
            {
                return;
            }

            string code = ticketingNode.ToString("Type");
            if (code != null && Enum.IsDefined(typeof(TicketingType), code))
            {
                ticketIssue.IssuanceType = TicketingTypeConverter.ToTicketIssuance(TicketingTypeConverter.ToTicketingType(code));
            }

            ticketIssue.TicketHaveBeenIssued = ticketIssue.IssuanceType == TicketIssuance.TicketAlreadyIssued;
            ticketIssue.Text = ticketingNode.ToString("Text");
            ticketIssue.BranchPcc = ticketingNode.ToString("PCC");
            ticketIssue.ActionDateTime = ticketingNode.ToDate("Dt").Add(ticketingNode.ToTimeSpan("Tm"));
            ticketIssue.ActionDateTimeIsDateOnly = string.IsNullOrEmpty(ticketingNode.ToString("Tm"));
            ticketIssue.TicketAtAirport = new IataLocation(ticketingNode.ToString("Airp") ?? string.Empty, LocationType.AirportOrCityAirportPreferred);
            if (!string.IsNullOrEmpty(ticketingNode.ToString("AirV")))
            {
                ticketIssue.TicketByCarrier = new AirVendor(ticketingNode.ToString("AirV"));
            }
        }

        /// <summary>
        /// The sections whose items part 101's classes read: OSI (GFAXNum, OSIV, OSIMsg),
        /// NonProgramaticSSR (GFAXNum, SSRCode, Vnd, Status, SSRText), ItinRmk (RmkNum, SegNum,
        /// RelatesToInd, Rmk), SeatAssignment (Locn, Status, AttribAry/Attrib, with the SegNum and
        /// AbsNameNum of its air segment and passenger), VndRmk (RmkNum, RmkType, vType, Vnd, Rmk)
        /// and RevBook (ItemNum, Dt, Tm, QNum, QCat, PCC, Text).
        /// </summary>
        private static void ParseSupplementarySections(XmlNode retrieve, BookingFile bookingFile)
        {
            foreach (XmlNode osiNode in retrieve.SelectNodes("OSI"))
            {
                string carrier = osiNode.ToString("OSIV");
                bookingFile.OtherSupplementaryInformationRemarks.Add(new BookingFileOtherSupplementaryInformation(string.IsNullOrEmpty(carrier) ? null : new AirVendor(carrier), osiNode.ToString("OSIMsg") ?? string.Empty)
                {
                    Number = osiNode.ToInt("GFAXNum")
                });
            }

            foreach (XmlNode ssrNode in retrieve.SelectNodes("NonProgramaticSSR"))
            {
                bookingFile.ManualSsrs.Add(new BookingFileManualSsr(ssrNode.ToString("SSRCode"), ssrNode.ToString("Status"), ssrNode.ToString("Vnd"), ssrNode.ToString("SSRText"))
                {
                    Number = ssrNode.ToInt("GFAXNum")
                });
            }

            foreach (XmlNode remarkNode in retrieve.SelectNodes("ItinRmk"))
            {
                int segmentNumber = remarkNode.ToInt("SegNum");
                bookingFile.ItineraryRemarks.Add(new BookingFileRemark(remarkNode.ToString("RelatesToInd"), remarkNode.ToString("Rmk"))
                {
                    Number = remarkNode.ToInt("RmkNum"),
                    SegmentNumber = segmentNumber,
                    RemarkType = segmentNumber == 0 ? RemarkType.Unassociate : RemarkType.Associate
                });
            }

            foreach (XmlNode seatNode in retrieve.SelectNodes("SeatAssignment"))
            {
                string location = seatNode.ToString("Locn") ?? string.Empty;
                string row = new string(location.TakeWhile(char.IsDigit).ToArray());
                bookingFile.SeatAllocations.Add(new SeatAllocation
                {
                    Segment = bookingFile.AirSegments.FirstOrDefault(s => s.SegmentNumber == seatNode.ToInt("SegNum")),
                    Passenger = bookingFile.PassengerList.FirstOrDefault(p => p.PassengerNumber == seatNode.ToInt("AbsNameNum")),
                    StatusCode = seatNode.ToString("Status"),
                    RowNumber = row.Length == 0 ? 0 : int.Parse(row, CultureInfo.InvariantCulture),
                    SeatCode = location.Substring(row.Length),
                    NonSmoking = seatNode.SelectNodes("AttribAry/Attrib").Cast<XmlNode>().Any(a => a.InnerText.Trim() == "N")
                });
            }

            foreach (XmlNode remarkNode in retrieve.SelectNodes("VndRmk"))
            {
                string vendorType = remarkNode.ToString("vType");
                bookingFile.VendorRemarks.Add(new BookingFileVendorRemark
                {
                    Number = remarkNode.ToInt("RmkNum"),
                    RemarkPrefix = remarkNode.ToString("RmkType"),
                    VendorType = vendorType == "A" ? VendorType.Air : vendorType == "H" ? VendorType.Hotel : vendorType == "C" ? VendorType.Car : vendorType == "L" ? VendorType.LeisureShopper : VendorType.Other,
                    VendorCode = remarkNode.ToString("Vnd"),
                    Remark = remarkNode.ToString("Rmk")
                });
            }

            foreach (XmlNode reviewNode in retrieve.SelectNodes("RevBook"))
            {
                bookingFile.Reminders.Add(new BookingFileReminder(reviewNode.ToDate("Dt").Add(reviewNode.ToTimeSpan("Tm")), reviewNode.ToInt("QNum"), reviewNode.ToString("QCat"), reviewNode.ToString("PCC"), reviewNode.ToString("Text"))
                {
                    Number = reviewNode.ToInt("ItemNum")
                });
            }
        }

        /// <summary>
        /// The programmatic SSRs (ProgramaticSSR: GFAXNum, SSRCode, Status, AirV, SegNum,
        /// AbsNameNum, Text), each with its air segment and passenger of the booking file.
        /// </summary>
        private static void ParseProgrammaticSsrs(XmlNode retrieve, BookingFile bookingFile)
        {
            foreach (XmlNode ssrNode in retrieve.SelectNodes("ProgramaticSSR"))
            {
                AirSegment segment = bookingFile.AirSegments.FirstOrDefault(s => s.SegmentNumber == ssrNode.ToInt("SegNum"));
                Person passenger = bookingFile.PassengerList.FirstOrDefault(p => p.PassengerNumber == ssrNode.ToInt("AbsNameNum"));
                bookingFile.ProgrammaticSsrs.Add(new BookingFileProgrammaticSsr(ssrNode.ToString("SSRCode"), ssrNode.ToString("Text"), segment, passenger)
                {
                    Number = ssrNode.ToInt("GFAXNum"),
                    StatusCode = ssrNode.ToString("Status"),
                    VendorCode = ssrNode.ToString("AirV")
                });
            }
        }

        /// <summary>
        /// The forms of payment under the node, as the host gives them in its ticket answers
        /// (CreditCardFOP, CheckFOP, OtherFOP).
        /// </summary>
        private static List<FormOfPayment> ParseFormsOfPayment(XmlNode node)
        {
            var payments = new List<FormOfPayment>();
            foreach (XmlNode fopNode in node == null ? Enumerable.Empty<XmlNode>() : node.SelectNodes("CreditCardFOP | CheckFOP | OtherFOP").Cast<XmlNode>())
            {
                payments.Add(fopNode.Name == "CreditCardFOP" ? GeneralHelper.ParseCreditCardFormOfPayment(fopNode)
                    : fopNode.Name == "CheckFOP" ? GeneralHelper.ParseCheckFormOfPayment(fopNode) : GeneralHelper.ParseOtherFormOfPayment(fopNode));
            }

            return payments;
        }

        private static void ParsePhones(XmlNode retrieve, BookingFile bookingFile)
        {
            foreach (XmlNode phoneNode in retrieve.SelectNodes("PhoneInfo"))
            {
                var phone = new BookingFilePhone
                {
                    Number = phoneNode.ToInt("PhoneFldNum"),
                    TypeCode = phoneNode.ToString("Type"),
                    PhoneNumber = phoneNode.ToString("Phone")
                };

                string city = phoneNode.ToString("Pt");
                if (!string.IsNullOrEmpty(city))
                {
                    phone.CityCode = new IataLocation(city, LocationType.AirportOrCityCityPreferred);
                }

                bookingFile.PhoneNumbers.Add(phone);
            }
        }

        private static void ParseRemarks(XmlNode retrieve, BookingFile bookingFile)
        {
            var remarks = new List<BookingFileRemark>();
            foreach (XmlNode remarkNode in retrieve.SelectNodes("GenRmkInfo"))
            {
                remarks.Add(new BookingFileRemark(remarkNode.ToString("GenlRmk")) { Number = remarkNode.ToInt("GenRmkNum"), RemarkType = RemarkType.General });
            }

            bookingFile.Remarks = remarks.AsReadOnly();
        }

        /// <summary>
        /// Reads the answer to a booking file search: the list of matching booking files, or, when
        /// the host went straight to the one match, that booking file.
        /// </summary>
        internal static BookingFileSearchResultCollection ParseBookingFileSearchResponse(XmlNode response, Gds host, bool apolloMode)
        {
            var results = new List<BookingFileSearchResult>();
            var errors = new List<string>();
            BookingFile bookingFile = null;
            if (response != null)
            {
                foreach (XmlNode itemNode in response.SelectNodes("//PNRBFSearch/SearchItem"))
                {
                    results.Add(new BookingFileSearchResult
                    {
                        Host = host,
                        RecordLocator = itemNode.ToString("RecLoc"),
                        FileAddress = itemNode.ToString("FileAddr"),
                        PassengerName = itemNode.ToString("Name"),
                        NumberOfSeats = itemNode.ToInt("NumPsgrs"),
                        FirstSegmentDate = itemNode.ToDate("Dt"),
                        Cities = itemNode.ToString("Cities"),
                        Canceled = itemNode.ToString("CxlInd") == "Y"
                    });
                }

                foreach (XmlNode message in response.SelectNodes("//ErrText/Text | //TextMsg/Txt"))
                {
                    errors.Add(message.InnerText.Trim());
                }

                if (results.Count == 0 && response.SelectSingleNode("//PNRBFRetrieve") != null)
                {
                    bookingFile = ParseBookingFileResponse(response, apolloMode);
                }
            }

            return new BookingFileSearchResultCollection(results)
            {
                BookingFile = bookingFile,
                Errors = errors.AsReadOnly()
            };
        }
    }
}
