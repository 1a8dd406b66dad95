/*
 * Turns the two trip-viewing terminal commands into a browser launch instead of sending them to
 * the host. Execute subscribes the pre-send handler. The handler asks BuildURL for an itinerary
 * address built from the active terminal's current booking file. It then either opens that address
 * or shows an error, and in both cases blanks the entry so it is never sent.
 */
namespace ViewtripPlugin
{
    using System;
    using System.Linq;
    using Fenvato.Smartpoint;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Controls;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using System.Diagnostics;


    [SmartPointPlugin(Developer = "Jordan Blake", Company = "Fenvato, Inc", Description = "#VT #VTETR", Version = "1.0", Build = "1")]
    public class ViewtripPlugin : HostPlugin
    {
        public override void Execute()
        {
            // Nothing else in the plugin runs until this handler is attached and an entry is sent.
            this.HostContainer.TerminalCommunication.TerminalPreSend += new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalPreSend);
        }

        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            string VTURL = "";

            // Entries are compared upper-cased, so "#vt" matches too; any other entry leaves VTURL
            // empty and passes through untouched.
            switch (e.TerminalEntry.ToUpper())
            {
                    
                case "#VT":
                case "#VTETR":
                    VTURL = BuildURL(e.TerminalEntry.ToUpper());
                    // An empty result means there is no terminal, no booking file or no record
                    // locator; the entry is blanked and marked handled so the host never sees it.
                    if (string.IsNullOrEmpty(VTURL))
                    {
                        UIHelper.ShowMessageInTerminal("COMPLETED PNR NOT PRESENT", UIHelper.CurrentTEControl);
                        e.TerminalEntry = "";
                        e.Handled = true;
                    }

                break;
            }

            if (!(VTURL.Equals("")))
            {
                try
                {

                    // Process.Start hands the address to the system's default handler, normally
                    // the web browser.
                    Process.Start(VTURL);
                    e.TerminalEntry = "";
                    e.Handled = true;
                    
                }
                catch (Exception)
                {
                    throw;
                }

                UIHelper.ClearTextAfterActiveSOM(UIHelper.CurrentTEControl);
                
            }

        }

        


        private string BuildURL (string command)
        {
            string URL = "";
            TEControl ActiveTE = UIHelper.CurrentTEControl;


            if (ActiveTE != null)
            {
                ElsavanFactory ActiveTeFactory =
                    ActiveTE.Connection.CommunicationFactory as ElsavanFactory;

                BookingFile CurrentBookingFile = null;

                // When the user is not signed on, the failure is traced and rethrown, so it leaves
                // the pre-send handler instead of producing the not-present message.
                try
                {
                    CurrentBookingFile = ActiveTeFactory.RetrieveCurrentBookingFile();
                }
                catch (DesktopUserNotSignedOnException)
                {
                    Trace.Write(
                        "User not signed-on in [" + 
                        this.ToString() + 
                        "] trying to retrieve the current booking file.");
                    throw;
                }


                if (CurrentBookingFile == null || string.IsNullOrEmpty(CurrentBookingFile.RecordLocator))
                {
                    return "";
                }
                
                
                // Only the first passenger's last name is used, escaped for the query: a null name
                // becomes empty, and "VAN DYK" becomes "VAN%20DYK".
                string lastname = Uri.EscapeDataString(CurrentBookingFile.Passengers.First().LastName ?? "");
                string RecordLocator = CurrentBookingFile.RecordLocator;


                switch (command)
                {

                    case "#VT":

                        URL = "https://www.viewtrip.com/GetItin.aspx?rloc=" + RecordLocator + "&lastname=" + lastname;

                        break;

                    case "#VTETR":
                        URL = "https://www.viewtrip.com/?rloc=" + RecordLocator + "&lastname=" + lastname + "&action=ETR";

                        break;


                    // The handler passes only the two commands, so this case is not reached from
                    // it and URL stays empty.
                    default:

   

                   break;
                        
                    
                
                }


                
                
            }


            return URL;

        }


    }
}
