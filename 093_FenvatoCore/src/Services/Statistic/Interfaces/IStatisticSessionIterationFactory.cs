using System;

namespace Fenvato.Core.Services.Statistic.Interfaces
{
    /// <summary>
    /// Фабрика итераций
    /// </summary>
    public interface IStatisticSessionIterationFactory
    {
        /// <summary>
        /// Создаёт итерацию
        /// </summary>
        IStatisticSessionIteration Create(Guid sessionId);
    }
}
