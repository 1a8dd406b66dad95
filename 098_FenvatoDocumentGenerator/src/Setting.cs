/*
 * Holds the program's configuration and per-document values in static members shared by the whole
 * process, and moves them between those members and XML files in the folder named by SettingPath.
 * GetSetting fills the paths, the output format for each document type and the unconverted-file
 * values from DocSetting.xml, and SetSetting writes the current values back into that same file.
 * RefundNoticeSetSetting and RefundNoticeGetSetting store and load the ticket number, airline code
 * and passenger name in FileName.xml, and the Emd pair does the same for the EMD values in
 * EmdFileName.xml. SettingPath must be assigned before any of these methods run. GetSetting must
 * run before LogDirectory is used, for example by ApplicationLogger to place Debug.log.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;

namespace Fenvato.DocumentGenerator
{
    public static class Setting
    {
        #region Variable and Fixed values 

        /// <summary>
        /// Plain public fields with no property wrapper; no method in this class reads or assigns
        /// these four.
        /// </summary>
        public static string OutputFileName;
        public static string InputFileName;
        public static EnumDocumentConverter.FileFormat OutputFileFormat;
        public static EnumDocumentConverter.Doctype OutputFileType;
        /// <summary>
        /// Public field that also backs PaxLogo, so a caller can assign either one. GetSetting
        /// fills it from the PaxReceiptLogo element and SetSetting writes it back.
        /// </summary>
        public static String _paxLogo;
        /// <summary>
        /// Public, and also the backing field of UnconverterWindowStatus. It keeps the raw text of
        /// the EnableUnconvertedWindow element and is not parsed into a bool here. SetSetting does
        /// not write it back, so the file keeps its own value for that element.
        /// </summary>
        public static string _UnconverteredWindowStatus;
        /// <summary>
        /// Flags that start with these values; no method in this class changes them.
        /// </summary>
        public static bool SettingWindowStatus = false;
        public static bool LogError = false;
        public static bool MirFileExtension = true;
        public static bool UnConvertedMIRFileStatus=true;
        /// <summary>
        /// Folder that holds DocSetting.xml, FileName.xml and EmdFileName.xml; each file name is
        /// joined to it with a backslash. It has no default, so it must be set before GetSetting,
        /// SetSetting or the Refund and Emd methods run.
        /// </summary>
        public static string SettingPath;
        public static string UnConvertedMIRfileName;
        /// <summary>
        /// Values for unconverted files, read from DocSetting.xml by GetSetting. Unlike the path
        /// settings, SetSetting writes them by changing the text of their existing Value child in
        /// place instead of replacing the whole element.
        /// </summary>
        private static string _unconvertedReqLogo;
        private static string _unconvertedViewTrip;
        private static string _unconvertedURL;
        private static string _actionPerformed;
                
        private static string _unconvertedRloc;

        private static string _unconvertedLastName;
        private static string _unconvertedEmail;
        /// <summary>
        /// Uses the FileFormatUnconverterFiles enum, a type separate from the FileFormat enum used
        /// by the per-document formats below.
        /// </summary>
        private static EnumDocumentConverter.FileFormatUnconverterFiles _unconvertedDocFormat;
        
        public static string UnconverterWindowStatus
        {
            get
            {
                return _UnconverteredWindowStatus;
            }
            set
            {
                _UnconverteredWindowStatus = value;
            }
        }
        
        public static string ActionPerformed
        {
            get
            {
                return _actionPerformed;
            }
            set
            {
                _actionPerformed = value;
            }
        }

        public static string UnconvertedRloc
        {
            get { return _unconvertedRloc; }
            set { _unconvertedRloc = value; }
        }
        public static string UnconvertedLastName
        {
            get { return _unconvertedLastName; }
            set { _unconvertedLastName = value; }
        }
        public static EnumDocumentConverter.FileFormatUnconverterFiles UnconvertedDocFormat
        {
            get { return _unconvertedDocFormat; }
            set { _unconvertedDocFormat = value; }
        }

        public static string UnconvertedEmail
        {
            get
            {
                return _unconvertedEmail;
            }
            set
            {
                _unconvertedEmail = value;
            }
        }
        public static string UnconvertedReqLogo
        {
            get { return _unconvertedReqLogo; }
            set { _unconvertedReqLogo = value; }
        }
        public static string UnconvertedViewTrip
        {
            get
            {
                return _unconvertedViewTrip;
            }
            set
            {
                _unconvertedViewTrip = value;
            }
        }

        public static string UnconvertedURL
        {
            get
            {
                return _unconvertedURL;
            }
            set
            {
                _unconvertedURL = value;
            }
        }
        
        private static string _inputDCDirectory;
        
        /// <summary>
        /// Paths read from DocSetting.xml and written back by SetSetting. These getters return the
        /// field as it is, so they give null until GetSetting or a setter has stored a value.
        /// </summary>
        public static string InputDCDirectory 
        {
            get
            {
                return _inputDCDirectory;
            }
            set
            {
                _inputDCDirectory = value;
            }
        }

        private static string _outputDirectory;
        
        public static string OutputDirectory
        {
            get 
            {
                return _outputDirectory; 
            }
            set 
            {
                _outputDirectory = value;
            }
        }

        private static string _inputDirectory;
        
        public static string InputDirectory
        {
            get
            {
                return _inputDirectory;
            }
            set
            {
                _inputDirectory = value;
            }
        }

        private static string _logDirectory;

        public static string LogDirectory
        {
            get
            {
                return _logDirectory;
            }
            set
            {
                _logDirectory = value;
            }
        }

        private static string _logoPath;
        
        /// <summary>
        /// The getter calls ToString on the field, so reading LogoPath before GetSetting or the
        /// setter has stored a value throws NullReferenceException. The setter likewise throws when
        /// it is given null. URL, ViewTrip, UnconverterMIRDirectory and the ticket and EMD values
        /// below follow the same rule.
        /// </summary>
        public static string LogoPath 
        { 
            get
            {
                return _logoPath.ToString();
            }
            set
            {
                _logoPath = value.ToString();
            }
        }

        private static string _URL;
        
        /// <summary>
        /// Written back by SetSetting as element text rather than as markup, so characters such as
        /// &amp; survive the round trip through DocSetting.xml.
        /// </summary>
        public static string URL
        {
            get
            {
                return _URL.ToString();
            }
            set
            {
                _URL = value.ToString() ;
            }
        }

        private static string _viewTrip;
        
        /// <summary>
        /// Written back by SetSetting inside a CDATA section, so its text is stored literally.
        /// </summary>
        public static string ViewTrip
        {
            get
            {
                return _viewTrip.ToString();
            }
            set
            {
                _viewTrip = value.ToString() ;
            }
        }

        private static string __UnconverterMIRDirectory;
        
        public static string UnconverterMIRDirectory
        {
            get
            {
                return __UnconverterMIRDirectory.ToString();
            }
            set
            {
                __UnconverterMIRDirectory = value.ToString() ;
            }
        }

        /// <summary>
        /// The output format chosen for each document type, each parsed from its own element in
        /// DocSetting.xml by GetSetting. SetSetting writes each one back as the enum member's name.
        /// </summary>
        private static EnumDocumentConverter.FileFormat _agentCoupon;

        public static EnumDocumentConverter.FileFormat AgentCoupon
        {
            get
            {
                return _agentCoupon;
            }
            set
            {
                _agentCoupon = value;
            }
        }
        /// <summary>
        /// An auto-property with no named field; GetSetting and SetSetting both go through the
        /// property itself.
        /// </summary>
        public static EnumDocumentConverter.FileFormat EmdReceipt { get; set; }

        private static EnumDocumentConverter.FileFormat _paxReceipt;

        public static EnumDocumentConverter.FileFormat PaxReceipt
        {
            get
            {
                return _paxReceipt;
            }
            set
            {
                _paxReceipt = value;
            }
        }

        private static EnumDocumentConverter.FileFormat _creditCCF;
        
        /// <summary>
        /// Backed by _creditCCF and stored in the CCCF element of DocSetting.xml.
        /// </summary>
        public static EnumDocumentConverter.FileFormat CCCF
        {
            get
            {
                return _creditCCF;
            }
            set
            {
                _creditCCF = value;
            }
        }

        private static EnumDocumentConverter.FileFormat _refund;

        public static EnumDocumentConverter.FileFormat Refund
        {
            get
            {
                return _refund;
            }
            set
            {
                _refund = value;
            }
        }

        private static EnumDocumentConverter.FileFormat _AuditCoupon;

        public static EnumDocumentConverter.FileFormat AuditCoupon
        {
            get
            {
                return _AuditCoupon;
            }
            set
            {
                _AuditCoupon = value;
            }
        }

        private static EnumDocumentConverter.FileFormat _ExchangeAuthorization;

        public static EnumDocumentConverter.FileFormat ExchangeAuthorization
        {
            get
            {
                return _ExchangeAuthorization;
            }
            set
            {
                _ExchangeAuthorization = value;
            }
        }

        private static EnumDocumentConverter.FileFormat _RefundAuthorization;

        public static EnumDocumentConverter.FileFormat RefundAuthorization
        {
            get
            {
                return _RefundAuthorization;
            }
            set
            {
                _RefundAuthorization = value;
            }
        }

        private static EnumDocumentConverter.FileFormat _General;
        
        /// <summary>
        /// GetSetting reads this from the General element, but SetSetting does not write it, so the
        /// file keeps whatever value it already holds.
        /// </summary>
        public static EnumDocumentConverter.FileFormat General
        {
            get
            {
                return _General;
            }
            set
            {
                _General = value;
            }
        }

        private static string _DCDirectoryScanFrequency;
        
        /// <summary>
        /// Kept as the raw text from the file; nothing here checks that it is a number.
        /// </summary>
        public static string DCDirectoryScanFrequency
        {
            get
            {
                return _DCDirectoryScanFrequency;
            }
            set
            {
                _DCDirectoryScanFrequency = value ;
            }
        }
        
        public static string PaxLogo
        {
            get
            {
                return _paxLogo;
            }
            set
            {
                _paxLogo = value;
            }
        }

    
        private static string _ticketNumber;
        
        /// <summary>
        /// Filled by RefundNoticeGetSetting from FileName.xml or by the setter, and written there
        /// by RefundNoticeSetSetting after trimming.
        /// </summary>
        public static string TicketNumber
        {
            get
            {
                return _ticketNumber.ToString();
            }
            set
            {
                _ticketNumber = value.ToString();
            }
        }

        private static string _emdNumber;
        
        /// <summary>
        /// EMD values are filled by EmdReceiptGetSetting from EmdFileName.xml or by their setters,
        /// and written there by EmdReceiptSetSetting.
        /// </summary>
        public static string EMDNumber
        {
            get
            {
                return _emdNumber.ToString();
            }
            set
            {
                _emdNumber = value.ToString();
            }
        }
        
        private static string _emdPassengerName;
        
        public static string EMDPassengerName
        {
            get
            {
                return _emdPassengerName.ToString();
            }
            set
            {
                _emdPassengerName = value.ToString();
            }
        }
        
        private static string _recordLocator;
        
        /// <summary>
        /// This value is stored in the EmdRecordLocator element of EmdFileName.xml, not in
        /// FileName.xml.
        /// </summary>
        public static string RecordLocator
        {
            get
            {
                return _recordLocator.ToString();
            }
            set
            {
                _recordLocator = value.ToString();
            }
        }
        
        private static string _airlineCode;
        
        public static string AirlineCode
        {
            get
            {
                return _airlineCode.ToString();
            }
            set
            {
                _airlineCode = value.ToString();
            }
        }

        private static string _passengerName;
        
        public static string PassengerName
        {
            get
            {
                return _passengerName.ToString();
            }
            set
            {
                _passengerName = value.ToString();
            }
        }

        #endregion


        #region GetSetting function

        /// <summary>
        /// Purpose: To read the setting from 'DocSetting.xml' saved in Setting folder.
        /// </summary>
        /// <returns>true => paths are fetched from setting file.</returns>
        public  static bool GetSetting()
        {
           
                // No try block surrounds the method, so a missing DocSetting.xml raises
                // FileNotFoundException to the caller. FileShare.ReadWrite lets other handles read
                // and write the file while this stream is open.
                FileStream p_file_stream_app_setting = new FileStream(Setting.SettingPath + "\\DocSetting.xml" , FileMode.Open, System.IO.FileAccess.Read,FileShare.ReadWrite);

                XmlDocument p_xml_document = new XmlDocument();//To read xml file
                // With no resolver, external resources that the document refers to, such as a DTD
                // or external entities, are not fetched while loading.
                p_xml_document.XmlResolver = null;
                p_xml_document.Load(p_file_stream_app_setting);

                //EnableUnconvertedWIndow
                XmlNodeList p_xml_node_list_EnableUnconvertedWindow = p_xml_document.GetElementsByTagName("EnableUnconvertedWindow");
                // Each value is read the same way. GetTagName search finds matching elements
                // anywhere in the document, Item(0) takes the first match, FirstChild is the Value
                // child that SetSetting writes, and InnerText is its text. For example,
                // <LogDirectory><Value>D:\Logs</Value></LogDirectory> yields D:\Logs. If an
                // element is missing, Item(0) is null and NullReferenceException is thrown; fields
                // assigned before that point keep their new values and later ones keep their old
                // values.
                _UnconverteredWindowStatus = p_xml_node_list_EnableUnconvertedWindow.Item(0).FirstChild.InnerText;

                //Input DC directory
                XmlNodeList p_xml_node_list_InputDC = p_xml_document.GetElementsByTagName("InputDCDirectory");
                _inputDCDirectory = p_xml_node_list_InputDC.Item(0).FirstChild.InnerText;

                //Output directry
                XmlNodeList p_xml_node_list_Outputdirectory = p_xml_document.GetElementsByTagName("OutputDirectory");
                _outputDirectory = p_xml_node_list_Outputdirectory.Item(0).FirstChild.InnerText;
               
                //Input Directory
                XmlNodeList p_xml_node_list_InputDirectory = p_xml_document.GetElementsByTagName("InputDirectory");
                _inputDirectory = p_xml_node_list_InputDirectory.Item(0).FirstChild.InnerText;

                //LogDirectory
                XmlNodeList p_xml_node_list_LogDirectory = p_xml_document.GetElementsByTagName("LogDirectory");
                _logDirectory = p_xml_node_list_LogDirectory.Item(0).FirstChild.InnerText;

                //UnconverterMIRDirectory
                XmlNodeList p_xml_node_list_UnConverterMIRDirectory = p_xml_document.GetElementsByTagName("UnconverterMIRDirectory");
                __UnconverterMIRDirectory = p_xml_node_list_UnConverterMIRDirectory.Item(0).FirstChild.InnerText;

                //logo path
                XmlNodeList p_xml_node_list_logoPath = p_xml_document.GetElementsByTagName("LogoPath");
                _logoPath = p_xml_node_list_logoPath.Item(0).FirstChild.InnerText;

                //ViewTrip
                XmlNodeList p_xml_node_list_viewTrip = p_xml_document.GetElementsByTagName("ViewTrip");
                _viewTrip = p_xml_node_list_viewTrip.Item(0).FirstChild.InnerText;

                //URL
                XmlNodeList p_xml_node_list_URL = p_xml_document.GetElementsByTagName("URL");
                _URL = p_xml_node_list_URL.Item(0).FirstChild.InnerText;

                //AgentCoupon
                XmlNodeList p_xml_node_list_agentCoupon = p_xml_document.GetElementsByTagName("AgentCoupon");
                // The text is upper-cased before Enum.Parse, which matches names case-sensitively
                // here. Lower-case text in the file therefore still matches a member whose name is
                // upper case. A name that matches no member throws ArgumentException, while a
                // numeric string is accepted as that number even if no member has that value.
                _agentCoupon = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), p_xml_node_list_agentCoupon.Item(0).FirstChild.InnerText.ToUpper());

                //PaxReceipt
                XmlNodeList p_xml_node_list_PaxReceipt = p_xml_document.GetElementsByTagName("PaxReceipt");
                _paxReceipt = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), p_xml_node_list_PaxReceipt.Item(0).FirstChild.InnerText.ToUpper());

                //Crediy Card Authorisation
                XmlNodeList p_xml_node_list_CCCF = p_xml_document.GetElementsByTagName("CCCF");
                _creditCCF = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), p_xml_node_list_CCCF.Item(0).FirstChild.InnerText.ToUpper());

                //Refund Notice
                XmlNodeList p_xml_node_list_Refund = p_xml_document.GetElementsByTagName("Refund");
                _refund = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), p_xml_node_list_Refund.Item(0).FirstChild.InnerText.ToUpper());

                //Audit Coupon
                XmlNodeList p_xml_node_list_AuditCoupon = p_xml_document.GetElementsByTagName("AuditCoupon");
                _AuditCoupon = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), p_xml_node_list_AuditCoupon.Item(0).FirstChild.InnerText.ToUpper());

                //Exchange Authorization
                XmlNodeList p_xml_node_list_ExchangeAuthorization = p_xml_document.GetElementsByTagName("ExchangeAuthorization");
                _ExchangeAuthorization = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), p_xml_node_list_ExchangeAuthorization.Item(0).FirstChild.InnerText.ToUpper());

                //RefundAuthorization
                XmlNodeList p_xml_node_list_RefundAuthorization = p_xml_document.GetElementsByTagName("RefundAuthorization");
                _RefundAuthorization = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), p_xml_node_list_RefundAuthorization.Item(0).FirstChild.InnerText.ToUpper());

                //General
                XmlNodeList p_xml_node_list_General = p_xml_document.GetElementsByTagName("General");
                _General = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), p_xml_node_list_General.Item(0).FirstChild.InnerText.ToUpper());

                //DCDirectoryScanFrequency
                XmlNodeList p_xml_node_list_DCDirectoryScanFrequency = p_xml_document.GetElementsByTagName("DCDirectoryScanFrequency");
                // Stored as text; any conversion to a number is left to the code that uses
                // DCDirectoryScanFrequency.
                _DCDirectoryScanFrequency = p_xml_node_list_DCDirectoryScanFrequency.Item(0).FirstChild.InnerText;

                //PaxReceiptLogo
                XmlNodeList p_xml_node_List_PaxReceiptLogo = p_xml_document.GetElementsByTagName("PaxReceiptLogo");
                _paxLogo = p_xml_node_List_PaxReceiptLogo.Item(0).FirstChild.InnerText;

                //UnconvertedReqLogo
                XmlNodeList p_xml_node_List_UnconvertedReqLogo = p_xml_document.GetElementsByTagName("UnconvertedReqLogo");
                _unconvertedReqLogo = p_xml_node_List_UnconvertedReqLogo.Item(0).FirstChild.InnerText;

                //UnconvertedViewTrip
                XmlNodeList p_xml_node_List_UnconvertedViewTrip = p_xml_document.GetElementsByTagName("UnconvertedViewTrip");
                _unconvertedViewTrip = p_xml_node_List_UnconvertedViewTrip.Item(0).FirstChild.InnerText;

                //UnconvertedRloc
                XmlNodeList p_xml_node_List_UnconvertedRloc = p_xml_document.GetElementsByTagName("UnconvertedRloc");
                _unconvertedRloc = p_xml_node_List_UnconvertedRloc.Item(0).FirstChild.InnerText;

                //UnconvertedURL
                XmlNodeList p_xml_node_List_UnconvertedURL = p_xml_document.GetElementsByTagName("UnconvertedURL");
                _unconvertedURL = p_xml_node_List_UnconvertedURL.Item(0).FirstChild.InnerText;

                //UnconvertedDocFormat
                XmlNodeList p_xml_node_List_UnconvertedDocFormat = p_xml_document.GetElementsByTagName("UnconvertedDocFormat");
                // Parsed into FileFormatUnconverterFiles, not FileFormat, with the same
                // upper-casing as the formats above.
                _unconvertedDocFormat = (EnumDocumentConverter.FileFormatUnconverterFiles)Enum.Parse(typeof(EnumDocumentConverter.FileFormatUnconverterFiles), p_xml_node_List_UnconvertedDocFormat.Item(0).FirstChild.InnerText.ToUpper());

                //UnconvertedEmail
                XmlNodeList p_xml_node_List_UnconvertedEmail = p_xml_document.GetElementsByTagName("UnconvertedEmail");
                _unconvertedEmail = p_xml_node_List_UnconvertedEmail.Item(0).FirstChild.InnerText;

                //EMDReceipt
                XmlNodeList p_xml_node_List_EmdReceipt = p_xml_document.GetElementsByTagName("EmdReceipt");
                EmdReceipt = (EnumDocumentConverter.FileFormat)Enum.Parse(typeof(EnumDocumentConverter.FileFormat), p_xml_node_List_EmdReceipt.Item(0).FirstChild.InnerText.ToUpper());

         // True is the only value returned; any failure while reading surfaces as an exception
         // instead.
         return true;
        }
        #endregion

        #region "SetSetting"

        /// <summary>
        /// Purpose: To change the setting in 'DocSetting.xml' file.
        /// </summary>
        /// <returns>true => if 'DocSetting.xml is available.'</returns>
        public static bool SetSetting()
        {
            try
            {
                string m_file_path_doc_setting= Setting.SettingPath + "\\DocSetting.xml";

                // Loads through an XmlTextReader with the resolver switched off, then closes the
                // reader before editing. As a result, the file is not held open when Save
                // overwrites it at the end.
                XmlTextReader m_xml_reader_doc_setting = new XmlTextReader(m_file_path_doc_setting);
                m_xml_reader_doc_setting.XmlResolver = null;
                XmlDocument m_xml_document_doc_setting = new XmlDocument();

                m_xml_document_doc_setting.Load(m_xml_reader_doc_setting);
                m_xml_reader_doc_setting.Close();
              
                XmlNode n;
                XmlNode e;
                XmlNode f;
                XmlNode g;
                XmlNode h;
                XmlNode i;
                XmlNode j;
                XmlNode k;
                XmlNode l;
                XmlNode ax;
                XmlNode m;
                XmlNode maxnode;
                XmlNode minnode;
                XmlNode tempnode;
                XmlNode paxlogonode;

                // Every XPath below is absolute from the document node. The root element must
                // therefore be named FILEPATH, and each setting must be its direct child.
                // GetSetting, by contrast, finds the same tags at any depth.
                XmlElement root = m_xml_document_doc_setting.DocumentElement;

                #region PaxLogoPath
                // Each section below follows the same steps: find the old element, build a new one
                // of the same name holding one Value child, and let ReplaceChild put it at the old
                // element's position so the order in the file is kept. Attributes or other
                // children of the old element are dropped. If the old element is missing,
                // ReplaceChild gets null and throws, and the catch passes that failure on.
                paxlogonode = root.SelectSingleNode("/FILEPATH/PaxReceiptLogo");
                XmlElement paxlogo = m_xml_document_doc_setting.CreateElement("PaxReceiptLogo");
                // The value is concatenated into markup and parsed, so it must be well-formed
                // text. For example, logo.png becomes <Value>logo.png</Value>, while a value
                // containing & or < makes this assignment throw XmlException.
                paxlogo.InnerXml = "<Value>" + _paxLogo + "</Value>";
                root.ReplaceChild(paxlogo, paxlogonode);
                #endregion


                #region InputDCDirectory

                tempnode = root.SelectSingleNode("/FILEPATH/InputDCDirectory");

                XmlElement tempElement = m_xml_document_doc_setting.CreateElement("InputDCDirectory");

                tempElement.InnerXml = "<Value>" + _inputDCDirectory + "</Value>";

                root.ReplaceChild(tempElement, tempnode);
                #endregion

                #region OutputDirectory

                minnode = root.SelectSingleNode("/FILEPATH/OutputDirectory");

                XmlElement minele = m_xml_document_doc_setting.CreateElement("OutputDirectory");

                minele.InnerXml = "<Value>" + _outputDirectory + "</Value>";

                root.ReplaceChild(minele, minnode);
                #endregion
               
                #region InputDirectory
            
                maxnode = root.SelectSingleNode("/FILEPATH/InputDirectory");
               
                XmlElement maxele = m_xml_document_doc_setting.CreateElement("InputDirectory");
             
                maxele.InnerXml = "<Value>" + _inputDirectory + "</Value>";
            
                root.ReplaceChild(maxele, maxnode);
       
                #endregion

                #region LogDirectory

                n = root.SelectSingleNode("/FILEPATH/LogDirectory");

                XmlElement n1 = m_xml_document_doc_setting.CreateElement("LogDirectory");

                n1.InnerXml = "<Value>" + _logDirectory + "</Value>";

                root.ReplaceChild(n1, n);

                #endregion
                
                #region Logo path

                e = root.SelectSingleNode("/FILEPATH/LogoPath");

                XmlElement e1 = m_xml_document_doc_setting.CreateElement("LogoPath");

                e1.InnerXml = "<Value>" + _logoPath + "</Value>";

                root.ReplaceChild(e1, e);

                #endregion

                #region URL

                f = root.SelectSingleNode("/FILEPATH/URL");

                XmlElement f1 = m_xml_document_doc_setting.CreateElement("URL");

                // Here the Value element is created and its InnerText assigned, so the text is
                // escaped when saved. An & in the URL is stored as &amp; and read back as & by
                // GetSetting.
                f1.AppendChild(m_xml_document_doc_setting.CreateElement("Value")).InnerText = _URL;

                root.ReplaceChild(f1, f);

                #endregion

                #region agentcoupon

                g = root.SelectSingleNode("/FILEPATH/AgentCoupon");

                XmlElement g1 = m_xml_document_doc_setting.CreateElement("AgentCoupon");

                // Concatenating the enum writes the member's name, or its number if the value is
                // not a defined member. GetSetting turns that text back into the enum through
                // ToUpper and Enum.Parse.
                g1.InnerXml = "<Value>" + _agentCoupon + "</Value>";

                root.ReplaceChild(g1, g);

                #endregion

                #region EMDReceipt

                    var emdreceipt = root.SelectSingleNode("/FILEPATH/EmdReceipt");

                    var emdreceipt1 = m_xml_document_doc_setting.CreateElement("EmdReceipt");

                    emdreceipt1.InnerXml = "<Value>" + EmdReceipt + "</Value>";

                    root.ReplaceChild(emdreceipt1, emdreceipt);

                #endregion

                #region paxreceipt

               

                h = root.SelectSingleNode("/FILEPATH/PaxReceipt");

                XmlElement h1 = m_xml_document_doc_setting.CreateElement("PaxReceipt");

                h1.InnerXml = "<Value>" + _paxReceipt + "</Value>";

                root.ReplaceChild(h1, h);

                #endregion

                #region cccf

                i = root.SelectSingleNode("/FILEPATH/CCCF");

                XmlElement i1 = m_xml_document_doc_setting.CreateElement("CCCF");

                i1.InnerXml = "<Value>" + _creditCCF + "</Value>";

                root.ReplaceChild(i1, i);

                #endregion

                #region refund

                j = root.SelectSingleNode("/FILEPATH/Refund");

                XmlElement j1 = m_xml_document_doc_setting.CreateElement("Refund");

                j1.InnerXml = "<Value>" + _refund + "</Value>";

                root.ReplaceChild(j1, j);

                #endregion

                #region UnConverterMIRDirectory
                // tempnode is reused from the InputDCDirectory section; it is assigned again
                // before it is used.
                tempnode = root.SelectSingleNode("/FILEPATH/UnconverterMIRDirectory");

                XmlElement element = m_xml_document_doc_setting.CreateElement("UnconverterMIRDirectory");

                element.InnerXml = "<Value>" + __UnconverterMIRDirectory + "</Value>";

                root.ReplaceChild(element, tempnode);
                #endregion

                #region viewtrip

                k = root.SelectSingleNode("/FILEPATH/ViewTrip");

                XmlElement k1 = m_xml_document_doc_setting.CreateElement("ViewTrip");

                // Wrapping the text in CDATA stores it literally, so & or < in ViewTrip needs no
                // escaping. GetSetting's InnerText returns the section's content unchanged.
                k1.InnerXml = "<Value><![CDATA[" + _viewTrip + "]]></Value>";

                root.ReplaceChild(k1, k);

                #endregion

                #region auditcoupon

                l = root.SelectSingleNode("/FILEPATH/AuditCoupon");

                XmlElement l1 = m_xml_document_doc_setting.CreateElement("AuditCoupon");

                l1.InnerXml = "<Value>" + _AuditCoupon + "</Value>";

                root.ReplaceChild(l1, l);

                #endregion

                #region exchangeauthorization

                ax = root.SelectSingleNode("/FILEPATH/ExchangeAuthorization");

                XmlElement ax1 = m_xml_document_doc_setting.CreateElement("ExchangeAuthorization");

                ax1.InnerXml = "<Value>" + _ExchangeAuthorization + "</Value>";

                root.ReplaceChild(ax1, ax);

                #endregion

                #region RefundAuthorization

                m = root.SelectSingleNode("/FILEPATH/RefundAuthorization");

                XmlElement m1 = m_xml_document_doc_setting.CreateElement("RefundAuthorization");

                m1.InnerXml = "<Value>" + _RefundAuthorization + "</Value>";

                root.ReplaceChild(m1, m);

                #endregion               

                #region DCDirectoryScanFrequency

                tempnode = root.SelectSingleNode("/FILEPATH/DCDirectoryScanFrequency");

                XmlElement tempElement15 = m_xml_document_doc_setting.CreateElement("DCDirectoryScanFrequency");

                tempElement15.InnerXml = "<Value>" + _DCDirectoryScanFrequency + "</Value>";

                root.ReplaceChild(tempElement15, tempnode);
                #endregion

                #region UnconvertedReqLogo
                // From here on, each value only replaces the text of the existing Value node. The
                // surrounding element and its other children and attributes stay as they are. If
                // the Value node is missing, SelectSingleNode returns null and the assignment
                // throws NullReferenceException.
                XmlNode UnconvertedReqLogo = root.SelectSingleNode("/FILEPATH/UnconvertedReqLogo/Value");
                UnconvertedReqLogo.InnerText = _unconvertedReqLogo;
                #endregion

                #region UnconvertedViewTrip
                XmlNode UnconvertedViewTrip = root.SelectSingleNode("/FILEPATH/UnconvertedViewTrip/Value");
                UnconvertedViewTrip.InnerText = _unconvertedViewTrip ;
                #endregion

                #region UnconvertedRloc
                XmlNode UnconvertedRloc = root.SelectSingleNode("/FILEPATH/UnconvertedRloc/Value");
                UnconvertedRloc.InnerText = _unconvertedRloc;
                #endregion

                #region UnconvertedURL
                XmlNode UnconvertedURL = root.SelectSingleNode("/FILEPATH/UnconvertedURL/Value");
                UnconvertedURL.InnerText = _unconvertedURL;
                #endregion

                #region UnconvertedDocFormat
                XmlNode UnconvertedDocFormat = root.SelectSingleNode("/FILEPATH/UnconvertedDocFormat/Value");
                // Written as the enum member's name, which GetSetting upper-cases and parses back.
                UnconvertedDocFormat.InnerText = _unconvertedDocFormat.ToString();
                #endregion

                #region UnconvertedEmail
                XmlNode UnconvertedEmail = root.SelectSingleNode("/FILEPATH/UnconvertedEmail/Value");
                UnconvertedEmail.InnerText = _unconvertedEmail;
                #endregion

                // The whole document is rewritten at the same path. Because every edit happens in
                // memory first, an exception in any earlier section leaves the file as it was.
                m_xml_document_doc_setting.Save(m_file_path_doc_setting);

                // Success is the only way to return; every failure reaches the caller through the
                // catch, so false is never returned.
                return true;
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        #endregion

        #region "RefundNoticeSetSetting"

        /// <summary>
        /// To set the value of Ticket number, Airline code and Passenger name.
        /// </summary>       
        public static bool RefundNoticeSetSetting()
        {
            try
            {
                // Works on FileName.xml, which is a different file from DocSetting.xml.
                string m_file_path_RefundNotice = Setting.SettingPath + "\\FileName.xml";

                XmlDocument m_xml_document_RefundNotice = new XmlDocument();

                // When the file does not exist, no file is created and the method returns false.
                if (File.Exists(m_file_path_RefundNotice))
                {
                    XmlTextReader m_xml_reader_RefundNotice = new XmlTextReader(m_file_path_RefundNotice);
                    m_xml_reader_RefundNotice.XmlResolver = null;

                    XmlNode ticketNumberPosition;
                    XmlNode airlineCodePosition;
                    XmlNode passengerNamePosition;

                    m_xml_document_RefundNotice.Load(m_xml_reader_RefundNotice);
                    m_xml_reader_RefundNotice.Close();

                    // The absolute paths below require the root element to be named DocumentType.
                    // A missing RefundNotice element is created under the root so that each append
                    // below has a parent to attach to.
                    XmlElement root = m_xml_document_RefundNotice.DocumentElement;

                    //RefundNotice
                    if (root.SelectSingleNode("/DocumentType/RefundNotice") == null)
                    {
                        XmlElement RefundNotice = m_xml_document_RefundNotice.CreateElement("RefundNotice");
                        root.AppendChild(RefundNotice);
                    }

                    #region TicketNumber 

                    // If TicketNumber is absent, a TicketNumber element holding a Position child
                    // is built and appended to RefundNotice. Otherwise the existing Position text
                    // is overwritten. AirlineCode and PassengerName follow the same steps.
                    if (root.SelectSingleNode("/DocumentType/RefundNotice/TicketNumber") == null)
                    {

                        //TicketNumber
                        XmlElement ticketnumber = m_xml_document_RefundNotice.CreateElement("TicketNumber");

                        // Position
                        XmlElement position = m_xml_document_RefundNotice.CreateElement("Position");
                        // The value is trimmed before storing, so " 12 " is saved as "12". Trim
                        // throws NullReferenceException when _ticketNumber was never set.
                        position.InnerText = _ticketNumber.Trim();
                        ticketnumber.AppendChild(position);

                        XmlNode node = root.SelectSingleNode("/DocumentType/RefundNotice");
                        node.AppendChild(ticketnumber);
                    }
                    else
                    {
                        // In this branch TicketNumber exists but may lack a Position child. Then
                        // ticketNumberPosition is null and the assignment throws.
                        ticketNumberPosition = root.SelectSingleNode("/DocumentType/RefundNotice/TicketNumber/Position");
                        ticketNumberPosition.InnerText = _ticketNumber.Trim();
                    }
                    #endregion

                    #region AirlineCode
                    if (root.SelectSingleNode("/DocumentType/RefundNotice/AirlineCode") == null)
                    {
                        //AirlineCode
                        XmlElement airlinenumber = m_xml_document_RefundNotice.CreateElement("AirlineCode");

                        // Position
                        XmlElement position = m_xml_document_RefundNotice.CreateElement("Position");
                        // _airlineCode must have been set; a null field makes Trim throw
                        // NullReferenceException before anything is saved.
                        position.InnerText = _airlineCode.Trim();
                        airlinenumber.AppendChild(position);

                        XmlNode node = root.SelectSingleNode("/DocumentType/RefundNotice");
                        node.AppendChild(airlinenumber);
                    }
                    else 
                    {
                        airlineCodePosition = root.SelectSingleNode("/DocumentType/RefundNotice/AirlineCode/Position");
                        airlineCodePosition.InnerText = _airlineCode.Trim();
                    }
                    #endregion

                    #region PassengerName

                    if (root.SelectSingleNode("/DocumentType/RefundNotice/PassengerName") == null)
                    {
                        //PassengerName
                        XmlElement passengername = m_xml_document_RefundNotice.CreateElement("PassengerName");

                        // Position
                        XmlElement position = m_xml_document_RefundNotice.CreateElement("Position");
                        // _passengerName must have been set; a null field makes Trim throw
                        // NullReferenceException before anything is saved.
                        position.InnerText = _passengerName.Trim();
                        passengername.AppendChild(position);

                        XmlNode node = root.SelectSingleNode("/DocumentType/RefundNotice");
                        node.AppendChild(passengername);
                    }
                    else 
                    {
                        passengerNamePosition = root.SelectSingleNode("/DocumentType/RefundNotice/PassengerName/Position");
                        passengerNamePosition.InnerText = _passengerName.Trim();
                    }
                    #endregion

                    // Saved only after all three values are in place; an exception earlier leaves
                    // the file unchanged.
                    m_xml_document_RefundNotice.Save(m_file_path_RefundNotice);

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        #endregion

        #region EMDReceiptSetSetting
        /// <summary>
        /// To set the value of Emd number, Emd Passenger name and Emd record locator.
        /// </summary> 
        public static bool EmdReceiptSetSetting()
        {
            try
            {
                // Works on EmdFileName.xml in the SettingPath folder, with an EmdCustomerReceipt
                // element under the DocumentType root.
                string m_file_path_EmdReceipt = Setting.SettingPath + "\\EmdFileName.xml";

                var m_xml_document_RefundNotice = new XmlDocument();

                // When the file does not exist, nothing is created and the method returns false.
                if (File.Exists(m_file_path_EmdReceipt))
                {
                    var m_xml_reader_RefundNotice = new XmlTextReader(m_file_path_EmdReceipt);
                    m_xml_reader_RefundNotice.XmlResolver = null;
                  
                    m_xml_document_RefundNotice.Load(m_xml_reader_RefundNotice);
                    m_xml_reader_RefundNotice.Close();

                    var root = m_xml_document_RefundNotice.DocumentElement;

                    //EmdRefundNotice
                    if (root != null && root.SelectSingleNode("/DocumentType/EmdCustomerReceipt") == null)
                    {
                        var emdcustomerReceipt = m_xml_document_RefundNotice.CreateElement("EmdCustomerReceipt");
                        root.AppendChild(emdcustomerReceipt);
                    }

                    #region EmdNumber 

                    // If an element exists but has no Position child, or EmdCustomerReceipt cannot
                    // be found, the null checks skip that value silently. RefundNoticeSetSetting
                    // throws in the same situation.
                    if (root != null && root.SelectSingleNode("/DocumentType/EmdCustomerReceipt/EmdNumber") == null)
                    {

                        //EmdNumber
                        var emdnumber = m_xml_document_RefundNotice.CreateElement("EmdNumber");

                        // Position
                        var position = m_xml_document_RefundNotice.CreateElement("Position");
                        // Trimmed before storing; a null _emdNumber makes Trim throw
                        // NullReferenceException, which the catch passes on.
                        position.InnerText = _emdNumber.Trim();
                        emdnumber.AppendChild(position);

                        var node = root.SelectSingleNode("/DocumentType/EmdCustomerReceipt");
                        if (node != null) node.AppendChild(emdnumber);
                    }
                    else
                    {
                        var positionNode = root.SelectSingleNode("/DocumentType/EmdCustomerReceipt/EmdNumber/Position");
                        if (positionNode != null) positionNode.InnerText = _emdNumber.Trim();
                    }
                    #endregion
             
                    #region EmdPassengerName

                    if (root.SelectSingleNode("/DocumentType/EmdCustomerReceipt/EmdPassengerName") == null)
                    {
                        //EmdPassengerName
                        var emdpassengername = m_xml_document_RefundNotice.CreateElement("EmdPassengerName");

                        // Position
                        var position = m_xml_document_RefundNotice.CreateElement("Position");
                        position.InnerText = _emdPassengerName.Trim();
                        emdpassengername.AppendChild(position);

                        var node = root.SelectSingleNode("/DocumentType/EmdCustomerReceipt");
                        if (node != null) node.AppendChild(emdpassengername);
                    }
                    else
                    {
                        var positionNode = root.SelectSingleNode("/DocumentType/EmdCustomerReceipt/EmdPassengerName/Position");
                        if (positionNode != null) positionNode.InnerText = _emdPassengerName.Trim();
                    }
                    #endregion
                   
                    #region EMD Record Locator

                    if (root.SelectSingleNode("/DocumentType/EmdCustomerReceipt/EmdRecordLocator") == null)
                    {
                        //EmdRecordLocator
                        var emdrecordlocator = m_xml_document_RefundNotice.CreateElement("EmdRecordLocator");

                        // Position
                        var position = m_xml_document_RefundNotice.CreateElement("Position");
                        // The record locator goes into EmdRecordLocator and is trimmed first; a
                        // null _recordLocator throws NullReferenceException.
                        position.InnerText = _recordLocator.Trim();
                        emdrecordlocator.AppendChild(position);

                        var node = root.SelectSingleNode("/DocumentType/EmdCustomerReceipt");
                        if (node != null) node.AppendChild(emdrecordlocator);
                    }
                    else
                    {
                        var positionNode = root.SelectSingleNode("/DocumentType/EmdCustomerReceipt/EmdRecordLocator/Position");
                        if (positionNode != null) positionNode.InnerText = _recordLocator.Trim();
                    }
                    #endregion

                    // The document is saved once, after all three values are written in memory.
                    m_xml_document_RefundNotice.Save(m_file_path_EmdReceipt);

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception er)
            {
                throw er;
            }
        }

        /// <summary>
        /// To Get the value of Ticket number, Airline code and Passenger name from FileName.xml.
        /// </summary> 
        public static bool RefundNoticeGetSetting()
        {
            // No try block surrounds the method, so a missing FileName.xml raises
            // FileNotFoundException to the caller.
            FileStream p_file_stream_file_name = new FileStream(Setting.SettingPath + "\\FileName.xml", FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);

            XmlDocument p_xml_document = new XmlDocument();//To read xml file
            p_xml_document.XmlResolver = null;
            p_xml_document.Load(p_file_stream_file_name);

            //TicketNumber
            XmlNode ticket_number = p_xml_document.SelectSingleNode("DocumentType / RefundNotice / TicketNumber / Position ");
            // XPath allows spaces around each slash, so the query equals
            // DocumentType/RefundNotice/TicketNumber/Position, evaluated from the document node.
            // If the node is missing, ticket_number is null and NullReferenceException is thrown;
            // any field read before that point keeps its new value.
            _ticketNumber = ticket_number.InnerText.Trim();

            //Airline Code 
            XmlNode airline_code = p_xml_document.SelectSingleNode("DocumentType / RefundNotice / AirlineCode / Position ");
            _airlineCode = airline_code.InnerText.Trim();

            //Passenger Name
            XmlNode passenger_name = p_xml_document.SelectSingleNode("DocumentType / RefundNotice / PassengerName / Position ");
            _passengerName = passenger_name.InnerText.Trim();

            // True is the only value returned; a missing file or node surfaces as an exception
            // instead.
            return true;

        }

        /// <summary>
        /// To Get the value of Emd number, Emd Passenger name and Emd record locator from EmdFilename.xml.
        /// </summary> 
        public static void EmdReceiptGetSetting()
        {
            // Returns nothing; a missing EmdFileName.xml raises FileNotFoundException to the
            // caller.
            var p_file_stream_file_name = new FileStream(Setting.SettingPath + "\\EmdFileName.xml", FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);

            var p_xml_document = new XmlDocument();//To read xml file
            p_xml_document.XmlResolver = null;
            p_xml_document.Load(p_file_stream_file_name);

            //EmdNumber
            var emdNumber = p_xml_document.SelectSingleNode("DocumentType / EmdCustomerReceipt / EmdNumber / Position ");
            // A missing node leaves the field as it was. If the field was never set, it stays
            // null, and reading EMDNumber then throws NullReferenceException.
            if (emdNumber != null) _emdNumber = emdNumber.InnerText.Trim();

            //EmdPassengerName
            var emdPassengertName = p_xml_document.SelectSingleNode("DocumentType / EmdCustomerReceipt / EmdPassengerName / Position ");
            if (emdPassengertName != null) _emdPassengerName = emdPassengertName.InnerText.Trim();

            //EmdRecordLocator
            var emdLocator = p_xml_document.SelectSingleNode("DocumentType / EmdCustomerReceipt / EmdRecordLocator / Position ");
            // Fills the same _recordLocator field that the RecordLocator property exposes, trimmed
            // as EmdReceiptSetSetting stores it.
            if (emdLocator != null) _recordLocator = emdLocator.InnerText.Trim();

        }
        #endregion
        
    }
}
