namespace Fenvato.Rail.RCH
{
    /// <summary>
    /// What an update to a booking item does; the content-broker models carry it with an
    /// "Operation specified" flag.
    /// </summary>
    public enum ActionType
    {
    }

    /// <summary>
    /// The requestor identity of a request source (agent and office sending to a supplier).
    /// </summary>
    public class SourceTypeRequestorID
    {
    }

    /// <summary>
    /// A rail availability (shop) request of the rail shop API.
    /// </summary>
    public class RailShopAPIRequestRailAvailRQ
    {
    }

    /// <summary>
    /// A rail availability (shop) answer of the rail shop API, kept per session by the
    /// content-broker session store.
    /// </summary>
    public class RailShopAPIResponseRailAvailRS
    {
    }

    /// <summary>
    /// A rail book request of the rail book API.
    /// </summary>
    public class RailBookAPIRequestRailBookRQ
    {
    }
}
