using System.ComponentModel;

namespace Fenvato.TravelData
{
    //
    // Summary:
    //  Indictaes the search type for carriers
    public enum CarrierSearchType : int
    {
        /// <summary>
        /// No explicit values, so these run 0 to 3 in order. IncludeCarrier is the default (0) for
        /// an unset AvailabilityRequest.CarrierSearchType. Reordering the members changes both the
        /// defaults and any stored numbers.
        /// </summary>
        IncludeCarrier,
        ExcludeCarrier,
        OnlySelectedCarrier,
        IncludeAllCarriers,
        /// <summary>The carrier and its alliance partners.</summary>
        IncludePartners,
        /// <summary>The carrier is preferred, shown first.</summary>
        Preferred,
        /// <summary>The carrier applies to one leg only (CarrierSearchItem.LegNumber).</summary>
        ForSpecificLeg,
    }
    //
    // Summary:
    //     Specifies the units used for a distance measurement.
    public enum DistanceUnit
    {
        //
        // Summary:
        //     Unknown Unit of measurement.
        Unknown = 0,
        //
        // Summary:
        //     The distance is measured in miles.
        Miles = 1,
        //
        // Summary:
        //     The distance is measured in kilometers.
        Kilometers = 2
    }
    //
    // Summary:
    //     Specifies the compass heading for the location.
    public enum CompassHeading
    {
        //
        // Summary:
        //     The location is in any direction.
        AnyDirection = 0,
        //
        // Summary:
        //     The location is north.
        North = 1,
        //
        // Summary:
        //     The location is north-east.
        Northeast = 2,
        //
        // Summary:
        //     The location is east.
        East = 3,
        //
        // Summary:
        //     The location is south-east.
        Southeast = 4,
        //
        // Summary:
        //     The location is south.
        South = 5,
        //
        // Summary:
        //     The location is south-west.
        Southwest = 6,
        //
        // Summary:
        //     The location is west.
        West = 7,
        //
        // Summary:
        //     The location is north-west.
        Northwest = 8
    }
    //
    // Summary:
    //     Specifies the measurement duration type.
    public enum DurationMeasure
    {
        //
        // Summary:
        //     Unknown duration.
        Unknown = 0,
        //
        // Summary:
        //     The duration is measured in days.
        Days = 1,
        //
        // Summary:
        //     The duration is measured in hours.
        Hours = 2
    }

    //
    // Summary:
    //     Specifies the client file moves when accessed in a pricing entry.
    public enum ClientFileMoveIndicator
    {
        //
        // Summary:
        //     Unknown or other scenerio.
        UnknownOther = 0,
        //
        // Summary:
        //     The client file always move.
        AlwaysMove = 1,
        //
        // Summary:
        //     The client file moves depending upon the pricing option.
        OptionallyMove = 2,
        //
        // Summary:
        //     The client file does not move.
        NeverMove = 3,
        //
        // Summary:
        //     Trailing blank line after price entry command indicates that client file is not
        //     expected to move.
        BlankLine = 4,
        MoveUp,
        MoveDown,
        Mark,
        Block,
        None
    }
    //
    // Summary:
    //     Specifies the type of client file in the profile.
    public enum ClientFileType
    {
        //
        // Summary:
        //     The client file is either of unknown type or there is no files found for specified
        //     client (ClientFile.classInformation will contain status and
        //     ClientFile.profileData will be null).
        UnknownOrNoFiles = 0,
        //
        // Summary:
        //     Multiple file types (types: Agency, Business, Personal Name) are found for the
        //     same client (ClientFile.classInformation will contain status and
        //     ClientFile.profileData will be null).
        MultipleFilesFound = 1,
        //
        // Summary:
        //     The client file is of agency profile type and contains profile data.
        AgencyFile = 2,
        //
        // Summary:
        //     The client file is of business profile type and contains profile data.
        BusinessFile = 3,
        //
        // Summary:
        //     The client file is of personal profile type and contains profile data.
        PersonalFile = 4,
        //
        // Summary:
        //     A booking file's association to a client file by its client file ID.
        ClientFileID = 5,
        //
        // Summary:
        //     A booking file's association to a client file by its account code.
        AccountCode = 6
    }
    //
    // Summary:
    //     Specifies the communication option.
    public enum CommunicationType
    {
        //
        // Summary:
        //     Flight segment details are returned in structured data combining airline, fare
        //     basis, booking class, origin date time, destination date time, NVB/NVA date, eTicket
        //     and FFN.
        StructuredData = 0,
        //
        // Summary:
        //     Flight segment details are returned in terminal-entry format.
        TerminalEntry = 1
    }

    //
    // Summary:
    //     Specifies whether an email address is the sender's or a recipient's.
    public enum EmailType
    {
        //
        // Summary:
        //     Sender email address
        [DescriptionAttribute("From Email")]
        FromAddress = 0,
        //
        // Summary:
        //     Recepients email address
        [DescriptionAttribute("To Email")]
        ToAddress = 1
    }

    //
    // Summary:
    //     Indicates type of the Conferma Van.
    public enum ConfermaType
    {
        //
        // Summary:
        //     Represents an instance of the ConfermaVan
        ConfermaVan = 0,
        //
        // Summary:
        //     Represents an instance of the Credit card
        ConfermaCreditCard
    }

    //
    // Summary:
    //     Specifies the deposit calculation rule.
    public enum DepositCalculationRule
    {
        //
        // Summary:
        //     Deposit calulation based on number of days.
        NumberOfDays = 0,
        //
        // Summary:
        //     Deposite calulation based on fixed amount.
        FixedAmount = 1,
        //
        // Summary:
        //     Deposite calulation based on percentage amount.
        PercentageOfTotalAmount = 2
    }
    //
    // Summary:
    //     Specifies the segment type of Due or Paid remark.
    public enum DueOrPaidRelatedSegmentType
    {
        //
        // Summary:
        //     Indicates the segment type of Surface.
        Surface = 0,
        //
        // Summary:
        //     Indicates the segment type of Air Taxi.
        AirTaxi = 1,
        //
        // Summary:
        //     Indicates the segment type of Tour.
        Tour = 2,
        //
        // Summary:
        //     Indicates the segment type of Hotel.
        Hotel = 3,
        //
        // Summary:
        //     Indicates the segment type of Car.
        Car = 4
    }
    //
    // Summary:
    //     Indicates the Due or Paid.
    public enum DueOrPaidType
    {
        //
        // Summary:
        //     Indicates the Due type segment.
        Due = 0,
        //
        // Summary:
        //     Indicates the Paid type segment.
        Paid = 1,
        //
        // Summary:
        //     Indicates the Text type remark.
        Text = 2
    }
}
