/*
 * Runs GenerateDocuments end to end over a throwaway folder set up by DocumentSettings: .dc text
 * comes in through Setting.InputDCDirectory or as a string, and a .DOC file plus a Job.log entry
 * come out. Setting keeps its paths in static fields, so each test makes its own DocumentSettings
 * in a using block. That points the paths at fresh folders and deletes them even when an assertion
 * fails. The closing theory calls Controller directly to check which document kind wins when a
 * text matches several rules.
 */
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using Enumerators.EnumDocumentConverter;
using Fenvato.DocumentGenerator;
using Xunit;

namespace Fenvato.Tests.DocumentGenerator
{
    public class GenerateDocumentsTests
    {
        /// <summary>
        /// The agent coupon marker decides the document kind, and the passenger and ticket lines
        /// build the output file name checked below.
        /// </summary>
        private const string AgentCoupon =
            "                **AGENT COUPON**\r\n" +
            "PASSENGER: SMITH/JOHN MR\r\n" +
            "TICKET: 006 1234567890\r\n" +
            "AIRLINE: DL\r\n" +
            "FARE USD 100.00\r\n";

        [Fact]
        public void Converts_each_dc_file_of_the_input_folder_into_a_named_word_document()
        {
            using (var work = new DocumentSettings())
            {
                File.WriteAllText(Path.Combine(Setting.InputDCDirectory, "coupon.dc"), AgentCoupon);

                // An empty name makes Generate convert every .dc file in the input folder; true
                // reports success.
                Assert.True(new GenerateDocuments().Generate("", false));

                string output = Directory.GetFiles(Setting.OutputDirectory, "*.DOC", SearchOption.AllDirectories).Single();
                // The document sits two folders below its kind folder, so going up twice from the
                // file must reach AGENTCOUPON.
                Assert.Equal("AGENTCOUPON", Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(output))));
                // SMITH/JOHN MR becomes "SMITH JOHN MR" and "006 1234567890" loses its space; what
                // follows the last dash is not pinned.
                Assert.StartsWith("AG-SMITH JOHN MR-0061234567890-", Path.GetFileName(output));
                using (var document = WordprocessingDocument.Open(output, false))
                {
                    string text = document.MainDocumentPart.Document.Body.InnerText;
                    Assert.Contains("TICKET: 006 1234567890", text);
                    Assert.Contains("FARE USD 100.00", text);
                }
                string log = File.ReadAllText(Path.Combine(Setting.LogDirectory, "Job.log"));
                Assert.StartsWith("1   ", log);
                Assert.Contains("File Saved", log);
            }
        }

        [Fact]
        public void Converts_dc_text_handed_in_for_a_mir_file()
        {
            using (var work = new DocumentSettings())
            {
                // With the text handed in, only the file name's extension is judged: the .MIR name
                // converts, and the .txt call below returns false.
                Assert.True(new GenerateDocuments().Generate("printed.MIR", AgentCoupon, false));

                string output = Directory.GetFiles(Setting.OutputDirectory, "*.DOC", SearchOption.AllDirectories).Single();
                Assert.StartsWith("AG-SMITH JOHN MR-0061234567890-", Path.GetFileName(output));
                Assert.False(new GenerateDocuments().Generate("printed.txt", AgentCoupon, false));
            }
        }

        [Fact]
        public void A_missing_mir_file_is_reported_as_not_converted()
        {
            using (var work = new DocumentSettings())
            {
                // A path that does not exist gives false rather than an exception.
                Assert.False(new GenerateDocuments().Generate(Path.Combine(work.Root, "missing.mir"), false));
            }
        }

        [Fact]
        public void An_unrecognised_file_is_logged_and_stops_the_run()
        {
            using (var work = new DocumentSettings())
            {
                File.WriteAllText(Path.Combine(Setting.InputDCDirectory, "note.dc"), "HELLO\r\nWORLD\r\n");

                // Text with no known marker returns false, writes no output at all and leaves "Not
                // a valid File" in Job.log.
                Assert.False(new GenerateDocuments().Generate("", false));

                Assert.Empty(Directory.GetFiles(Setting.OutputDirectory, "*", SearchOption.AllDirectories));
                Assert.Contains("Not a valid File", File.ReadAllText(Path.Combine(Setting.LogDirectory, "Job.log")));
            }
        }

        /// <summary>
        /// The first row holds both the EMD receipt and the agent coupon markers and must come out
        /// as an EMD receipt. The second holds the coupon marker before REFUND, and the lower-case
        /// rows still match their kinds.
        /// </summary>
        [Theory]
        [InlineData("EMD CUSTOMER RECEIPT \r**AGENT COUPON** REFUND", Doctype.EmdCustomerReceipt)]
        [InlineData("X\r**AGENT COUPON**\rREFUND", Doctype.AgentCoupon)]
        [InlineData("REFUND AUTHORIZATION", Doctype.RefundAuthorization)]
        [InlineData("EXCHANGE AUTHORIZATION", Doctype.ExchangeAuthorization)]
        [InlineData("Audit Coupon for a refund", Doctype.AuditCoupon)]
        [InlineData("refund notice", Doctype.RefundNotice)]
        [InlineData("HELLO", Doctype.Default)]
        public void Recognises_the_document_kind_in_rule_order(string text, Doctype expected)
        {
            // The detector takes raw bytes as read from a file, so each text is encoded as ASCII
            // first.
            Assert.Equal(expected, new Controller().GetUnconvertedFileType(System.Text.Encoding.ASCII.GetBytes(text)));
        }
    }
}
