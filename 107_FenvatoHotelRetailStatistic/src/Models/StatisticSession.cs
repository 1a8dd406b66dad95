/*
 * Session record: each instance gets a new random SessionId once at construction, while
 * SessionInfo can be reassigned later.
 */
using System;
using Fenvato.Core.Services.Statistic.Interfaces;

namespace Fenvato.HotelRetail.Statistic.Models
{
    internal class StatisticSession : IStatisticSession
    {
        public StatisticSession()
        {
            SessionId = Guid.NewGuid();
        }

        public Guid SessionId { get; }
        public IStatisticSessionInfo SessionInfo { get; set; }
    }
}
