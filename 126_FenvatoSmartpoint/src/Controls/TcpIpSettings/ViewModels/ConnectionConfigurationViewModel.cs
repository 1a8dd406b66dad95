/*
 * Backs a dialog that lists TCP/IP host connections stored in an XML file under the local
 * application data folder, and lets the user edit, add, copy or delete them and pick a default.
 * The constructor builds the file path and loads the file into an XmlDocument kept in a field. It
 * then exposes one model per connection node as an observable list. Edit, new and copy open a
 * modal edit window on a clone or a fresh model. If that window reports a save, SaveConnections
 * changes the matching XML nodes and writes the whole document back to disk before the list itself
 * is updated. When HostAccess reports an ini file path, added, edited and deleted connection nodes
 * are also passed to it. Deletions and saved edits set a flag, and closing the dialog then shows a
 * restart message.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Xml;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.TcpIpSettings.Helper;
using Fenvato.Smartpoint.Controls.TcpIpSettings.Models;
using Fenvato.Smartpoint.Controls.TcpIpSettings.Views;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.TravelData.Helpers;
using System.Collections.ObjectModel;
using Fenvato.HostAccess;
using Fenvato.Smartpoint.Properties;

#endregion

namespace Fenvato.Smartpoint.Controls.TcpIpSettings.ViewModels
{
  /// <summary>
  /// View model for the connection list dialog. The XML document and the observable list are kept
  /// in step by hand: every command changes the document first and then the list.
  /// </summary>
  public class ConnectionConfigurationViewModel : SimpleViewModelBase
  {
    #region Fields

    /// <summary>
    /// Bound list of connection models. It is replaced once in the constructor and after that
    /// changed only in place.
    /// </summary>
    private ObservableCollection<ConnectionConfigurationModel> connectionList;
    private ConnectionConfigurationModel currentConnection;
    /// <summary>
    /// In-memory copy of the connections file. Every save edits this document and writes it out
    /// whole, so LoadConnections must have set it before any command runs.
    /// </summary>
    private XmlDocument connectionsFile;
    private string connectionsFileName;

    /// <summary>
    /// True only while the list holds at least one connection. It is recomputed after loading,
    /// after a delete and after a saved edit.
    /// </summary>
    private bool fullEditEnabled;
    /// <summary>
    /// Set by a delete or a saved edit, and read once when the dialog closes.
    /// </summary>
    private bool restartSuggested;

    #endregion

    #region Constructor

    /// <summary>
    /// Commands are wired first. The file path is built from the local app data folder, the
    /// application folder and the file name. LoadConnections also sets connectionsFile and
    /// FullEditEnabled as side effects.
    /// </summary>
    public ConnectionConfigurationViewModel()
    {
      EditCommand = new RelayCommand(x => this.EditCommandExecute());
      NewCommand = new RelayCommand(x => this.NewCommandExecute());
      CopyCommand = new RelayCommand(x => this.CopyCommandExecute());
      DeleteCommand = new RelayCommand(x => this.DeleteCommandExecute());
      SetDefaultCommand = new RelayCommand(x => this.SetDefaultCommandExecute());
      CloseCommand = new RelayCommand(x => this.CloseCommandExecute());

      connectionsFileName = Path.Combine(InstalledData.LocalAppDataFolder.FullName, Globals.SmartpointApplicationFolder, Globals.ConnectionConfigurationFile);
      ConnectionList = new ObservableCollection<ConnectionConfigurationModel>(LoadConnections());
      // Selects the first connection, or null when the file is missing or holds no connections.
      CurrentConnection = ConnectionList.FirstOrDefault();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Can be null when the list is empty, so edit, copy and delete check for it before use. The
    /// setter raises the change notification even when the value is unchanged.
    /// </summary>
    public ConnectionConfigurationModel CurrentConnection
    {
      get { return currentConnection; }
      set
      {
        currentConnection = value;
        OnPropertyChanged("CurrentConnection");
      }
    }

    public ObservableCollection<ConnectionConfigurationModel> ConnectionList
    {
      get { return connectionList; }
      set
      {
        connectionList = value;
        OnPropertyChanged("ConnectionList");
      }
    }

    public ICommand EditCommand { get; private set; }
    public ICommand NewCommand { get; private set; }
    public ICommand CopyCommand { get; private set; }
    public ICommand DeleteCommand { get; private set; }
    public ICommand SetDefaultCommand { get; private set; }
    public ICommand CloseCommand { get; private set; }

    public bool FullEditEnabled
    {
      get { return fullEditEnabled; }
      set
      {
        fullEditEnabled = value;
        OnPropertyChanged("FullEditEnabled");
      }
    }

    #endregion

    #region Commands

    #region Command - Edit

    /// <summary>
    /// Does nothing without a selection, because OpenEditWindow clones CurrentConnection for this
    /// action.
    /// </summary>
    private void EditCommandExecute()
    {
      if (CurrentConnection != null)
      {
        OpenEditWindow(ConnectionConfigurationEditViewModel.EditWindowActions.EditConnection);
      }
    }

    #endregion

    #region Command - New

    /// <summary>
    /// Needs no selection, since the edit window starts from a fresh model.
    /// </summary>
    private void NewCommandExecute()
    {
      OpenEditWindow(ConnectionConfigurationEditViewModel.EditWindowActions.NewConnection);
    }

    #endregion

    #region Command - Copy

    /// <summary>
    /// Needs a selection because the copy starts as a clone of CurrentConnection.
    /// </summary>
    private void CopyCommandExecute()
    {
      if (CurrentConnection != null)
      {
        OpenEditWindow(ConnectionConfigurationEditViewModel.EditWindowActions.CopyConnection);
      }
    }

    #endregion

    #region Command - Delete

    /// <summary>
    /// The delete is written to the file at once. SaveConnections must run before Remove, because
    /// DeleteConnectionNode counts the list and looks for another default while the deleted model
    /// is still in it. Example: with entries A (default) and B, deleting A finds a count of 2, so B
    /// is made default; only then is A removed and B selected.
    /// </summary>
    private void DeleteCommandExecute()
    {
        if (CurrentConnection != null)
      {
        SaveConnections(ConnectionConfigurationEditViewModel.EditWindowActions.DeleteConnection,
          CurrentConnection, CurrentConnection.Name);   
        ConnectionList.Remove(CurrentConnection);
        CurrentConnection = ConnectionList.FirstOrDefault();
 
        if (ConnectionList.Count == 0)
        {
          FullEditEnabled = false;
        }

        restartSuggested = true;
      }
    }

    #endregion

    #region Command - SetDefault

    /// <summary>
    /// Marks only the selected model as default by comparing each entry with CurrentConnection.
    /// </summary>
    private void SetDefaultCommandExecute()
    {      
      // Clear Default Connections  
      ConnectionList.ToList().ForEach(x => x.DefaultConnection = x.Equals(this.CurrentConnection));

      // Writes the selected name into the default node. The edit save that follows rewrites that
      // connection's node under its unchanged name and writes the file.
      SaveDefaultConnectionNode(CurrentConnection);
      SaveConnections(ConnectionConfigurationEditViewModel.EditWindowActions.EditConnection, CurrentConnection, CurrentConnection.Name);
      // Raised again so the view re-reads the default flags, which were changed on the existing
      // models.
      OnPropertyChanged("ConnectionList");
    }

    #endregion

    #region Command - Close

    private void CloseCommandExecute()
    {
      // The parent dialog is found by the full type name of its view.
      var parentSmartpointWindow = UIHelper.Instance.GetSmartDialogWindow("Fenvato.Smartpoint.Controls.TcpIpSettings.Views.HostConfigurationSettingsDialogView");

      parentSmartpointWindow.Close();

      // The restart message comes only after the window is closed, and only if something was
      // deleted or saved.
      if (restartSuggested)
      {
        TcpIpHelper.DisplayRestartMessage();
      }
    }

    #endregion

    #endregion

    //-- Methods

    #region LoadConnections

    private List<ConnectionConfigurationModel> LoadConnections()
    {
      //Create List to hold existing connection entities
      var connections = new List<ConnectionConfigurationModel>();

      // The default connection name is read from the first match of the default node. The file is
      // expected to contain that node.
      if (File.Exists(connectionsFileName))
      {
        connectionsFile = new XmlDocument();
        connectionsFile.Load(connectionsFileName);

        XmlNodeList defConnection = connectionsFile.SelectNodes(Globals.DefaultConnection);
        string defaultConName = defConnection.Item(0).InnerText;

        foreach (XmlNode connection in connectionsFile.SelectNodes(Globals.AllHostConnectionsXmlNode))
        {
          bool useDns;
          // TryParse leaves false when a node is missing or its text is not a boolean, so absent
          // flags load as false.
          bool.TryParse(connection.ToString(Globals.UseDnsXmlNode), out useDns);
          bool useSSL;
          bool.TryParse(connection.ToString(Globals.UseSsl), out useSSL);
          bool forceDownload;
          bool.TryParse(connection.ToString(Globals.ForceDownloadXmlNode), out forceDownload);

          var ccm = new ConnectionConfigurationModel();
          
          ccm.Name = connection.ToString(Globals.HostNameXmlNode);
          ccm.ClientID = connection.ToString(Globals.ClientIdNode);
          ccm.PrimaryIPCS = new IpClass(connection.ToString(Globals.PrimaryIpcsXmlNode));
          ccm.SecondaryIPCS = new IpClass(connection.ToString(Globals.SecoundaryIpcsXmlNode));
          ccm.UseDNS = useDns;
          // The fixed-address flag is not stored; it is always the opposite of UseDNS.
          ccm.UseFixedServerAddresses = !ccm.UseDNS;
          ccm.ConfigurationServerName = connection.ToString(Globals.ConfigurationServerNameXmlNode);
          ccm.IPConcentrator = connection.ToString(Globals.IpConcentratorXmlNode);
          ccm.ForceDownload = forceDownload;
          // Default is found by name comparison, so two connections with the same name as the
          // default node would both load as default.
          ccm.DefaultConnection = defaultConName == connection.ToString(Globals.HostNameXmlNode);
          ccm.UseSSL = useSSL;
          ccm.SSLServerAddress = connection.ToString(Globals.SslServerAddress);
          LoadKeyboardMode(ccm, connection);

          connections.Add(ccm);
        }
      }
      else
      {
        // No file yet: start the document with the default and list nodes that saving fills.
        connectionsFile = new XmlDocument();
        connectionsFile.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><Root_Section><MainSection /><Connections_List /></Root_Section>");
      }

      // Enables full editing only when at least one connection was loaded; a new empty document
      // leaves it off.
      if (connections.Count > 0)
      {
        FullEditEnabled = true;
      }
      else
      {
        FullEditEnabled = false;
      }

      return connections;      
    }
    #endregion

    /// <summary>
    /// *Private* - Load the Keyboard Mode
    /// </summary>
    /// <param name="connectionConfiguration">Connection Configuration to populate</param>
    /// <param name="node">XML Node to read</param>
    private void LoadKeyboardMode(ConnectionConfigurationModel connectionConfiguration, XmlNode node)
    {
      // Legacy support for connection.ini
      if (node.ToString(Globals.ConnectionCharacterMapOut) == null)
      {
        // A node without a terminal map-out entry is treated as a legacy entry and gets the mapped
        // file pairs. As in AddNewKeyboardModeNodes, the terminal and structured pairs run in
        // opposite directions.
        connectionConfiguration.TerminalCharacterMapOutFile = Globals.ElsavanToWindowsMapFile;
        connectionConfiguration.TerminalCharacterMapInFile = Globals.WindowsToElsavanMapFile;
        connectionConfiguration.StructuredCharacterMapOutFile = Globals.WindowsToElsavanMapFile;
        connectionConfiguration.StructuredCharacterMapInFile = Globals.ElsavanToWindowsMapFile;
      }
      else
      {
        connectionConfiguration.TerminalCharacterMapOutFile = node.ToString(Globals.ConnectionCharacterMapOut);
        connectionConfiguration.TerminalCharacterMapInFile = node.ToString(Globals.ConnectionCharacterMapIn);
        connectionConfiguration.StructuredCharacterMapOutFile = node.ToString(Globals.FreeCharacterMapOut);
        connectionConfiguration.StructuredCharacterMapInFile = node.ToString(Globals.FreeCharacterMapIn);
      }

      // Retrieving Kebyoard Mode from connection.ini
      if (string.IsNullOrEmpty(node.ToString(Globals.ConnectionKeyboardMode)))
      {
        // With no stored mode, the mode is inferred from the terminal map-out file. Example: a
        // legacy node has been given the ElsavanToWindows map-out file just above, so it becomes
        // ElsavanMapped. Any other file leaves KeyboardMode at its model default.
        if (connectionConfiguration.TerminalCharacterMapOutFile.Equals(Globals.StandardWindowsOutMapFile))
        {
          connectionConfiguration.KeyboardMode = ConnectionConfigurationModel.KeyboardModes.StandardWindows;
        }
        else if (connectionConfiguration.TerminalCharacterMapOutFile.Equals(Globals.ElsavanToWindowsMapFile))
        {
          connectionConfiguration.KeyboardMode = ConnectionConfigurationModel.KeyboardModes.ElsavanMapped;
        }
      }
      else
      {
        // A stored mode is compared with the enum descriptions, which are the same text
        // AddNewKeyboardModeNodes writes. Unknown text leaves the mode unchanged.
        var isCharacterMappingValue = node.ToString(Globals.ConnectionKeyboardMode).Equals(ConnectionConfigurationModel.KeyboardModes.StandardWindows.ToDescription());
        
        if (isCharacterMappingValue)
        {
          connectionConfiguration.KeyboardMode = ConnectionConfigurationModel.KeyboardModes.StandardWindows;
        }
        else if (node.ToString(Globals.ConnectionKeyboardMode).Equals(ConnectionConfigurationModel.KeyboardModes.ElsavanMapped.ToDescription()))
        {
          connectionConfiguration.KeyboardMode = ConnectionConfigurationModel.KeyboardModes.ElsavanMapped;
        }
      }
    }

    #region OpenEditWindow

    /// <summary>
    /// Builds a modal edit window and prepares a working copy for the action. After the window
    /// closes, it persists the copy and updates the list only if the edit view model reports a
    /// save.
    /// </summary>
    private void OpenEditWindow(ConnectionConfigurationEditViewModel.EditWindowActions action)
    {
      var sw = UIHelper.Instance.CreateNewSmartDialogWindow(Globals.ConnectionEditViewType);
      // Without a current terminal control the window gets no owner and saving on close is turned
      // off. Otherwise it is owned by the terminal's window.
      if (UIHelper.Instance.CurrentTEControl == null)
      {
          sw.AutosaveOnWindowClosing = false;
      }
      else
      {
          sw.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);
      }

      sw.Title = Resources.CONNECTION_TCPIP_EDIT_WINDOW_TITLE;

      
      sw.ResizeMode = System.Windows.ResizeMode.NoResize;
      sw.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;

      // Stays null for actions other than edit, copy and new, so the save branch below does
      // nothing for them.
      ConnectionConfigurationModel testConnection = null;
      // Captured before the dialog opens, because an edit may rename the connection and the XML
      // node is found by its old name. Example: renaming HostA to HostB still locates the node
      // named HostA.
      string currentConName = (CurrentConnection == null) ? String.Empty : CurrentConnection.Name;

      switch (action)
      {
        case ConnectionConfigurationEditViewModel.EditWindowActions.EditConnection:
          // Editing a clone means that cancelling leaves the listed model untouched.
          testConnection = (ConnectionConfigurationModel)CurrentConnection.Clone();
          break;
        case ConnectionConfigurationEditViewModel.EditWindowActions.CopyConnection:
          testConnection = (ConnectionConfigurationModel)CurrentConnection.Clone();
          // A copy starts with a blank name and without the default flag, so the original keeps
          // its role as default.
          testConnection.Name = string.Empty;
          testConnection.DefaultConnection = false;
          break;
        case ConnectionConfigurationEditViewModel.EditWindowActions.NewConnection:
          testConnection = new ConnectionConfigurationModel();
          // A new connection starts with this SSL address and with ForceDownload on.
          testConnection.SSLServerAddress = "127.0.0.1|17003";
          testConnection.ForceDownload = true; //Set Default downoad config as True
          break;
      }
      // The edit view model receives the working copy, the action and the live list.
      var eVm = new ConnectionConfigurationEditViewModel(testConnection, action, ConnectionList);
      var view = new ConnectionConfigurationEditView { DataContext = eVm };
      sw.Content = view;
      sw.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
      // ShowDialog blocks until the window closes. Its result is not used; the decision comes from
      // eVm.SaveChanges.
      var showDialogResult = sw.ShowDialog();

      if (eVm.SaveChanges)            
      {
        
        if (testConnection != null)
        {
          // The first connection ever saved becomes default. This is set before saving so that
          // AddNewConnectionNodes writes its name into the default node.
          if (ConnectionList.Count == 0)
          {
            testConnection.DefaultConnection = true;
          }

          if (SaveConnections(action, testConnection, currentConName) == true)
          {
            testConnection.HasChanged = true;

            if (action == ConnectionConfigurationEditViewModel.EditWindowActions.NewConnection || 
              action == ConnectionConfigurationEditViewModel.EditWindowActions.CopyConnection)
            {
              // New and copied connections are appended using the model held by the edit view
              // model.
              ConnectionList.Add(eVm.Connection);
            }
            else
            {
              // IndexOf still finds the original model, because the edit worked on a clone. The
              // clone replaces it in that slot and becomes the selection.
              ConnectionList[ConnectionList.IndexOf(CurrentConnection)] = testConnection;

              CurrentConnection = testConnection;
            }
          }
        }

        FullEditEnabled = ConnectionList.Count > 0 ? true : false;

        // Set whenever the dialog reports a save, even if SaveConnections returned false.
        restartSuggested = true;
      }
    }

    #endregion

    /// <summary>
    /// Sends the action to the matching node operation and returns its result. The file is written
    /// after every call, even when no node matched.
    /// </summary>
    private bool SaveConnections(ConnectionConfigurationEditViewModel.EditWindowActions action, ConnectionConfigurationModel editConnection, string oldName)
    {
      var saved = false;

      switch (action)
      {
        case ConnectionConfigurationEditViewModel.EditWindowActions.NewConnection:
        case ConnectionConfigurationEditViewModel.EditWindowActions.CopyConnection:
          saved = AddNewConnectionNodes(editConnection);         
          break;
        case ConnectionConfigurationEditViewModel.EditWindowActions.EditConnection:
          saved = EditConnectionNodes(editConnection,oldName);
          break;
        case ConnectionConfigurationEditViewModel.EditWindowActions.DeleteConnection:
          saved = DeleteConnectionNode(editConnection);
          break;
      }

      connectionsFile.Save(connectionsFileName);

      return saved;
    }

    #region AddNewConnectionNodes

    /// <summary>
    /// *Private* - Add new Connection to the xml file
    /// </summary>
    /// <param name="editConnection">A given instance of the host model to Add</param>
    /// <returns></returns>
    private bool AddNewConnectionNodes(ConnectionConfigurationModel editConnection)
    {
      // New connection nodes are appended under the host root node, so they are listed last on the
      // next load.
      var root = connectionsFile.SelectSingleNode(Globals.HostRootNodeXmlNode);

      // Add connection node
      var connectionNode = root.AddNode(Globals.HostNode);

      string primaryIPCS = editConnection.PrimaryIPCS.ToString();
      string secondaryIPCS = editConnection.SecondaryIPCS.ToString();

      var hostNode = connectionNode.AddNode(Globals.HostNameXmlNode, editConnection.Name);

      var clientNode = connectionNode.AddNode(Globals.ClientIdNode, editConnection.ClientID);

      // An address whose text is "..." is stored as an empty node value instead of that text.
      var ipcs1ode = connectionNode.AddNode(Globals.PrimaryIpcsXmlNode, primaryIPCS == "..." ? null : primaryIPCS);
      var ipcs2ode = connectionNode.AddNode(Globals.SecoundaryIpcsXmlNode, secondaryIPCS == "..." ? null : secondaryIPCS);
      var useDnsNode = connectionNode.AddNode(Globals.UseDnsXmlNode, editConnection.UseDNS ? Globals.True : Globals.False);
      var configurationServerNameNode = connectionNode.AddNode(Globals.ConfigurationServerNameXmlNode, editConnection.ConfigurationServerName);
      connectionNode.AddNode(Globals.IpConcentratorXmlNode, editConnection.IPConcentrator);
      var forceDownloadNode = connectionNode.AddNode(Globals.ForceDownloadXmlNode, editConnection.ForceDownload ? Globals.True : Globals.False);
      var useSSLNode = connectionNode.AddNode(Globals.UseSsl, editConnection.UseSSL ? Globals.True : Globals.False);
      // The SSL address is kept only while SSL is on, so turning SSL off discards a stored
      // address.
      connectionNode.AddNode(Globals.SslServerAddress, editConnection.UseSSL ? editConnection.SSLServerAddress : string.Empty);
      var emUlationTypeNode = connectionNode.AddNode(Globals.ConnectionEmulationType, Globals.True);
      
      // add keyboard mode nodes
      AddNewKeyboardModeNodes(connectionNode, editConnection);

      // Workaround because of a random exception
      connectionNode.AddNode(Globals.IpConcentratorXmlNode, null);
      
      // Writes the default node only when this model is flagged default, for example the first
      // connection saved.
      SaveDefaultConnectionNode(editConnection);

      // The finished connection node is also passed to HostAccess when it reports an ini file
      // path.
      if (Fenvato.HostAccess.HostAccess.ExistIniFilePath)
      {
        Fenvato.HostAccess.HostAccess.Instance.AddElsavanConnection(connectionNode);
      }

      // Always returns true once the nodes are appended.
      return true;
    }

    /// <summary>
    /// *Private* - Add new Connection to the xml file
    /// </summary>
    /// <param name="connectionNode">A given XML node which contains the connection informations</param>
    /// <param name="editConnection">A given instance of the host model to Add</param>
    private void AddNewKeyboardModeNodes(XmlNode connectionNode, ConnectionConfigurationModel editConnection)
    {
      // The mode description is written first. For the two known modes it is followed by four map
      // file nodes and an embedded-commands flag. EditKeyboardModeNodes later expects to find each
      // of these nodes.
      connectionNode.AddNode(Globals.ConnectionKeyboardMode, editConnection.KeyboardMode.ToDescription());

      switch (editConnection.KeyboardMode)
      {
        case ConnectionConfigurationModel.KeyboardModes.StandardWindows:
          var characterMapOutNode = connectionNode.AddNode(Globals.ConnectionCharacterMapOut, Globals.StandardWindowsOutMapFile);
          var characterMapInNode = connectionNode.AddNode(Globals.ConnectionCharacterMapIn,
                                                          Globals.StandardWindowsInMapFile);
          var freeCharacterMapOutNode = connectionNode.AddNode(Globals.FreeCharacterMapOut,
                                                               Globals.WindowsToNoMapFile);
          var freeCharacterMapInNode = connectionNode.AddNode(Globals.FreeCharacterMapIn,
                                                              Globals.NoMapToWindowsFile);
          // Standard Windows mode turns embedded commands on; the mapped mode below turns them
          // off.
          var embeddedCommandsNode = connectionNode.AddNode(Globals.EmbeddedCommandsXmlNode, Globals.True);
          
          break;
        case ConnectionConfigurationModel.KeyboardModes.ElsavanMapped:
          var gmCharacterMapOutNode = connectionNode.AddNode(Globals.ConnectionCharacterMapOut, Globals.ElsavanToWindowsMapFile);
          var gmCharacterMapInNode = connectionNode.AddNode(Globals.ConnectionCharacterMapIn,
                                                            Globals.WindowsToElsavanMapFile);
          var gmFreeCharacterMapOutNode = connectionNode.AddNode(Globals.FreeCharacterMapOut,
                                                                 Globals.WindowsToElsavanMapFile);
          var gmFreeCharacterMapInNode = connectionNode.AddNode(Globals.FreeCharacterMapIn,
                                                                Globals.ElsavanToWindowsMapFile);
          var gmEmbeddedCommandsNode = connectionNode.AddNode(Globals.EmbeddedCommandsXmlNode, Globals.False);
          
          break;
    }
    }
    #endregion

    #region EditConnectionNodes

    /// <summary>
    /// Finds the first connection whose stored name equals oldName and overwrites each child's text
    /// in place. Each child must already exist, as AddNewConnectionNodes creates them. Returns
    /// false and changes nothing when no name matches.
    /// </summary>
    private bool EditConnectionNodes(ConnectionConfigurationModel editConnection,string oldName)
    {
      bool value = false;
      foreach (XmlNode connection in connectionsFile.SelectNodes(Globals.AllHostConnectionsXmlNode))
      {
        if (connection.ToString(Globals.HostNameXmlNode) == oldName)
        {
          string primaryIPCS = editConnection.PrimaryIPCS.ToString();
          string secondaryIPCS = editConnection.SecondaryIPCS.ToString();
          
          // The name is overwritten first; the match was already made on the old name.
          connection.SelectNodes(Globals.HostNameXmlNode).Item(0).InnerText = editConnection.Name;          
          connection.SelectNodes(Globals.ClientIdNode).Item(0).InnerText = editConnection.ClientID;
          connection.SelectNodes(Globals.PrimaryIpcsXmlNode).Item(0).InnerText = primaryIPCS == "..." ? string.Empty : primaryIPCS;
          connection.SelectNodes(Globals.SecoundaryIpcsXmlNode).Item(0).InnerText = secondaryIPCS == "..." ? string.Empty : secondaryIPCS;
          connection.SelectNodes(Globals.UseDnsXmlNode).Item(0).InnerText = editConnection.UseDNS ? Globals.True : Globals.False;
          connection.SelectNodes(Globals.ConfigurationServerNameXmlNode).Item(0).InnerText = editConnection.ConfigurationServerName;
          connection.SelectNodes(Globals.IpConcentratorXmlNode).Item(0).InnerText = editConnection.IPConcentrator;
          connection.SelectNodes(Globals.ForceDownloadXmlNode).Item(0).InnerText = editConnection.ForceDownload ? Globals.True : Globals.False;
          connection.SelectNodes(Globals.UseSsl).Item(0).InnerText = editConnection.UseSSL ? Globals.True : Globals.False;
          connection.SelectNodes(Globals.SslServerAddress).Item(0).InnerText = editConnection.UseSSL ? editConnection.SSLServerAddress : string.Empty;

          EditKeyboardModeNodes(connection, editConnection);

          // Uses the new name, so renaming the default connection also updates the default node.
          SaveDefaultConnectionNode(editConnection);
          if (Fenvato.HostAccess.HostAccess.ExistIniFilePath)
          {
            Fenvato.HostAccess.HostAccess.Instance.UpdateElsavanConnection(connection);
          }
          value = true;
          break;            
        }
      }

      return value;
    }

    /// <summary>
    /// *Private * - Update a specified host entity in the xml file
    /// </summary>
    /// <param name="connectionNode">A given XML node which contains the connection informations</param>
    /// <param name="editConnection">A given instance of the host model to Edit</param>
    private void EditKeyboardModeNodes(XmlNode connectionNode, ConnectionConfigurationModel editConnection)
    {
      // Rewrites the mode and the map and embedded-command nodes with the same values
      // AddNewKeyboardModeNodes writes. Any other mode leaves them unchanged.
      switch (editConnection.KeyboardMode)
      {
        case ConnectionConfigurationModel.KeyboardModes.StandardWindows:
          connectionNode.SelectNodes(Globals.ConnectionKeyboardMode).Item(0).InnerText = ConnectionConfigurationModel.KeyboardModes.StandardWindows.ToDescription();
          connectionNode.SelectNodes(Globals.ConnectionCharacterMapOut).Item(0).InnerText = Globals.StandardWindowsOutMapFile;
          connectionNode.SelectNodes(Globals.ConnectionCharacterMapIn).Item(0).InnerText = Globals.StandardWindowsInMapFile;
          connectionNode.SelectNodes(Globals.FreeCharacterMapOut).Item(0).InnerText = 
                                                                               Globals.WindowsToNoMapFile;
          connectionNode.SelectNodes(Globals.FreeCharacterMapIn).Item(0).InnerText = 
                                                                              Globals.NoMapToWindowsFile;
          connectionNode.SelectNodes(Globals.EmbeddedCommandsXmlNode).Item(0).InnerText = Globals.True;
          
          break;
        case ConnectionConfigurationModel.KeyboardModes.ElsavanMapped:
          connectionNode.SelectNodes(Globals.ConnectionKeyboardMode).Item(0).InnerText = ConnectionConfigurationModel.KeyboardModes.ElsavanMapped.ToDescription();
          connectionNode.SelectNodes(Globals.ConnectionCharacterMapOut).Item(0).InnerText = Globals.ElsavanToWindowsMapFile;
          connectionNode.SelectNodes(Globals.ConnectionCharacterMapIn).Item(0).InnerText = Globals.WindowsToElsavanMapFile;
          connectionNode.SelectNodes(Globals.FreeCharacterMapOut).Item(0).InnerText = Globals.WindowsToElsavanMapFile;
          connectionNode.SelectNodes(Globals.FreeCharacterMapIn).Item(0).InnerText = Globals.ElsavanToWindowsMapFile;
          connectionNode.SelectNodes(Globals.EmbeddedCommandsXmlNode).Item(0).InnerText = Globals.False;
          break;
      }
    }
    #endregion

    #region DeleteConnectionNode

    /// <summary>
    /// *Private* - Delete the Connection from the xml file
    /// </summary>
    /// <param name="editConnection">A given instance of the host model to Delete</param>
    private bool DeleteConnectionNode(ConnectionConfigurationModel editConnection)
    {
      bool value = false;
      // Removes the first connection node whose name matches. The caller has not yet removed the
      // model from ConnectionList, so a count of 1 means this is the last connection.
      foreach (XmlNode connection in connectionsFile.SelectNodes(Globals.AllHostConnectionsXmlNode))
      {
        if (connection.ToString(Globals.HostNameXmlNode) == editConnection.Name)
        {
          var oldConnection = connectionsFile.SelectSingleNode(Globals.HostRootNodeXmlNode).RemoveChild(
                        connection);          
          if (editConnection.DefaultConnection)
          {
            // If there is only one connection existing before remove then delete default connection on connection.ini/defaultConnection
            if(ConnectionList.Count == 1)
            {
              // Clearing the default node leaves no name to match, so no connection loads as
              // default.
              ClearDefaultConnectionNode();
            }
            else
            {
              // Change first connection be to default
              var defaultConnection = ConnectionList.Where(x=>! x.Equals(editConnection)).FirstOrDefault();
              // The first other model is flagged default and its name written to the default node.
              // Example: deleting default A from [A, B] makes B default.
              defaultConnection.DefaultConnection = true;
              SaveDefaultConnectionNode(defaultConnection);
            }
          }
         
          value = true;

          if (Fenvato.HostAccess.HostAccess.ExistIniFilePath)
          {
            // HostAccess receives the node after it has been detached from the document.
            Fenvato.HostAccess.HostAccess.Instance.DeleteElsavanConnection(connection);
          }
          
          break;        
        }
      }
      return value; 
    }
    #endregion

    #region Default Node
    /// <summary>
    /// *Private* - Updates a specified host entities Default Connection Node in the xml file
    /// </summary>
    private void SaveDefaultConnectionNode(ConnectionConfigurationModel editConnection)
    {      
      // A null model or one not flagged default leaves the default node alone, so saving a
      // non-default connection never changes which one is default.
      if (editConnection != null && editConnection.DefaultConnection)
      {
        var DefaultCon = connectionsFile.SelectNodes(Globals.DefaultConnection);
        DefaultCon.Item(0).InnerText = editConnection.Name;        
      }
    }

    /// <summary>
    /// *Private* - Clears the default node from the xml file.
    /// </summary>
    private void ClearDefaultConnectionNode()
    {      
        var DefaultCon = connectionsFile.SelectNodes(Globals.DefaultConnection);
        // An empty value matches no connection name on the next load.
        DefaultCon.Item(0).InnerText = string.Empty;      
    }
    #endregion 
  }
}
