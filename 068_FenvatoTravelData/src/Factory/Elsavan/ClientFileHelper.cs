/*
 * Builds the XML requests for client file operations (display, more data, move lines, add lines,
 * create and search) and parses search and display responses into ClientFileListResponse and
 * ClientFileResponse objects. Some requests are built as strings, with values escaped by
 * SecurityElement.Escape or wrapped in CDATA through EscapeCData, and then loaded into an
 * XmlDocument. The others are built as nodes through GeneralHelper.CreateRootNode and the AddNode
 * and AddCDataNode helpers. When parsing, each ClientFileTypeDisplayHeader becomes a ClientFile,
 * and ParseClientFileLines walks its following ClientFileFixedLineData siblings.
 * ParseClientFileLine pairs each of those with the variable-data sibling right after it and may
 * split long text into several lines. No state is shared between calls apart from the
 * MaxLineLength constant.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;

namespace Fenvato.TravelData.Factory.Elsavan
{
    /// <summary>
    /// A helper class used to create and parse Client File xml
    /// </summary>
    internal static class ClientFileHelper
    {
        /// <summary>
        /// Default chunk width for line text. A line is split only when its text is longer than
        /// this, unless its DataType is 4. For example, 130 plain characters become chunks of 63,
        /// 63 and 4.
        /// </summary>
        private const int MaxLineLength = 63;

        #region ClientFileCreate - from XML

        /// <summary>
        /// Builds a display request for one client file. pcc must not be null, because ToUpper is
        /// called on it directly. Titles are optional, but any title longer than 21 characters
        /// after trimming makes FormatTitle throw.
        /// </summary>
        internal static XmlDocument CreateClientFileRequest(bool gdsIsApollo,
                                                            string pcc,
                                                            string businessTitle,
                                                            string personalTitle,
                                                            bool includeOtherFiles,
			string transactionVersion)
        {
			var sb = new StringBuilder();
			// The root element name is ClientFile_ followed by transactionVersion, and the closing
			// tag appended at the end must match it. The version is not escaped, so it must
			// contain only valid XML name characters or LoadXml throws.
			sb.AppendFormat("<ClientFile_{0}>", transactionVersion);
			sb.Append("<ClientFileMods><ClientFileDisplayMods>");
			// The Apollo flag selects CRSID 1V; every other value sends 1G. The same choice is
			// repeated in each request builder below.
			if (gdsIsApollo)
			{
				sb.Append("<CRSID>1V</CRSID>");
			}
			else
			{
				sb.Append("<CRSID>1G</CRSID>");
			}
			// PCC is upper-cased, trimmed and escaped. A null pcc throws here, before any XML is
			// parsed.
			sb.AppendFormat("<PCC>{0}</PCC>", SecurityElement.Escape(pcc.ToUpper(CultureInfo.InvariantCulture).Trim()));
			if (!string.IsNullOrEmpty(businessTitle))
			{
				// FormatTitle upper-cases and trims the title and enforces the 21-character limit
				// before the value is escaped.
				sb.AppendFormat("<BusinessTitle>{0}</BusinessTitle>", SecurityElement.Escape(FormatTitle(businessTitle)));
			}
			if (!string.IsNullOrEmpty(personalTitle))
			{
				// The personal title goes inside CDATA instead of being entity-escaped.
				// EscapeCData makes sure an embedded "]]>" cannot close the section early.
				sb.AppendFormat("<PersonalTitle><![CDATA[{0}]]></PersonalTitle>",
								EscapeCData(FormatTitle(personalTitle)));
			}
			if (includeOtherFiles)
			{
				// FileInd A is written only when other files are requested; otherwise the element
				// is left out entirely.
				sb.Append("<FileInd>A</FileInd>");
			}
            sb.AppendFormat("<MergeInd>N</MergeInd></ClientFileDisplayMods></ClientFileMods></ClientFile_{0}>", transactionVersion);
            
            // Clearing XmlResolver stops LoadXml from fetching external resources. Loading the
            // string also checks that it is well formed, so an unescaped value surfaces here as an
            // XmlException.
            var doc = new XmlDocument {XmlResolver = null};
            doc.LoadXml(sb.ToString());
            return doc;
        }
        #endregion

        #region ClientFileMoreData

        /// <summary>
        /// Creates a request to get CMP data from an existing Client File. This is a request-only helper (no parsing).
        /// </summary>
        internal static XmlNode CreateClientFileMoreDataRequest(string transactionVersion)
        {
            // Request-only builder that asks for more data with the fixed token CFLT. Nothing in
            // this class parses the reply.
            var root = GeneralHelper.CreateRootNode("ClientFile", transactionVersion);
            var clientFileMods = root.AddNode("ClientFileMods");
            var moreDataNode = clientFileMods.AddNode("MoreData");
            moreDataNode.AddNode("Token", "CFLT");
            return root;
        }
        #endregion

        #region ClientFileMove

        /// <summary>
        /// Creates a client file move line request from supplied parameters.
        /// </summary>
        /// <param name="gdsIsApollo">Tells the function what type if reservation system to communicate with. True=Apollo, False=Elsavan.</param>
        /// <param name="pcc">The PCC the Client File belongs to</param>
        /// <param name="businessTitle">The Client File's Business Title</param>
        /// <param name="personalTitle">The Client File's Personal Title</param>
        /// <returns>An XmlNode representation of the move request.</returns>
        internal static XmlNode CreateMoveClientFileRequest(bool gdsIsApollo, string pcc, string businessTitle, string personalTitle, int[] lineNumbers, string transactionVersion)
        {
            // The header carries CRSID, PCC, both titles and the fixed indicators MultipleInd N,
            // SelectInd Y and MergeInd Y. It is followed by one ClientFileMoveLineMods per line
            // number. Unlike the string builders, values are not trimmed and the 21-character
            // limit is not checked.
            var root = GeneralHelper.CreateRootNode("ClientFile", transactionVersion);
            var clientFileMods = root.AddNode("ClientFileMods");
            var clientFileMoveHeaderMods = clientFileMods.AddNode("ClientFileMoveHeaderMods");
            if (gdsIsApollo)
            {
                clientFileMoveHeaderMods.AddNode("CRSID", "1V");
            }
            else
            {
                clientFileMoveHeaderMods.AddNode("CRSID", "1G");
            }

            // A null or empty pcc is left unchanged and still handed to AddNode. How that comes
            // out depends on the helper.
            if (!string.IsNullOrEmpty(pcc))
            {
                pcc = pcc.ToUpper(CultureInfo.InvariantCulture);
            }
            clientFileMoveHeaderMods.AddNode("PCC", pcc);

            if (!string.IsNullOrEmpty(businessTitle)) 
            {
                businessTitle = businessTitle.ToUpper(CultureInfo.InvariantCulture);
            }
            if (!string.IsNullOrEmpty(personalTitle))
            {
                personalTitle = personalTitle.ToUpper(CultureInfo.InvariantCulture);
            }
            clientFileMoveHeaderMods.AddNode("BusinessTitle", businessTitle);
            // The personal title is written through AddCDataNode, while the business title is
            // written as plain element text.
            clientFileMoveHeaderMods.AddCDataNode("PersonalTitle", personalTitle);
            clientFileMoveHeaderMods.AddNode("MultipleInd", "N");
            clientFileMoveHeaderMods.AddNode("SelectInd", "Y");
            clientFileMoveHeaderMods.AddNode("MergeInd", "Y");
            // Line numbers are written in the order given, each with an empty AppendedData. An
            // empty array gives a header with no line entries, and a null array throws.
            foreach (var num in lineNumbers)
            {
                var moveNode = clientFileMods.AddNode("ClientFileMoveLineMods");
                moveNode.AddNode("LineNum", num.ToString(CultureInfo.InvariantCulture));
                moveNode.AddNode("AppendedData", string.Empty);
            }
            return root;
        }

        #endregion

        #region ClientFileAdd

        /// <summary>
        /// Creates a client file add line request from supplied parameters.
        /// </summary>
        /// <param name="gdsIsApollo">Tells the function what type if reservation system to communicate with. True=Apollo, False=Elsavan.</param>
        /// <param name="pcc">The PCC the Client File belongs to</param>
        /// <param name="businessTitle">The Client File's Business Titled</param>
        /// <param name="personalTitle">The Client File's Personal Title</param>
        /// <param name="lines">The Client File's lines to add</param>
        /// <returns>An XmlNode representation of the add request.</returns>
		internal static XmlDocument CreateClientFileAddLinesRequest(bool gdsIsApollo, string pcc, string businessTitle, 
																	string personalTitle, ClientFileRequestLine[] lines, string transactionVersion)
        {
			// Produces two ClientFileMods blocks in sequence. The first holds display mods with
			// MergeInd Y. The second holds maintenance mods followed by a fixed-data and
			// variable-data pair for each line. Each pair must stay adjacent, because the parser
			// reads a line's text from the node right after its fixed data.
			var sb = new StringBuilder();
			sb.AppendFormat("<ClientFile_{0}>", transactionVersion);
			sb.Append("<ClientFileMods><ClientFileDisplayMods>");
			if (gdsIsApollo)
			{
				sb.Append("<CRSID>1V</CRSID>");
			}
			else
			{
				sb.Append("<CRSID>1G</CRSID>");
			}
            // Unlike CreateClientFileRequest, a null pcc is tolerated here. SecurityElement.Escape
            // returns null for null input, and AppendFormat writes a null argument as an empty
            // string.
            if (!string.IsNullOrEmpty(pcc))
            {
                pcc = pcc.ToUpper(CultureInfo.InvariantCulture).Trim();
            }
			sb.AppendFormat("<PCC>{0}</PCC>", SecurityElement.Escape(pcc));

            // Titles are only upper-cased and trimmed here; no length limit is applied, unlike
            // FormatTitle.
            if (!string.IsNullOrEmpty(businessTitle))
			{
                businessTitle = businessTitle.ToUpper(CultureInfo.InvariantCulture).Trim();
			}
            sb.AppendFormat("<BusinessTitle>{0}</BusinessTitle>", SecurityElement.Escape(businessTitle));

            if (!string.IsNullOrEmpty(personalTitle))
            {
                personalTitle = personalTitle.ToUpper(CultureInfo.InvariantCulture).Trim();
            }
			// The PersonalTitle element is always written, even when empty, so both mods blocks
			// have the same shape.
			sb.AppendFormat("<PersonalTitle><![CDATA[{0}]]></PersonalTitle>", EscapeCData(personalTitle));
            
            // The file type follows the trimmed personal title. For example, a title of three
            // spaces trims to empty and selects B, while any remaining text selects P.
            if (string.IsNullOrEmpty(personalTitle))
            {
                sb.Append("<FileInd>B</FileInd>");
            }
            else
            {
                sb.Append("<FileInd>P</FileInd>");
            }
			sb.Append("<MergeInd>Y</MergeInd>");
			sb.Append("</ClientFileDisplayMods></ClientFileMods>");
			// This second ClientFileMods block reuses the pcc and titles already normalized above,
			// so both blocks carry identical values.
			sb.Append("<ClientFileMods><ClientFileMaintenanceMods>");
			if (gdsIsApollo)
			{
				sb.Append("<CRSID>1V</CRSID>");
			}
			else
			{
				sb.Append("<CRSID>1G</CRSID>");
			}
			sb.AppendFormat("<PCC>{0}</PCC>", SecurityElement.Escape(pcc));
			sb.AppendFormat("<BusinessTitle>{0}</BusinessTitle>", SecurityElement.Escape(businessTitle));
			sb.AppendFormat("<PersonalTitle><![CDATA[{0}]]></PersonalTitle>", EscapeCData(personalTitle));
			
            if (string.IsNullOrEmpty(personalTitle))
            {
                sb.Append("<FileInd>B</FileInd>");
            }
            else
            {
                sb.Append("<FileInd>P</FileInd>");
            }
			sb.Append("</ClientFileMaintenanceMods>");
			// Each line adds one fixed-data block and then its variable-data block, in array
			// order. A null array throws.
			foreach (var line in lines)
			{
				sb.Append("<ClientFileFixedLineData>");
				sb.AppendFormat("<LineNum>{0}</LineNum>", line.LineNumber.ToString(CultureInfo.InvariantCulture));
				// The indicators are escaped individually; a null indicator is written as an empty
				// element.
				sb.AppendFormat("<MoveInd>{0}</MoveInd>", SecurityElement.Escape(line.MoveIndicator));
				sb.AppendFormat("<ClientInd>{0}</ClientInd>", SecurityElement.Escape(line.ClientIndicator));
				sb.AppendFormat("<SecondaryInd>{0}</SecondaryInd>", SecurityElement.Escape(line.SecondaryIndicator));
				sb.AppendFormat("<TertiaryInd>{0}</TertiaryInd>", SecurityElement.Escape(line.TertiaryIndicator));
				// DataType is zero-padded to at least four digits, so 4 becomes 0004 and 12345
				// stays 12345.
				sb.AppendFormat("<DataType>{0}</DataType>", line.DataType.ToString("0000", CultureInfo.InvariantCulture));
				sb.Append("</ClientFileFixedLineData>");
				sb.Append("<ClientFileVariableLineData>");
				// The line text is upper-cased before escaping. A null Text throws here.
				sb.AppendFormat("<Data>{0}</Data>", SecurityElement.Escape(line.Text.ToUpper(CultureInfo.InvariantCulture)));
				sb.Append("</ClientFileVariableLineData>");
			}
			sb.AppendFormat("</ClientFileMods></ClientFile_{0}>", transactionVersion);

			var doc = new XmlDocument { XmlResolver = null };
			doc.LoadXml(sb.ToString());
            return doc;
        }
        #endregion

        #region ClientFileCreate - from parameters

        /// <summary>
        /// Creates a client file create request from supplied parameters.
        /// </summary>
        /// <param name="gdsIsApollo">Tells the function what type if reservation system to communicate with. True=Apollo, False=Elsavan.</param>
        /// <param name="pcc">The PCC the Client File belongs to</param>
        /// <param name="businessTitle">The Client File's Business Titled</param>
        /// <param name="personalTitle">The Client File's Personal Title</param>
        /// <param name="lines">The Client File's lines to add</param>
        /// <returns>An XmlNode representation of the create request.</returns>
        internal static XmlNode CreateClientFileCreateRequest(bool gdsIsApollo, string pcc, string businessTitle, string personalTitle, ClientFileRequestLine[] lines, string transactionVersion)
        {
            // Builds the header with FileInd, the fixed DataInd C and ResponseInd D, a NumLines
            // count, CRSID, PCC and both titles. Fixed-data and variable-data pairs for each line
            // are then added directly under ClientFileMods.
            var root = GeneralHelper.CreateRootNode("ClientFile", transactionVersion);
            var clientFileMods = root.AddNode("ClientFileMods");
            var clientFileMaintenanceMods = clientFileMods.AddNode("ClientFileCreateHeaderMods");
            // The file type is chosen from the untrimmed personal title. Here a title of spaces
            // counts as non-empty and gives P, unlike the add-lines builder.
            if (string.IsNullOrEmpty(personalTitle))
            {
                clientFileMaintenanceMods.AddNode("FileInd", "B");
            }
            else
            {
                clientFileMaintenanceMods.AddNode("FileInd", "P");
            }

            clientFileMaintenanceMods.AddNode("DataInd", "C");
            clientFileMaintenanceMods.AddNode("ResponseInd", "D");
            // The count is padded to three digits, so 7 lines give 007 and 1000 lines give 1000. A
            // null array throws here.
            clientFileMaintenanceMods.AddNode("NumLines", lines.Count().ToString("000", CultureInfo.InvariantCulture));

            if (gdsIsApollo)
            {
                clientFileMaintenanceMods.AddNode("CRSID", "1V");
            }
            else
            {
                clientFileMaintenanceMods.AddNode("CRSID", "1G");
            }
            if (!string.IsNullOrEmpty(pcc))
            {
                pcc = pcc.ToUpper(CultureInfo.InvariantCulture);
            }
            if (!string.IsNullOrEmpty(businessTitle))
            {
                businessTitle = businessTitle.ToUpper(CultureInfo.InvariantCulture);
            }
            if (!string.IsNullOrEmpty(personalTitle))
            {
                personalTitle = personalTitle.ToUpper(CultureInfo.InvariantCulture);
            }
            clientFileMaintenanceMods.AddNode("PCC", pcc);
            clientFileMaintenanceMods.AddNode("BusinessTitle", businessTitle);
            clientFileMaintenanceMods.AddCDataNode("PersonalTitle", personalTitle);
            foreach (var line in lines)
            {
                var fixedLineNode = clientFileMods.AddNode("ClientFileFixedLineData");
                fixedLineNode.AddNode("LineNum", line.LineNumber.ToString(CultureInfo.InvariantCulture));
                fixedLineNode.AddNode("MoveInd", line.MoveIndicator);
                fixedLineNode.AddNode("ClientInd", line.ClientIndicator);
                fixedLineNode.AddNode("SecondaryInd", line.SecondaryIndicator);
                fixedLineNode.AddNode("TertiaryInd", line.TertiaryIndicator);
                fixedLineNode.AddNode("DataType", line.DataType.ToString("0000", CultureInfo.InvariantCulture));
                var variableLineNode = clientFileMods.AddNode("ClientFileVariableLineData");
                // As in the add-lines request, the text is upper-cased and a null Text throws.
                variableLineNode.AddNode("Data", line.Text.ToUpper(CultureInfo.InvariantCulture));
            }
            return root;
        }
        #endregion

        #region ClientFileSearch

        /// <summary>
        /// Creates a client file search request from supplied parameters.
        /// </summary>
        /// <param name="gdsIsApollo">Tells the function what type if reservation system to communicate with. True=Apollo, False=Elsavan.</param>
        /// <param name="pcc">The PCC the Client File belongs to</param>
        /// <param name="businessTitle">The Client File's Business Title</param>
        /// <param name="personalTitle">The Client File's Personal Title</param>
        /// <param name="searchForPersonalFile">If true it looks for personal files</param>
        /// <returns>An XmlNode representation of the search request.</returns>
        internal static XmlNode CreateClientFileSearchRequest(
            bool gdsIsApollo,
            string pcc,
            string businessTitle,
            string personalTitle,
			bool searchForPersonalFile,
			string transactionVersion)
        {
            // Picks the header element and the preference flags from the search mode and the
            // business title. The title is compared against the literal "*" wildcard.
            var root = GeneralHelper.CreateRootNode("ClientFile", transactionVersion);
            var mods = root.AddNode("ClientFileMods");
            string headerName = "ClientFileListMods";
            // When searching business files, businessTitle must not be null, because Equals is
            // called on it. For personal searches the && short-circuits and it is never read here.
            if (!searchForPersonalFile && businessTitle.Equals("*"))
            {
                // We cannot use ClientFileListMods when searching for all business files
                // http://sabrecat.sabre.com/global/sabretxt.nsf/19385c827e849e1e852566c30077a748/57a0c25c016290ec852576dc0046b03b?OpenDocument
                // http://ask.sabre.com/iw_cgi/icatcgi.dll?ts=1386265015&acticon=viewprinted&usergroup=Fare+Volumes+Product&bookid=B26446233594991D852579F10043D91&ref=desearch1&PDoc=75B49B7E59F08C08852571A3000416ED&ver=
                // http://sabrecat.sabre.com/global/sabretxt.nsf/19385c827e849e1e852566c30077a748/bf654471c3cfff8285257f00006e1999?OpenDocument
                headerName = "ClientFileDisplayMods";
            }
			var listMods = mods.AddNode(headerName);
			if (gdsIsApollo)
			{
				listMods.AddNode("CRSID", "1V");
			}
			else
			{
				listMods.AddNode("CRSID", "1G");
			}
			if (!string.IsNullOrEmpty(pcc))
			{
				pcc = pcc.ToUpper(CultureInfo.InvariantCulture);
			}
			if (!string.IsNullOrEmpty(businessTitle))
			{
				businessTitle = businessTitle.ToUpper(CultureInfo.InvariantCulture);
			}
			if (!string.IsNullOrEmpty(personalTitle))
			{
				personalTitle = personalTitle.ToUpper(CultureInfo.InvariantCulture);
			}
			listMods.AddNode("PCC", pcc);
			listMods.AddNode("BusinessTitle", businessTitle);
			listMods.AddCDataNode("PersonalTitle", personalTitle);
            // There are three outcomes. A personal search gets PrefInd P. A business wildcard gets
            // FileInd B and MergeInd N under the display header. Any other business title gets
            // PrefInd B under the list header.
            if (searchForPersonalFile)
			{
				listMods.AddNode("PrefInd", "P");
			}
			else
			{
                // Upper-casing earlier leaves "*" unchanged, so this test agrees with the header
                // choice made above.
                if (businessTitle.Equals("*"))
                {
                    listMods.AddNode("FileInd", "B");
                    listMods.AddNode("MergeInd", "N");
                }
                else
                {
                    listMods.AddNode("PrefInd", "B");
                }
			}
            return root;
        }
        #endregion

        #region ParseClientFileSearchResponse

        /// <summary>
        /// Parses the client file search response into a clientFilesList
        /// </summary>
        /// <param name="response">The xml response for client file search request</param>
        internal static ClientFileListResponse ParseClientFileSearchResponse(XmlNode response)
        {
            // The "//" paths are absolute, so they search the whole document that owns the node,
            // not only its subtree.
            var clientFilesList = new ClientFileListResponse();

            // Double-list business titles are used only when no single-list title exists at all;
            // results from both kinds are never mixed.
            var titleNodes = response.SelectNodes("//ClientFileSingleTitleList/Title");
            if (titleNodes == null || titleNodes.Count == 0)
            {
                // If there are no Single Title Lists, try using the Double Title Lists instead
                titleNodes = response.SelectNodes("//ClientFileDoubleTitleList/BusinessTitle");
            }
            if (titleNodes != null)
            {
                foreach (XmlNode node in titleNodes)
                {
                    clientFilesList.ClientFileNamesList.Add(node.InnerText);
                }
            }

            // Only the first error text is recorded, even if the response contains several.
            var errorNode = response.SelectSingleNode("//ErrText/Text");
            if (errorNode != null)
            {
                clientFilesList.ErrorsList.Add(errorNode.InnerText);
            }
            
            return clientFilesList;
        }
        #endregion

        #region ParseClientFileResponse

        /// <summary>
        /// Turns each type header into a ClientFile with its lines, and also collects search
        /// results and every error text. FileInd M, B and P set the agency, business and personal
        /// file. If two headers share a type, the later one replaces the earlier. A header with
        /// another FileInd keeps its default FileType and is not attached, though its lines are
        /// still parsed.
        /// </summary>
        internal static ClientFileResponse ParseClientFileResponse(XmlNode response)
        {
            var clientFileResponse = new ClientFileResponse();

            var typeHeaderNodes = response.SelectNodes("//ClientFile/ClientFileTypeDisplayHeader");
            if (typeHeaderNodes != null)
            {
                foreach (XmlNode clientFileTypeNode in typeHeaderNodes)
                {
                    var clientFile = new ClientFile();
                    // The agency description and creation date are read for every header, whatever
                    // its type.
                    clientFile.AgencyTitle = clientFileTypeNode.ToString("AgncyDesc");
                    clientFile.CreationDate = clientFileTypeNode.ToDate("CreationDt");
                    string fileInd = clientFileTypeNode.ToString("FileInd");
                    if (fileInd.Equals("M", StringComparison.OrdinalIgnoreCase))
                    {
                        clientFile.FileType = ClientFileType.AgencyFile;
                        clientFileResponse.AgencyFile = clientFile;
                    }
                    else if (fileInd.Equals("B", StringComparison.OrdinalIgnoreCase))
                    {
                        clientFile.FileType = ClientFileType.BusinessFile;
                        clientFileResponse.BusinessFile = clientFile;
                    }
                    else if (fileInd.Equals("P", StringComparison.OrdinalIgnoreCase))
                    {
                        clientFile.FileType = ClientFileType.PersonalFile;
                        clientFileResponse.PersonalFile = clientFile;
                    }
                    // The business title is read only for business and personal files, and the
                    // personal title only for personal files.
                    if (clientFile.FileType == ClientFileType.BusinessFile || clientFile.FileType == ClientFileType.PersonalFile)
                    {
                        clientFile.BusinessTitle = clientFileTypeNode.ToString("BusinessTitle");
                    }
                    if (clientFile.FileType == ClientFileType.PersonalFile)
                    {
                        clientFile.PersonalTitle = clientFileTypeNode.ToString("PersonalTitle");
                    }
                    var prefInd = clientFileTypeNode.ToString("PrefInd");
                    // An empty PrefInd leaves TravelScreenPreferences at its default instead of
                    // overwriting it with an empty string.
                    if (!string.IsNullOrEmpty(prefInd))
                    {
                        clientFile.TravelScreenPreferences = prefInd;
                    }
                    // Lines are taken from the sibling elements that follow this header, not from
                    // its children.
                    ParseClientFileLines(clientFileTypeNode, clientFile);
                }
            }
            var searchResults = ParseSearchResults(response);
            // Search results are wrapped read-only.
            clientFileResponse.SearchResults = searchResults.AsReadOnly();
            
            // Unlike the search parser, every error text under ClientFile is kept, in document
            // order.
            var errorNodes = response.SelectNodes("//ClientFile/ErrText/Text");
            var errors = new List<string>();
            if (errorNodes != null)
            {
                foreach (XmlNode errorNode in errorNodes)
                {
                    errors.Add(errorNode.InnerText);
                }
            }
            clientFileResponse.Errors = errors.AsReadOnly();

            return clientFileResponse;
        }

        /// <summary>
        /// Double-title entries are always treated as personal files carrying both titles, and they
        /// come first in the result. Single-title entries follow, and their Title goes into the
        /// field matching FileInd M, B or P. An entry with any other FileInd is still added, with
        /// its fields left at their defaults.
        /// </summary>
        private static List<ClientFile> ParseSearchResults(XmlNode response)
        {
            var results = new List<ClientFile>();
            var doubleTitleNodes = response.SelectNodes("//ClientFileDoubleTitleList");
            if (doubleTitleNodes != null)
            {
                foreach (XmlNode clientFileNode in doubleTitleNodes)
                {
                    var clientFile = new ClientFile();
                    clientFile.BusinessTitle = clientFileNode.ToString("BusinessTitle");
                    clientFile.PersonalTitle = clientFileNode.ToString("PersonalTitle");
                    clientFile.FileType = ClientFileType.PersonalFile;
                    results.Add(clientFile);                    
                }
            }
            var singleTitleNodes = response.SelectNodes("//ClientFileSingleTitleList");
            if (singleTitleNodes != null)
            {
                foreach (XmlNode clientFileNode in singleTitleNodes)
                {
                    var fileInd = clientFileNode.ToString("FileInd");
                    var clientFile = new ClientFile();
                    if (fileInd.Equals("M", StringComparison.OrdinalIgnoreCase))
                    {
                        clientFile.FileType = ClientFileType.AgencyFile;
                        clientFile.AgencyTitle = clientFileNode.ToString("Title");
                    }
                    else if (fileInd.Equals("B", StringComparison.OrdinalIgnoreCase))
                    {
                        clientFile.FileType = ClientFileType.BusinessFile;
                        clientFile.BusinessTitle = clientFileNode.ToString("Title");
                    }
                    else if (fileInd.Equals("P", StringComparison.OrdinalIgnoreCase))
                    {
                        clientFile.FileType = ClientFileType.PersonalFile;
                        clientFile.PersonalTitle = clientFileNode.ToString("Title");
                    }
                    results.Add(clientFile);
                }
            }

            return results;
        }

        /// <summary>
        /// Reads one fixed-data node into a ClientFileLine and returns it, or returns several lines
        /// when its text is split. MoveInd maps Y, O, N and B to always, optional, never and blank
        /// line. Any other value becomes UnknownOther.
        /// </summary>
        private static IEnumerable<ClientFileLine> ParseClientFileLine(XmlNode staticLineNode, int maxLength = MaxLineLength)
        {
            IList<ClientFileLine> clientFileLineList= new List<ClientFileLine>();
            ClientFileLine cfl = new ClientFileLine();
            cfl.LineNumber = staticLineNode.ToInt("LineNum");
            string moveInd = staticLineNode.ToString("MoveInd");
            if (moveInd.Equals("Y", StringComparison.OrdinalIgnoreCase))
            {
                cfl.MoveIndicator = ClientFileMoveIndicator.AlwaysMove;
            }
            else if (moveInd.Equals("O", StringComparison.OrdinalIgnoreCase))
            {
                cfl.MoveIndicator = ClientFileMoveIndicator.OptionallyMove;
            }
            else if (moveInd.Equals("N", StringComparison.OrdinalIgnoreCase))
            {
                cfl.MoveIndicator = ClientFileMoveIndicator.NeverMove;
            }
            else if (moveInd.Equals("B", StringComparison.OrdinalIgnoreCase))
            {
                cfl.MoveIndicator = ClientFileMoveIndicator.BlankLine;
            }
            else
            {
                cfl.MoveIndicator = ClientFileMoveIndicator.UnknownOther;
            }
            string clientInd = staticLineNode.ToString("ClientInd");
            // A non-empty client indicator is stored with a C prefix, so 1 becomes C1; an empty
            // one leaves the default.
            if (!string.IsNullOrEmpty(clientInd))
            {
                cfl.ClientIndicator = "C" + clientInd; 
            }
            // TertiaryInd, which the request builders send, is not read back here.
            cfl.SecondaryIndicator = staticLineNode.ToString("SecondaryInd");
            cfl.DataType = staticLineNode.ToInt("DataType");
            // The text must be the immediate next sibling, named ClientFileVariableLineData.
            // Otherwise the line is added without text.
            var dataNode = staticLineNode.NextSibling;
            if (dataNode != null && dataNode.Name.Equals("ClientFileVariableLineData", StringComparison.OrdinalIgnoreCase))
            {
                var data = dataNode.SelectSingleNode("Data");
                if (data != null)
                {
                    var dataText = data.InnerText.Trim();
                    if (dataText.IndexOf('\t') >= 0)
                    {
                        // Tabs become middle dots before the split test. Tabbed text therefore
                        // counts as containing · and is never split by length.
                        dataText = dataText.Replace('\t', '·');
                    }

                    // DataType 4 is always split. Other text is split only if it is longer than
                    // maxLength and contains none of ~, · or >. For example, 70 plain characters
                    // give lines of 63 and 7, but 70 characters containing > stay as a single
                    // line.
                    if (cfl.DataType == 4 || (dataText.Length > maxLength &&
                                              dataText.IndexOf("~", StringComparison.InvariantCultureIgnoreCase) < 0 &&
                                              dataText.IndexOf("·", StringComparison.InvariantCultureIgnoreCase) < 0 &&
                                              dataText.IndexOf(">", StringComparison.InvariantCultureIgnoreCase) < 0))
                    {
                        SplitClientFileLine(dataText, maxLength, cfl, clientFileLineList);
                    }
                    else
                    {
                        cfl.Text = dataText;
                        clientFileLineList.Add(cfl);
                    }
                }
                else
                {
                    // A variable-data node without a Data child still yields the line, with no
                    // text.
                    clientFileLineList.Add(cfl);
                }
            }
            else
            {
                clientFileLineList.Add(cfl);
            }

            return clientFileLineList;
        }

        /// <summary>
        /// The first chunk reuses the original line object, so it keeps its number and indicators.
        /// Later chunks are new lines marked with LineNumber int.MinValue and UnknownOther. Empty
        /// data adds nothing, so a DataType 4 line whose trimmed text is empty produces no entry at
        /// all.
        /// </summary>
        private static void SplitClientFileLine(string data, int maxLength, ClientFileLine clientFileLine, IList<ClientFileLine> clientFileLineList)
        {
            if (string.IsNullOrEmpty(data) || clientFileLine == null || clientFileLineList == null)
            {
                return;
            }

            IEnumerable<string> newLinesData = null;
            if (clientFileLine.DataType == 4)
            {
                newLinesData = SplitClientFileDateTypeAddressLineData(data, maxLength);
            }
            else
            {
                newLinesData = SplitClientFileLineData(data, maxLength);
            }

            bool isFirstLine = true;
            foreach (string dataToAdd in newLinesData)
            {
                ClientFileLine cfl;
                if (isFirstLine)
                {
                    cfl = clientFileLine;
                    cfl.Text = dataToAdd;
                }
                else
                {
                    cfl = new ClientFileLine()
                    {
                        Text = dataToAdd,
                        LineNumber = int.MinValue,
                        MoveIndicator = ClientFileMoveIndicator.UnknownOther
                    };
                }
                clientFileLineList.Add(cfl);
                // Once the first chunk has taken the original object, every later chunk gets a new
                // one.
                isFirstLine = false;
            }
        }

        /// <summary>
        /// Splits the text into fixed-width chunks; empty input gives an empty list.
        /// </summary>
        private static IEnumerable<string> SplitClientFileLineData(string data, int maxLength)
        {
            IList<string> result = new List<string>();
            if (!string.IsNullOrEmpty(data))
            {
                result = SplitTextByLenght(data, maxLength);
            }
            return result;
        }

        /// <summary>
        /// Address-type text is split at each @ when one is present, and by fixed width otherwise.
        /// For example, AAA@BBB gives AAA and BBB.
        /// </summary>
        private static IEnumerable<string> SplitClientFileDateTypeAddressLineData(string data, int maxLength)
        {
            const char separator = '@';
            IList<string> result = new List<string>();
            if (!string.IsNullOrEmpty(data))
            {
                if (data.Contains(separator))
                {
                    result = SplitTextBySeparatorCharacter(data, separator, maxLength);
                }
                else
                {
                    result = SplitTextByLenght(data, maxLength);
                }
            }
            return result;
        }

        private static IList<string> SplitTextBySeparatorCharacter(string data, char separator, int maxLength)
        {
            IList<string> result = new List<string>();
            var dataSplited = data.Split(separator);
            if (dataSplited != null && dataSplited.Length > 0)
            {
                foreach (var d in dataSplited)
                {
                    if (d.Length < maxLength)
                    {
                        result.Add(d);
                    }
                    else
                    {
                        IList<string> newData = SplitTextByLenght(d, maxLength);
                        foreach (var nd in newData)
                        {
                            result.Add(nd);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Cuts the text into maxLength-sized pieces and trims each one, so pieces can end up
        /// shorter or empty. maxLength must be greater than zero, or the loop never advances. For
        /// example, 130 characters at 63 give substrings at 0, 63 and 126 of lengths 63, 63 and 4.
        /// </summary>
        private static IList<string> SplitTextByLenght(string data, int maxLength)
        {
            IList<string> result = new List<string>();

            int dataLentgh = data.Length;
            
            for (int i = 0; i < dataLentgh; i = i + maxLength)
            {
                // Math.Min keeps the last substring within the string when the length is not a
                // multiple of maxLength.
                result.Add(data.Substring(i, Math.Min(maxLength, dataLentgh - i)).Trim());
            }

            return result;
        }

        

        private static void ParseClientFileLines(XmlNode headerNode, ClientFile clientFile)
        {
            // Starts from the first matching sibling after the header, with the header element
            // name passed as the second argument. It keeps appending each found node's lines in
            // document order until the helper returns null.
            var sibling = headerNode.SpecificSibling("ClientFileFixedLineData", "ClientFileTypeDisplayHeader");
            while (sibling != null)
            {
                clientFile.LineList.AddRange(ParseClientFileLine(sibling, MaxLineLength));

                sibling = sibling.SpecificSibling("ClientFileFixedLineData", "ClientFileTypeDisplayHeader");
            }
        }

        #endregion

        /// <summary>
        /// A literal "]]&gt;" would end the CDATA section. Replacing it with
        /// "]]]]&gt;&lt;![CDATA[&gt;" closes the section after "]]" and reopens one for "&gt;", so
        /// the parsed text is unchanged. For example, a]]&gt;b becomes a]]]]&gt;&lt;![CDATA[&gt;b.
        /// Null passes through as null.
        /// </summary>
        private static string EscapeCData(string value)
        {
            return value == null ? null : value.Replace("]]>", "]]]]><![CDATA[>");
        }

        /// <summary>
        /// Upper-cases and trims the title, then throws ArgumentException with a resource message
        /// if more than 21 characters remain. The check comes after trimming, so "  ABC  " counts
        /// as 3. A null title throws, which is why callers check for empty first.
        /// </summary>
        private static string FormatTitle(string title)
        {
            title = title.ToUpper(CultureInfo.InvariantCulture).Trim();
            if (title.Length > 21)
            {
                throw new ArgumentException(Properties.Resources.Title_Length_Error_Message);
            }
            return title;
        }
    }
}
