using System;
using System.Net;
using System.Net.Sockets;
using System.ComponentModel;
using System.Linq;
using Fenvato.Smartpoint.Annotations;

namespace Fenvato.Smartpoint.Controls.TcpIpSettings.Models
{
    /// <summary>
    /// Models the IP address in octet representation.
    /// </summary>
    public class IpClass : INotifyPropertyChanged
    {
        public IpClass()
        {
            this.IpcsPart1 = 0;
            this.IpcsPart2 = 0;
            this.IpcsPart3 = 0;
            this.IpcsPart4 = 0;
        }

        /// <summary>
        /// TryParse sets val to 0 on failure, so an unparseable part becomes 0. An out-of-range
        /// part such as "300" is dropped by the setter, which leaves the field at its default 0.
        /// </summary>
        public IpClass(string p1, string p2, string p3, string p4)
        {
            int val = 0;
            bool result = int.TryParse(p1, out val);
            this.IpcsPart1 = val;
            result = int.TryParse(p2, out val);
            this.IpcsPart2 = val;
            result = int.TryParse(p3, out val);
            this.IpcsPart3 = val;
            result = int.TryParse(p4, out val);
            this.IpcsPart4 = val;
        }

        /// <summary>
        /// Null, empty, or a part count other than four leaves all octets at 0. For example,
        /// "10.0.0" gives 0.0.0.0.
        /// </summary>
        public IpClass(string ipAddress)
        {
            if (!string.IsNullOrEmpty(ipAddress))
            {
                string[] ipAddrByte = ipAddress.Split('.');
                if (ipAddrByte.Count() == 4)
                {
                    int val = 0;
                    bool result = int.TryParse(ipAddrByte[0], out val);
                    this.IpcsPart1 = val;
                    result = int.TryParse(ipAddrByte[1], out val);
                    this.IpcsPart2 = val;
                    result = int.TryParse(ipAddrByte[2], out val);
                    this.IpcsPart3= val;
                    result = int.TryParse(ipAddrByte[3], out val);
                    this.IpcsPart4 = val;
                }
            }
        }

        private int ipcsPart1;
        /// <summary>
        /// The value of the first octet.
        /// </summary>
        public int IpcsPart1
        {
            get { return ipcsPart1; }
            set
            {
                // Values outside 0..255 are ignored without any notification, and the previous
                // octet stays. Setting 256 after 10 keeps 10.
                if (value >= 0 && value <= 255)
                {
                    ipcsPart1 = value;
                    OnPropertyChanged("IpcsPart1");
                }
            }
        }

        private int ipcsPart2;
        /// <summary>
        /// The value of the second octet.
        /// </summary>
        public int IpcsPart2
        {
            get { return ipcsPart2; }
            set
            {
                if (value >= 0 && value <= 255)
                {
                    ipcsPart2 = value;
                    OnPropertyChanged("IpcsPart2");
                }
            }
        }

        private int ipcsPart3;
        /// <summary>
        /// The value of the third octet.
        /// </summary>
        public int IpcsPart3
        {
            get { return ipcsPart3; }
            set
            {
                if (value >= 0 && value <= 255)
                {
                    ipcsPart3 = value;
                    OnPropertyChanged("IpcsPart3");
                }
            }
        }

        private int ipcsPart4;
        /// <summary>
        /// The value of the fourth octet.
        /// </summary>
        public int IpcsPart4
        {
            get { return ipcsPart4; }
            set
            {
                if (value >= 0 && value <= 255)
                {
                    ipcsPart4 = value;
                    OnPropertyChanged("IpcsPart4");
                }
            }
        }

        /// <summary>
        ///  Set the class from a dot delineated string.
        /// </summary>
        /// <param name="value">The dot delineated IP address.</param>
        public void SetValue (string value)
        {
            // Split on a null value throws NullReferenceException. Unlike the string constructor,
            // a part count other than four leaves the current octets unchanged. A non-numeric part
            // becomes 0, while an out-of-range part keeps the old octet.
            string[] ipAddrByte = value.Split('.');
            if (ipAddrByte.Length == 4)
            {
                int val = 0;
                int.TryParse(ipAddrByte[0], out val);
                this.IpcsPart1 = val;
                int.TryParse(ipAddrByte[1], out val);
                this.IpcsPart2 = val;
                bool result = int.TryParse(ipAddrByte[2], out val);
                this.IpcsPart3 = val;
                result = int.TryParse(ipAddrByte[3], out val);
                this.IpcsPart4 = val;
            }
        }

        /// <summary>
        /// Override ToString() to output the 4 IPCS parts.
        /// </summary>
        /// <returns>4 octets as dot stream.</returns>
        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", this.IpcsPart1, this.IpcsPart2, this.IpcsPart3, this.IpcsPart4);
        }

        /// <summary>
        /// ToString always yields four octets in range, so this only rejects 0.0.0.0.
        /// </summary>
        public bool IsValid()
        {
            return IsIPv4(ToString());
        }

        /// <summary>
        /// This code validates an IPv4 address.
        /// </summary>
        /// <param name="value">The string value to validate</param>
        /// <returns>True if string is a valid IPv4 address</returns>
        public bool IsIPv4(string value)
        {
            if (value == null)
            {
                return false;
            }

            IPAddress ipAddress;
            if (IPAddress.TryParse(value, out ipAddress))
            {
                // Address is 0 only for 0.0.0.0. The family check excludes IPv6 results when this
                // method is called directly with other strings.
                if (ipAddress.Address > 0 && ipAddress.AddressFamily == AddressFamily.InterNetwork)
                {
                    return true;
                }
            }
            return false;
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this object's <see cref="PropertyChanged">PropertyChanged</see> event.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local means an unsubscribe between the null check and the
            // call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
