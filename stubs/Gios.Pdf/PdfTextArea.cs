// Stand-in for Gios.Pdf.PdfTextArea (Gios PDF.NET), which no registry here serves.
using System.Drawing;
using System.Text;

namespace Gios.Pdf
{
    /// <summary>Text in an area of a page, wrapped to the area's width and aligned in it.</summary>
    public class PdfTextArea
    {
        private readonly Font font;
        private readonly Color color;
        private readonly PdfArea area;
        private readonly ContentAlignment alignment;
        private readonly string text;

        public PdfTextArea(Font font, Color color, PdfArea area, ContentAlignment alignment, string text)
        {
            this.font = font;
            this.color = color;
            this.area = area;
            this.alignment = alignment;
            this.text = text ?? string.Empty;
        }

        internal void Draw(StringBuilder content, double pageHeight)
        {
            PdfText.DrawLines(content, pageHeight, PdfText.Wrap(text, font, area.Width), font, color,
                area.PosX, area.PosY, area.Width, area.Height, alignment);
        }
    }
}
