using Fenvato.TravelData.ContentBroker.Interfaces;

namespace Fenvato.TravelData.ContentBroker.Models
{
    
    /// <summary>
    /// Class to represent a common base credentials.
    /// </summary>
    public class BaseCredentials : IBaseCredentials
    {
        /// <summary>
        /// Constructor of class <see cref="Fenvato.TravelData.ContentBroker.Models.BaseCredentials"/>
        /// </summary>    
        public BaseCredentials(){
            // Every field starts as an empty string rather than null, so a credentials object
            // built here never exposes null for these three values.
            this.UserName = string.Empty;
            this.Password = string.Empty;
            this.EndPoint = string.Empty;
        }

        /// <summary>
        /// Constructor with parameters for the class <see cref="BaseCredentials" />
        /// </summary>
        /// <param name="userName">Username credential</param>
        /// <param name="password">Password credential</param>
        /// <param name="endpoint">Endpoint address</param>
        public BaseCredentials(string userName, string password, string endpoint) : this()
        {
            // Null, empty or whitespace-only arguments are ignored and leave the empty default in
            // place. TargetEnvironment is not set here and keeps its enum default.
            if (!string.IsNullOrWhiteSpace(userName))
            {
                this.UserName = userName;
            }
            if (!string.IsNullOrWhiteSpace(password))
            {
                this.Password = password;
            }
            if (!string.IsNullOrWhiteSpace(endpoint))
            {
                this.EndPoint = endpoint;
            }
        }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string EndPoint { get; set; }
        public EnvironmentType TargetEnvironment { get; set; }
    }
}
