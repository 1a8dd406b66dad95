/*
 * A Formatter subclass; its FormatFile override skips all formatting work and simply returns true.
 */
using Linq=System.Linq.Enumerable;

namespace Fenvato.DocumentGenerator.Formatter
{
    public class ExchangeAuthorizationForm : Fenvato.DocumentGenerator.Formatter.Formatter
    {
        public override bool FormatFile()
        {
            return true;

        }
    }
}
