/*
 * Drives DocumentConversion and Setting in the same order a user interface would. A MIR byte array
 * goes through the PDF converter, which writes a fixed file under SettingPath and records the
 * detected document kind. Each settings group is saved by its Set call and restored by the
 * matching Get call.
 */
using System.IO;
using System.Text;
using Fenvato.DocumentGenerator;
using Fenvato.DocumentGenerator.DocumentConversion;
using Xunit;
using EnumDocumentConverter = Enumerators.EnumDocumentConverter;

namespace Fenvato.Tests.DocumentGenerator
{
    /// <summary>What the converter's windows (part 097) do with the generator.</summary>
    public class UnconvertedFileTests
    {
        [Fact]
        public void Converts_an_unconverted_mir_file_to_the_chosen_format_as_the_window_does()
        {
            using (var work = new DocumentSettings())
            {
                byte[] mir = Encoding.ASCII.GetBytes("REFUND NOTICE\r\nPASSENGER SMITH/JOHN (MR)\r\n");
                // The ref output buffer starts as null. This fact checks the file written to disk,
                // not that buffer.
                byte[] unused = null;

                // The factory hands back a general converter, so the cast to DocumentConversion is
                // needed to reach ConvertDocument.
                var pdf = ConversionFactory.GetInstance(EnumDocumentConverter.FileFormatUnconverterFiles.PDF) as DocumentConversion;
                Assert.True(pdf.ConvertDocument(mir, "", ref unused));

                // A single-byte encoding maps each file byte to exactly one character, so the PDF
                // can be checked as written.
                string written = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(Setting.SettingPath + "\\TEMP.PDF"));
                Assert.StartsWith("%PDF-1.4", written);
                // The parentheses in the passenger line come out backslash-escaped inside a PDF
                // string shown with Tj.
                Assert.Contains("(PASSENGER SMITH/JOHN \\(MR\\)) Tj", written);
                Assert.EndsWith("%%EOF\n", written);
                // Conversion also stores the detected kind, RefundNotice, in
                // Setting.OutputFileType.
                Assert.Equal(EnumDocumentConverter.Doctype.RefundNotice, Setting.OutputFileType);
            }
        }

        [Fact]
        public void Refund_notice_positions_saved_by_the_settings_window_are_read_back()
        {
            using (var work = new DocumentSettings())
            {
                // Loading first fills every refund-notice field. AirlineCode is never assigned
                // here, so its "10,2,3" passes through the save and the reload unchanged.
                Assert.True(Setting.RefundNoticeGetSetting());
                Setting.TicketNumber = "5,14,4";
                Assert.True(Setting.RefundNoticeSetSetting());
                // The field is overwritten so that the later assertion proves its value came back
                // from the saved settings.
                Setting.TicketNumber = "0,0,0";

                Assert.True(Setting.RefundNoticeGetSetting());

                Assert.Equal("5,14,4", Setting.TicketNumber);
                Assert.Equal("10,2,3", Setting.AirlineCode);
            }
        }

        [Fact]
        public void A_link_with_a_query_string_saved_by_the_settings_window_is_read_back()
        {
            using (var work = new DocumentSettings())
            {
                // The "?", "=" and "&" characters in the query string must survive being saved and
                // read back.
                Setting.URL = "http://localhost/terms?lang=en&page=2";
                Assert.True(Setting.SetSetting());
                Setting.URL = "";

                Assert.True(Setting.GetSetting());

                Assert.Equal("http://localhost/terms?lang=en&page=2", Setting.URL);
            }
        }
    }
}
