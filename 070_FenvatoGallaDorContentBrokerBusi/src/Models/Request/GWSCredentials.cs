/*
 * Extends base credentials with two reservation-system fields, and the parameterless constructor
 * sets both to empty strings.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Request;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request
{
    /// <summary>
    /// Reservation system credentials, adding a profile and a Elsavan session token.
    /// </summary>
    public class GWSCredentials : BaseCredentials, IGWSCredentials
    {
        public GWSCredentials()
        {
            Profile = string.Empty;
            ElsavanSessionToken = string.Empty;
        }

        /// <summary>
        /// Unlike the base fields, profile and session token are assigned exactly as given, so a
        /// null argument leaves them null rather than empty.
        /// </summary>
        public GWSCredentials(string userName, string password, string endpoint, string profile, string elsavanSessionToken) : base(userName, password, endpoint)
        {
            Profile = profile;
            ElsavanSessionToken = elsavanSessionToken;
        }

        public string Profile { get; set; }
        public string ElsavanSessionToken { get; set; }
    }
}
