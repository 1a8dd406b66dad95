/*
 * Converts a UTF-8 text buffer into a Word document on disk, writing one paragraph per input line
 * in Courier at font size 20 (half-points, so 10pt). Each ConvertDocument overload splits the text
 * into lines, creates a minimal package holding one empty paragraph, reopens it for editing, hands
 * the lines to a formatter and closes the package in a finally block. FormatWordDoc chooses a
 * layout from Setting.OutputFileType and sends each line through FormatBold, which bolds a line
 * when its index is in a comma-separated list. UnconvertedFormatDocument writes lines plainly and
 * can append a notice block and link at the end. Shared state lives in Setting members; the first
 * overload reads Setting.OutputFileType as already set, while the second sets it itself.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using Fenvato.DocumentGenerator.FileSaving;
using System.Xml.Linq;
using System.Configuration;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using W = DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Vml;
using DocumentFormat.OpenXml.Vml.Wordprocessing;
using DocumentFormat.OpenXml.Office2010.Word;
using A14 = DocumentFormat.OpenXml.Office2010.Word;
using A = DocumentFormat.OpenXml.Drawing;

namespace Fenvato.DocumentGenerator.DocumentConversion
{
    /// <summary>
    /// Implements the two DocumentConversion entry points. Both build the document in place on
    /// disk, not in memory, and signal failure only by rethrowing exceptions.
    /// </summary>
    public class ConvertToDOC : DocumentConversion
    {
        /// <summary>
        /// Writes to the path returned by SaveFile.GetOutputFilePath. The document is produced only
        /// when Setting.OutputFileFormat is DOC; for any other format nothing is written, yet the
        /// method still updates Setting.OutputFileName and returns true.
        /// </summary>
        public override bool ConvertDocument(byte[] FileText, string FileName)
        {
            try
            {
                bool res = true;
                SaveFile oSaveFile = new SaveFile();
                String FilePath = oSaveFile.GetOutputFilePath(FileName);
                // Takes the text before the first '-', so "ABC123-receipt" gives "ABC123"; a name
                // without '-' is used whole. Substring(0) returns that piece unchanged.
                String PNRLoc = FileName.Split('-')[0].Substring(0);


                string Contents = System.Text.Encoding.UTF8.GetString(FileText);
                // Windows line endings become CR and the text is split on CR, so "A\r\nB\r\n"
                // gives ["A","B",""]. A bare LF is not split, so "A\nB" stays one line. The
                // trailing empty element is why the formatting loops stop at Length-2.
                Contents = Contents.Replace("\r\n", "\r");
                string[] fileContent = Contents.Split('\r');
                // Updated file path for button creation
                Setting.OutputFileName = FilePath;
                #region "Word"
                // Any other output format skips the whole Word block.
                if (Setting.OutputFileFormat == Enumerators.EnumDocumentConverter.FileFormat.DOC)
                {
                    // The using block creates the package, gives it a body with one empty
                    // paragraph and saves it on dispose. It must close before the Open call below,
                    // because the same file is then reopened for editing. InsertLogo later places
                    // the logo in this first paragraph.
                    using (WordprocessingDocument document = WordprocessingDocument.Create(FilePath, WordprocessingDocumentType.Document))
                    {
                        MainDocumentPart mainPart = document.AddMainDocumentPart();
                        mainPart.Document = new Document();
                        Body body = mainPart.Document.AppendChild(new Body());
                        Paragraph para = body.AppendChild(new Paragraph());
                    }

                    // Opened editable, so everything FormatWordDoc appends is written back to
                    // FilePath when the package is closed.
                    WordprocessingDocument DocFile = WordprocessingDocument.Open(FilePath, true);

                    // Close saves the appended content, and runs also when FormatWordDoc throws.
                    try
                    {
                        // PNRLoc goes into FormatWordDoc's fileType parameter, which that method
                        // does not read.
                        res = FormatWordDoc(fileContent, DocFile, PNRLoc);
                    }
                    finally
                    {
                        DocFile.Close();
                    }

                }

                #endregion

                // Returns true on every path that reaches this line, whatever res holds; a failure
                // reaches the caller only as a rethrown exception.
                return true;


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Detects the document type from the raw bytes and stores it in Setting.OutputFileType
        /// before formatting. The result always goes to the fixed file TEMP.DOC under
        /// Setting.SettingPath.
        /// </summary>
        public override bool ConvertDocument(byte[] FileText, string FileName, ref byte[] OutputFileContent)
        {
            try
            {
                bool res = true;
                Controller getDocType = new Controller();

                Enumerators.EnumDocumentConverter.Doctype docType = getDocType.GetUnconvertedFileType(FileText);
                Setting.OutputFileType = docType;
                // Any TEMP.DOC left by an earlier run is removed first, so each call starts from a
                // new package.
                if (File.Exists(Setting.SettingPath + "\\TEMP.DOC"))
                {
                    File.Delete(Setting.SettingPath + "\\TEMP.DOC");
                }

                string FilePath = Setting.SettingPath + "\\TEMP.DOC"; 

                #region "Word"

                string Contents = System.Text.Encoding.UTF8.GetString(FileText);
                // CRLF and lone CR both become LF before splitting, so "A\r\nB\rC" gives
                // ["A","B","C"]. Unlike the first overload, all three line-ending styles split
                // here.
                Contents = Contents.Replace("\r\n", "\n").Replace("\r", "\n");
                string[] fileContent = Contents.Split('\n');


                // Same two-step pattern as the first overload: create and save a one-paragraph
                // skeleton, then reopen it for editing.
                using (WordprocessingDocument document = WordprocessingDocument.Create(FilePath, WordprocessingDocumentType.Document))
                {
                    MainDocumentPart mainPart = document.AddMainDocumentPart();
                    mainPart.Document = new Document();
                    Body body = mainPart.Document.AppendChild(new Body());
                    Paragraph para = body.AppendChild(new Paragraph());
                }

                // Open a Wordprocessing document for editing.
                WordprocessingDocument DocFile = WordprocessingDocument.Open(FilePath, true);

                // The finally block closes the package, and so saves it, even when formatting
                // throws. A partly written TEMP.DOC can therefore remain.
                try
                {
                    // An empty fileType is passed; UnconvertedFormatDocument does not read it.
                    res = UnconvertedFormatDocument(fileContent, DocFile, "");
                }
                finally
                {
                    DocFile.Close();
                }

                #endregion

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #region format word doc
        /// <summary>
        /// Creating the word file from the text data
        /// </summary>
        /// <param name="Content"></param>
        /// <param name="document"></param>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public bool FormatWordDoc(string[] Content, WordprocessingDocument document, string fileType)
        {
            // The method always ends by returning true unless an exception escapes.
            bool res = true;

            // ReadFormatter fills these through out parameters. Only EmphasisLine is passed on, as
            // the bold line list for FormatBold.
            string boldLines = string.Empty;
            string EmphasisLine = string.Empty;
            string FOCLine = string.Empty;
            string FOPLine = string.Empty;
            #region "Word"

            try
            {
                //creating a docx doc
                Body body = document.MainDocumentPart.Document.Body;
                // Adds a second, empty paragraph after the skeleton paragraph from
                // ConvertDocument. For passenger receipts its run gets a single space below.
                Paragraph para = body.AppendChild(new Paragraph());
                Run run = para.AppendChild(new Run());
                // Must run before the loops, because EmphasisLine is empty until ReadFormatter
                // sets it.
                res = ReadFormatter(out boldLines, out EmphasisLine, out FOCLine);

                // Passenger receipts skip the first line, drop leading blank lines and end with a
                // notice block and link.
                if (Setting.OutputFileType == Enumerators.EnumDocumentConverter.Doctype.PassengerReceipt)
                {
                    // The check is an exact, case-sensitive match, so "True" or "TRUE" does not
                    // insert the logo.
                    if (Setting._paxLogo.Equals("true"))
                    {
                        res = InsertLogo(document);
                    }
                    // Add a single text element and populate it with a nonbreaking space - &#xa0; OOXML markup.
                    // This forces Word to "keep" the first paragraph, which enables us to have blank lines at 
                    // the beginning of the document.
                    run.AppendChild(new Text(" "));

                    // Latches to true at the first non-empty line and never resets. Leading blank
                    // lines are dropped, but blank lines after data are written.
                    Boolean blnAnyData = false;
                    // Runs from index 1 to Length-2, skipping the first line and the trailing
                    // element left by the split. With 10 elements, i goes from 1 to 8; with fewer
                    // than 3 elements nothing is written.
                    for (int i = 1; i <= Content.Length - 2; i++)
                    {
                        string repString = "\u000C";
                        // Removes form feeds in place, so the caller's array is changed too.
                        Content[i] = Content[i].Replace(repString, "");
                        if (Content[i] != "")
                        {
                            blnAnyData = true;
                        }

                        // Example: for ["hdr","","","X","","Y",""], indexes 1 and 2 are skipped
                        // and output starts at "X". The blank at index 4 is still written.
                        if (blnAnyData == true)
                        {
                            //To make the received ticket number, total & payment card details bold.
                            res = FormatBold(document, EmphasisLine, i, Content, false);
                            // The notice block is appended only on the last loop index and only
                            // once some data has been seen. Input with nothing but blank lines
                            // gets no notice.
                            if (i == Content.Length - 2)
                            {
                                //Importnat part
                                DocumentFormat.OpenXml.Wordprocessing.Body docBody = document.MainDocumentPart.Document.Body;
                                
                                // Two space-only paragraphs separate the notice from the receipt
                                // text.
                                docBody.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Paragraph(new DocumentFormat.OpenXml.OpenXmlElement[] {
                                new DocumentFormat.OpenXml.Wordprocessing.Run(
                                new DocumentFormat.OpenXml.OpenXmlElement[] {
                                    new DocumentFormat.OpenXml.Wordprocessing.Text(" ")}
                                 )}));
                                docBody.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Paragraph(new DocumentFormat.OpenXml.OpenXmlElement[] {
                                new DocumentFormat.OpenXml.Wordprocessing.Run(
                                new DocumentFormat.OpenXml.OpenXmlElement[] {
                                    new DocumentFormat.OpenXml.Wordprocessing.Text(" ")}
                                 )}));
                                // The heading run is wrapped inside another run. Its properties
                                // are added after it is already in the body, which works because
                                // PrependChild changes the element in the tree.
                                Run importantRun1 = new Run(new OpenXmlElement[] { new Text("Important: ") });
                                docBody.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Paragraph(new DocumentFormat.OpenXml.OpenXmlElement[] {
                                new DocumentFormat.OpenXml.Wordprocessing.Run(
                                new DocumentFormat.OpenXml.OpenXmlElement[] {
                                    importantRun1})}));
                                // Size 22 half-points, so 11pt, for the heading; the lines below
                                // use 20, so 10pt.
                                importantRun1.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                                     new RunFonts {
                                         Ascii = "COURIER"
                                     },
                                    new FontSize { Val = new StringValue("22")}}));

                                // body and docBody are the same Body object, so these paragraphs
                                // follow the ones appended through docBody in order.
                                body.AppendChild(new Paragraph(new OpenXmlElement[] {
                                    new Run(new OpenXmlElement[] {
                                        new Text(" ")
                                    })
                                }));
                                importantRun1 = new Run(new OpenXmlElement[] { new Text("IATA Conditions of Contract and Other Important Notices.") });
                                body.AppendChild(new Paragraph(new OpenXmlElement[] {
                                    new Run(new OpenXmlElement[] { importantRun1 })}));
                                importantRun1.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                                     new RunFonts {
                                         Ascii = "COURIER"
                                     },
                                    new FontSize { Val = new StringValue("20")}}));

                                body.AppendChild(new Paragraph(new OpenXmlElement[] {
                                    new Run(new OpenXmlElement[] {
                                        new Text(" ")
                                    })
                                }));

                                // Setting.URL must be an absolute URI; otherwise the Uri
                                // constructor throws. The exception then leaves through
                                // ConvertDocument after the package is closed.
                                importantRun1 = new Run(new OpenXmlElement[] { new Text(Setting.URL) });
                                Uri uri = new Uri(Setting.URL);
                                // Registers an external hyperlink relationship. Its generated id
                                // links the Hyperlink element to the target.
                                HyperlinkRelationship hr = document.MainDocumentPart.AddHyperlinkRelationship(uri, true);
                                // History set to true asks Word to track the link as visited once
                                // it is clicked.
                                body.AppendChild(new Paragraph(new OpenXmlElement[] {new Hyperlink(new OpenXmlElement[] { importantRun1 }) { History = OnOffValue.FromBoolean(true), Id = hr.Id } }));
                                importantRun1.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                                     new RunFonts {
                                         Ascii = "COURIER"
                                     },
                                    new FontSize { Val = new StringValue("20")},
                                    new W.Color { ThemeColor =ThemeColorValues.Hyperlink },new W.Underline { Val = UnderlineValues.Single }}));
                            }
                        }
                    }
                }
                else if (Setting.OutputFileType == Enumerators.EnumDocumentConverter.Doctype.CreditCardCharge)
                {
                    // Credit card charges start at index 0, so the first line is kept. Blank lines
                    // are never dropped here, and bCreditCard=true adds spacing around signature
                    // lines.
                    for (int i = 0; i <= Content.Length - 2; i++)
                    {
                        //To make the received ticket number, total & payment card details bold.
                        res = FormatBold(document, EmphasisLine, i, Content, true);                        
                    }
                }
                else
                {
                    // All other document types use the same line range as credit card charges,
                    // without the signature spacing.
                    for (int i = 0; i <= Content.Length - 2; i++)
                    {
                        //To make the received ticket number, total & payment card details bold.
                        res = FormatBold(document, EmphasisLine, i, Content, false);
                        
                    }
                }
                // Overwrites whatever the calls above returned.
                res = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            #endregion
            return res;
        }

        /// <summary>
        /// Method to format the content with bold representation.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="boldLines">The line number needs to format with bold content</param>
        /// <param name="lineNumber">The text line needs to insert from the current row.</param>
        /// <param name="fileContent">The contents of the file</param>
        /// <param name="bCreditCard">is it credit card charge</param>
        private bool FormatBold(WordprocessingDocument document, string boldLines, int lineNumber, string[] fileContent, bool bCreditCard)
        {
            bool format = false;
            foreach (String s in boldLines.Split(','))
            {
                if (!s.Equals(""))
                {
                    // Convert.ToInt32 accepts surrounding spaces, so " 5" works, but a non-numeric
                    // entry throws FormatException and aborts the whole conversion.
                    if (lineNumber == Convert.ToInt32(s))
                    {
                        format = true;
                        break;
                    }
                }
            }
            if (format)
            {
                if (Setting.OutputFileType == Enumerators.EnumDocumentConverter.Doctype.PassengerReceipt && lineNumber == 5)
                {
                    Run run = new Run(new OpenXmlElement[] { new Text(fileContent[lineNumber].Trim()) });

                    document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] { run }));
                    run.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                         new RunFonts {
                             Ascii = "COURIER"},
                        new FontSize { Val = new StringValue("20")}}));
                }
                else if (Setting.OutputFileType == Enumerators.EnumDocumentConverter.Doctype.ExchangeAuthorization && lineNumber == 3)
                {
                    // Preserve keeps the trailing spaces; without it Word would collapse them.
                    Run run = new Run(new OpenXmlElement[] { new Text() { Text = "EXCHANGE AUTHORIZATION                    ", Space = SpaceProcessingModeValues.Preserve } });

                    //Add to Document
                    document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] { run }));
                    run.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                         new RunFonts {
                             Ascii = "COURIER"
                         },
                        new FontSize { Val = new StringValue("20")},
                        new Bold()}));

                    run = new Run(new OpenXmlElement[] { new Text() { Text = "99999992    Y", Space = SpaceProcessingModeValues.Preserve } });

                    //Add to Document
                    document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] { run }));
                    run.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                         new RunFonts {
                             Ascii = "COURIER"
                         },
                        new FontSize { Val = new StringValue("20")
                    } }));

                }
                else if (Setting.OutputFileType == Enumerators.EnumDocumentConverter.Doctype.RefundAuthorization && lineNumber == 3)
                {
                    Run run = new Run(new OpenXmlElement[] { new Text() { Text = "REFUND AUTHORIZATION                    ", Space = SpaceProcessingModeValues.Preserve } });

                    //Add to Document
                    document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] { run }));
                    run.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                         new RunFonts {
                             Ascii = "COURIER"
                         },
                        new FontSize { Val = new StringValue("20")},
                        new Bold()}));

                    run = new Run(new OpenXmlElement[] { new Text() { Text = "99999992    Y", Space = SpaceProcessingModeValues.Preserve } });

                    //Add to Document
                    document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] { run }));
                    run.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                         new RunFonts {
                             Ascii = "COURIER"
                         },
                    new FontSize { Val = new StringValue("20")
                } }));

                }
                else if (fileContent[lineNumber].ToString().Equals(""))
                {
                    //If it's empty Line add one single space
                    Paragraph p = new Paragraph(new OpenXmlElement[] { new Run(new OpenXmlElement[] { new Text(" ") }) });
                    document.MainDocumentPart.Document.Body.AppendChild<Paragraph>(p);
                }
                else if (fileContent[lineNumber].Contains("SIGNATURE ") & bCreditCard)
                    {
                        // Three blank paragraphs before and three after the bold signature line
                        // leave room for a handwritten signature on credit card charges.
                        document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                         new Run(new OpenXmlElement[] {
                             new Text(" ")})}));
                        document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                         new Run(new OpenXmlElement[] {
                             new Text(" ")})}));
                    document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                         new Run(new OpenXmlElement[] {
                             new Text(" ")})}));

                    
                        Run run = new Run(new OpenXmlElement[] { new Text(fileContent[lineNumber]) });
                        document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] { run }));
                        run.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                         new RunFonts {
                             Ascii = "COURIER"
                         },
                        new FontSize { Val = new StringValue("20")},
                        new Bold()}));
                    document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                         new Run(new OpenXmlElement[] {
                             new Text(" ")})}));
                    document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                         new Run(new OpenXmlElement[] {
                             new Text(" ")})}));
                    document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                         new Run(new OpenXmlElement[] {
                             new Text(" ")})}));
                }
                else
                    {
                        Run run = new Run(new OpenXmlElement[] { new Text(fileContent[lineNumber]) });
                        document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] { run }));
                        run.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                                 new RunFonts {
                                     Ascii = "COURIER"
                                 },
                                new FontSize { Val = new StringValue("20")},
                                new Bold()}));
                    }
            }
            else
            {
                // Unlisted lines are written plain. A blank line becomes a paragraph holding one
                // space.
                if (fileContent[lineNumber].ToString().Equals(""))
                {
                    //If it's empty Line add one single space
                    document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                         new Run(new OpenXmlElement[] {
                             new Text(" ")})}));
                }
                else
                {
                    Run run = new Run(new OpenXmlElement[] { new Text(fileContent[lineNumber]) });
                    document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] { run }));
                    run.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                        new RunFonts {
                         Ascii = "COURIER"},
                        new FontSize { Val = new StringValue("20")}}));
                }
                
                // Runs after the line is written, so two blank paragraphs follow the signature
                // line. Any line containing "SIGNATURE" counts, for example one with "SIGNATURES".
                if (fileContent[lineNumber].Contains("SIGNATURE") & bCreditCard)
                {
                    document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                         new Run(new OpenXmlElement[] {
                             new Text(" ")})}));
                    document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                         new Run(new OpenXmlElement[] {
                             new Text(" ")})}));
                }
               
            }

            // Always returns true; only exceptions report failure.
            return true;
        }


        /// <summary>
        /// 
        /// Inserting logo in PAX receipt document. 
        /// </summary>
        /// <param name="document">The document need to be logo should be inserted.</param>
        /// <returns></returns>
        private Boolean InsertLogo(DocumentFormat.OpenXml.Packaging.WordprocessingDocument document)
        {
            // When the logo file does not exist, nothing is added and the method still returns
            // true.
            System.IO.FileInfo logofile = new System.IO.FileInfo(Setting.LogoPath);
            if (logofile.Exists)
            {

                Run run1 = new Run();
                W.Picture picture1 = new W.Picture();

                // The VML shape fixes the logo at 150pt by 100pt regardless of the image's own
                // size.
                Shape shape1 = new Shape() { Id = "_x0000_i1025", Style = "width:150pt;height:100pt" };
                // This id must match the relationship registered at the end of the method, or Word
                // cannot resolve the image.
                ImageData imageData1 = new ImageData() { RelationshipId = "rId56" };

                shape1.Append(imageData1);

                picture1.Append(shape1);

                run1.Append(picture1);


                // Centers the paragraph that holds the logo.
                ParagraphProperties paragraph_Properties1 = new ParagraphProperties();
                Justification justification1 = new Justification() { Val = JustificationValues.Center };

                paragraph_Properties1.Append(justification1);

                // The first paragraph is the empty skeleton created in ConvertDocument. Because it
                // has no children yet, the properties become its first child, which the schema
                // requires.
                Paragraph oDocumentPara = document.MainDocumentPart.Document.Body.Elements<Paragraph>().FirstOrDefault();
                oDocumentPara.Append(paragraph_Properties1);
                oDocumentPara.Append(run1);
                // The image is registered as an external relationship, so the document links to
                // the logo path rather than embedding it. LogoPath must also be absolute, or this
                // Uri constructor throws even though the file exists.
                document.MainDocumentPart.AddExternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/image", new System.Uri(Setting.LogoPath, System.UriKind.Absolute), "rId56");
            }
            return true;
        }

        /// <summary>
        /// Creating the word file from the text data
        /// </summary>
        /// <param name="Content"></param>
        /// <param name="document"></param>
        /// <param name="fileType"></param>
        /// <returns></returns>
        private bool UnconvertedFormatDocument(string[] content, WordprocessingDocument document, string fileType)
        {
            // Like FormatWordDoc, the method returns true on success and reports failure only by
            // rethrowing.
            bool res = true;


            // False only until the first loop iteration. The line at index 1 always takes the else
            // branch and sets it, so a blank line there becomes an empty-text paragraph; later
            // blank lines become space paragraphs.
            bool check = false;
            #region "Word"

            string urlCheck = string.Empty;
            string EmphasisLine = string.Empty;
            string FOCLine = string.Empty;
            string FOPLine = string.Empty;

            try
            {
                
                //creating a docx doc
                Body body = document.MainDocumentPart.Document.Body;
                // Adds a second paragraph after the skeleton. In the itinerary branch a space is
                // later put into its run, near the top of the document rather than at the end.
                Paragraph para = body.AppendChild(new Paragraph());
                Run run = para.AppendChild(new Run());

                #region "Unconverted Format"

                // Exact, case-sensitive match, as in FormatWordDoc.
                if (Setting.UnconvertedReqLogo.Equals("true"))
                {
                    res = InsertLogo(document);
                }
                
                // Runs from index 1 to Length-1, so the first line is skipped but the last element
                // is included, unlike FormatWordDoc. Input ending in a newline therefore yields a
                // final blank paragraph.
                for (int i = 1; i <= content.Length - 1; i++)
                {
                    // Form feeds are removed in place, which also changes the caller's array.
                    if (content[i].ToString().Contains("\u000C") == true)
                    {
                        string oPgBrk = content[i].Replace("\u000C", "");
                        content[i] = oPgBrk;
                    }

                    if (Setting.UnconvertedViewTrip.Equals("true"))
                    {
                        // The notice blocks are appended before the last line itself is written,
                        // so that last line appears after the link.
                        if (i == content.Length - 1)
                        {
                            run.AppendChild(new Text(" "));
                            document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                          new Run(new OpenXmlElement[] {
                              new Text(" ")})}));
                            Run importantRun = new Run(new OpenXmlElement[] { new Text("Important: ") });
                            document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                          new Run(new OpenXmlElement[] {
                              importantRun})}));
                            importantRun.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                         new RunFonts {
                             Ascii = "COURIER"
                         },
                        new FontSize { Val = new StringValue("22")}}));

                            document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                          new Run(new OpenXmlElement[] {
                              new Text(" ")})}));

                            importantRun = new Run(new OpenXmlElement[] { new Text("To view your itinerary at ViewTrip.com, please click the link below.") });
                            document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                          new Run(new OpenXmlElement[] {                              
                              importantRun})}));
                            importantRun.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                         new RunFonts {
                             Ascii = "COURIER"
                         },
                        new FontSize { Val = new StringValue("20")}}));
                            
                            document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                          new Run(new OpenXmlElement[] {
                              new Text(" ")})}));
                            // Fills the two placeholders in the Setting.ViewTrip template with the
                            // record locator and last name; for example "ABC123" and "SMITH"
                            // replace "[PNR Record Locator]" and "[Last Name]".
                            string strViewUrl = Setting.ViewTrip.Replace("[PNR Record Locator]", Setting.UnconvertedRloc.ToString()).Replace("[Last Name]", Setting.UnconvertedLastName.ToString());
                            // A closing bracket is appended to both the displayed text and the
                            // link target. The result must form an absolute URI, or the Uri
                            // constructor throws.
                            importantRun = new Run(new OpenXmlElement[] { new Text(strViewUrl + "]") });
                            Uri uri = new Uri(strViewUrl + "]");
                            HyperlinkRelationship hr = document.MainDocumentPart.AddHyperlinkRelationship(uri, true);
                            document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                 new Hyperlink(new OpenXmlElement[] { importantRun }) { History = OnOffValue.FromBoolean(true), Id = hr.Id}}));
                            importantRun.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                         new RunFonts {
                             Ascii = "COURIER"
                         },
                        new FontSize { Val = new StringValue("20") },
                        new W.Color { ThemeColor = ThemeColorValues.Hyperlink },
                        new W.Underline { Val = UnderlineValues.Single }}));
                        }
                    }
                    // Independent of the itinerary flag. When both are "true", the itinerary block
                    // comes first, then the conditions notice and Setting.URL link.
                    if (Setting.UnconvertedURL.Equals("true"))
                    {
                        if (i == content.Length - 1)
                        {
                            document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                          new Run(new OpenXmlElement[] {
                              new Text(" ")})}));
                            document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                          new Run(new OpenXmlElement[] {
                              new Text(" ")})}));
                            Run importantRun = new Run(new OpenXmlElement[] { new Text("Important: ") });
                            // Unlike FormatWordDoc's version, these runs sit directly in their
                            // paragraphs rather than inside an outer run.
                            Paragraph p = new Paragraph(new OpenXmlElement[] { importantRun });
                            document.MainDocumentPart.Document.Body.AppendChild(p);
                            
                            importantRun.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                         new RunFonts {
                             Ascii = "COURIER"
                         },
                        new FontSize { Val = new StringValue("22")}}));
                            importantRun = new Run(new OpenXmlElement[] { new Text("IATA Conditions of Contract and Other Important Notices.") });
                            document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] { importantRun }));
                            importantRun.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                         new RunFonts {
                             Ascii = "COURIER"
                         },
                        new FontSize { Val = new StringValue("20")}}));
                            
                            document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                          new Run(new OpenXmlElement[] {
                              new Text(" ")})}));
                            importantRun = new Run(new OpenXmlElement[] { new Text(Setting.URL) });
                            Uri uri = new Uri(Setting.URL);
                            HyperlinkRelationship hr = document.MainDocumentPart.AddHyperlinkRelationship(uri, true);
                            document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {new Hyperlink(new OpenXmlElement[] { importantRun }) { History = OnOffValue.FromBoolean(true), Id = hr.Id } }));
                            importantRun.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                         new RunFonts {
                             Ascii = "COURIER"
                         },
                        new FontSize { Val = new StringValue("20")},
                        new W.Color { ThemeColor =ThemeColorValues.Hyperlink },new W.Underline { Val = UnderlineValues.Single }}));
                        }

                    }

                    // After the first line, every empty line becomes a space paragraph.
                    if (content[i].ToString().Equals("") && check)
                    {
                        //If it's empty Line add one single space
                        document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] {
                          new Run(new OpenXmlElement[] {
                              new Text(" ")})}));
                    }
                    else {

                        // Non-empty lines are copied without trimming, in plain Courier at size
                        // 20.
                        check = true;
                        Run run1 = new Run(new OpenXmlElement[] { new Text(content[i]) });
                        document.MainDocumentPart.Document.Body.AppendChild(new Paragraph(new OpenXmlElement[] { run1 }));
                        run1.PrependChild<RunProperties>(new RunProperties(new OpenXmlElement[] {
                             new RunFonts {
                                 Ascii = "COURIER"
                             },
                            new FontSize { Val = new StringValue("20")}}));
                    }
                }
                check = false;
                #endregion



                // Reached only when every line and block has been appended without an exception.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            #endregion
        }
        #endregion

    }
    
}
