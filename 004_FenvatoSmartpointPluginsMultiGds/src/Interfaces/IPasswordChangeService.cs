using System;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces
{
    /// <summary>
    /// Changes the host password of a connection and tells the agent why a change was refused.
    /// </summary>
    public interface IPasswordChangeService
    {
        /// <summary>Sends the new password (and keyword) of the connection to its host.</summary>
        bool ChangePassword(MultiGdsConnectionType multiGdsConnectionType);

        /// <summary>The agent's message of a host refusal of a password change.</summary>
        string GetExceptionChangePasswordMessage(string message, Gds gds);

        /// <summary>Whether the password has the form the hosts accept.</summary>
        bool IsValidPassword(string password);

        /// <summary>Whether the keyword has the form the hosts accept.</summary>
        bool IsValidKeyword(string keyword);

        /// <summary>The agent's messages of the password change errors among the exceptions.</summary>
        string GetErrorMessageFromChangePasswordExceptions(AggregateException aggregateException);
    }
}
