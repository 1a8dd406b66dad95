using System;
using Fenvato.MvvmHelper.ViewModels;
using System.ComponentModel;

namespace Fenvato.Smartpoint.Controls.TcpIpSettings.Models
{
    /// <summary>
    /// <see cref="SimpleViewModelBase" /> that represents the respective TCP/IP connection configuration.
    /// </summary>
    public class ConnectionConfigurationModel : SimpleViewModelBase, ICloneable
    {
        public ConnectionConfigurationModel()
        {
            this.PrimaryIPCS = new IpClass();
            this.SecondaryIPCS = new IpClass();
        }


        /// <summary>
        /// The connection name.
        /// </summary>
        private string name;
        /// <summary>
        /// Every setter here passes its property name as a string literal to OnPropertyChanged.
        /// Renaming a property without changing that string leaves bindings showing stale values.
        /// No setter checks for equality, so assigning the same value still raises the event.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// The ClientID for the configuration.
        /// </summary>
        private string clientID;
        public string ClientID
        {
            get
            {
                return clientID;
            }
            set
            {
                clientID = value;
                OnPropertyChanged("ClientID");
            }
        }

        /// <summary>
        /// Enumerator for keyboard mode.
        /// </summary>
        public enum KeyboardModes
        {
            /// <summary>
            /// Standard Windows keyboard.
            /// </summary>
            [Description("STANDARDWINDOWS")]
            StandardWindows,

            /// <summary>
            /// Elsavan mapped keyboard.
            /// </summary>
            [Description("ELSAVANMAPPED")]
            ElsavanMapped
        }

        /// <summary>
        /// The keyboard mode used for the configuration.
        /// </summary>
        private KeyboardModes keyboardMode;
        /// <summary>
        /// The converter compares binding parameters against the literals "STANDARDWINDOWS" and
        /// "ELSAVANMAPPED", which match the Description attributes above. If a member or its
        /// description is renamed, the matching radio button stops reflecting the mode.
        /// </summary>
        public KeyboardModes KeyboardMode
        {
            get
            {
                return keyboardMode;
            }
            set
            {
                keyboardMode = value;
                OnPropertyChanged("KeyboardMode");
            }
        }

        /// <summary>
        /// Whether or not the configuration is using fixed server addresses.
        /// </summary>
        private bool useFixedServerAddresses;
        public bool UseFixedServerAddresses
        {
            get
            {
                return useFixedServerAddresses;
            }
            set
            {
                useFixedServerAddresses = value;
                OnPropertyChanged("UseFixedServerAddresses");
            }
        }

        /// <summary>
        /// The primary IPCS for the configuration.
        /// </summary>
        private IpClass primaryIPCS;
        /// <summary>
        /// Replacing the instance raises PrimaryIPCS, so octet bindings re-attach to the new
        /// object. Null is accepted and not replaced.
        /// </summary>
        public IpClass PrimaryIPCS
        {
            get
            {
                return primaryIPCS;
            }
            set
            {
                primaryIPCS = value;
                OnPropertyChanged("PrimaryIPCS");
            }
        }

        /// <summary>
        /// The secondary IPCS for the configuration.
        /// </summary>
        private IpClass secondaryIPCS;
        public IpClass SecondaryIPCS
        {
            get
            {
                return secondaryIPCS;
            }
            set
            {
                secondaryIPCS = value;
                OnPropertyChanged("SecondaryIPCS");
            }
        }

        /// <summary>
        /// Whether the configuration is using DNS.
        /// </summary>
        private bool useDNS;
        public bool UseDNS
        {
            get
            {
                return useDNS;
            }
            set
            {
                useDNS = value;
                OnPropertyChanged("UseDNS");
            }
        }

        /// <summary>
        /// The configuration server name if DNS is used.
        /// </summary>
        private string configurationServerName;
        public string ConfigurationServerName
        {
            get
            {
                return configurationServerName;
            }
            set
            {
                configurationServerName = value;
                OnPropertyChanged("ConfigurationServerName");
            }
        }

        /// <summary>
        /// The IP Concentrator.
        /// </summary>
        private string ipConcentrator;
        public string IPConcentrator
        {
            get
            {
                return ipConcentrator;
            }
            set
            {
                ipConcentrator = value;
                OnPropertyChanged("IPConcentrator");
            }
        }

        /// <summary>
        /// Whether or not to force a configuration download.
        /// </summary>
        private bool forceDownload;
        public bool ForceDownload
        {
            get
            {
                return forceDownload;
            }
            set
            {
                forceDownload = value;
                OnPropertyChanged("ForceDownload");
            }
        }

        /// <summary>
        /// Whether or not this connection is the default connection for the Smartpoint.
        /// </summary>
        private bool defaultConnection;
        public bool DefaultConnection
        {
            get
            {
                return defaultConnection;
            }
            set
            {
                defaultConnection = value;
                OnPropertyChanged("DefaultConnection");
            }
        }

        /// <summary>
        /// The base configuration from which the configuration derives from.
        /// </summary>
        private string derivedFrom;
        public string DerivedFrom
        {
            get
            {
                return derivedFrom;
            }
            set
            {
                derivedFrom = value;
                OnPropertyChanged("DerivedFrom");
            }
        }

        /// <summary>
        /// Whether of not this configuration supports special characters (/:).
        /// </summary>
        private bool supportsSpecialCharacters;
        /// <summary>
        /// SupportsSpecialCharacters and UsesSpecialCharacters are independent flags. Setting one
        /// never changes the other.
        /// </summary>
        public bool SupportsSpecialCharacters
        {
            get
            {
                return supportsSpecialCharacters;
            }
            set
            {
                supportsSpecialCharacters = value;
                OnPropertyChanged("SupportsSpecialCharacters");
            }
        }

        /// <summary>
        /// Whether of not this configuration is using SSL Encryption (1E or IAPI only).
        /// </summary>
        private bool useSSL;
        public bool UseSSL
        {
            get
            {
                return useSSL;
            }
            set
            {
                useSSL = value;
                OnPropertyChanged("UseSSL");
            }
        }

        /// <summary>
        /// The server address used for SSL Encryption (1E or IAPI only).
        /// </summary>
        private string sslServerAddress;
        public string SSLServerAddress
        {
            get
            {
                return sslServerAddress;
            }
            set
            {
                sslServerAddress = value;
                OnPropertyChanged("SSLServerAddress");
            }
        }

        /// <summary>
        /// Whether of not this configuration is using special characters (/:).
        /// </summary>
        private bool usesSpecialCharacters;
        public bool UsesSpecialCharacters
        {
            get
            {
                return usesSpecialCharacters;
            }
            set
            {
                usesSpecialCharacters = value;
                OnPropertyChanged("UsesSpecialCharacters");
            }
        }

        /// <summary>
        /// The number of concurrent IPChannel connections available in the configuration.
        /// </summary>
        private int ipcCount;
        /// <summary>
        /// Unlike the IpClass octets, IPCCount and IPCPort accept any int, including zero and
        /// negatives.
        /// </summary>
        public int IPCCount
        {
            get
            {
                return ipcCount;
            }
            set
            {
                ipcCount = value;
                OnPropertyChanged("IPCCount");
            }
        }

        /// <summary>
        /// The port on the host that the IPCS requests will be sent on.
        /// </summary>
        private int ipcPort;
        public int IPCPort
        {
            get
            {
                return ipcPort;
            }
            set
            {
                ipcPort = value;
                OnPropertyChanged("IPCPort");
            }
        }

        /// <summary>
        /// The four character map file names are stored as given. Nothing here checks that the
        /// files exist.
        /// </summary>
        private string terminalCharacterMapOutFile;
        public string TerminalCharacterMapOutFile
        {
            get
            {
                return terminalCharacterMapOutFile;
            }
            set
            {
                terminalCharacterMapOutFile = value;
                OnPropertyChanged("TerminalCharacterMapOutFile");
            }
        }

        private string terminalCharacterMapInFile;
        public string TerminalCharacterMapInFile
        {
            get
            {
                return terminalCharacterMapInFile;
            }
            set
            {
                terminalCharacterMapInFile = value;
                OnPropertyChanged("TerminalCharacterMapInFile");
            }
        }

        private string structuredCharacterMapOutFile;
        public string StructuredCharacterMapOutFile
        {
            get
            {
                return structuredCharacterMapOutFile;
            }
            set
            {
                structuredCharacterMapOutFile = value;
                OnPropertyChanged("StructuredCharacterMapOutFile");
            }
        }


        private string structuredCharacterMapInFile;
        public string StructuredCharacterMapInFile
        {
            get
            {
                return structuredCharacterMapInFile;
            }
            set
            {
                structuredCharacterMapInFile = value;
                OnPropertyChanged("StructuredCharacterMapInFile");
            }
        }

        /// <summary>
        /// HasChanged raises no change notification and is not copied by Clone, so a clone always
        /// starts with false.
        /// </summary>
        public bool HasChanged { get; set; }

        /// <summary>
        /// Every value is assigned through its setter, so each assignment raises PropertyChanged on
        /// the new object before anyone can subscribe to it.
        /// </summary>
        public object Clone()
        {
            // The constructor allocates two IpClass instances, which lines 414 and 415 then
            // replace.
            ConnectionConfigurationModel cloneConnection = new ConnectionConfigurationModel();
            cloneConnection.Name = this.Name;
            cloneConnection.ClientID = this.ClientID;
            cloneConnection.KeyboardMode = this.KeyboardMode;
            cloneConnection.UseFixedServerAddresses = this.UseFixedServerAddresses;
            cloneConnection.PrimaryIPCS = new IpClass(this.PrimaryIPCS.ToString());
            cloneConnection.SecondaryIPCS = new IpClass(this.SecondaryIPCS.ToString());
            cloneConnection.UseDNS = this.UseDNS;
            cloneConnection.ConfigurationServerName = this.ConfigurationServerName;
            cloneConnection.IPConcentrator = this.IPConcentrator;
            cloneConnection.ForceDownload = this.ForceDownload;
            cloneConnection.DefaultConnection = this.DefaultConnection;
            cloneConnection.DerivedFrom = this.DerivedFrom;
            cloneConnection.SupportsSpecialCharacters = this.SupportsSpecialCharacters;
            cloneConnection.UseSSL = this.UseSSL;
            cloneConnection.SSLServerAddress = this.SSLServerAddress;
            cloneConnection.UsesSpecialCharacters = this.UsesSpecialCharacters;
            cloneConnection.IPCCount = this.IPCCount;
            cloneConnection.IPCPort = this.IPCPort;
            cloneConnection.TerminalCharacterMapOutFile = this.TerminalCharacterMapOutFile;
            cloneConnection.TerminalCharacterMapInFile = this.TerminalCharacterMapInFile;
            cloneConnection.StructuredCharacterMapOutFile = this.StructuredCharacterMapOutFile;
            cloneConnection.StructuredCharacterMapInFile = this.StructuredCharacterMapInFile;

            return cloneConnection;
        }
    }
}
