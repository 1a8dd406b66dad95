/*
 * Fetches a workstation's device configuration from the Configuration Directory Service over a
 * secure tunnel plugin, and reports the outcome through two events. The constructor loads the
 * tunnel assembly from the application folder, takes the first non-abstract type marked with
 * CommunicationsPluginAttribute, and wires its connect, data and disconnect events.
 * GetConfigurationAsync starts a timeout timer and opens the connection. Once connected, the
 * handler sends the workstation request. Arriving chunks are accumulated until a whole REPLY
 * element can be cut out and parsed into a CDSConfigurationInfo. ConfigReceived fires on that
 * parse, and ConfigErrorReceived fires on timeout or on a disconnect before any configuration
 * arrived.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Security.Permissions;
using System.Net;
using System.Timers;
using System.IO;
using System.Reflection;
using System.Threading;

using Fenvato.HostAccess.Communications.Plugin.Interface;
using Fenvato.HostAccess.Helpers;
using Fenvato.HostAccess.GarrenixHostPlugin.CDSConfiguration;
using System.Configuration;

namespace Fenvato.HostAccess.GarrenixHostPlugin.CDSServices
{
    internal class CDSServerHandler
    {
        private string cdsIPAddress = string.Empty;
        private string connectAs = string.Empty;

        private ICommunicationsPlugin gdasSSLTunnel;
        /// <summary>
        /// The field is static, so all handler instances share it, and each GetConfigurationAsync
        /// call replaces the reference held here.
        /// </summary>
        private static System.Timers.Timer responseTimer;
        /// <summary>
        /// Set once a reply parses. The disconnect handler checks it so that a close after success
        /// raises no error.
        /// </summary>
        private bool configured;
        /// <summary>
        /// Holds a chunk that contains "&lt;STATUS&gt;" but not yet "&lt;/REPLY&gt;". The next
        /// chunk is appended to it before searching again.
        /// </summary>
        private string msgFragment = string.Empty;

        /// <summary>
        /// Handles response received from the Configuration Directory Service
        /// </summary>
        internal event Action<object, CDSConfigEventArgs> ConfigReceived;

        /// <summary>
        /// Handles connection errors with the Configuration Directory Service
        /// </summary>
        internal event Action<object, ConfigErrorEventArgs> ConfigErrorReceived;

        /// <summary>
        /// Creates a CDS Server Handler object.
        /// </summary>
        internal CDSServerHandler()
        {
            try
            {
                // The path is resolved in the application's base directory. If loading or type
                // inspection throws, the catch leaves gdasSSLTunnel null.
                string tunnelPlugin = AppDomain.CurrentDomain.BaseDirectory + "Fenvato.HostAccess.CommunicationsPlugin.SSLTunnel.dll";
                Assembly gdasPlugin = System.Reflection.Assembly.LoadFrom(tunnelPlugin);
                Type[] pluginTypes = gdasPlugin.GetTypes();

                foreach (Type tunnelType in pluginTypes)
                {
                    if (!tunnelType.IsAbstract)
                    {
                        if (tunnelType.IsDefined(typeof(CommunicationsPluginAttribute), true))
                        {
                            // The instance is constructed with a single false argument. The break
                            // means only the first qualifying type is used.
                            gdasSSLTunnel = (ICommunicationsPlugin)Activator.CreateInstance(tunnelType, new object[] { false });
                            gdasSSLTunnel.Connected += new EventHandler(gdasSSLTunnelConnected);
                            gdasSSLTunnel.DataReceived += new DataEventHandler(gdasSSLTunnelDataReceived);
                            gdasSSLTunnel.Disconnected += new EventHandler(gdasSSLTunnelDisconnected);
                            break;
                        }
                    }
                }

                // If no qualifying type was found, only a warning is traced; the handler is still
                // created.
                if (null == gdasSSLTunnel)
                {
                    HostAccessTracing.WriteWarning(string.Format("Failed to load the GDAS secure communications plugin of type: {0}. Configuration (CDS) communications may fail to function properly.",
                                                                 TraceEventType.Error, tunnelPlugin));
                }
            }
            catch (Exception ex)
            {
                HostAccessTracing.WriteExceptionError(ex, ex.Message);
            }
        }

        /// <summary>
        /// Get the configuration information from the Configuration Directory Service.
        /// </summary>
        /// <param name="connectAs">The workstation name to lookup in the Configuration Directory Service.</param>
        /// <param name="gdasUsername">GDAS username.</param>
        /// <param name="gdasPassword">GDAS password.</param>
        /// <param name="cdsIPAddress">IP Address of Configuration Directory Service.</param>
        /// <param name="cdsIPPort">IP Port of Configuration Directory Service</param>
        /// <param name="timeout">Timeout</param>
        /// <returns>false</returns>
        internal bool GetConfigurationAsync(string connectAs, string gdasUsername, string gdasPassword, 
                                         string cdsIPAddress, string cdsIPPort, int timeout)
        {
            HostAccessTracing.WriteInformation(string.Format("connectAs:{0}, gdasUsername:{1}, gdasPassword:{2}, cdsIpAddress:{3}, cdsIpPort:{4}, timeout:{5}",
                                        connectAs, gdasUsername, "********", cdsIPAddress, cdsIPPort, timeout));
            // rc is never changed, so the method returns false. The real outcome arrives later
            // through ConfigReceived or ConfigErrorReceived.
            bool rc = false;
            try
            {
                this.connectAs = connectAs;
                this.cdsIPAddress = cdsIPAddress;
                // System.Timers.Timer takes milliseconds. The timer starts before the DNS lookup
                // and the connect, so their time counts against the timeout. If a later step
                // throws, the catch only traces it, and the running timer still raises a Timeout
                // error.
                responseTimer = new System.Timers.Timer(timeout);
                responseTimer.Elapsed += new ElapsedEventHandler(CDSResponseTimerEvent);
                responseTimer.Start();

                // Uses the first address DNS returns. A host with no addresses or a non-numeric
                // port throws into the catch.
                IPEndPoint cdsEndpoint = new IPEndPoint(Dns.GetHostAddresses(cdsIPAddress)[0], int.Parse(cdsIPPort));
                
                //read appsettings and find out the Auth Mode. Default is Basic Authentication
                bool authenticationMode = false;
                // Claims mode is chosen only when the AuthenticationMode setting lower-cases to
                // "claims"; a missing setting or any other value means basic mode.
                string authMode = System.Configuration.ConfigurationManager.AppSettings["AuthenticationMode"];
                if(authMode != null)
                {
                    if(authMode.ToLower()=="claims")                    
                    {
                        authenticationMode = true;
                    }
                }
                if (authenticationMode == true) //Claims-based Authentication
                {
                    // In claims mode, the workstation name takes the place of gdasUsername as the
                    // user identity.
                    gdasSSLTunnel.ConnectToServer("", cdsEndpoint, connectAs, gdasPassword);
                }
                else //Basic Authentication
                {
                    gdasSSLTunnel.ConnectToServer("", cdsEndpoint, gdasUsername, gdasPassword);
                }
            }
            catch (Exception ex)
            {
                HostAccessTracing.WriteExceptionError(ex, ex.Message);
            }
            return rc;
        }

        private void gdasSSLTunnelConnected(object sender, System.EventArgs e)
        {
            try
            {
                // The request goes out only after the tunnel reports the connection, so it never
                // races the connect.
                gdasSSLTunnel.SendAsync(BuildCDSRequest());
            }
            catch (Exception ex)
            {
                HostAccessTracing.WriteExceptionError(ex, ex.Message);
            }
        }

        private void gdasSSLTunnelDataReceived(object sender, Communications.Plugin.Interface.DataEventArgs e)
        {
            try
            {
                // Each chunk is decoded as ASCII, so bytes above 0x7F become '?'.
                CDSConfigurationInfo cdsConfigInfo = ParseCDSResponse(Encoding.ASCII.GetString(e.Data));
                // Null means the reply is still incomplete or was not recognised. The timer keeps
                // running until a complete reply parses.
                if (null != cdsConfigInfo)
                {
                    configured = true;
                    // Stopping the timer here keeps a Timeout error from following a successful
                    // reply.
                    responseTimer.Stop();
                    responseTimer.Dispose();
                    OnConfigReceived(new CDSConfigEventArgs(cdsConfigInfo));
                }
            }
            catch (Exception ex)
            {
                HostAccessTracing.WriteExceptionError(ex, ex.Message);
            }
        }

        private void gdasSSLTunnelDisconnected(object sender, System.EventArgs e)
        {
            try
            {
                // A disconnect before any configuration arrived is reported as AccessDenied; a
                // disconnect after it is silent.
                if (!configured)
                {
                    OnConfigErrorReceived(new ConfigErrorEventArgs(Errors.AccessDenied));
                }
            }
            catch (Exception ex)
            {
                HostAccessTracing.WriteExceptionError(ex, ex.Message);
            }
        }

        private void CDSResponseTimerEvent(object sender, ElapsedEventArgs e)
        {
            try
            {
                ((System.Timers.Timer)sender).Stop();
                ((System.Timers.Timer)sender).Dispose();
                // Disposes the timer that raised the event, then reports Timeout through
                // ConfigErrorReceived.
                OnConfigErrorReceived(new ConfigErrorEventArgs(Errors.Timeout));
            }
            catch (Exception ex)
            {
                HostAccessTracing.WriteExceptionError(ex, ex.Message);
            }
        }

        private string BuildCDSRequest()
        {
            string cdsRequest = string.Empty;
            try
            {
                string reqFunctionParms = CDSConfigurationInfo.GetAllWorkstationDevicesEx(connectAs);
                cdsRequest = string.Format("request={0}", cdsIPAddress, reqFunctionParms.Length.ToString(), reqFunctionParms);
            }
            catch (Exception ex)
            {
                HostAccessTracing.WriteExceptionError(ex, ex.Message);
            }
            return cdsRequest;
        }

        private CDSConfigurationInfo ParseCDSResponse(string cdsResponse)
        {
            CDSConfigurationInfo cdsConfigInfo = null;
            try
            {
                // A saved partial reply goes in front of the new chunk, and the saved copy is
                // cleared.
                if (msgFragment.Length > 0)
                {
                    cdsResponse = cdsResponse.Insert(0, msgFragment);
                    msgFragment = string.Empty;
                }

                // A chunk without "<STATUS>", with no saved fragment containing it, is dropped and
                // null is returned.
                if (cdsResponse.Contains("<STATUS>"))
                {
                    if (cdsResponse.Contains("</REPLY>"))
                    {
                        //if the end of the sections is found, get just that section and leave everything else on the stream
                        int startIdx = cdsResponse.IndexOf("<REPLY>");
                        // endIdx is the index of the last character of "</REPLY>". For "<REPLY>"
                        // at 10 and "</REPLY>" at 50, endIdx is 57, and the substring of length 48
                        // spans indices 10 to 57.
                        int endIdx = (cdsResponse.IndexOf("</REPLY>") + "</REPLY>".Length) - 1;
                        cdsConfigInfo = new CDSConfigurationInfo(cdsResponse.Substring(startIdx, (endIdx - startIdx) + 1));
                    }
                    else
                    {
                        //save the fragment to be used on the next pass through
                        msgFragment = cdsResponse;
                    }
                }
            }
            catch (Exception ex)
            {
                HostAccessTracing.WriteExceptionError(ex, ex.Message);
            }
            return cdsConfigInfo;
        }

        protected virtual void OnConfigReceived(CDSConfigEventArgs e)
        {
            // Does nothing when no handler is attached.
            if (null != ConfigReceived)
            {
                ConfigReceived(this, e);
            }
        }
        protected virtual void OnConfigErrorReceived(ConfigErrorEventArgs e)
        {
            // Does nothing when no handler is attached.
            if (null != ConfigErrorReceived)
            {
                ConfigErrorReceived(this, e);
            }
        }
    }     // CDS

    /// <summary>
    /// Passes along the response code obtained from the server
    /// </summary>
    internal class ConfigErrorEventArgs : EventArgs
    {
        private readonly Errors configError;
        internal ConfigErrorEventArgs(Errors ConfigError)
        {
            configError = ConfigError;
        }
        internal Errors ConfigError
        {
            get { return configError; }
        }
    }
}
