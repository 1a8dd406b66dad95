/*
 * Iteration record linking a new random SessionIterationId to the SessionId passed in, so many
 * iterations can point to one session.
 */
using System;
using Fenvato.Core.Services.Statistic.Interfaces;

namespace Fenvato.HotelRetail.Statistic.Models
{
    internal class StatisticSessionIteration : IStatisticSessionIteration
    {
        public StatisticSessionIteration(Guid sessionId)
        {
            SessionIterationId = Guid.NewGuid();
            SessionId = sessionId;
        }

        public Guid SessionIterationId { get; }
        public Guid SessionId { get; }
    }
}
