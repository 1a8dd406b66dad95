using System;

namespace Fenvato.DesktopHelper
{
    /// <summary>
    /// Values are read from one dat32com.ini section by Dat32Com.GetConnection; only code in this
    /// assembly can set them.
    /// </summary>
    public class ConnectionName
    {
        /// <summary>
        /// The string name provided for the connection
        /// </summary>
        public string Name { get; internal set; }
        /// <summary>
        /// The type string of the connection
        /// </summary>
        public string Type { get; internal set; }
        /// <summary>
        /// The string representation of the Gds
        /// </summary>
        public string GDS { get; internal set; }

        /// <summary>
        /// The host of the connection (<see cref="GDS"/> as a host).
        /// </summary>
        public Fenvato.TravelData.Gds Gds
        {
            get { return Fenvato.TravelData.Helpers.Extensions.ToGds(this.GDS); }
        }
        /// <summary>
        /// Boolean indicating if the connection supports SpecialCharacters
        /// </summary>
        public bool SupportsSpecialCharacters { get; internal set; }
        /// <summary>
        /// The ClientID of the connection
        /// </summary>
        public string ClientID { get; internal set; }
        /// <summary>
        /// Boolean indicating if the connection configuration has not specialcharacters
        /// </summary>
        public bool ApolloElsavanMode { get; internal set; }
        /// <summary>
        /// Indicates if the Connection configuration is derived from somthing else
        /// </summary>
        public string DerivedFrom { get; internal set; }
        /// <summary>
        /// The primary IPCS connection information string
        /// </summary>
        public string PrimaryIpcs { get; internal set; }
        /// <summary>
        /// The sedonary IPCS connection information string
        /// </summary>
        public string SecondaryIpcs { get; internal set; }
        /// <summary>
        /// Indicates if the connections is considered the Production or the Copy system
        /// </summary>
        public HostSystem System { get; internal set; }
        /// <summary>
        /// boolean indicating if the connection is the default connection
        /// </summary>
        public bool IsDefault { get; internal set; }
        public ConnectionName()
        { }
    }
}
