/*
 * Turns a pipe-separated Worldspan PNR text into a PnrDetails object holding passengers, card
 * payment, remarks, phones, loyalty cards and file-name flags. ParsePnr walks the records once,
 * matching each against start patterns. A remark, special-service, phone, CPY or EOR start opens a
 * section; later records are handed to that section's Populate or Process method until one does
 * not match, which closes the section and lets the record be matched afresh. State carried between
 * records is the open-section flags, the current remark category and the last passenger names,
 * which feed loyalty cards that name no passenger.
 */
#region References

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Pnr;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;

#endregion

namespace Fenvato.DataServices.NewSearchBookService.Pnr
{
    internal class WorldspanPnrParser
    {
        /// <summary>
        /// Group 3 is only the first run of non-space characters after "FOP-" and any spaces, so
        /// text after a later space never reaches the card parser.
        /// </summary>
        private static readonly Regex FormOfPaymentPattern =
            new Regex(@"^(FOP-)(\s*)(\S*)", RegexOptions.Compiled);

        /// <summary>
        /// A leading number and dot, "CC", a two-character card type, the card digits, an N or P,
        /// then four digits read as month and two-digit year.
        /// </summary>
        private static readonly Regex CreditCardPattern =
            new Regex(@"^\d+\.CC(?<cardType>\S{2})(?<cardNumber>\d+)(N|P)(?<expiration>\d{4})", RegexOptions.Compiled);

        /// <summary>
        /// "M", exactly one non-space category character, then a hyphen; group 3 is the rest of the
        /// record, parsed as the first remark row.
        /// </summary>
        private static readonly Regex UniqueRemarkGroupStartPattern =
            new Regex(@"^M(\S{1})-(\s*)(.*)", RegexOptions.Compiled);

        /// <summary>
        /// Continuation row for remarks, identical to the special-service row pattern: a number, a
        /// dot, then free text.
        /// </summary>
        private static readonly Regex UniqueRemarkRowPattern =
            new Regex(@"^(\d+)\.(.*)", RegexOptions.Compiled);

        /// <summary>
        /// Anchored form that detects a passenger record; PassengerNamePattern below is the
        /// unanchored twin used to pull every passenger from that record.
        /// </summary>
        private static readonly Regex PassengerLinePattern =
            new Regex(@"^(\d+)\.(\d+)(\S*)/(\S*)\*(\S*)", RegexOptions.Compiled);

        private static readonly Regex PassengerNamePattern =
            new Regex(@"(\d+)\.(\d+)(\S*)/(\S*)\*(\S*)", RegexOptions.Compiled);

        private static readonly Regex SpecialServicesGroupStartPattern =
            new Regex(@"^G-(\s*)(.*)", RegexOptions.Compiled);

        private static readonly Regex SpecialServicesRowPattern =
            new Regex(@"^(\d+)\.(.*)", RegexOptions.Compiled);

        /// <summary>
        /// Group 2 is the airline code, group 5 the card number up to the last hyphen in that run,
        /// and group 6 the trailing passenger reference.
        /// </summary>
        private static readonly Regex SpecialServicesFrequentTravellerRowPattern =
            new Regex(@"^(\d+)\.SSRFQTV(\S{2})(\S{2})/(\S{2})(\S*)-(.*)", RegexOptions.Compiled);

        private static readonly Regex PhonesGroupStartPattern =
            new Regex(@"^P-(\s*)(.*)", RegexOptions.Compiled);

        /// <summary>
        /// Group 1 is the row number, group 3 the phone number up to the last hyphen before the
        /// slash, and group 4 the type code; the three-character group 2 is not stored.
        /// </summary>
        private static readonly Regex PhoneRowPattern =
            new Regex(@"^(\d+)\.(\S{3}) (\S*)-(\S*)/(.*)*", RegexOptions.Compiled);

        /// <summary>
        /// CPY keeps the whole remainder, while EOR keeps at most two whitespace-separated words
        /// after "EOR-".
        /// </summary>
        private static readonly Regex CpySectionPattern = new Regex(@"^(CPY-)([\s\S]+)$", RegexOptions.Compiled);
        private static readonly Regex EorSectionPattern = new Regex(@"^(EOR-)(\s*\S*\s*\S*)", RegexOptions.Compiled);

        public static IPnrDetails ParsePnr(string pnrString)
        {
            // These values persist across records: the category labels every remark row until
            // another remark start, and the names fall back into later loyalty cards.
            var currentUniqueRemarkCategory = string.Empty;
            var frequentTravellerPassengerLastName = string.Empty;
            var frequentTravellerPassengerName = string.Empty;

            // Each flag marks an open section whose following records are first tried as its
            // continuation rows.
            var frequentTravellerSection = false;
            var remarksParsing = false;
            var phonesBlockParsed = false;

            var cpyMatched = false;
            var eorMatched = false;

            // This object is filled in place and returned; Passengers is not set here, so it keeps
            // the PnrDetails default unless a passenger record appears.
            var emptyPnrDetails = new PnrDetails
            {
                Remarks = new List<PnrRemark>(),
                PhoneNumbers = new List<PnrPhoneNumber>(),
                FrequentFlyerCards = new List<FrequentFlyerCard>(),
                BusinessFileNames = new List<string>(),
                IsOnePData = true,
                PersonalFileNames = new List<string>()
            };

            // An empty string still runs the loop, but its single empty record matches nothing and
            // the same empty object is returned.
            if (pnrString == null)
            {
                return emptyPnrDetails;
            }

            // Trimming matters because every start pattern is anchored at the beginning of the
            // record.
            var allRecords = pnrString
                .Split('|').Select(el => el.Trim());

            foreach (var record in allRecords)
            {
                #region Processing sections

                // Process different sections

                if (remarksParsing)
                {
                    if (PopulateUniqueRemark(record, emptyPnrDetails, currentUniqueRemarkCategory))
                    {
                        continue;
                    }
                    // A record that is not a row closes the section and falls through, so it can
                    // still start a passenger, payment or another section.
                    remarksParsing = false;
                }

                if (frequentTravellerSection)
                {
                    if (PopulateFrequentTraveller(record, emptyPnrDetails, frequentTravellerPassengerName, frequentTravellerPassengerLastName))
                    {
                        continue;
                    }
                    frequentTravellerSection = false;
                }

                if (phonesBlockParsed)
                {
                    if (PopulatePhone(record, emptyPnrDetails))
                    {
                        continue;
                    }
                    phonesBlockParsed = false;
                }

                if (cpyMatched)
                {
                    if (ProcessCpyLine(record, emptyPnrDetails))
                    {
                        continue;
                    }

                    cpyMatched = false;
                }

                if (eorMatched)
                {
                    if (ProcessEorLine(record, emptyPnrDetails))
                    {
                        continue;
                    }

                    eorMatched = false;
                }

                #endregion

                // The first passenger line also supplies the name for later loyalty-card rows that
                // name no passenger of their own. A record with no passenger line leaves both names empty.
                var passengerMatch = PassengerLinePattern.Match(record);

                if (passengerMatch.Success)
                {
                    // Each passenger record overwrites both names; the value stored in
                    // frequentTravellerPassengerName is group 3, the part before the slash, and
                    // PopulateFrequentTraveller receives it in its last-name parameter.
                    frequentTravellerPassengerName = passengerMatch.Groups[3].Value;
                    frequentTravellerPassengerLastName = passengerMatch.Groups[4].Value;

                    // For "1.1LAST/FIRST*X 2.1OTHER/NAME*Y" the anchored match succeeds and this
                    // loop adds two passengers, since the space ends the first match.
                    var passengerWithNameMatches = PassengerNamePattern.Matches(record);
                    foreach (Match passMatch in passengerWithNameMatches)
                    {
                        var firstName = passMatch.Groups[4].Value;
                        var lastName = passMatch.Groups[3].Value;
                        PopulatePassengerName(firstName, lastName, emptyPnrDetails);
                    }
                    continue;
                }

                var paymentMatch = FormOfPaymentPattern.Match(record);
                if (paymentMatch.Success)
                {
                    PopulatePaymentInfo(paymentMatch.Groups[3].Value, emptyPnrDetails);
                    continue;
                }

                var remarkMatch = UniqueRemarkGroupStartPattern.Match(record);
                if (remarkMatch.Success)
                {
                    remarksParsing = true;
                    // For "MX-1.TEXT" followed by "2.MORE", two remarks with category "X" and
                    // numbers 1 and 2 are added.
                    currentUniqueRemarkCategory = remarkMatch.Groups[1].Value;
                    PopulateUniqueRemark(remarkMatch.Groups[3].Value, emptyPnrDetails, currentUniqueRemarkCategory);
                    continue;
                }

                var specMatch = SpecialServicesGroupStartPattern.Match(record);
                if (specMatch.Success)
                {
                    frequentTravellerSection = true;
                    // The text after "G-" is parsed as the first row, using whatever names the
                    // latest passenger record left.
                    PopulateFrequentTraveller(specMatch.Groups[2].Value, emptyPnrDetails, frequentTravellerPassengerName, frequentTravellerPassengerLastName);
                    continue;
                }

                var phoneMatch = PhonesGroupStartPattern.Match(record);
                if (phoneMatch.Success)
                {
                    phonesBlockParsed = true;
                    PopulatePhone(phoneMatch.Groups[2].Value, emptyPnrDetails);
                    continue;
                }

                var cpyMatch = CpySectionPattern.Match(record);
                if (cpyMatch.Success)
                {
                    // There is no continue here, so the record is also tested against the EOR
                    // pattern, which is anchored on "EOR-" and cannot match this record.
                    cpyMatched = true;
                    ProcessCpyLine(cpyMatch.Groups[2].Value, emptyPnrDetails);
                }

                var eorMatch = EorSectionPattern.Match(record);
                if (eorMatch.Success)
                {
                    eorMatched = true;
                    // For "EOR-I*IWF OVERRIDE" group 2 is "I*IWF OVERRIDE", which clears the
                    // interactive-file flag.
                    ProcessEorLine(eorMatch.Groups[2].Value, emptyPnrDetails);
                }
            }

            return emptyPnrDetails;
        }

        private static bool ProcessCpyLine(string cpyLine, PnrDetails pnr)
        {
            var businessRegex = new Regex(@"[0-9]{0,3}.[NATE][ I]\*\*(?<business>[0-9.A-Z\s-@/\$]*)\s+\S+", RegexOptions.Compiled);
            var businessAgentRegex = new Regex(@"(\d*-[0-9A-Z]*/[0-9A-Z]{3}/[1-9][0-9][A-Z]{3}/\S*)", RegexOptions.Compiled);
            var personalBusinessRegex = new Regex(@"[0-9]{0,3}.[NATE][ I]\*\-(?<personal>([0-9.A-Z\s-@/\$]*)\*(?<business>[0-9.A-Z\s-@/\$]*))\s+\S+", RegexOptions.Compiled);
            var worldspanFileRegex = new Regex(@"[NATE][ I]\*");

            // Trailing whitespace is removed so the final whitespace-then-word part of the
            // business patterns must match real text.
            cpyLine = cpyLine.TrimEnd();

            var businessMatch = businessRegex.Match(cpyLine);
            var businessAgentMatch = businessAgentRegex.Match(cpyLine);
            var personalBusinessMatch = personalBusinessRegex.Match(cpyLine);


            if (worldspanFileRegex.IsMatch(cpyLine))
            {
                var pieces = new List<string> { @"NI**", @"NI*-", @"AI**", @"AI*-", @"TI**", @"TI*-", @"EI**", @"EI*-" };
                // The flag is overwritten on every matching line, so a later CPY line without any
                // of these eight markers resets it to false; an EOR override line also clears it.
                pnr.HasInteractiveWordFiles = pieces.Any(el => cpyLine.Contains(el));
            }

            // The plain business pattern is tried first; agent lines are only consumed, and
            // business names are deduplicated while personal names are always appended.
            if (businessMatch.Success)
            {
                var bus = businessMatch.Groups["business"].Value;
                if (!pnr.BusinessFileNames.Contains(bus))
                {
                    pnr.BusinessFileNames.Add(bus);
                }

                return true;
            }

            if (businessAgentMatch.Success)
            {
                return true;
            }

            if (personalBusinessMatch.Success)
            {
                var bus = personalBusinessMatch.Groups["business"].Value;
                if (!pnr.BusinessFileNames.Contains(bus))
                {
                    pnr.BusinessFileNames.Add(bus);
                }

                var personal = personalBusinessMatch.Groups["personal"].Value;
                pnr.PersonalFileNames.Add(personal);
                return true;
            }

            // Returning false closes the CPY section in ParsePnr.
            return false;
        }

        private static bool ProcessEorLine(string cpyLine, PnrDetails pnr)
        {
            // Only this override text counts; any other EOR line returns false and closes the EOR
            // section.
            if (cpyLine.Contains("I*IWF OVERRIDE"))
            {
                pnr.HasInteractiveWordFiles = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Pattern:
        /// G-
        /// </summary>
        private static bool PopulateFrequentTraveller(string specialServicePart, PnrDetails pnr, string passangerLastName, string passangerName)
        {
            // The return value follows the generic row pattern, so non-loyalty special-service
            // rows keep the section open but add no card.
            var match = SpecialServicesRowPattern.Match(specialServicePart);
            if (match.Success)
            {
                var matchSpecServ = SpecialServicesFrequentTravellerRowPattern.Match(specialServicePart);
                if (matchSpecServ.Success)
                {
                    // For "1.SSRFQTVXXHK/XX12345-1.1LAST/FIRST" the airline is "XX", the card
                    // "12345", and this reference gives last "LAST" and first "FIRST"; without a
                    // name in group 6 the last passenger record's names are used.
                    var passengerReference = Regex.Match(matchSpecServ.Groups[6].Value, @"^[\d.\s]*(?<last>[^/\s]+)/(?<first>[^*\s]+)");
                    pnr.FrequentFlyerCards.Add(new FrequentFlyerCard
                    {
                        // this is an airline code, which will be used to identify a loyalty program name
                        AirlineCode = matchSpecServ.Groups[2].Value,
                        CardNumber = matchSpecServ.Groups[5].Value,
                        PassengerFirstName = passengerReference.Success ? passengerReference.Groups["first"].Value : passangerName,
                        PassengerLastName = passengerReference.Success ? passengerReference.Groups["last"].Value : passangerLastName
                    });
                }
            }

            return match.Success;
        }

        /// <summary>
        /// Pattern:
        /// FOP-
        /// </summary>
        private static void PopulatePaymentInfo(string paymentInfoPart, PnrDetails pnr)
        {
            var match = CreditCardPattern.Match(paymentInfoPart);
            if (match.Success)
            {
                var creditCard = new CreditCardDetails();
                var cardTypeString = match.Groups["cardType"].Value;
                // Enum.TryParse also accepts numeric strings; an unparsed type leaves CardType at
                // its default.
                if (!string.IsNullOrEmpty(cardTypeString) && System.Enum.TryParse(cardTypeString, out CreditCardCommandType commandType))
                {
                    creditCard.CardType = commandType;
                }

                var cardNumber = match.Groups["cardNumber"].Value;
                if (!string.IsNullOrWhiteSpace(cardNumber))
                {
                    creditCard.CardNumber = cardNumber.ToSecureString();
                }

                // An impossible month makes ParseExact throw FormatException, which is not caught
                // here and leaves ParsePnr.
                creditCard.ExpirationDate = DateTime.ParseExact(match.Groups["expiration"].Value, "MMyy", CultureInfo.InvariantCulture, DateTimeStyles.None);

                pnr.PaymentInfo = new PaymentInfo
                {
                    PaymentType = PaymentType.CreditCard,
                    CreditCard = creditCard
                };
            }
        }

        /// <summary>
        /// Pattern:
        /// M-
        /// </summary>
        private static bool PopulateUniqueRemark(string remarkPart, PnrDetails pnr, string category)
        {
            // The row number is unbounded digits, so an overlong number makes int.Parse throw
            // OverflowException.
            var match = UniqueRemarkRowPattern.Match(remarkPart);
            if (match.Success)
            {
                pnr.Remarks.Add(new PnrRemark
                {
                    Category = category,
                    Number = int.Parse(match.Groups[1].Value),
                    Text = match.Groups[2].Value
                });
            }

            return match.Success;
        }

        /// <summary>
        /// Pattern:
        /// P-
        /// </summary>
        private static bool PopulatePhone(string phonePart, PnrDetails pnr)
        {
            // For "1.XYZ 12345-H/TEXT" the entry gets number 1, phone "12345" and type code "H".
            var match = PhoneRowPattern.Match(phonePart);
            if (match.Success)
            {
                pnr.PhoneNumbers.Add(new PnrPhoneNumber
                {
                    Number = int.Parse(match.Groups[1].Value),
                    PhoneNumber = match.Groups[3].Value,
                    TypeCode = match.Groups[4].Value
                });
            }

            return match.Success;
        }

        private static void PopulatePassengerName(string firstName, string lastName, PnrDetails pnr)
        {
            // The list is created even when both names are blank, so any passenger record leaves
            // Passengers non-null.
            if (pnr.Passengers == null)
            {
                pnr.Passengers = new List<PnrPassenger>();
            }

            if (string.IsNullOrWhiteSpace(firstName) && string.IsNullOrWhiteSpace(lastName))
            {
                return;
            }

            // FullName puts the last name first, so LAST and FIRST give "LAST FIRST".
            pnr.Passengers.Add(new PnrPassenger { LastName = lastName, FirstNameAndPrefix = firstName, FirstName = firstName, FullName = $"{lastName} {firstName}" });
        }
    }
}
