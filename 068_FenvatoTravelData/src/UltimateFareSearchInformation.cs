namespace Fenvato.TravelData
{
    /// <summary>
    /// Container class for data returned from service provider when request is send as Ultimate Fare Send request.
    /// </summary>
    public sealed class UltimateFareSearchInformation
    {
        /// <summary>
        /// Gets or sets the type of the UFS.
        /// </summary>
        /// <value></value>
        /// <remarks></remarks>
        public FareDisplayEditType UfsType { get; internal set; }

        /// <summary>
        /// Gets or sets the type description.
        /// </summary>
        /// <value></value>
        /// <remarks></remarks>
        public string TypeDescription { get; internal set; }

        /// <summary>
        /// Gets or sets the return date.
        /// </summary>
        /// <value>
        /// The ufs julian date.
        /// </value>
        /// <remarks></remarks>
        public string UfsJulianDate { get; internal set; }

        /// <summary>
        /// Gets or sets the days months to return.
        /// </summary>
        /// <value>
        /// The days months to return.
        /// </value>
        public int DaysMonthsToReturn { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is day return indicator.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is day return indicator; otherwise, <c>false</c>.
        /// </value>
        public bool IsDayReturnIndicator { get; internal set; }


        public bool IsMonthReturnIndicator { get; internal set; }

        /// <summary>
        /// This method is used to convert the incoming type to type to Ultimate fare search type
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public FareDisplayEditType ConvertIndicatorToType(string type)
        {
            // Maps a one-letter indicator to an edit type. As a side effect it also sets
            // TypeDescription, but it does not set UfsType, so the caller has to assign the
            // returned value.
            var eidtType = FareDisplayEditType.Unknown;

            // The string match is case-sensitive, so "a" gives Unknown. A null or empty indicator
            // reaches the default branch.
            switch (type)
            {
                case "A":
                    {
                        eidtType = FareDisplayEditType.AdvancePurchase;
                        TypeDescription = "AP"; 
                        break;
                    }
                case "S":
                    {
                        eidtType = FareDisplayEditType.Season;
                        TypeDescription = "SNS"; 
                        break;
                    }
                case "B":
                    {
                        eidtType = FareDisplayEditType.Blackout;
                        TypeDescription = "BLKOUT"; 
                        break;
                    }
                case "W":
                    {
                        eidtType = FareDisplayEditType.DayOfWeek;
                        TypeDescription = "DAY"; 
                        break;
                    }
                case "E":
                    {
                        eidtType = FareDisplayEditType.EffectiveDate;
                        TypeDescription = "EFF"; 
                        break;
                    }
                case "H":
                    {
                        eidtType = FareDisplayEditType.Historical;
                        TypeDescription = "HISTORICAL"; 
                        break;
                    }
                case "L":
                    {
                        eidtType = FareDisplayEditType.Leave;
                        // "L" and "R" both give "ALL", so TypeDescription alone cannot tell Leave
                        // from Return.
                        TypeDescription = "ALL"; 
                        break;
                    }
                case "R":
                    {
                        eidtType = FareDisplayEditType.Return;
                        TypeDescription = "ALL"; 
                        break;
                    } 
            default:
                    {
                        // Any indicator not listed above gives Unknown, with TypeDescription set
                        // to "UNKNOWN".
                        eidtType = FareDisplayEditType.Unknown;
                        TypeDescription = "UNKNOWN"; 
                        break;
                    }
            }

            return eidtType;
        }
    }
}
