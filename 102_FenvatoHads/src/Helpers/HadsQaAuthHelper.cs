// Stand-in for the QA session credentials of HADS requests: placeholders to fill in for a QA run,
// like the QA basic-auth credentials in HadsCommunicator.
using Fenvato.Core.Domain;

namespace Fenvato.Hads.Helpers
{
    /// <summary>
    /// Session credentials for a request made without a host session token (no Smartpoint
    /// environment set, as in QA runs).
    /// </summary>
    public static class HadsQaAuthHelper
    {
        /// <summary>
        /// Like the QA basic-auth credentials in HadsCommunicator, these are placeholders to be
        /// filled in for a QA run; they are sent as the security context token.
        /// </summary>
        public static ZToken HadsSessionAuthProperties { get; } = new ZToken("<token>", "<auth>");
    }
}
