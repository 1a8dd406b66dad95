using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Services.Interface.Authentication
{
    /// <summary>
    /// The login of a marketplace user and the mode it signed in with.
    /// </summary>
    [DataContract]
    public class MarketplaceUserInfo
    {
        [DataMember]
        public string LoginName { get; set; }

        [DataMember]
        public LoginModes LoginMode { get; set; }

        /// <summary>
        /// A login name and a login mode other than None.
        /// </summary>
        public bool HasValidData
        {
            get { return !string.IsNullOrEmpty(LoginName) && LoginMode != LoginModes.None; }
        }
    }
}
