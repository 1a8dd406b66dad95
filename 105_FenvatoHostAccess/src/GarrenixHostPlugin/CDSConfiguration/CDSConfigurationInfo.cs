/*
 * Parses a Configuration Directory Service reply into device pool records, and builds the request
 * that asks for them. The static request builder puts a workstation name into an XML request
 * template. The parsing constructor unescapes the reply's XML entities, loads it, and fills
 * DevicePools only when the status node reports success, creating one CDSDevicePool per indexed
 * element. Each CDSDevicePool loads its own fragment and reads type, size, name, gateway address
 * and sharing flag, plus four printer fields for non-CRT types. Each parsing step catches and
 * traces its own exceptions, so a bad reply gives an empty or partly filled pool array rather than
 * a throw.
 */
using System;
using System.Linq;
using System.Xml;

using Fenvato.HostAccess.Helpers;

namespace Fenvato.HostAccess.GarrenixHostPlugin.CDSConfiguration
{
    /// <summary>
    /// CDS Configuration Information object
    /// - Nexus IP Port Number
    /// - Device Pool Collection (by type)
    /// </summary>
    [Serializable]
    internal class CDSConfigurationInfo
    {
        /// <summary>
        /// The parsing constructor sets this to an empty array before it parses, so DeviceCount
        /// reads 0 when the reply is rejected. The parameterless constructor leaves it unset, and
        /// [NonSerialized] keeps it out of serialization.
        /// </summary>
        [NonSerialized]
        internal CDSDevicePool[] DevicePools;     // device pool list, indexed by position

        /// <summary>
        /// The one-argument constructor uses this as the default port. CDSDevicePool.IsTestSystem
        /// also looks for this text inside a gateway address.
        /// </summary>
        internal const string cNexusIPPort = "4000";    // all Nexus Gateways are listening to cNexusIPPort

        /// <summary>
        /// GetAllWorkstationDevicesEx fills the single placeholder with the workstation name.
        /// </summary>
        private const string c_GetAllWorkstationDevicesEx = "request=request=0<REQUEST><REQUESTTYPE>GetAllWorkstationDevicesEx</REQUESTTYPE><FUNCTIONPARMS><WSFQDN _type=\"String\">{0}</WSFQDN></FUNCTIONPARMS></REQUEST>";
        /// <summary>
        /// A reply must carry exactly this text at c_CDSStatus for its pools to be read.
        /// </summary>
        private const string c_CDSSuccess = "00000000";
        private const string c_CDSStatus = "/string/CDS_STATUS";
        /// <summary>
        /// Selects every pool element. Each element's c_CDSIndexAttribute value gives its slot in
        /// DevicePools.
        /// </summary>
        private const string c_CDSDevicePools = "/string/_indexed";
        private const string c_CDSIndexAttribute = "_i";

        private string nexusIPPort = string.Empty;

        internal CDSConfigurationInfo()
        {
        }

        /// <summary>
        /// Delegates with cNexusIPPort as the port.
        /// </summary>
        internal CDSConfigurationInfo(string xmlCDSResponse)
            : this(xmlCDSResponse, cNexusIPPort)
        {
        }

        internal CDSConfigurationInfo(string xmlCDSResponse, string NexusIPport)
        {
            Fenvato.HostAccess.Helpers.HostAccessTracing.WriteInformation(string.Format("xmlCDSResponse:{0}, NexusIPport:{1}", xmlCDSResponse, NexusIPport));
            try
            {
                nexusIPPort = NexusIPport;
                // Reset first so that a rejected status or a parse failure still leaves a
                // non-null, empty array.
                DevicePools = new CDSDevicePool[0];

                // Unescaping &lt; and &gt; before &amp; matters. For example, "&amp;lt;" has no
                // "&lt;" substring at first, so it ends as "&lt;" rather than "<".
                xmlCDSResponse = xmlCDSResponse.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&").Replace("\x003cat", "");   // clean up xml for reading
                XmlDocument xmlResponse = new XmlDocument();
                // LoadXml throws on malformed text; the catch below traces it and DevicePools
                // stays empty.
                xmlResponse.LoadXml(xmlCDSResponse);
                if (CDSResponseValid(xmlResponse))
                {
                    bool populated = PopulateDevicePools(xmlResponse);
                }
            }
            catch (Exception ex) { HostAccessTracing.WriteExceptionError(ex, ex.Message); }
        }

        internal string NexusIPPort
        {
            get { return nexusIPPort; }
        }

        internal int DeviceCount
        {
            get { return DevicePools.Length; }
        }

        internal static string GetAllWorkstationDevicesEx(string connectAs)
        {
            string reqFunctionParms = string.Empty;
            try
            {
                // On an exception the empty string is returned, so callers receive "" rather than
                // an error.
                reqFunctionParms = string.Format(c_GetAllWorkstationDevicesEx, connectAs);
            }
            catch (Exception ex) { HostAccessTracing.WriteExceptionError(ex, ex.Message); }
            return reqFunctionParms;
        }

        private bool CDSResponseValid(XmlDocument xmlResponse)
        {
            Fenvato.HostAccess.Helpers.HostAccessTracing.WriteInformation(string.Format("xmlResponse:{0}", xmlResponse.OuterXml));
            bool valid = false;
            try
            {
                // If the node is missing, holds any other text, or the XPath throws, valid stays
                // false.
                XmlNode statusNode = xmlResponse.SelectSingleNode(c_CDSStatus);
                if (null != statusNode)
                {
                    if (statusNode.InnerText == c_CDSSuccess)
                    {
                        valid = true;
                    }
                }
            }
            catch (Exception ex) { HostAccessTracing.WriteExceptionError(ex, ex.Message); }
            return valid;
        }

        private bool PopulateDevicePools(XmlDocument xmlResponse)
        {
            Fenvato.HostAccess.Helpers.HostAccessTracing.WriteInformation(string.Format("xmlResponse:{0}", xmlResponse.OuterXml));
            bool rtn = false;
            try
            {
                XmlNodeList xmlPools = xmlResponse.SelectNodes(c_CDSDevicePools);
                // The array is sized by the number of matched elements, not by the largest index.
                // With pools indexed 0, 1 and 2, each one lands in its own slot. An index of 3 or
                // more throws, and the catch leaves that slot and any later ones in the loop null.
                DevicePools = new CDSDevicePool[xmlPools.Count];
                foreach (XmlNode tmp in xmlPools)
                {
                    int idxPool = int.Parse(tmp.Attributes[c_CDSIndexAttribute].InnerText);
                    DevicePools[idxPool] = new CDSDevicePool(tmp.OuterXml);
                    // rtn becomes true as soon as any pool is stored.
                    rtn = true;
                }
            }
            catch (Exception ex) { HostAccessTracing.WriteExceptionError(ex, ex.Message); }
            return rtn;
        }
    }   // CDSConfigurationInfo

    /// <summary>
    /// One device pool read from an XML fragment. Any field whose read fails keeps the default
    /// shown here.
    /// </summary>
    internal class CDSDevicePool
    {
        public DeviceEnums deviceEnum = DeviceEnums.Unknown;
        public uint deviceType;
        public uint poolSize;
        public string poolName = string.Empty;
        public string nexusIPAddress = string.Empty;
        public string printerCommParams = string.Empty;
        public string printerCommPort = string.Empty;
        public string printerModifierFile = string.Empty;
        public string printerOutputFile = string.Empty;
        public bool shared = false;

        public CDSDevicePool()
        {
        }

        public CDSDevicePool(string xmlDevicePool)
        {
            Fenvato.HostAccess.Helpers.HostAccessTracing.WriteInformation(string.Format("xmlDevicePool:{0}", xmlDevicePool));
            try
            {
                XmlDocument xmlDevice = new XmlDocument();
                xmlDevice.LoadXml(xmlDevicePool);
                // Each read throws if its node is missing, and the catch then leaves that field
                // and every later one at its default. DEVICE_TYPE has its first two characters
                // dropped and the rest parsed as hexadecimal, so "0x1F" gives 31.
                deviceType = Convert.ToUInt32((xmlDevice.SelectSingleNode("/map/DEVICE_TYPE").InnerText).Substring(2), 16);
                poolSize = Convert.ToUInt32(xmlDevice.SelectSingleNode("/map/SIZE").InnerText);
                poolName = (xmlDevice.SelectSingleNode("/map/DEVICE_NAME")).InnerText;
                nexusIPAddress = (xmlDevice.SelectSingleNode("/map/GATEWAY_IP_ADDR")).InnerText;
                // Any positive integer counts as shared; 0 or a negative value does not.
                shared = int.Parse(xmlDevice.SelectSingleNode("/map/SHARED").InnerText) > 0;
                // Only a type value that is itself a named DeviceEnums member sets deviceEnum; any
                // other value stays Unknown.
                if (Enum.IsDefined(typeof(DeviceEnums), deviceType))
                {
                    deviceEnum = (DeviceEnums)DeviceType;
                }
                // The four printer fields are read only for non-CRT types; for CRT pools they stay
                // empty.
                if (IsPrinter)
                {
                    printerCommParams = (xmlDevice.SelectSingleNode("/map/PRIVATE_ADDR_P1")).InnerText;
                    printerCommPort = (xmlDevice.SelectSingleNode("/map/PRIVATE_ADDR_P2")).InnerText;
                    printerModifierFile = (xmlDevice.SelectSingleNode("/map/PRIVATE_ADDR_P3")).InnerText;
                    printerOutputFile = (xmlDevice.SelectSingleNode("/map/PRIVATE_ADDR_P4")).InnerText;
                }
            }
            catch (Exception ex)
            { HostAccessTracing.WriteExceptionError(ex, ex.Message); }
        }

        public DeviceEnums DeviceEnum
        {
            get { return deviceEnum; }
        }

        public uint DeviceType
        {
            get { return deviceType; }
        }

        public uint PoolSize
        {
            get { return poolSize; }
        }

        public string PoolName
        {
            get { return poolName; }
        }

        public string NexusIPAddress
        {
            get { return nexusIPAddress; }
        }

        public string PrinterCommParams
        {
            get { return printerCommParams; }
        }

        public string PrinterCommPort
        {
            get { return printerCommPort; }
        }

        public string PrinterOutputFile
        {
            get { return printerOutputFile; }
        }

        public string PrinterModifierFile
        {
            get { return printerModifierFile; }
        }

        public bool IsShared
        {
            get { return shared; }
        }

        public bool IsTestSystem
        {
            // True when the port text appears anywhere in the address string.
            get { return nexusIPAddress.Contains(CDSConfigurationInfo.cNexusIPPort); }
        }

        public bool IsPrinter
        {
            // False only when every CRT bit is set in DeviceType; a type carrying just some of
            // those bits counts as a printer.
            get { return (!((DeviceType & (uint)DeviceEnums.CRT) == (uint)DeviceEnums.CRT)); }
        }
    }   // CDSDevicePool
}       // Fenvato.HostAccess.GarrenixHostPlugin.CDSConfiguration
