/*
 * Serializable record that names a pool and pairs it with a gateway VIP string and a native device
 * type. ToString returns the name, so a pool displays as that name. Default construction leaves
 * empty strings and Undefined.
 */
using System;
using System.Security.Permissions;

namespace PriveNo
{
    [Serializable()]
	public class Pool
	{
        #region "Constructors"

        public Pool()
        {
        }

        public Pool(string Name, string VIP, NativeDeviceType type)
        {
            m_PoolName = Name;
            m_GatewayVIP = VIP;
            m_DeviceType = type;
        }

        #endregion

        #region "Public Properties"

        public string PoolName
        {
            get { return m_PoolName; }
            set { m_PoolName = value; }
        }

        public string GatewayVIP
        {
            get { return m_GatewayVIP; }
            set { m_GatewayVIP = value; }
        }

        public NativeDeviceType DeviceType
        {
            get { return m_DeviceType; }
            set { m_DeviceType = value; }
        }


        #endregion

        private string m_PoolName = String.Empty;
        private NativeDeviceType m_DeviceType = NativeDeviceType.Undefined;
        private string m_GatewayVIP = String.Empty;
        public override string ToString()
        {
            return m_PoolName;
        }

        /// <summary>
        /// Values count up from Undefined at 0 to FileCompass at 14, then CRT is 20, DiagnosticCrt
        /// 21 and DIR 23, leaving 15 to 19 and 22 unused. Reordering the members would change their
        /// stored numbers.
        /// </summary>
        public enum NativeDeviceType { Undefined,
            PrinterAtb,
            PrinterAtb2,
            PrinterBoardingPass,
            FileInterfaceUs,
            PrinterHardCopy,
            PrinterIab,
            PrinterItinerary,
            PrinterTat,
            PrinterTicket,
            FileInterfaceEuropean,
            FileItinerary,
            PrinterInterfaceCable,
            PrinterMultiFunction,
            FileCompass,
            CRT=20,
            DiagnosticCrt,
            DIR = 23

        }

	}
}
