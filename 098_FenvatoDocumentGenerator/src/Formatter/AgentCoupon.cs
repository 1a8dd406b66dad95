/*
 * A Formatter subclass whose FormatFile override does no work and returns true.
 */
namespace Fenvato.DocumentGenerator.Formatter
{
    public class AgentCoupon : Fenvato.DocumentGenerator.Formatter.Formatter
    {
        public override bool FormatFile()
        {
            return true;
        }
    }
}
