using Fenvato.TravelData.SharedServices;
using Fenvato.TravelData.SharedServices.Common;

namespace Fenvato.TravelData.Request
{
    /// <summary>
    /// Common connection and localisation data for every request type. The setters are internal, so
    /// only this assembly fills them in.
    /// </summary>
    public abstract class BaseRequest
    {
        #region Properties
        /// <summary>
        /// Provides information required to connect to a specific host
        /// </summary>
        public AccessContext AccessContext { get; internal set; }
        /// <summary>
        /// Provides host specific token information when the host requires it for processing
        /// </summary>
        public TokenInfo TokenInfo { get; internal set; }
        /// <summary>
        /// Logged in user's language code
        /// </summary>
        public string LanguageId { get; internal set; }
        #endregion
    }

}
