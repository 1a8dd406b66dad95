/*
 * Turns documentation entry templates into terminal commands for a quoted fare and its segments.
 * Each entry first has fare placeholders such as amounts, currencies, routing, carriers and fare
 * basis replaced, then goes through the facade's own text resolution. Resolved text matching the
 * delete-group format becomes a remark through DocumentationHelper. Text with segment placeholders
 * is sent once per segment, and anything else is sent as it stands. Entries ending "=DESC%" are
 * held back and turned into commands by the facade after all other entries. The booking file is
 * then updated once.
 */
namespace Fenvato.DocumentationLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Fenvato.DocumentationLibrary.ViewModels;
    using Fenvato.Smartpoint.Helpers.PNR;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;

    /// <summary>
    /// Entries manager.
    /// </summary>
    public class EntriesManager
    {
        private List<string> EntryVariables = new List<string> { "%CARRIERS%", "%FAREBASIS%", "%ROUTING%" };

        /// <summary>
        /// Every terminal call, text resolution, popup and booking-file update goes through this
        /// facade.
        /// </summary>
        private IDocumentationFacade documentationFacade;

        public EntriesManager(IDocumentationFacade documentationFacade)
        {
            this.documentationFacade = documentationFacade;
        }

        /// <summary>
        /// Resolves documentation entries.
        /// </summary>
        /// <param name="entries">The entries.</param>
        /// <param name="fare">The fare.</param>
        public void SendEntries(List<string> entries, AirfareQuote fare, List<AirSegment> segments)
        {
            // Starts true, so if nothing is sent the booking file is still updated with true. Each
            // SendCommand overwrites it, so only the result of the last command sent reaches
            // UpdateBookingFile.
            bool isCommitRequired = true;

            List<VariableViewModel> commandVariables = new List<VariableViewModel>();

            foreach (var entry in entries)
            {
                // These entries are not resolved here; they are collected and handed to
                // ResolveCommand after the loop.
                if (entry.EndsWith(@"=DESC%"))
                {
                    commandVariables.Add(new VariableViewModel(entry));
                    continue;
                }

                // Local fare placeholders are replaced before the facade resolves the rest.
                var r = ResolveOptionVariables(entry, fare, segments);
                r = documentationFacade.ResolveText(r, fare, segments);
                // An entry that resolves to empty is skipped; the later empty check cannot trigger.
                if (string.IsNullOrEmpty(r))
                {
                    continue;
                }

                // The delete-group resource format, with its placeholder replaced by a capture and
                // anchored at both ends, becomes the pattern. The captured text is passed on as
                // the group. The resource text is not escaped, so any regex characters in it act
                // as pattern syntax.
                Match match = Regex.Match(r, @"^" + string.Format(Properties.Resources.DELETE_GROUP_FORMAT, "(.*)") + "$");

                if (match.Success)
                {
                    DocumentationHelper.SendDeleteGroupRemark(match.Groups[1].Value);
                    continue;
                }

                if (string.IsNullOrEmpty(r))
                {
                    continue;
                }

                // Segment placeholders turn one entry into one command per segment.
                if (r.Contains("%QUOTED FARE.SEGMENTS%") ||
                     r.Contains("%SEGS%"))
                {
                    foreach (var segment in segments)
                    {
                        // A segment whose SegmentNumber is zero gets its 1-based position in the
                        // list instead. For example, the third segment with number 0 gets 3.
                        var description = this.documentationFacade.GetSegmentDescription(
                            segment,
                            r,
                            segment.SegmentNumber == 0 ? segments.IndexOf(segment) + 1 : segment.SegmentNumber);
                        
                        string command = string.Empty;

                        if (r.Contains("%QUOTED FARE.SEGMENTS%"))
                        {
                            // The placeholder is replaced in place, so text on both sides of it is
                            // kept.
                            command = r.Replace("%QUOTED FARE.SEGMENTS%", description);
                        }
                        else
                        {
                            // Only the text before the first "%SEGS%" is kept, and the description
                            // is appended. For example, "XX%SEGS%YY" becomes "XX" plus the
                            // description.
                            command = r.Substring(0, r.IndexOf("%SEGS%", StringComparison.InvariantCulture));
                            command += description;
                        }

                        if (!string.IsNullOrEmpty(command))
                        {
                            isCommitRequired = SendCommand(command);
                        }
                    }

                    continue;
                }

                isCommitRequired = SendCommand(r);
            }

            // Held-back DESC variables are resolved together into zero or more commands. A null
            // result sends nothing.
            if (commandVariables.Count > 0)
            {
                List<string> commands = new List<string>();
                commands = this.documentationFacade.ResolveCommand(commandVariables);
                if (commands != null)
                {
                    foreach (var command in commands)
                    {
                        isCommitRequired = SendCommand(command);
                    }
                }
            }

            this.documentationFacade.UpdateBookingFile(isCommitRequired);
        }

        /// <summary>
        /// Sends one command and reports whether the booking should still be committed.
        /// </summary>
        private bool SendCommand(string command)
        {
            ReadOnlyCollection<string> resultCommand =
                documentationFacade.SendTerminalCommand(command);

            // A response of more than two lines counts as a failure. Its first two lines are shown
            // in a popup, with 10 passed as the facade's last popup argument, and false is
            // returned.
            if (resultCommand.Count > 2)
            {
                documentationFacade.ShowPopup("Manual documentation", resultCommand[0] + Environment.NewLine + resultCommand[1], 10);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resolves option variables.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="fare">The fare.</param>
        /// <param name="segmentCollection">The segment collection.</param>
        /// <returns>returns option entry with resolved variables.</returns>
        private string ResolveOptionVariables(string entry, AirfareQuote fare, List<AirSegment> segmentCollection)
        {
            // Amounts are written with two decimals in invariant culture, so 1234.5 becomes
            // "1234.50" whatever the user's locale.
            entry = entry.Replace("%QUOTED FARE.TOTAL FARE%", fare.TotalFareAmount.ToString("0.00", CultureInfo.InvariantCulture));
            entry = entry.Replace("%TOTAL%", fare.TotalFareAmount.ToString("0.00", CultureInfo.InvariantCulture));
            // The base fare placeholder prefers a positive equivalent amount and falls back to the
            // base amount.
            if (fare.TotalEquivalentFareAmount > 0)
            {
                entry = entry.Replace("%QUOTED FARE.BASE FARE%", fare.TotalEquivalentFareAmount.ToString("0.00", CultureInfo.InvariantCulture));
            }
            else
            {
                entry = entry.Replace("%QUOTED FARE.BASE FARE%", fare.TotalBaseFareAmount.ToString("0.00", CultureInfo.InvariantCulture));
            }
            entry = entry.Replace("%QUOTED FARE.TAX%", fare.TotalTaxAmount.ToString("0.00", CultureInfo.InvariantCulture));
            entry = entry.Replace("%CUR%", fare.TotalFareCurrency);
            entry = entry.Replace("%QUOTED FARE.CURRENCY CODE%", fare.TotalFareCurrency);
            entry = entry.Replace("%CUR_BASE%", fare.BaseFareCurrency);

            // Casts straight to ElsavanFactory, so any other factory type throws here.
            var booking = ((ElsavanFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory).RetrieveCurrentBookingFile();
            string priceDifference = string.Empty;

            // The difference is computed only when the booking has a filed fare with at least one
            // fare and the quote has at least one fare. Otherwise the placeholder becomes empty.
            // For example, filed 500.00 minus quoted 450.25 gives "49.75".
            if (booking.FiledFares != null && booking.FiledFares.Count > 0 && booking.FiledFares[0].Fares.Count > 0 && fare.Fares.Count > 0)
            {
                priceDifference = Math.Round(Convert.ToDouble(booking.FiledFares[0].Fares[0].TotalAmount, CultureInfo.InvariantCulture) - Convert.ToDouble(fare.Fares[0].TotalAmount, CultureInfo.InvariantCulture), 2).ToString("0.00", CultureInfo.InvariantCulture);
            }

            entry = entry.Replace("%QUOTED FARE.PRICE DIFFERENTIAL%", priceDifference);

            entry = entry.Replace("%TOT%", fare.TotalFareAmount.ToString("0.00", CultureInfo.InvariantCulture));
            entry = entry.Replace("%BASE%", fare.TotalBaseFareAmount.ToString("0.00", CultureInfo.InvariantCulture));
            entry = entry.Replace("%TAX%", fare.TotalTaxAmount.ToString("0.00", CultureInfo.InvariantCulture));
            entry = entry.Replace("%CUR_TOTAL%", fare.TotalFareCurrency);
            entry = entry.Replace("%CUR_BASE%", fare.BaseFareCurrency);

            // The three characters after the last "%ROUTING%" form a divider such as "%-%". Every
            // occurrence of those three characters is removed from the entry, and the divider is
            // then stripped of "%" to "-". Fewer than three characters after the placeholder makes
            // Substring throw.
            if (entry.Contains("%ROUTING%"))
            {
                string result = string.Empty;
                var locations = new List<string>();
                foreach (AirSegment segment in segmentCollection.ToList())
                {
                    // Each segment adds its origin and then its destination, so joining segments
                    // repeat their shared city.
                    locations.Add(segment.Origin.Code);
                    locations.Add(segment.Destination.Code);
                }

                int startIndex = entry.LastIndexOf("%ROUTING%", StringComparison.Ordinal);
                string divider = entry.Substring(startIndex + "%ROUTING%".Length, 3);
                entry = entry.Replace(divider, string.Empty);
                divider = divider.Replace("%", string.Empty);

                for (int i = 0; i < locations.Count; i++)
                {
                    var location = locations.ElementAt(i);
                    if (i != locations.Count - 1)
                    {
                        // A location that the result already ends with is skipped, which removes
                        // those repeats. For example, AAA-BBB and BBB-CCC give AAA,BBB,BBB,CCC and
                        // then "AAA-BBB-CCC". The last location is added with no divider after it.
                        if (!result.EndsWith(location + divider))
                        {
                            result = result + location + divider;
                        }
                    }
                    else
                    {
                        if (!result.EndsWith(location))
                        {
                            result = result + location;
                        }
                    }
                }

                entry = entry.Replace("%ROUTING%", result);
            }

            if (entry.Contains("%EQV%"))
            {
                // A nonzero equivalent amount is used; otherwise the base amount is used.
                if (fare.TotalEquivalentFareAmount > 0)
                {
                    entry = entry.Replace("%EQV%", fare.TotalEquivalentFareAmount.ToString("0.00", CultureInfo.InvariantCulture));
                }
                else
                {
                    entry = entry.Replace("%EQV%", fare.TotalBaseFareAmount.ToString("0.00", CultureInfo.InvariantCulture));
                }
            }

            if (entry.Contains("%CUR_EQV%"))
            {
                if (!string.IsNullOrEmpty(fare.EquivalentFareCurrency))
                {
                    entry = entry.Replace("%CUR_EQV%", fare.EquivalentFareCurrency);
                }
                else
                {
                    entry = entry.Replace("%CUR_EQV%", fare.BaseFareCurrency);
                }
            }

            // Uses the same three-character divider convention as routing.
            if (entry.Contains("%CARRIERS%"))
            {
                int startIndex = entry.LastIndexOf("%CARRIERS%", StringComparison.Ordinal);
                string divider = entry.Substring(startIndex + "%CARRIERS%".Length, 3);
                entry = entry.Replace(divider, string.Empty);
                divider = divider.Replace("%", string.Empty);
                string carriers = string.Empty;
                var carriersList = new List<string>();

                // Carriers are listed once each, in segment order. For example, XX, YY, XX with
                // divider "/" build "XX/YY/". TrimEnd then gives "XX/YY", removing any trailing
                // characters found in the divider.
                for (int i = 0; i < segmentCollection.Count; i++)
                {
                    string carrier = segmentCollection[i].Carrier.Code;
                    if (!carriersList.Contains(carrier))
                    {
                        carriers = carriers + carrier + divider;
                        carriersList.Add(carrier);
                    }
                }

                carriers = carriers.TrimEnd(divider.ToCharArray());
                entry = entry.Replace("%CARRIERS%", carriers);
            }

            // The fare basis comes from the first component of the first fare. With no fare or no
            // component, "%FAREBASIS%" stays in the entry.
            var airFare = fare.Fares.FirstOrDefault();
            if (airFare != null)
            {
                var farecomponent = airFare.FareComponents.FirstOrDefault();
                if (farecomponent != null)
                {
                    entry = entry.Replace("%FAREBASIS%", farecomponent.FareBasis);
                }
            }

            return entry;
        }
    }
}
