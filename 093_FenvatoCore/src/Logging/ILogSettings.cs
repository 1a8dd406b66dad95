/*
 * Log configuration: file path, on/off switch, file size in megabytes, file count limit and
 * exception enrichment.
 */
namespace Fenvato.Core.Logging
{
    public interface ILogSettings
    {
        string LogFilePath { get; }

        bool EnableLog { get; }

        int LogFileSizeMb { get; }

        int LogFileCountLimit { get; }

        bool EnrichWithExceptionDetails { get; }
    }
}
