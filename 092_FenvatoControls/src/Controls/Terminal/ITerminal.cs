/*
 * Contract for a text terminal surface: reading its text and current command line, and writing
 * messages, entered lines and custom paragraphs. It also covers replacing the last command,
 * scrolling, focusing and clearing. InitKeyProcessor hands keyboard handling to an
 * ITerminalKeyProcessor.
 */
using Fenvato.Controls.Controls.Terminal.KeyProcessing;
using Fenvato.Controls.Controls.Terminal.Paragraphs;

namespace Fenvato.Controls.Controls.Terminal
{
    public interface ITerminal
    {
        string Text { get; }

        void DisplayMessage(string message);

        void InsertEnteredLine(string text, bool isCommand = false, bool raiseEnteredEvent = true);

        void ReplaceLastCommand(string originalText, string newText);

        string GetCurrentLineCommand();

        void ScrollTerminalToEnd();

        void SetFocusToTheTemplateEnd();

        void ClearTerminalWindow();
        
        void DisplayCustomTagMessage(ParagraphBase paragraph);

        void InitKeyProcessor(ITerminalKeyProcessor keyProcessor);
        void RemoveLastEmptyLine();
    }
}
