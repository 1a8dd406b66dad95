using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Xml;
using System.Linq;

namespace Fenvato.APISManager
{
    public static class UIHelper
    {
        #region Class Static Constants and Varibales
        private static DravaLin.TerminalEmulation terminalEmulation = new DravaLin.TerminalEmulation();
        private static string currentCarrier = string.Empty;
        /// <summary>
        /// The window size is fixed once, from the primary screen, when the class is first used. It
        /// is 150 wide and 100 high smaller than the screen.
        /// </summary>
        private static double screenWidth = SystemParameters.PrimaryScreenWidth - 150;
        private static double screenHeight = SystemParameters.PrimaryScreenHeight - 100;
        #endregion
        #region Class Static Properties
        public static string CurrentCarrier
        {
            get { return currentCarrier; }
            set { currentCarrier = value; }
        }
        public static double ScreenWidth
        {
            get { return screenWidth; }            
        }
        public static double ScreenHeight
        {
            get { return screenHeight; }
        }
        /// <summary>
        /// Centres the window: half of the margin left over on the primary screen.
        /// </summary>
        public static double WindowLeft
        {
            get { return (SystemParameters.PrimaryScreenWidth - screenWidth) / 2; }
     }
        public static double WindowTop
        {
            get { return (SystemParameters.PrimaryScreenHeight - ScreenHeight) / 2; }
 }
        #endregion
 #region Static Methods
        #region Field Validation Methods
        /// <summary>
        /// Check if string contains numbers only, disregards any other character in string.
        /// </summary>
        /// <param name="value">String</param>
        /// <returns>bool (true if number only)</returns>
 public static bool IsNumeric(string value)
        {
            // Matches any character that is not a digit. An empty string therefore counts as
            // numeric.
            Regex regex = new Regex(@"[^0-9]"); //disregard everything thats not a number
            return !regex.IsMatch(value);
        }
        /// <summary>
        /// Check if string contains letters only, disregards any other character in string.
        /// </summary>
        /// <param name="value">String</param>
        /// <returns>bool (true if letters only)</returns>
        public static bool IsAlpha(string value)
        {
            // Letters, slash and space pass. Empty also passes.
            Regex regex = new Regex(@"[^a-zA-Z/ ]"); //disregard everything thats not a letter, slash or space
            return !regex.IsMatch(value);
        }
        /// <summary>
        /// Accepts any string as alphanumeric.
        /// </summary>
        /// <param name="value">String</param>
        /// <returns>bool (always true)</returns>
        public static bool IsAlphaNumeric(string value)
        {
            return true;
        }
        /// <summary>
        /// Simple method that verfies that field contains a valid date of the format: 28AUG10
        /// </summary>
        /// <param name="field">field String to validate</param>
        /// <returns>bool (true if valid)</returns>
        public static bool IsDate(string field)
        {
            // An empty field counts as a valid date, so required checks must be made elsewhere.
            string FieldValue = field;
            if (FieldValue.Length > 0)
            {
                FieldValue = FieldValue.ToUpper();
                //regex that makes sure the only the above formats will succeed
                string pattern =
                    @"^[0-9][0-9](JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)[0-9][0-9]$";
                //test for match
                Regex dateCheck = new Regex(pattern, RegexOptions.IgnorePatternWhitespace);
                if (!dateCheck.IsMatch(FieldValue))
                {
                    return false;
                }
                else
                {
                    int dayOfMonth = 0;
                    // Reads the first two characters, which hold the day.
                    if (IsNumeric(FieldValue.Substring(0, 2)))
                    {
                        dayOfMonth = Convert.ToInt32(FieldValue.Substring(0, 2));
                        if (dayOfMonth > 31 || dayOfMonth < 1)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Check if string contains a valid email
        /// </summary>
        /// <param name="value">String</param>
        /// <returns>bool (true if valid email)</returns>
        public static bool IsEmail(string value)
        {
            //from regexlib.com
            string regexp = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                                @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                                @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

            Regex regex = new Regex(regexp, RegexOptions.IgnorePatternWhitespace);
            return regex.IsMatch(value);
        }
        #endregion 
        #region Application Helper Methods
        /// <summary>
        /// Checks a country code text box for validity
        /// If valid then it corrects the case
        /// If unknown it shows a message and clears the box
        /// </summary>
        /// <param name="countryBox"></param>
        public static void CountryLostKeyboardFocus(TextBox countryBox)
        {
            if (countryBox.Text != string.Empty)
            {
                // Setting Code on the country lookup yields "UNKNOWN" when it does not know the
                // code. The three-letter list is then checked as a fallback.
                LocalData.country countryCheck = new LocalData.country();
                countryCheck.Code = countryBox.Text;
                if (countryCheck.Code.Equals("UNKNOWN"))
                {
                    // The lookup is made in upper case, so a code typed in any case is accepted.
                    if (ApisSettings.ThreeLetterCodes.ToList().Contains(countryBox.Text.ToUpper()))
                    {
                        countryBox.Text = countryBox.Text.ToUpper();
                    }
                    else
                    {
                        MessageBox.Show(ShowMessage("COUNTRY_CODE_ERROR"), "Fenvato.APISManager");
                        // An unknown code clears the box and returns focus to it, so the user must
                        // correct it before moving on.
                        countryBox.Text = string.Empty;
                        countryBox.Focus();
                    }
                }
                else
                {
                    countryBox.Text = countryBox.Text.ToUpper();
                }
            }
        }
        public static void DateLostKeyboardFocus(TextBox dateBox)
        {
            if (dateBox.Text != string.Empty)
            {
                // A valid date is stored upper-cased, for example "28aug10" becomes "28AUG10".
                if (IsDate(dateBox.Text))
                {
                    dateBox.Text = dateBox.Text.ToUpper();
                }
                else
                {
                    MessageBox.Show(ShowMessage("DATE_FORMAT_ERROR"), "Fenvato.APISManager");
                    dateBox.Text = string.Empty;
                    dateBox.Focus();
                }
            }
        }
        public static string BuildCommand(string command, UserControl usercontrol)
        {
            // [Carrier] is replaced first, because it is not a control name.
            command = command.Replace("[Carrier]", CurrentCarrier);
            string[] tokens = command.Split('[');
            // Token 0 is the text before the first '[', so the loop starts at 1.
            for (int i = 1; i < tokens.Length; i++)
            {
                int start = 0;
                // A token with no ']' gives -1 here, and Substring then throws.
                int end = tokens[i].IndexOf(']');
                string controlName = tokens[i].Substring(start, end);
                object element = null;
                if (controlName.StartsWith("!"))
                {
                    // A leading "!" marks an optional field. Its name is looked up without the
                    // "!".
                    element = usercontrol.FindName(controlName.Substring(1));
                }
                else
                {
                    element = usercontrol.FindName(controlName);
                }

                if (element != null)
                {
                    string valueType = element.GetType().ToString();
                    string value = string.Empty;

                    switch (valueType)
                    {
                        case "System.Windows.Controls.TextBox":
                            value = ((TextBox)element).Text;
                            break;
                        case "System.Windows.Controls.ComboBox":
                            // A combo with no selection makes SelectedValue null here, which
                            // gives an empty value.
                            value = Convert.ToString(((ComboBox)element).SelectedValue);
                            break;
                    }
                    // An empty optional field also removes the "/" in front of it. For example
                    // "/[!X]" disappears completely, so no empty slash element is left. An empty
                    // required field removes only its placeholder.
                    if (value != string.Empty)
                    {
                        command = command.Replace("[" + controlName + "]", value);
                    }
                    else
                    {
                        if (controlName.StartsWith("!"))
                        {
                            command = command.Replace("/[" + controlName + "]", string.Empty);
                        }
                        else
                        {
                            command = command.Replace("[" + controlName + "]", string.Empty);

                        }

                    }
                }
            }
            return command;
        }
        #endregion
        #region Resources
        public static void BindWPFUserControlToResources(UserControl usercontrol)
        {
            // Resource keys double as element names. Only TextBlock and CheckBox text is replaced
            // on user controls.
            if (APISLanguages.ApisCurrentLanguageResources.LanguageKeys != null)
            {
                foreach (string resourceKey in APISLanguages.ApisCurrentLanguageResources.LanguageKeys.Keys)
                {
                    object element = usercontrol.FindName(resourceKey);
                    if (element != null)
                    {
                        string elementType = element.GetType().ToString();
                        switch (elementType)
                        {
                            case "System.Windows.Controls.TextBlock":
                                ((TextBlock)element).Text = APISLanguages.ApisCurrentLanguageResources.LanguageKeys[resourceKey].ToString();
                                break;
                            case "System.Windows.Controls.CheckBox":
                                ((CheckBox)element).Content = APISLanguages.ApisCurrentLanguageResources.LanguageKeys[resourceKey].ToString();
                                break;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// The window overload also translates Button content.
        /// </summary>
        public static void BindWPFUserControlToResources(Window window)
        {
            if (APISLanguages.ApisCurrentLanguageResources.LanguageKeys != null)
            {
                foreach (string resourceKey in APISLanguages.ApisCurrentLanguageResources.LanguageKeys.Keys)
                {
                    object element = window.FindName(resourceKey);
                    if (element != null)
                    {
                        string elementType = element.GetType().ToString();
                        switch (elementType)
                        {
                            case "System.Windows.Controls.TextBlock":
                                ((TextBlock)element).Text = APISLanguages.ApisCurrentLanguageResources.LanguageKeys[resourceKey].ToString();
                                break;

                            case "System.Windows.Controls.CheckBox":
                                ((CheckBox)element).Content = APISLanguages.ApisCurrentLanguageResources.LanguageKeys[resourceKey].ToString();
                                break;
                            case "System.Windows.Controls.Button":
                                ((Button)element).Content = APISLanguages.ApisCurrentLanguageResources.LanguageKeys[resourceKey].ToString();
                                break;
                        }

                    }
                }
            }
        }
        public static string ShowMessage(string messageNumber)
        {
            // Indexing returns null for a missing key, assuming a Hashtable-like store. A missing
            // key gives back the key itself, so the user still sees something.
            if (APISLanguages.ApisCurrentErrors.LanguageKeys[messageNumber] != null)
            {
                // "[NEWLINE]" in message text becomes a real line break.
                return APISLanguages.ApisCurrentErrors.LanguageKeys[messageNumber].ToString().Replace("[NEWLINE]", Environment.NewLine);
            }
            else
            {
                return messageNumber;
            }

        }
        public static string GetResourceValue(string resourceName)
        {
            if (APISLanguages.ApisCurrentLanguageResources.LanguageKeys[resourceName] != null)
            {
                return APISLanguages.ApisCurrentLanguageResources.LanguageKeys[resourceName].ToString();
            }
            else
            {
                return resourceName;
            }

        }
        #endregion
        #region Terminal Emulation
        public static List<string> SendTerminalCommand(string command)
        {
            List<string> hostOutput = new List<string>();
            if (terminalEmulation != null)
            {
                // The command is wrapped in FORMAT tags before it is sent.
                terminalEmulation.MakeEntry("<FORMAT>" + command + "</FORMAT>");
                string response = terminalEmulation.ResponseXML;
                hostOutput = GetResponseLines(response);
            }
            return hostOutput;
        }
        private static List<string> GetResponseLines(string responseString)
        {
            List<string> hostOutput = new List<string>();
            XmlDocument xmlDoc = new XmlDocument();
            // External entities and DTDs in the host response are not fetched.
            xmlDoc.XmlResolver = null;
            // Host markup elements are turned into plain characters before parsing. SOM and EOM
            // both become an escaped '>'.
            responseString = responseString.Replace("<PILLOW/>", "@");
            responseString = responseString.Replace("<TABSTOP/>", "."); //this is out spec 
            responseString = responseString.Replace("<EOM/>", "&gt;");
            responseString = responseString.Replace("<SOM/>", "&gt;");
            xmlDoc.LoadXml(responseString);//Load the file into the XmlDocument object. 
            XmlNodeList nodes = xmlDoc.DocumentElement.ChildNodes;
            foreach (XmlNode node in nodes)
            {
                // One line of output per child node of the root.
                hostOutput.Add(node.InnerText);
            }

            return hostOutput;
        }
        #endregion
        #region String  Helper Methods

        /// <summary>
        /// Strips a trailing title from a given name, ignoring case. MISS is checked before MS, and
        /// MRS before MR and MS, so the longer title is removed whole. MSTR ends in neither MS nor
        /// MR, so it is reached last.
        /// </summary>
        public static string TrimTitle(string FirstGivenName)
        {
            string retName;
            retName = FirstGivenName;

            try
            {
                // A null name throws here. The empty catch then returns null.
                if (FirstGivenName.EndsWith("MISS", StringComparison.OrdinalIgnoreCase))
                {
                    retName = FirstGivenName.Substring(0, FirstGivenName.Length - 4);
                }
                else if (FirstGivenName.EndsWith("MRS", StringComparison.OrdinalIgnoreCase))
                {
                    retName = FirstGivenName.Substring(0, FirstGivenName.Length - 3);
                }
                else if (FirstGivenName.EndsWith("MS", StringComparison.OrdinalIgnoreCase))
                {
                    retName = FirstGivenName.Substring(0, FirstGivenName.Length - 2);
                }
                else if (FirstGivenName.EndsWith("MR", StringComparison.OrdinalIgnoreCase))
                {
                    retName = FirstGivenName.Substring(0, FirstGivenName.Length - 2);
                }
                else if (FirstGivenName.EndsWith("MSTR", StringComparison.OrdinalIgnoreCase))
                {
                    retName = FirstGivenName.Substring(0, FirstGivenName.Length - 4);
                }


            }
            catch
            {
            }

            return retName;
        }
        #endregion

        #region GDAudit
        /// <summary>
        /// Modifies the GD Audit whitelabel JavaScript variable and embedded Internet Itin URLs so data points correctly
        /// in webTrends. Pass in the whitelabel name or an empty string if the whitelabel name is currently unknown.
        /// </summary>
        /// <param name="destinationFilename">(GD Audit) Full path to the HTML file on the file system with full file name</param>
        /// <param name="whitelabel">Whitelable name</param>
        public static void UpdateWhitelabelInGDAuditFile(string destinationFilename, string whitelabel)
        {
            //Open file and read contents into string buffer
            StreamReader sr = File.OpenText(destinationFilename);
            string htmlStr = sr.ReadToEnd();
            sr.Close();

            if (!string.IsNullOrEmpty(htmlStr))
            {
                if (!string.IsNullOrEmpty(whitelabel))
                {
                    //Search the string for the whitelabel variable
                    int idx = htmlStr.IndexOf("var WhitelabelName");
                    if (idx > -1)
                    {
                        //Found it, copy out the string
                        string varString = htmlStr.Substring(idx, htmlStr.IndexOf(";", idx) - idx + 1);
                        //Replace the string with the new string with whitelabel value
                        htmlStr = htmlStr.Replace(varString, "var WhitelabelName = \"" + whitelabel + "\";");
                    }

                    //Search the embedded itin URL, found as a direct link in multiple places
                    htmlStr = htmlStr.Replace("www.viewtrip.com/GetItin.aspx?rloc=", "www.viewtrip.com/" + whitelabel + "/GetItin.aspx?rloc=");

                    //Search for vanilla version of URL using WhitelabelName as a placeholder
                    htmlStr = htmlStr.Replace("www.viewtrip.com/WhiteLabelName/GetItin.aspx?rloc=", "www.viewtrip.com/" + whitelabel + "/GetItin.aspx?rloc=");
                }
                else
                {
                    //Search the string for the whitelabel variable
                    int pos = htmlStr.IndexOf("var WhitelabelName");
                    if (pos > -1)
                    {
                        //Found it, copy out the string
                        string varString = htmlStr.Substring(pos, htmlStr.IndexOf(";", pos) - pos + 1);
                        //Replace the string with the new string with whitelabel value
                        htmlStr = htmlStr.Replace(varString, "var WhitelabelName = \"\";");
                    }
                    //Search the embedded itin URL, look for data between viewtrip/ and /GetItin.aspx?rloc
                    pos = htmlStr.IndexOf("www.viewtrip.com/");
                    if (pos > -1 && htmlStr.IndexOf("GetItin.aspx?rloc=", pos) > -1)
                    {
                        string wl = htmlStr.Substring(pos + 17, htmlStr.IndexOf("GetItin.aspx?rloc=", pos) - pos - 17);
                        if (wl != string.Empty)
                        {
                            // wl already ends with '/', so the pattern is the host followed by
                            // wl.
                            htmlStr = htmlStr.Replace("www.viewtrip.com/" + wl, "www.viewtrip.com/");
                        }
                    }
                }
            }
            //Resave the file with the new string buffer
            FileInfo t = new FileInfo(destinationFilename);
            StreamWriter Tex = t.CreateText();
            Tex.Write(htmlStr);
            Tex.Close();

        }
        #endregion
        /// <summary>
        /// Create a directory
        /// </summary>
        /// <param name="dirInfo">The directory to be created</param>
        public static void CreateDirectory(this DirectoryInfo dirInfo)
        {
            if (dirInfo.Parent != null && !dirInfo.Exists)
                CreateDirectory(dirInfo.Parent);

            if (!dirInfo.Exists)
                dirInfo.Create();
        }
        #endregion
    }
}
