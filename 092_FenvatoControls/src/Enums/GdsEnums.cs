/*
 * Small enums for shell window state, map search fields, terminal actions and messages, rating
 * sources, grid state change sources, directions, rate access code sections, search errors and tag
 * kinds.
 */
namespace Fenvato.Controls.Enums
{
    public enum ShellState
    {
        Normal,
        Minimized,
        Maximized
    }

    public enum MapSearchActiveField
    {
        Location,
        DirectionsFrom,
        DirectionsTo
    }

    /// <summary>
    /// Represents specific commands that can be executed from terminal.
    /// </summary>
    public enum TerminalCustomActionType
    {
        /// <summary>
        /// No member in these enums has an explicit value, so underlying numbers follow declaration
        /// order from zero. None here is 0 and is the default value of the type.
        /// </summary>
        None,
        ShowNonRefundableRates,
        ShowBreakfastAndSmokingRates,
        ShowAllPossibleRates,
        SelectFilteredOutHotel
    }

    /// <summary>
    /// Specifies terminal message type.
    /// </summary>
    public enum TerminalMessageType
    {
        None,
        RateCodesIncluded,
    }

    public enum RatingType
    {
        NTM,
        AAA,
        TripAdvisor
    }

    public enum GridStateChangeSourceType
    {
        Default,
        PaginationChanged,
        HotelListUpdate
    }

    /// <summary>
    /// Internal, so it can only be used inside this assembly.
    /// </summary>
    internal enum Parameters
    {
        Normal,
        Inverted
    }

    public enum Direction
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public enum RateAccessCodeSectionType 
    {
        MasterRateCodes,
        RateCodes,
        NoRateCodes
    }

    public enum SearchExceptionType
    {
        UnknownException,
        RatesLoadingException
    }

    public enum TagType
    {
        None,
        Hyperlink
    }
}
