namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Documents;
    using System.Xml;

    using Autofac;

    using MvvmHelper;

    using Fenvato.Smartpoint.Controls;
    using Fenvato.Smartpoint.Enterprise.Helpers;
    using Fenvato.Smartpoint.Enterprise.Model;
    using Fenvato.Smartpoint.Enterprise.Utilities;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.PNR;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Properties;
    using Fenvato.GallaDor.Business.Interfaces;
    using Fenvato.GallaDor.Container;
    using Fenvato.GallaDor.Framework.Interfaces;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.Search;

    using Settings = Fenvato.Smartpoint.Plugins.AutoBenchmarking.Properties.Settings;

    /// <summary>
    /// RefileFares helper class
    /// </summary>
    public static class RefileFareHelper
    {
        /// <summary>
        /// The Quote command format
        /// </summary>
        private const string QuoteCommandFormat = "{0}FQM*";

        /// <summary>
        /// The regex pattern to recognize a FFN / LFN (filed / last filed fare)
        /// </summary>
        private const string FiledFareDisplayCommandPattern = @"\*(FF|LF)(?<FARENUM>\d+)";

        /// <summary>
        /// Apollo segments / passengers pattern
        /// </summary>
        private const string ApolloPassengersSegmentsPattern = @"T:\$B(P\d((\+|-)\d)*)?(/?S\d((\+|-)\d)*)?";

        /// <summary>
        /// Elsavan segments / passengers pattern
        /// </summary>
        private const string ElsavanPassengersSegmentsPattern = @"FQ(BB)?(P\d((\.|-)\d)*)?(/?S\d((\.|-)\d)*)?";

        /// <summary>
        /// The filesearch command format.
        /// </summary>
        private const string FsQuoteCommandFormat = @"FQM-{0}/PUB-{4}/NET-{3}/AGPR-{1}/AIRPR-{2}/ACC-{5}/ACCONLY-{6}/CNTRCT-{7}";

        /// <summary>
        /// The _public booking file service.
        /// </summary>
        private static readonly IBookingFileService BookingFileService;

        /// <summary>
        /// The string of last store price modifiers
        /// </summary>
        private static string lastStorePriceModifiers;

        /// <summary>
        /// Initializes static members of the <see cref="RefileFareHelper"/> class.
        /// </summary>
        static RefileFareHelper()
        {
            // The booking file service is resolved once for the whole class. Every static member
            // below depends on it, so the container must be ready before this class is first
            // touched.
            BookingFileService = PnrAssistContainer.Instance.Resolve<IBookingFileService>();
            // On a Sabre connection refile is switched off and the setting is saved. Every entry
            // point below checks EnableRefile, so they all do nothing on Sabre, and the setting
            // stays off in later sessions.
            if (PnrAssistContainer.Instance.Resolve<ITraveldataService>().CurrentGds == Gds.Sabre)
            {
                Settings.Default.EnableRefile = false;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Gets or sets the last FqBB cryptic command sent
        /// </summary>
        public static string LastFqbbEntry { get; set; }

        /// <summary>
        /// Determines whether the specified cryptic entry has a FF (Filed Fare Display) command
        /// </summary>
        /// <param name="crypticEntry">Cryptic entry</param>
        /// <param name="fareNumber">Filed Fare number</param>
        /// <returns><c>true</c> if the specified cryptic entry has a FF (Filed Fare Display) command; otherwise, <c>false</c></returns>
        public static bool IsFiledFareDisplayCommand(string crypticEntry, out int fareNumber)
        {
            fareNumber = 0;
            var isFilefaredisplayCommand = false;
            var pnrRefileMatch = Regex.Match(crypticEntry, FiledFareDisplayCommandPattern);
            if (pnrRefileMatch.Success)
            {
                isFilefaredisplayCommand = true;
                fareNumber = int.Parse(pnrRefileMatch.Groups["FARENUM"].Value);
            }

            return isFilefaredisplayCommand;
        }

        /// <summary>
        /// Appends the refile fare option link in terminal
        /// </summary>
        /// <param name="fareNumber">Filed Fare number</param>
        public static void AppendRefileFareOption(int fareNumber)
        {
            var currentBookingFile = BookingFileService.RetrieveCurrentBookingFile();
            // SingleOrDefault gives null when no filed fare has this number.
            // CanDisplayRefileOption then returns false for that null.
            var currentFiledFare = currentBookingFile.FiledFares.SingleOrDefault(f => f.Number == fareNumber);

            if (CanDisplayRefileOption(currentFiledFare))
            {
                var fareIdentifier = GetFiledFareIdentifier(currentFiledFare);
                var markingPrefix = string.Format(QuoteCommandFormat, fareIdentifier);
                var remark = GetQuoteRemark(currentBookingFile, markingPrefix, fareIdentifier);

                if (remark != null)
                {
                    // The link goes into the paragraph just before the last block of the terminal
                    // document, which is the block holding the displayed filed fare. If that block
                    // is not a Paragraph, nothing is added.
                    var paragraph =
                        UIHelper.Instance.CurrentTEControl.TerminalRTB.Document.Blocks.LastBlock.PreviousBlock as
                        Paragraph;
                    if (paragraph != null)
                    {
                        SmartRunHyperlink fareNumberLink = CreateRefileFareHyperlink(remark, currentFiledFare, markingPrefix, fareNumber);
                        paragraph.Inlines.Add(fareNumberLink);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the store fare modifiers for Freestyle Quote and stores the string for later user
        /// </summary>
        /// <param name="request">
        /// The request XML node.
        /// </param>
        public static void GetStorePriceModifiers(XmlNode request)
        {
            // These XPath expressions start with "//", so they search the whole request document,
            // not only below storePriceMods. The null check on this node is what decides whether
            // any modifiers are stored.
            var storePriceMods = request.SelectSingleNode("//*[starts-with(name(), 'PNRBFManagement')]//StorePriceMods");
            if (storePriceMods != null)
            {
                var privateFares = "N";
                var publishedFares = "N";
                var netFares = "N";
                var acctCodeRestricitive = "N";
                var publishedFareInd = "N";

                // A single space is used as the empty default so that every slot in the formatted
                // string holds a character. GetFareSearchObject trims these values back to empty.
                var privateFareCcpCode = " ";
                var privateFareAccountCode = " ";
                var privateFareContract = " ";

                // With no type restriction, all three fare types are switched on (see the else
                // branch). With a restriction, only the matching type is switched on.
                var pfTypeRestrict = storePriceMods.SelectSingleNode("//*[starts-with(name(), 'PNRBFManagement')]//StorePriceMods/SegSelection/SegRangeAry/SegRange/PFQual/PFTypeRestrict");
                if (pfTypeRestrict != null)
                {
                    switch (pfTypeRestrict.InnerText)
                    {
                        case "A":
                            publishedFares = "Y";
                            break;
                        case "G":
                            privateFares = "Y";
                            break;
                        case "N":
                            netFares = "Y";
                            break;
                    }
                }
                else
                {
                    publishedFares = "Y";
                    privateFares = "Y";
                    netFares = "Y";
                }

                var pcc = storePriceMods.SelectSingleNode("//*[starts-with(name(), 'PNRBFManagement')]//StorePriceMods/SegSelection/SegRangeAry/SegRange/PFQual/PCC");
                if (pcc != null)
                {
                    privateFareCcpCode = pcc.InnerText;
                }

                var acctCode = storePriceMods.SelectSingleNode("//*[starts-with(name(), 'PNRBFManagement')]//StorePriceMods/SegSelection/SegRangeAry/SegRange/PFQual/Acct");
                if (acctCode != null)
                {
                    privateFareAccountCode = acctCode.InnerText;
                }

                var isPublishedFareInd = storePriceMods.SelectSingleNode("//*[starts-with(name(), 'PNRBFManagement')]//StorePriceMods/SegSelection/SegRangeAry/SegRange/PFQual/PublishedFaresInd");
                if (isPublishedFareInd != null)
                {
                    publishedFareInd = isPublishedFareInd.InnerText;
                }

                var acctRestrict = storePriceMods.SelectSingleNode("//*[starts-with(name(), 'PNRBFManagement')]//StorePriceMods/SegSelection/SegRangeAry/SegRange/PFQual/AcctCodeRestrict");
                if (acctRestrict != null)
                {
                    acctCodeRestricitive = acctRestrict.InnerText;
                }

                var contract = storePriceMods.SelectSingleNode("//*[starts-with(name(), 'PNRBFManagement')]//StorePriceMods/SegSelection/SegRangeAry/SegRange/PFQual/Contract");
                if (contract != null)
                {
                    privateFareContract = contract.InnerText;
                }

                // The placeholder order does not follow the argument order. {0}=PCC, {1}=private,
                // which goes to AGPR, {2}=published, which goes to AIRPR, {3}=net, {4}=published
                // indicator, which goes to PUB, {5}=account code, {6}=account-restrict flag,
                // {7}=contract. With no PFQual data, the result is "FQM-
                // /PUB-N/NET-Y/AGPR-Y/AIRPR-Y/ACC- /ACCONLY-N/CNTRCT- ". The "AIRPR" in this
                // string is what later marks a remark as quoted by XML.
                lastStorePriceModifiers = string.Format(
                    FsQuoteCommandFormat,
                    privateFareCcpCode,
                    privateFares,
                    publishedFares,
                    netFares,
                    publishedFareInd,
                    privateFareAccountCode,
                    acctCodeRestricitive,
                    privateFareContract);
            }
        }

        /// <summary>
        /// Removes quote info markings from the current booking file.
        /// </summary>
        /// <param name="oldFiledFare">Old filed fare</param>
        public static void RemoveQuoteInfoMarkings(AirFiledFareQuote oldFiledFare)
        {
            if (Settings.Default.EnableRefile)
            {
                var currentBookingFile = BookingFileService.RetrieveCurrentBookingFile();
                var fareIdentifier = GetFiledFareIdentifier(oldFiledFare);
                // The remark carrying the "FQM*" marking is preferred. If there is none, the first
                // remark that starts with the bare fare total is used instead. The same lookup
                // order is used in GetQuoteRemark.
                var remark = currentBookingFile.Remarks.FirstOrDefault(r => r.Text.StartsWith(string.Format(QuoteCommandFormat, fareIdentifier))) ?? currentBookingFile.Remarks.FirstOrDefault(r => r.Text.StartsWith(fareIdentifier));

                if (remark != null)
                {
                    string deleteRemarkCommand;
                    if (GeneralHelper.IsApolloCurrentConnection)
                    {
                        // Apollo and Elsavan use different syntax to delete a remark by its
                        // number. Both are sent without waiting for a parsed response.
                        deleteRemarkCommand = "C:" + remark.Number + "¤:5";
                    }
                    else
                    {
                        deleteRemarkCommand = "NP." + remark.Number + "@";
                    }

                    CoreHelper.Instance.SendHostCommand(deleteRemarkCommand, UIHelper.Instance.CurrentTEControl, false);
                }
            }
        }

        /// <summary>
        /// Processes the fare mods marking: resends the last quote cryptic entry and appends the Quote info marking at the begining.
        /// </summary>
        /// <param name="terminalControl">
        /// The terminal control.
        /// </param>
        /// <param name="currentFiledFare">Current filed fare.</param>
        public static void ProcessFareModsMarking(TEControl terminalControl, AirFiledFareQuote currentFiledFare)
        {
            if (Settings.Default.EnableRefile)
            {
                string pricingCommand;
                string deleteAddonCommand;
                string entryFormat;
                if (GeneralHelper.IsApolloCurrentConnection)
                {
                    pricingCommand = "XT";
                    deleteAddonCommand = "¤:5";
                    entryFormat = ApolloPassengersSegmentsPattern;
                }
                else
                {
                    pricingCommand = "FQ";
                    deleteAddonCommand = "NP.";
                    entryFormat = ElsavanPassengersSegmentsPattern;
                }

                var fareIdentifier = GetFiledFareIdentifier(currentFiledFare);
                // The pattern is not anchored, so any last entry that contains XT or FQ anywhere
                // counts as a pricing entry.
                if (terminalControl.LastEntry != null && Regex.IsMatch(terminalControl.LastEntry, @"!?(XT|FQ)"))
                {
                    // For an "FQBBK" entry, the stored LastFqbbEntry is resent instead, with FQBBK
                    // changed to FQ. In that case LastFqbbEntry must already be set.
                    var entry = terminalControl.LastEntry.StartsWith("FQBBK") ? LastFqbbEntry.Replace("FQBBK", "FQ") : terminalControl.LastEntry;

                    // Regex to remove any segments or passengers defined in the last save XX entry so they are not executed with the rest of the command.
                    entry = pricingCommand + Regex.Replace(entry, entryFormat, string.Empty);
                    entry = CommandHelper.Instance.ReplaceIncompatibleCharacters(entry);
                    // The remark is written as delete prefix + marking ("<total>FQM*") + pricing
                    // entry. GetQuoteRemark later finds it by that marking prefix.
                    CoreHelper.Instance.SendHostCommand(deleteAddonCommand + string.Format(QuoteCommandFormat, fareIdentifier) + entry, terminalControl, false);
                }
                else if (!string.IsNullOrEmpty(lastStorePriceModifiers) && !PnrAssistContainer.Instance.Resolve<ITenantService>().GetCurrentTenant().Name.Contains("VALSANEX"))
                {
                    // The remark is written as delete prefix + fare total + modifiers, for example
                    // "NP.200.50FQM-..." on Elsavan. The modifiers are cleared right after, so one
                    // stored set marks at most one fare.
                    CoreHelper.Instance.SendHostCommand(deleteAddonCommand + fareIdentifier + lastStorePriceModifiers, terminalControl, false);
                    lastStorePriceModifiers = null;
                }
            }
        }

        /// <summary>
        /// Determines whether this instance can display refile fare option for the specified filed fare.
        /// </summary>
        /// <param name="currentFiledFare">Filed Fare.</param>
        /// <returns><c>true</c> if this instance can display refile fare option; otherwise, <c>false</c>.</returns>
        private static bool CanDisplayRefileOption(AirFiledFareQuote currentFiledFare)
        {
            if (Settings.Default.EnableRefile)
            {
                if (currentFiledFare != null)
                {
                    // The link is offered when any fare is not guaranteed, when any passenger has
                    // guarantee code "X", or when ShowRefileAlways is set. A null filed fare never
                    // gets the link.
                    return currentFiledFare.Fares.Any(f => !f.FareIsGuaranteed)
                           || currentFiledFare.AdditionalPassengerInformation.Any(p => p.FareGuaranteeCode.Equals("X"))
                           || Settings.Default.ShowRefileAlways;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Gets the filed fare "id" (sum of fares in the quote)
        /// </summary>
        /// <param name="currentFiledFare">Current filed fare</param>
        /// <returns>A string that represents the filed fare</returns>
        private static string GetFiledFareIdentifier(AirFiledFareQuote currentFiledFare)
        {
            // The identifier is the sum of all passenger totals, formatted with invariant culture.
            // For example, 120.5 + 80 gives "200.50". Two filed fares with equal totals get the
            // same identifier, so they also match the same remark.
            return currentFiledFare.Fares.Sum(f => f.TotalAmount).ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the filed quote remark in the current booking file
        /// </summary>
        /// <param name="currentBookingFile">Current booking file</param>
        /// <param name="markingPrefix">Marking prefix</param>
        /// <param name="fareIdentifier">Fare identifier</param>
        /// <returns>The filed quote remar instance</returns>
        private static BookingFileRemark GetQuoteRemark(BookingFile currentBookingFile, string markingPrefix, string fareIdentifier)
        {
            return currentBookingFile.Remarks.FirstOrDefault(r => r.Text.StartsWith(markingPrefix)) ?? currentBookingFile.Remarks.FirstOrDefault(r => r.Text.StartsWith(fareIdentifier));
        }

        /// <summary>
        /// Creates the refile fare hyperlink.
        /// </summary>
        /// <param name="remark">The quote pricing booking file remark</param>
        /// <param name="currentFiledFare">Current filed fare</param>
        /// <param name="markingPrefix">The marking prefix.</param>
        /// <param name="fareNumber">Filed Fare number.</param>
        /// <returns>Filed fare number smart run hyperlink</returns>
        private static SmartRunHyperlink CreateRefileFareHyperlink(BookingFileRemark remark, AirFiledFareQuote currentFiledFare, string markingPrefix, int fareNumber)
        {
            var fareNumberLink = new SmartRunHyperlink { Text = Resources.REFILEFARES_HYPERLINK };
            if (Application.Current.FindResource("ActionRunLink") is Style linkStyle)
            {
                fareNumberLink.Style = linkStyle;
            }

            // Only remarks built from the stored price modifiers contain "AIRPR". Those are
            // refiled through the search object, and all others through a cryptic quote command.
            var isQuotedByXml = remark.Text.Contains("AIRPR");

            AirfareSearchCriteria quoteObject;
            string quoteCommand;
            fareNumberLink.ToolTip = CreateRefileFareHyperlinkTooltip(remark, currentFiledFare, markingPrefix, isQuotedByXml, out quoteObject, out quoteCommand);
            // The quote object or command is built once, when the link is created. Clicking the
            // link reuses those values and does not read the remark again.
            fareNumberLink.PreviewMouseLeftButtonUpCommand = new RelayCommand(a => RefileFare(currentFiledFare, isQuotedByXml, quoteObject, quoteCommand, fareNumber));

            return fareNumberLink;
        }

        /// <summary>
        /// Creates the tooltip details for refile fare hyperlink, based on the DFT quote command or the FILESEARCH object.
        /// </summary>
        /// <param name="remark">Quote remark in booking file</param>
        /// <param name="currentFiledFare">The currently filed fare</param>
        /// <param name="markingPrefix">The marking prefix.</param>
        /// <param name="isQuotedByXml">A value indicating whether the filed fare was quoted using pub / net / airlineprivate / agencyprivate / accountcode / contract parameters or just a quote with cryptic entry like FQBBPS1.</param>
        /// <param name="quoteObject">An instance of <see cref="AirfareSearchCriteria"/> to complete with the fare search criteria if the fares was filed using a parametrized quotation</param>
        /// <param name="quoteCommand">A string au to complete with the DFT quote command if the fares was filed based on a quote with the cryptic entry.</param>
        /// <returns>Filed fare number tooltip text</returns>
        private static string CreateRefileFareHyperlinkTooltip(BookingFileRemark remark, AirFiledFareQuote currentFiledFare, string markingPrefix, bool isQuotedByXml, out AirfareSearchCriteria quoteObject, out string quoteCommand)
        {
            quoteObject = null;
            quoteCommand = string.Empty;
            string tooltipText;
            if (isQuotedByXml)
            {
                quoteObject = GetFareSearchObject(remark);
                tooltipText = CreateRefileFareHyperlinkTooltipDetails(quoteObject);
            }
            else
            {
                quoteCommand = GenerateQuoteCommandBasedOnFare(remark, currentFiledFare, markingPrefix);
                tooltipText = quoteCommand;
            }

            return tooltipText;
        }

        /// <summary>
        /// Creates the refile fare hyperlink tooltip with argument search parameters from a parameterized quotation.
        /// </summary>
        /// <param name="quoteObject">An instance of <see cref="AirfareSearchCriteria"/> with the fare search criteria completed.</param>
        /// <returns>The detailed tooltip text.</returns>
        private static string CreateRefileFareHyperlinkTooltipDetails(AirfareSearchCriteria quoteObject)
        {
            var sb = new StringBuilder();
            sb.Append("PUBLISHED :" + (quoteObject.IncludePublishedFares ? "YES" : "NO") + Environment.NewLine);
            sb.Append("NET FARES :" + (quoteObject.IncludeAllFaresInclusiveNetFares ? "YES" : "NO") + Environment.NewLine);
            sb.Append("AGENCY PRIVATE :" + (quoteObject.IncludeAgencyPrivateFares ? "YES" : "NO") + Environment.NewLine);
            sb.Append("AIRLINE PRIVATE :" + (quoteObject.IncludeAirlinePrivateFares ? "YES" : "NO") + Environment.NewLine);
            sb.Append("ACCOUNT CODE :" + quoteObject.PrivateFareAccountCode + Environment.NewLine);
            sb.Append("ACCOUNT CODE ONLY :" + (quoteObject.IncludeOnlyFaresWithAccountCodeMatch ? "YES" : "NO") + Environment.NewLine);
            sb.Append("PRIVATE PCC :" + quoteObject.PrivateFarePcc + Environment.NewLine);
            sb.Append("CONTRACT CODE :" + quoteObject.PrivateFareContractCode);
            return sb.ToString();
        }

        /// <summary>
        /// Generates the full segments / passengers format.
        /// </summary>
        /// <param name="currentFiledFare">The current filed fare</param>
        /// <param name="separator">Identifies the separator character</param>
        /// <returns>String with the full segments / passengers format</returns>
        private static string GenerateSegmentsPassengersFormat(AirFiledFareQuote currentFiledFare, string separator)
        {
            // The sequences are aggregated without a seed, so at least one passenger and one
            // segment are required. With passengers 1 and 2, segments 1 to 3 and separator ".",
            // the result is "P1.2/S1.2.3".
            var passengers = "P" + currentFiledFare.AdditionalPassengerInformation.Select(p => p.Passenger.PassengerNumber.ToString(CultureInfo.InvariantCulture)).Aggregate((p, n) => p + separator + n);
            var segments = "S" + currentFiledFare.SegmentNumbers.Select(s => s.ToString(CultureInfo.InvariantCulture)).Aggregate((p, n) => p + separator + n);
            return passengers + "/" + segments;
        }

        /// <summary>
        /// Gets the airfare search object from the filed quote.
        /// </summary>
        /// <param name="remark">Quote remark in booking file</param>
        /// <returns>Instance of airfare search criteria with data</returns>
        private static AirfareSearchCriteria GetFareSearchObject(BookingFileRemark remark)
        {
            var pcc = GetValueFromRemark(remark.Text, "FQM").Trim();
            var agencyPrivateInclude = GetValueFromRemark(remark.Text, "AGPR");
            var airlinePrivateInclude = GetValueFromRemark(remark.Text, "AIRPR");
            var allNetFareInclude = GetValueFromRemark(remark.Text, "NET");
            var publishedFareInclude = GetValueFromRemark(remark.Text, "PUB");
            var privateFareAccountCode = GetValueFromRemark(remark.Text, "ACC").Trim();
            var includeAccountOnly = GetValueFromRemark(remark.Text, "ACCONLY");
            var privateFareContractCode = GetValueFromRemark(remark.Text, "CNTRCT").Trim();

            var searchObject = new AirfareSearchCriteria(string.IsNullOrEmpty(pcc) ? UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc : pcc);
            searchObject.IncludeAgencyPrivateFares = agencyPrivateInclude.Equals("Y");
            searchObject.IncludeAirlinePrivateFares = airlinePrivateInclude.Equals("Y");
            searchObject.IncludeAllFaresInclusiveNetFares = allNetFareInclude.Equals("Y");
            searchObject.IncludeOnlyFaresWithAccountCodeMatch = includeAccountOnly.Equals("Y");
            searchObject.IncludePublishedFares = publishedFareInclude.Equals("Y");
            // Private fares are searched when either private flag is set, or when published fares
            // are excluded.
            searchObject.IncludePrivateFares = searchObject.IncludeAirlinePrivateFares || searchObject.IncludeAgencyPrivateFares || !searchObject.IncludePublishedFares;

            if (!string.IsNullOrEmpty(privateFareAccountCode))
            {
                searchObject.PrivateFareAccountCode = privateFareAccountCode;
            }

            if (!string.IsNullOrEmpty(privateFareContractCode))
            {
                searchObject.PrivateFareContractCode = privateFareContractCode;
            }

            // The filed fare is matched again by the fare total at the start of the remark. If
            // several fares share that total, the first one is used. If none matches, no
            // passengers are added.
            var currentFiledFare = PnrHelper.Instance.RetrieveCurrentBookingFileInfo().FiledFares.FirstOrDefault(f => remark.Text.StartsWith(GetFiledFareIdentifier(f)));

            if (currentFiledFare != null)
            {
                currentFiledFare.AdditionalPassengerInformation.Select(pi => pi.Passenger).ToList().ForEach(searchObject.Passengers.Add);
            }

            return searchObject;
        }

        /// <summary>
        /// Gets the value from remark.
        /// </summary>
        /// <param name="remarkText">The remark text to process</param>
        /// <param name="remarkSection">The remark section to get</param>
        /// <returns>Valid value in the remark section</returns>
        private static string GetValueFromRemark(string remarkText, string remarkSection)
        {
            // The value is the text after "<section>-" up to the next slash. If the first captured
            // character is a slash, the value was empty and "" is returned. No match also gives
            // "". For example, "ACC- /ACCONLY-N" gives " " for ACC, which callers trim.
            var airlineRegex = new Regex(string.Format("{0}-(?<VALUE>.[^//]*)", remarkSection));
            return airlineRegex.Match(remarkText).Groups["VALUE"].Value.StartsWith("/") ? string.Empty : airlineRegex.Match(remarkText).Groups["VALUE"].Value;
        }

        /// <summary>
        /// Generates the quote command based on the quote remark and the filed fare object instance
        /// </summary>
        /// <param name="remark">Quote remark</param>
        /// <param name="currentFiledFare">Currently filed fare</param>
        /// <param name="markingPrefix">Marking prefix</param>
        /// <returns>The built quote command (e.g. FQP1S1)</returns>
        private static string GenerateQuoteCommandBasedOnFare(BookingFileRemark remark, AirFiledFareQuote currentFiledFare, string markingPrefix)
        {
            string pricingCommand, segmentsPassengers;
            // The marking prefix is removed first, then cabin qualifiers are stripped. After that,
            // "//" becomes "@" and "?" is dropped, so the remark text is turned back into an
            // enterable command.
            var quoteCommand = remark.Text.Replace(markingPrefix, string.Empty);
            quoteCommand = Regex.Replace(quoteCommand, "-(BUSNS|ECON|PREMF|FIRST)", string.Empty);
            quoteCommand = quoteCommand.Replace("//", "@").Replace("?", string.Empty);

            if (GeneralHelper.IsApolloCurrentConnection)
            {
                pricingCommand = "T:$B";
                segmentsPassengers = GenerateSegmentsPassengersFormat(currentFiledFare, "+");
                // Passengers and segments from the old entry are removed and rebuilt from the
                // filed fare, so the new quote covers exactly the filed passengers and segments.
                quoteCommand = Regex.Replace(quoteCommand, ApolloPassengersSegmentsPattern, string.Empty);
            }
            else
            {
                pricingCommand = "FQ";
                segmentsPassengers = GenerateSegmentsPassengersFormat(currentFiledFare, ".");
                quoteCommand = Regex.Replace(quoteCommand, ElsavanPassengersSegmentsPattern, string.Empty);
            }

            // A remainder that is empty or "$$" adds no modifiers. Otherwise it is appended after
            // a slash, for example "FQP1/S1/@C".
            return pricingCommand + segmentsPassengers + (string.IsNullOrEmpty(quoteCommand) || quoteCommand == "$$" ? string.Empty : "/" + quoteCommand);
        }

        /// <summary>
        /// First, restores the filed fare in the PNR and then opens a new FQ (books the fare).
        /// </summary>
        /// <param name="currentFiledFare">The current filed fare</param>
        /// <param name="isQuotedByXml">A value indicating whether the fare was quoted using / without parameters in the DFT quote command</param>
        /// <param name="quoteObject">An instance of <see cref="AirfareSearchCriteria"/> to use when the fare was quoted using parameters in the DFT quote command</param>
        /// <param name="quoteCommand">A string to complete with the DFT quote command when the fare was quoted without parameters in the DFT quote command</param>
        /// <param name="fareNumber">Filed Fare number.</param>
        private static void RefileFare(AirFiledFareQuote currentFiledFare, bool isQuotedByXml, AirfareSearchCriteria quoteObject, string quoteCommand, int fareNumber)
        {
            var isRestored = RestoreFare(isQuotedByXml, currentFiledFare, quoteObject, quoteCommand);

            if (isRestored)
            {
                // The newly filed fare is taken as the last filed fare in the refreshed booking
                // file. It is read before the old fare is cancelled.
                var newFiledFare = BookingFileService.RetrieveCurrentBookingFile().FiledFares.Last();
                // The old fare is cancelled by its original number, and only after a successful
                // restore, so a failed requote leaves the old fare in place.
                CancelFiledFare(fareNumber);
                DisplayFareDifferences(currentFiledFare, newFiledFare);
            }

            // The booking file is reloaded whether or not the restore succeeded, so later lookups
            // see the current host state.
            PnrHelper.Instance.RetrieveCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
        }

        /// <summary>
        /// Restores the filed fare in the PNR.
        /// </summary>
        /// <param name="isQuotedByXml">A value indicating whether the filed fare was quoted using / without parameters in the DFT quote command</param>
        /// <param name="currentFiledFare">The current filed fare</param>
        /// <param name="quoteObject">An instance of <see cref="AirfareSearchCriteria"/> to use when the fare was quoted using parameters in the DFT quote command</param>
        /// <param name="quoteCommand">A string to complete with the DFT quote command when the fare was quoted without parameters in the DFT quote command</param>
        /// <returns>True if the restore was successful, otherwise false</returns>
        private static bool RestoreFare(bool isQuotedByXml, AirFiledFareQuote currentFiledFare, AirfareSearchCriteria quoteObject, string quoteCommand)
        {
            bool isRestored;
            if (isQuotedByXml)
            {
                var searchResponse = ((ElsavanFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory).FileFare(new Collection<int>(currentFiledFare.SegmentNumbers), quoteObject);
                // The restore succeeds only when both error collections are null or empty. The
                // connection must be a ElsavanFactory, otherwise the cast throws.
                isRestored = (searchResponse.FareFilingErrors == null || !searchResponse.FareFilingErrors.Any()) && (searchResponse.ErrorMessages == null || !searchResponse.ErrorMessages.Any());
            }
            else
            {
                // Each "$" in the command is sent as "+".
                var results = CommandHelper.Instance.SendCommand(quoteCommand.Replace("$", "+"), true, true, true, true);

                // Success is judged from the response text: any line containing UNABLE or INVALID
                // counts as failure.
                isRestored = !results.Any(l => l.Contains("UNABLE") || l.Contains("INVALID"));
            }

            return isRestored;
        }

        /// <summary>
        /// Cancels the filed fare.
        /// </summary>
        /// <param name="fareNumber">Filed Fare number.</param>
        private static void CancelFiledFare(int fareNumber)
        {
            string cancelFareCommand;
            if (GeneralHelper.IsApolloCurrentConnection)
            {
                cancelFareCommand = "XT" + fareNumber;
            }
            else
            {
                cancelFareCommand = "FX" + fareNumber;
            }

            CoreHelper.Instance.SendHostCommand(cancelFareCommand, UIHelper.Instance.CurrentTEControl, false);
            // DoEvents lets the terminal process the cancel response before the differences are
            // shown.
            CoreHelper.Instance.DoEvents();
        }

        /// <summary>
        /// Displays the fare ammounts to compare filed fare before and after restoring/opening the filed fare
        /// </summary>
        /// <param name="currentFiledFare">Old fare</param>
        /// <param name="newFiledFare">New fare</param>
        private static void DisplayFareDifferences(AirFiledFareQuote currentFiledFare, AirFiledFareQuote newFiledFare)
        {
            var message = Resources.REFILEFARES_MESSAGE_SUCCESS;
            // Each difference is the new amount minus the old one, with the currency taken from
            // the old fare's first passenger. For example, old 200.00 and new 215.50 give "15.50"
            // plus that currency. The old fare must have at least one fare, otherwise First
            // throws.
            var totalDifference = (newFiledFare.Fares.Sum(f => f.TotalAmount) - currentFiledFare.Fares.Sum(f => f.TotalAmount)).ToString("0.00", CultureInfo.InvariantCulture) + currentFiledFare.Fares.First().TotalAmountCurrency;
            var baseDifference = (newFiledFare.Fares.Sum(f => f.BaseAmount) - currentFiledFare.Fares.Sum(f => f.BaseAmount)).ToString("0.00", CultureInfo.InvariantCulture) + currentFiledFare.Fares.First().BaseAmountCurrency;
            var taxesDifference = (newFiledFare.Fares.Sum(f => f.Taxes.Sum(t => t.Amount)) - currentFiledFare.Fares.Sum(f => f.Taxes.Sum(t => t.Amount))).ToString("0.00", CultureInfo.InvariantCulture) + currentFiledFare.Fares.First().TaxCurrency;

            message += Environment.NewLine + baseDifference + " DIFFERENCE IN BASE" + Environment.NewLine + taxesDifference + " DIFFERENCE IN TAX" + Environment.NewLine + totalDifference + " DIFFERENCE IN TOTAL";

            UIHelper.Instance.ShowMessageInTerminal(message, UIHelper.Instance.CurrentTEControl);
        }
    }
}
