namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// Entity to be used as payload to do configure requests through gws
    /// </summary>
    public class GWSCredentials : BaseCredentials, Fenvato.TravelData.ContentBroker.Interfaces.IGWSCredentials
    {
        /// <summary>
        /// Parameterless constructor, so serializer can do its job
        /// </summary>
        public GWSCredentials() : base()
        {
            // Both fields start empty rather than null, so a deserialized object has non-null
            // values even when the payload omits them.
            this.Profile = string.Empty;
            this.ElsavanSessionToken = string.Empty;
        }

        /// <summary>
        /// General constructor
        /// </summary>
        public GWSCredentials(string userName, string password, string endpoint, string profile, string elsavanSessionToken) : base(userName, password, endpoint)
        {
            // Values are stored as given. Null is not replaced by empty here, unlike the
            // parameterless constructor.
            this.Profile = profile;
            this.ElsavanSessionToken = elsavanSessionToken;
        }

        /// <summary>
        /// Gets or sets Profile
        /// </summary>
        public string Profile { get; set; }

        /// <summary>
        /// Gets or sets ElsavanSessionToken
        /// </summary>
        public string ElsavanSessionToken { get; set; }
    }
}
