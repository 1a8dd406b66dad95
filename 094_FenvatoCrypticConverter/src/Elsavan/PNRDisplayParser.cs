namespace Fenvato.CrypticConverter.Elsavan
{
    using System;
    using System.Text.RegularExpressions;
    using Fenvato.CrypticConverter.Search;
    using Fenvato.TravelData;

    /// <summary>
    ///     Parses Pnr Retreive and Pnr Search Cryptic entries and converts them to eCommerce objects
    /// </summary>
    internal class PnrDisplayParser
    {
        /// <summary>
        ///     Regular expression of allowable entries
        /// </summary>
        private string regularExpression = @"^(\*R)$|^(\*-([IG]/){0,1}(.{2,}))$|^(\*([A-Za-z0-9]{6}))$|^((\*1[GV]/){0,1}\*\*(B|([A-Za-z0-9]{3,4}))-(.{2,}))$|^(\*NP(.{0,2}))$|^(\*DI)$|^(\*RI)$|^(\*ALL)$|^(\*([0-9]{1,3}))$|^(\*L)$|^(\*{0,1}\*((B/){0,1}(?<Date>[0-9]{1,2}[a-z]{3}))-(?<Name>.{2,}))$";

        /// <summary>
        ///     Gets regular expression of valid Cryptic entries allowable to the parser
        /// </summary>
        internal string AllowedEntriesRegularExpression
        {
            get
            {
                return this.regularExpression;
            }
        }

        /// <summary>
        /// Check whether or not a Cryptic entry is a valid PnrSearch
        /// </summary>
        /// <param name="command">Cryptic entry to check</param>
        /// <param name="pnrSearch">Search object build from command</param>
        /// <returns>True for valid entry, else false</returns>
        internal bool IsValidRequest(string command, out PnrDisplaySearch pnrSearch)
        {
            pnrSearch = null;

            // IgnoreCase lets lowercase entries match, but "I/" and "G/" are compared exactly
            // below, so lowercase qualifiers set neither flag.
            Regex rx1 = new Regex(this.regularExpression, RegexOptions.IgnoreCase);
            Match m1 = rx1.Match(command);
            if (m1.Success)
            {
                // Host starts as Gds.None and stays there unless a "1V" or "1G" prefix on the "**"
                // form sets it.
                pnrSearch = this.GetPnrSearch(m1);
            }

            return m1.Success;
        }

        /// <summary>
        /// Builds a PNR Search object based on regular expression match
        /// </summary>
        /// <param name="match">Match success based on regex validation</param>
        /// <returns>PNR Search object</returns>
        private PnrDisplaySearch GetPnrSearch(Match match)
        {
            PnrDisplaySearch pnrDisplaySearch = new PnrDisplaySearch();
            pnrDisplaySearch.Host = Gds.None;

            if (match.Groups[1].Success)
            {
                // *R
                pnrDisplaySearch.Action = PnrDisplayAction.Redisplay;
            }
            else if (match.Groups[2].Success)
            {
                // *- (name search)
                switch (match.Groups[3].ToString())
                {
                    case "I/":
                        // Name is infant
                        pnrDisplaySearch.InfantsOnly = true;
                        break;
                    case "G/":
                        // Name belongs to a group
                        pnrDisplaySearch.GroupsOnly = true;
                        break;
                    default:
                        // Nothing special, ommitted qualifiers
                        break;
                }

                pnrDisplaySearch.Action = PnrDisplayAction.SearchByName;
                pnrDisplaySearch.Name = match.Groups[4].ToString();
            }
            else if (match.Groups[5].Success)
            {
                // *OSKJASD (locator)
                pnrDisplaySearch.Action = PnrDisplayAction.SearchByRecordLocator;
                pnrDisplaySearch.RecordLocator = match.Groups[6].ToString();
            }
            else if (match.Groups[11].Success)
            {
                // ** name search across branches
                pnrDisplaySearch.AllBranches = true;
                // A lone "B" also lands here, as the whole text of group 9 but not of group 10, so
                // no branch is set for it.
                if (match.Groups[10].Captures.Count > 0)
                {
                    pnrDisplaySearch.Branch = match.Groups[10].ToString();
                }

                if (match.Groups[8].Captures.Count > 0)
                {
                    if (match.Groups[8].ToString().Contains("1V"))
                    {
                        pnrDisplaySearch.Host = Gds.Apollo;
                    }
                    else if (match.Groups[8].ToString().Contains("1G"))
                    {
                        pnrDisplaySearch.Host = Gds.Elsavan;
                    }
                }

                pnrDisplaySearch.Action = PnrDisplayAction.SearchByName;
                pnrDisplaySearch.Name = match.Groups[11].ToString();
            }
            else if (match.Groups[12].Success)
            {
                // *npqual (np, np5, npz)
                pnrDisplaySearch.Action = PnrDisplayAction.ShowNotepadRemarks;

                if (match.Groups[13].Captures.Count > 0)
                {
                    pnrDisplaySearch.RemarksQualifier = match.Groups[13].ToString();
                }
            }
            else if (match.Groups[14].Success)
            {
                // *di
                pnrDisplaySearch.Action = PnrDisplayAction.ShowInvoiceRemarks;
            }
            else if (match.Groups[15].Success)
            {
                // *RI
                pnrDisplaySearch.Action = PnrDisplayAction.ShowItineraryRemarks;
            }
            else if (match.Groups[16].Success)
            {
                // *ALL
                pnrDisplaySearch.Action = PnrDisplayAction.ShowAll;
            }
            else if (match.Groups[17].Success)
            {
                // *1 (redisplay name from list)
                pnrDisplaySearch.Action = PnrDisplayAction.SelectFromList;
                // At most three digits are accepted, so Convert.ToInt32 cannot overflow.
                pnrDisplaySearch.PnrListNumber = Convert.ToInt32(match.Groups[18].ToString());
            }
            else if (match.Groups[19].Success)
            {
                // *L
                pnrDisplaySearch.Action = PnrDisplayAction.RedisplayList;
            }
            else if (match.Groups[20].Success)
            {
                // Name date search
                pnrDisplaySearch.DepartureDate = CustomConverter.ToDateTime(match.Groups["Date"].ToString());
                pnrDisplaySearch.Name = match.Groups["Name"].ToString();
            }

            return pnrDisplaySearch;
        }
    }
}
