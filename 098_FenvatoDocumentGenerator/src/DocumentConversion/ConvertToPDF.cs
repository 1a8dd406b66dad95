/*
 * Builds a minimal PDF by hand from lines of text. ToPdf numbers objects in a fixed pattern,
 * escapes each line into a text stream, and then records each object's byte offset for the
 * cross-reference table. The text is measured and written with one single-byte encoding so the
 * offsets are exact. Both ConvertDocument overloads pass ToPdf to the base class helpers.
 */
using System.Collections.Generic;
using System.Text;

namespace Fenvato.DocumentGenerator.DocumentConversion
{
    /// <summary>
    /// Writes a document as a PDF: Courier 10 pt on Letter pages, 60 lines a page, using the
    /// PDF's built-in font so nothing is embedded.
    /// </summary>
    public class ConvertToPDF : DocumentConversion
    {
        private const int LinesPerPage = 60;

        public override bool ConvertDocument(byte[] FileText, string FileName)
        {
            return WriteOutput(FileText, FileName, EnumDocumentConverter.FileFormat.PDF, ToPdf);
        }

        public override bool ConvertDocument(byte[] FileText, string FileName, ref byte[] OutputFileContent)
        {
            return WriteTemp(FileText, "PDF", ToPdf);
        }

        private static byte[] ToPdf(string[] lines)
        {
            // Rounds up, with at least one page: 0 lines give 1 page, 60 give 1 and 61 give 2.
            int pages = System.Math.Max(1, (lines.Length + LinesPerPage - 1) / LinesPerPage);
            var objects = new List<string>();
            var kids = new StringBuilder();
            // Objects 1 to 3 are catalog, page tree and font; page p is object 4 + 2p and its
            // contents 5 + 2p, so page 0 uses 4 and 5 and page 1 uses 6 and 7.
            for (int p = 0; p < pages; p++) kids.Append(4 + 2 * p).Append(" 0 R ");
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>");
            for (int p = 0; p < pages; p++)
            {
                // 10-point text with 12-point leading starting at (36, 756) on a 792-point-high
                // page, so 60 lines use 720 points and end 36 points above the bottom edge.
                var text = new StringBuilder("BT /F1 10 Tf 12 TL 36 756 Td\n");
                for (int i = p * LinesPerPage; i < lines.Length && i < (p + 1) * LinesPerPage; i++)
                {
                    // Backslashes are doubled before the parentheses are escaped, so the
                    // backslashes added for parentheses are not doubled again.
                    text.Append('(').Append(lines[i].Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                }
                text.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>");
                // The stream length is counted in bytes of the same encoding used for the output,
                // so it matches what a reader finds between stream and endstream.
                objects.Add("<< /Length " + Latin1.GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream");
            }

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            foreach (string body in objects)
            {
                // Objects are written in list order, so each one's number is its position from 1,
                // and its offset is the byte length of everything before it.
                offsets.Add(Latin1.GetByteCount(pdf.ToString()));
                pdf.Append(offsets.Count).Append(" 0 obj\n").Append(body).Append("\nendobj\n");
            }
            int xref = Latin1.GetByteCount(pdf.ToString());
            // Entry 0 is the required head of the free list; each entry after it is exactly 20
            // bytes, a 10-digit offset then " 00000 n " and a newline.
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets) pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Latin1.GetBytes(pdf.ToString());
        }

        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
    }
}
