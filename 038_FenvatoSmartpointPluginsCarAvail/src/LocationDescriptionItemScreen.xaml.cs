/*
 * Shows the detail text for one numbered menu item as a paragraph in the terminal view, with a
 * link back to the screen it was opened from. The constructor stores the command, item number and
 * previous screen and then sends the request at once, so those properties are set before
 * ShowDescription reads them. All response pages are gathered through Common.GetTerminalLines.
 * Lines that carry an embedded command are split into plain text and an editable command run, and
 * a KEYWORD NOT FOUND reply becomes a single message line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Input;

using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Controls;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using System.Text.RegularExpressions;

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
    public partial class LocationDescriptionItemScreen : SmartParagraph
    {
       /// <summary>
       /// Screen put back into the terminal when the back link is clicked.
       /// </summary>
       public SmartParagraph PreviousScreen { get; set; }

        #region CONSTRUCTORS

        public LocationDescriptionItemScreen(string crypticCommand, int menuItemNumber, SmartParagraph previousScreen)
        {
            InitializeComponent();
            PreviousScreen = previousScreen;
            CrypticCommand = crypticCommand;
            MenuItemNumber = menuItemNumber;
            ShowDescription();
        }        

        #endregion

        #region PROPERTIES


        public int MenuItemNumber { get; set; }
        public string CrypticCommand { get; set; }



        #endregion

        #region METHODS

        private void ShowDescription()
        {
            string crypticCommandToSend = "";
            // The request is the stored command, a slash and the item number, e.g. command C with
            // item 4 sends C/4.
            crypticCommandToSend = CrypticCommand + "/" + MenuItemNumber.ToString();
            try
            {
                CommunicationFactory communicationFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                ReadOnlyCollection<string> terminalOutput = communicationFactory.SendTerminalCommand(crypticCommandToSend);
                // Gathers every page of the reply, following )> continuation lines with MD
                // requests, before anything is shown.
                Collection<string> allTerminalLines = Common.GetTerminalLines(terminalOutput);
                // If any line anywhere in the reply contains KEYWORD NOT FOUND, none of the reply
                // is shown, only the error message with the item number.
                if (!IsInvalidResponse(allTerminalLines))
                { 
                    foreach (string line in allTerminalLines)
                    {
                        // Lines whose first non-blank character is > are skipped, so only lines
                        // with text before a >CAD command reach FindTabStops.
                        if (!line.TrimStart().StartsWith(">"))
                        {
                            string description = string.Empty;
                            string command = string.Empty;
                            // Matching lines are split so the command part is shown as an editable
                            // run after its description; other lines are shown unchanged.
                            if (FindTabStops(line, out description, out command))
                            {
                                InfoSpan.Inlines.Add(new Run(description));
                                InfoSpan.Inlines.Add(new SmartRunEditable(command));
                                InfoSpan.Inlines.Add(new LineBreak());
                            }
                            else
                            {
                                InfoSpan.Inlines.Add(new Run(line));
                                InfoSpan.Inlines.Add(new LineBreak());    
                            }
                        } 
                    }
                } 
                else 
                {
                    TEControl uic = App.UIHelper.CurrentTEControl;
                    string msg = "KEYWORD NOT FOUND " + MenuItemNumber.ToString();
                    InfoSpan.Inlines.Add(new Run(msg));
                    InfoSpan.Inlines.Add(new LineBreak());
                }
               
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing HotelIndexEntry method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing HotelIndexEntry method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing HotelIndexEntry method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                ShowUnsupportedEntryMessage(ex, CrypticCommand);    
            }
            
        }

        /// <summary>
        /// The greedy first group makes the command start at the last &gt;CAD in the line, and the
        /// greedy .* in the second group runs it to the last middle dot; any text after that dot is
        /// dropped. Example: HOURS  &gt;CAD1· gives description HOURS  and command &gt;CAD1·.
        /// </summary>
        private bool FindTabStops(string text, out string description, out string command)
        {
            string pattern = @"(.*)(\>CAD.*·)";
            Regex regEx = new Regex(pattern, RegexOptions.Compiled);
            Match match = regEx.Match(text);
            if (match.Success)
	        {
                description = match.Groups[1].Captures[0].Value; ;
                command = match.Groups[2].Captures[0].Value;
                return true;
	        }
            description = string.Empty;
            command = string.Empty;
            return false;
            
        }

        /// <summary>
        /// True when any line contains the text, wherever it appears in that line.
        /// </summary>
        private bool IsInvalidResponse(Collection<string> allTerminalLines)
        {
            List<string> errors = allTerminalLines.Where(i => i.Contains("KEYWORD NOT FOUND")).ToList<string>();
            return errors != null && errors.Count > 0;
        }

        private void ShowUnsupportedEntryMessage(Exception ex, string command)
        {
            TEControl uic = App.UIHelper.CurrentTEControl;
            string msg = ex.Message;
            App.UIHelper.ShowUnsupportedMessage(uic, command, msg);
        }
        #endregion

        #region EVENTS

        /// <summary>
        /// Puts the stored previous screen back into the current terminal control.
        /// </summary>
        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, PreviousScreen, true);
        }

        #endregion

    }
}
