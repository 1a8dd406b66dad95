/*
 * Converts XML requests into a length-prefixed DIR text message and converts DIR replies back into
 * XML. On the way out, BuildDIRRequestFromXML can first strip empty elements with an inline XSLT.
 * It then serializes the document with the recursive EchoNoMeta, maps the root element name to a
 * four-character message type with MessageType, and puts a fixed header from BuildDIRHeaderComm in
 * front, whose length field is the body length plus 70. On the way back, BuildXmlResponseFromDIR
 * treats the first 70 characters of a reply as header and hands the rest to
 * ProcessReplyString.XMLLdrProcess, which walks '$', '*' and '.' sections with one shared cursor
 * and emits nested tags. Both static entry points return failures as DIR_ERROR strings instead of
 * throwing, and a DIRError object carries parse failures across the recursive reader calls.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace Fenvato.TravelData.Factory.Garrino
{
    /// <summary>
    /// Static helpers with no instance state; the lock object below is the only static field read
    /// outside its own declaration, and only BuildXmlResponseFromDIR uses it.
    /// </summary>
    internal static class DIRHelper
    {

        /// <summary>
        /// Serializes every call to BuildXmlResponseFromDIR; the request builder does not take this
        /// lock.
        /// </summary>
        private static readonly object locker = new object();

        /// <summary>
        /// Identity stylesheet: the first template copies every node and attribute, and the second,
        /// more specific template outputs nothing for elements that have no attributes, no child
        /// elements, no comments or processing instructions, and only whitespace text. Matching
        /// runs against the input tree, so a parent whose only children are empty elements is kept
        /// and comes out empty. strip-space drops whitespace-only text in every element, and the
        /// output omits the XML declaration.
        /// </summary>
        private static readonly string StripEmptyTags_XSL =
            @"<xsl:stylesheet version=""1.0"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">" +
            @"<xsl:output omit-xml-declaration=""yes"" indent=""yes"" />" +
            @"<xsl:strip-space elements=""*""/>" +
            @" <xsl:template match=""node()|@*""> " +
            @" <xsl:copy> " +
            @" <xsl:apply-templates select=""node()|@*""/> " +
            @" </xsl:copy> " +
            @" </xsl:template> " +
            @" <xsl:template match=""*[not(@*|*|comment()|processing-instruction()) and normalize-space()='']""/> </xsl:stylesheet>";

        /// <summary>
        /// Returns the header followed by the echoed body, or a DIR_ERROR string when the root name
        /// has no message type or any step throws, for example on malformed XML. isDIRMQ picks the
        /// communication-type character written into the header: "0" when true, "S" when false.
        /// partition goes unchanged to BuildDIRHeaderComm, where null means the default, and
        /// stripspace turns on the XSLT pass.
        /// </summary>
        public static string BuildDIRRequestFromXML(string DIRXMLRequest, bool isDIRMQ, string partition, bool stripspace)
        {
            string sReturnVal;

            System.Text.StringBuilder sDIRRequest = new System.Text.StringBuilder();

            try
            {
                System.Xml.XmlDocument NewXmlDoc;
                string sEchoString;
                string sMsgLength;
                string sHeaderFiller;
                string sClassNoMeta;
                string sMsgType;
                // The transform works on the raw text before it is loaded and its result replaces
                // DIRXMLRequest, so removed elements never reach the document, the class-name
                // lookup or the echo.
                if (stripspace)
                {
                    using (StringReader xsltReader = new StringReader(StripEmptyTags_XSL))
                    using (StringReader sr = new StringReader(DIRXMLRequest))
                    using (XmlReader xsltXmlReader = XmlReader.Create(xsltReader))
                    using (XmlReader sourceXmlReader = XmlReader.Create(sr))
                    {
                        XslCompiledTransform xsltTransform = new XslCompiledTransform();
                        xsltTransform.Load(xsltXmlReader);
                        // Writing through the transform's own OutputSettings applies the
                        // stylesheet's omit-xml-declaration and indent choices to the result
                        // string.
                        using (StringWriter resultWriter = new StringWriter())
                        using (XmlWriter writer = XmlWriter.Create(resultWriter, xsltTransform.OutputSettings))
                        {
                            xsltTransform.Transform(sourceXmlReader, writer);
                            DIRXMLRequest = resultWriter.ToString();
                        }
                    }
                }

                // XmlDocument keeps its default PreserveWhitespace of false, so whitespace-only
                // text between elements, including indentation added by the transform, is normally
                // not loaded as nodes and is never counted as a child by EchoNoMeta.
                NewXmlDoc = new System.Xml.XmlDocument();
                // Mitigate the XXE Injections vulnerabilities by setting resolver to null
                // This will cause any external DTD's to be ignored and not processed
                NewXmlDoc.XmlResolver = null;

                // Load the XML request from the text string
                NewXmlDoc.LoadXml(DIRXMLRequest);

                // Perform an "Echo" of the XML request
                sEchoString = EchoNoMeta(NewXmlDoc, 0, 0);

                // Compute the message length - plus 70. 
                // Add the header
                sHeaderFiller = "";
                // The 70 is the length BuildDIRHeaderComm produces with a four-character
                // partition, so the field holds the length of the whole message; a 31-character
                // echo gives "101", which the header pads to "00000101".
                sMsgLength = (sEchoString.Length + 70).ToString();
                sHeaderFiller += sMsgLength;

                // Get the Class Name
                sClassNoMeta = GetClassNameNoMeta(NewXmlDoc);
                // MessageType compares the root element name exactly and case-sensitively; a name
                // that is not listed yields the empty string tested next.
                sMsgType = MessageType(sClassNoMeta);
                if (sMsgType.Equals(""))
                {
                    // Class Name in the request cannot be found in the array!
                    sReturnVal = "<DIR_ERROR>Invalid Class LDR Key:" + sClassNoMeta + "</DIR_ERROR>";
                    // Returns before any header is built, so the caller gets only this text, which
                    // names the unmatched root element.
                    return sReturnVal;
                }

                // Build and return the HEADER response back...
                sReturnVal = BuildDIRHeaderComm(sMsgType, isDIRMQ ? "0" : "S", sHeaderFiller, partition);

                // Any DIR_ERROR text coming back from the header step is returned unchanged,
                // without the echo appended.
                if (sReturnVal.Contains("<DIR_ERROR>"))
                {
                    return sReturnVal;
                }

                // Add the Echo'ed string after the HEADER response...
                sReturnVal = sReturnVal + sEchoString;
            }
            catch (Exception ex)
            {
                // Exceptions from the transform, LoadXml, the echo or the header all end here;
                // only the exception message is kept, wrapped in DIR_ERROR.
                sReturnVal = "<DIR_ERROR>Error in DirConversion: " + ex.Message + "</DIR_ERROR>";
                return sReturnVal;
            }

            return sReturnVal;
        }

        /// <summary>
        /// Treats the first 70 characters of the reply as header, converts the body to XML and
        /// returns it. Format errors found by the parser come back as their own detailed DIR_ERROR
        /// text from ParseXMLResponseFromDIRRsp, while any exception that escapes it, including the
        /// one from a null dirResponse, yields the fixed generic DIR_ERROR string.
        /// </summary>
        public static string BuildXmlResponseFromDIR(string dirResponse)
        {
            // Calls are serialized on the static lock, and each call still builds its own
            // ProcessReplyString inside ParseXMLResponseFromDIRRsp.
            lock (locker)
            {
                string result;
                try
                {
                    // TrimEnd('>') removes every trailing '>' character, not just one, before the
                    // length and '$' checks run.
                    result = ParseXMLResponseFromDIRRsp(dirResponse.TrimEnd('>'));
                }
                catch
                {
                    result = "<DIR_ERROR>Error in DIR to XML Conversion</DIR_ERROR>";
                }
                return result;
            }
        }

        /// <summary>
        /// Maps the root element name to the four-character message code written into the header.
        /// Names are tested top to bottom with ordinal string equality; MASK and APCO share a code,
        /// and any other name returns the empty string.
        /// </summary>
        private static string MessageType(string className)
        {
            string messageType = "";

            // Message code derived from the request message - based on Class Name.
            if (className.Equals("PNRA")) messageType = "APN0";
            else if (className.Equals("EMUA")) messageType = "AEM0";
            else if (className.Equals("TESTQ")) messageType = "TEST";
            else if (className.Equals("PRCQ")) messageType = "APC0";
            else if (className.Equals("PWRQ")) messageType = "APP0";
            else if (className.Equals("ASTQ")) messageType = "DAV0";
            else if (className.Equals("FAREQ")) messageType = "DFA0";
            else if (className.Equals("DOCHQ")) messageType = "DDH0";
            else if (className.Equals("RULEQ")) messageType = "DFA1";
            else if (className.Equals("HLQ")) messageType = "DHL0";
            else if (className.Equals("PNRQ")) messageType = "DPN0";
            else if (className.Equals("AAAQ")) messageType = "DPN1";
            else if (className.Equals("PWSQ")) messageType = "DPS0";
            else if (className.Equals("VAQ")) messageType = "DVE0";
            else if (className.Equals("VRDQ")) messageType = "DVE1";
            else if (className.Equals("SEATQ")) messageType = "DSA0";
            else if (className.Equals("SEATSQ")) messageType = "DSA1";
            else if (className.Equals("STATQ")) messageType = "DST0";
            else if (className.Equals("SEATA")) messageType = "ASA0";
            else if (className.Equals("SEAT")) messageType = "ISA0";
            else if (className.Equals("EDI")) messageType = "IUM0";
            else if (className.Equals("ITINQ")) messageType = "DTK0";
            else if (className.Equals("EDIQ")) messageType = "DUM0";
            else if (className.Equals("INVQ")) messageType = "DIN0";
            else if (className.Equals("SKEDUP")) messageType = "ISC0";
            else if (className.Equals("DLAQ")) messageType = "DDA0";
            else if (className.Equals("DAQ")) messageType = "DAP0";
            else if (className.Equals("CCQ")) messageType = "ACR0";
            else if (className.Equals("PNR")) messageType = "IPN0";
            else if (className.Equals("RDPQ")) messageType = "ARP0";
            else if (className.Equals("TZQ")) messageType = "TZQ0";
            else if (className.Equals("CURQ")) messageType = "DCU0";
            else if (className.Equals("PTQ")) messageType = "DPT0";
            else if (className.Equals("PQQ")) messageType = "DPQ0";
            else if (className.Equals("WGPQ")) messageType = "DGP0";
            else if (className.Equals("FLTQ")) messageType = "DVD0";
            else if (className.Equals("TKTA")) messageType = "ATK0";
            else if (className.Equals("FIQ")) messageType = "DFI0";
            else if (className.Equals("CALQ")) messageType = "DCA0";
            else if (className.Equals("DRRQ")) messageType = "DRV0";
            else if (className.Equals("CLQ")) messageType = "DCL0";
            else if (className.Equals("ERQ")) messageType = "DER0";
            else if (className.Equals("MASK")) messageType = "AMS0";
            else if (className.Equals("APCO")) messageType = "AMS0";
            else if (className.Equals("BBQ")) messageType = "DBB0";
            else if (className.Equals("EMDQ")) messageType = "DEI0";

            // An empty result is the not-found signal that BuildDIRRequestFromXML checks.
            return messageType;
        }

        // This function does an "Echo" of the passed in XML request
        private static string EchoNoMeta(XmlNode node, int XMLDocType, int level)
        {
            // Recursively turns a node into DIR text. The root element becomes a class section,
            // any element below it with child elements becomes an array or structure section, and
            // any element without child elements becomes a data item. Each contributes, in this
            // order, its section prefix, its entry count, its name, a digit giving the width of
            // the length, the length of its child text, and then that child text. The document
            // node passes its children's output through unchanged.
            string sEchoString = "";
            int numChilds = 0;
            // ShouldAddLength writes width and length of the child text; AddNodeNameAndLength
            // writes the name; ShouldAddNumberOfEntries writes the entry count and closes the
            // child text with '0'; ShouldAddLevel writes the root-only class prefix; sArrayLevel
            // holds the '*' or '.' marker of a nested container.
            bool ShouldAddLength = false;
            bool AddNodeNameAndLength = false;
            bool ShouldAddNumberOfEntries = false;
            // isContainsMetaData is false on every path, so every child that has content is
            // counted below, and with XMLDocType 1 all text children would be skipped.
            bool isContainsMetaData = false;
            bool isContainsData = false;
            bool ShouldAddLevel = false;
            string sArrayLevel = "";
            XmlNodeType nodeType = node.NodeType;
            switch (nodeType)
            {
                // The document node writes nothing of its own; its children are visited at level
                // 1, and declaration or comment nodes among them echo as empty strings because
                // they have no case and no children.
                case XmlNodeType.Document:
                    break;

                case XmlNodeType.DocumentType:
                    // Ignore DOCTYPE
                    return sEchoString;

                case XmlNodeType.Element:
                    // Level 1 is the root element, since the document is level 0; it is written as
                    // the class section with the '$' prefix, an entry count, its name and its
                    // length.
                    if (level == 1)
                    {
                        ShouldAddNumberOfEntries = true;
                        ShouldAddLevel = true;
                        AddNodeNameAndLength = true;
                        ShouldAddLength = true;
                    }
                    else
                    {
                        // Below the root, an element with at least one child element becomes a
                        // container. Its marker is '*' when it has more than one child node of any
                        // kind and '.' when it has exactly one, so a container with a single child
                        // is written as '.'.
                        bool itHasNestedElement = false;
                        for (XmlNode childNode = node.FirstChild; childNode != null;
                            childNode = childNode.NextSibling)
                        {
                            if (childNode.NodeType == XmlNodeType.Element)
                            {
                                if (level != 0)
                                {
                                    AddNodeNameAndLength = true;
                                    ShouldAddLength = true;
                                    ShouldAddNumberOfEntries = true;
                                    // childNode.ParentNode is the node being echoed, so this count
                                    // covers that node's own children.
                                    XmlNode parentNode = childNode.ParentNode;
                                    XmlNodeList childNodes = parentNode.ChildNodes;
                                    if (childNodes.Count > 1)
                                    {
                                        // This is an "Array" of multiple occurrences of the same element
                                        sArrayLevel = "*";
                                    }
                                    else
                                    {
                                        // this is a "Structure" because there exists a single occurrence
                                        sArrayLevel = ".";
                                    }
                                }
                                itHasNestedElement = true;
                                break;
                            }
                        }

                        // Containers skip the leaf handling below and go straight to the child
                        // loop.
                        if (itHasNestedElement) break;

                        // Continuing this else to add the leaf node data to the "Echo" string
                        for (XmlNode childNode = node.FirstChild; childNode != null;
                            childNode = childNode.NextSibling)
                        {
                            if (childNode.NodeType == XmlNodeType.Text)
                            {
                                AddNodeNameAndLength = true;
                                ShouldAddLength = true;
                                isContainsData = true;
                                break;
                            }
                        }
                        // Both branches set the same flags, so every leaf element, whether empty
                        // or holding text, is written as name, length and text. An empty <AB/>
                        // echoes as "2AB10": the name with its length 2, then width 1 and length
                        // 0.
                        if (node.FirstChild == null)
                        {
                            // This is to handle empty tags that are allowed - because of other
                            // rules in the middle of the request contents
                            AddNodeNameAndLength = true;
                            ShouldAddLength = true;
                            isContainsData = true;
                            isContainsMetaData = false;
                        }
                        else
                        {
                            AddNodeNameAndLength = true;
                            ShouldAddLength = true;
                            isContainsData = true;
                        }
                    }
                    break;

                // Entity and entity-reference nodes write an nN/nV description from LnCommon and
                // then still fall through to echo their children.
                case XmlNodeType.Entity:
                    sEchoString = "ENT:" + LnCommon(node);
                    break;

                case XmlNodeType.EntityReference:
                    sEchoString = "ENT_REF:" + LnCommon(node);
                    break;

                // Text returns its value as it is, with no length of its own; the enclosing
                // element's length field covers it.
                case XmlNodeType.Text:
                    sEchoString = node.Value;
                    return sEchoString;
            }

            // Default case is to let it fall through...
            int numOfSFLTandA = 0;
            // Collects the echo of every visited child in document order; its length, including
            // any '0' terminator added later, becomes this node's length field.
            String subEchorStr = "";
            //Increase the level by 1 for a child node
            level = level + 1;

            // This outer loop is for children nodes
            for (XmlNode childNode = node.FirstChild; childNode != null;
                childNode = childNode.NextSibling)
            {
                // XMLDocType is 0 on every call from BuildDIRRequestFromXML, so text children of
                // the root and of containers are skipped and stray text beside child elements is
                // not echoed; leaves set isContainsData and keep their text.
                if (XMLDocType == 0)
                { //Document type = Regular message
                    if (!isContainsData && childNode.NodeType == XmlNodeType.Text)
                    {
                        //Ignore the child if it contains merely data
                        continue;
                    }
                }
                else if (XMLDocType == 1)
                { //Document type = Shell XML based rule
                    if (!isContainsMetaData && childNode.NodeType == XmlNodeType.Text)
                    {
                        //Ignore the child if it contains meta-data
                        continue;
                    }
                }

                if (childNode.Name.Equals("SFLTA"))
                {
                    numOfSFLTandA++; //To handle PNRA & SSR issue
                }

                // Children are echoed one level deeper, and the child's string is appended whether
                // or not the child is counted in numChilds below.
                subEchorStr = subEchorStr + EchoNoMeta(childNode, XMLDocType, level);

                // A child with at least one child node, such as a leaf with text or a container,
                // counts as one entry.
                if (childNode.FirstChild != null)
                {
                    if (!isContainsMetaData)
                    {
                        numChilds++;
                    }
                }
                else
                {
                    // Childless children, which include empty elements and text nodes, are counted
                    // only in the listed cases: ARNK anywhere, and certain empty element names
                    // under certain parents at fixed depths below a PNRA, ERQ, B10A or B12A
                    // ancestor. XmlElement.Value is always null, so the Value == null tests decide
                    // on names alone. An empty element outside these cases is still echoed but
                    // left out of its parent's entry count.
                    if (childNode.Name.Equals("ARNK"))
                    {
                        numChilds++;
                    }
                    else if ((childNode.Name.Equals("CA") || childNode.Name.Equals("CM")
                        || childNode.Name.Equals("CP") || childNode.Name.Equals("EP")
                        || childNode.Name.Equals("ER") || childNode.Name.Equals("DP")
                        || childNode.Name.Equals("CID") || childNode.Name.Equals("IT")
                        || childNode.Name.Equals("CF"))
                        && childNode.ParentNode != null
                        && (childNode.ParentNode.Name.Equals("XSX") || childNode.ParentNode.Name.Equals("XSC")
                        || childNode.ParentNode.Name.Equals("B13") || childNode.ParentNode.Name.Equals("N")
                        || childNode.ParentNode.Name.Equals("P") || childNode.ParentNode.Name.Equals("B10C")
                        || childNode.ParentNode.Name.Equals("B12C"))
                        && (childNode.ParentNode.ParentNode.Name.Equals("PNRA")
                            || childNode.ParentNode.ParentNode.ParentNode.Name.Equals("PNRA")
                            || childNode.ParentNode.ParentNode.ParentNode.ParentNode.Name.Equals("PNRA")
                            || childNode.ParentNode.ParentNode.ParentNode.ParentNode.ParentNode.Name.Equals("PNRA"))
                    )
                    {
                        numChilds++;
                    }
                    else if (childNode.Name.Equals("N") && childNode.Value == null
                        && childNode.ParentNode.Name.Equals("FF")
                        && childNode.ParentNode.ParentNode.Name.Equals("MTM")
                        && childNode.ParentNode.ParentNode.ParentNode.ParentNode.ParentNode.Name.Equals("PNRA")
                        )
                    {
                        numChilds++; //Include the N tag even if it is empty, if the Parent is MTM
                    }
                    else if ((childNode.Name.Equals("FOPX") || childNode.Name.Equals("FOPP"))
                        && childNode.Value == null
                        && childNode.ParentNode.Name.Equals("FOP")
                        && childNode.ParentNode.ParentNode.Name.Equals("PNRA")
                    )
                    {
                        numChilds++; //Include the FOPX/FOPP tag even if it is empty, if the Parent is FOP
                    }
                    else if ((childNode.Name.Equals("ITM") && childNode.Value == null
                        && childNode.ParentNode.Name.Equals("ITMA")
                        && childNode.ParentNode.ParentNode.ParentNode.ParentNode.Name.Equals("PNRA"))
                    ) numChilds++; //Include the ITM tag even if it is empty, in PNR

                    else if ((childNode.Name.Equals("F") && childNode.Value == null
                        && childNode.ParentNode.Name.Equals("ETS")
                        && childNode.ParentNode.ParentNode.Name.Equals("ETRA")
                        && childNode.ParentNode.ParentNode.ParentNode.Name.Equals("ERQ"))
                    ) numChilds++; //Include F tag / FormOfID, if it is empty

                    else if ((childNode.Name.Equals("R") || childNode.Name.Equals("SQ"))
                        && childNode.Value == null && (childNode.ParentNode.Name.Equals("GNS")
                        || childNode.ParentNode.Name.Equals("SQA"))
                        && ((childNode.ParentNode.ParentNode.ParentNode.ParentNode.Name.Equals("PNRA")
                        || childNode.ParentNode.ParentNode.ParentNode.ParentNode.ParentNode.Name.Equals("PNRA")
                        || childNode.ParentNode.ParentNode.ParentNode.ParentNode.ParentNode.ParentNode.Name.Equals("PNRA")))
                    ) numChilds++; //Include GNS.R, if it is empty

                    else if ((childNode.Name.Equals("G") || childNode.Name.Equals("SI")
                        || childNode.Name.Equals("EX") || childNode.Name.Equals("CD")
                        || childNode.Name.Equals("FG") || childNode.Name.Equals("FT")
                        ) && childNode.Value == null
                        && (childNode.ParentNode.Name.Equals("B10") || childNode.ParentNode.Name.Equals("B10C"))
                        && childNode.ParentNode.ParentNode.Name.Equals("B10A")
                        ) numChilds++;

                    else if ((childNode.Name.Equals("G") || childNode.Name.Equals("DE")
                        || childNode.Name.Equals("CO") || childNode.Name.Equals("SI")
                        || childNode.Name.Equals("DO") || childNode.Name.Equals("BR")
                        || childNode.Name.Equals("CD") || childNode.Name.Equals("ID")
                        || childNode.Name.Equals("FT")) && childNode.Value == null
                        && (childNode.ParentNode.Name.Equals("B12") || childNode.ParentNode.Name.Equals("B12C"))
                        && childNode.ParentNode.ParentNode.Name.Equals("B12A")
                        ) numChilds++;
                }
            }

            // Process current level

            // Echo the level, if requested
            string parts = "";
            // The root gets '$' and twelve fixed characters; classProcessing reads them back as an
            // eight-character return code, a three-character version and the digit 3, which is the
            // width of the entry count that follows.
            if (ShouldAddLevel) sEchoString = sEchoString + "$000000000003";
            // Containers then get their '*' or '.' marker.
            if (!sArrayLevel.Equals("")) sEchoString = sEchoString + sArrayLevel;

            // The entry count is zero-padded to three digits. Containers put its width, '3', in
            // front, while the root leaves the width out because the last of its twelve fixed
            // characters already holds it; five entries give "3005" in a container and "005" at
            // the root. The padding branches cover counts below 1000.
            if (ShouldAddNumberOfEntries)
            {
                // Number of lengths of the entries contained!
                parts = "";
                parts = parts + numChilds.ToString();

                if (!sArrayLevel.Equals(""))
                {
                    if (numChilds < 10)
                    {
                        string s = "00" + parts;
                        sEchoString = sEchoString + s.Length.ToString() + s;
                    }
                    else if (numChilds < 100)
                    {
                        string s = "0" + parts;
                        sEchoString = sEchoString + s.Length.ToString() + s;
                    }

                    else if (numChilds < 1000)
                    {
                        string s = parts;
                        sEchoString = sEchoString + s.Length.ToString() + s;
                    }
                }
                else if (ShouldAddLevel)
                {
                    if (numChilds < 10)
                    {
                        string s = "00" + parts;
                        sEchoString = sEchoString + s;
                    }
                    else if (numChilds < 100)
                    {
                        string s = "0" + parts;
                        sEchoString = sEchoString + s;
                    }
                    else if (numChilds < 1000)
                    {
                        string s = parts;
                        sEchoString = sEchoString + s;
                    }
                }
                else
                {
                    sEchoString = sEchoString + parts.Length.ToString() + parts;
                }
            }

            // A name longer than one character is prefixed by its length, so "PNRQ" becomes
            // "4PNRQ". A one-character name is written bare, and the reader recognizes it because
            // a key that does not start with a digit is taken to be one character long.
            if (AddNodeNameAndLength)
            {
                if (node.Name.Equals("SFLTA"))
                {
                    numOfSFLTandA++;
                }

                // Add the node name...
                if (node.Name.Length > 1) sEchoString = sEchoString + node.Name.Length.ToString() + node.Name;
                else sEchoString = sEchoString + node.Name;
            }
            // The root and containers close their child text with '0', which XMLLdrProcess expects
            // as the end-of-section mark; it is added before the length is taken, so the length
            // includes it.
            if (ShouldAddNumberOfEntries) subEchorStr = subEchorStr + "0";

            // The length is written as its digit count followed by its digits: child text of 8
            // characters gives "18", and child text of 15 gives "215".
            if (ShouldAddLength)
            {
                // Number of lengths of the entries contained!
                parts = "";
                parts = parts + subEchorStr.Length.ToString();
                sEchoString = sEchoString + parts.Length.ToString() + parts;
            }

            // Finish adding the sub-string
            sEchoString = sEchoString + subEchorStr;

            // For <PNRQ><AB>xy</AB></PNRQ>, the leaf gives "2AB12xy" and the root gives
            // "$000000000003" + "001" + "4PNRQ" + "18" + "2AB12xy0", 31 characters in all.
            return sEchoString;
        }

        /// <summary>
        /// Builds the description used for entity nodes: the name in quotes, then the value in
        /// quotes. A null value leaves out nV entirely.
        /// </summary>
        private static string LnCommon(XmlNode node)
        {
            string cstr = " nN=\"" + node.Name + "\"";

            string value = node.Value;
            if (value != null)
            {
                cstr = cstr + " nV=";
                // A whitespace-only value, including an empty one, is written as [WS] instead of
                // being quoted.
                if (value.Trim().Equals("")) cstr = cstr + "[WS]";
                else cstr = cstr + "\"" + node.Value + "\"";
            }
            return cstr;
        }

        // To use without Meta-Data - This function gets the name of the first element (class) in the passed XML "DOC"
        private static string GetClassNameNoMeta(XmlNode node)
        {
            // Depth-first search that returns the name of the first element met in document order;
            // for a loaded document this is normally the root. The loop stops at the first
            // non-empty name and returns "" if no element is found.
            string seleName = "";

            XmlNodeType nodeType = node.NodeType;
            switch (nodeType)
            {
                case XmlNodeType.Element:
                    seleName = node.Name;
                    return seleName;
                default:
                    // Traverse through each node and if its an Element object it will return the name - else ""
                    for (XmlNode childNode = node.FirstChild; childNode != null;
                        childNode = childNode.NextSibling)
                    {
                        seleName = GetClassNameNoMeta(childNode);

                        if (!seleName.Equals("")) break;
                    }
                    break;
            }

            return seleName;
        }

        /// <summary>
        /// Builds the fixed-layout header that goes before the echo: 'DIR1', the message type, the
        /// length padded to eight digits, the partition and technical fields, the
        /// communication-type character, the rule and policy ids, a UTC timestamp and a final '0'.
        /// With four-character partitions the result is exactly 70 characters, the amount
        /// BuildDIRRequestFromXML adds to the length and the offset at which
        /// ParseXMLResponseFromDIRRsp expects a reply's body to start.
        /// </summary>
        private static string BuildDIRHeaderComm(string msgType, string commType, string msgLength, string partition)
        {

            // Outbound partition! No "literals"!!!
            string sOutPartition = "1P1P";
            // A null partition keeps these defaults, while a non-null one replaces both; any
            // length other than four moves the header away from 70 characters.
            string sInPartition = "1P1P";

            if (partition != null)
            {
                // Load the partition that was read from the configuration file
                sOutPartition = partition;
                sInPartition = partition;
            }

            // Technical header required
            string sOutterTechHeader1 = "000";
            string sInnerTechHeader1 = "QL";
            string sInnerTechHeader2 = "000000";	//No ruleset
            string sChangeNeedMap = "01";
            string sChangeNeedPlcy = "01";
            string sChangeNeedMapProv = "01";
            string sChangeNeedPlcyProv = "01";
            string sOverRideBu = "S";
            string sRulesetId = "00000";
            string sPolicyId = "00000000";
            string sRspTimeout = "0";
            string sTmpString;

            // commType overwrites the initial 'S', so the '0' or 'S' chosen by
            // BuildDIRRequestFromXML is what gets written.
            sOverRideBu = commType;
            int sLen = msgLength.Length;

            // Add a modification remark...
            DateTime dateTime = DateTime.Now;
            // Converted to UTC before formatting, so the stamp does not depend on the server's
            // time zone; month, day, hour and minute give eight characters.
            dateTime = dateTime.ToUniversalTime();
            string modRemarkTimeStamp = dateTime.ToString("MMddHHmm");

            // Left-pads with zeros to eight characters, turning "101" into "00000101"; a length
            // string already eight or more characters long is left unchanged.
            for (; sLen < 8; sLen++)
            {
                msgLength = "0" + msgLength;
            }

            // Prepare and return the header...
            sTmpString = "";

            // Field order fixes the offsets: the message type is at characters 4 to 7 and the
            // length at 8 to 15, where headerSectionProcessing reads it.
            sTmpString = "DIR1" +
                msgType + msgLength + "001" +
                sOutPartition + sOutterTechHeader1 +
                sInPartition + sInnerTechHeader1 +
                sInnerTechHeader2 + sChangeNeedMap + sChangeNeedPlcy +
                sChangeNeedMapProv + sChangeNeedPlcyProv +
                sOverRideBu +
                "0" +
                sRulesetId + sPolicyId + modRemarkTimeStamp + sRspTimeout;

            return sTmpString;
        }

        /***** Response parsing to convert the DIR message into XML *****/
        private static string ParseXMLResponseFromDIRRsp(string replyMsg)
        {
            // Splits a reply into header and body and parses the body with a fresh
            // ProcessReplyString, so both of its cursors start at 0. Because noMeta is true, the
            // XML comes back without type attributes. Any error recorded in errorObj replaces the
            // output with a DIR_ERROR string that also carries the whole reply.
            string DIRstring = String.Empty;

            ProcessReplyString sDIR = new ProcessReplyString();
            string outputStr = string.Empty;
            bool noMeta = true;
            string headerMsg = string.Empty;
            DIRError errorObj = new DIRError();


            try
            {
                // A body is accepted only if the reply is longer than 72 characters and character
                // 70, the first one after the header, is '$', the class marker that a request root
                // also starts with.
                if (replyMsg.Length > 72 && replyMsg.Substring(70).StartsWith("$"))
                {
                    headerMsg = replyMsg.Substring(0, 70);
                    DIRstring = replyMsg.Substring(70);

                    // One call reads the top-level section from index 0 of the body; anything
                    // after that section's closing '0' is not read.
                    outputStr = sDIR.XMLLdrProcess(DIRstring, "", noMeta, errorObj);
                }
                else
                {
                    // errorObj is set as well, so the check after the try replaces this output
                    // with the "DIR FORMAT Error:" form.
                    outputStr = "";
                    errorObj.code = "1";
                    errorObj.text = "Invalid DIR response string: \"" + replyMsg + "\"";
                    outputStr = "<DIR_ERROR>" + errorObj.text + "</DIR_ERROR>";
                }
            }
            catch (Exception e)
            {
                // This catches, among other things, Substring running past the end of a truncated
                // body inside the section readers.
                outputStr = "<DIR_ERROR> DIR FORMAT Error " + e.Message + "DIR:  " + replyMsg + "</DIR_ERROR>";
            }

            // errorObj.code must stay numeric: "0" means success and the readers only ever set
            // "1". realErrorText, which is set on end-of-section mismatches and names the section
            // path, takes precedence over text.
            if (int.Parse(errorObj.code) > 0)
            {
                if (!errorObj.realErrorText.Equals(""))
                {
                    outputStr = ("<DIR_ERROR> DIR FORMAT Error: " + errorObj.realErrorText + " " + replyMsg + "</DIR_ERROR>");
                }
                else if (!errorObj.text.Equals(""))
                {
                    outputStr = ("<DIR_ERROR> DIR FORMAT Error: " + errorObj.text + " " + replyMsg + "</DIR_ERROR>");
                }
            }
            return outputStr;
        }

        /// <summary>
        /// Stateful recursive reader for a DIR body. A section starts with '$' (class), '*' (array)
        /// or '.' (structure); anything else is a data item whose first character already belongs
        /// to its key. giReplyStringIndex is shared by all recursive XMLLdrProcess calls and is
        /// never reset, so an instance reads one body.
        /// </summary>
        public class ProcessReplyString
        {

            private const string csCLASS = "$";

            private const string csARRAY = "*";

            private const string csSTRUCT = ".";

            /// <summary>
            /// Position of the next unread character in the body; each reader call moves it past
            /// what it consumed, so sibling calls carry on where the previous one stopped.
            /// </summary>
            private int giReplyStringIndex;

            /// <summary>
            /// Look-ahead cursor for isArrayNode. It is set to giReplyStringIndex each time an
            /// array is met, so the scan leaves the main cursor where it was.
            /// </summary>
            private int giTempStringIndex;

            public ProcessReplyString()
            {
            }

            /// <summary>
            /// Returns the single character at the position; a position at or past the end throws.
            /// </summary>
            public string getSectionType(string inputData, int inputDataPosition)
            {
                string sectionType = string.Empty;
                sectionType = inputData.Substring(inputDataPosition, 1);
                return sectionType;
            }

            /// <summary>
            /// Reads the character that should close a section. Past the end it reports "0", so a
            /// body that ends exactly where a terminator is due still closes.
            /// </summary>
            public string getEndOfSection(string inputData, int inputDataPosition)
            {
                string sectionEnd = string.Empty;

                if (inputData.Length >= inputDataPosition + 1)
                    sectionEnd = inputData.Substring(inputDataPosition, 1);
                else
                    sectionEnd = "0";

                return sectionEnd;
            }

            /// <summary>
            /// Does no bounds check: a count that runs past the end throws
            /// ArgumentOutOfRangeException, which the catch in ParseXMLResponseFromDIRRsp turns
            /// into a DIR_ERROR string.
            /// </summary>
            public string readSection(string sectionData, int sectionDataPosition, int numCharsToGet)
            {
                string retStr = sectionData.Substring(sectionDataPosition, numCharsToGet);
                return retStr;

            }

            /// <summary>
            /// Reads a data item: the key, a one-digit width, the data length in that many digits,
            /// then the data. For "2AB12xy" at position 0 it reads key length 2, key "AB", width 1,
            /// length 2 and data "xy", and the next position is 7.
            /// </summary>
            private dataObject dataProcessing(string sectionData, int inputDataPosition)
            {
                int tempDataPosition = inputDataPosition;
                int numCharsToGet = 0;
                dataObject dataOutput = new dataObject();

                numCharsToGet = 1;
                try
                {
                    // A leading digit gives the key length; otherwise the key is that single
                    // character, which matches how EchoNoMeta writes one-character names.
                    if (Char.IsDigit(sectionData[tempDataPosition]))
                    {
                        dataOutput.lengthOfKey = int.Parse(readSection(sectionData, tempDataPosition, numCharsToGet));
                        tempDataPosition = tempDataPosition + numCharsToGet;
                    }
                    else
                    {
                        dataOutput.lengthOfKey = 1;
                    }
                }
                catch (Exception)
                {
                    // A non-numeric field returns at once with resultCode "1", and the fields not
                    // yet read keep their defaults.
                    dataOutput.resultCode = "1";
                    dataOutput.resultText = "non-numeric at: " + tempDataPosition + sectionData.Substring(tempDataPosition, 20);
                    return dataOutput;
                }

                numCharsToGet = dataOutput.lengthOfKey;
                dataOutput.key = readSection(sectionData, tempDataPosition, numCharsToGet);
                tempDataPosition = tempDataPosition + numCharsToGet;

                numCharsToGet = 1;
                try
                {
                    dataOutput.lengthOfDataLength = int.Parse(readSection(sectionData, tempDataPosition, numCharsToGet));
                }
                catch (Exception)
                {
                    dataOutput.resultCode = "1";
                    dataOutput.resultText = "non-numeric at: " + tempDataPosition + sectionData.Substring(tempDataPosition, 20);
                    return dataOutput;
                }
                tempDataPosition = tempDataPosition + numCharsToGet;

                numCharsToGet = dataOutput.lengthOfDataLength;
                try
                {
                    dataOutput.dataLength = int.Parse(readSection(sectionData, tempDataPosition, numCharsToGet));
                }
                catch (Exception)
                {
                    dataOutput.resultCode = "1";
                    dataOutput.resultText = "non-numeric at: " + tempDataPosition + sectionData.Substring(tempDataPosition, 20);
                    return dataOutput;
                }
                tempDataPosition = tempDataPosition + numCharsToGet;

                numCharsToGet = dataOutput.dataLength;
                dataOutput.data = readSection(sectionData, tempDataPosition, numCharsToGet);
                tempDataPosition = tempDataPosition + numCharsToGet;

                // Data items have no terminator, so this position is where the next sibling or the
                // parent's closing '0' begins.
                dataOutput.startOfDataPosition = tempDataPosition;

                return dataOutput;
            }

            /// <summary>
            /// Holds the dotted paths of the first two entries found directly inside an array
            /// during the look-ahead; it has room for exactly two, and numberOfLdrs counts how many
            /// are filled.
            /// </summary>
            private class isArrayObject
            {
                public isArrayObject()
                {
                    ldrs = new string[2];
                    numberOfLdrs = 0;
                }
                public string[] ldrs { get; set; }

                public int numberOfLdrs { get; set; }
            }

            /// <summary>
            /// Result of dataProcessing. startOfDataPosition is the position just after the data,
            /// and resultCode "0" means every field was read.
            /// </summary>
            public class dataObject
            {
                public dataObject()
                {
                    key = string.Empty;
                    data = string.Empty;
                    resultCode = "0";
                    resultText = "";
                }
                public int lengthOfKey { get; set; }
                public string key { get; set; }

                public int lengthOfDataLength { get; set; }

                public int dataLength { get; set; }
                public int startOfDataPosition { get; set; }
                public int endOfDataPosition { get; set; }

                public string data { get; set; }

                public string resultCode { get; set; }
                public string resultText { get; set; }
            }

            /// <summary>
            /// Reads an array or structure header: the marker, a one-digit width, the entry count
            /// in that many digits, the key, a one-digit width and the length of the contents. For
            /// "*30022AB15" it reads count 2, key "AB" and length 5; startOfDataPosition is 10, at
            /// the first entry, and endOfDataPosition is 15.
            /// </summary>
            private nodeObject nodeProcessing(string sectionData, int inputDataPosition)
            {
                int tempDataPosition = inputDataPosition;
                int numCharsToGet = 0;
                string tempStr = string.Empty;
                nodeObject nodeOutput = new nodeObject();


                numCharsToGet = 1;
                nodeOutput.nodeIdentifier = readSection(sectionData, tempDataPosition, numCharsToGet);
                tempDataPosition = tempDataPosition + 1;

                numCharsToGet = 1;
                tempStr = readSection(sectionData, tempDataPosition, numCharsToGet);
                try
                {
                    nodeOutput.lengthOfPartsCount = int.Parse(tempStr);
                }
                catch (Exception)
                {
                    nodeOutput.resultCode = "1";
                    nodeOutput.resultText = "non-numeric at: " + tempDataPosition + sectionData.Substring(tempDataPosition, 20);
                    return nodeOutput;
                }
                tempDataPosition = tempDataPosition + 1;

                numCharsToGet = nodeOutput.lengthOfPartsCount;
                try
                {
                    nodeOutput.partsCount = int.Parse(readSection(sectionData, tempDataPosition, numCharsToGet));
                }
                catch (Exception)
                {
                    nodeOutput.resultCode = "1";
                    nodeOutput.resultText = "non-numeric at: " + tempDataPosition + sectionData.Substring(tempDataPosition, 20);
                    return nodeOutput;
                }
                tempDataPosition = tempDataPosition + numCharsToGet;

                numCharsToGet = 1;
                try
                {
                    if (Char.IsDigit(sectionData[tempDataPosition]))
                    {
                        nodeOutput.lengthOfKey = int.Parse(readSection(sectionData, tempDataPosition, numCharsToGet));
                        tempDataPosition = tempDataPosition + numCharsToGet;
                    }
                    else
                    {
                        nodeOutput.lengthOfKey = 1;
                    }
                }
                catch (Exception)
                {
                    nodeOutput.resultCode = "1";
                    nodeOutput.resultText = "non-numeric at: " + tempDataPosition + sectionData.Substring(tempDataPosition, 20);
                    return nodeOutput;
                }
                numCharsToGet = nodeOutput.lengthOfKey;
                nodeOutput.key = readSection(sectionData, tempDataPosition, numCharsToGet);
                tempDataPosition = tempDataPosition + numCharsToGet;

                numCharsToGet = 1;
                try
                {
                    nodeOutput.lengthOfDataLength = int.Parse(readSection(sectionData, tempDataPosition, numCharsToGet));
                }
                catch (Exception)
                {
                    nodeOutput.resultCode = "1";
                    nodeOutput.resultText = "non-numeric at: " + tempDataPosition + sectionData.Substring(tempDataPosition, 20);
                    return nodeOutput;
                }
                tempDataPosition = tempDataPosition + numCharsToGet;

                numCharsToGet = nodeOutput.lengthOfDataLength;
                try
                {
                    nodeOutput.dataLength = int.Parse(readSection(sectionData, tempDataPosition, numCharsToGet));
                }
                catch (Exception)
                {
                    nodeOutput.resultCode = "1";
                    nodeOutput.resultText = "non-numeric at: " + tempDataPosition + sectionData.Substring(tempDataPosition, 20);
                    return nodeOutput;
                }
                tempDataPosition = tempDataPosition + numCharsToGet;

                nodeOutput.startOfDataPosition = tempDataPosition;
                nodeOutput.endOfDataPosition = nodeOutput.startOfDataPosition + nodeOutput.dataLength;

                return nodeOutput;
            }
            /// <summary>
            /// Result of nodeProcessing. The span from startOfDataPosition to endOfDataPosition
            /// holds the entries and, as EchoNoMeta writes it, the closing '0'.
            /// </summary>
            private class nodeObject
            {
                public nodeObject()
                {
                    nodeIdentifier = string.Empty;
                    key = string.Empty;
                    resultCode = "0";
                    resultText = "";
                }
                public string nodeIdentifier { get; set; }
                public int lengthOfPartsCount { get; set; }
                public int partsCount { get; set; }

                public int lengthOfKey { get; set; }
                public string key { get; set; }

                public int lengthOfDataLength { get; set; }

                public int dataLength { get; set; }
                public int startOfDataPosition { get; set; }
                public int endOfDataPosition { get; set; }

                public string resultCode { get; set; }
                public string resultText { get; set; }
            }

            /// <summary>
            /// Reads a class header: '$', eight characters kept as returnCode, three kept as
            /// version, then the same width and count, key, and width and length fields as
            /// nodeProcessing. For the body traced in EchoNoMeta, "$000000000003001" gives
            /// returnCode "00000000", version "000", count width 3 and count 1, and "4PNRQ18" gives
            /// key "PNRQ" and length 8, leaving the cursor at 23.
            /// </summary>
            private classObject classProcessing(string sectionData, int inputDataPosition)
            {
                int tempDataPosition = inputDataPosition;
                int numCharsToGet = 0;
                classObject classOutput = new classObject();

                numCharsToGet = 1;
                classOutput.classIdentifier = readSection(sectionData, tempDataPosition, numCharsToGet);
                tempDataPosition = tempDataPosition + 1;

                // returnCode and version are read as fixed-width text and not parsed; only the
                // fields after them drive the walk.
                numCharsToGet = 8;
                classOutput.returnCode = readSection(sectionData, tempDataPosition, numCharsToGet);
                tempDataPosition = tempDataPosition + numCharsToGet;

                numCharsToGet = 3;
                classOutput.version = readSection(sectionData, tempDataPosition, numCharsToGet);
                tempDataPosition = tempDataPosition + numCharsToGet;

                numCharsToGet = 1;
                try
                {
                    classOutput.lengthOfPartsCount = int.Parse(readSection(sectionData, tempDataPosition, numCharsToGet));
                }
                catch (Exception)
                {
                    classOutput.resultCode = "1";
                    classOutput.resultText = "non-numeric at: " + tempDataPosition + sectionData.Substring(tempDataPosition, 20);
                    return classOutput;
                }
                tempDataPosition = tempDataPosition + numCharsToGet;

                numCharsToGet = classOutput.lengthOfPartsCount;
                try
                {
                    classOutput.partsCount = int.Parse(readSection(sectionData, tempDataPosition, numCharsToGet));
                }
                catch (Exception)
                {
                    classOutput.resultCode = "1";
                    classOutput.resultText = "non-numeric at: " + tempDataPosition + sectionData.Substring(tempDataPosition, 20);
                    return classOutput;
                }
                tempDataPosition = tempDataPosition + numCharsToGet;

                numCharsToGet = 1;
                try
                {
                    if (Char.IsDigit(sectionData[tempDataPosition]))
                    {
                        classOutput.lengthOfKey = int.Parse(readSection(sectionData, tempDataPosition, numCharsToGet));
                        tempDataPosition = tempDataPosition + numCharsToGet;
                    }
                    else
                    {
                        classOutput.lengthOfKey = 1;
                    }
                }
                catch (Exception)
                {
                    classOutput.resultCode = "1";
                    classOutput.resultText = "non-numeric at: " + tempDataPosition + sectionData.Substring(tempDataPosition, 20);
                    return classOutput;
                }
                numCharsToGet = classOutput.lengthOfKey;
                classOutput.key = readSection(sectionData, tempDataPosition, numCharsToGet);
                tempDataPosition = tempDataPosition + numCharsToGet;

                numCharsToGet = 1;
                try
                {
                    classOutput.lengthOfDataLength = int.Parse(readSection(sectionData, tempDataPosition, numCharsToGet));
                }
                catch (Exception)
                {
                    classOutput.resultCode = "1";
                    classOutput.resultText = "non-numeric at: " + tempDataPosition + sectionData.Substring(tempDataPosition, 20);
                    return classOutput;
                }
                tempDataPosition = tempDataPosition + numCharsToGet;

                numCharsToGet = classOutput.lengthOfDataLength;
                try
                {
                    classOutput.dataLength = int.Parse(readSection(sectionData, tempDataPosition, numCharsToGet));
                }
                catch (Exception)
                {
                    classOutput.resultCode = "1";
                    classOutput.resultText = "non-numeric at: " + tempDataPosition + sectionData.Substring(tempDataPosition, 20);
                    return classOutput;
                }
                tempDataPosition = tempDataPosition + numCharsToGet;

                classOutput.startOfDataPosition = tempDataPosition;
                classOutput.endOfDataPosition = classOutput.startOfDataPosition + classOutput.dataLength;

                return classOutput;
            }
            /// <summary>
            /// Result of classProcessing, with the same position fields as nodeObject plus the two
            /// fixed-width header fields.
            /// </summary>
            private class classObject
            {
                public classObject()
                {
                    classIdentifier = string.Empty;
                    returnCode = string.Empty;
                    version = string.Empty;
                    key = string.Empty;
                    resultCode = "0";
                    resultText = "";
                }
                public string classIdentifier { get; set; }
                public string returnCode { get; set; }
                public string version { get; set; }
                public int lengthOfPartsCount { get; set; }
                public int partsCount { get; set; }

                public int lengthOfKey { get; set; }
                public string key { get; set; }

                public int lengthOfDataLength { get; set; }

                public int dataLength { get; set; }
                public int startOfDataPosition { get; set; }
                public int endOfDataPosition { get; set; }

                public string resultCode { get; set; }
                public string resultText { get; set; }
            }

            /// <summary>
            /// Compares the eight-digit length at offset 8 of a full message, where
            /// BuildDIRHeaderComm writes it, with the expected length. On a mismatch or a
            /// non-numeric field it sets errorObj and returns its text; on a match it returns
            /// errorObj.text as it is, which is empty for a fresh DIRError.
            /// </summary>
            public string headerSectionProcessing(string inputData, int length, DIRError errorObj)
            {
                // Length is minus header length - 8 is msg length position
                string tempStr = inputData.Substring(8, 8);
                try
                {
                    if (length != int.Parse(tempStr))
                    {
                        errorObj.code = "1";
                        errorObj.text = "The message length in header is not equal to the Response message length: " + length;
                        return errorObj.text;
                    }
                }
                catch (Exception)
                {
                    errorObj.code = "1";
                    errorObj.text = "Invalid DIR response message at: " + 8;
                    return errorObj.text;
                }
                return errorObj.text;
            }

            /* following function to handle LDR occured multiple times in an array */
            private void isArrayNode(string inputData, isArrayObject isArrayObj, string parentldrNodeName, DIRError errorObj, int level)
            {
                // Look-ahead that walks one section from giTempStringIndex without producing
                // output. It records in isArrayObj the dotted paths of up to two sections at level
                // 1, the direct entries of the array the scan began on, which is itself level 0.
                // It follows the same layout as XMLLdrProcess, recursing into '*' and '.' sections
                // and stepping over data items, and returns at once while errorObj holds an error.
                string currentldrNodeName = string.Empty;
                int i = 0;
                string tempSectionType = string.Empty;
                string templdrNodeName = string.Empty;
                string tempEndOfSection = string.Empty;

                if (!errorObj.code.Equals("0"))
                {
                    return;
                }

                tempSectionType = getSectionType(inputData, giTempStringIndex);

                if (tempSectionType.Equals(csARRAY))
                {
                    // as an array
                    nodeObject tempNodeOutput = nodeProcessing(inputData, giTempStringIndex);
                    if (!tempNodeOutput.resultCode.Equals("0"))
                    {
                        errorObj.code = tempNodeOutput.resultCode;
                        errorObj.text = tempNodeOutput.resultText;
                        return;
                    }
                    giTempStringIndex = tempNodeOutput.startOfDataPosition;

                    templdrNodeName = tempNodeOutput.key;
                    // A path joins the parent path and the key with '.', so parent ".AB" and key
                    // "X" give ".AB.X", and two entries with the same key give equal paths.
                    currentldrNodeName = parentldrNodeName + "." + templdrNodeName;
                    // Only the first two level-1 entries are stored, matching the two slots in
                    // isArrayObj.
                    if ((level == 1) && (isArrayObj.numberOfLdrs < 2))
                    {
                        isArrayObj.ldrs[isArrayObj.numberOfLdrs++] = currentldrNodeName;
                    }

                    level++;

                    for (i = 0; i < tempNodeOutput.partsCount; i++)
                    {
                        isArrayNode(inputData, isArrayObj, currentldrNodeName, errorObj, level);
                    }
                    // After the entries the next character must be '0'; consuming it keeps the
                    // look-ahead cursor aligned for the next sibling.
                    tempEndOfSection = getEndOfSection(inputData, giTempStringIndex);

                    if ((tempEndOfSection.Equals("0")))
                    {
                        giTempStringIndex++;
                        return;
                    }
                    else
                    {
                        errorObj.code = "1";
                        errorObj.text = "End Of Section Error at: " + giTempStringIndex + "  " + tempEndOfSection;
                        errorObj.realErrorText = "CurrentNode " + currentldrNodeName + "  " + errorObj.text;

                        return;
                    }
                }
                else if (tempSectionType.Equals(csSTRUCT))
                {
                    //as a struct

                    nodeObject tempNodeOutput = nodeProcessing(inputData, giTempStringIndex);
                    if (!tempNodeOutput.resultCode.Equals("0"))
                    {
                        errorObj.code = tempNodeOutput.resultCode;
                        errorObj.text = tempNodeOutput.resultText;
                        return;
                    }
                    // Structures are scanned the same way as arrays, so the cursor ends up past
                    // them, and a structure at level 1 is recorded like any other entry.
                    giTempStringIndex = tempNodeOutput.startOfDataPosition;

                    templdrNodeName = tempNodeOutput.key;
                    currentldrNodeName = parentldrNodeName + "." + templdrNodeName;
                    if ((level == 1) && (isArrayObj.numberOfLdrs < 2))
                    {
                        isArrayObj.ldrs[isArrayObj.numberOfLdrs++] = currentldrNodeName;
                    }

                    level++;

                    for (i = 0; i < tempNodeOutput.partsCount; i++)
                    {
                        isArrayNode(inputData, isArrayObj, currentldrNodeName, errorObj, level);
                    }
                    tempEndOfSection = getEndOfSection(inputData, giTempStringIndex);

                    if ((tempEndOfSection.Equals("0")))
                    {
                        giTempStringIndex++;
                        return;
                    }
                    else
                    {
                        errorObj.code = "1";
                        errorObj.text = "End Of Section Error at: " + giTempStringIndex;
                        errorObj.realErrorText = "CurrentNode " + currentldrNodeName + "  " + errorObj.text;

                        return;
                    }
                }
                else
                {
                    //as regular data
                    dataObject tempDataOutput = dataProcessing(inputData, giTempStringIndex);
                    if (!tempDataOutput.resultCode.Equals("0"))
                    {
                        errorObj.code = tempDataOutput.resultCode;
                        errorObj.text = tempDataOutput.resultText;
                        return;
                    }

                    templdrNodeName = tempDataOutput.key;
                    currentldrNodeName = parentldrNodeName + "." + templdrNodeName;
                    if ((level == 1) && (isArrayObj.numberOfLdrs < 2))
                    {
                        isArrayObj.ldrs[isArrayObj.numberOfLdrs++] = currentldrNodeName;
                    }
                    // Data items carry no terminator, so the cursor moves straight past the data.
                    giTempStringIndex = tempDataOutput.startOfDataPosition;
                }
            }

            /* Recursive routine to convert a Reply String to XML format assuming each data element is of type CLASS, ARRAY or a STRUCT */
            public string XMLLdrProcess(string inputData, string parentldrNodeName, bool noMeta, DIRError errorObj)
            {
                // Reads the section at giReplyStringIndex, emits it as an element named after its
                // key, and recurses once per declared entry, each call carrying on where the last
                // one stopped. parentldrNodeName carries the dotted path used in error text and in
                // telling arrays with repeated entries apart from mixed ones. If errorObj.code is
                // not "0" on entry the method returns an empty string, so after the first error
                // the remaining calls emit nothing and ParseXMLResponseFromDIRRsp replaces the
                // output.
                string currentldrNodeName = string.Empty;
                int i = 0;
                string tempSectionType = string.Empty;
                string tempEndOfSection = string.Empty;
                string starttag = "";
                string endtag = "";
                string returnStr = "";
                string newldrName = "";
                bool isAsArray = false;
                bool isAsClass = false;
                bool isAsStruct = false;
                int level = 0;

                // Each call gets a fresh isArrayObject, so results from one array's look-ahead do
                // not carry over to another.
                isArrayObject isArrayObj = new isArrayObject();

                if (!errorObj.code.Equals("0"))
                {
                    return returnStr;
                }

                tempSectionType = getSectionType(inputData, giReplyStringIndex);

                if (tempSectionType.Equals(csCLASS))
                {
                    isAsClass = true;
                }
                else if (tempSectionType.Equals(csARRAY))
                {
                    isAsArray = true;
                    // The look-ahead starts at the array's own header on the temporary cursor, so
                    // giReplyStringIndex still points at that header when nodeProcessing reads it
                    // below.
                    giTempStringIndex = giReplyStringIndex;
                    isArrayObj.numberOfLdrs = 0;
                    level = 0;
                    isArrayNode(inputData, isArrayObj, parentldrNodeName, errorObj, level);
                    if (!errorObj.code.Equals("0"))
                    {
                        return returnStr;
                    }

                    // An array whose first two entries have different keys is emitted as a
                    // structure, while one entry, or two with the same key, keeps it an array. The
                    // two branches differ only in the type attribute written when noMeta is false.
                    if ((isArrayObj.numberOfLdrs == 2) && (!isArrayObj.ldrs[0].Equals(isArrayObj.ldrs[1])))
                    {
                        isAsArray = false;
                        isAsStruct = true;
                    }
                }
                else if (tempSectionType.Equals(csSTRUCT))
                {
                    isAsStruct = true;
                }

                if (isAsClass)
                {
                    classObject tempClassOutput = classProcessing(inputData, giReplyStringIndex);
                    if (!tempClassOutput.resultCode.Equals("0"))
                    {
                        errorObj.code = tempClassOutput.resultCode;
                        errorObj.text = tempClassOutput.resultText;
                        return returnStr;
                    }

                    // A leading '/' is dropped from the key, and a key that starts with a digit
                    // gets an 'F' in front because an XML element name cannot start with a digit;
                    // "/12" becomes "F12".
                    if (tempClassOutput.key.StartsWith("/"))
                    {
                        newldrName = tempClassOutput.key.Substring(1);
                    }
                    else
                    {
                        newldrName = tempClassOutput.key;
                    }
                    if (Char.IsDigit(newldrName[0]))
                    {
                        newldrName = "F" + newldrName;
                    }
                    // With noMeta true the tags are plain; with false they carry a type attribute
                    // naming the kind of section.
                    if (noMeta)
                    {
                        starttag = "<" + newldrName + ">";
                    }
                    else
                    {
                        starttag = "<" + newldrName + " type=\"class\">";
                    }
                    // The end tag uses the same adjusted name as the start tag.
                    endtag = "</" + newldrName + ">";

                    returnStr = starttag;
                    giReplyStringIndex = tempClassOutput.startOfDataPosition;
                    for (i = 0; i < tempClassOutput.partsCount; i++)
                    {
                        // Entries of a class get the class key alone as their path, not the parent
                        // path joined with it.
                        currentldrNodeName = tempClassOutput.key;
                        returnStr = returnStr + XMLLdrProcess(inputData, currentldrNodeName, noMeta, errorObj);
                    }

                    // After the declared number of entries the cursor must be on the '0'
                    // terminator, which is consumed before the end tag is written.
                    tempEndOfSection = getEndOfSection(inputData, giReplyStringIndex);

                    if ((tempEndOfSection.Equals("0")))
                    {
                        giReplyStringIndex++;
                        returnStr = returnStr + endtag;
                    }
                    else
                    {
                        // A missing terminator records the error, with the current path in
                        // realErrorText, and returns that text in place of the partial XML.
                        errorObj.code = "1";
                        errorObj.text = "End Of Section Error at: " + giReplyStringIndex;
                        errorObj.realErrorText = "CurrentNode " + currentldrNodeName + "  " + errorObj.text;
                        if (!errorObj.realErrorText.Equals(""))
                        { returnStr = errorObj.realErrorText; }
                        else
                        {
                            returnStr = errorObj.realErrorText;
                        }
                        return returnStr;
                    }
                }
                else if (isAsArray)
                {
                    nodeObject tempNodeOutput = nodeProcessing(inputData, giReplyStringIndex);
                    if (!tempNodeOutput.resultCode.Equals("0"))
                    {
                        errorObj.code = tempNodeOutput.resultCode;
                        errorObj.text = tempNodeOutput.resultText;
                        return returnStr;
                    }

                    if (tempNodeOutput.key.StartsWith("/"))
                    {
                        newldrName = tempNodeOutput.key.Substring(1);
                    }
                    else
                    {
                        newldrName = tempNodeOutput.key;
                    }
                    if (Char.IsDigit(newldrName[0]))
                    {
                        newldrName = "F" + newldrName;
                    }
                    if (noMeta)
                    {
                        starttag = "<" + newldrName + ">";
                    }
                    else
                    {
                        starttag = "<" + newldrName + " type=\"array\">";
                    }
                    endtag = "</" + newldrName + ">";

                    returnStr = starttag;
                    giReplyStringIndex = tempNodeOutput.startOfDataPosition;
                    for (i = 0; i < tempNodeOutput.partsCount; i++)
                    {
                        // Each entry's path is the parent path, '.', and this key.
                        currentldrNodeName = parentldrNodeName + "." + tempNodeOutput.key;
                        returnStr = returnStr + XMLLdrProcess(inputData, currentldrNodeName, noMeta, errorObj);
                    }

                    tempEndOfSection = getEndOfSection(inputData, giReplyStringIndex);

                    if ((tempEndOfSection.Equals("0")))
                    {
                        giReplyStringIndex++;
                        returnStr = returnStr + endtag;
                    }
                    else
                    {
                        errorObj.code = "1";
                        errorObj.text = "End Of Section Error at: " + giReplyStringIndex;
                        errorObj.realErrorText = "CurrentNode " + currentldrNodeName + "  " + errorObj.text;
                        if (!errorObj.realErrorText.Equals(""))
                        {
                            returnStr = errorObj.realErrorText;
                        }
                        else
                        {
                            returnStr = errorObj.realErrorText;
                        }
                        return returnStr;
                    }
                }
                else if (isAsStruct)
                {
                    nodeObject tempNodeOutput = nodeProcessing(inputData, giReplyStringIndex);
                    if (!tempNodeOutput.resultCode.Equals("0"))
                    {
                        errorObj.code = tempNodeOutput.resultCode;
                        errorObj.text = tempNodeOutput.resultText;
                        return returnStr;
                    }

                    if (tempNodeOutput.key.StartsWith("/"))
                    {
                        newldrName = tempNodeOutput.key.Substring(1);
                    }
                    else
                    {
                        newldrName = tempNodeOutput.key;
                    }
                    if (Char.IsDigit(newldrName[0]))
                    {
                        newldrName = "F" + newldrName;
                    }
                    if (noMeta)
                    {
                        starttag = "<" + newldrName + ">";
                    }
                    else
                    {
                        starttag = "<" + newldrName + " type=\"structure\">";
                    }

                    endtag = "</" + newldrName + ">";

                    returnStr = starttag;
                    giReplyStringIndex = tempNodeOutput.startOfDataPosition;
                    for (i = 0; i < tempNodeOutput.partsCount; i++)
                    {
                        currentldrNodeName = parentldrNodeName + "." + tempNodeOutput.key;
                        returnStr = returnStr + XMLLdrProcess(inputData, currentldrNodeName, noMeta, errorObj);
                    }

                    tempEndOfSection = getEndOfSection(inputData, giReplyStringIndex);

                    if ((tempEndOfSection.Equals("0")))
                    {
                        giReplyStringIndex++;
                        returnStr = returnStr + endtag;
                    }
                    else
                    {
                        errorObj.code = "1";
                        errorObj.text = "End Of Section Error at: " + giReplyStringIndex;
                        errorObj.realErrorText = "CurrentNode " + currentldrNodeName + "  " + errorObj.text;
                        if (!errorObj.realErrorText.Equals(""))
                        {
                            returnStr = errorObj.realErrorText;
                        }
                        else
                        {
                            returnStr = errorObj.realErrorText;
                        }
                        return returnStr;
                    }
                }
                else
                {
                    // A failed data parse records its result in errorObj and returns, like the
                    // other section types.
                    dataObject tempDataOutput = dataProcessing(inputData, giReplyStringIndex);
                    if (!tempDataOutput.resultCode.Equals("0"))
                    {
                        errorObj.code = tempDataOutput.resultCode;
                        errorObj.text = tempDataOutput.resultText;
                        return returnStr;
                    }
                    if (tempDataOutput.key.StartsWith("/"))
                    {
                        newldrName = tempDataOutput.key.Substring(1);
                    }
                    else
                    {
                        newldrName = tempDataOutput.key;
                    }
                    if (Char.IsDigit(newldrName[0]))
                    {
                        newldrName = "F" + newldrName;
                    }

                    if (noMeta)
                    {
                        starttag = "<" + newldrName + ">";
                    }
                    else
                    {
                        starttag = "<" + newldrName + " type=\"data\">";

                    }
                    endtag = "</" + newldrName + ">";

                    returnStr = starttag;
                    currentldrNodeName = parentldrNodeName + "." + tempDataOutput.key;

                    // Only the data text is escaped; for "2AB12xy" the result is "<AB>xy</AB>".
                    returnStr = starttag + XMLFormatData(tempDataOutput.data) + endtag;

                    // The cursor moves past the data, since no terminator follows a data item.
                    giReplyStringIndex = tempDataOutput.startOfDataPosition;
                }
                return returnStr;
            }

            /// <summary>
            /// '&amp;' is replaced first so that the '&amp;' in the '&amp;lt;' and '&amp;gt;' added
            /// afterwards is not escaped again; quotes are left alone because element content does
            /// not need them escaped.
            /// </summary>
            private string XMLFormatData(string data)
            {
                string ldrmetadata = "";
                ldrmetadata = data;
                ldrmetadata = data.Replace("&", "&amp;");
                ldrmetadata = ldrmetadata.Replace("<", "&lt;");
                ldrmetadata = ldrmetadata.Replace(">", "&gt;");

                return ldrmetadata;
            }
        }

        /// <summary>
        /// Error state shared by reference through one parse. ParseXMLResponseFromDIRRsp reads code
        /// as an integer, with "0" meaning no error; text holds the reader's message, and
        /// realErrorText, when set, holds a message that also names the section path.
        /// </summary>
        public class DIRError
        {
            public string code { get; set; }
            public string text { get; set; }
            public string realErrorText { get; set; }
            public DIRError()
            {
                code = "0";
                text = "";
                realErrorText = "";
            }

        }
    }
}
