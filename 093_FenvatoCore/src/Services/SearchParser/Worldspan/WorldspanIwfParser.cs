/*
 * Reads IWF entries from a PNR's first business file (level 2, "*" prefix) and first personal file
 * (level 3, "-" prefix) by sending direct commands through the command provider. From them it
 * fills booking preferences, a credit card and a frequent traveller number.
 * ParseIwfIntoBookingPreferences fetches the card lists, the personal frequent traveller list and,
 * for each file, the RIHN pages for the search location and for the generic "***" location. Each
 * RIHN request is followed directly by "MB" requests for further pages. The combined result is
 * cached in iwfContent per file-and-location key. UpdateBookingPreferences then asks
 * GetMatchedIwfEntry for the best entry of each level, which stamps a match priority on it, and
 * GetIwfProperty merges the two entries field by field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Hub;

namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    /// <summary>
    /// Represents a worldspan iwf parser.
    /// </summary>
    public class WorldspanIwfParser
    {
        /// <summary>
        /// The level numbers serve both as keys of the card dictionary and as the IwfLevel of each
        /// entry.
        /// </summary>
        private const int IwfLevel2 = 2;
        private const int IwfLevel3 = 3;
        /// <summary>
        /// Wildcard codes: in GetMatchedIwfEntry, entries read with the "***" location and lines
        /// whose chain is "**" apply to any city or chain.
        /// </summary>
        private const string GenericCityCode = ("*" + "*" + "*");
        private const string GenericChainCode = ("*" + "*");
        /// <summary>
        /// Response markers: "DISPLAY INDEX " means the file shows nothing for the location,
        /// "INVALID" on an MB page ends paging, and a response starting with the reference code
        /// text triggers a retry with the location it suggests.
        /// </summary>
        private const string NoConfigKeyword = ("DISPLAY" + " " + "INDEX" + " ");
        private const string NoPagingKeyword = ("INVALID");
        private const string InvalidReferenceCode = ("REFERENCE CODE NOT ALLOWED");

        private readonly IWorldSpanCommandProvider worldspanProvider;
        /// <summary>
        /// There is one pattern per entry field. Each value group is optional, so a field line that
        /// is present but blank still matches with an empty value, which keeps the i-th match of
        /// every pattern tied to the i-th entry. E.g. "01C HI  P AB12" gives chain "HI" and
        /// property "AB12".
        /// </summary>
        private readonly Regex regexChainAndPostal = new Regex("[0-9]{2}C" + @"\s" + "(?<chain>[A-Z\\*]{2})?" + @"\s+" + "P" + @"\s" + "(?<property>[A-Z\\d]+)?", RegexOptions.Compiled);
        /// <summary>
        /// The booking source is taken lazily up to the whitespace before "G". The two digits after
        /// "G" are the card line later looked up in the RIFP list.
        /// </summary>
        private readonly Regex regexBsAndCC = new Regex("BS" + @"\s+" + "(?<bookSource>[\\w\\s\\-]+?)?" + @"\s+" + "G" + @"\s" + "(?<ccLine>[0-9]{2})?", RegexOptions.Compiled);
        private readonly Regex regexCD = new Regex(@"[\|\s]" + "CD" + @"\s{0,22}" + "(?<corpDiscount>[A-Z0-9]+)?", RegexOptions.Compiled);
        /// <summary>
        /// SI and SP values must be closed by a "|"; ParseIwfData appends a final "|" so the last
        /// field on a page can close.
        /// </summary>
        private readonly Regex regexSI = new Regex(@"\|" + "SI" + @"\s+" + "(?<specialInfo>[^|.]+)?" + @"\|", RegexOptions.Compiled);
        private readonly Regex regexSP = new Regex(@"\|" + "SP" + @"\s+" + "(?<specialPrint>[^|.]+)?" + @"\|", RegexOptions.Compiled);
        private readonly Regex regexFT = new Regex(@"\s+" + "FT" + @"\s+" + "(?<freqTraveler>[A-Z0-9]+)?", RegexOptions.Compiled);
        private readonly Regex regexFG = new Regex(@"\s+" + "FG" + @"\s+" + "(?<freqGuest>[A-Z0-9]+)?", RegexOptions.Compiled);
        /// <summary>
        /// Entries are only ever added, so a repeated call for the same files and location reuses
        /// the first result without sending any commands.
        /// </summary>
        private readonly Dictionary<string, IwfData> iwfContent = new Dictionary<string, IwfData>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WorldspanIwfParser"/> class.
        /// </summary>
        /// <param name="worldspanProvider">The worldspan command provider.</param>
        public WorldspanIwfParser(IWorldSpanCommandProvider worldspanProvider)
        {
            this.worldspanProvider = worldspanProvider;
        }

        /// <summary>
        /// Parses Interactive Word Files available in the context PNR and rewrites the booking preferences according to the matched IWF entry.
        /// </summary>
        /// <param name="preferences">The booking preferences that the IWF data will be parsed into.</param>
        /// <param name="pnr">The context PNR.</param>
        /// <param name="hotelIdentifier">The hotel identifier.</param>
        /// <param name="locationCode">The search location code.</param>
        /// <param name="searchParameters">The search parameters.</param>
        /// <returns><c>true</c>, if the parser was successful, otherwise <c>false</c>.</returns>
        public bool ParseIwfIntoBookingPreferences(IBookingPreferences preferences, IPnrDetails pnr, IHotelIdentifier hotelIdentifier, string locationCode, ISearchParameters searchParameters)
        {
            // Nothing is read or changed when the PNR has no IWFs or no search parameters are
            // given; the caller's preferences stay as they were.
            if (!pnr.HasInteractiveWordFiles || searchParameters == null)
            {
                return false;
            }

            if (((pnr.BusinessFileNames == null) || (pnr.BusinessFileNames.Count == 0)) &&
                ((pnr.PersonalFileNames == null) || (pnr.PersonalFileNames.Count == 0)))
            {
                return false;
            }

            // The first business file name is read only when one exists.
            var l2File = pnr.BusinessFileNames?.Count > 0 ? string.Format("*{0}", pnr.BusinessFileNames[0]) : null;
            // The "-" prefix makes GetIwfLevelByFileName treat the personal file as level 3; the
            // "*" business file counts as level 2.
            var l3File = pnr.PersonalFileNames?.Count > 0 ? string.Format("-{0}", pnr.PersonalFileNames[0]) : null;
            var fileNames = new[] { l2File, l3File };

            // Location order is the search airport, then the city code, then the passed-in code.
            // E.g. with no airport and city "LON", "LON" is queried even if locationCode differs.
            var priorityLocationCode = searchParameters.Airport ?? searchParameters.HotelAddressParameters.CityCode ?? locationCode;

            IwfData iwfData;
            // Null file names join as empty text, so a PNR with only business file "B1" and
            // location "LON" gives the key "*B1||LON".
            var key = string.Join("|", l2File, l3File, priorityLocationCode);

            if (!this.iwfContent.TryGetValue(key, out iwfData))
            {
                try
                {
                    var iwfEntries = new List<WorldspanIwfData>();
                    // Cards are read for both levels, but frequent travellers only from the
                    // personal file. Both lists are read before any entries.
                    var allCCs = this.GetAllCreditCardsList(l3File, l2File);
                    var allFapsiFTs = this.ParseFrequentTravelerList(l3File);
                    // The business file is read first, then the personal file. Each is read for
                    // the priority location when that is non-empty, then for "***". ParseIwfData
                    // may rewrite priorityLocationCode by ref, so a corrected code from the first
                    // file is used for the second file and is stored in the cache.
                    foreach (var fileName in fileNames.Where(f => !string.IsNullOrWhiteSpace(f)))
                    {
                        if (!string.IsNullOrEmpty(priorityLocationCode))
                        {
                            this.ParseIwfData(fileName, ref priorityLocationCode, iwfEntries);
                        }

                        // A constant can't be passed by ref, hence this local; any rewrite of it
                        // is dropped.
                        string genericLocationCode = GenericCityCode;
                        this.ParseIwfData(fileName, ref genericLocationCode, iwfEntries);
                    }

                    iwfData = new IwfData { CreditCards = allCCs, FrequentTravelers = allFapsiFTs, IwfEntries = iwfEntries, LocationCode = priorityLocationCode };
                    this.iwfContent.Add(key, iwfData);
                }
                catch
                {
                    return false;
                }
            }

            // The stored location is used, which may be the code the response suggested rather
            // than the one first asked for.
            UpdateBookingPreferences(preferences, searchParameters, hotelIdentifier, iwfData, iwfData.LocationCode);
            return true;
        }

        private static void UpdateBookingPreferences(IBookingPreferences preferences, ISearchParameters searchParameters, IHotelIdentifier hotelIdentifier, IwfData iwfData, string locationCode)
        {
            // Each level gets its own best entry. GetMatchedIwfEntry also stamps its priority,
            // which GetIwfProperty compares when both levels match.
            var l3Data = GetMatchedIwfEntry(iwfData.IwfEntries.Where(e => e.IwfLevel == IwfLevel3), locationCode, hotelIdentifier);
            var l2Data = GetMatchedIwfEntry(iwfData.IwfEntries.Where(e => e.IwfLevel == IwfLevel2), locationCode, hotelIdentifier);
            // GetIwfProperty needs at least one non-null entry, and this return guarantees it.
            if ((l2Data == null) && (l3Data == null))
            {
                return;
            }

            // These fields are overwritten even when the merged value is null or empty.
            preferences.BookingSource = GetIwfProperty(l3Data, l2Data, iwf => iwf.BookingSource);
            preferences.SpecialPrint = GetIwfProperty(l3Data, l2Data, iwf => iwf.SpeciaPrint);
            preferences.SpecialInformation = GetIwfProperty(l3Data, l2Data, iwf => iwf.SpecialInformation);
            // Corporate discount and frequent guest numbers come only from entries whose chain is
            // "**" or the hotel's own chain. An entry matched by property code under another chain
            // contributes nothing here.
            preferences.CorporateDiscountNumber = GetIwfProperty(l3Data, l2Data, iwf => iwf.CorporateDiscountNumber,
                iwf => iwf.ChainCode == GenericChainCode || iwf.ChainCode == hotelIdentifier.HotelChain);
            preferences.FrequentGuestNumber = GetIwfProperty(l3Data, l2Data, iwf => iwf.FrequentGuestNumber,
            iwf => iwf.ChainCode == GenericChainCode || iwf.ChainCode == hotelIdentifier.HotelChain);

            string frequentTravellerNumber = null;
            iwfData.FrequentTravelers.TryGetValue(l3Data?.FrequentTravellerIndex ?? 0, out frequentTravellerNumber);
            if ((l3Data != null) && !string.IsNullOrEmpty(frequentTravellerNumber))
            {
                preferences.FrequentTravellerNumber = frequentTravellerNumber;
            }

            ICreditCardDetails creditCard = null;
            // An index of 0 or one missing from the card list of its entry's file sets the card
            // to null. The level is 0 exactly when the index is, so both picks take the same entry.
            var creditCardIndex = GetIwfProperty(l3Data, l2Data, iwf => iwf.CreditCardIndex);
            var creditCardLevel = GetIwfProperty(l3Data, l2Data, iwf => iwf.CreditCardIndex == 0 ? 0 : iwf.IwfLevel);
            if (iwfData.CreditCards.TryGetValue(creditCardLevel, out var creditCards))
            {
                creditCards.TryGetValue(creditCardIndex, out creditCard);
            }

            preferences.CreditCard = creditCard;
        }

        private static T GetIwfProperty<T>(WorldspanIwfData l3, WorldspanIwfData l2, Func<WorldspanIwfData, T> selector, Func<WorldspanIwfData, bool> condition = null) where T : IComparable<T>
        {
            // With only one entry, its value is returned, or default when the condition rejects
            // that entry.
            if ((l3 != null) && (l2 == null))
            {
                if ((condition != null) && !condition(l3))
                {
                    return default(T);
                }

                return selector(l3);
            }

            if ((l3 == null) && (l2 != null))
            {
                if ((condition != null) && !condition(l2))
                {
                    return default(T);
                }

                return selector(l2);
            }

            WorldspanIwfData preferredEntry = null;
            WorldspanIwfData nonPreferredEntry = null;
            // Level 2 wins only with a strictly greater priority; a tie goes to level 3.
            if (l2.Priority > l3.Priority)
            {
                preferredEntry = l2;
                nonPreferredEntry = l3;
            }
            else
            {
                preferredEntry = l3;
                nonPreferredEntry = l2;
            }

            var preferredValue = selector(preferredEntry);
            // A preferred value counts only when it is non-null, has non-empty text, differs from
            // default(T) (0 for ints) and passes the condition. E.g. a preferred card index 0
            // against another entry's 5 yields 5.
            if ((((preferredValue != null) && !string.IsNullOrEmpty(preferredValue.ToString())) && (preferredValue.CompareTo(default(T)) != 0)) && ((condition == null) || condition(preferredEntry)))
            {
                return preferredValue;
            }

            // The fallback entry's value is returned as it is, even when empty, as long as that
            // entry passes the condition.
            if ((condition != null) && !condition(nonPreferredEntry))
            {
                return default(T);
            }

            return selector(nonPreferredEntry);
        }

        private static WorldspanIwfData GetMatchedIwfEntry(IEnumerable<WorldspanIwfData> iwfEntries, string cityCode, IHotelIdentifier hotelIdentifier)
        {
            // Search order: a property-code match among "***" entries of any chain; then the given
            // city with the hotel's chain; the given city with "**"; "***" with the hotel's chain;
            // and finally "***" with "**". The first hit ends the search, and only the property
            // step accepts entries that carry a property code.
            var entry = iwfEntries.FirstOrDefault(e => (e.CityCode == GenericCityCode) && (e.PropertyCode == hotelIdentifier.PropertyIdentifier));
            AssignEntryPriority(entry, IwfEntryPriority.PropertyCode);

            // The city steps are skipped when the location code is empty, e.g. when the refusal
            // response named no replacement code.
            if ((entry == null) && !string.IsNullOrEmpty(cityCode))
            {
                entry = iwfEntries.FirstOrDefault(e => (e.CityCode == cityCode) && (e.ChainCode == hotelIdentifier.HotelChain) && string.IsNullOrEmpty(e.PropertyCode));
                AssignEntryPriority(entry, IwfEntryPriority.SpecificCityAndSpecificChain);
                if (entry == null)
                {
                    entry = iwfEntries.FirstOrDefault(e => (e.CityCode == cityCode) && (e.ChainCode == GenericChainCode) && string.IsNullOrEmpty(e.PropertyCode));
                    AssignEntryPriority(entry, IwfEntryPriority.SpecificCityAndGenericChain);
                }
            }

            if (entry == null)
            {
                entry = iwfEntries.FirstOrDefault(e => (e.CityCode == GenericCityCode) && (e.ChainCode == hotelIdentifier.HotelChain) && string.IsNullOrEmpty(e.PropertyCode));
                AssignEntryPriority(entry, IwfEntryPriority.GenericCityAndSpecificChain);
                if (entry == null)
                {
                    entry = iwfEntries.FirstOrDefault(e => (e.CityCode == GenericCityCode) && (e.ChainCode == GenericChainCode) && string.IsNullOrEmpty(e.PropertyCode));
                    AssignEntryPriority(entry, IwfEntryPriority.GenericCityAndGenericChain);
                }
            }

            return entry;
        }

        /// <summary>
        /// The priority is written onto the entry itself, which lives in the cached list, so each
        /// later match of the same entry overwrites it.
        /// </summary>
        private static void AssignEntryPriority(WorldspanIwfData entry, IwfEntryPriority priority)
        {
            if (entry != null)
            {
                entry.Priority = priority;
            }
        }

        private Dictionary<int, Dictionary<int, ICreditCardDetails>> GetAllCreditCardsList(string l3File, string l2File)
        {
            // Each file numbers its own card lines, so the personal and business cards are kept
            // apart by IWF level; the same line in both files names two different cards.
            var allCCs = new Dictionary<int, Dictionary<int, ICreditCardDetails>>();
            if (!string.IsNullOrEmpty(l3File))
            {
                allCCs[IwfLevel3] = this.ParseCreditCardsList(l3File);
            }

            if (!string.IsNullOrEmpty(l2File))
            {
                allCCs[IwfLevel2] = this.ParseCreditCardsList(l2File);
            }

            return allCCs;
        }

        private Dictionary<int, ICreditCardDetails> ParseCreditCardsList(string fileName)
        {
            var command = this.worldspanProvider.RunDirectCommand(string.Format("G*{0}#RIFP", fileName), true);

            // firstLineRegex only locates the first card line. rifpRegex reads each full line:
            // line number, CC or DEPCC, a two-letter code, a 12 to 19 digit number, an "N" plus
            // four-digit expiry, an "N", and an optional holder.
            var firstLineRegex = new Regex("(?<line>[0-9]{2})" + @"\s+" + "(CC|DEPCC)");
            var rifpRegex = new Regex("(?<line>[0-9]{2})" + @"\s+" + "(?<paymentType>CC|DEPCC)" + @"\s+" + "(?<code>[A-Z]{2})" + @"\s+" + "(?<number>[0-9]{12,19})" + @"\s+" + "(?<exp>" + "N" + "[0-9]{4})" + @"\s+" + "N" + @"\s+" + "(?<holder>[A-Z0-9.\\*\\s\\-]+)?");
            var ccList = new Dictionary<int, ICreditCardDetails>();

            var result = firstLineRegex.Match(command);

            if (!result.Success)
            {
                return ccList;
            }

            var currentLine = int.Parse(result.Groups["line"].Value);
            while (true)
            {
                currentLine++;
                var index = command.IndexOf(string.Format(" {0:D2} ", currentLine));
                if (index == -1)
                {
                    index = command.IndexOf(string.Format("|{0:D2} ", currentLine));
                    if (index < 0)
                    {
                        break;
                    }
                }
                else
                {
                    // The marker stops the holder group, which accepts spaces and digits but not
                    // "|", from running on into the next card line.
                    command = command.Insert(index + 1, "|");
                }
            }

            foreach (Match ccMatch in rifpRegex.Matches(command))
            {
                // The expiry drops its "N" and is read as a two-digit month followed by a
                // two-digit year.
                var expDate = ccMatch.Groups["exp"].Value.Replace("N", string.Empty);
                currentLine = int.Parse(ccMatch.Groups["line"].Value);
                var paymentType = (ccMatch.Groups["paymentType"].Value.Trim().ToUpper() == "DEPCC") ? PaymentCommandType.DepositCreditCard : PaymentCommandType.CreditCard;
                var cc = new CreditCardDetails
                    {
                        CardType = EnumHelper.StringToEnum<CreditCardCommandType>(ccMatch.Groups["code"].Value),
                        PaymentType = paymentType,
                        CardNumber = SecureStringHelper.ToSecureString(ccMatch.Groups["number"].Value),
                        HolderName = SecureStringHelper.ToSecureString(ccMatch.Groups["holder"].Value.Trim()),
                        ExpirationDate = DateTime.ParseExact(expDate, "MMyy", CultureInfo.InvariantCulture, DateTimeStyles.None)
                    };
                // A repeated line number makes Add throw, which ends the whole IWF read with
                // false.
                ccList.Add(currentLine, cc);
            }

            return ccList;
        }

        private Dictionary<int, string> ParseFrequentTravelerList(string fileName)
        {
            var emptyCollection = new Dictionary<int, string>();
            // Only the personal file name is passed in. A null name, or a response without the
            // CARRIER FREQUENT TRAVELER header, yields an empty map.
            if (string.IsNullOrEmpty(fileName))
            {
                return emptyCollection;
            }

            var command = this.worldspanProvider.RunDirectCommand(string.Format("G*{0}#RIFF", fileName), true);

            var checkRegex = new Regex("CARRIER" + @"\s+" + "FREQUENT TRAVELER", RegexOptions.Compiled);
            var rifpRegex = new Regex("(?<line>[0-9]{2})" + @"\s+" + "(?<carier>[A-Z0-9]{2})" + @"\s+" + "(?<ftNumber>[A-Z0-9]{5,})", RegexOptions.Compiled);

            if (!checkRegex.IsMatch(command))
            {
                return emptyCollection;
            }

            foreach (Match ftMatch in rifpRegex.Matches(command))
            {
                var line = int.Parse(ftMatch.Groups["line"].Value);
                // The key is the line number and the value joins carrier and number, e.g. "01 XY
                // 12345" gives key 1 and value "XY12345". A repeated line number makes Add throw.
                var ftNumber = ftMatch.Groups["carier"].Value + ftMatch.Groups["ftNumber"].Value;

                emptyCollection.Add(line, ftNumber);
            }

            return emptyCollection;
        }

        private void ParseIwfData(string fileName, ref string locationCode, List<WorldspanIwfData> iwfData)
        {
            var iwfLevel = GetIwfLevelByFileName(fileName);
            bool isIwfLevel3 = (iwfLevel == IwfLevel3);
            // E.g. personal file "-P1" and city "LON" send "G*-P1#RIHNLON".
            var command = this.worldspanProvider.RunDirectCommand(string.Format("G*{0}#RIHN{1}", fileName, locationCode), true);

            // On a reference-code refusal, the caller's location code is replaced by the one
            // GetNewLocation reads. If the response suggests none, it is replaced by an empty
            // string and no second request is sent.
            if (command.StartsWith(InvalidReferenceCode))
            {
                locationCode = GetNewLocation(command);
                if (!string.IsNullOrEmpty(locationCode))
                {
                    command = this.worldspanProvider.RunDirectCommand(string.Format("G*{0}#RIHN{1}", fileName, locationCode), true);
                }
            }

            // Nothing is added when the file has no entries for the location.
            if (command.Contains(NoConfigKeyword))
            {
                return;
            }

            // A trailing "|" lets the SI and SP patterns close on the last field. It also makes
            // this page comparable with the next one, which is padded the same way.
            if (!command.EndsWith("|"))
            {
                command += "|";
            }

            while (true)
            {
                var chainAndPostal = this.regexChainAndPostal.Matches(command);
                var bsAndCC = this.regexBsAndCC.Matches(command);
                var cd = this.regexCD.Matches(command);
                var si = this.regexSI.Matches(command);
                var sp = this.regexSP.Matches(command);
                var ft = this.regexFT.Matches(command);
                var fg = this.regexFG.Matches(command);

                // Reads as many entries per page as every field pattern matched on that page.
                var entryCount = isIwfLevel3
                    ? new[] { chainAndPostal.Count, bsAndCC.Count, cd.Count, si.Count, sp.Count, ft.Count, fg.Count }.Min()
                    : new[] { chainAndPostal.Count, bsAndCC.Count, cd.Count, si.Count, sp.Count }.Min();
                // Matches are paired by index: the i-th chain line goes with the i-th BS, CD, SI
                // and SP lines, and on level 3 also with the i-th FT and FG lines.
                for (int i = 0; i < entryCount; i++)
                {
                    var cn = chainAndPostal[i].Groups;
                    var bs = bsAndCC[i].Groups;
                    var cdGroup = cd[i].Groups;
                    var siGroup = si[i].Groups;
                    var spGroup = sp[i].Groups;
                    // Level 2 pages aren't read for FT or FG, so those entries get
                    // FrequentTravellerIndex 0 and a null FrequentGuestNumber.
                    var ftGroup = isIwfLevel3 ? ft[i].Groups : null;
                    var fgGroup = isIwfLevel3 ? fg[i].Groups : null;

                    int ccNumber = 0;
                    int ftNumber = 0;
                    int.TryParse(bs["ccLine"].Value, out ccNumber);
                    int.TryParse(ftGroup?["freqTraveler"].Value, out ftNumber);

                    // CityCode is the code that was queried. Entries from the generic read
                    // therefore carry "***" and those from the located read carry the city, which
                    // is what GetMatchedIwfEntry compares.
                    var wsIwfData = new WorldspanIwfData
                    {
                        IwfLevel = iwfLevel,
                        CityCode = locationCode,
                        ChainCode = cn["chain"].Value,
                        PropertyCode = cn["property"].Value,
                        BookingSource = bs["bookSource"].Value,
                        CreditCardIndex = ccNumber,
                        CorporateDiscountNumber = cdGroup["corpDiscount"].Value,
                        SpecialInformation = siGroup["specialInfo"].Value.Trim(),
                        SpeciaPrint = spGroup["specialPrint"].Value.Trim(),
                        FrequentTravellerIndex = ftNumber,
                        FrequentGuestNumber = fgGroup?["freqGuest"].Value
                    };

                    // Entries with a blank chain are dropped.
                    if (!wsIwfData.IsEmpty)
                    {
                        iwfData.Add(wsIwfData);
                    }
                }

                // MB asks for the next page. An unchanged page, or one containing "INVALID", ends
                // the loop, which also covers a file with a single page.
                var nextCommand = this.worldspanProvider.RunDirectCommand("MB", false);
                if (!nextCommand.EndsWith("|"))
                {
                    nextCommand += "|";
                }

                if ((nextCommand == command) || nextCommand.Contains(NoPagingKeyword))
                {
                    break;
                }

                command = nextCommand;
            }
        }

        private static string GetNewLocation(string response)
        {
            // The response must contain "USE", which guarantees at least three characters. The
            // last three non-blank characters are taken as the code, e.g. "... USE LON " gives
            // "LON".
            if (!response.Contains("USE"))
            {
                return string.Empty;
            }

            response = response.TrimEnd();
            return response.Substring(response.Length - 3);
        }

        private static int GetIwfLevelByFileName(string fileName)
        {
            // Only a "-" prefix means level 3; any other name, including the "*" business file, is
            // level 2.
            if (!fileName.StartsWith("-"))
            {
                return IwfLevel2;
            }

            return IwfLevel3;
        }

        /// <summary>
        /// This is the value cached in iwfContent. As a struct it is copied out on lookup, but its
        /// dictionaries and entry list are shared references, so priorities stamped on entries
        /// persist.
        /// </summary>
        private struct IwfData
        {
            public Dictionary<int, Dictionary<int, ICreditCardDetails>> CreditCards { get; set; }

            public Dictionary<int, string> FrequentTravelers { get; set; }

            public IEnumerable<WorldspanIwfData> IwfEntries { get; set; }

            public string LocationCode { get; set; }
        }
    }
}
