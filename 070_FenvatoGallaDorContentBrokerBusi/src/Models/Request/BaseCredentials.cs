/*
 * Holds the user name, password, endpoint and target environment for a backend connection, and the
 * credential subclasses build on it.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Request;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request
{
    public class BaseCredentials :  IBaseCredentials
    {
        public BaseCredentials()
        {
            UserName = string.Empty;
            Password = string.Empty;
            EndPoint = string.Empty;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so any argument that is null, empty or
        /// whitespace leaves its field as an empty string; for example ("user", " ", null) gives
        /// Password "" and EndPoint "".
        /// </summary>
        public BaseCredentials(string userName, string password, string endpoint) : this()
        {
            if (!string.IsNullOrWhiteSpace(userName))
                UserName = userName;

            if (!string.IsNullOrWhiteSpace(password))
                Password = password;

            if (!string.IsNullOrWhiteSpace(endpoint))
                EndPoint = endpoint;
        }

        public string UserName { get; set; }
        
        public string Password { get; set; }

        public string EndPoint { get; set; }

        public EnvironmentType TargetEnvironment { get; set; }
    }
}
