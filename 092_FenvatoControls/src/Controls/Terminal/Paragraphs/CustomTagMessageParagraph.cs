/*
 * Paragraph for custom-tagged messages; it also holds the background colour string that error
 * message runs reuse.
 */
namespace Fenvato.Controls.Controls.Terminal.Paragraphs
{
    public class CustomTagMessageParagraph:ParagraphBase
    {
        public const string BackgroundColor = "#ffee74";

        public CustomTagMessageParagraph()
        {
        }

        internal CustomTagMessageParagraph(string text) : base(text)
        {
        }
    }
}
