/*
 * Logging contract with three severity levels, each taking a single preformatted message string.
 */
namespace Fenvato.MessageExchange
{
  public interface ITcpMessageBusLog
  {
    void LogError(string msg);
    void LogWarning(string msg);
    void LogInfo(string msg);
  } // interface ITcpMessageBusLog
} // namespace Fenvato.MessageExchange
