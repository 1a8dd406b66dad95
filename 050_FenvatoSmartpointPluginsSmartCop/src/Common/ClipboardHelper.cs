using System;
using System.Globalization;
using System.Text;
using System.Windows;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    /// <summary>
    /// Puts copied results on the clipboard both as HTML (for mail and word processors) and as
    /// plain text.
    /// </summary>
    public static class ClipboardHelper
    {
        private const string HeaderFormat =
            "Version:0.9\r\nStartHTML:{0:D10}\r\nEndHTML:{1:D10}\r\nStartFragment:{2:D10}\r\nEndFragment:{3:D10}\r\n";
        private const string StartFragment = "<!--StartFragment-->";
        private const string EndFragment = "<!--EndFragment-->";

        public static void CopyToClipboard(string html, string text)
        {
            var data = new DataObject();
            data.SetData(DataFormats.Html, ToClipboardHtml(html));
            data.SetData(DataFormats.UnicodeText, text ?? string.Empty);
            Clipboard.SetDataObject(data, true);
        }

        /// <summary>
        /// Wraps <paramref name="html"/> in the clipboard's HTML format: a header giving the byte
        /// offsets (UTF-8) of the document and of the copied fragment.
        /// </summary>
        internal static string ToClipboardHtml(string html)
        {
            string document = StartFragment + (html ?? string.Empty) + EndFragment;
            int headerLength = string.Format(CultureInfo.InvariantCulture, HeaderFormat, 0, 0, 0, 0).Length;
            int startHtml = headerLength;
            int startFragment = startHtml + Encoding.UTF8.GetByteCount(StartFragment);
            int endFragment = startFragment + Encoding.UTF8.GetByteCount(html ?? string.Empty);
            int endHtml = endFragment + Encoding.UTF8.GetByteCount(EndFragment);
            return string.Format(CultureInfo.InvariantCulture, HeaderFormat, startHtml, endHtml, startFragment, endFragment) + document;
        }
    }
}
