/*
 * Intercepts terminal entries before they are sent and, for client-file commands, fetches agency,
 * business or personal client files through the connection's communication factory and shows them
 * in the terminal instead of sending the entry. Execute subscribes the pre-send handler. The
 * handler routes by prefix to GetClientFileDisplay for C* and S* entries or to GetClientFileList
 * for CLP/ and SLP/, and toggles a saved line-number setting for #CNM and #CUN. Three
 * plugin-invoked commands do the same retrieval for callers that pass host, PCC, titles and
 * terminal in a dictionary. ClientFileListItem carries one row for list displays.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Plugins.ClientFile.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using File = System.IO.File;


namespace Fenvato.Smartpoint.Plugins.ClientFile
{
  #region "ClientFile Class"

  /// <summary>
  /// Registers the class with the host as a plugin. The host calls Execute, and the plugin-invoked
  /// methods can be called by other plugins through their Command names.
  /// </summary>
  [SmartPointPlugin(Developer = "Sample Developer", Company = "Sample Company", Description = "Displays a Elsavan Client File", Version = "1.0", Build = "1")]
  public class ClientFile : HostPlugin
  {
    /// <summary>
    /// Adds one subscription to TerminalPreSend. From then on, every entry typed in the terminal
    /// passes through TerminalCommunication_TerminalPreSend before it goes to the host.
    /// </summary>
    public override void Execute()
    {
      // Examine text as it is being sent to the terminal
      App.HostContainer.TerminalCommunication.TerminalPreSend += TerminalCommunication_TerminalPreSend;
    }

    #region "Plugin exposed methods" 

    #region "ShowAgencyClientFile"


    /// <summary>
    /// Retrieves and shows the agency client file.
    /// </summary>
    /// <param name="PluginSender">The plugin sender.</param>
    /// <param name="parameters">A Dictionary containing the relevant parameters.</param>
    /// <returns>Sucess or not</returns>
    [PluginInvokedMethod(Command = "ShowAgencyClientFile")]
    public Dictionary<string, object> ShowAgencyClientFile(IPlugin PluginSender, Dictionary<string, object> parameters)
    {
      // The result always holds a single "Success" entry. It stays false unless an agency file
      // came back and was put into the terminal.
      var retVal = new Dictionary<string, object>();
      var success = false;

      try
      {
        // The parameters must hold "Host", "PCC" and "Terminal". A missing key or a wrong type
        // throws here, lands in the generic catch, shows a dialog and returns Success false.
        var host = (Gds)parameters["Host"];
        var pcc = parameters["PCC"].ToString();
        var teControl = (TEControl)parameters["Terminal"];

        // The factory comes from the current terminal control, not from the "Terminal" parameter.
        // The parameter is used only as the place to show the result.
        var factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
        // The first argument is true only when the host is Apollo. The same flag is computed from
        // the connection in the private methods.
        var response = factory.RetrieveAgencyClientFile(host == Gds.Apollo, pcc);
        if (response.AgencyFile != null)
        {
          ClientFileDisplay cfDisplay = new ClientFileDisplay(response.AgencyFile, pcc);
          // The display replaces the terminal content of the given control. A null AgencyFile
          // instead prints a one-line message in that terminal.
          App.UIHelper.SetTerminalContent(teControl, cfDisplay, true);
          success = true;
        }
        else
          App.UIHelper.ShowMessageInTerminal("UNABLE TO RETRIEVE AGENCY FILE", teControl);
      }
      catch(DesktopUserNotSignedOnException)
      {
        // The Desktop* exceptions are logged and rethrown so the caller still sees them. They must
        // stay above catch(Exception), which would otherwise swallow them.
        Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in ShowAgencyClientFile method");
        throw;
      }
      catch(DesktopGeneralException)
      {
        Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing ShowAgencyClientFile method");
        throw;
      }
      catch(DesktopKeyboardLockedException)
      {
        Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing ShowAgencyClientFile method");
        throw;
      }

      catch(DesktopInvalidXmlOrVersionException)
      {
        Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
        throw;
      }
      catch(DesktopResponseNullException)
      {
        Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
        throw;
      }
      catch(Exception ex)
      {
        // Any other exception is shown in a dialog and swallowed, so the method still returns
        // normally with Success false.
        App.UIHelper.ShowMessageDialog(ex.Message);
      }

      retVal.Add("Success", success);

      return retVal;
    }

    #endregion

    #region "ShowBusinessClientFile"

    /// <summary>
    /// Retrieves and shows the business client file.
    /// </summary>
    /// <param name="PluginSender">The plugin sender.</param>
    /// <param name="parameters">A Dictionary containing the relevant parameters.</param>
    /// <returns>Sucess or not</returns>
    [PluginInvokedMethod(Command = "ShowBusinessClientFile")]
    public Dictionary<string, object> ShowBusinessClientFile(IPlugin PluginSender, Dictionary<string, object> parameters)
    {
      var retVal = new Dictionary<string, object>();
      var success = false;

      try
      {
        var host = (Gds)parameters["Host"];
        var pcc = parameters["PCC"].ToString();
        // Also needs "BusinessFileTitle". Unlike the typed *NAME command, a missing exact match
        // here is never turned into a list of search results; only BusinessFile is checked.
        var businessFileTitle = parameters["BusinessFileTitle"].ToString();
        var teControl = (TEControl)parameters["Terminal"];

        var factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
        var response = factory.RetrieveBusinessClientFiles(host == Gds.Apollo, pcc, businessFileTitle, false);
        if (response.BusinessFile != null)
        {
          ClientFileDisplay cfDisplay = new ClientFileDisplay(response.BusinessFile, pcc);
          App.UIHelper.SetTerminalContent(teControl, cfDisplay, true);
          success = true;
        }
        else
          App.UIHelper.ShowMessageInTerminal("UNABLE TO RETRIEVE BUSINESS FILE", teControl);
      }
      catch(DesktopUserNotSignedOnException)
      {
        Trace.Write("User not signed-on in [" + this.ToString() + "] in ShowBusinessClientFile method");
        throw;
      }
      catch(DesktopGeneralException)
      {
        Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing ShowBusinessClientFile method");
        throw;
      }
      catch(DesktopKeyboardLockedException)
      {
        Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing ShowBusinessClientFile method");
        throw;
      }

      catch(DesktopInvalidXmlOrVersionException)
      {
        Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
        throw;
      }
      catch(DesktopResponseNullException)
      {
        Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
        throw;
      }
      catch(Exception ex)
      {
        App.UIHelper.ShowMessageDialog(ex.Message);
      }

      retVal.Add("Success", success);

      return retVal;
    }

    #endregion

    #region "ShowPersonalClientFile"

    /// <summary>
    /// Retrieves and shows the personal client file.
    /// </summary>
    /// <param name="PluginSender">The plugin sender.</param>
    /// <param name="parameters">A Dictionary containing the relevant parameters.</param>
    /// <returns>Sucess or not</returns>
    [PluginInvokedMethod(Command = "ShowPersonalClientFile")]
    public Dictionary<string, object> ShowPersonalClientFile(IPlugin PluginSender, Dictionary<string, object> parameters)
    {
      var retVal = new Dictionary<string, object>();
      var success = false;

      try
      {
        var host = (Gds)parameters["Host"];
        var pcc = parameters["PCC"].ToString();
        var businessFileTitle = parameters["BusinessFileTitle"].ToString();
        // Needs both titles. The personal file is looked up under the given business file title.
        var personalFileTitle = parameters["PersonalFileTitle"].ToString();
        var teControl = (TEControl)parameters["Terminal"];

        var factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
        var response = factory.RetrievePersonalClientFiles(host == Gds.Apollo, pcc, businessFileTitle, personalFileTitle, false);
        if (response.PersonalFile != null)
        {
          ClientFileDisplay cfDisplay = new ClientFileDisplay(response.PersonalFile, pcc);
          App.UIHelper.SetTerminalContent(teControl, cfDisplay, true);
          success = true;
        }
        else
          App.UIHelper.ShowMessageInTerminal("UNABLE TO RETRIEVE PERSONAL FILE", teControl);
      }
      catch(DesktopUserNotSignedOnException)
      {
        Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in ShowPersonalClientFile method");
        throw;
      }
      catch(DesktopGeneralException)
      {
        Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing ShowPersonalClientFile method");
        throw;
      }
      catch(DesktopKeyboardLockedException)
      {
        Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing ShowPersonalClientFile method");
        throw;
      }

      catch(DesktopInvalidXmlOrVersionException)
      {
        Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
        throw;
      }
      catch(DesktopResponseNullException)
      {
        Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
        throw;
      }
      catch(Exception ex)
      {
        App.UIHelper.ShowMessageDialog(ex.Message);
      }

      retVal.Add("Success", success);

      return retVal;
    }

    #endregion

    #endregion

    #region "Private methods"

    /// <summary>
    /// Returns a Fenvato.Smartpoint.Plugins.ClientFile.ClientFileDisplay based on the format of the command
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    private SmartParagraph GetClientFileDisplay(string command, out bool commandMatched, out string error)
    {
      // Three alternatives, each anchored, numbered by group. Alternative 1 (groups 1, 2) is "*"
      // or "*PCC/" for the agency file. Alternative 2 (groups 3–6) is "*[PCC/]NAME" for a business
      // file, with the PCC in 5 and the name in 6. Alternative 3 (groups 7–12) is
      // "*[PCC/]BUSINESS-PERSONAL", with the PCC in 9, business in 10 and personal in 12. For
      // example, "*ABC/ACME-SMITH" fails alternative 2 because '-' is not in its class, and
      // alternative 3 gives ABC, ACME and SMITH. Names need at least two characters from letters,
      // digits and spaces.
      string pattern = "^(\\*|\\*([A-Z0-9]{3,4})/)$|^(\\*(([A-Z0-9]{3,4})/){0,1}([A-Z0-9 ]{2,}){1,})$|^(\\*(([A-Z0-9]{3,4})/){0,1}([A-Z0-9 ]{2,}){1,}(-)([A-Z0-9 ]{2,}){1,})$";
      Regex re = new Regex(pattern, RegexOptions.IgnoreCase);
      Match m = re.Match(command);

      // A non-matching command returns null with commandMatched false, so the handler lets the
      // entry go to the host unchanged.
      if(!m.Success)
      {
        commandMatched = false;
        error = string.Empty;
        return null;
      }

      commandMatched = true;
      error = string.Empty;
      SmartParagraph cfDisplay = null;

      var factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

      var isTravelocity = App.UIHelper.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Apollo;

      var pcc = string.Empty;
      // Only one alternative can match, so at most one of groups 2, 5 and 9 has a capture. With
      // none, for example the plain "*", the signed-on user's current PCC is used.
      if(m.Groups[2].Captures.Count > 0)
        pcc = m.Groups[2].ToString();
      else if(m.Groups[5].Captures.Count > 0)
        pcc = m.Groups[5].ToString();
      else if(m.Groups[9].Captures.Count > 0)
        pcc = m.Groups[9].ToString();
      else
        pcc = App.UIHelper.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;

      // A capture count above zero marks which alternative matched. "*ABC/" also lands here, as an
      // agency request for PCC ABC.
      if(m.Groups[1].Captures.Count > 0)  // AGENCY
      {
        var response = factory.RetrieveAgencyClientFile(isTravelocity, pcc);
        if(response.AgencyFile != null)
          cfDisplay = new ClientFileDisplay(response.AgencyFile, pcc);
        else
          error = "UNABLE TO RETRIEVE AGENCY FILE";
      }
      else if(m.Groups[3].Captures.Count > 0) // BUSINESS
      {
        string businessFileName = m.Groups[6].ToString();
        // The last argument is false here, as in ShowBusinessClientFile. When no exact file comes
        // back but the search found candidates, a list is shown instead of an error.
        var response = factory.RetrieveBusinessClientFiles(isTravelocity, pcc, businessFileName, false);
        if(response.BusinessFile != null)
          cfDisplay = new ClientFileDisplay(response.BusinessFile, pcc);
        else if(response.SearchResults != null && response.SearchResults.Count > 0)
        {
          var listItems = GetClientFileListItems(ClientFileType.BusinessFile, response, businessFileName);
          cfDisplay = new ClientFileList(ClientFileType.BusinessFile, listItems, pcc, true, false);
        }
        else
          error = "UNABLE TO RETRIEVE BUSINESS FILE";
      }
      else if(m.Groups[7].Captures.Count > 0) // PERSONAL
      {
        // Group 12 holds the personal title only when the text after '-' had two or more
        // characters, as the pattern requires.
        string businessFileTitle = m.Groups[10].ToString();
        string personalFileTitle = m.Groups[12].ToString();

        var response = factory.RetrievePersonalClientFiles(isTravelocity, pcc, businessFileTitle, personalFileTitle, false);
        if(response.PersonalFile != null)
          cfDisplay = new ClientFileDisplay(response.PersonalFile, pcc);
        else if(response.SearchResults != null && response.SearchResults.Count > 0)
        {
          // The typed business title is passed as the fallback parent title for results that carry
          // no BusinessTitle of their own.
          var listItems = GetClientFileListItems(ClientFileType.PersonalFile, response, businessFileTitle);
          cfDisplay = new ClientFileList(ClientFileType.PersonalFile, listItems, pcc, true, true);
        }
        else
          error = "UNABLE TO RETRIEVE PERSONAL FILE";
      }

      // Returns a display or list, or null with error set to the failure message that the handler
      // prints.
      return cfDisplay;
    }

    /// <summary>
    /// Returns a Fenvato.Smartpoint.Plugins.ClientFile.ClientFileList based on the format of the command
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    private SmartParagraph GetClientFileList(string command, out bool commandMatched, out string error)
    {
      // Group 2 is the optional PCC and group 3 is the name prefix of at least two characters. For
      // example, "LP/ABC/SMI" gives PCC ABC and prefix SMI, while "LP/ABCD" has no slash after
      // ABCD and so gives prefix ABCD with the current PCC.
      string pattern = "^LP/(([a-z0-9]{3,4})/){0,1}([a-z0-9 ]{2,})$";
      Regex re = new Regex(pattern, RegexOptions.IgnoreCase);
      Match m = re.Match(command);

      if(!m.Success)
      {
        commandMatched = false;
        error = string.Empty;
        return null;
      }

      commandMatched = true;
      error = string.Empty;
      SmartParagraph cfDisplay = null;

      var factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

      var isTravelocity = App.UIHelper.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Apollo;

      var pcc = string.Empty;
      if(m.Groups[2].Captures.Count > 0)
        pcc = m.Groups[2].ToString();
      else
        pcc = App.UIHelper.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;

      var namePrefix = m.Groups[3].ToString();

      // Fetches the first page of personal file names that start with the prefix.
      var response = factory.ListPersonalClientFiles(isTravelocity, pcc, namePrefix);

      var results = response.ClientFileNames.ToList();

      // A page of 500 or more names triggers another page, and paging ends at the first shorter
      // page. For example, pages of 500, 500 and 120 give 1120 names. ListMoreClientFiles receives
      // no PCC or prefix, so it is called only right after ListPersonalClientFiles on the same
      // factory.
      var currentResults = results;
      while(currentResults.Count >= 500)
      {
        currentResults = factory.ListMoreClientFiles().ClientFileNames.ToList();
        results.AddRange(currentResults);
      }

      var personalFileNames = results.AsReadOnly();

      List<ClientFileListItem> listItems = new List<ClientFileListItem>();
      ClientFileListItem item;
      foreach(string fileName in personalFileNames)
      {
        // Each name becomes a personal-file row, with the typed prefix stored as the parent title
        // and the flag set to not show it.
        item = new ClientFileListItem(ClientFileType.PersonalFile, fileName, namePrefix, false);
        listItems.Add(item);
      }

      // With no names, the error is the response's Errors joined with no separator. If Errors is
      // empty, Aggregate throws InvalidOperationException, which reaches the handler's generic
      // catch and shows a dialog.
      if(personalFileNames.Count > 0)
        cfDisplay = new ClientFileList(ClientFileType.PersonalFile, listItems, pcc, false, false);
      else
        error = response.Errors.Aggregate((a, b) =>
        {
          return a + b;
        });

      return cfDisplay;
    }

    /// <summary>
    /// Turns search results into list rows. Personal rows show a parent title, taken from each
    /// result's BusinessTitle or else from parentFileTitle. Business rows have an empty parent that
    /// is not shown, and any other file type gives an empty title.
    /// </summary>
    private List<ClientFileListItem> GetClientFileListItems(ClientFileType fileType, ClientFileResponse cfResponse, string parentFileTitle)
    {
      List<ClientFileListItem> cfListItems = new List<ClientFileListItem>();

      string title, parentTitle;
      bool displayParentTitle;
      ClientFileListItem item;

      foreach(Fenvato.TravelData.ClientFile cf in cfResponse.SearchResults)
      {
        // The row fields are reset on each pass so values from the previous result never carry
        // over.
        title = string.Empty;
        parentTitle = string.Empty;
        displayParentTitle = false;

        if(fileType == ClientFileType.PersonalFile)
        {
          title = cf.PersonalTitle;
          parentTitle = !string.IsNullOrEmpty(cf.BusinessTitle) ? cf.BusinessTitle : parentFileTitle;
          displayParentTitle = true;
        }
        else if(fileType == ClientFileType.BusinessFile)
          title = cf.BusinessTitle;

        item = new ClientFileListItem(fileType, title, parentTitle, displayParentTitle);

        cfListItems.Add(item);
      }

      return cfListItems;
    }
    #endregion

    #region "Event handlers"
    /// <summary>
    /// Handles any command sent to the terminal
    /// </summary>
    /// <param name="sender">The event source</param>
    /// <param name="e">The terminal entry being sent</param>
    private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
    {
      // The entry is upper-cased once, so the prefix checks and the later patterns act without
      // regard to case.
      var command = e.TerminalEntry.ToUpper();
      var error = string.Empty;
      var commandMatched = false;
      SmartParagraph clientFileDisplay = null;

      try
      {

        // Only the first character (C or S) is removed, leaving the "*..." form that
        // GetClientFileDisplay's pattern expects. Entries such as "C*CTY/" or "S*AIR/" return at
        // once and go to the host untouched.
        if(command.StartsWith("C*") || command.StartsWith("S*"))
        {
          if(Regex.IsMatch(command, @"^(C|S)\*(CTY|AIR)/", RegexOptions.IgnoreCase))
            return;

          clientFileDisplay = GetClientFileDisplay(command.Substring(1), out commandMatched, out error);
        }
        else if(command.StartsWith("CLP/") || command.StartsWith("SLP/"))
          clientFileDisplay = GetClientFileList(command.Substring(1), out commandMatched, out error);
        else if(command.StartsWith("#C"))
        {
          // #CNM turns client file line numbers on and #CUN turns them off. The setting is saved,
          // so it lasts across sessions. Any other #C entry is left unmatched and sent to the
          // host.
          if(command.Equals("#CNM", StringComparison.OrdinalIgnoreCase))
          {
            Settings.Default.HideClientFileLineNumbers = false;
            Settings.Default.Save();
            commandMatched = true;
          }
          else if(command.Equals("#CUN", StringComparison.OrdinalIgnoreCase))
          {
            Settings.Default.HideClientFileLineNumbers = true;
            Settings.Default.Save();
            commandMatched = true;
          }
        }
      }
      catch(DesktopUserNotSignedOnException)
      {
        Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in TerminalPreSend event handler");
        throw;
      }
      catch(DesktopGeneralException)
      {
        Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing TerminalPreSend method");
        throw;
      }
      catch(DesktopKeyboardLockedException)
      {
        Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing TerminalPreSend method");
        throw;
      }

      catch(DesktopInvalidXmlOrVersionException)
      {
        Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
        throw;
      }
      catch(DesktopResponseNullException)
      {
        Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
        throw;
      }
      catch(Exception ex)
      {
        App.UIHelper.ShowMessageDialog(ex.Message);
        // After the dialog the entry is still treated as matched, so a failed client-file command
        // is consumed rather than sent to the host.
        commandMatched = true;
      }

      // For a matched entry, the code shows the display, or else prints the error, or else (as for
      // #CNM and #CUN) clears the text after the active start-of-message marker.
      if(commandMatched)
      {
        if(clientFileDisplay != null)
          App.UIHelper.SetTerminalContent(e.TEControl, clientFileDisplay, true);
        else if(error != string.Empty)
          App.UIHelper.ShowMessageInTerminal(error, e.TEControl);
        else
          App.UIHelper.ClearTextAfterActiveSOM(App.UIHelper.CurrentTEControl);

        // Blanking the entry and setting Handled keeps the matched command from reaching the host.
        // Unmatched entries skip this block and are sent as typed.
        e.TerminalEntry = "";
        e.Handled = true;
      }
    }
    #endregion
  }

  #endregion

  #region "ClientFileListItem Class"

  /// <summary>
  /// One row of a client file list: its file type, its title, its parent title and whether that
  /// parent title is marked for display. All four are set by the constructor and stay settable
  /// afterwards.
  /// </summary>
  public class ClientFileListItem
  {
    public ClientFileListItem(ClientFileType type, string title, string parentTitle, bool displayParentTitle)
    {
      FileType = type;
      Title = title;
      ParentTitle = parentTitle;
      DisplayParentTitle = displayParentTitle;
    }

    public ClientFileType FileType { get; set; }
    public string Title { get; set; }
    public string ParentTitle { get; set; }
    public bool DisplayParentTitle { get; set; }
  }
  #endregion
}
