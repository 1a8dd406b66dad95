using System;

namespace Fenvato.Core.Services.Statistic.Interfaces
{
    /// <summary>
    /// Session with info
    /// </summary>
    public interface IStatisticSession
    {
        /// <summary>
        /// Session unique ID
        /// </summary>
        Guid SessionId { get; }

        /// <summary>
        /// User information
        /// </summary>
        IStatisticSessionInfo SessionInfo { get; }
    }
}
