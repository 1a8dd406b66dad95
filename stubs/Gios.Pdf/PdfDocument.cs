// Stand-in for Gios.Pdf.PdfDocument, PdfDocumentFormat, PdfArea and PdfPage (Gios PDF.NET), which
// no registry here serves. Writes a plain PDF 1.4 file: pages of text and tables in the standard
// Helvetica fonts, positioned in points from the top left corner of the page.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace Gios.Pdf
{
    /// <summary>The size of the pages of a document, in points (1/72 inch).</summary>
    public class PdfDocumentFormat
    {
        private PdfDocumentFormat(double width, double height)
        {
            Width = width;
            Height = height;
        }

        internal double Width { get; private set; }

        internal double Height { get; private set; }

        public static PdfDocumentFormat InInches(double width, double height)
        {
            return new PdfDocumentFormat(width * 72, height * 72);
        }
    }

    /// <summary>A rectangle of a page of the document, in points from the top left corner.</summary>
    public class PdfArea
    {
        public PdfArea(PdfDocument document, double posX, double posY, double width, double height)
        {
            Document = document;
            PosX = posX;
            PosY = posY;
            Width = width;
            Height = height;
        }

        internal PdfDocument Document { get; private set; }

        internal double PosX { get; private set; }

        internal double PosY { get; private set; }

        internal double Width { get; private set; }

        internal double Height { get; private set; }
    }

    /// <summary>A PDF document: pages are added with NewPage and SaveToDocument, then the file is written.</summary>
    public class PdfDocument
    {
        private readonly List<string> pageContents = new List<string>();

        public PdfDocument(PdfDocumentFormat format)
        {
            Format = format ?? throw new ArgumentNullException(nameof(format));
        }

        internal PdfDocumentFormat Format { get; private set; }

        public PdfPage NewPage()
        {
            return new PdfPage(this);
        }

        /// <summary>A table of the given size (data rows, columns) whose cells have the padding (points).</summary>
        public PdfTable NewTable(Font font, int rows, int columns, double cellPadding)
        {
            return new PdfTable(this, font, rows, columns, cellPadding);
        }

        internal void AddPage(string content)
        {
            pageContents.Add(content);
        }

        public void SaveToFile(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                SaveToStream(stream);
            }
        }

        private void SaveToStream(Stream stream)
        {
            // Objects: 1 catalog, 2 page tree, 3 and 4 fonts, then a page and its content per page.
            var objects = new List<byte[]>();
            var kids = new StringBuilder();
            for (int i = 0; i < pageContents.Count; i++)
            {
                kids.AppendFormat("{0} 0 R ", 5 + 2 * i);
            }

            objects.Add(Ascii("<< /Type /Catalog /Pages 2 0 R >>"));
            objects.Add(Ascii(string.Format("<< /Type /Pages /Kids [{0}] /Count {1} >>", kids.ToString().TrimEnd(), pageContents.Count)));
            objects.Add(Ascii("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"));
            objects.Add(Ascii("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>"));

            for (int i = 0; i < pageContents.Count; i++)
            {
                objects.Add(Ascii(string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0:0.##} {1:0.##}] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents {2} 0 R >>",
                    Format.Width, Format.Height, 6 + 2 * i)));

                byte[] content = PdfText.Encode(pageContents[i]);
                var streamObject = new MemoryStream();
                byte[] head = Ascii("<< /Length " + content.Length + " >>\nstream\n");
                streamObject.Write(head, 0, head.Length);
                streamObject.Write(content, 0, content.Length);
                byte[] tail = Ascii("\nendstream");
                streamObject.Write(tail, 0, tail.Length);
                objects.Add(streamObject.ToArray());
            }

            var offsets = new List<long>();
            Write(stream, Ascii("%PDF-1.4\n"));
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(stream.Position);
                Write(stream, Ascii((i + 1) + " 0 obj\n"));
                Write(stream, objects[i]);
                Write(stream, Ascii("\nendobj\n"));
            }

            long xref = stream.Position;
            var table = new StringBuilder();
            table.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (long offset in offsets)
            {
                table.Append(offset.ToString("0000000000")).Append(" 00000 n \n");
            }

            table.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            Write(stream, Ascii(table.ToString()));
        }

        private static byte[] Ascii(string text)
        {
            return Encoding.ASCII.GetBytes(text);
        }

        private static void Write(Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>A page being built: elements are added, and SaveToDocument appends it to the document.</summary>
    public class PdfPage
    {
        private readonly PdfDocument document;
        private readonly StringBuilder content = new StringBuilder();

        internal PdfPage(PdfDocument document)
        {
            this.document = document;
        }

        public void Add(PdfTextArea textArea)
        {
            textArea.Draw(content, document.Format.Height);
        }

        public void Add(PdfTablePage tablePage)
        {
            tablePage.Draw(content, document.Format.Height);
        }

        public void SaveToDocument()
        {
            document.AddPage(content.ToString());
        }
    }
}
