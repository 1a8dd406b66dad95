using System;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models
{
    /// <summary>
    /// A host refused a sign-on, sign-off or password change; the message is the host's answer (or
    /// the agent's message of it).
    /// </summary>
    public class HostException : Exception
    {
        /// <summary>What the host refused.</summary>
        public enum MultiGDSErrorType
        {
            Unknown,
            LogonFailed,
            UserLocked,
            PwdExpired,
            Keyword,
            ChangePass,
            PasswordChangedBySystem,
            PendingChanges
        }

        public HostException(string message)
            : base(message)
        {
        }

        /// <param name="message">The host's answer or the agent's message.</param>
        /// <param name="gds">The GDS of the connection.</param>
        /// <param name="connectionDescription">The connection (its description).</param>
        /// <param name="error">What the host refused.</param>
        public HostException(string message, Gds gds, string connectionDescription, MultiGDSErrorType error)
            : base(message)
        {
            this.GDS = gds;
            this.Error = error;
            this.Source = connectionDescription;
        }

        public Gds GDS { get; private set; }

        public MultiGDSErrorType Error { get; private set; }

        /// <summary>The host's whole answer, shown in the terminal.</summary>
        public string HostResponse { get; set; }
    }
}
