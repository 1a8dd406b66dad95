using System.Collections.Generic;
using System.Windows.Documents;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// The advertising headlines of an availability answer, as a screen shows them: one line per
    /// headline.
    /// </summary>
    public class AdvertisingSection : Span
    {
        public AdvertisingSection(IEnumerable<string> headlines)
        {
            foreach (string headline in headlines)
            {
                this.Inlines.Add(new Run(headline));
                this.Inlines.Add(new LineBreak());
            }
        }
    }
}
