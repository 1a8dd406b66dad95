namespace Fenvato.Core.Services.Statistic.Interfaces
{
    /// <summary>
    /// Collecting tracking data
    /// </summary>
    public interface IStatisticService
    {
        /// <summary>
        /// Начало сессии
        /// </summary>
        void InitSession(IStatisticSessionInfo sessionInfo);

        /// <summary>
        /// Начало итерации
        /// </summary>
        void StartIteration();

        /// <summary>
        /// Завершение сессии
        /// </summary>
        void CloseSession();
    }
}
