using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml;

namespace Fenvato.GDTools
{
    internal class ClientFileXmlRequest : XmlRequest
    {
        private string transaction;


        /// <summary>
        /// The transaction name becomes the request's root element name, so it must be a valid XML
        /// element name.
        /// </summary>
        public ClientFileXmlRequest(XmlIdentity id, string transactionVersion)
        {
            Identity = id;
            this.transaction = transactionVersion;
        }

        /// <summary>
        /// Get the client file XML for the given PCC, BAR Name, and PAR Name.
        /// BAR Name and PAR Name may be blank.
        /// </summary>
        /// <param name="pcc">Three or four character PCC.</param>
        /// <param name="bar">Business name string (may be empty).</param>
        /// <param name="par">Personal name string (may be empty).</param>
        /// <returns>Client File XML response document.</returns>
        public XmlDocument GetClientFile(string pcc, string bar, string par)
        {
            this.CurrentRequest = "<" + this.transaction +"><ClientFileMods>" + getDisplayModsXml(pcc, bar, par) + "</ClientFileMods></" + this.transaction + ">";
            return this.Execute();
        }

        /// <summary>
        /// Get a list of the BAR or PAR names that exist for the specified
        /// PCC.  If bar is empty, then BAR names are returned; otherwise
        /// PAR names are returned.
        /// </summary>
        /// <param name="pcc">Level 1 PCC to get the client file list for.</param>
        /// <param name="bar">BAR name (if empty, list of BAR names is returned).</param>
        /// <returns>Response XML document (parse the document to pull out the
        /// needed values).</returns>
        public XmlDocument ListClientFiles(string pcc, string bar)
        {
            string preferences = "P";
            // An empty BAR name lists BARs; otherwise it lists the PARs under that BAR.
            if (bar == "")          // we want only BARs listed
                preferences = "B";

            // The PCC is upper-cased and left-padded with spaces to four characters, e.g. "abc"
            // becomes " ABC".
            this.CurrentRequest = "<" + this.transaction + "><ClientFileMods><ClientFileListMods><CRSID>1G</CRSID>" +
                "<PCC>" + escapeXml(pcc.ToUpper().PadLeft(4, ' ')) + "</PCC><BusinessTitle>" + escapeXml(bar.ToUpper()) +
                "</BusinessTitle><PersonalTitle /><PrefInd>" + preferences +
                "</PrefInd></ClientFileListMods></ClientFileMods></" + this.transaction + ">";
            return this.Execute();
        }

        /// <summary>
        /// Move the current client file to the specified PCC, BAR Name, PAR Name.
        /// </summary>
        /// <param name="pcc">Three or four character PCC.</param>
        /// <param name="bar">Business name string (may be empty).</param>
        /// <param name="par">Personal name string (may be empty).</param>
        /// <returns>Client File XML response document.</returns>
        public XmlDocument MoveClientFile(string pcc, string bar, string par)
        {
            this.CurrentRequest = "<" + this.transaction + "><ClientFileMods>" + getMoveModsXml(pcc, bar, par) + "</ClientFileMods></" + this.transaction + ">";
            return this.Execute();
        }

        /// <summary>
        /// Create a client file with the given updates.
        /// </summary>
        /// <param name="pcc">The PCC for the client file.</param>
        /// <param name="bar">Business name string (may be empty).</param>
        /// <param name="par">Personal name string (may be empty).</param>
        /// <param name="cfFormat">The format of the client file (locator, BAR, or PAR).</param>
        /// <param name="updates">List of ClientFileUpdate objects.</param>
        /// <returns>CF.5.0 response Xml document.</returns>
        public XmlDocument CreateClientFile(string pcc, string bar, string par, ClientFileFormat cfFormat,
            List<ClientFileUpdate> updates)
        {

            StringBuilder cmd = new StringBuilder();
            cmd.AppendFormat("<{0}>", this.transaction);
            cmd.Append("<ClientFileMods>");
            cmd.Append(this.getCreateModsXml(pcc, bar, par, cfFormat, updates.Count));
            cmd.Append(this.getLineDataXml(updates));
            cmd.Append("</ClientFileMods>");
            cmd.AppendFormat("</{0}>", this.transaction);
            
            this.CurrentRequest = cmd.ToString();
            return this.Execute();
        }

        /// <summary>
        /// Update a client file with the given updates.
        /// </summary>
        /// <param name="pcc">The PCC for the client file.</param>
        /// <param name="bar">Business name string (may be empty).</param>
        /// <param name="par">Personal name string (may be empty).</param>
        /// <param name="updates">List of ClientFileUpdate objects.</param>
        /// <returns>CF.5.0 response Xml document.</returns>
        public XmlDocument UpdateClientFile(string pcc, string bar, string par,
            List<ClientFileUpdate> updates)
        {

            StringBuilder cmd = new StringBuilder();
            cmd.AppendFormat("<{0}>", this.transaction);

            cmd.Append("<ClientFileMods>");
            cmd.Append(this.getDisplayModsXml(pcc, bar, par));
            cmd.Append("</ClientFileMods>");

            // The request carries a display block followed by a maintenance block, both for the
            // same file.
            cmd.Append("<ClientFileMods>");
            cmd.Append("<ClientFileMaintenanceMods>");
            cmd.Append(this.getClientFileXml(pcc, bar, par));
            cmd.Append("</ClientFileMaintenanceMods>");
            cmd.Append(this.getLineDataXml(updates));
            cmd.Append("</ClientFileMods>");

            cmd.AppendFormat("</{0}>", this.transaction);

            this.CurrentRequest = cmd.ToString();
            return this.Execute();
        }

        /// <summary>
        /// Delete all client files in the specified PCC.
        /// </summary>
        /// <param name="pcc">The PCC for the client file(s).</param>
        /// <param name="bar">Business name string (may be empty).</param>
        /// <returns>CF.5.0 response Xml document.</returns>
        public XmlDocument DeleteClientFiles(string pcc, string bar)
        {
            // With no PAR names the delete marks the file indicator as a BAR.
            return this.DeleteClientFiles(pcc, bar, new List<string>());
        }

        /// <summary>
        /// Delete a client file with the given parameters.
        /// </summary>
        /// <param name="pcc">The PCC for the client file.</param>
        /// <param name="bar">Business name string (may be empty).</param>
        /// <param name="pars">List of Personal Names to delete </param>
        /// <returns>CF.5.0 response Xml document.</returns>
        public XmlDocument DeleteClientFiles(string pcc, string bar, List<string> pars)
        {

            StringBuilder cmd = new StringBuilder();
            cmd.AppendFormat("<{0}>", this.transaction);

            cmd.Append("<ClientFileMods>");
            cmd.Append(this.getDeleteModsXml(pcc, bar, pars));
            cmd.Append("</ClientFileMods>");

            cmd.AppendFormat("</{0}>", this.transaction);

            this.CurrentRequest = cmd.ToString();
            return this.Execute();
        }

        private string getDisplayModsXml(string pcc, string bar, string par)
        {
            string xml = "<ClientFileDisplayMods>" +
                this.getClientFileXml(pcc, bar, par) +
                "<MergeInd>N</MergeInd></ClientFileDisplayMods>";
            return xml;
        }

        private string getCreateModsXml(string pcc, string bar, string par, ClientFileFormat cfFormat, int numLines)
        {
            // The data indicator is the format's enum value converted to a character, and the line
            // count is zero-padded to three digits, e.g. 7 becomes "007".
            string xml = "<ClientFileCreateHeaderMods><DataInd>" + System.Convert.ToChar(cfFormat) +
                "</DataInd><ResponseInd>D</ResponseInd><NumLines>" + numLines.ToString().PadLeft(3, '0') + "</NumLines>" +
                this.getClientFileXml(pcc, bar, par) +
                "</ClientFileCreateHeaderMods>";
            return xml;
        }

        private string getDeleteModsXml(string pcc, string bar, List<string> pars)
        {
            string preferences = "P";
            // With no PAR names the delete targets the BAR itself.
            if (pars.Count == 0)          // we want only BARs deleted
                preferences = "B";

            string xml = "<DeleteHeader><CRSID>1G</CRSID><PCC>" + escapeXml(pcc.ToUpper().PadLeft(4, ' ')) +
                "</PCC><FileInd>" + preferences + "</FileInd><FunctionType>X</FunctionType>" +
                "<BusinessTitle>" + escapeXml(bar.ToUpper()) + "</BusinessTitle><PersonalTitleAry>";
            foreach (string s in pars)
            {
                xml += "<PersonalTitle>" + escapeXml(s.ToUpper()) + "</PersonalTitle>";
            }

            // An empty personal-title element is still sent so that the array is never empty.
            if (pars.Count == 0)
                xml += "<PersonalTitle/>";

            xml += "</PersonalTitleAry></DeleteHeader>";
            return xml;
        }

        private string getMoveModsXml(string pcc, string bar, string par)
        {
            string xml = "<ClientFileMoveHeaderMods><CRSID>1G</CRSID><PCC>" + escapeXml(pcc.ToUpper().PadLeft(4, ' ')) +
                "</PCC><BusinessTitle>" + escapeXml(bar.ToUpper()) + "</BusinessTitle>" +
                "<PersonalTitle>" + escapeXml(par.ToUpper()) + "</PersonalTitle><MultipleInd>Y</MultipleInd>" +
                "<SelectInd>N</SelectInd><MergeInd>N</MergeInd></ClientFileMoveHeaderMods>";
            return xml;
        }

        private string getClientFileXml(string pcc, string bar, string par)
        {
            string preferences = "P";
            if (par == "")          // we want a BAR
                preferences = "B";

            // An empty BAR overrides the PAR check, so an empty BAR always selects the MAR even
            // when a PAR is given.
            if (bar == "")          // we want a MAR
                preferences = "M";

            string xml = "<CRSID>1G</CRSID><PCC>" + escapeXml(pcc.ToUpper().PadLeft(4, ' ')) +
                "</PCC><BusinessTitle>" + escapeXml(bar.ToUpper()) + "</BusinessTitle>" +
                "<PersonalTitle>" + escapeXml(par.ToUpper()) + "</PersonalTitle><FileInd>" +
                preferences + "</FileInd>";
            return xml;
        }

        private static string escapeXml(string value)
        {
            // Escapes &, <, >, quote and apostrophe so that user text cannot break the request
            // XML.
            return SecurityElement.Escape(value);
        }

        private string getLineDataXml(List<ClientFileUpdate> updates)
        {
            // create each line pair ((ClientFileFixedLineData & ClientFileVariableLineData)
            StringBuilder xml = new StringBuilder();
            bool isDeletion;
            string clientID;
            int dt;

            foreach (ClientFileUpdate ls in updates)
            {
                isDeletion = false;
                if (ls.Action == ClientFileUpdateAction.DeleteLine)    // a deleted line
                    isDeletion = true;

                xml.Append("<ClientFileFixedLineData>");
                xml.AppendFormat("<LineNum>{0}</LineNum>", ls.Line.LineNumber);

                if (!isDeletion)
                    xml.AppendFormat("<MoveInd>{0}</MoveInd>", System.Convert.ToChar(ls.Line.MoveIndicator));
                else
                {   // set the move indicator
                    xml.Append("<MoveInd>X</MoveInd>");
                }

                // set the client identifier (if available)
                clientID = "";
                // Zero or negative identifiers are sent as an empty element.
                if (ls.Line.ClientIdentifier > 0)
                    clientID = ls.Line.ClientIdentifier.ToString();
                xml.AppendFormat("<ClientInd>{0}</ClientInd>", clientID);

                // set the secondary indicator
                xml.AppendFormat("<SecondaryInd>{0}</SecondaryInd>", escapeXml(ls.Line.SecondaryIndicator));

                // no tertiary indicator
                xml.Append("<TertiaryInd/>");

                // set the data type
                if (!isDeletion)
                {   dt = (int)ls.Line.DataType;
                    // The data type is sent as four zero-padded digits, e.g. 12 becomes "0012".
                    xml.AppendFormat("<DataType>{0}</DataType>", dt.ToString().PadLeft(4, '0'));
                }
                else
                {   // a deleted line carries a zero data type
                    xml.Append("<DataType><![CDATA[0000]]></DataType>");
                }

                xml.Append("</ClientFileFixedLineData>");

                // Deleted lines and blank lines send no variable-data element, so the fixed and
                // variable nodes are not always paired.
                if (!isDeletion && ls.Line.MoveIndicator != ClientFileLineMoveType.BlankLine)
                {
                    xml.Append("<ClientFileVariableLineData>");
                    xml.AppendFormat("<Data>{0}</Data>", escapeXml(ls.Line.Data));
                    xml.Append("</ClientFileVariableLineData>");
                }

            }

            return xml.ToString();
        }
    }
}
