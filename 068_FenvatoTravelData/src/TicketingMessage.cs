using System;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData
{
    ///<summary>
    /// A Terminal entry message to request a ticketing deadline.
    ///</summary>
    public class TicketingMessage
    {
        #region Class variables

        /// <summary>
        /// Kept alongside _currentGds. Every entry builder branches on this flag only, so a Gds
        /// other than Apollo builds Elsavan-style entries.
        /// </summary>
        private readonly bool _isApollo;
        private readonly Gds _currentGds;

        #endregion

        #region Constructors

        /// <summary>
        /// With no argument the entry is built in Elsavan format.
        /// </summary>
        public TicketingMessage()
        {
            _isApollo = false;
            _currentGds = Gds.Elsavan;
        }

        public TicketingMessage(bool isApollo)
        {
            _isApollo = isApollo;
            // The two fields always agree: Apollo sets the flag, and anything else is treated as
            // Elsavan.
            _currentGds = isApollo ? Gds.Apollo : Gds.Elsavan;
        }

        public TicketingMessage(Gds currentGds)
        {
            // Only Gds.Apollo sets the flag. Every other value builds Elsavan-style entries, but
            // the passed value is still kept.
            _isApollo = currentGds == Gds.Apollo;
            _currentGds = currentGds;
        }
        #endregion

        #region Properties

        public string Account { get; set; }
        public string Airline { get; set; }
        public string Airport { get; set; }
        public string BranchOfficeCode { get; set; }
        public string Remarks { get; set; }

        /// <summary>
        /// Builds the full terminal entry for the current TicketingMessageType. It is rebuilt on
        /// every read from the current property values, so it never caches a stale entry.
        /// </summary>
        public string TerminalEntry
        {
            get
            {
                // Apollo uses "T/" and Elsavan uses "T*". Only the OtherManual and T types use
                // this prefix; the other types build their own leading text.
                var terminalEntry = _isApollo ? "T/" : "T*";

                string message;
                switch (TicketingMessageType)
                {
                    case TicketingType.TAW:
                        message = GetTerminalEntryForArrangeFollowupDate();
                        break;
                    case TicketingType.TAU:
                        message = GetTerminalEntryForArrangeTicketingDate();
                        break;
                    // None and any unknown enum value give an empty entry rather than throwing.
                    case TicketingType.None:
                        message = string.Empty;
                        break;
                    case TicketingType.OtherManual:
                        // Remarks is appended raw, so a null Remarks gives just the prefix.
                        message = terminalEntry + Remarks;
                        break;
                    case TicketingType.T:
                        message = terminalEntry;
                        break;
                    case TicketingType.TL:
                        message = GetTerminalEntryForTimeLimit();
                        break;
                    default:
                        message = string.Empty;
                        break;
                }
                return message;
            }
        }

        public DateTime? TicketDate { get; set; }
        public DateTime? TicketTime { get; set; }

        public TicketingType TicketingMessageType { get; set; }

        public bool MinimumMinutes { get; set; }

        public int Category { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a "TL" time-limit entry in the same layout for both systems. Airport goes
        /// straight after "TL" with no separator, and Airline, date and remarks each follow a "/".
        /// The time is always written, so the shortest result is "TL0001".
        /// </summary>
        public string GetTerminalEntryForTimeLimit()
        {
            var command = new System.Text.StringBuilder();

            command.Append("TL");
            if (!string.IsNullOrEmpty(Airport))
                command.Append(Airport);
            if (!string.IsNullOrEmpty(Airline))
            {
                command.Append("/");
                command.Append(Airline);
            }
            if (TicketTime.HasValue)
            {
                // The helper's "HH:MM" form loses its colon, so 14:30 becomes "1430".
                var time = TicketTime.Value.ToGdsStateTimeFromDate().Replace(":", string.Empty);
                command.Append(time.Equals("0000") ? "0001" : time);//GDS doesn't handle entries for 12AM well, and must be made 0001
            }
            else
            {
                // With no time set, one minute past midnight is sent, the same value that a
                // midnight time is changed to.
                command.Append("0001");
            }
            if (TicketDate.HasValue)
            {
                command.Append("/");
                // Upper-cased with the invariant culture, so month text stays the same whatever
                // the machine's culture is.
                command.Append(TicketDate.Value.ToGdsStateFromDate().ToUpper(System.Globalization.CultureInfo.InvariantCulture));
            }
            if (!string.IsNullOrEmpty(Remarks))
            {
                command.Append("/");
                command.Append(Remarks);
            }

            return command.ToString();
        }

        /// <summary>
        /// Builds a "TAW" follow-up entry. Apollo and Elsavan use different field orders and
        /// separators, so the two branches must not be merged.
        /// </summary>
        string GetTerminalEntryForArrangeFollowupDate()
        {
            var command = new System.Text.StringBuilder();

            command.Append("TAW");
            if (_isApollo)
            {
                if (TicketDate.HasValue)
                {
                    command.Append("/");
                    command.Append(TicketDate.Value.ToGdsStateFromDate().ToUpper(System.Globalization.CultureInfo.InvariantCulture));
                }
                // An Account of five characters or fewer is left out of the entry without notice.
                if (!string.IsNullOrEmpty(Account) && Account.Length > 5)
                {
                    command.Append("-");
                    command.Append(Account);
                }
                // The time field is always written, even when it is not set, so the entry always
                // carries a time.
                if (TicketTime.HasValue)
                {
                    command.Append("-");
                    var time = TicketTime.Value.ToGdsStateTimeFromDate().Replace(":", string.Empty);
                    command.Append(time.Equals("0000") ? "0001" : time);//GDS doesn't handle entries for 12AM well, and must be made 0001
                }
                else
                {
                    command.Append("-");
                    command.Append("0001");
                }
                if (!string.IsNullOrEmpty(BranchOfficeCode))
                {
                    // Apollo puts "¤" before the branch office code, where Elsavan uses a leading
                    // "/".
                    command.Append("¤");
                    command.Append(BranchOfficeCode);
                }
                if (!string.IsNullOrEmpty(Remarks))
                {
                    command.Append("/");
                    command.Append(Remarks);
                }
            }
            else
            {
                // On Elsavan the branch office code comes first, before the date, and on Apollo it
                // comes after the time.
                if (!string.IsNullOrEmpty(BranchOfficeCode))
                {
                    command.Append("/");
                    command.Append(BranchOfficeCode);
                }
                if (TicketDate.HasValue)
                {
                    command.Append("/");
                    command.Append(TicketDate.Value.ToGdsStateFromDate().ToUpper(System.Globalization.CultureInfo.InvariantCulture));
                }
                if (!string.IsNullOrEmpty(Account) && Account.Length > 5)
                {
                    command.Append("/");
                    command.Append(Account);
                }
                if (TicketTime.HasValue)
                {
                    command.Append("/");
                    var time = TicketTime.Value.ToGdsStateTimeFromDate().Replace(":", string.Empty);
                    command.Append(time.Equals("0000") ? "0001" : time);//GDS doesn't handle entries for 12AM well, and must be made 0001
                }
                else
                {
                    command.Append("/");
                    command.Append("0001");
                }
                if (!string.IsNullOrEmpty(Remarks))
                {
                    // Elsavan puts "*" before the remarks, where Apollo uses "/".
                    command.Append("*");
                    command.Append(Remarks);
                }
            }

            return command.ToString();
        }

        /// <summary>
        /// Builds a "TAU" ticketing-date entry. Unlike TAW, it never carries Account or a time.
        /// </summary>
        string GetTerminalEntryForArrangeTicketingDate()
        {
            var command = new System.Text.StringBuilder();

            command.Append("TAU");
            if (_isApollo)
            {
                if (TicketDate.HasValue)
                {
                    command.Append("/");
                    command.Append(TicketDate.Value.ToGdsStateFromDate().ToUpper(System.Globalization.CultureInfo.InvariantCulture));
                }
                if (!string.IsNullOrEmpty(BranchOfficeCode))
                {
                    command.Append("¤");
                    command.Append(BranchOfficeCode);
                }
                if (!string.IsNullOrEmpty(Remarks))
                {
                    command.Append("/");
                    command.Append(Remarks);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(BranchOfficeCode))
                {
                    command.Append("/");
                    command.Append(BranchOfficeCode);
                }
                if (TicketDate.HasValue)
                {
                    command.Append("/");
                    command.Append(TicketDate.Value.ToGdsStateFromDate().ToUpper(System.Globalization.CultureInfo.InvariantCulture));
                }
                if (!string.IsNullOrEmpty(Remarks))
                {
                    command.Append("*");
                    command.Append(Remarks);
                }
            }

            return command.ToString();
        }
    }

    #endregion
}
