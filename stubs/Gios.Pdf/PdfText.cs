// Stand-in for Gios.Pdf (Gios PDF.NET), which no registry here serves: text measuring and drawing
// with the standard Helvetica fonts (character widths from the published font metrics), and the
// PDF drawing operators the elements use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace Gios.Pdf
{
    internal static class PdfText
    {
        // Widths of the characters 32..126 in 1/1000 of the font size.
        private static readonly int[] HelveticaWidths =
        {
            278, 278, 355, 556, 556, 889, 667, 191, 333, 333, 389, 584, 278, 333, 278, 278,
            556, 556, 556, 556, 556, 556, 556, 556, 556, 556, 278, 278, 584, 584, 584, 556,
            1015, 667, 667, 722, 722, 667, 611, 778, 722, 278, 500, 667, 556, 833, 722, 778,
            667, 778, 722, 667, 611, 722, 667, 944, 667, 667, 611, 278, 278, 278, 469, 556,
            333, 556, 556, 500, 556, 556, 278, 556, 556, 222, 222, 500, 222, 833, 556, 556,
            556, 556, 333, 500, 278, 556, 500, 722, 500, 500, 500, 334, 260, 334, 584
        };

        private static readonly int[] HelveticaBoldWidths =
        {
            278, 333, 474, 556, 556, 889, 722, 238, 333, 333, 389, 584, 278, 333, 278, 278,
            556, 556, 556, 556, 556, 556, 556, 556, 556, 556, 333, 333, 584, 584, 584, 611,
            975, 722, 722, 722, 722, 667, 611, 778, 722, 278, 556, 722, 611, 833, 722, 778,
            667, 778, 722, 667, 611, 722, 667, 944, 667, 667, 611, 333, 278, 333, 584, 556,
            333, 556, 611, 556, 611, 556, 333, 611, 611, 278, 278, 556, 278, 889, 611, 611,
            611, 611, 389, 556, 333, 611, 556, 778, 556, 556, 500, 389, 280, 389, 584
        };

        private const int OtherCharWidth = 556;

        public static double Size(Font font)
        {
            return font.SizeInPoints;
        }

        /// <summary>The height of one line of the font, in points.</summary>
        public static double LineHeight(Font font)
        {
            return Size(font) * 1.2;
        }

        public static double Width(string text, Font font)
        {
            int[] widths = font.Bold ? HelveticaBoldWidths : HelveticaWidths;
            double total = 0;
            foreach (char c in text)
            {
                total += c >= 32 && c <= 126 ? widths[c - 32] : OtherCharWidth;
            }

            return total * Size(font) / 1000;
        }

        /// <summary>Breaks the text into lines no wider than <paramref name="width"/>, at spaces where it can.</summary>
        public static List<string> Wrap(string text, Font font, double width)
        {
            var lines = new List<string>();
            foreach (string paragraph in (text ?? string.Empty).Replace("\r\n", "\n").Split('\n'))
            {
                string line = string.Empty;
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && Width(candidate, font) > width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                    {
                        line = candidate;
                    }
                }

                lines.Add(line);
            }

            return lines;
        }

        /// <summary>Draws the lines in the rectangle (top left origin), aligned as asked and clipped to it.</summary>
        public static void DrawLines(StringBuilder content, double pageHeight, IList<string> lines, Font font, Color color,
            double x, double y, double width, double height, ContentAlignment alignment)
        {
            double lineHeight = LineHeight(font);
            double blockHeight = lines.Count * lineHeight;
            double top;
            if (IsTop(alignment))
            {
                top = y;
            }
            else if (IsBottom(alignment))
            {
                top = y + height - blockHeight;
            }
            else
            {
                top = y + (height - blockHeight) / 2;
            }

            content.Append("q ");
            Rect(content, pageHeight, x, y, width, height);
            content.Append("W n ");
            content.Append(ColorOperator(color, "rg")).Append(' ');
            for (int i = 0; i < lines.Count; i++)
            {
                double lineWidth = Width(lines[i], font);
                double left = IsLeft(alignment) ? x : IsRight(alignment) ? x + width - lineWidth : x + (width - lineWidth) / 2;
                // The baseline sits at about 80 % of the line height below the line's top.
                double baseline = pageHeight - (top + i * lineHeight + lineHeight * 0.8);
                content.AppendFormat(CultureInfo.InvariantCulture, "BT /{0} {1:0.##} Tf {2:0.##} {3:0.##} Td (", font.Bold ? "F2" : "F1", Size(font), left, baseline);
                content.Append(Escape(lines[i]));
                content.Append(") Tj ET ");
            }

            content.Append("Q\n");
        }

        public static void FillRect(StringBuilder content, double pageHeight, Color color, double x, double y, double width, double height)
        {
            content.Append(ColorOperator(color, "rg")).Append(' ');
            Rect(content, pageHeight, x, y, width, height);
            content.Append("f\n");
        }

        public static void Line(StringBuilder content, double pageHeight, Color color, double lineWidth, double x1, double y1, double x2, double y2)
        {
            content.Append(ColorOperator(color, "RG")).Append(' ');
            content.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} w {1:0.##} {2:0.##} m {3:0.##} {4:0.##} l S\n",
                lineWidth, x1, pageHeight - y1, x2, pageHeight - y2);
        }

        public static void StrokeRect(StringBuilder content, double pageHeight, Color color, double lineWidth, double x, double y, double width, double height)
        {
            content.Append(ColorOperator(color, "RG")).Append(' ');
            content.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} w ", lineWidth);
            Rect(content, pageHeight, x, y, width, height);
            content.Append("S\n");
        }

        /// <summary>The page content as bytes: characters beyond Latin-1 become '?'.</summary>
        public static byte[] Encode(string content)
        {
            var bytes = new byte[content.Length];
            for (int i = 0; i < content.Length; i++)
            {
                bytes[i] = content[i] <= 255 ? (byte)content[i] : (byte)'?';
            }

            return bytes;
        }

        private static void Rect(StringBuilder content, double pageHeight, double x, double y, double width, double height)
        {
            content.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} {2:0.##} {3:0.##} re ", x, pageHeight - y - height, width, height);
        }

        private static string ColorOperator(Color color, string op)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0.###} {1:0.###} {2:0.###} {3}", color.R / 255.0, color.G / 255.0, color.B / 255.0, op);
        }

        private static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }

        private static bool IsTop(ContentAlignment a)
        {
            return a == ContentAlignment.TopLeft || a == ContentAlignment.TopCenter || a == ContentAlignment.TopRight;
        }

        private static bool IsBottom(ContentAlignment a)
        {
            return a == ContentAlignment.BottomLeft || a == ContentAlignment.BottomCenter || a == ContentAlignment.BottomRight;
        }

        private static bool IsLeft(ContentAlignment a)
        {
            return a == ContentAlignment.TopLeft || a == ContentAlignment.MiddleLeft || a == ContentAlignment.BottomLeft;
        }

        private static bool IsRight(ContentAlignment a)
        {
            return a == ContentAlignment.TopRight || a == ContentAlignment.MiddleRight || a == ContentAlignment.BottomRight;
        }
    }
}
