namespace Fenvato.Marketplace.Common
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;

    /// <summary>
    /// BIOS section of SmartpointInfo: the serial number, which with the user name identifies the
    /// machine user.
    /// </summary>
    [DataContract]
    public class SmartpointBiosInfo
    {
        [DataMember]
        public string SerialNumber { get; set; }

        public override string ToString()
        {
            return "BIOS serial number: " + this.SerialNumber;
        }

        /// <summary>
        /// Import data from SystemHelper.ReadSystemInfo (Win32_BIOS)
        /// </summary>
        public void Import(Dictionary<string, string> data)
        {
            data.ToList().ForEach(d =>
            {
                if (d.Key == "CIM_SoftwareElement.SerialNumber")
                {
                    this.SerialNumber = d.Value;
                }
            });
        }
    }

    /// <summary>
    /// Processor section of SmartpointInfo.
    /// </summary>
    [DataContract]
    public class GallaDorcessorInfo
    {
        [DataMember]
        public string Name { get; set; }

        public override string ToString()
        {
            return "Processor: " + this.Name;
        }

        /// <summary>
        /// Import data from SystemHelper.ReadSystemInfo (Win32_Processor)
        /// </summary>
        public void Import(Dictionary<string, string> data)
        {
            data.ToList().ForEach(d =>
            {
                if (d.Key == "CIM_ManagedSystemElement.Name")
                {
                    this.Name = d.Value;
                }
            });
        }
    }

    /// <summary>
    /// Video controller section of SmartpointInfo; with several cards the names come joined by
    /// ", " from SystemHelper.
    /// </summary>
    [DataContract]
    public class SmartpointVideoInfo
    {
        [DataMember]
        public string Name { get; set; }

        public override string ToString()
        {
            return "Video controller: " + this.Name;
        }

        /// <summary>
        /// Import data from SystemHelper.ReadSystemInfo (Win32_VideoController)
        /// </summary>
        public void Import(Dictionary<string, string> data)
        {
            data.ToList().ForEach(d =>
            {
                if (d.Key == "CIM_ManagedSystemElement.Name")
                {
                    this.Name = d.Value;
                }
            });
        }
    }

    /// <summary>
    /// Culture section of SmartpointInfo: each language as culture name, a pipe, then English name.
    /// </summary>
    [DataContract]
    public class SmartpointCultureInfo
    {
        [DataMember]
        public string OSLanguage { get; set; }

        [DataMember]
        public string SPLanguage { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("OS language: " + this.OSLanguage);
            sb.Append("Smartpoint language: " + this.SPLanguage);
            return sb.ToString();
        }
    }
}
