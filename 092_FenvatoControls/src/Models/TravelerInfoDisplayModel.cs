/*
 * Carries a PNR's traveler and booking details for display as plain auto-properties with no change
 * notification. Most of the Has flags are set by the caller. The client-file flags and
 * HasCustomInfoStrings are instead computed on read from the lists they check. Assigning
 * PassengerCustomInfoString runs each line through a private transform and drops blank results, so
 * the getter returns that processed copy, not the list passed in.
 */
namespace Fenvato.Controls.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Fenvato.Core.Domain.Pnr;

    public class TravelerInfoDisplayModel
    {
        public PaymentInfo PaymentInfo { get; set; }

        public List<PnrRemark> Remarks { get; set; }

        public List<FrequentFlyerCard> FrequentFlyerCards { get; set; }

        public List<PnrEmail> EmailAddresses { get; set; }

        public List<PnrPhoneNumber> PhoneNumbers { get; set; }

        public PnrAddress CustomerAddress { get; set; }

        public PnrAddress DeliveryAddress { get; set; }

        public TicketingIssue TicketingIssue { get; set; }

        public List<PnrPassenger> Passengers { get; set; }

        public List<string> PassengerCustomInfoString
        {
            get
            {
                return this.passengerInfoStrings;
            }
            set
            {
                // A null assignment stores null, which HasCustomInfoStrings reads as no data.
                // Otherwise each line passes through getOnePPnrDetails, and null, empty or
                // whitespace-only results are removed, producing a new list.
                this.passengerInfoStrings = value?.Select(this.getOnePPnrDetails)
                    .Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
            }
        }

        public List<string> ItineraryData { get; set; }

        public bool HasItineraryData { get; set; }

        public bool HasMilesMembershipData { get; set; }

        public bool HasRemarks { get; set; }

        public bool HasPassengerInfo { get; set; }

        public bool HasPaymentInfo { get; set; }

        public bool HasPhoneNumbers { get; set; }

        public bool HasTicketingIssue { get; set; }

        public bool HasTicketingInfo { get; set; }

        public bool HasCustomInfoStrings
        {
            get
            {
                // Checks null first so an unassigned list yields false instead of throwing.
                return this.PassengerCustomInfoString != null && this.PassengerCustomInfoString.Any();
            }
        }
        
        public bool IsOnePData { get; set; }
        
        public ClientFileDisplayModel TargetClientFile { get; set; }

        public List<ClientFileDisplayModel> AgencyClientFiles { get; set; }

        public List<ClientFileDisplayModel> BusinessClientFiles { get; set; }

        public List<ClientFileDisplayModel> PersonalClientFiles { get; set; }
        
        /// <summary>
        /// True when any of the three client-file groups holds at least one file whose HasInfo is
        /// true.
        /// </summary>
        public bool HasClientFileInfo { get { return this.HasAgencyClientFileInfo || this.HasBusinessClientFileInfo || this.HasPersonalClientFileInfo; } }
        
        public bool HasAgencyClientFileInfo
        {
            get
            {
                // A null list means no files of that kind and gives false; the business and
                // personal checks below work the same way.
                if (this.AgencyClientFiles != null)
                {
                    return this.AgencyClientFiles.Any(x => x.HasInfo);
                }
                return false;
            }
        }
        
        public bool HasBusinessClientFileInfo
        {
            get
            {
                if (this.BusinessClientFiles != null)
                {
                    return this.BusinessClientFiles.Any(x => x.HasInfo);
                }
                return false;
            }
        }
        
        public bool HasPersonalClientFileInfo
        {
            get
            {
                if (this.PersonalClientFiles != null)
                {
                    return this.PersonalClientFiles.Any(x => x.HasInfo);
                }
                return false;
            }
        }

        public Func<string, List<string>> GetCustomInfoString { get; set; }

        /// <summary>
        /// As an instance field initializer it is assigned before the constructor body runs, so the
        /// PassengerCustomInfoString setter can use it at any point after construction.
        /// </summary>
        private readonly Func<string, string> getOnePPnrDetails = (string line) =>
        {
            var regex = new Regex(@"^\s+", RegexOptions.Compiled);
            Match match = regex.Match(line);
            // A line with no leading whitespace fails the match and is returned unchanged, so
            // "ABC" stays "ABC".
            if (!match.Groups[0].Success)
            {
                return line;
            }
            return line.Insert(0, match.Groups[0].Value);
        };

        private List<string> passengerInfoStrings;
    }
}
