namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    /// <summary>
    /// The host whose cryptic language the current terminal speaks, which decides how its
    /// timetable answers read.
    /// </summary>
    public enum GDS
    {
        Elsavan,
        Apollo,
        Amadeus,
        Sabre
    }
}
