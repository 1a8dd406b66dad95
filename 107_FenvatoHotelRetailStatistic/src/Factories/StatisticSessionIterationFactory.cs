/*
 * Factory for iterations: each call returns a new StatisticSessionIteration tagged with the given
 * session id and its own new random id.
 */
using System;
using Fenvato.Core.Services.Statistic.Interfaces;
using Fenvato.HotelRetail.Statistic.Models;

namespace Fenvato.HotelRetail.Statistic.Factories
{
    public class StatisticSessionIterationFactory : IStatisticSessionIterationFactory
    {
        public IStatisticSessionIteration Create(Guid sessionId)
        {
            return new StatisticSessionIteration(sessionId);
        }
    }
}
