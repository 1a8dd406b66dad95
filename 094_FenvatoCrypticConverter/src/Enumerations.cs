namespace Fenvato.CrypticConverter
{
    /// <summary>
    /// Defines all request type handled by air availability converter.
    /// </summary>
    public enum AirAvailabilityAction 
    { 
        /// <summary>
        /// Default action
        /// </summary>
        Unknown = 0, 
        /// <summary>
        /// The explicit values from 1 upward leave 0 as Unknown, so an unset field reads as
        /// Unknown.
        /// </summary>
        AvailabilityRequest = 1, 
        RedisplayAvailability = 2, 
        MoreAvailability = 3,
        CancelPreviousRequest = 4,
    }

    /// <summary>
    /// Defines availability deletail request types 
    /// </summary>
    public enum AirAvailabilityRequestType 
    { 
        /// <summary>
        /// Default
        /// </summary>
        Unknown = 0, 
        ReverseOriginAndDestination = 1, 
        ChangeOrigin = 2, 
        ChangeDestination = 3,
        /// <summary>
        /// The name is used exactly as written; renaming a member would break any code that refers
        /// to it by name.
        /// </summary>
        ChargeOriginAndDestination = 4, 
        ChangeDepartureDate = 5, 
        UpdateModifiers = 6, 
        /// <summary>
        /// If Flight number present
        /// </summary>
        SpecificFlight = 7 
    }

    /// <summary>
    /// Defines all possible types of Fare Schedule calendar display
    /// </summary>
    public enum FareScheduleDisplayRequestType 
    { 
        /// <summary>
        /// Unknown is 0, so a default-initialised value means that no request type was set.
        /// </summary>
        Unknown = 0, 
        AvailabilityRequest = 1, 
        RedisplayAvailability = 2,
        MoreAvailability = 3, 
        /// <summary>
        /// Follow-on entries not covered by the other members use this value.
        /// </summary>
        OtherFollowOn = 4 
    }

    /// <summary>
    /// Defines different hotel description request types
    /// </summary>
    public enum HotelDescriptionRequestType
    {
        /// <summary>
        /// Full details by Availability Hotels List line number
        /// </summary>
        SearchByLineNumber = 0,
        /// <summary>
        /// Full details by Property Code
        /// </summary>
        SearchByPropertyId = 1,
        /// <summary>
        /// Full details by PNR Hotel Segment Number
        /// </summary>
        SearchBySegmentNumber = 2,
        /// <summary>
        /// Hotels List from market by Chain Code
        /// </summary>
        SearchByChainCode = 3,
    }
    /// <summary>
    /// Defines different actions that can be executed by PNR display converter.
    /// </summary>
    public enum PnrDisplayAction
    {
        /// <summary>
        /// Searches PNR by Last name
        /// </summary>
        SearchByName = 0,
        /// <summary>
        /// Searches PNR by Record Locator
        /// </summary>
        SearchByRecordLocator,
        /// <summary>
        /// Redisplays PNR item
        /// </summary>
        Redisplay,
        /// <summary>
        /// Shows notepad remarks
        /// </summary>
        ShowNotepadRemarks,
        /// <summary>
        /// Shows Invoice remarks
        /// </summary>
        ShowInvoiceRemarks,
        /// <summary>
        /// Shows the Itinerary remarks
        /// </summary>
        ShowItineraryRemarks,
        /// <summary>
        /// Shows all the PNR items
        /// </summary>
        ShowAll,
        /// <summary>
        /// Redisplays the PNR Item from list
        /// </summary>
        SelectFromList,
        /// <summary>
        /// Redisplays the List that was searched by Last name previously
        /// </summary>
        RedisplayList,
        /// <summary>
        /// Shows the leisure shopper
        /// </summary>
        ShowLeisureShopper,
        /// <summary>
        /// Shows the Vendor Confirmation screen
        /// </summary>
        ShowVendorConfirmation,
    }
}
