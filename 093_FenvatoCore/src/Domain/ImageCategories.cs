namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Values start at 1, so default(ImageCategories), which is 0, matches no named member; Unknown
    /// sits apart at 999, and any gap between them is unnamed too. Casting an unmapped int still
    /// yields a value that is not a defined member, so check Enum.IsDefined before trusting it.
    /// </summary>
    public enum ImageCategories
    {
        /// <summary>
        /// Exterior view (e.g., signs and entrances)
        /// </summary>
        ExteriorView = 1,

        /// <summary>
        /// Lobby views
        /// </summary>
        LobbyView = 2,

        /// <summary>
        /// Hotel pool
        /// </summary>
        PoolView = 3,

        Restaurant = 4,

        /// <summary>
        /// Hotel health club
        /// </summary>
        HealthClub = 5,

        GuestRoom = 6,

        /// <summary>
        /// Hotel suite
        /// </summary>
        Suite = 7,

        MeetingRoom = 8,

        Ballroom = 9,

        GolfCourse = 10,

        Beach = 11,

        Spa = 12,

        BarLounge = 13,

        /// <summary>
        /// Hotel recreational facilities
        /// </summary>
        RecreationalFacility = 14,

        Logo = 15,

        Basics = 16,

        Map = 17,

        Promotional = 18,

        HotNews = 19,

        Miscellaneous = 20,

        /// <summary>
        /// Guest Room Amenities (e.g., Hair dryer, Ironing Table)
        /// </summary>
        GuestRoomAmenity = 21,

        /// <summary>
        /// Property Amenities (e.g., Business center service, Concierge desk)
        /// </summary>
        PropertyAmenity = 22,

        /// <summary>
        /// Hotel business center
        /// </summary>
        BusinessCenter = 23,

        /// <summary>
        /// Unspecified category
        /// </summary>
        Unknown = 999,

        /// <summary>
        /// The same unspecified category, under the name the content mappers use.
        /// </summary>
        NoCategorySpecified = Unknown,
    }
}
