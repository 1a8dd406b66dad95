using System;

namespace Fenvato.Core.Services.Statistic.Interfaces
{
    /// <summary>
    /// Collect
    /// </summary>
    public interface IStatisticSessionIteration
    {
        /// <summary>
        /// Уникальный Id сессии
        /// </summary>
        Guid SessionId { get; }

        /// <summary>
        /// Уникальный ID итерации
        /// </summary>
        Guid SessionIterationId { get; }
    }
}
