/*
 * Paragraph for a command line; it adds nothing to ParagraphBase, so it holds the prompt run and,
 * if given, the text.
 */
namespace Fenvato.Controls.Controls.Terminal.Paragraphs
{
    public class CommandParagraph:ParagraphBase
    {
        public CommandParagraph()
        {
        }

        internal CommandParagraph(string text) : base(text)
        {
        }
    }
}
