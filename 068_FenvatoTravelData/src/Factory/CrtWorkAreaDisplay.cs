using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// This class is used to properly parse the character position response of B$ entry based for Work Area processing.
    /// </summary>
    public sealed class CrtWorkAreaDisplay 
    {
        #region Parse B$X and capture properties
        private const string StatusActive = "ACT";
        /// <summary>
        /// Indicates the right angel bracket character, which is not part of the terminal display. But, the terminal response has a right angel bracket as the first token.  
        /// </summary>
        private const string Som = ">";
        /// <summary>
        /// This error message for the custom Operation Exception thrown by the ParseWorkAreaDisplay method.
        /// </summary>
        private const string ParseWorkAreaErrorMsg = "Parse Work Area Exception. Check if any Work Areas show empty ID/DTY values from B$ entry? " +
            "If any ID/DTY are empty, enter terminal BSO$ and restart application!";
        #endregion
        #region Public - Properties & Methods
        /// <summary>
        /// Indicates whether the sign in response has already been parsed.  Retruns a value of true or false.
        /// </summary>
        public bool IsParsed { get; internal set; }
        /// <summary>
        /// Captures the message that is returned from the Work Area Display command.
        /// </summary>
        public ReadOnlyCollection<string> Response { get; set; }
        /// <summary>
        /// Captures PCC City from work area response.
        /// </summary>
        public string PccCity { get; internal set; }
        /// <summary>
        /// Captures LNIata from work area response.
        /// </summary>
        public string LnIata { get; internal set; }
        /// <summary>
        /// Captures the information for Work Areas.
        /// </summary>
        public List<WorkAreaInformation> WorkAreas { get; internal set; }
        /// <summary>
        /// Captures the information about the active work area.
        /// </summary>
        public WorkAreaInformation ActiveArea { get { return WorkAreas.SingleOrDefault(area => area.AreaActive); } }
        #endregion  
        #region Constructor
        /// <summary>
        /// Creates an instance of class CrtWorkAreaDisplay.
        /// </summary>
        /// <param name="response"></param>
        internal CrtWorkAreaDisplay(ReadOnlyCollection<string> response)
        {
            Response = response;
            WorkAreas = new List<WorkAreaInformation>();
            IsParsed = false;
        }
        #endregion
        #region Parse B$X method and populate Work Area Display response
        /// <summary>
        /// This method assists with parsing the B$X response to update the WorkAreaDisplayInformation:  If Work Area information shows blank ID/DTY, than agent must run BSO$ to fix this problem.
        /// Then restart application to run B$X and populate Work Area objects succesfully.
        /// </summary>
        /// <returns>
        /// This method parses B$X response to update the properties accessed by LNIata and PCC city and update a List of WorkAreaInformation Objects.
        /// A Work Area contains the following information: Area ID, whether it is active or suspended, emulation sid if emulating, NET Aggregate score if GPAServer is configured,
        /// Manager display number, Queue Assignment, ID and DTY assigned, along with category code, activity and sort code if used.
        /// </returns>
        public void ParseWorkAreaDisplay()
        {
            //Set default value for activity position, so if manager display number is configured, this default value changes to accomadate the position. 
            int activityPosition = 18;
            // Only ArgumentOutOfRangeException from Substring is wrapped; an
            // IndexOutOfRangeException from a split with no "-" or a Response with fewer than two
            // lines escapes unwrapped.
            try
            {
                //Captures the first line of the response.
                string lnIataAndPcc = Response[0].Substring(0, 17);
                //Splits the segment with '-' to obtain LNIata value. 
                string[] computeLnIata = lnIataAndPcc.Split('-');
                // The first 17 characters are taken as a "label-value" pair, so a line shorter
                // than 27 characters fails at the next Substring.
                LnIata = computeLnIata[1].Trim();
                string pccCity = Response[0].Substring(17, 10);
                //Splits the segment with '-' to obtain PCC city value. 
                string[] computePccCity = pccCity.Split('-');
                PccCity = computePccCity[1].Trim();
                //Second line holds the header information for Work Area's.
                string workAreaHeader = Response[1];
                //Capture boolean response as to whether Pcc is supporting Manager Display.
                bool managerDisplayEnabled = false;
                //Capture boolean response as to whether Pcc is supporting Sort Code by Work Area.
                bool sortCodeByWorkAreaEnabled = false;
                // With an "AAA" header lacking "MD ", the activity field widens from 18 to 21
                // characters, taking the 3 columns the manager display number would otherwise use.
                // Without an "AAA" header the width stays 18 and no manager display or sort
                // columns are read.
                if (workAreaHeader.StartsWith("AAA"))
                {
                    if (workAreaHeader.Contains("MD "))
                    {
                        managerDisplayEnabled = true;
                    }
                    else
                    {
                        activityPosition = 21;
                    }
                    if (workAreaHeader.Contains("SRT "))
                    {
                        sortCodeByWorkAreaEnabled = true;
                    }
                }
                //Loop through the responses for information on Work Area
                for (int workAreaResponse = 2; workAreaResponse < Response.Count; workAreaResponse++)
                {
                    //Evaluates that ">" is not returned in the response.
                    string startParsingFromHere = Response[workAreaResponse];
                    // Only a line exactly equal to ">" is skipped; a line merely starting with ">"
                    // is parsed as a work area.
                    if (startParsingFromHere.Equals(Som)) { continue; }
                    //Gets the maximum character position of the terminal display; will need this to evaluate if we are at the end of the line or not.
                    int maximumCharacters = Response[workAreaResponse].Length - 1;
                    WorkAreaInformation workAreaInformation = new WorkAreaInformation();
                    int index = 0;
                    
                    //Derive information for areaId between position 0 to 3 (4 characters)
                    workAreaInformation.Name = Response[workAreaResponse].Substring(index, 4).Trim();
                    index += 4;
                    
                    //Derive information for isAreaActive between position 4 to 8 (5 characters)
                    int areaActivity = (index + 5) > maximumCharacters ? (maximumCharacters - index) : 5;
                    string isAreaActive = Response[workAreaResponse].Substring(index, areaActivity).Trim();
                    if (isAreaActive.Equals(StatusActive))
                    {
                        workAreaInformation.AreaActive = true;
                        workAreaInformation.AreaSuspended = false;
                    }
                    else
                    {
                        workAreaInformation.AreaActive = false;
                        workAreaInformation.AreaSuspended = true;
                    }
                    index += 5;
                    
                    //Check for end of line.
                    if (EndOfLine(index, maximumCharacters, workAreaInformation)) { continue; }
                    
                    //Derive information for areaActivity depending on where you end 9 + 9/18 + MD (3) + Qu (4) + Cat (4) + ID (3) + DTY (3) + SRT (Sort Code) (4) + Net (6)
                    //Get the full length of data if less than 9, there may be cases where terminal truncates, so adjust for that situation.
                    int validateMaximumActivityPosition = (maximumCharacters + 1 - index) < activityPosition ? (maximumCharacters + 1 - index) : activityPosition;
                    workAreaInformation.ActivityDescription = Response[workAreaResponse].Substring(index, validateMaximumActivityPosition).Trim();
                    workAreaInformation.HasPnrData = HasPnrData(workAreaInformation.ActivityDescription);
                    // After this step index may pass the line length; the EndOfLine check that
                    // follows stops Substring from starting beyond the end.
                    index += activityPosition;

                    //Check for end of line.
                    if (EndOfLine(index, maximumCharacters, workAreaInformation)) { continue; }

                    //Derive information for managerDisplay string rather than position
                    if (managerDisplayEnabled)
                    {
                        // This and the fixed-width reads after it are not clamped, so a line that
                        // ends partway through a field throws and is reported as
                        // ParseWorkAreaErrorMsg.
                        workAreaInformation.ManagerDisplayNumber = Response[workAreaResponse].Substring(index, 3).Trim();
                        index += 3;
                    }
                    else
                    {
                        workAreaInformation.ManagerDisplayNumber = string.Empty;
                    }

                    //Check for end of line.
                    if (EndOfLine(index, maximumCharacters, workAreaInformation)) { continue; }

                    //Derive information for queue assignment (4 characters)
                    workAreaInformation.Queue = Response[workAreaResponse].Substring(index, 4).Trim();
                    index += 4;

                    //Check for end of line.
                    if (EndOfLine(index, maximumCharacters, workAreaInformation)) { continue; }

                    //Derive information for category assignment (3 or 4 characters)
                    workAreaInformation.Category = Response[workAreaResponse].Substring(index, 4).Trim();
                    index += 4;

                    //Check for end of line.
                    if (EndOfLine(index, maximumCharacters, workAreaInformation)) { continue; }

                    //Derive information for Id assignment (3 characters)
                    workAreaInformation.AgentId = Response[workAreaResponse].Substring(index, 3).Trim();
                    index += 3;

                    //Check for end of line.
                    if (EndOfLine(index, maximumCharacters, workAreaInformation)) { continue; }

                    //Derive information for Dty assignment (3 characters)
                    workAreaInformation.DutyCode = Response[workAreaResponse].Substring(index, 3).Trim();
                    index += 3;

                    //Check for end of line.
                    if (EndOfLine(index, maximumCharacters, workAreaInformation)) { continue; }

                    //Derive information for Sort Code (4 characters)
                    if (sortCodeByWorkAreaEnabled)
                    {
                        workAreaInformation.Sort = Response[workAreaResponse].Substring(index, 4).Trim();
                        index += 4;

                        //Check for end of line.
                        if (EndOfLine(index, maximumCharacters, workAreaInformation)) { continue; }
                    }

                    //Derive information for Sid if emulating.
                    workAreaInformation.EmulationSid = Response[workAreaResponse].Substring(index, 4).Trim();
                    // A blank field trims to empty, so IsEmulating is false only when the four
                    // columns are all spaces.
                    workAreaInformation.IsEmulating = !string.IsNullOrEmpty(workAreaInformation.EmulationSid);
                    index += 4;

                    //Check for end of line.
                    if (EndOfLine(index, maximumCharacters, workAreaInformation)) { continue; }


                    //Derive information for Net (up to 6 characters)
                    int validateMaximumNetNumeric = maximumCharacters + 1 - index;
                    workAreaInformation.Net = Response[workAreaResponse].Substring(index, validateMaximumNetNumeric).Trim();

                    //Adding to list WorkAreas. 
                    WorkAreas.Add(workAreaInformation);
                }
            }
            catch (ArgumentOutOfRangeException e)
            {
                // The original exception is kept as InnerException; the message points the agent
                // at empty ID/DTY columns as the usual cause of short lines.
                throw new InvalidOperationException(ParseWorkAreaErrorMsg, e);
            }      
        }
        #endregion
        /// <summary>
        /// Method to check of the lenth of the response and if at the end of the line.
        /// </summary>
        /// <returns>
        /// A boolean value of true if at the end of the line for the parsed response. False, if not at the end of the line. 
        /// </returns>
        private bool EndOfLine(int index, int lineLength, WorkAreaInformation workArea)
        {
            bool eol = false;
            // Reaching or passing the last index counts as end of line, so an area whose remaining
            // text is a single character is still closed here.
            if (index >= lineLength)
            {
                WorkAreas.Add(workArea);
                eol = true;
            }
            return eol;
        }
        /// <summary>
        /// Method to identify the pnr locator. 
        /// </summary>
        /// <returns>
        /// Returns a boolean value true when the Activity Description value matches the pnr locator format. Returns false, if no match is found. 
        /// </returns>
        private bool HasPnrData(string workAreaDescription)
        {
            bool locatorFound = false;
            if (!string.IsNullOrEmpty(workAreaDescription))
            {
                workAreaDescription = workAreaDescription.Trim();
                // "PARTIAL PNR" counts as PNR data without a locator.
                if (workAreaDescription.Contains("PARTIAL PNR"))
                {
                    locatorFound = true;
                }
                else
                {
                    // Matches a six-character alphanumeric locator at the start followed by "/",
                    // e.g. "ABC123/..."; IgnoreCase adds nothing since both cases are already
                    // listed.
                    string pattern = "^(?<Locator>[a-zA-Z0-9]{6})(?<Separator>[/]{1})";
                    Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
                    Match match = regex.Match(workAreaDescription);
                    if (match.Success)
                    {
                        locatorFound = true;
                    }
                }
            }
            return locatorFound;
        }
    }
}
