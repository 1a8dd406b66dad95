// Stand-in for MarkupConverter.HtmlToRtfConverter (the MarkupConverter library), which no registry
// here serves. Only what the product calls: an HTML page turned into an RTF document, keeping the
// text, line and paragraph breaks, and bold, italic and underline runs.
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace MarkupConverter
{
    public static class HtmlToRtfConverter
    {
        private static readonly Regex Token = new Regex(@"<(?<end>/)?(?<tag>[a-zA-Z0-9]+)[^>]*?(?<self>/)?>|<!--.*?-->|(?<text>[^<]+)", RegexOptions.Singleline);

        /// <summary>Converts an HTML fragment or page into RTF; an empty input gives an empty string.</summary>
        public static string ConvertHtmlToRtf(string htmlText)
        {
            if (string.IsNullOrEmpty(htmlText))
            {
                return string.Empty;
            }

            var body = new StringBuilder();
            var skip = 0;
            var pre = 0;
            foreach (Match m in Token.Matches(htmlText))
            {
                if (m.Groups["text"].Success)
                {
                    if (skip > 0)
                    {
                        continue;
                    }

                    var text = WebUtility.HtmlDecode(m.Groups["text"].Value);
                    if (pre == 0)
                    {
                        text = Regex.Replace(text, @"\s+", " ");
                    }

                    AppendEscaped(body, text);
                    continue;
                }

                if (!m.Groups["tag"].Success)
                {
                    continue;
                }

                var tag = m.Groups["tag"].Value.ToLowerInvariant();
                var end = m.Groups["end"].Success;
                switch (tag)
                {
                    case "script":
                    case "style":
                    case "head":
                    case "title":
                        skip += end ? -1 : 1;
                        break;
                    case "pre":
                        pre += end ? -1 : 1;
                        body.Append("\\par ");
                        break;
                    case "b":
                    case "strong":
                        body.Append(end ? "\\b0 " : "\\b ");
                        break;
                    case "i":
                    case "em":
                        body.Append(end ? "\\i0 " : "\\i ");
                        break;
                    case "u":
                        body.Append(end ? "\\ulnone " : "\\ul ");
                        break;
                    case "br":
                        body.Append("\\line ");
                        break;
                    case "p":
                    case "div":
                    case "tr":
                    case "li":
                    case "h1":
                    case "h2":
                    case "h3":
                    case "h4":
                    case "table":
                        if (end || tag == "li")
                        {
                            body.Append("\\par ");
                        }

                        break;
                    case "td":
                    case "th":
                        if (end)
                        {
                            body.Append("\\tab ");
                        }

                        break;
                }
            }

            // Every document gets a single Courier New font and no colour table. The library works
            // through a WPF FlowDocument and carries fonts, colours and tables over into the RTF.
            return "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Courier New;}}\\f0 " + body + "}";
        }

        private static void AppendEscaped(StringBuilder rtf, string text)
        {
            foreach (var c in text)
            {
                if (c == '\\' || c == '{' || c == '}')
                {
                    rtf.Append('\\').Append(c);
                }
                else if (c == '\n')
                {
                    rtf.Append("\\line ");
                }
                else if (c == '\r')
                {
                }
                else if (c > 127)
                {
                    rtf.Append("\\u").Append((short)c).Append('?');
                }
                else
                {
                    rtf.Append(c);
                }
            }
        }
    }
}
