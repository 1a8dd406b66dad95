namespace Fenvato.TravelData.ShoppingBroker.Models
{
    /// <summary>
    /// Models for GDS credentials
    /// </summary>
    public class BaseCredentials : Fenvato.TravelData.ShoppingBroker.Interfaces.IBaseCredentials
    {
        /// <summary>
        /// Starts every field as an empty string so callers never see null credentials.
        /// </summary>
        public BaseCredentials()
        {
            this.UserName = string.Empty;
            this.Password = string.Empty;
            this.EndPoint = string.Empty;
        }

        /// <summary>
        /// Blank or whitespace arguments keep the empty defaults from this(), so passing null never
        /// stores null.
        /// </summary>
        public BaseCredentials(string userName, string password, string endpoint) 
            : this()
        {
            if (!string.IsNullOrWhiteSpace(userName))
                this.UserName = userName;

            if (!string.IsNullOrWhiteSpace(password))
                this.Password = password;

            if (!string.IsNullOrWhiteSpace(endpoint))
                EndPoint = endpoint;
        }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the end point.
        /// </summary>
        /// <value>
        /// The end point.
        /// </value>
        public string EndPoint { get; set; }

        /// <summary>
        /// Gets or sets the target environment.
        /// </summary>
        /// <value>
        /// The target environment.
        /// </value>
        public EnvironmentType TargetEnvironment
        { get; set; }
    }

    /// <summary>
    /// The constructor fills tokens and both credential objects; Providers, GDSPseudoCityCode and
    /// LanguageID stay null until set.
    /// </summary>
    public class BaseRequest : Fenvato.TravelData.ShoppingBroker.Interfaces.IBaseRequest
    {
        public BaseRequest()
        {
            SessionToken = string.Empty;
            SecurityContextToken = string.Empty;
            this.GWSCredentials = new ContentBroker.Models.GWSCredentials();
            RCSCredentials = new ContentBroker.Interfaces.RCSCredentials();
        }

        /// <summary>
        /// Gets or sets the session token.
        /// </summary>
        /// <value>
        /// The session token.
        /// </value>
        public string SessionToken { get; set; }

        /// <summary>
        /// Gets or sets the security context token.
        /// </summary>
        /// <value>
        /// The security context token.
        /// </value>
        public string SecurityContextToken { get; set; }

        /// <summary>
        /// Gets or sets the providers.
        /// </summary>
        /// <value>
        /// The providers.
        /// </value>
        public System.Collections.Generic.List<ContentBroker.Models.Rail.Request.Provider> Providers { get; set; }

        /// <summary>
        /// Gets or sets the GDS pseudo city code.
        /// </summary>
        /// <value>
        /// The GDS pseudo city code.
        /// </value>
        public string GDSPseudoCityCode { get; set; }

        public ContentBroker.Models.GWSCredentials GWSCredentials { get; set; }

        public Fenvato.TravelData.ContentBroker.Interfaces.RCSCredentials RCSCredentials { get; set; }

        public string LanguageID { get; set; }
    }
}
