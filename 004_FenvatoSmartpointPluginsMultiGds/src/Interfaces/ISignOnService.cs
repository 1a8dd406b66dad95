using System;
using System.Collections.Generic;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces
{
    /// <summary>
    /// Signs the agent on and off several GDS connections at once, and reads and sets the agent's
    /// e-mail address on the host.
    /// </summary>
    public interface ISignOnService
    {
        /// <summary>Signs on every connection; the failures come together in an AggregateException.</summary>
        bool SignOn(IEnumerable<MultiGdsConnectionType> connections);

        /// <summary>Signs off every connection whose session is active.</summary>
        bool SignOff(IEnumerable<MultiGdsConnectionType> connections);

        /// <summary>The agent's messages of the host errors of a sign-on.</summary>
        string GetErrorMessageFromSignOnExceptions(AggregateException aggregateException);

        /// <summary>Whether the host holds an e-mail address for the sign-on of the connection.</summary>
        bool HasEmailAddress(MultiGdsConnectionType multiGdsConnectionType);

        /// <summary>Stores the e-mail address on the host for the sign-on of the connection.</summary>
        bool SetEmailAddress(string emailAddress, MultiGdsConnectionType multiGdsConnectionType);

        /// <summary>Whether the sign-on belongs to a service bureau (QSB) agent.</summary>
        bool IsAgentServiceBureau(string signOn);
    }
}
