/*
 * Factory that turns session info into a new StatisticSession, whose constructor assigns a fresh
 * random SessionId; the info object is attached as given.
 */
using Fenvato.Core.Services.Statistic.Factories;
using Fenvato.Core.Services.Statistic.Interfaces;
using Fenvato.HotelRetail.Statistic.Models;

namespace Fenvato.HotelRetail.Statistic.Factories
{
    public class StatisticSessionFactory : IStatisticSessionFactory
    {
        public IStatisticSession Create(IStatisticSessionInfo sessionInfo)
        {
            return new StatisticSession { SessionInfo = sessionInfo };
        }
    }
}
