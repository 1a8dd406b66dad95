/*
 * Paragraph for error messages: the internal constructor puts the message after the prompt in a
 * run whose background is parsed from CustomTagMessageParagraph.BackgroundColor.
 */
using System.Windows.Documents;
using System.Windows.Media;

namespace Fenvato.Controls.Controls.Terminal.Paragraphs
{
    public class ErrorMessageParagraph : ParagraphBase
    {
        public ErrorMessageParagraph()
        {
        }

        internal ErrorMessageParagraph(string message) :
            base(new Run(message) { Background = new BrushConverter().ConvertFromString(CustomTagMessageParagraph.BackgroundColor) as SolidColorBrush })
        {
        }
    }
}
