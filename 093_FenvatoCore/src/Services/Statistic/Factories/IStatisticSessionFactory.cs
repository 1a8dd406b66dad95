/*
 * Builds a statistic session from session info.
 */
using Fenvato.Core.Services.Statistic.Interfaces;

namespace Fenvato.Core.Services.Statistic.Factories
{
    public interface IStatisticSessionFactory
    {
        IStatisticSession Create(IStatisticSessionInfo sessionInfo);
    }
}
