/*
 * Parses hotel sell, passive sell and modify entries with regular expressions and writes what it
 * finds into the HotelBookingParameters and HotelRoom the caller passes in. Sell and passive sell
 * each match a whole command, build a new HotelProperty for the room, and pass the trailing text
 * to EvaluateOptionalFields. EvaluateOptionalFields removes each option it recognises and rejects
 * the command if any text is left over. Modifying takes two calls in order: ParseModificationTypes
 * splits a "+"-separated command into a dictionary keyed by modification type, then
 * PopulateHotelObjectsForModify applies those entries to a room whose HotelProperty is already
 * set. A malformed entry raises InvalidCrypticEntryException, and unparsed optional text raises
 * UnsupportedCrypticEntryException.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fenvato.TravelData;

namespace Fenvato.CrypticConverter
{
    /// <summary>
    /// Holds no fields, so every result lives in the objects passed to each call.
    /// </summary>
    internal class HotelSellParser
    {
        public HotelSellParser()
        {
        }

        public void PopulateHotelObjectsForSell(string command, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom)
        {
            // Anchored only at the start, so everything after the adult count falls into
            // optionalFields. Example "/2+0HHLHXNN115MAR-18MARK1QB2+ABC1234-2@GOV": segment 2,
            // chain HX, rooms 1, dates 15MAR and 18MAR, room master id K1QB2, booking code
            // ABC1234, 2 adults, multi-level code GOV. numRooms backtracks so that two digits
            // remain for the day: "115MAR" gives 1 room and day 15, while "1215MAR" gives 12 rooms
            // and day 15.
            string value = @"^(?<segment>/\d\+)?0HHL(?<chain>[A-Z]{2})NN(?<numRooms>\d{1,2})(?<startDate>\d{2})(?<startMonth>[A-Z]{3})-?(?<endDate>\d{2})(?<endMonth>[A-Z]{3})(?<roomMasterId>[A-Z0-9]{5})\+(?<bookingCode>[A-Z0-9]{6,7})-(?<numAdults>\d)(\@(?<multiLevelRateCode>[A-Z\d]{1,6}))?(?<optionalFields>.*)";
            Regex regex = new Regex(value, RegexOptions.Compiled);
            Match match = regex.Match(command);
            if (match.Success)
            {
                // The segment prefix allows a single digit only, so "/3+" trims to "3"; with no
                // prefix, SegmentNumber keeps its old value.
                if (match.Groups["segment"].Success)
                    hotelBookingParameters.SegmentNumber = Convert.ToInt32(match.Groups["segment"].ToString().Trim('/', '+'));

                // Day and month are joined, so "15" and "MAR" become "15MAR" before
                // CustomConverter.ToDateTime turns that text into a date.
                string startDate = match.Groups["startDate"].ToString() + match.Groups["startMonth"];
                string endDate = match.Groups["endDate"].ToString() + match.Groups["endMonth"];

                // A new HotelProperty replaces any property the room already had; the first
                // argument is the five-character room master id.
                HotelProperty hProperty = new HotelProperty(match.Groups["roomMasterId"].ToString(), CustomConverter.ToDateTime(startDate), CustomConverter.ToDateTime(endDate));
                hProperty.Vendor = new HotelVendor(match.Groups["chain"].ToString());
                // The pattern allows one digit here, so the adult count ranges from 0 to 9.
                hProperty.NumberOfAdults = Convert.ToInt32(match.Groups["numAdults"].ToString());
                hotelRoom.HotelProperty = hProperty;
                // This booking code can be overwritten later if EvaluateOptionalFields finds a
                // rate code in the optional text.
                hotelRoom.RateCode = match.Groups["bookingCode"].ToString();
                hotelBookingParameters.NumberOfRooms = Convert.ToInt32(match.Groups["numRooms"].ToString());
                if (match.Groups["multiLevelRateCode"].Success)
                {
                    hotelRoom.MultiLevelRateCode = match.Groups["multiLevelRateCode"].ToString();
                }
                // Runs after hotelRoom.HotelProperty is assigned, because several optional fields
                // write to that property and its Vendor.
                EvaluateOptionalFields(match.Groups["optionalFields"].ToString(), hotelBookingParameters, hotelRoom);
            }
            else
            {
                throw new InvalidCrypticEntryException("INVALID HOTEL DIRECT SELL ENTRY");
            }
        }

        /// <summary>
        /// Applies each parsed modification to existing objects, and throws a
        /// NullReferenceException if hotelRoom.HotelProperty is null when a date, type or
        /// optional-field change touches it. The patterns are not anchored, so a match anywhere in
        /// the value is accepted.
        /// </summary>
        public void PopulateHotelObjectsForModify(Dictionary<HotelAndCarModifyType, string> modifications, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom)
        {
            string format;
            string input;

            foreach (KeyValuePair<HotelAndCarModifyType, string> item in modifications)
            {
                // Resets the pattern on each pass so that one entry's pattern is never carried
                // over to the next.
                format = string.Empty;
                switch (item.Key)
                {
                    case HotelAndCarModifyType.Date:
                        // Accepts one- or two-digit days here, unlike the sell patterns;
                        // "5MAR-8MAR" and "15MAR-18MAR" both match.
                        format = @"(?<startDate>\d{1,2})(?<startMonth>[A-Z]{3})-(?<endDate>\d{1,2})(?<endMonth>[A-Z]{3})";
                        break;
                    case HotelAndCarModifyType.Type:
                        // Example "1ABC1234-2": 1 room, booking code ABC1234, 2 adults. The room
                        // count is a single digit, and the number after the hyphen sets
                        // NumberOfAdults.
                        format = @"(?<numberOfRooms>\d{1})(?<bookingCode>[A-Z0-9]{6,7})-(?<number>\d{1,2})";
                        break;
                    case HotelAndCarModifyType.ModifyOptionalInfo:
                        // ".*" matches any value, so optional text is always passed on and checked
                        // by EvaluateOptionalFields instead of here.
                        format = @".*";
                        break;
                    case HotelAndCarModifyType.DeleteOptionalInfo:
                        format = @".*";
                        break;
                }

                input = item.Value;
                Regex regex = new Regex(format, RegexOptions.Compiled);
                Match match = regex.Match(input);
                if (match.Success)
                {
                    if (item.Key == HotelAndCarModifyType.Date)
                    {
                        string startDate = match.Groups["startDate"].ToString() + match.Groups["startMonth"];
                        string endDate = match.Groups["endDate"].ToString() + match.Groups["endMonth"];

                        hotelRoom.HotelProperty.CheckInDate = CustomConverter.ToDateTime(startDate);
                        hotelRoom.HotelProperty.CheckOutDate = CustomConverter.ToDateTime(endDate);
                    }
                    else if (item.Key == HotelAndCarModifyType.Type)
                    {
                        hotelRoom.HotelProperty.NumberOfAdults = Convert.ToInt32(match.Groups["number"].ToString());
                        hotelRoom.RateCode = match.Groups["bookingCode"].ToString();
                        hotelBookingParameters.NumberOfRooms = Convert.ToInt32(match.Groups["numberOfRooms"].ToString());
                    }
                    else if (item.Key == HotelAndCarModifyType.ModifyOptionalInfo)
                    {
                        // Group 0 holds the whole match, which is the entire value up to any line
                        // break.
                        EvaluateOptionalFields(match.Groups[0].ToString(), hotelBookingParameters, hotelRoom);
                    }
                }
                else
                {
                    switch (item.Key)
                    {
                        case HotelAndCarModifyType.Date:
                            throw new InvalidCrypticEntryException("INVALID DATE FORMAT");
                        case HotelAndCarModifyType.Type:
                            throw new InvalidCrypticEntryException("INVALID FORMAT SPECIFIED");
                        case HotelAndCarModifyType.ModifyOptionalInfo:
                            throw new InvalidCrypticEntryException("INVALID OPTIONAL DATA SPECIFIED");
                        case HotelAndCarModifyType.DeleteOptionalInfo:
                            throw new InvalidCrypticEntryException("INVALID OPTIONAL DATA SPECIFIED");
                    }
                }
            }
        }

        public void PopulateHotelObjectsForPassiveSell(string command, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom)
        {
            // Example "0HTLHXBK1NYC15MAR-OUT18MAR": chain HX, status BK, 1 room, city NYC,
            // check-in 15MAR, check-out 18MAR; the status must be MK or BK, and the literal "-OUT"
            // must come before the check-out date.
            string value = @"^0HTL(?<chain>[A-Z]{2})(?<statusCode>MK|BK)(?<numRooms>\d{1,2})(?<location>[A-Z]{3})(?<startDate>\d{2})(?<startMonth>[A-Z]{3})-OUT(?<endDate>\d{2})(?<endMonth>[A-Z]{3})(?<optionalFields>.*)";
            Regex regex = new Regex(value, RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
            {
                string startDate = match.Groups["startDate"].ToString() + match.Groups["startMonth"];
                string endDate = match.Groups["endDate"].ToString() + match.Groups["endMonth"];
                // A passive entry carries no room master id, so the property is built with an
                // empty one and no adult count is set.
                HotelProperty hProperty = new HotelProperty(string.Empty, CustomConverter.ToDateTime(startDate), CustomConverter.ToDateTime(endDate));
                hProperty.Vendor = new HotelVendor(match.Groups["chain"].ToString());
                hotelRoom.StatusCode = match.Groups["statusCode"].ToString();
                hotelRoom.HotelProperty = hProperty;
                hotelRoom.HotelProperty.Location = new IataLocation(match.Groups["location"].ToString(), LocationType.City);
                
                hotelBookingParameters.NumberOfRooms = Convert.ToInt32(match.Groups["numRooms"].ToString());
                EvaluateOptionalFields(match.Groups["optionalFields"].ToString(), hotelBookingParameters, hotelRoom);
            }
            else
            {
                throw new InvalidCrypticEntryException("INVALID HOTEL PASSIVE SELL ENTRY");
            }
        }
        
        /// <summary>
        /// Example "D/15MAR-18MAR+R/1ABC1234-2" gives {Date: "15MAR-18MAR", Type: "1ABC1234-2"}. An
        /// empty command gives an empty dictionary, and no piece can contain "+" because "+" is the
        /// separator.
        /// </summary>
        public Dictionary<HotelAndCarModifyType, string> ParseModificationTypes(string command)
        {
            Dictionary<HotelAndCarModifyType, string> modifications = new Dictionary<HotelAndCarModifyType, string>();
            string tempCommand = command;
            // RemoveEmptyEntries drops empty pieces, so "++" and a trailing "+" are ignored.
            string[] commands = tempCommand.Split("+".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            foreach (string singleModification in commands)
            {
                // Each piece must start with D, R, O or X followed by "/"; anything else,
                // including a lowercase letter, throws INVALID FORMAT.
                string format = @"^(?<modifier>(D|R|O|X))/(?<data>.*)";
                Regex regex = new Regex(format, RegexOptions.Compiled);
                Match match = regex.Match(singleModification);

                if (match.Success)
                {
                    try
                    {
                        switch (match.Groups["modifier"].ToString())
                        {
                            case "D": modifications.Add(HotelAndCarModifyType.Date, match.Groups["data"].ToString()); 
                                break;
                            case "R": modifications.Add(HotelAndCarModifyType.Type, match.Groups["data"].ToString()); 
                                break;
                            case "O": modifications.Add(HotelAndCarModifyType.ModifyOptionalInfo, match.Groups["data"].ToString()); 
                                break;
                            case "X": modifications.Add(HotelAndCarModifyType.DeleteOptionalInfo, match.Groups["data"].ToString()); 
                                break;
                        }
                    }
                    catch (ArgumentException)
                    {
                        throw new InvalidCrypticEntryException("CHECK COMMAND. EACH MODIFICATION TYPE CAN ONLY BE SPECIFIED ONCE IN A COMMAND");
                    }
                }
                else
                {
                    throw new InvalidCrypticEntryException("INVALID FORMAT");
                }
            }

            return modifications;
        }

        /// <summary>
        /// Runs a fixed sequence of CrypticCommandHelper extractors over the optional text. Each
        /// match is applied and its text removed, so later extractors and the final check see only
        /// what remains. The order therefore decides which extractor claims text first. A helper
        /// that returns an Exception instead of a match stops the parse by throwing it.
        /// </summary>
        private void EvaluateOptionalFields(string optionalData, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom)
        {
            CrypticCommandMatchResponse<int> cribResponse = CrypticCommandHelper.GetNumberOfCribs(optionalData);
            if (cribResponse.IsMatch)
            {
                hotelBookingParameters.NumberOfCribs = cribResponse.ReturnObject;
                // String.Replace removes every occurrence of the matched text, not just the first.
                optionalData = optionalData.Replace(cribResponse.MatchedString, String.Empty);
            }
            else if (cribResponse.Exception != null)
            {
                throw cribResponse.Exception;
            }

            CrypticCommandMatchResponse<string> pIdResponse = CrypticCommandHelper.GetPropertyId(optionalData);
            if (pIdResponse.IsMatch)
            {
                // Writes to the HotelProperty that the calling method set, so this assumes the
                // property is not null.
                hotelRoom.HotelProperty.PropertyIdentifier = pIdResponse.ReturnObject;
                optionalData = optionalData.Replace(pIdResponse.MatchedString, String.Empty);
            }
            else if (pIdResponse.Exception != null)
            {
                throw pIdResponse.Exception;
            }

            CrypticCommandMatchResponse<string> rateCodeResponse = CrypticCommandHelper.GetRateCode(optionalData);
            if (rateCodeResponse.IsMatch)
            {
                hotelRoom.RateCode = rateCodeResponse.ReturnObject;
                optionalData = optionalData.Replace(rateCodeResponse.MatchedString, String.Empty);
            }
            else if (rateCodeResponse.Exception != null)
            {
                throw rateCodeResponse.Exception;
            }

            CrypticCommandMatchResponse<string> hNameResponse = CrypticCommandHelper.GetHotelName(optionalData);
            if (hNameResponse.IsMatch)
            {
                hotelRoom.HotelProperty.LongName = hNameResponse.ReturnObject;
                optionalData = optionalData.Replace(hNameResponse.MatchedString, String.Empty);
            }
            else if (hNameResponse.Exception != null)
            {
                throw hNameResponse.Exception;
            }

            CrypticCommandMatchResponse<List<object>> rateResponse = CrypticCommandHelper.GetRate(optionalData);
            if (rateResponse.IsMatch)
            {                
                // The rate is applied only when the helper returns at least two items: [0] is cast
                // to Currency with "as" (null if it is some other type) and [1] is converted to
                // double. With fewer items the text stays in place and reaches the leftover check
                // at the end.
                if (rateResponse.ReturnObject.Count > 1)
                {
                    hotelRoom.HotelProperty.MaximumRate = Convert.ToDouble(rateResponse.ReturnObject[1]);
                    hotelRoom.HotelProperty.Currency = rateResponse.ReturnObject[0] as Currency;
                    optionalData = optionalData.Replace(rateResponse.MatchedString, String.Empty);
                }
            }
            else if (rateResponse.Exception != null)
            {
                throw rateResponse.Exception;
            }


            CrypticCommandMatchResponse<string> hAddressResponse = CrypticCommandHelper.GetHotelAddress(optionalData);
            if (hAddressResponse.IsMatch)
            {
                hotelRoom.HotelProperty.Address = hAddressResponse.ReturnObject;
                optionalData = optionalData.Replace(hAddressResponse.MatchedString, String.Empty);
            }
            else if (hAddressResponse.Exception != null)
            {
                throw hAddressResponse.Exception;
            }


            CrypticCommandMatchResponse<string> customerAddressResponse = CrypticCommandHelper.GetCustomerAddressFromOptionalField(optionalData);
            if (customerAddressResponse.IsMatch)
            {
                hotelBookingParameters.CustomerAddress = customerAddressResponse.ReturnObject;
                optionalData = optionalData.Replace(customerAddressResponse.MatchedString, String.Empty);
            }
            else if (customerAddressResponse.Exception != null)
            {
                throw customerAddressResponse.Exception;
            }

            CrypticCommandMatchResponse<string> corpDiscntResponse = CrypticCommandHelper.GetCorporateDiscount(optionalData);
            if (corpDiscntResponse.IsMatch)
            {
                hotelBookingParameters.CorporateDiscountNumber = corpDiscntResponse.ReturnObject;
                optionalData = optionalData.Replace(corpDiscntResponse.MatchedString, String.Empty);
            }
            else if (corpDiscntResponse.Exception != null)
            {
                throw corpDiscntResponse.Exception;
            }

            CrypticCommandMatchResponse<int> extraChildResponse = CrypticCommandHelper.GetNumberOfExtraChildren(optionalData);
            if (extraChildResponse.IsMatch)
            {
                hotelBookingParameters.ExtraChildren = extraChildResponse.ReturnObject;
                optionalData = optionalData.Replace(extraChildResponse.MatchedString, String.Empty);
            }
            else if (extraChildResponse.Exception != null)
            {
                throw extraChildResponse.Exception;
            }

            CrypticCommandMatchResponse<int> extraAdultResponse = CrypticCommandHelper.GetNumberOfExtraAdults(optionalData);
            if (extraAdultResponse.IsMatch)
            {
                hotelBookingParameters.ExtraAdults = extraAdultResponse.ReturnObject;
                optionalData = optionalData.Replace(extraAdultResponse.MatchedString, String.Empty);
            }
            else if (extraAdultResponse.Exception != null)
            {
                throw extraAdultResponse.Exception;
            }

            CrypticCommandMatchResponse<string> lNumberResponse = CrypticCommandHelper.GetLoyaltyNumber(optionalData);
            if (lNumberResponse.IsMatch)
            {
                // The loyalty vendor reuses the property's Vendor, which is the chain parsed from
                // the sell command.
                hotelBookingParameters.FrequentGuest = new FrequentHotelGuest()
                {
                    GuestNumber = lNumberResponse.ReturnObject,
                    Vendor = hotelRoom.HotelProperty.Vendor
                };

                optionalData = optionalData.Replace(lNumberResponse.MatchedString, String.Empty);
            }
            else if (lNumberResponse.Exception != null)
            {
                throw lNumberResponse.Exception;
            }

            CrypticCommandMatchResponse<FrequentFlyer> frequentFlyerResponse = CrypticCommandHelper.GetFrequentFlyer(optionalData);
            if (frequentFlyerResponse.IsMatch)
            {
                hotelBookingParameters.FrequentFlyer = frequentFlyerResponse.ReturnObject;
                optionalData = optionalData.Replace(frequentFlyerResponse.MatchedString, String.Empty);
            }
            else if (frequentFlyerResponse.Exception != null)
            {
                throw frequentFlyerResponse.Exception;
            }

            CrypticCommandMatchResponse<string> confirmationResponse = CrypticCommandHelper.GetConfirmationNumber(optionalData);
            if (confirmationResponse.IsMatch)
            {
                hotelBookingParameters.ConfirmationNumber = confirmationResponse.ReturnObject;
                optionalData = optionalData.Replace(confirmationResponse.MatchedString, String.Empty);
            }
            else if (confirmationResponse.Exception != null)
            {
                throw confirmationResponse.Exception;
            }

            CrypticCommandMatchResponse<List<string>> nameOverrideResponse = CrypticCommandHelper.GetNameOverride(optionalData);
            if (nameOverrideResponse.IsMatch)
            {

                // The helper's list is read as last name at index 0 and first name at index 1, so
                // it needs at least two items.
                hotelBookingParameters.LastName = nameOverrideResponse.ReturnObject[0];
                hotelBookingParameters.FirstName = nameOverrideResponse.ReturnObject[1];
                optionalData = optionalData.Replace(nameOverrideResponse.MatchedString, String.Empty);
            }
            else if (nameOverrideResponse.Exception != null)
            {
                throw nameOverrideResponse.Exception;
            }

            CrypticCommandMatchResponse<HotelBookingParameters> rateGuaranteeResponse = CrypticCommandHelper.GetRateGuarantee(optionalData);
            if (rateGuaranteeResponse.IsMatch)
            {
                // The helper returns a HotelBookingParameters used only to carry values; just
                // these four guarantee and deposit fields are copied over.
                hotelBookingParameters.GuaranteeText = rateGuaranteeResponse.ReturnObject.GuaranteeText;
                hotelBookingParameters.DepositText = rateGuaranteeResponse.ReturnObject.DepositText;
                hotelBookingParameters.CreditCardForDeposit = rateGuaranteeResponse.ReturnObject.CreditCardForDeposit;
                hotelBookingParameters.CreditCardForGuarantee = rateGuaranteeResponse.ReturnObject.CreditCardForGuarantee;
                optionalData = optionalData.Replace(rateGuaranteeResponse.MatchedString, string.Empty);
            }
            else if (rateGuaranteeResponse.Exception != null)
            {
                throw rateGuaranteeResponse.Exception;
            }

            CrypticCommandMatchResponse<int> adultRollawayResponse = CrypticCommandHelper.GetAdultRollaway(optionalData);
            if (adultRollawayResponse.IsMatch)
            {
                hotelBookingParameters.NumberOfAdultRollaways = adultRollawayResponse.ReturnObject;
                optionalData = optionalData.Replace(adultRollawayResponse.MatchedString, string.Empty);
            }
            else if (adultRollawayResponse.Exception != null)
            {
                throw adultRollawayResponse.Exception;
            }

            CrypticCommandMatchResponse<int> childRollawayResponse = CrypticCommandHelper.GetChildRollaway(optionalData);
            if (childRollawayResponse.IsMatch)
            {
                hotelBookingParameters.NumberOfChildRollaways = childRollawayResponse.ReturnObject;
                optionalData = optionalData.Replace(childRollawayResponse.MatchedString, string.Empty);
            }
            else if (childRollawayResponse.Exception != null)
            {
                throw childRollawayResponse.Exception;
            }

            CrypticCommandMatchResponse<string> ssRemarksResponse = CrypticCommandHelper.GetSpecialServiceinformation(optionalData);
            if (ssRemarksResponse.IsMatch)
            {
                hotelBookingParameters.SpecialServiceRequest = ssRemarksResponse.ReturnObject;
                optionalData = optionalData.Replace(ssRemarksResponse.MatchedString, string.Empty);
            }
            else if (ssRemarksResponse.Exception != null)
            {
                throw ssRemarksResponse.Exception;
            }

            CrypticCommandMatchResponse<List<string>> passiveRemarksResponse = CrypticCommandHelper.GetPassiveRemarks(optionalData);
            if (passiveRemarksResponse.IsMatch)
            {
                // A match replaces the whole Remarks list rather than appending to it.
                hotelBookingParameters.Remarks = passiveRemarksResponse.ReturnObject;
                optionalData = optionalData.Replace(passiveRemarksResponse.MatchedString, string.Empty);
            }

            CrypticCommandMatchResponse<string> bookingSourceResponse = CrypticCommandHelper.GetBookingSource(optionalData);
            if (bookingSourceResponse.IsMatch)
            {
                hotelBookingParameters.BookingSource = bookingSourceResponse.ReturnObject;
                optionalData = optionalData.Replace(bookingSourceResponse.MatchedString, string.Empty);
            }
            else if (bookingSourceResponse.Exception != null)
            {
                throw bookingSourceResponse.Exception;
            }

            CrypticCommandMatchResponse<string> bookingReasonResponse = CrypticCommandHelper.GetBookingReason(optionalData);
            if (bookingReasonResponse.IsMatch)
            {
                hotelBookingParameters.BookingReason = bookingReasonResponse.ReturnObject;
                optionalData = optionalData.Replace(bookingReasonResponse.MatchedString, string.Empty);
            }
            else if (bookingReasonResponse.Exception != null)
            {
                throw bookingReasonResponse.Exception;
            }

            // Any text no extractor removed means the command has an option this parser does not
            // support; an empty remainder returns normally.
            if (!String.IsNullOrEmpty(optionalData))
            {
                throw new UnsupportedCrypticEntryException("UNSUPPORTED OPTIONAL PARAMETER. CHECK FORMAT");
            }

        }
    }
}
