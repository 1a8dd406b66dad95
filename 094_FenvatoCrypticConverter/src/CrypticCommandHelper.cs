using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.TravelData;

namespace Fenvato.CrypticConverter
{
    /// <summary>
    /// Helper Class for finding a specific command in the cryptic from a Regular expression
    /// </summary>
    internal static class CrypticCommandHelper
    {
        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for a Customer's Address, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetCustomerAddressFromOptionalField(string command)
        {
            // The value runs through letters, digits, whitespace and '@', and stops at '/' or any
            // other character. The leading slash is optional, so "AD-" is found anywhere in the
            // string, and MatchedString includes the slash when one was typed.
            Regex regex = new Regex(@"/?AD-(?<address>[A-Z0-9\s@]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                                            {
                                                ReturnObject = match.Groups["address"].ToString(),
                                                MatchedString = match.Groups[0].ToString(),
                                                IsMatch = true
                                            };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() {IsMatch = false};

                // An exception is attached only when the prefix text is present but the pattern
                // failed. If the prefix is absent, the result is IsMatch false with no error,
                // meaning the option was simply not given.
                if (command.Contains("AD-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID ADDRESS FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for Corporate Discount, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetCorporateDiscount(string command)
        {
            // The value is letters and digits only and stops at '/' or a space.
            Regex regex = new Regex(@"/?CD-(?<corporateDiscount>[A-Z0-9]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                                            {
                                                ReturnObject = match.Groups["corporateDiscount"].ToString(),
                                                MatchedString = match.Groups[0].ToString(),
                                                IsMatch = true
                                            };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                if (command.Contains("CD-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID CORPORATE DISCOUNT FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for Number of Cribs, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with an int object as returnObject</returns>
        public static CrypticCommandMatchResponse<int> GetNumberOfCribs(string command)
        {
            // One or two digits give a count from 0 to 99, so Convert.ToInt32 cannot overflow.
            // Extra digits after the first two are left out of MatchedString.
            Regex regex = new Regex(@"/?CR-(?<noOfCribs>\d{1,2})", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<int>()
                                            {
                                                ReturnObject = Convert.ToInt32(match.Groups["noOfCribs"].ToString()),
                                                MatchedString = match.Groups[0].ToString(),
                                                IsMatch = true
                                            };
            else
            {
                CrypticCommandMatchResponse<int> response = new CrypticCommandMatchResponse<int>() { IsMatch = false };

                if (command.Contains("CR-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID NUMBER OF CRIBS");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for Number of Extra Children, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with an int object as returnObject</returns>
        public static CrypticCommandMatchResponse<int> GetNumberOfExtraChildren(string command)
        {
            // This uses the same one-to-two digit rule as the crib count, giving 0 to 99.
            Regex regex = new Regex(@"/?EC-(?<extraChildren>\d{1,2})", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<int>()
                                            {
                                                ReturnObject = Convert.ToInt32(match.Groups["extraChildren"].ToString()),
                                                MatchedString = match.Groups[0].ToString(),
                                                IsMatch = true
                                            };
            else
            {
                CrypticCommandMatchResponse<int> response = new CrypticCommandMatchResponse<int>() { IsMatch = false };

                if (command.Contains("EC-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID NUMBER OF EXTRA CHILDREN");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for Number of Extra Adults, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with an int object as returnObject</returns>
        public static CrypticCommandMatchResponse<int> GetNumberOfExtraAdults(string command)
        {
            // This uses the same one-to-two digit rule as the crib count, giving 0 to 99.
            Regex regex = new Regex(@"/?EX-(?<extraAdults>\d{1,2})", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<int>()
                                            {
                                                ReturnObject = Convert.ToInt32(match.Groups["extraAdults"].ToString()),
                                                MatchedString = match.Groups[0].ToString(),
                                                IsMatch = true
                                            };
            else
            {
                CrypticCommandMatchResponse<int> response = new CrypticCommandMatchResponse<int>() { IsMatch = false };

                if (command.Contains("EX-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID NUMBER OF EXTRA ADULTS");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for LoyaltyNumber, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetLoyaltyNumber(string command)
        {
            // The two-letter vendor is optional and greedy. It is captured but not returned.
            // Examples: "FG-AB12345" returns "12345". "FG-12345" returns "12345". "FG-AB"
            // backtracks so the vendor is empty and "AB" is returned as the number.
            Regex regex = new Regex(@"/?FG-(?<vendor>[A-Z]{2})?(?<loyaltyNumber>[A-Z0-9]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                                            {
                                                ReturnObject = match.Groups["loyaltyNumber"].ToString(),
                                                MatchedString = match.Groups[0].ToString(),
                                                IsMatch = true
                                            };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                if (command.Contains("FG-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID LOYALTY NUMBER FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for FrequentFlyer, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a FrequentFlyer object as returnObject</returns>
        public static CrypticCommandMatchResponse<FrequentFlyer> GetFrequentFlyer(string command)
        {
            // Unlike the loyalty number, the vendor here is required and the number must be digits
            // only. Example: "FT-XY998877" gives airline XY and number "998877".
            Regex regex = new Regex(@"/?FT-(?<vendor>[A-Z]{2})(?<number>\d+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<FrequentFlyer>()
                                            {
                                                ReturnObject = new FrequentFlyer
                                                                        {
                                                                            Airline = new AirVendor(match.Groups["vendor"].ToString()),
                                                                            Number = match.Groups["number"].ToString()
                                                                        },
                                                MatchedString = match.Groups[0].ToString(),
                                                IsMatch = true
                                            };
            else
            {
                CrypticCommandMatchResponse<FrequentFlyer> response = new CrypticCommandMatchResponse<FrequentFlyer>() { IsMatch = false };

                if (command.Contains("FT-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID FREQUENT FLYER NUMBER FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command(guaratnee/deposit) for Rate Garauntee, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>
        /// CrypticCommandMatchResponse with a HotelBookingParameters object as returnObject.
        /// If found the value for garauntee/depsoit are returned within the GuaranteeText/DepositText/CreditCardGuarantee/CreditCardDeposit properties.
        /// </returns>
        public static CrypticCommandMatchResponse<HotelBookingParameters> GetRateGuarantee(string command)
        {
            // G-, DPST and AGT must come in that order. Each space between them is optional and
            // may be a single whitespace character. Examples: "G-DPST AGT12345" sets DepositText
            // to "AGT12345". "G-AGT12345" sets GuaranteeText to "AGT12345".
            // "G-VI1234567890123EXP0926" goes through credit card validation as a guarantee.
            Regex regex = new Regex(@"/?G-(?<deposit>DPST)?\s?(?<agent>AGT)?\s?(?<details>[A-Z0-9]*)", RegexOptions.Compiled);
            Match match = regex.Match(command);
            // A fresh parameters object is built for each call, and only the properties for the
            // kind of guarantee found are set.
            HotelBookingParameters parameters = new HotelBookingParameters();

            if (match.Success)
            {
                // The details group is written with '*', so it succeeds even with zero characters
                // whenever the whole pattern matched. An empty details value therefore reaches the
                // credit card branch and comes back as INVALID CREDIT CARD FORMAT.
                if (match.Groups["details"].Success)
                {
                    // If DPST is missing, the entry is a guarantee. If DPST is present, it is a
                    // deposit. The same flag decides which pair of properties gets filled in both
                    // the AGT branch and the card branch.
                    bool isGuarantee = (!match.Groups["deposit"].Success);

                    if (match.Groups["agent"].Success)
                    {
                        string details = match.Groups["details"].ToString().Trim();

                        if (isGuarantee)
                            parameters.GuaranteeText = string.Format("AGT{0}", details);
                        else
                            parameters.DepositText = string.Format("AGT{0}", details);
                    }
                    else
                    {
                        // Card details are only parsed when AGT is absent. A failed parse returns
                        // the card parser's own exception, so the agent sees INVALID CREDIT CARD
                        // FORMAT rather than INVALID GUARANTEE FORMAT.
                        CrypticCommandMatchResponse<CreditCard> response = ValidateAndPopulateCreditCardInfo(match.Groups["details"].ToString());
                        
                        if (response.IsMatch)
                            if (isGuarantee)
                                parameters.CreditCardForGuarantee = response.ReturnObject;
                            else
                                parameters.CreditCardForDeposit = response.ReturnObject;
                        else
                            return new CrypticCommandMatchResponse<HotelBookingParameters>() { IsMatch = false, Exception = response.Exception };
                    }
                }

                // For the AGT form, the parameters hold text only and no card object.
                return new CrypticCommandMatchResponse<HotelBookingParameters> { IsMatch = true, MatchedString = match.Groups[0].ToString(), ReturnObject = parameters };
            }
            else
            {
                CrypticCommandMatchResponse<HotelBookingParameters> response = new CrypticCommandMatchResponse<HotelBookingParameters>() { IsMatch = false };

                // This is a plain substring test, so text such as "FG-" or "PG-" also contains
                // "G-" and gets the guarantee error when the pattern fails. The regex can likewise
                // match the "G-" inside a longer prefix, because the slash is optional.
                if (command.Contains("G-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID GUARANTEE FORMAT");

                return response;
            }
        }


        public static CrypticCommandMatchResponse<CreditCard> ValidateAndPopulateCreditCardInfo(string details)
        {
            // Nothing anchors this pattern, so any text before the vendor is skipped. The vendor
            // is the two letters just before the run of digits, and EXP must be followed by
            // exactly four digits. Example: "VI1234567890123EXP0926" gives vendor VI, number
            // "1234567890123", month 9 and year 26. The year stays two-digit as typed.
            Regex regex = new Regex(@"(?<creditCardVendor>[A-Z]{2})(?<creditCardNumber>\d+)EXP(?<expiryMonth>\d{2})(?<expiryYear>\d{2})", RegexOptions.Compiled);
            Match match = regex.Match(details);

            if (match.Success)
            {
                //Determine Credit Card issuer
                CreditCardIssuer issuer;

                // Any two-letter code not listed here still produces a card, with issuer Unknown,
                // instead of being rejected.
                switch (match.Groups["creditCardVendor"].ToString())
                {
                    case "AX": issuer = CreditCardIssuer.AmericanExpress; break;
                    case "DC": issuer = CreditCardIssuer.DinersClub; break;
                    case "DS": issuer = CreditCardIssuer.Discover; break;
                    case "VI": issuer = CreditCardIssuer.VisaCard; break;
                    case "JC": issuer = CreditCardIssuer.Jcb; break;
                    case "TP": issuer = CreditCardIssuer.AirPlus; break;
                    case "CA": issuer = CreditCardIssuer.MasterCardAccessEuroCard; break;
                    case "CB": issuer = CreditCardIssuer.CarteBlanche; break;
                    default: issuer = CreditCardIssuer.Unknown; break;
                }

                //Populate other credit card details
                int expiryMonth = Convert.ToInt32(match.Groups["expiryMonth"].ToString());
                // Both values come from exactly two digits, so each is in the range 0 to 99 and
                // Convert.ToInt32 cannot overflow. The month is not checked against 1 to 12 here.
                int expiryYear = Convert.ToInt32(match.Groups["expiryYear"].ToString());
                string cardNumber = match.Groups["creditCardNumber"].ToString();

                CrypticCommandMatchResponse<CreditCard> response = new CrypticCommandMatchResponse<CreditCard>()
                                                                        {
                                                                            IsMatch = true,
                                                                            MatchedString = match.Groups[0].ToString(),
                                                                            ReturnObject =
                                                                                new CreditCard(issuer, cardNumber,
                                                                                               expiryMonth, expiryYear,
                                                                                               string.Empty)
                                                                        };

                return response;
            }
            else
            {
                // Unlike the other methods, this one always attaches an exception on failure,
                // because it is only called on text that is already expected to hold card details.
                CrypticCommandMatchResponse<CreditCard> response = new CrypticCommandMatchResponse<CreditCard>() { IsMatch = false, Exception = new InvalidCrypticEntryException("INVALID CREDIT CARD FORMAT") };

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for number of Adult Rollaways, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with an int object as returnObject</returns>
        public static CrypticCommandMatchResponse<int> GetAdultRollaway(string command)
        {
            // The count is 0 to 99. "RA-" is a distinct prefix from "RC-" and "R-".
            Regex regex = new Regex(@"/?RA-(?<number>\d{1,2})", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<int>()
                {
                    ReturnObject = Convert.ToInt32(match.Groups["number"].ToString()),
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            else
            {
                CrypticCommandMatchResponse<int> response = new CrypticCommandMatchResponse<int>() { IsMatch = false };
                
                if (command.Contains("RA-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID ADULT ROLLAWAY NUMBER");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for number of Child Rollaways, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with an int object as returnObject</returns>
        public static CrypticCommandMatchResponse<int> GetChildRollaway(string command)
        {
            // "RC-" is also accepted by GetRateCode, so the same text can satisfy both patterns.
            Regex regex = new Regex(@"/?RC-(?<number>\d{1,2})", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<int>()
                {
                    ReturnObject = Convert.ToInt32(match.Groups["number"].ToString()),
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            else
            {
                CrypticCommandMatchResponse<int> response = new CrypticCommandMatchResponse<int>() { IsMatch = false };

                if (command.Contains("RC-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID CHILD ROLLAWAY NUMBER");

                return response;
            }
        }

        
        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for Special Service information, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetSpecialServiceinformation(string command)
        {
            // Whitespace is allowed, so the text keeps its spaces up to the next '/' or other
            // character outside the class.
            Regex regex = new Regex(@"/?SI-(?<info>[A-Z0-9\s]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                                            {
                                                ReturnObject = match.Groups["info"].ToString(),
                                                MatchedString = match.Groups[0].ToString(),
                                                IsMatch = true
                                            };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                if (command.Contains("SI-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID SPECIAL SERVICE INFORMATION FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for name override, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a List of string object as returnObject with the first item denoted last name and the second first name</returns>
        public static CrypticCommandMatchResponse<List<string>> GetNameOverride(string command)
        {
            // Exactly one whitespace character must separate the two names. Either name may be
            // empty as far as the regex is concerned, so emptiness is checked below to give a
            // specific message.
            Regex regex = new Regex(@"/?NM-(?<lastName>[A-Z0-9]*)\s(?<firstName>[A-Z0-9]*)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
            {
                // The list order is fixed: the last name is at index 0 and the first name at index
                // 1. Example: "NM-LAST FIRST" gives ["LAST", "FIRST"].
                List<string> name = new List<string>(2);

                // The last name is checked first, so if both names are missing only the last-name
                // message is reported.
                if (!String.IsNullOrEmpty(match.Groups["lastName"].ToString()))
                    name.Add(match.Groups["lastName"].ToString());
                else
                    return new CrypticCommandMatchResponse<List<string>>() { IsMatch = false, Exception = new InvalidCrypticEntryException("PASSENGER'S LAST NAME IS REQUIRED") };

                if (!String.IsNullOrEmpty(match.Groups["firstName"].ToString()))
                    name.Add(match.Groups["firstName"].ToString());
                else
                    return new CrypticCommandMatchResponse<List<string>>() { IsMatch = false, Exception = new InvalidCrypticEntryException("PASSENGER'S FIRST NAME IS REQUIRED") };


                return new CrypticCommandMatchResponse<List<string>>()
                                            {
                                                ReturnObject = name,
                                                MatchedString = match.Groups[0].ToString(),
                                                IsMatch = true
                                            };
            }
            else
            {
                CrypticCommandMatchResponse<List<string>> response = new CrypticCommandMatchResponse<List<string>>() { IsMatch = false };

                if (command.Contains("NM-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID NAME FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for arrival time, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a List of object type as ReturnValue. The first object is time as DateTime, second value is flight vendor as AirVendor and third value is flight number as int</returns>
        public static CrypticCommandMatchResponse<List<object>> GetArrivalTime(string command)
        {
            // The time is either four digits or one to two digits followed by A, P or N. The
            // flight part is optional and must be a hyphen, two letters and one to four digits.
            // Example: "ARR-1430-XY123" gives time "1430", vendor XY and flight 123.
            Regex regex = new Regex(@"/?ARR-(?<time>([0-9]{4})|([0-9]{1,2}[APN]))(?<flightInfo>-((?<flightVendor>[A-Z]{2})(?<flightNumber>\d{1,4})))?", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
            {
                // The list always holds the time first. Vendor and flight number follow only when
                // the flight part was typed, so the list has either 1 or 3 items.
                List<object> flightInfo = new List<object>(3);

                //Get Time
                CrypticCommandMatchResponse<DateTime> arrivalTime = GetTime(match.Groups["time"].ToString());

                // The time text already fits the pattern GetTime searches for, so a failure is not
                // expected here. If one does happen, the exception is thrown rather than returned,
                // unlike every other failure path in this class.
                if (arrivalTime.IsMatch)
                    flightInfo.Add(arrivalTime.ReturnObject);
                else if (arrivalTime.Exception != null)
                    throw (arrivalTime.Exception);

                //Get flight information if exist
                if (match.Groups["flightInfo"].Success)
                {
                    flightInfo.Add(new AirVendor(match.Groups["flightVendor"].ToString()));
                    // One to four digits give at most 9999, so the conversion to int cannot
                    // overflow.
                    flightInfo.Add(Convert.ToInt32(match.Groups["flightNumber"].ToString()));
                }

                return new CrypticCommandMatchResponse<List<object>>()
                            {
                               IsMatch = true,
                               MatchedString = match.Groups[0].ToString(),
                               ReturnObject = flightInfo

                            };
            }
            else
            {
                CrypticCommandMatchResponse<List<object>> response = new CrypticCommandMatchResponse<List<object>>() { IsMatch = false };

                if (command.Contains("ARR-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID ARRIVAL TIME FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for dropoff time, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a DateTime object as returnObject</returns>
        public static CrypticCommandMatchResponse<DateTime> GetDropoffTime(string command)
        {
            // Unlike the arrival time and GetTime, this pattern allows only A or P as the suffix,
            // not N. "DT-9N" therefore fails and reports INVALID DROPOFF TIME FORMAT.
            Regex regex = new Regex(@"/?DT-(?<time>([0-9]{4})|([0-9]{1,2}[AP]))", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
            {
                CrypticCommandMatchResponse<DateTime> response = GetTime(match.Groups["time"].ToString());

                if (response.IsMatch)
                {
                    // GetTime only saw the time digits, so its MatchedString is replaced with the
                    // whole DT- token. That way the caller gets the full text that was consumed.
                    response.MatchedString = match.Groups[0].ToString();

                    return response;
                }
                else
                    return response;
            }
            else
            {
                CrypticCommandMatchResponse<DateTime> response = new CrypticCommandMatchResponse<DateTime>() {IsMatch = false};

                if (command.Contains("DT-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID DROPOFF TIME FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Gets the time from the command and converts it to DateTime
        /// </summary>
        /// <param name="command">time in the following format: HH24MM | HHMM | HMM | HM</param>
        /// <returns>CrypticCommandMatchResponse with a DateTime objecct as returnObject</returns>
        public static CrypticCommandMatchResponse<DateTime> GetTime(string command)
        {
            // Both alternatives are named "time", so whichever one matched supplies the value. The
            // four-digit form is tried first. Example: "1230" is taken whole, and "9A" is taken by
            // the second form. Nothing anchors the pattern, so "12345" yields "1234".
            Regex regex = new Regex(@"((?<time>[0-9]{4})|(?<time>[0-9]{1,2}[APN]))", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<DateTime>()
                {
                    IsMatch = true,
                    MatchedString = match.Groups[0].ToString(),
                    ReturnObject = CustomConverter.ToTime(match.Groups["time"].ToString())
                };
            else
            {
                CrypticCommandMatchResponse<DateTime> response = new CrypticCommandMatchResponse<DateTime>() { IsMatch = false };
                // Unlike the command methods, this one sets an exception whenever there is no
                // match, since its input is expected to be a time alone.
                response.Exception = new InvalidCrypticEntryException("INVALID TIME FORMAT");
                    
                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for Dropoff Location, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetDropoffLocation(string command)
        {
            // The location is three letters, optionally followed by one to two letters and one to
            // two digits. Example: "DO-ABCT2" gives "ABCT2", and "DO-ABC" gives "ABC".
            Regex regex = new Regex(@"/?DO-(?<location>[A-Z]{3}([a-zA-Z]{1,2}[0-9]{1,2})?)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    IsMatch = true,
                    MatchedString = match.Groups[0].ToString(),
                    ReturnObject = match.Groups["location"].ToString()
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                if (command.Contains("DO-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID DROPOFF LOCATION FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for pickup location, if found returns the value in the response's return object.
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a List of type object as returnObject, the first item is the location type as CarLocation and the second is the location as string</returns>
        public static CrypticCommandMatchResponse<List<object>> GetPickupLocation(string command)
        {
            // The three leading letters are required but not captured. The category may be in
            // either case. Example: "PUP-ABCT2" gives a category converted from "T" and the
            // location "2".
            Regex regex = new Regex(@"/?PUP-[A-Z]{3}(?<category>[a-zA-Z]{1,2})(?<location>[0-9]{1,2})", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
            {
                // The order is the location type first, then the location number as a string.
                List<object> locationInfo = new List<object>(2);

                locationInfo.Add(Fenvato.TravelData.Factory.Elsavan.EnumHelper.ConvertToCarLocation(match.Groups["category"].ToString()));
                locationInfo.Add(match.Groups["location"].ToString());

                return new CrypticCommandMatchResponse<List<object>>()
                            {
                                IsMatch = true,
                                MatchedString = match.Groups[0].ToString(),
                                ReturnObject = locationInfo
                            };
            }
            else
            {
                CrypticCommandMatchResponse<List<object>> response = new CrypticCommandMatchResponse<List<object>>() { IsMatch = false };

                if (command.Contains("PUP-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID PICKUP LOCATION FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for customer confirmation number, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns></returns>
        public static CrypticCommandMatchResponse<string> GetConfirmationNumber(string command)
        {
            // The value is letters and digits only and stops at the first other character.
            Regex regex = new Regex(@"/?CF-(?<number>[A-Z0-9]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    IsMatch = true,
                    MatchedString = match.Groups[0].ToString(),
                    ReturnObject = match.Groups["number"].ToString()
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                if (command.Contains("CF-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID CONFIRMATION NUMBER FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for car rate garauntee/deposit, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject. The return object contains the gaurantee/deposit in the format:[Vendor][CardNumber]EXP[ExpMon][ExpYear]</returns>
        public static CrypticCommandMatchResponse<string> GetRateGuaranteeForCar(string command)
        {
            // The card number must be 12 to 19 digits, and EXP must be followed by four digits.
            // The whole guarantee is returned as typed, not parsed into a CreditCard.
            Regex regex = new Regex(@"/?G-(?<guarantee>[A-Z]{2}[0-9]{12,19}EXP[0-9]{2}[0-9]{2})", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    IsMatch = true,
                    MatchedString = match.Groups[0].ToString(),
                    ReturnObject = match.Groups["guarantee"].ToString()
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                // "G-" is also contained in other prefixes such as "FG-", so an unmatched entry
                // with one of those gets this guarantee error.
                if (command.Contains("G-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID GUARANTEE FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for booking source, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetBookingSource(string command)
        {
            // The value is digits only but is returned as text, so leading zeros are kept.
            Regex regex = new Regex(@"/?BS-(?<bookingSource>\d+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    IsMatch = true,
                    MatchedString = match.Groups[0].ToString(),
                    ReturnObject = match.Groups["bookingSource"].ToString()
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                if (command.Contains("BS-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID BOOKING SOURCE FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for tour number, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetTourNumber(string command)
        {
            // This prefix has no hyphen. Only "/TN" with the slash triggers an error, so a bare
            // "TN" that fails the pattern returns no exception.
            Regex regex = new Regex(@"/?TN(?<tourNum>\d+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    IsMatch = true,
                    MatchedString = match.Groups[0].ToString(),
                    ReturnObject = match.Groups["tourNum"].ToString()
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                // The regex allows the slash to be missing, but this check requires it.
                if (command.Contains("/TN"))
                    response.Exception = new InvalidCrypticEntryException("INVALID TOUR NUMBER FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for prepayment info, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetPrepaymentInfo(string command)
        {
            // A dot is allowed, so decimal amounts stay in the value.
            Regex regex = new Regex(@"/?PR-(?<info>[A-Z0-9\.]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    IsMatch = true,
                    MatchedString = match.Groups[0].ToString(),
                    ReturnObject = match.Groups["info"].ToString()
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                if (command.Contains("PR-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID PREPAYMENT INFO");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for rate code, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetRateCode(string command)
        {
            // RC is tried before R. Because the slash is optional, the "R-" at the end of prefixes
            // such as "PR-", "BR-" or "CR-" can also match this pattern. The same applies to the
            // substring test below.
            Regex regex = new Regex(@"/?(RC|R)-(?<rateCode>[A-Z0-9]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    IsMatch = true,
                    MatchedString = match.Groups[0].ToString(),
                    ReturnObject = match.Groups["rateCode"].ToString()
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                // Either substring produces the error, including when it is the tail of another
                // prefix.
                if (command.Contains("RC-") || command.Contains("R-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID RATECODE FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for special equipment, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetSpecialEquipment(string command)
        {
            // Whitespace is allowed, so several equipment codes separated by spaces come back as
            // one string.
            Regex regex = new Regex(@"/?SQ-(?<info>[A-Z0-9\s]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    ReturnObject = match.Groups["info"].ToString(),
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() {IsMatch = false};

                if (command.Contains("SQ-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID SPECIAL EQUIPMENT REQUEST FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for Rate Override, if found returns the values in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a List of string object as returnObject containing the values of override in the exact order as they appear in the regex</returns>
        public static CrypticCommandMatchResponse<List<string>> GetRateOverride(string command)
        {
            // The rate type must be DY or WK, followed by a hyphen. After that comes either the
            // literal "UNL FM", or a cost, a single space, MI or KM, a single space, and a free
            // mileage ending in F. Example: "RT-EUR30WK-0.25 KM 100F" gives [EUR, 30, WK, 0.25,
            // KM, 100].
            Regex regex = new Regex(@"/?RT-(?<currency>[A-Z]{3})(?<rate>\d+(.\d{1,2})?)(?<rateType>DY|WK)-(?<milesType>(UNL FM)|((?<mileageCost>\d+(.\d{1,2})?)\s(?<units>MI|KM)\s(?<freeMileage>\d+)F))", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
            {
                // The order here is the contract with callers: currency, rate, rate type, then
                // either "UNL FM" alone (4 items) or cost, units and free mileage (6 items).
                List<string> overrideInfo = new List<string>();

                overrideInfo.Add(match.Groups["currency"].ToString());
                overrideInfo.Add(match.Groups["rate"].ToString());
                overrideInfo.Add(match.Groups["rateType"].ToString());

                // "UNL FM" is compared as the exact text, including the single space, so it must
                // be typed exactly that way to take the short form.
                if (match.Groups["milesType"].ToString() == "UNL FM")
                    overrideInfo.Add("UNL FM");
                else
                {
                    if (match.Groups["mileageCost"].Length == 0 || match.Groups["units"].Length == 0 || match.Groups["freeMileage"].Length == 0)
                        return new CrypticCommandMatchResponse<List<string>>() { IsMatch = false, Exception = new InvalidCrypticEntryException("INVALID RATE OVERRIDE FORMAT") };

                    overrideInfo.Add(match.Groups["mileageCost"].ToString());
                    overrideInfo.Add(match.Groups["units"].ToString());
                    overrideInfo.Add(match.Groups["freeMileage"].ToString());
                }

                return new CrypticCommandMatchResponse<List<string>>()
                {
                    ReturnObject = overrideInfo,
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            }
            else
            {
                CrypticCommandMatchResponse<List<string>> response = new CrypticCommandMatchResponse<List<string>>() {IsMatch = false};

                if (command.Contains("RT-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID RATE OVERRIDE FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for electronic voucher and its type, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a List of object type. The value can be either List<CarElectronicVoucherType>(if an enum) or List<CarElectronicVoucherType, Currency, double>(if a variable charge)</returns>     
        public static CrypticCommandMatchResponse<List<object>> GetElectronicVoucherType(string command)
        {
            // Both EV- and EVV- are accepted. The currency and charge must appear together or not
            // at all, and the type code is optional. Examples: "EV-USD50" gives SpecifiedValueVoucher
            // with currency USD and charge 50. "EV-USD" gives no charge, so "USD" is read as a
            // two-to-three letter type code instead.
            Regex regex = new Regex(@"/?EVV?-((?<currency>[A-Z]{3})(?<charge>(\d)+(\.\d{2})?))?(?<type>[A-Z]{2,3})?", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
            {
                List<object> voucherType = new List<object>();

                //if code is for enum voucher type
                if (!String.IsNullOrEmpty(match.Groups["type"].ToString()))
                    voucherType.Add(Fenvato.TravelData.Factory.Garrino.EnumHelper.ConvertToCarElectronicVoucherType(match.Groups["type"].ToString()));
                else
                {
                    voucherType.Add(CarElectronicVoucherType.SpecifiedValueVoucher);
                    voucherType.Add(new Currency(match.Groups["currency"].ToString()));

                    double charge = 0d;
                    // A bare "EV-" still matches with every group empty. The empty charge then
                    // fails TryParse and the entry is rejected as INVALID RATE FORMAT.
                    if (!double.TryParse(match.Groups["charge"].ToString(), out charge))
                        return new CrypticCommandMatchResponse<List<object>>() { IsMatch = false, Exception = new InvalidCrypticEntryException("INVALID RATE FORMAT") };

                    voucherType.Add(charge);
                }

                if (voucherType.Count == 0)
                    return new CrypticCommandMatchResponse<List<object>>() { IsMatch = false, Exception = new InvalidCrypticEntryException("INVALID ELECTRONIC VOUCHER TYPE FORMAT") };


                return new CrypticCommandMatchResponse<List<object>>()
                            {
                                ReturnObject = voucherType,
                                MatchedString = match.Groups[0].ToString(),
                                IsMatch = true
                            };
            }
            else
            {
                CrypticCommandMatchResponse<List<object>> response = new CrypticCommandMatchResponse<List<object>>() { IsMatch = false };

                // Only "EV-" triggers the error text here. An unmatched "EVV-" returns no
                // exception, because that string does not contain "EV-".
                if (command.Contains("EV-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID ELECTRONIC VOUCHER TYPE FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for electronic voucher billing number, if found returns the vaue in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetElectronicVoucherBillingNumber(string command)
        {
            Regex regex = new Regex(@"/?BN-(?<number>[A-Z0-9]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    ReturnObject = match.Groups["number"].ToString(),
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                if (command.Contains("BN-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID ELECTRONIC VOUCHER BILLING NUMBER FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for Billing Reference Number, if found returns the vaue in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetBillingReferenceNumber(string command)
        {
            Regex regex = new Regex(@"/?BR-(?<number>[A-Z0-9]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    ReturnObject = match.Groups["number"].ToString(),
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                if (command.Contains("BR-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID BILLING REFERENCE NUMBER FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for car delivery address, if found returns the vaue in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a CarAddress object as returnObject</returns>
        public static CrypticCommandMatchResponse<CarAddress> GetCarDeliveryAddress(string command)
        {
            // The address may contain '*', spaces and hyphens so that the keyed components stay
            // together. It stops at '/' or at any lower-case or other character not in the class.
            Regex regex = new Regex(@"/?DE-(?<address>[A-Z0-9\*\s-]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<CarAddress>()
                {
                    ReturnObject = GetCarAddress(match.Groups["address"].ToString()),
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            else
            {
                CrypticCommandMatchResponse<CarAddress> response = new CrypticCommandMatchResponse<CarAddress>() { IsMatch = false };

                if (command.Contains("DE-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID CAR DELIVERY ADDRESS FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for car collection address, if found returns the vaue in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a CarAddress object as returnObject</returns>
        public static CrypticCommandMatchResponse<CarAddress> GetCarCollectionAddress(string command)
        {
            // This uses the same character set and parsing as the delivery address. Only the
            // prefix and the error text differ.
            Regex regex = new Regex(@"/?CA-(?<address>[A-Z0-9\*\s-]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<CarAddress>()
                {
                    ReturnObject = GetCarAddress(match.Groups["address"].ToString()),
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            else
            {
                CrypticCommandMatchResponse<CarAddress> response = new CrypticCommandMatchResponse<CarAddress>() { IsMatch = false };

                if (command.Contains("CA-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID CAR COLLECTION ADDRESS FORMAT");

                return response;
            }
        }


        /// <summary>
        /// processes a address string into CarAddress Object
        /// </summary>
        /// <param name="command">string address seperated by '*'</param>
        /// <returns>CarAddress object</returns>
        private static CarAddress GetCarAddress(string command)
        {
            CarAddress address = new CarAddress();

            // The components are separated by '*', and empty pieces from doubled or trailing
            // separators are skipped. Example: "A-1 MAIN ST*C-TOWN*Y-US" sets Street, City and
            // CountryCode.
            string[] addressComponents = command.Split("*".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            foreach (string component in addressComponents)
            {
                // Splitting on every '-' means only the text between the key and the next hyphen
                // is kept. A recognised key letter with no '-' after it leaves value with one
                // element, and value[1] then throws IndexOutOfRangeException.
                string[] value = component.Split('-');

                //                A-Street 
                //                C-City
                //                S-State
                //                Y-Country
                //                P-Postal Code
                //                T-Phone
                //                I-Site Identification
                //                L-Location Name
                switch(value[0])
                {
                    case "A": address.Street = value[1]; break;
                    case "C": address.City = value[1]; break;
                    case "S": address.StateCode = value[1]; break;
                    case "Y": address.CountryCode = value[1]; break;
                    case "P": address.PostalCode = value[1]; break;
                    case "T": address.PhoneNumber = value[1]; break;
                    case "I": address.SiteIdentification = value[1]; break;
                    case "L": address.LocationName = value[1]; break;
                    default: break;
                }


            }

            // Fields with no key in the input keep their default values.
            return address;
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for hotel address, if found returns the vaue in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetHotelAddress(string command)
        {
            // The hotel address accepts the same '*' separated text as the car addresses, but it
            // is returned unsplit as one string.
            Regex regex = new Regex(@"/?W-(?<address>[A-Z0-9\*\s-]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    ReturnObject = match.Groups["address"].ToString(),
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                if (command.Contains("W-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID HOTEL ADDRESS FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for promotional code, if found returns the vaue in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetPromotionalCode(string command)
        {
            Regex regex = new Regex(@"/?PC-(?<number>[A-Z0-9]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    ReturnObject = match.Groups["number"].ToString(),
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                if (command.Contains("PC-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID PROMOTIONAL CODE FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for currency code for rates in other currency, if found returns the vaue in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a Currency object as returnObject</returns>
        public static CrypticCommandMatchResponse<Currency> GetAlternateCurrencyCode(string command)
        {
            // Exactly three capital letters are required. Any letters after the first three are
            // not part of the match.
            Regex regex = new Regex(@"/?AC-(?<code>[A-Z]{3})", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<Currency>()
                {
                    ReturnObject = new Currency(match.Groups["code"].ToString()),
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            else
            {
                CrypticCommandMatchResponse<Currency> response = new CrypticCommandMatchResponse<Currency>() { IsMatch = false };

                if (command.Contains("AC-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID CURRENCY CODE");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for customer customer identification number, if found returns the vaue in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetCustomerIdNumber(string command)
        {
            Regex regex = new Regex(@"/?ID-(?<number>[A-Z0-9]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    ReturnObject = match.Groups["number"].ToString(),
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                if (command.Contains("ID-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID CUSTOMER ID FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for rates, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a List of object type as returnObject. If currency is present it's the first value else charge is the first. Charge is always the last value.</returns>
        public static CrypticCommandMatchResponse<List<object>> GetRate(string command)
        {
            // The currency part allows zero to three letters, so one or two letters are accepted
            // as a currency as well. The charge must be digits, optionally followed by exactly two
            // decimals. Examples: "DC-USD45.50" gives [USD, 45.5], and "RQ-120" gives [120].
            Regex regex = new Regex(@"/?(DC|RQ)-(?<currency>[A-Z]{0,3})?(?<charge>(\d)+(\.\d{2})?)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
            {
                List<object> rate = new List<object>(2);

                // The currency is added only when letters were typed, so the list has one or two
                // items and the charge is always last.
                if (!string.IsNullOrEmpty(match.Groups["currency"].ToString()))
                    rate.Add(new Currency(match.Groups["currency"].ToString()));

                double charge = 0d;
                if (!double.TryParse(match.Groups["charge"].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out charge))
                {
                    CrypticCommandMatchResponse<List<object>> failResponse = new CrypticCommandMatchResponse<List<object>>() { IsMatch = false };
                    failResponse.Exception = new InvalidCrypticEntryException("INVALID RATE FORMAT");

                    return failResponse;
                }

                rate.Add(charge);

                return new CrypticCommandMatchResponse<List<object>>()
                {
                    ReturnObject = rate,
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            }
            else
            {
                CrypticCommandMatchResponse<List<object>> response = new CrypticCommandMatchResponse<List<object>>() { IsMatch = false };

                // Either prefix present without a valid charge produces the same error as an
                // unparsable charge.
                if (command.Contains("DC-") || command.Contains("RQ-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID RATE FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for flight info, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a List of object type. The first value is the flight Vendor as AirVendor type. The second value is flight number as int type</returns>
        public static CrypticCommandMatchResponse<List<object>> GetFlightDetails(string command)
        {
            // This is the only pattern anchored to the start of the input, and it has no prefix.
            // The input must begin with two letters and one to four digits. Example: "XY123" gives
            // [XY, 123].
            Regex regex = new Regex(@"^((?<vendor>[A-Z]{2})(?<flightNumber>\d{1,4}))", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
            {
                List<object> flightInfo = new List<object>(2);

                flightInfo.Add(new AirVendor(match.Groups["vendor"].ToString()));
                flightInfo.Add(Convert.ToInt32(match.Groups["flightNumber"].ToString()));

                return new CrypticCommandMatchResponse<List<object>>()
                            {
                                ReturnObject = flightInfo,
                                IsMatch = true,
                                MatchedString = match.Groups[0].ToString()
                            };
            }
            else
            {
                // No exception is set here, because there is no prefix whose presence would show
                // that the agent meant to type a flight.
                CrypticCommandMatchResponse<List<object>> response = new CrypticCommandMatchResponse<List<object>>() { IsMatch = false };

                return response;
            }

        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for property id, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetPropertyId(string command)
        {
            // The ID must be four to five letters or digits. Longer text still matches on its
            // first five characters. "P-" is also the tail of longer prefixes such as "PUP-", both
            // for this regex and for the substring check below.
            Regex regex = new Regex(@"/?P-(?<propertyId>[A-Z0-9]{4,5})", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    IsMatch = true,
                    MatchedString = match.Groups[0].ToString(),
                    ReturnObject = match.Groups["propertyId"].ToString()
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                // The substring test also fires on longer prefixes that end in "P-".
                if (command.Contains("P-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID PROPERTY ID FORMAT");

                return response;
            }
        }

        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for hotel name, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetHotelName(string command)
        {
            // Spaces are kept, so a multi-word name is returned whole up to the next '/'.
            Regex regex = new Regex(@"/?H-(?<name>[A-Z0-9\s]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    IsMatch = true,
                    MatchedString = match.Groups[0].ToString(),
                    ReturnObject = match.Groups["name"].ToString()
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                // "H-" also occurs at the end of other prefixes, so an unmatched entry containing
                // one of them gets this hotel name error.
                if (command.Contains("H-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID HOTEL NAME FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for passive remarks, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a List of string object as returnObject</returns>
        public static CrypticCommandMatchResponse<List<string>> GetPassiveRemarks(string command)
        {
            // The '*' in the character class is literal. It is kept so that several remarks can be
            // typed in one command.
            Regex regex = new Regex(@"/?RK-(?<remarks>[A-Z0-9\s*]+)", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
            {
                // Empty entries are removed. Example: "RK-ONE*TWO**THREE" gives ["ONE", "TWO",
                // "THREE"].
                List<string> remarks = match.Groups["remarks"].ToString().Split("*".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList<string>();

                return new CrypticCommandMatchResponse<List<string>>()
                {
                    ReturnObject = remarks,
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            }
            else
            {
                CrypticCommandMatchResponse<List<string>> response = new CrypticCommandMatchResponse<List<string>>() { IsMatch = false };

                if (command.Contains("RK-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID REMARKS FORMAT");

                return response;
            }
        }


        /// <summary>
        /// Checks if the Cryptic contains a Cryptic command for Booking Reason, if found returns the value in the response's return object;
        /// </summary>
        /// <param name="command">the Cryptic Command to be checked for in the input cryptic string</param>
        /// <returns>CrypticCommandMatchResponse with a string object as returnObject</returns>
        public static CrypticCommandMatchResponse<string> GetBookingReason(string command)
        {
            // Only the first letter after "BC-" is taken. Any following characters are left out of
            // MatchedString.
            Regex regex = new Regex(@"/?BC-(?<reason>[A-Z]{1})", RegexOptions.Compiled);
            Match match = regex.Match(command);

            if (match.Success)
                return new CrypticCommandMatchResponse<string>()
                {
                    ReturnObject = match.Groups["reason"].ToString(),
                    MatchedString = match.Groups[0].ToString(),
                    IsMatch = true
                };
            else
            {
                CrypticCommandMatchResponse<string> response = new CrypticCommandMatchResponse<string>() { IsMatch = false };

                if (command.Contains("BC-"))
                    response.Exception = new InvalidCrypticEntryException("INVALID BOOKING REASON FORMAT");

                return response;
            }
        }
    }
}
