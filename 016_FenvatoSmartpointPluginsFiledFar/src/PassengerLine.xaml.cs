namespace Fenvato.Smartpoint.Plugins.FiledFareDisplay
{
    #region NameSpacesPL
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Fenvato.DesktopHelper;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;

    #endregion NameSpaces

    /// <summary>
    /// Displays a single line in the filed fare display.  Each line corresponds to a different
    /// PTC based fare that has been filed.
    /// </summary>
    public partial class PassengerLine : Span
    {
        #region PrivateMembers
        /// <summary>
        /// When the PTC link is clicked, this span will be added containing the PTC decode
        /// </summary>
        private Span PtcDecodeSpan { get; set; }

        /// <summary>
        /// When the Guarantee code link is clicked, this span will be added containing  guarantee code decode
        /// </summary>
        private Span FareCodeDecodeSpan { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PassengerLine class
        /// </summary>
        /// <param name="fareQuote">The fare quote the line is being created for</param>
        /// <param name="pax">The passenger</param>
        /// <param name="filedFarePax">The filed fare pax</param>
        public PassengerLine(AirFiledFare fareQuote, Person pax, AirFiledFarePassenger filedFarePax)
        {
            // The named inlines removed below (LongNameOffsetSpan, PtcLink and others) exist only
            // after InitializeComponent has run.
            this.InitializeComponent();
            this.DataContext = this;

            this.FareQuote = fareQuote;
            this.Passenger = pax;
            this.FiledFarePassenger = filedFarePax;

            // Initialized so that later length checks and concatenations never see null
            this.PassengerName = string.Empty;

            // The passenger name is not shown for a fare whose guarantee code is invalid
            if (this.GuaranteeCode != "I")
            {
                this.FormatPassengerName();
            }

            // Names longer than 25 characters keep the extra line break, which pushes the rest of
            // the line down.
            if (this.PassengerName.Length <= 25)
            {
                this.Inlines.Remove(this.LongNameOffsetSpan);
            }

            this.FormatPTC();
            // PTC must be set first, because the description is looked up from it.
            this.FormatPTCDescription();

            // The PTC is shown as a link only when a description exists to decode it; otherwise
            // plain text is shown.
            if (!string.IsNullOrEmpty(PTCDescription))
            {
                this.Inlines.Remove(this.PtcWithoutLink);
            }
            else
            {
                this.Inlines.Remove(this.PtcLink);
            }

            // An unticketed passenger shows the last ticket date and the total amount. A ticketed
            // passenger shows the ticket type and number instead.
            if (string.IsNullOrEmpty(this.TicketNumber))
            {
                this.Inlines.Remove(this.TicketTypeAndNumberSpan);
                this.FormatLastTicketDate();
                this.FormatTotalFareAmount();
            }
            else
            {
                this.Inlines.Remove(this.TicketDateAndAmountSpan);
            }
        }

        #endregion Constructors
        #region Properties

        /// <summary>
        /// Gets the fare quote
        /// </summary>
        public AirFiledFare FareQuote { get; private set; }

        /// <summary>
        /// Gets the passenger
        /// </summary>
        public Person Passenger { get; private set; }

        /// <summary>
        /// Gets the filed fare passenger
        /// </summary>
        public AirFiledFarePassenger FiledFarePassenger { get; private set; }

        /// <summary>
        /// Gets the formatted passenger name
        /// </summary>
        public string PassengerName { get; private set; }

        /// <summary>
        /// Gets the formatted PTC
        /// </summary>
        public string PTC { get; private set; }

        /// <summary>
        /// Gets a description of the PTC code
        /// </summary>
        public string PTCDescription { get; private set; }

        /// <summary>
        /// Gets the last ticket date
        /// </summary>
        public string LastTicketDate { get; private set; }

        /// <summary>
        /// Gets the total fare amount
        /// </summary>
        public string TotalFareAmount { get; private set; }

        /// <summary>
        /// Gets the ticket type (PE)
        /// </summary>
        public string TicketType
        {
            get
            {
                if (this.FiledFarePassenger.ElectronicTicket)
                {
                    return "E";
                }

                return "P";
            }
        }

        /// <summary>
        /// Gets the formatted ticket number
        /// </summary>
        public string TicketNumber
        {
            get
            {
                return this.FiledFarePassenger.TicketNumber;
            }
        }

        /// <summary>
        /// Gets the guarantee symbol for elsavan fares
        /// </summary>
        public string GuaranteeSymbol
        {
            get
            {
                // The "*" marker is used only on the Elsavan host, and only for codes A, C and G.
                // Every other case returns a single space so the columns stay aligned.
                if (FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds) == Gds.Elsavan)
                {
                    string code = this.FiledFarePassenger.FareGuaranteeCode.Trim().ToUpper();

                    if (code == "A" || code == "C" || code == "G")
                    {
                        return "*";
                    }

                    return " ";
                }

                return " ";
            }
        }

        /// <summary>
        /// Gets the guarantee code
        /// </summary>
        public string GuaranteeCode
        {
            get
            {
                // Normalized to trimmed upper case, so comparisons such as != "I" match regardless
                // of case or padding.
                return this.FiledFarePassenger.FareGuaranteeCode.Trim().ToUpper();
            }
        }

        #endregion Properties

        #region UIMethods

        /// <summary>
        /// Formats the pax name for display
        /// </summary>
        private void FormatPassengerName()
        {
            this.PassengerName = this.Passenger.LastName + "/" + this.Passenger.FirstName;
        }

        /// <summary>
        /// Retrieves the PTC from the fare quote
        /// </summary>
        private void FormatPTC()
        {
            // -1 is passed when the age is unknown.
            int paxAge = -1;

            if (this.Passenger.Age != null)
            {
                paxAge = this.Passenger.Age.Value;
            }

            this.PTC = TravelCodeTranslator.GetPassengerTypeCode(this.FareQuote.PassengerType, this.FareQuote.SpecificPassengerTypeCode, paxAge);
        }

        /// <summary>
        /// Formats a PTC standalone letter description
        /// </summary>
        private void FormatPTCDescription()
        {
            if (string.IsNullOrEmpty(this.PTC))
            {
                return;
            }

            string ptcLetter = this.PTC;

            // Test with the adult code ("A:", "C", "I", etc.) If so, we need the code in the form such as "A00"
            // to look up the description in the IPAXTYPEDESCRIPTOR node.
            Match m = Regex.Match(this.PTC, "^([a-z]{1})([0-9]{2}){0,1}$", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                ptcLetter = m.Groups[1].ToString() + "NN";
            }
            else
            {
                // Else test for named PTC such as "PFD30". We need just the first portion of the look
                // up in the IPAXTYPEDESCRIPTOR node.
                Match ma = Regex.Match(this.PTC, "^([a-z]{3})([0-9]{2})$", RegexOptions.IgnoreCase);
                if (ma.Success)
                {
                    // We found the form we want.  Set the descriptor value from the new regular expression.
                    ptcLetter = ma.Groups[1].ToString();
                }
            }

            this.PTCDescription = TravelCodeTranslator.GetPassengerTypeCodeDescription(ptcLetter);
        }

        /// <summary>
        /// Formats the last ticket date, which comes from the fare quote level, not the filed fare passenger
        /// </summary>
        private void FormatLastTicketDate()
        {
            string expiryDate = string.Empty;

            // No date is shown when the date is unset or when the guarantee code is I, P or X.
            if (this.FareQuote.LastDateToTicket != DateTime.MinValue && GuaranteeCode != "I" && GuaranteeCode != "P" && GuaranteeCode != "X")
            {
                expiryDate = this.FareQuote.LastDateToTicket.ToString("ddMMMyy", CultureInfo.InvariantCulture);
            }

            this.LastTicketDate = expiryDate.ToUpper();
        }

        /// <summary>
        /// Formats the total amount for the fare quote
        /// </summary>
        private void FormatTotalFareAmount()
        {
            // A fixed en-US format gives a period as the decimal separator whatever the
            // workstation culture; 1234.5 becomes "1234.50".
            NumberFormatInfo numberFormatInfo = new CultureInfo("en-US", false).NumberFormat;

            this.TotalFareAmount = string.Format(numberFormatInfo, "{0:0.00}", this.FareQuote.TotalAmount);
        }

        /// <summary>
        /// Returns the guarantee code description
        /// </summary>
        /// <param name="code">The guarantee code</param>
        /// <returns>The guarantee code description</returns>
        private string GetFareCodeDescription(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return string.Empty;
            }

            // M, N and P decode differently on Elsavan and Sabre hosts. On any other host they
            // return an empty string, and then no decode is shown.
            Gds gds = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);
            string description = string.Empty;

            switch (code.ToUpper())
            {
                case "A":
                    description = "Autopriced Airline Private Fare";
                    break;

                case "B":
                    description = "Manual fare";
                    break;

                case "C":
                    description = "Computer generated";
                    break;

                case "G":
                    description = "Autopriced by Elsavan";
                    break;

                case "H":
                    description = "Host airline guarantee";
                    break;

                case "I":
                    description = "Invalid";
                    break;

                case "L":
                    description = "Ticketed E-Ticket";
                    break;

                case "M":
                    if (gds == Gds.Elsavan)
                    {
                        description = "Manipulated";
                    }
                    else if (gds == Gds.Sabre)
                    {
                        description = "Unable to issue";
                    }

                    break;

                case "N":
                    if (gds == Gds.Elsavan)
                    {
                        description = "No longer guaranteed";
                    }
                    else if (gds == Gds.Sabre)
                    {
                        description = "Fare status - unable to issue";
                    }

                    break;

                case "O":
                    description = "OK";
                    break;

                case "P":
                    if (gds == Gds.Elsavan)
                    {
                        description = "Non-guaranteed Airline Private Fare";
                    }
                    else if (gds == Gds.Sabre)
                    {
                        description = "Unable to ticket";
                    }

                    break;

                case "Q":
                    description = "Move and protect - unable to issue";
                    break;

                case "R":
                    description = "Restored";
                    break;

                case "S":
                    description = "Schedule change - unable to issue";
                    break;

                case "T":
                    description = "Ticketed paper ticket";
                    break;

                case "U":
                    description = "Unticketable fare - must *FB update";
                    break;

                case "V":
                    description = "Reprice";
                    break;

                case "X":
                    description = "Expired";
                    break;

                case "Z":
                    description = "Agency Private Fare used with no rules override";
                    break;

                default:
                    description = string.Empty;
                    break;
            }

            return description;
        }

        /// <summary>
        /// Shows/hides the decoding of the PTC
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">Event arguments</param>
        private void PtcLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each click toggles the decode. A new span is built each time it is shown.
            if (this.Inlines.Contains(this.PtcDecodeSpan))
            {
                this.Inlines.Remove(this.PtcDecodeSpan);
            }
            else
            {
                this.PtcDecodeSpan = new Span();
                PtcDecodeSpan.Foreground = (System.Windows.Media.SolidColorBrush)this.FindResource("SecondaryTextColor");
                this.PtcDecodeSpan.Inlines.Add(new LineBreak());
                this.PtcDecodeSpan.Inlines.Add("     " + this.PTCDescription.ToUpper());
                this.PtcDecodeSpan.Inlines.Add(new LineBreak());
                this.PtcDecodeSpan.Inlines.Add(new LineBreak());

                this.Inlines.Add(this.PtcDecodeSpan);
            }
        }

        /// <summary>
        /// Shows/hides the decoding of the guarantee code
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">Event arguments</param>
        private void GuaranteeCodeLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.Inlines.Contains(this.FareCodeDecodeSpan))
            {
                this.Inlines.Remove(this.FareCodeDecodeSpan);
            }
            else
            {
                string guaranteeCodeDescription = this.GetFareCodeDescription(this.GuaranteeCode);

                // Codes with no description leave the line unchanged.
                if (string.IsNullOrEmpty(guaranteeCodeDescription))
                {
                    return;
                }

                this.FareCodeDecodeSpan = new Span();
                FareCodeDecodeSpan.Foreground = (System.Windows.Media.SolidColorBrush)this.FindResource("SecondaryTextColor");
                this.FareCodeDecodeSpan.Inlines.Add(new LineBreak());
                this.FareCodeDecodeSpan.Inlines.Add("     " + guaranteeCodeDescription.ToUpper());
                this.FareCodeDecodeSpan.Inlines.Add(new LineBreak());
                this.FareCodeDecodeSpan.Inlines.Add(new LineBreak());

                this.Inlines.Add(this.FareCodeDecodeSpan);
            }
        }

        #endregion UIMethods
    }
}
