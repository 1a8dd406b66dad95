using System.Windows.Documents;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// Only to stop FXCop warnings.
    /// </summary>
    public class SmartParagraph : Paragraph
    {
    }
}
