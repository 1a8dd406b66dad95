namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents an "air tariff" in a fare quote response.
    /// </summary>
    public sealed class AirTariffMoveRightData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AirTariffMoveRightData"/> class.
        /// </summary>
        internal AirTariffMoveRightData()
        {
        }
        /// <summary>
        /// Gets the completion date of travel.
        /// </summary>
        /// <value>The travel completion date.</value>
        public string TravelCompletionDate { get; internal set; }
        /// <summary>
        /// Gets the surcharge indicator.
        /// </summary>
        /// <value>A string represting the surcharge indicator.</value>
        public string SurchargeIndicator { get; internal set; }
        /// <summary>
        /// Gets a value of a penalty or change penalty.
        /// </summary>
        /// <value>A string represting the penalty or change penalty status.</value>
        public string PenaltyChangeIndicator { get; internal set; }

        /// <summary>
        /// Gets a tariff number.
        /// </summary>
        /// <value>A string represting the Rule tariff number.</value>
        public string RuleTariffNumber { get; internal set; }
        /// <summary>
        /// Gets if Fare is converted to single currency
        /// </summary>
        /// <value>``"Fare Converted to single currency"``.</value>
        public string FareConvertedToSingleCurrency { get; internal set; }

        /// <summary>
        /// These display fields are carried as raw strings and flags for the fare display. No value
        /// is validated here.
        /// </summary>
        public string FareStatusStructure { get; internal set; }
        public string fareIndicatorUI { get; internal set; }

        public bool RestrictAutoPrice { get; internal set; }

        public bool ETicket { get; internal set; }

        public bool PrivateFare { get; internal set; }

        public bool BlackoutDates { get; internal set; }

        public bool AccountCodeInd { get; internal set; }
        

        /// <summary>
        /// This is a plain flag set inside the assembly. Nothing in this class derives it from the
        /// other fields.
        /// </summary>
        public bool IsSecureRateDataAvailable { get; internal set; }

        ///<summary>
        /// Both SAL &amp; UP (MoveRight) Methods UPRDSLTKVWDATA &amp; EXTCOLDATA:
        ///</summary>
        public string SaleRange { get; internal set; }
        /// <summary>
        /// Like SaleRange, this is carried as returned and is not parsed.
        /// </summary>
        public string PublishedFbc { get; internal set; }

        ///<summary>
        ///Method EXTCOLDATA:
        ///</summary>
        public string Net { get; internal set; }

        ///<summary>
        ///Method UPRDSLVWDATA:
        ///</summary>
        public string UpRdSlTkVwData { get; internal set; }
        /// <summary>
        /// The season dates are kept as strings, so comparing or sorting them works on text and not
        /// on dates.
        /// </summary>
        public string SeasonBeginDate { get; internal set; }

        public string SeasonEndDate { get; internal set; }

        public string PtcCode { get; internal set; }

        public string FareIndicatorToolTip { get; internal set; }

        public string MoveRightToolTip { get; internal set; }

        /// <summary>
        /// This is a UI hint only. It does not affect any value held by this class.
        /// </summary>
        public bool IsMileageLinkDisabled { get; internal set; }

        
    }
}
