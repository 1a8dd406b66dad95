using System;
using System.Linq;
using System.Text;
using System.Timers;
using System.Reflection;
using System.Net;

using Fenvato.HostAccess.Communications;
using Fenvato.HostAccess.Communications.Plugin.Interface;
using Fenvato.HostAccess.Helpers;
using CDSConfiguration = Fenvato.HostAccess.GarrenixHostPlugin.CDSConfiguration;
using System.Configuration;

namespace Fenvato.HostAccess.NexusHandler
{
  /// <summary>
  /// Provides connection and low level send and receive capabilities between Worldspan and specific Pool and LEID on NexusGateway (GDAS)
  /// </summary>
  class NexusHandler
  {
    private const string cDIRPing = "#DIRMQ#PING";

    private const string MODULENAME = "Fenvato.UniversalDesktop.WorldspanHostPlugin.NexusGateway";

    private ICommunicationsPlugin gdasSSLTunnel;
    private bool connected = false;
    private bool firstDIR = true;
    private bool testSystem = false;
    private byte[] dirMessage = null;
    private byte[] msgFragment = null;

    /// <summary>
    /// This count is static, so it is shared by every handler in the process.
    /// </summary>
    private static int iReferenceCount = 0;

    private string appName = string.Empty;
    private string connectAs = string.Empty;
    private string poolName = string.Empty;
    private string leid = string.Empty;
    private CDSConfiguration.DeviceEnums deviceType = CDSConfiguration.DeviceEnums.Unknown;
    private string destinationWindow = string.Empty;

    internal NexusHandler(string applicationName)
    {
      HostAccessTracing.WriteInformation(XstringResources.GetString(XstringKeys.AppInformation, applicationName));

      try
      {
        appName = applicationName;

        Type ssl_format_plugin_type = null;
        string full_assembly_path = AppDomain.CurrentDomain.BaseDirectory + @"Protocols\Fenvato.HostAccessPlugin.CommunicationsProtocol.SSLFormatProtocol.dll";

        // The first concrete type with the communications plugin attribute is used, and its tunnel
        // events are wired before any connect.
        foreach (Type pluginType in Assembly.LoadFrom(full_assembly_path).GetTypes()) {
          if (!pluginType.IsAbstract) {
            if (pluginType.IsDefined(typeof(CommunicationsPluginAttribute), true)) {
              gdasSSLTunnel = (ICommunicationsPlugin) Activator.CreateInstance(pluginType, false);

              gdasSSLTunnel.Connected    += new EventHandler(gdasSSLTunnelConnected);
              gdasSSLTunnel.DataReceived += new DataEventHandler(gdasSSLTunnelDataReceived);
              gdasSSLTunnel.Disconnected += new EventHandler(gdasSSLTunnelDisconnected);
              break;
            }
          }
        }

        // When no plugin type is found, gdasSSLTunnel stays null; later calls then throw, and
        // those exceptions are only traced.
        if (gdasSSLTunnel == null) {
          HostAccessTracing.WriteWarning(XstringResources.GetString(XstringKeys.XSTRING_ASSEMBLY_NOT_FOUND,full_assembly_path));
        }
      }
      catch (Exception exception)
      {
        HostAccessTracing.WriteExceptionError(exception, exception.Message);
      }
    }

    #region Public Properties

    /// <summary>
    /// Gets a value indicating whether this instance is connected.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if this instance is connected; otherwise, <c>false</c>.
    /// </value>
    internal bool IsConnected
    {
      get { return connected; }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is test system.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if this instance is test system; otherwise, <c>false</c>.
    /// </value>
    internal bool IsTestSystem
    {
      get { return testSystem; }
    }

    /// <summary>
    /// Gets the LEID.
    /// </summary>
    /// <value>The LEID.</value>
    internal string LEID
    {
      get { return leid; }
    }

    /// <summary>
    /// Gets the type of the device.
    /// </summary>
    /// <value>The type of the device.</value>
    internal CDSConfiguration.DeviceEnums DeviceType
    {
      get {return deviceType;}
    }
    #endregion

    #region Internal methods
    /// <summary>
    /// Tracks the Reference Count, in the case where this object is in another object.
    /// </summary>
    /// <returns></returns>
    internal int AddRef()
    {
      iReferenceCount++;
      return NexusHandler.iReferenceCount;
    }
    /// <summary>
    /// Tracks the Reference Count, in the case where this object is in another object.
    /// </summary>
    /// <returns></returns>
    internal int DecRef()
    {
      NexusHandler.iReferenceCount--;

      // The count never drops below zero, even after unmatched DecRef calls.
      if (NexusHandler.iReferenceCount <= 0)
      {
        NexusHandler.iReferenceCount = 0;
      }

      return NexusHandler.iReferenceCount;
    }
    /// <summary>
    /// Connects to the specified gdas ip address:port to clientAs through nexus Ipgdas via the specified pool.
    /// </summary>
    /// <param name="nexusIPAddress">The nexus ip address.</param>
    /// <param name="nexusIPPort">The nexus ip port.</param>
    /// <param name="connectAs">The connect as.</param>
    /// <param name="gdasUsername">The gdas username.</param>
    /// <param name="gdasPassword">The gdas password.</param>
    /// <returns></returns>
    internal bool Connect(string nexusIPAddress, string nexusIPPort, string connectAs, string gdasUsername, string gdasPassword)
    {
      HostAccessTracing.WriteInformation(XstringResources.GetString(XstringKeys.GDASConnection, nexusIPAddress, nexusIPPort, connectAs, gdasUsername, "********"));

      bool retVal = false;

      try
      {
        this.connectAs = connectAs;

        // A gateway address containing this text marks the connection as a test system.
        if (nexusIPAddress.Contains("10.254.0.3"))
        {
          testSystem = true;
        }

        // Uses the first address that DNS resolves; a port that is not numeric throws and is only
        // traced.
        IPEndPoint remoteEP = new IPEndPoint(Dns.GetHostEntry(nexusIPAddress).AddressList[0], int.Parse(nexusIPPort));

        bool loginAsConnectAs = false;
        // Unless the GDASLoginAsConnectAs setting is "true" in any letter case, the tunnel logs in
        // with the gdas username; otherwise it uses connectAs.
        string loginSetting = ConfigurationManager.AppSettings["GDASLoginAsConnectAs"];
        if (loginSetting != null)
        {
          if (loginSetting.ToLower() == "true")
          {
            loginAsConnectAs = true;
          }
        }

        if (loginAsConnectAs)
        {
          gdasSSLTunnel.ConnectToServer("", remoteEP, connectAs, gdasPassword);
        }
        else
        {
          gdasSSLTunnel.ConnectToServer("", remoteEP, gdasUsername, gdasPassword);
        }
      }
      catch (Exception exception)
      {
        HostAccessTracing.WriteExceptionError(exception, exception.Message);
      }


      // This always returns false; success shows up later through the Connected event.
      return retVal;
    }

    /// <summary>
    /// Disconnects from the specified nexus ip address:port to clientAs through nexus Ipgdas via the specified pool.
    /// </summary>
    internal void Disconnect()
    {
      HostAccessTracing.WriteInformation(XstringResources.GetString(XstringKeys.GDASDisconnect));

      try
      {
        // The close message is queued before the tunnel is torn down, so the gateway is told the
        // session is ending.
        gdasSSLTunnel.SendAsync(NexusData.OSIClose());
        gdasSSLTunnel.DisconnectFromServer();

        connected = false;
      }
      catch (Exception exception)
      {
        HostAccessTracing.WriteExceptionError(exception, exception.Message);
      }
    }

    /// <summary>
    /// Registers the specified pool to GDAS with the deviceType.
    /// </summary>
    /// <param name="poolName">Name of the pool.</param>
    /// <param name="deviceType">Type of the device.</param>
    /// <returns></returns>
    internal bool Register(string poolName, CDSConfiguration.DeviceEnums deviceType)
    {
      HostAccessTracing.WriteInformation(XstringResources.GetString(XstringKeys.GDASRegistration, poolName, deviceType.ToString()));
      bool retVal = false;

      try
      {
        this.poolName = poolName;
        this.deviceType = deviceType;

        byte[] msg = NexusData.OSIChallengeResponse(appName, connectAs, poolName);

        gdasSSLTunnel.SendAsync(msg);
      }
      catch (Exception exception)
      {
        HostAccessTracing.WriteExceptionError(exception, exception.Message);
      }

      // This always returns false; the outcome arrives later as the Registered event.
      return retVal;
    }

    /// <summary>
    /// Sends the data via nexus.
    /// </summary>
    /// <param name="hostData">The Worldspan data.</param>
    /// <param name="dataLength">Length of the data.</param>
    /// <returns></returns>
    internal bool SendDataAsync(byte[] hostData, uint dataLength, string destinationWindow)
    {
      HostAccessTracing.WriteInformation(XstringResources.GetString(XstringKeys.GDASSendDataAsync,dataLength, destinationWindow));
      bool retVal = false;
      this.destinationWindow = destinationWindow;

      try
      {
        // For a DIR device a DIRMQ request is diverted to the handshake; everything else goes
        // straight out as a host request.
        retVal = DIRRequest(hostData, dataLength);

        if (!retVal)
        {
          gdasSSLTunnel.SendAsync(NexusData.OSIData(OSIDataTypes.HostRequest, hostData, dataLength));
          retVal = true;
        }
      }
      catch (Exception exception)
      {
        HostAccessTracing.WriteExceptionError(exception, exception.Message);
      }

      return retVal;
    }

    internal bool SendPrinterACK()
    {
      HostAccessTracing.WriteInformation(XstringResources.GetString(XstringKeys.GDASAckPrinter));
      bool retVal = false;

      try
      {
          gdasSSLTunnel.SendAsync(NexusData.OSIData(OSIDataTypes.AckPrinter));
          retVal = true;
      }
      catch (Exception exception)
      {
        HostAccessTracing.WriteExceptionError(exception, exception.Message);
      }

      return retVal;
    }
    #endregion

    #region Private methods
    private void gdasSSLTunnelConnected(object sender, EventArgs e)
    {
      try
      {
        connected = true;
      }
      catch (Exception)
      {
      }
    }

    private void gdasSSLTunnelDisconnected(object sender, EventArgs e)
    {
      try
      {
        connected = false;

        OnDisconnected(new EventArgs());
      }
      catch (Exception)
      {
      }

    }

    private void gdasSSLTunnelDataReceived(object sender, DataEventArgs e)
    {
      try
      {
        // Every incoming chunk, including rejoined fragments and split-off remainders, is parsed
        // fresh with the current device type and the window of the most recent send.
        NexusData nexusResponse = new NexusData(deviceType, e.Data, this.destinationWindow);

        // A complete reply makes any partial fragment still held stale, so it is dropped before
        // dispatch.
        if (nexusResponse.IsFullMsg)
        {
          // clear any fragmented message
          msgFragment = null;
        }

        switch (nexusResponse.OSIProtocolType)
        {
          case OSIProtocolTypes.Data:
            // RTM queries and DIR gateway status replies are used here and never passed on as
            // data.
            if (!nexusResponse.IsRTMQuery && !DIRStatus(nexusResponse))
            {
              OnDataReceived(new NexusDataReceivedEventArgs(nexusResponse));
            }
            break;

          case OSIProtocolTypes.Challenge:
            // The gateway's challenge, not the tunnel's own connect event, is what raises
            // Connected to listeners.
            OnConnected(new EventArgs());   // TCP connection Established
            break;

          case OSIProtocolTypes.Accept:
            NexusRegisteredEventArgs NexusRegistered = new NexusRegisteredEventArgs(nexusResponse.Message);
            leid = NexusRegistered.LEID;
            OnRegistered(NexusRegistered);
            break;

          case OSIProtocolTypes.Refuse:
            OnRegistered(new NexusRegisteredEventArgs());    // Not Accepted
            break;

          default:
            // Only an incomplete reply of an unlisted protocol type is held for joining;
            // incomplete Data, Challenge, Accept or Refuse replies are not buffered.
            if (!nexusResponse.IsFullMsg)
            {
              MsgFragment(e.Data);
            }
            break;
        }

        // A chunk can carry more than one reply, so any bytes past this reply's length plus the
        // minimum response size are handed back in as a new chunk. The extra 2 means a tail of two
        // bytes or fewer is dropped.
        if (e.Data.Length > (nexusResponse.MessageLength + NexusData.cMinimumResponse + 2))
        {
          // get the remainder of the fragmented message
          ProcessNextMsg(e.Data, (int)(nexusResponse.MessageLength + NexusData.cMinimumResponse));
        }

      }
      catch (Exception)
      {
      }
    }

    internal event EventHandler Connected;

    protected virtual void OnConnected(EventArgs e)
    {
      if (Connected != null)
      {
        Connected(this, e); 
      }
    }

    internal event EventHandler Disconnected;

    protected virtual void OnDisconnected(EventArgs e)
    {
      if (Disconnected != null)
      {
        Disconnected(this, e);
      }
    }

    internal event Action<object, NexusDataReceivedEventArgs> DataReceived;

    protected virtual void OnDataReceived(NexusDataReceivedEventArgs e)
    {
      if (DataReceived != null)
      {
        DataReceived(this, e);
      }
    }

    internal event Action<object, NexusRegisteredEventArgs> Registered;

    protected virtual void OnRegistered(NexusRegisteredEventArgs e)
    {
      if (Registered != null)
      {
        Registered(this, e);
      }
    } 
    #endregion

    #region DIR methods
    /// <summary>
    /// Queries the DIR and releases the host request if a DIRMQ is present.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <param name="requestLength">Length of the request.</param>
    /// <returns></returns>
    private bool DIRRequest(byte[] request, uint requestLength)
    {
      bool retVal = false;

      try
      {
        if (this.DeviceType == CDSConfiguration.DeviceEnums.DIR)
        {
          // if DIRMQ
          if ((requestLength >= cDIRPing.Length) && (request[0] == '#') && (request[1] == cDIRPing[1]) && (request[2] == cDIRPing[2]))
          {
            // save DIR request
            dirMessage = new byte[requestLength];
            System.Array.ConstrainedCopy(request, 0, dirMessage, 0, (int)requestLength);

            // The first DIR request opens the session with PASSMQ ACCENTER; later ones query the
            // DIR with a ping first. The PASSMQ send does not match the DIRMQ prefix and the ping
            // is put on the tunnel directly, so neither comes back here.
            if (this.firstDIR)
            {
              // accept and establish session
              SendDataAsync(Encoding.UTF8.GetBytes("|PASSMQ|ACCENTER"), (uint)"|PASSMQ|ACCENTER".Length, "");
            }
            else
            {
              // query the DIR with a DIRMQ PING
              gdasSSLTunnel.SendAsync(NexusData.OSIData(OSIDataTypes.HostRequest, Encoding.UTF8.GetBytes(cDIRPing), (uint)cDIRPing.Length));
            }

            // True tells SendDataAsync the request was handled here and must not also be sent as a
            // plain host request.
            retVal = true;
          }
        }
      }
      catch (Exception exception)
      {
      }

      return retVal;
    }

    /// <summary>
    /// Handles and DIR status and stops them going to Worldspan.
    /// </summary>
    /// <param name="nexusResponse">The nexus response.</param>
    /// <returns></returns>
    private bool DIRStatus(NexusData nexusResponse)
    {
      bool retVal = false;

      try
      {
        if (this.DeviceType == CDSConfiguration.DeviceEnums.DIR)
        {

          if (nexusResponse.OSIDataType == OSIDataTypes.StatusGatewayMsg)
          {
            switch (nexusResponse.Message)
            {
              // Releases the saved DIR request. This relies on dirMessage being set, which is only
              // done in DIRRequest.
              case "ACCENTER":
                // re-send DIR message
                gdasSSLTunnel.SendAsync(NexusData.OSIData(OSIDataTypes.HostRequest, dirMessage, (uint)dirMessage.Length));
                dirMessage = null;
                break;

              case "ACCCALLBACK":
                // Only the first callback sends the opening ping; after that firstDIR stays false
                // for the life of this handler.
                if (firstDIR)
                {
                  firstDIR = false;

                  // query the DIR with a DIRMQ PING
                  gdasSSLTunnel.SendAsync(NexusData.OSIData(OSIDataTypes.HostRequest, Encoding.UTF8.GetBytes(cDIRPing), (uint)cDIRPing.Length));
                }
                break;

              default:
                break;
            }


            // Every gateway status message for a DIR device is consumed, including ones not
            // matched above.
            retVal = true;
          }
        }

        if (this.DeviceType == CDSConfiguration.DeviceEnums.DIR)
        {
          // ACCDROP is consumed for a DIR device whatever its data type.
          if (nexusResponse.Message == "ACCDROP")
          {
            retVal = true;
          }

        }

      }
      catch (Exception exception)
      {
      }
      return retVal;
    }
    #endregion

    /// <summary>
    /// Joins a held fragment with the new chunk. With no fragment held, the chunk is kept; with one
    /// held, the joined buffer is parsed again and the held fragment is cleared before that, so the
    /// nested parse starts clean. Example: a held 40 bytes plus a new 25 gives a 65-byte buffer to
    /// reparse.
    /// </summary>
    private void MsgFragment(byte[] msgFragment)
    {
      try
      {
        int numBytes = msgFragment.Length;
        if (this.msgFragment != null)
        {
          numBytes += this.msgFragment.Length;
        }

        byte[] fullMsg = new byte[numBytes];

        // join the message fragments
        int idx = 0;
        if (this.msgFragment != null)
        {
          System.Array.ConstrainedCopy(this.msgFragment, 0, fullMsg, 0, this.msgFragment.Length);
          idx = this.msgFragment.Length;
        }

        System.Array.ConstrainedCopy(msgFragment, 0, fullMsg, idx, msgFragment.Length);

        if (this.msgFragment != null)
        {
          // the remaining fragment has arrived
          this.msgFragment = null;
          // reprocess the message
          gdasSSLTunnelDataReceived(this, new DataEventArgs(fullMsg));
        }
        else
        {
          // keep the fragment until the rest arrives
          this.msgFragment = fullMsg;
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Copies everything from nextMsgIndex to the end into a new buffer and parses it as if just
    /// received; this recurses once per extra reply in the chunk.
    /// </summary>
    private void ProcessNextMsg(byte[] msgBuffer, int nextMsgIndex)
    {
      // rewrite last bytes as next msg,
      // re-process using event as if received
      try
      {
        byte[] nextMsg = new byte[msgBuffer.Length - nextMsgIndex];
        System.Array.ConstrainedCopy(msgBuffer, nextMsgIndex, nextMsg, 0, nextMsg.Length);
        gdasSSLTunnelDataReceived(this, new DataEventArgs(nextMsg));
      }
      catch (Exception)
      {
      }
    }
  }

  class NexusRegisteredEventArgs : EventArgs
  {
    private const string cLEIDMarker = "LEID=";

    private States state;
    private string leid;

    /// <summary>
    /// With empty accept data, no parsing takes place, so a refused registration leaves LEID empty
    /// and State at its default.
    /// </summary>
    internal NexusRegisteredEventArgs()
      : this("")
    {
    }

    internal NexusRegisteredEventArgs(string osiAcceptData)
    {
      leid = "";

      try
      {
        if (osiAcceptData.Length > 0)
        {
          // If the marker is absent, IndexOf gives -1, so start becomes 4 and the substring fails;
          // the exception leaves leid empty and state unset. The LEID text runs from the marker to
          // the first slash.
          int start = osiAcceptData.IndexOf(cLEIDMarker) + cLEIDMarker.Length;
          int end = osiAcceptData.IndexOf("/") - start;

          // The LEID is read as a decimal unsigned number and stored as uppercase hex, so
          // "LEID=255/" gives "FF".
          leid = Convert.ToString(Convert.ToUInt32(osiAcceptData.Substring(start, end).Trim()), 16).ToUpper();
          state = States.Accept;
        }
      }
      catch (Exception)
      {
      }
    }

    internal States State
    {
      get { return state; }
    }
    internal string LEID
    {
      get { return leid; }
    }
  }
}
