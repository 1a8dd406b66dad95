/*
 * Purges queued transaction log messages for the given token.
 */
namespace Fenvato.Smartpoint.Logging
{
    public interface ITransLogging
    {
        void PurgeTransMessageQueue(string token);
    }
}
