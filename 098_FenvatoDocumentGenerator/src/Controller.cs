using Enumerators.EnumDocumentConverter;
using System;
using System.Xml;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Linq;


namespace Fenvato.DocumentGenerator
{
    public class Controller
    {
        /// <summary>
        /// Method for Conversion of DC file without Formatting
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="FileData"></param>
        /// <returns></returns>
        public bool ExecuteWithoutFormatting(string FileName, byte[] FileData)
        {
            return true;
        }

        /// <summary>
        /// Method for Conversion of DC file with Formatting
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileData"></param>
        /// <returns></returns>
        public bool ExecuteWithFormatting(string fileName, byte[] fileData)
        {
            try
            {
                // If FileName is not blank i.e. side specific conversion
                if (fileName.Length > 0)
                {
                    // For all types of Documents
                    DocumentConversion.DocumentConversion documentConversion = DocumentConversion.ConversionFactory.GetInstance(Fenvato.DocumentGenerator.Setting.General) as DocumentConversion.DocumentConversion;
                    bool bConvert = documentConversion.ConvertDocument(fileData, fileName);
                }
                else // If FileName is blank then Automatic End to End Conversion
                {
                    string strfile = string.Empty;
                    // Get FileType
                    Doctype fileType = GetFileType(fileData, out strfile);

                    // The output name is built from the decoded text, so it is set after
                    // detection, per document kind.
                    FileName.FileName fileNameObj = new FileName.FileName();

                    // Get OutPutFileFormat
                    if (fileType == Doctype.AgentCoupon)
                    {
                        // OutputFileFormat and OutputFileType are shared settings; they must be
                        // set before the factory call below, which picks the converter from
                        // OutputFileFormat.
                        Setting.OutputFileFormat = Setting.AgentCoupon;
                        Setting.OutputFileType = Doctype.AgentCoupon;
                        fileName = fileNameObj.GetFileName(strfile, Doctype.AgentCoupon);
                    }
                    else if (fileType == Doctype.PassengerReceipt)
                    {
                        Setting.OutputFileFormat = Setting.PaxReceipt;
                        Setting.OutputFileType = Doctype.PassengerReceipt;
                        fileName = fileNameObj.GetFileName(strfile, Doctype.PassengerReceipt);
                    }
                    else if (fileType == Doctype.CreditCardCharge)
                    {
                        Setting.OutputFileFormat = Setting.CCCF;
                        Setting.OutputFileType = Doctype.CreditCardCharge;
                        fileName = fileNameObj.GetFileName(strfile, Doctype.CreditCardCharge);
                    }
                    else if (fileType == Doctype.RefundNotice)
                    {
                        Setting.OutputFileFormat = Setting.Refund;
                        Setting.OutputFileType = Doctype.RefundNotice;
                        fileName = fileNameObj.GetFileName(strfile, Doctype.RefundNotice);
                    }
                    else if (fileType == Doctype.ExchangeAuthorization)
                    {
                        Setting.OutputFileFormat = Setting.ExchangeAuthorization;
                        Setting.OutputFileType = Doctype.ExchangeAuthorization;
                        fileName = fileNameObj.GetFileName(strfile, Doctype.ExchangeAuthorization);
                    }
                    else if (fileType == Doctype.RefundAuthorization)
                    {
                        Setting.OutputFileFormat = Setting.RefundAuthorization;
                        Setting.OutputFileType = Doctype.RefundAuthorization;
                        fileName = fileNameObj.GetFileName(strfile, Doctype.RefundAuthorization);
                    }
                    else if (fileType == Doctype.AuditCoupon)
                    {
                        Setting.OutputFileFormat = Setting.AuditCoupon;
                        Setting.OutputFileType = Doctype.AuditCoupon;
                        fileName = fileNameObj.GetFileName(strfile, Doctype.AuditCoupon);
                    }
                    else if (fileType == Doctype.EmdCustomerReceipt)
                    {
                        Setting.OutputFileFormat = Setting.EmdReceipt;
                        Setting.OutputFileType = Doctype.EmdCustomerReceipt;
                        fileName = fileNameObj.GetFileName(strfile, Doctype.EmdCustomerReceipt);
                    }
                    else
                    {
                        // An unrecognised document returns false without converting, which the
                        // caller logs as "Not a valid File".
                        return false;
                    }
                    // For all types of Documents
                    DocumentConversion.DocumentConversion documentConversion = DocumentConversion.ConversionFactory.GetInstance(Setting.OutputFileFormat) as DocumentConversion.DocumentConversion;
                    bool bConvert = documentConversion.ConvertDocument(fileData, fileName); // Called for conversion
                }
                // The result of ConvertDocument is not checked, so true here only means a
                // converter was chosen and did not throw.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Method the get the type of DC file.
        /// </summary>
        /// <param name="fileData"></param>
        /// <returns></returns>
        private Doctype GetFileType(byte[] fileData, out string dataFile)
        {
            #region File type identifications
            // ASCII decoding turns every byte above 127 into '?', so the keyword checks only see
            // plain ASCII text.
            dataFile = Encoding.ASCII.GetString(fileData); // Convert Data to string and assigned to variable
            // The EMD check looks only at the first 21 characters of the first line, so it must
            // run before the other checks, which search the whole text and could otherwise match
            // wording inside an EMD receipt.
            if (dataFile.Split('\r')[0].Length > 20 && dataFile.Split('\r')[0].Substring(0, 21).ToUpper().Contains("EMD CUSTOMER RECEIPT"))
            {
                return Doctype.EmdCustomerReceipt;
            }
            else if (dataFile.Contains("**AGENT COUPON**")) // If inputFile contains "**AGENT COUPON**" then it is Agent Coupone
            {
                return Doctype.AgentCoupon;
            }
            else if (dataFile.Contains("MAY BE REQUIRED AT CHECK-IN AND MUST BE")) // If inputFile contains "MAY BE REQUIRED AT CHECK-IN AND MUST BE" then it is Passenger Receipt
            {
                return Doctype.PassengerReceipt;
            }
            else if (dataFile.Contains("CREDIT CARD CHARGE FORM")) // If inputFile contains "CREDIT CARD CHARGE FORM" then it is CCCF
            {
                return Doctype.CreditCardCharge;
            }
            else if (dataFile.Contains("REFUND AUTHORIZATION")) // If inputFile contains "REFUND AUTHORIZATION" then it is RefundAuthorization
            {
                // "REFUND AUTHORIZATION" must be tested before the bare "AUTHORIZATION" check
                // below, which would otherwise classify it as an exchange authorization.
                return Doctype.RefundAuthorization;
            }
            else if (dataFile.Contains("AUTHORIZATION")) // If inputFile contains "AUTHORIZATION" alone then it is ExchangeAuthorization
            {
                return Doctype.ExchangeAuthorization;
            }
            else if (dataFile.ToUpper().Contains("AUDIT COUPON"))// If inputFile contains "AUDIT COUPON" alone then it is Audit Coupon
            {
                // Audit coupon is tested before the bare "REFUND" check, so an audit coupon that
                // mentions a refund keeps its own type.
                return Doctype.AuditCoupon;
            }
            else if (dataFile.ToUpper().Contains("REFUND"))// If inputFile contains "REFUND" alone then it is Refund
            {
                return Doctype.RefundNotice;
            }
            else //Not a valid Input File
            {
                return EnumDocumentConverter.Doctype.Default;
            }
            #endregion
        }

        public Doctype GetUnconvertedFileType(byte[] FileData)
        {
            #region File type identifications
            string InputFile = Encoding.ASCII.GetString(FileData); // Convert Data to string and assigned to variable
            // Same ordered detection as GetFileType; the two chains must be kept in step, or the
            // reported type and the converted type can differ.
            if (InputFile.Split('\r')[0].Length > 20 && InputFile.Split('\r')[0].Substring(0, 21).ToUpper().Contains("EMD CUSTOMER RECEIPT"))
            {
                return Doctype.EmdCustomerReceipt;
            }
            else if (InputFile.Contains("**AGENT COUPON**")) // If inputFile contains "**AGENT COUPON**" then it is Agent Coupone
            {
                return Doctype.AgentCoupon;
            }
            else if (InputFile.Contains("MAY BE REQUIRED AT CHECK-IN AND MUST BE")) // If inputFile contains "MAY BE REQUIRED AT CHECK-IN AND MUST BE" then it is Passenger Receipt
            {
                return Doctype.PassengerReceipt;
            }
            else if (InputFile.Contains("CREDIT CARD CHARGE FORM")) // If inputFile contains "CREDIT CARD CHARGE FORM" then it is CCCF
            {
                return Doctype.CreditCardCharge;
            }
            else if (InputFile.Contains("REFUND AUTHORIZATION")) // If inputFile contains "REFUND AUTHORIZATION" then it is RefundAuthorization
            {
                return Doctype.RefundAuthorization;
            }
            else if (InputFile.Contains("AUTHORIZATION")) // If inputFile contains "AUTHORIZATION" alone then it is ExchangeAuthorization
            {
                return Doctype.ExchangeAuthorization;
            }
            else if (InputFile.ToUpper().Contains("AUDIT COUPON"))// If inputFile contains "AUDIT COUPON" alone then it is Audit Coupon
            {
                return Doctype.AuditCoupon;
            }
            else if (InputFile.ToUpper().Contains("REFUND"))// If inputFile contains "REFUND" alone then it is Refund
            {
                return Doctype.RefundNotice;
            }
            else //Not a valid Input File
            {
                return EnumDocumentConverter.Doctype.Default;
            }
            #endregion
        }
    }
}
