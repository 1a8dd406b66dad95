using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

using Fenvato.LocalData;
using Fenvato.UpdateBase;

namespace Fenvato.GDTools
{
    /// <summary>
    /// The ClientFile class represents a Client File on the GDS.
    /// </summary>
    public class ClientFile
    {
        private ClientFileType type;
        private string pcc;
        private string agencyDescription;
        private string barName;
        private string parName;
        private DateTime creationDate;
        private ClientFileTravelScreenPreference travelScreenPreferences;
        private SortedList lines = new SortedList();


        /// <summary>
        /// Create a new Client File object.
        /// </summary>
        public ClientFile()
        {
        }

        /// <summary>
        /// Construct a new Client File from the given XML node.
        /// </summary>
        /// <param name="cfNode">XmlNode object representing the client file.</param>
        public ClientFile(XmlNode cfNode)
        {
            // get our general values
            XmlNode cfHeader = cfNode.SelectSingleNode("ClientFileTypeDisplayHeader");
            string cfType = Utilities.GetChildNodeText(cfHeader, "FileInd");
            // Only "M", "B" and "P" are recognised; any other indicator leaves the type at the
            // enum's default value.
            switch(cfType.Trim())
            {
                case "M":
                    type = ClientFileType.MAR;
                    break;

                case "B":
                    type = ClientFileType.BAR;
                    break;

                case "P":
                    type = ClientFileType.PAR;
                    break;
            }

            // Trim is called straight on the returned text, so a missing header child must come
            // back as a string rather than null or construction throws.
            this.pcc = Utilities.GetChildNodeText(cfHeader, "PCC").Trim();
            this.agencyDescription = Utilities.GetChildNodeText(cfHeader, "AgncyDesc").Trim();
            this.barName = Utilities.GetChildNodeText(cfHeader, "BusinessTitle").Trim();
            this.parName = Utilities.GetChildNodeText(cfHeader, "PersonalTitle").Trim();

            string cfDate = Utilities.GetChildNodeText(cfHeader, "CreationDt").Trim();
            // A short or non-numeric date string throws here and is swallowed, leaving
            // CreationDate at DateTime.MinValue.
            try
            {
                // CreationDt is read as YYYYMMDD, e.g. "20240315" gives year 2024, month 3, day
                // 15.
                int yr = Convert.ToInt32(cfDate.Substring(0, 4));
                int mo = Convert.ToInt32(cfDate.Substring(4, 2));
                int dy = Convert.ToInt32(cfDate.Substring(6, 2));
                creationDate = new DateTime(yr, mo, dy);
            }
            catch (Exception) { }       // nothing we can do if exception occurs; just leave creation date as default

            string cfPreference = Utilities.GetChildNodeText(cfHeader, "PrefInd");
            // An unrecognised preference indicator leaves the preference at the enum's default
            // value.
            switch (cfPreference.Trim())
            {
                case "B":
                    this.travelScreenPreferences = ClientFileTravelScreenPreference.BusinessPreferences;
                    break;

                case "P":
                    this.travelScreenPreferences = ClientFileTravelScreenPreference.PersonalPreferences;
                    break;

                case "M":
                    this.travelScreenPreferences = ClientFileTravelScreenPreference.MergedPreferences;
                    break;
            }

            // get our individual line values
            XmlNodeList cfLines = cfNode.SelectNodes("ClientFileFixedLineData");
            // Each fixed-line node is paired with the variable-line node that immediately follows
            // it, so the reply's sibling order matters.
            foreach (XmlNode cfLineNode in cfLines)
            {
                ClientFileLine cfLine = new ClientFileLine();

                string lineNum = Utilities.GetChildNodeText(cfLineNode, "LineNum");
                // Convert.ToInt16 throws on an empty or non-numeric LineNum, which aborts the
                // whole constructor.
                cfLine.LineNumber = System.Convert.ToInt16(lineNum);

                string moveInd = Utilities.GetChildNodeText(cfLineNode, "MoveInd").Trim().ToUpper();
                // An empty MoveInd throws IndexOutOfRangeException here; only the first character
                // is used.
                char c = moveInd[0];
                // The move type is the character code of the indicator, so each
                // ClientFileLineMoveType member's value must be the character the system sends,
                // e.g. 'X' is 88.
                cfLine.MoveIndicator = ((ClientFileLineMoveType)Enum.ToObject(typeof(ClientFileLineMoveType), (int)c));

                string clientInd = Utilities.GetChildNodeText(cfLineNode, "ClientInd").Trim();
                // An empty or unparsable client indicator leaves ClientIdentifier at its default
                // of zero.
                if (clientInd != "")
                    try { cfLine.ClientIdentifier = System.Convert.ToInt32(clientInd); }
                    catch (Exception) { }       // just eat any errors (can't do anything with them)

                cfLine.SecondaryIndicator = Utilities.GetChildNodeText(cfLineNode, "secondaryInd").Trim();

                string dataType = Utilities.GetChildNodeText(cfLineNode, "DataType".Trim());
                if (dataType != "")
                {   int dt = System.Convert.ToInt32(dataType);
                    // The numeric data type is cast without a range check, so an unknown number
                    // still becomes an enum value.
                    cfLine.DataType = (ClientFileLineDataType)dt;
                }

                // next sibing node should be the variable line data for this line
                XmlNode nextNode = cfLineNode.NextSibling;
                // Lines with no following variable-data node keep Data at its default.
                if (nextNode != null && nextNode.Name == "ClientFileVariableLineData")
                    cfLine.Data = Utilities.GetChildNodeText(nextNode, "Data");

                // Indexing by line number means a repeated LineNum replaces the earlier line
                // rather than throwing.
                lines[cfLine.LineNumber] = cfLine;
            }
        }

        /// <summary>
        /// Get or set our type (MAR, BAR, or PAR).
        /// </summary>
        public ClientFileType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Get or set our Pseudo City Code (PCC).
        /// </summary>
        public string PCC
        {
            get { return pcc; }
            set { pcc = value; }
        }

        /// <summary>
        /// Get or set our agency description.
        /// </summary>
        public string AgencyDescription
        {
            get { return agencyDescription; }
            set { agencyDescription = value; }
        }

        /// <summary>
        /// Get or set our business name (BAR name).
        /// </summary>
        public string BarName
        {
            get { return barName; }
            set { barName = value; }
        }

        /// <summary>
        /// Get or set our personal name (PAR name).
        /// </summary>
        public string ParName
        {
            get { return parName; }
            set { parName = value; }
        }

        /// <summary>
        /// Get or set our creation date.
        /// </summary>
        public DateTime CreationDate
        {
            get { return creationDate; }
            set { creationDate = value; }
        }

        /// <summary>
        /// Get or set our Travel Screen Preferences.
        /// </summary>
        public ClientFileTravelScreenPreference TravelScreenPreferences
        {
            get { return travelScreenPreferences; }
            set { travelScreenPreferences = value; }
        }

        /// <summary>
        /// Get or set our list of lines (only lines that are defined are present in this list).
        /// </summary>
        public List<ClientFileLine> Lines
        {
            // Returns a fresh list each time in ascending line-number order, so adding to it does
            // not change this file.
            get
            {   List<ClientFileLine> cfLines = new List<ClientFileLine>();
                foreach (DictionaryEntry de in lines)
                {   cfLines.Add((ClientFileLine)de.Value);
                }
                return cfLines;
            }
            set
            {   lines.Clear();
                foreach (ClientFileLine line in value)
                {   lines[line.LineNumber] = line;
                }
            }
        }

        /// <summary>
        /// Get the client file line with the specified line number.
        /// </summary>
        public ClientFileLine GetLine(int lineNumber)
        {   ClientFileLine line = null;
            if (lines.ContainsKey(lineNumber) && lines[lineNumber] != null)
                line = (ClientFileLine)lines[lineNumber];
            return line;
        }

        /// <summary>
        /// Add the given client file line to this list.
        /// </summary>
        public void AddLine(ClientFileLine cfLine)
        {
            // SortedList.Add throws ArgumentException if the line number is already present,
            // unlike the indexer used elsewhere.
            lines.Add(cfLine.LineNumber, cfLine);
        }

        /// <summary>
        /// Remove the given client file line from this list.
        /// </summary>
        public void RemoveLine(ClientFileLine cfLine)
        {   lines.Remove(cfLine.LineNumber);
        }
    }

    /// <summary>
    /// Class representing a single leg of a flight.
    /// </summary>
    public class FlightLeg
    {
        private string startAirport;
        private string endAirport;
        private string startCityName = string.Empty;
        private string endCityName = string.Empty;
        private string elapsedTime = string.Empty;
        private string startTerminal = string.Empty;
        private string endTerminal = string.Empty;
        private string equipmentCode = string.Empty;
        private string equipmentName = string.Empty;
        private string meals = string.Empty;
        private List<string> inServiceCodes = new List<string>();
        private string codeShare = string.Empty;

        /// <summary>
        /// Default contructor.
        /// </summary>
        public FlightLeg() { }

        /// <summary>
        /// Contructor that takes a <code>XmlNode</code> representing a
        /// flight leg node from an XML response document.
        /// </summary>
        /// <param name="legNode"><code>XmlNode</code> object representing
        /// a flight leg.</param>
        public FlightLeg(XmlNode legNode)
        {
            this.StartAirport = Utilities.GetChildNodeText(legNode, "StartCity");
            this.EndAirport = Utilities.GetChildNodeText(legNode, "EndCity");
            this.elapsedTime = Utilities.GetChildNodeText(legNode, "JrnyTm");
            this.startTerminal = Utilities.GetChildNodeText(legNode, "StTerm");
            this.endTerminal = Utilities.GetChildNodeText(legNode, "EndTerm");
            this.equipmentCode = Utilities.GetChildNodeText(legNode, "Equip");
            this.meals = Utilities.GetChildNodeText(legNode, "Meals");
        }

        /// <summary>
        /// Get/Set the starting airport for the flight leg object.
        /// </summary>
        public string StartAirport
        {
            get { return startAirport; }
            set { startAirport = value; }
        }

        /// <summary>
        /// Get/Set the ending airport for the flight leg object.
        /// </summary>
        public string EndAirport
        {
            get { return endAirport; }
            set { endAirport = value; }
        }

        /// <summary>
        /// Get the descriptive name of the starting city for the flight
        /// leg object (if exists in database).  If not found in the database,
        /// a blank string is returned.
        /// </summary>
        public string StartCityName
        {
            get
            {
                // The name is looked up once and cached; if the lookup yields an empty string it
                // is retried on every get.
                if (startCityName == string.Empty && this.StartAirport != string.Empty)
                {
                    // Any non-empty airport code triggers a database lookup, so this getter can be
                    // slow or fail when local data is unavailable.
                    startCityName = DBAccess.DecodeAssociatedCity(this.StartAirport);
                }

                return startCityName;
            }
        }

        /// <summary>
        /// Get the descriptive name of the ending city for the flight
        /// leg object (if exists in database).  If not found in the database,
        /// a blank string is returned.
        /// </summary>
        public string EndCityName
        {
            get
            {
                if (endCityName == string.Empty && this.EndAirport != string.Empty)
                {
                    endCityName = DBAccess.DecodeAssociatedCity(this.EndAirport);
                }

                return endCityName;
            }
        }

        /// <summary>
        /// Get/Set the elapsed flight time for this flight leg, in HHMM
        /// format (i.e. 45 minutes = "0045")
        /// </summary>
        public string ElapsedTime
        {
            get { return elapsedTime; }
            set { elapsedTime = value; }
        }

        /// <summary>
        /// Returns this leg's journey time as a <code>TimeSpan</code> object.
        /// </summary>
        public TimeSpan JourneyTime
        {
            // ElapsedTime is HHMM; left padding makes "45" read as "0045", i.e. 0 hours 45
            // minutes.
            get { int hr = 0;
                  int mn = 0;
                  string time = this.elapsedTime.PadLeft(4, '0');
                  // A non-numeric or longer-than-four-character time throws FormatException or
                  // yields an unexpected split.
                  hr = int.Parse(time.Substring(0, 2));
                  mn = int.Parse(time.Substring(2));

                  return new TimeSpan(hr, mn, 0);
            }
        }

        /// <summary>
        /// Get/Set the starting terminal for this flight leg.
        /// </summary>
        public string StartTerminal
        {
            get { return startTerminal; }
            set { startTerminal = value; }
        }

        /// <summary>
        /// Get/Set the ending terminal for this flight leg.
        /// </summary>
        public string EndTerminal
        {
            get { return endTerminal; }
            set { endTerminal = value; }
        }

        /// <summary>
        /// Get/Set this flight leg's meal codes.
        /// </summary>
        public string MealCodes
        {
            get { return meals; }
            set { meals = value; }
        }

        /// <summary>
        /// Get/Set this flight leg's equipment code (i.e. 737, 777).
        /// </summary>
        public string EquipmentCode
        {
            get { return equipmentCode; }
            set { equipmentCode = value; }
        }

        /// <summary>
        /// Get/Set this flight leg's equipment name (Boeing 747 etc.).
        /// </summary>
        public string EquipmentName
        {
            get
            {
                // The same lazy caching as the city names applies; setting a non-empty name
                // bypasses the lookup entirely.
                if (equipmentName == string.Empty && this.EquipmentCode != string.Empty)
                {
                    equipmentName = DBAccess.GetEquipmentName(this.EquipmentCode, "");
                }

                return equipmentName;
            }

            set { equipmentName = value; }
        }

        /// <summary>
        /// Add an in-flight service code for this flight leg.
        /// </summary>
        /// <param name="code">In-flight service code to be added.</param>
        public void AddInServiceCode(string code)
        {
            inServiceCodes.Add(code);
        }

        /// <summary>
        /// Return a list of this flight segment's in-flight service codes.
        /// </summary>
        public List<string> InServiceCodes
        {
            // The live list is returned, so callers can change it directly.
            get { return inServiceCodes; }
        }

        /// <summary>
        /// Set/Get the code share for this flight leg.
        /// </summary>
        public string CodeShare
        {
            get { return codeShare; }
            set { codeShare = value; }
        }
    }
}
