using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Helpers.UI
{
    /// <summary>
    /// What the plug-ins ask of the terminal documents.
    /// </summary>
    public partial class UIHelper
    {
        /// <summary>
        /// Every block and inline of <paramref name="document"/>, each followed by what it holds,
        /// in document order; empty for a null document.
        /// </summary>
        public IEnumerable<TextElement> GetRunsAndParagraphs(FlowDocument document)
        {
            return document == null ? Enumerable.Empty<TextElement>() : GetTextElements(document.Blocks);
        }

        private static IEnumerable<TextElement> GetTextElements(IEnumerable<TextElement> elements)
        {
            foreach (TextElement element in elements)
            {
                yield return element;

                IEnumerable<TextElement> children = null;
                if (element is Paragraph paragraph)
                {
                    children = paragraph.Inlines;
                }
                else if (element is Span span)
                {
                    children = span.Inlines;
                }
                else if (element is Section section)
                {
                    children = section.Blocks;
                }

                if (children != null)
                {
                    foreach (TextElement child in GetTextElements(children))
                    {
                        yield return child;
                    }
                }
            }
        }
    }
}
