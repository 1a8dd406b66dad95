/*
 * Models the H0 terminal command, which validates its text through H0CommandParser and extracts an
 * optional rate line number from the digits after "H0". Setting Parameters re-parses and raises
 * change notices for Parameters and CommandText. Validation consults the booking service's PNR
 * details only when the command was entered by the user, while the search service feeds only
 * IsProviderAccessible. TryGetCommand and the text constructor both leave RateLineNumber parsed
 * from the given text.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Controls.Models.Terminal.Parsers;
using Fenvato.DataServices.NewSearchBookService.Book;
using Fenvato.DataServices.NewSearchBookService.Search;

namespace Fenvato.Controls.Models.Terminal.Commands1P
{
    /// <summary>
    /// Hotel Modify (H0) terminal command
    /// </summary>
    public class CommandH01P : TerminalCommandBase, INotifyPropertyChanged, IBookingTerminalCommand, ITerminalCommand
    {
        #region Construction

        #region Constructors
        /// <summary>
        /// Constructor
        /// Default
        /// </summary>
        public CommandH01P()
        {
            // Commands built here, including those from TryGetCommand, have no booking or search
            // service and count as not entered.
            isInvokingCommandTemplatesUpdate = false;
        }

        /// <summary>
        /// Unlike the text constructor, this leaves Parameters null and RateLineNumber unparsed.
        /// </summary>
        public CommandH01P(
            IBookingService bookingService,
            ISearchService searchService)
        {
            this.bookingService = bookingService;
            this.searchService = searchService;
        }

        /// <summary>
        /// Initialize from command string source.
        /// </summary>
        /// <param name="commandText">Command string.</param>
        /// <param name="bookingService">Service that provides booking data from PNR and anything else.</param>
        /// <param name="entered">Whether the command was entered by user.</param>
        /// <param name="searchService">Search service that provides ability to check provider accessibility.</param>
        public CommandH01P( string commandText,
            IBookingService bookingService,
            bool entered,
            ISearchService searchService
            )
            : base(commandText)
        {
            this.bookingService = bookingService;
            this.entered = entered;
            this.searchService = searchService;

            // The base constructor already set Parameters, whose setter parsed the text before the
            // services and entered flag were assigned; parsing again makes validity, and so
            // RateLineNumber, reflect them.
            InitializeCommand();
        }
        #endregion Constructors
        #endregion Construction

        #region Properties

        public override string Parameters
        {
            get
            {
                return parameters;
            }
            set
            {
                // Assigning the same string returns early, raising no notices and skipping the
                // re-parse.
                if (value == parameters)
                    return;

                parameters = value;
                // Every change of parameters re-parses the rate line number; a value that no
                // longer matches clears it.
                InitializeCommand();
                OnPropertyChanged(nameof(Parameters));
                OnPropertyChanged(nameof(CommandText));
            }
        }

        public override string Command => CommandDefinition;

        /// <summary>
        /// Evaluated on every read, so the result can change as the PNR details behind the booking
        /// service change.
        /// </summary>
        public override bool IsValid => this.CheckIsValid();

        /// <summary>
        /// Null when the command is valid or the parser offers no specific reason.
        /// </summary>
        public override string InvalidMessage => this.GetInvalidMessage();

        public override Regex Pattern { get; } = CommandPattern;

        public override bool IsReadOnly { get; }

        public override bool IsInvokingCommandTemplatesUpdate => isInvokingCommandTemplatesUpdate;

        /// <summary>
        /// The pattern lives in H0CommandParser; this only reports whether the current full text
        /// matches it.
        /// </summary>
        public override bool RequireTextSubstitutionOnFly =>
            H0CommandParser.UpdateTerminalCommandPattern.IsMatch(this.CommandText);

        public override bool RequireTravelerInformationDisplay => true;

        public override bool AllowPrefix { get; }

        /// <summary>
        /// With no search service, as after the parameterless constructor, the provider counts as
        /// accessible.
        /// </summary>
        public bool IsProviderAccessible =>
            this.searchService?.CheckProviderAccessibility() ?? true;

        public int? RateLineNumber
        {
            get => this.rateLineNumber;
            private set
            {
                if (Nullable.Equals(this.rateLineNumber, value))
                    return;
                this.rateLineNumber = value;
                this.OnPropertyChanged(nameof(RateLineNumber));
            }
        }

        public int RoomsNumber
        {
            get { return this.roomsNumber; }
            set
            {
                if (Equals(roomsNumber, value))
                    return;
                roomsNumber = value;
                OnPropertyChanged(nameof(RoomsNumber));
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// A text that only starts with "H0" still yields a command and true here even if IsValid
        /// is false afterwards; RateLineNumber is then null.
        /// </summary>
        public static bool TryGetCommand(string commandText, out CommandH01P command)
        {
            if (TryGetCommand(commandText, CommandDefinition, out command))
            {
                command.InitializeCommand();
                return true;
            }

            return false;
        }

        private void InitializeCommand()
        {
            int? number = null;
            if (this.IsValid)
            {
                var match = this.Pattern.Match(this.CommandText);
                // Group 1 is the optional digits after "H0"; for "H02" RateLineNumber becomes 2,
                // and plain "H0" clears it.
                if (match.Groups[1].Success)
                {
                    // int.Parse throws OverflowException for digit runs beyond int range, e.g.
                    // eleven nines.
                    number = int.Parse(match.Groups[1].Value);
                }
            }
            this.RateLineNumber = number;
        }

        private bool CheckIsValid()
        {
            // Only a user-entered command asks for PNR details; otherwise, or if the service or
            // details are null, GetValueOrDefault passes false.
            var hasInteractiveWordFiles = this.entered
                ? this.bookingService?.GetPnrDetails()?.
                    HasInteractiveWordFiles :
                    default(bool?);
            return H0CommandParser.IsH0CommandValid(this.CommandText,
                hasInteractiveWordFiles.GetValueOrDefault());
        }

        private string GetInvalidMessage()
        {
            if (!CheckIsValid())
            {
                // A failing credit card check takes precedence over any parameter message.
                var isCreditCardInfoValid = H0CommandParser.IsCreditCardInfoValid
                    (CommandText, null);
                if (!isCreditCardInfoValid)
                {
                    return InvalidCreditCardMessage;
                }

                var invalidParameters = H0CommandParser.GetInvalidParametersMessage
                    (this.CommandText);
                if (!string.IsNullOrEmpty(invalidParameters))
                    return invalidParameters;
            }

            return null;
        }

        internal const string InvalidCreditCardMessage = "INVLD CREDIT CARD";
        private const string CommandDefinition = "H0";

        #region Regex pattern to validate H0 command
        /// <summary>
        /// Not anchored at the end, so "H012/X" matches with group 1 "12", and "H0A" matches with
        /// no group 1.
        /// </summary>
        public static readonly Regex CommandPattern = new Regex(@"^H0(\d+)?", RegexOptions.Compiled);
        #endregion Pattern

        #region Providers
        private readonly IBookingService bookingService;
        // indicates that this command is entered by user, not created in response as of H0 command results
        private readonly bool entered;
        private readonly ISearchService searchService;
        #endregion

        private string parameters;
        /// <summary>
        /// False unless ChangeInvokingCommandTemplatesUpdate sets it; the base class default of
        /// true does not apply here.
        /// </summary>
        private bool isInvokingCommandTemplatesUpdate;
        private int? rateLineNumber;
        private int roomsNumber;

        #region INotifyPropertyChanged implementation
        public virtual void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion INotifyPropertyChanged implementation

        /// <summary>
        /// Changes the flag without raising PropertyChanged.
        /// </summary>
        public void ChangeInvokingCommandTemplatesUpdate(bool updateTemplates)
        {
            this.isInvokingCommandTemplatesUpdate = updateTemplates;
        }
        #endregion Methods
    }
}
