namespace Fenvato.Core.Services.Statistic.Interfaces
{
    /// <summary>
    /// Information about user
    /// </summary>
    public interface IStatisticSessionInfo
    {
        /// <summary>
        /// ID файла агентсва
        /// </summary>
        string AgencyId { get; }

        /// <summary>
        /// Название агентства
        /// </summary>
        string AgencyName { get; }

        /// <summary>
        /// Номер агентства
        /// </summary>
        string AgencyNumber { get; }

        /// <summary>
        /// Размер агенства в TLV
        /// </summary>
        string AgencySize { get; }

        /// <summary>
        /// Код родительского города (с точкой)
        /// </summary>
        string AgentCityCode { get; }

        /// <summary>
        /// Код клиента
        /// </summary>
        string AgentClientId { get; }

        /// <summary>
        /// Код должности
        /// </summary>
        string AgentDutyCode { get; }

        /// <summary>
        /// ФИО агента
        /// </summary>
        string AgentName { get; }

        /// <summary>
        /// PCC в агентском файле
        /// </summary>
        string AgentPcc { get; }

        /// <summary>
        /// Текущий PCC
        /// </summary>
        string CurrentPcc { get; }

        /// <summary>
        /// Окружение, в котором работаем
        /// </summary>
        string Environment { get; }

        /// <summary>
        /// Хост GDS
        /// </summary>
        string GdsHost { get; }

        /// <summary>
        /// Тип сборки
        /// </summary>
        string ReleaseType { get; }

        /// <summary>
        /// Версия сборки
        /// </summary>
        string ReleaseVersion { get; }

        /// <summary>
        /// Уникальный id сессии
        /// </summary>
        string SessionId { get; }

        /// <summary>
        /// Сигнатура
        /// </summary>
        string SignOnIdentifier { get; }

        /// <summary>
        /// Версия Спойнта 1314C
        /// </summary>
        string SmartpointVersion { get; }

        /// <summary>
        /// Откуда запущен (файл)
        /// </summary>
        string StartedFrom { get; }

        /// <summary>
        /// TID (AB11)
        /// </summary>
        string TerminalId { get; }

        /// <summary>
        /// Логин пользователя
        /// </summary>
        string UserName { get; }
    }
}
