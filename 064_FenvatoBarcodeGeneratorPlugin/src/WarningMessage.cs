namespace Fenvato.Barcode.Generator.Plugin
{
    /// <summary>
    /// What the host said about a timetable (availability) request of the plug-in: None until a
    /// warning is read, No_Errors when the answer holds no error, otherwise the warning its error
    /// code stands for.
    /// </summary>
    public enum WarningMessage
    {
        None = 0,
        No_Errors,
        System_Error,
        SegmentNotFound,
        Warning_Message,
        Need_Price_Exceeds_Limit,
        No_Flights_Available_Directly_To_Destination,
        Carrier_Sell_Not_Suppported,
        Invalid_Code_Share,
        No_Record_Began_In_Form_Or_Payment,
        No_Flight_Sets,
        Commands_Not_Separated_By_Semicolon,
        SONG_Log,
        APISMissing,
        InvalidFormOfPayment,
        SecureFlightPassportMissing,
        SecureFlightPassportExpired,
        InvalidPassport
    }
}
