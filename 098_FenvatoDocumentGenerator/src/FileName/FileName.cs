/*
 * Builds an output file name from fixed-column fields of the input text. GetFileName reads an XML
 * file of field positions for the document type and extracts each listed field through the private
 * GetFileName overload. It joins the fields with dashes, then puts a two-letter type prefix in
 * front and a timestamp at the end. TicketNumber extraction also fills the public ConjuctionNumber
 * field. The first failure in a run is written to the exception and job logs, guarded by
 * Setting.LogError, and every failure is rethrown.
 */
using System;
using System.IO;
using System.Xml;
using System.Configuration;


namespace Fenvato.DocumentGenerator.FileName
{
    public class FileName
    {
        /// <summary>
        /// Set from a dash suffix or appended to from following lines during TicketNumber
        /// extraction. It keeps its value between calls on the same instance.
        /// </summary>
        public string ConjuctionNumber = "";
        /// <summary>
        /// The config part starts with a dash before each field, so the result is prefix, then
        /// -field-field, then -timestamp. The prefix comes from Setting.OutputFileType, not from
        /// FileType.
        /// </summary>
        public string GetFileName(string InputFile, EnumDocumentConverter.Doctype FileType)
        {

            try
            {
                string strFileName = GetFileNameFromConfig(InputFile, FileType);
                // If the last dash-separated piece is blank, no extra dash is added. An empty
                // config result splits into one blank piece, so it gives just the prefix plus the
                // timestamp, e.g. 'PR' followed by the 14 digits.
                if (strFileName.Split('-')[strFileName.Split('-').Length - 1].Trim() == "")
                {
                    return (GetFileType() + strFileName.Trim() + GetDateTime());
                }
                return (GetFileType() + strFileName.Trim() + "-" + GetDateTime());
            }
            catch (Exception exception)
            {
                throw exception;
            }

        }

        /// <summary>
        /// Returns a two-letter prefix for each listed document type; any other type gives an empty
        /// prefix.
        /// </summary>
        private string GetFileType()
        {
            switch (Setting.OutputFileType)
            {
                case EnumDocumentConverter.Doctype.AgentCoupon:
                    return "AG";

                case EnumDocumentConverter.Doctype.RefundNotice:
                    return "RN";

                case EnumDocumentConverter.Doctype.CreditCardCharge:
                    return "CF";
                case EnumDocumentConverter.Doctype.PassengerReceipt:
                    return "PR";
                case EnumDocumentConverter.Doctype.AuditCoupon:
                    return "AU";
                case EnumDocumentConverter.Doctype.ExchangeAuthorization:
                    return "EX";
                case EnumDocumentConverter.Doctype.RefundAuthorization:
                    return "RA";
                case EnumDocumentConverter.Doctype.EmdCustomerReceipt:
                    return "EM";

            }
            return "";

        }
        /// <summary>
        /// Returns '-' plus the extracted value for each field element under the element named
        /// after fileType, joined in order. Returns an empty string when no element matches.
        /// </summary>
        private string GetFileNameFromConfig(string inputFile, EnumDocumentConverter.Doctype fileType)
        {
            string retValue = "";
            try
            {
                // EMD customer receipts use their own position file; all other types share
                // FileName.xml.
                string fileName = fileType == EnumDocumentConverter.Doctype.EmdCustomerReceipt ? "EmdFileName.xml" : "FileName.xml";
                FileStream xfs = new FileStream(Setting.SettingPath + "\\"+fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(xfs);
                // Walks the document's top-level nodes and their children. The element name must
                // equal the enum name, ignoring case.
                foreach (XmlNode node in xmlDocument.ChildNodes)
                {  
                    foreach (XmlNode childNode in node.ChildNodes)
                    {  
                        if (childNode.Name.ToUpper()!=fileType.ToString().ToUpper())
                            continue;;  
                        // Each field element's name selects the extraction rule, and its text
                        // holds start,length,line. For example, '10,20,3' reads 20 characters from
                        // column 10 of line index 3. A text with fewer than three numbers throws.
                        foreach (XmlNode property in childNode.ChildNodes)
                        {
                            retValue += "-";
                            string strProperty = property.InnerText;
                            retValue += GetFileName(inputFile, Convert.ToInt32(strProperty.Split(',')[0]), Convert.ToInt32(strProperty.Split(',')[1]), Convert.ToInt32(strProperty.Split(',')[2]), property.Name);
                        }
                    }
                    // Stops after the first top-level node that produced any output.
                    if(retValue.Length>0)
                    {
                        break;
                    }

                }
            }
            catch (Exception exception)
            {
                // Only the first error of a run is logged. Setting.LogError stays true afterwards,
                // and the exception is rethrown either way.
                if (!Setting.LogError)
                {
                    Fenvato.DocumentGenerator.Logger.ExceptionLogger.LogException(exception.Message + "Error in reading File");
                    Fenvato.DocumentGenerator.Logger.JobLogger jobLogger = new Fenvato.DocumentGenerator.Logger.JobLogger();
                    jobLogger.LogJobs(Setting.InputFileName, string.Empty, "Error in reading File");
                    Setting.LogError = true;
                }
                throw exception;
            }

            return retValue;

        }
        /// <summary>
        /// Extracts one field from the raw text. Lines come from splitting on '\r' only, so with
        /// CRLF text every line after the first still begins with '\n', which counts toward column
        /// offsets. Property names are compared ignoring case. Any unlisted name returns an empty
        /// string, which leaves a bare dash in the caller's result.
        /// </summary>
        private string GetFileName(string inputFile, int startIndex, int length, int lineNumber, string propertyName)
        {
            try
            {
                string FileName = string.Empty;
                String[] arStr;
                string ticketText = string.Empty;
                if (propertyName.ToUpper() == "PassengerName".ToUpper())
                {
                    // The length is clamped to what remains of the line, so a short line does not
                    // throw here. The 'X/Y' text becomes 'X Y', e.g. ' ABC/DEF ' gives 'ABC DEF'.
                    // Text without '/' throws on the second piece and is logged as not found.
                    FileName = inputFile.Split('\r')[lineNumber].Substring(startIndex, inputFile.Split('\r')[lineNumber].Length - startIndex > length ? length : inputFile.Split('\r')[lineNumber].Length - startIndex);
                    FileName = FileName.Trim().Split('/')[0].Trim() + " " + FileName.Split('/')[1].Trim();
                }
                else if (propertyName.ToUpper() == "TicketNumber".ToUpper())
                {
                    // For the two authorization types, an 11-character value keeps its first 10
                    // characters and ticketText stays empty. Otherwise the first space-separated
                    // token is joined to the second token's part before '-', e.g. '016
                    // 1234567890-91' gives '0161234567890'.
                    FileName = inputFile.Split('\r')[lineNumber].Substring(startIndex, length);
                    if (Setting.OutputFileType == EnumDocumentConverter.Doctype.ExchangeAuthorization || Setting.OutputFileType == EnumDocumentConverter.Doctype.RefundAuthorization)
                    {
                        if (FileName.Trim().Length == 11)
                        {
                            FileName = FileName.Substring(0, 10);
                        }
                        else
                        {
                            ticketText = FileName;
                            arStr = FileName.Split(' ');
                            string fname = arStr[0].Trim();
                            fname += arStr[1].Split('-')[0].Trim();
                            FileName = fname;
                        }
                    }
                    else
                    {
                        ticketText = FileName;
                        arStr = FileName.Split(' ');
                        string fname = arStr[0].Trim();
                        fname += arStr[1].Split('-')[0].Trim();
                        FileName = fname;
                    }

                    // These tokens come from the raw ticket text. They are a single empty token
                    // when ticketText was never set, which sends the code into the look-ahead
                    // below.
                    arStr = ticketText.Split(' ');

                    // A dash in the ticket text supplies the digits directly: with '016
                    // 1234567890-91', ConjuctionNumber becomes '91'.
                    if (ticketText.Contains("-"))
                    {
                        ConjuctionNumber = arStr[1].Split('-')[1].Trim();
                    }
                    else
                    {
                        // Otherwise up to three following lines are read at the same columns. A
                        // line counts only while it contains the first five characters of
                        // FileName. From each such line, three characters at offset 7 of the
                        // trimmed value are appended, or at offset 8 for an authorization type
                        // whose FileName is 11 characters. The loop stops at the first line that
                        // does not match. Reading past the last line throws and is logged as not
                        // found.
                        for (int i = 1; i <= 3; i++)
                        {
                            string conjValue;
                            if (inputFile.Split('\r')[lineNumber + i].ToString().Length >= (startIndex + length))
                            {
                                conjValue = inputFile.Split('\r')[lineNumber + i].ToString().Substring(startIndex, length);
                                if ((Setting.OutputFileType == EnumDocumentConverter.Doctype.ExchangeAuthorization || Setting.OutputFileType == EnumDocumentConverter.Doctype.RefundAuthorization) && conjValue.Trim().Length == 11)
                                {
                                    conjValue = conjValue.Substring(0, 10);
                                }
                            }
                            else
                                conjValue = "";
                            if (conjValue != "" && conjValue.Contains(FileName.Substring(0, 5)))
                            {
                                
                                if (Setting.OutputFileType == EnumDocumentConverter.Doctype.ExchangeAuthorization || Setting.OutputFileType == EnumDocumentConverter.Doctype.RefundAuthorization)
                                {
                                    
                                    if (FileName.Trim().Length == 11)
                                    
                                        ConjuctionNumber += conjValue.Trim().Substring(8, 3);
                                   
                                    else
                                        ConjuctionNumber += conjValue.Trim().Substring(7, 3);
                                  
                                }
                                else
                                    ConjuctionNumber += conjValue.Trim().Substring(7, 3);
                            }
                            else
                            {
                                break;
                            }

                        }
                    }
                    // With a third token, that token is appended and the whole ConjuctionNumber
                    // follows a dash. Otherwise only its last three characters follow, e.g.
                    // '123456' adds '-456'.
                    if (arStr.Length > 2)
                    {
                        FileName += arStr[2].Trim();
                        if (ConjuctionNumber != "")
                        {
                            FileName = FileName + "-" + ConjuctionNumber.Trim();
                        }
                    }
                    else
                    {
                        if (ConjuctionNumber != "")
                        {
                            FileName = FileName + "-" + ConjuctionNumber.Substring(ConjuctionNumber.Length - 3, 3).Trim();
                        }
                    }
                }
                else if (propertyName.ToUpper() == "Rloc".ToUpper())
                {
                    // A trimmed Rloc shorter than 6 characters is read again one column wider.
                    FileName = inputFile.Split('\r')[lineNumber].Substring(startIndex, length).Trim();
                    if (FileName.Length < 6)
                    {
                        FileName = string.Empty;
                        FileName = inputFile.Split('\r')[lineNumber].Substring(startIndex, length+1).Trim();  
                    }
                }
                else if (propertyName.ToUpper() == "AirlineCode".ToUpper())
                {
                    FileName = inputFile.Split('\r')[lineNumber].Substring(startIndex, length).Trim();
                }
                else if (propertyName.ToUpper() == "EmdPassengerName".ToUpper())
                {
                    // EMD fields use one-based line and column numbers from their config, hence
                    // the -1 offsets. Each '/' in the name becomes a space.
                    FileName = inputFile.Split('\r')[lineNumber-1].Substring(startIndex-1, length).Trim(); 
                    FileName = FileName.Replace("/", " ");
                }
                else if (propertyName.ToUpper() == "EmdNumber".ToUpper())
                {
                    FileName = inputFile.Split('\r')[lineNumber-1].Substring(startIndex-1, length).Trim();
                    // A value starting with '-' is read again one column to the right. Then the
                    // two space-separated tokens are swapped around a dash, e.g. 'AAA BBB' gives
                    // 'BBB-AAA'. With no space, the second token is missing and the call throws.
                    if (FileName.StartsWith("-"))
                        FileName = inputFile.Split('\r')[lineNumber - 1].Substring(startIndex, length).Trim();
                    FileName = FileName.Split(' ')[1] + '-' + FileName.Split(' ')[0]; 
                } 
                else if (propertyName.ToUpper() == "EmdRecordLocator".ToUpper())
                {
                    FileName = inputFile.Split('\r')[lineNumber-1].Substring(startIndex-1, length).Trim();  
                }

                return FileName;
            }
            catch (Exception exception)
            {
                // Uses the same log-once guard as GetFileNameFromConfig, naming the property in
                // the message. The catch in GetFileNameFromConfig then sees the same error but
                // finds LogError already set.
                if (!Setting.LogError)
                {
                    Fenvato.DocumentGenerator.Logger.ExceptionLogger.LogException(exception.Message + propertyName + " is not found in the file");
                    Fenvato.DocumentGenerator.Logger.JobLogger jobLogger = new Fenvato.DocumentGenerator.Logger.JobLogger();
                    jobLogger.LogJobs(Setting.InputFileName, string.Empty, propertyName + " is not found in the file");
                    Setting.LogError = true;
                }
                throw exception;
            }

        }
        /// <summary>
        /// Builds the timestamp as yyyyMMddHHmmss, with each part after the year zero-padded to two
        /// digits, e.g. month 3 becomes '03'.
        /// </summary>
        private string GetDateTime()
        {
            string logDate = string.Empty;
            logDate = System.DateTime.Now.Year.ToString();
            if (Convert.ToString(System.DateTime.Now.Month).Length < 2)
            {
                logDate = logDate + "0" + Convert.ToString(System.DateTime.Now.Month);
            }
            else
                logDate = logDate + Convert.ToString(System.DateTime.Now.Month);
            if (Convert.ToString(System.DateTime.Now.Day).Length < 2)
            {
                logDate = logDate + "0" + Convert.ToString(System.DateTime.Now.Day);
            }
            else
                logDate = logDate + Convert.ToString(System.DateTime.Now.Day);
            if (Convert.ToString(System.DateTime.Now.Hour).Length < 2)
            {
                logDate = logDate + "0" + Convert.ToString(System.DateTime.Now.Hour);
            }
            else
                logDate = logDate + Convert.ToString(System.DateTime.Now.Hour);
            if (Convert.ToString(System.DateTime.Now.Minute).Length < 2)
            {
                logDate = logDate + "0" + Convert.ToString(System.DateTime.Now.Minute);
            }
            else
                logDate = logDate + Convert.ToString(System.DateTime.Now.Minute);
            if (Convert.ToString(System.DateTime.Now.Second).Length < 2)
            {
                logDate = logDate + "0" + Convert.ToString(System.DateTime.Now.Second);
            }
            else
                logDate = logDate + Convert.ToString(System.DateTime.Now.Second);
            return logDate;

        }
    }
}
