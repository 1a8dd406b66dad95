namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The distance units as text: shown in the unit list and sent as the unit of a search radius.
    /// </summary>
    public static class DistanceUnitsConstants
    {
        public const string Miles = "mi";

        public const string Kilometers = "km";
    }
}
