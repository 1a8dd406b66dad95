namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum LevelType
    {
        /// <summary>
        /// Unknown is 0, so an unset level reads as Unknown.
        /// </summary>
        Unknown,
        Required,

        Supported,

        /// <summary>
        /// API Supported enumeration for Tas Sabre, Used instead of Unsupported enumeration for Tas Sabre.
        /// </summary>
        API_Supported
    }
}
