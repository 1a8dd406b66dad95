namespace Fenvato.Marketplace.Common
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml.Linq;

    /// <summary>
    /// Class which represents operating system information
    /// </summary>
    [DataContract]
    public class SmartpointOSInfo : ISmartpointInfoItem
    {
        /// <summary>
        /// Gets or sets operating system name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets operating system version
        /// </summary>
        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets operating system architecture
        /// </summary>
        [DataMember]
        public string Architecture { get; set; }

        /// <summary>
        /// Gets or sets edition of operating system
        /// </summary>
        [DataMember]
        public string Edition { get; set; }

        /// <summary>
        /// Gets or sets installed service pack version
        /// </summary>
        [DataMember]
        public string ServicePackVersion { get; set; }

        /// <summary>
        /// Gets or sets installed service pack major version
        /// </summary>
        [DataMember]
        public string ServicePackMajorVersion { get; set; }

        /// <summary>
        /// Gets or sets installed service pack minor version
        /// </summary>
        [DataMember]
        public string ServicePackMinorVersion { get; set; }

        /// <summary>
        /// Make string representation of Smartpoint data
        /// </summary>
        /// <returns>Smartpoint data as string</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.Name);
            sb.AppendLine("Version: " + this.Version);
            sb.AppendLine("Service Pack: " + this.ServicePackVersion);
            sb.AppendLine("Architecture: " + this.Architecture);

            return sb.ToString();
        }

        /// <summary>
        /// Make Xml representation of this object
        /// </summary>
        /// <returns>Xml representation string</returns>
        public string ToXml()
        {
            XDocument xDocument = new XDocument();
            XElement newXElement;

            // Writes five fields. The service pack major and minor parts appear only as the
            // combined servicePack value, so FromXml leaves those two null.
            xDocument = new XDocument(new XElement("operatingSystem"));
            newXElement = xDocument.Elements().SingleOrDefault(x => x.Name.Equals(XName.Get("operatingSystem")));

            if (newXElement != null)
            {
                newXElement.Add(new XElement("name", this.Name, CultureInfo.InvariantCulture));
                newXElement.Add(new XElement("version", this.Version, CultureInfo.InvariantCulture));
                newXElement.Add(new XElement("servicePack", this.ServicePackVersion, CultureInfo.InvariantCulture));
                newXElement.Add(new XElement("architecture", this.Architecture, CultureInfo.InvariantCulture));
                newXElement.Add(new XElement("edition", this.Edition, CultureInfo.InvariantCulture));
            }

            return xDocument.ToString(SaveOptions.None);
        }

        /// <summary>
        /// Construct object from Xml
        /// </summary>
        /// <param name="xml">Xml representation string</param>
        /// <returns>New created object</returns>
        public object FromXml(string xml)
        {
            SmartpointOSInfo spInfo = new SmartpointOSInfo();
            XDocument xDocument = XDocument.Parse(xml);

            // With no operatingSystem element, every field stays null. A second operatingSystem
            // element makes SingleOrDefault throw.
            XElement newXElement = xDocument.Descendants("operatingSystem").SingleOrDefault();
            if (newXElement != null)
            {
                // These lookups run over the whole document, not just below operatingSystem.
                // Single throws if an element is missing or appears more than once anywhere in the
                // document.
                spInfo.Name = xDocument.Descendants("name").Single().Value;
                spInfo.Version = xDocument.Descendants("version").Single().Value;
                spInfo.ServicePackVersion = xDocument.Descendants("servicePack").Single().Value;
                spInfo.Architecture = xDocument.Descendants("architecture").Single().Value;
                spInfo.Edition = xDocument.Descendants("edition").Single().Value;
            }

            return spInfo;
        }

        /// <summary>
        /// Import data from SystemHelper.ReadSystemInfo 
        /// </summary>
        /// <param name="data">Prepared dictionary from SystemHelper class</param>
        public void Import(Dictionary<string, string> data)
        {
            data.ToList().ForEach(
                d =>
                {
                    // Keys other than the six listed are ignored.
                    switch (d.Key)
                    {
                        case "CIM_ManagedSystemElement.Name":
                            this.Name = d.Value;
                            break;
                        case "CIM_OperatingSystem.Version":
                            this.Version = d.Value;
                            break;
                        case "Win32_OperatingSystem.ServicePackMajorVersion":
                            this.ServicePackMajorVersion = d.Value;
                            break;
                        case "Win32_OperatingSystem.ServicePackMinorVersion":
                            this.ServicePackMinorVersion = d.Value;
                            break;
                        case "Win32_OperatingSystem.OSArchitecture":
                            this.Architecture = d.Value;
                            break;
                        case "Win32_OperatingSystem.OperatingSystemSKU":
                            // int.Parse throws on text that is not a number, and the exception
                            // escapes Import. A number with no matching member turns into its
                            // digits, because Enum.ToString falls back to the numeric text: 48
                            // gives "Professional", but 57 gives "57".
                            OperatingSystemSKU e = (OperatingSystemSKU)int.Parse(d.Value);
                            this.Edition = e.ToString();
                            break;
                    }
                    
                    // This runs after every entry, not once at the end, so the final value holds
                    // both parts in whatever order the dictionary yields them. Major 2 and minor 0
                    // give "2.0". A missing minor gives "2.", and with neither part present the
                    // result is ".".
                    this.ServicePackVersion = this.ServicePackMajorVersion + "." + this.ServicePackMinorVersion;
                }
            );
        }

        /// <summary>
        /// Enumeration of all possible operating system editions
        /// </summary>
        public enum OperatingSystemSKU
        {
            /// <summary>
            /// An unknown product.
            /// </summary>
            Unknown = 0,

            /// <summary>
            /// Ultimate Edition. (Windows 7, Windows Server 2008 R2, Windows Server 2008, Windows Vista, Windows XP).
            /// </summary>
            Ultimate = 1,

            /// <summary>
            /// Home Basic Edition. (Windows 7, Windows Vista).
            /// </summary>
            Home_Basic = 2,

            /// <summary>
            /// Home Premium Edition. (Windows 7, Windows Server 2008 R2, Windows Server 2008, Windows Vista, Windows XP).
            /// </summary>
            Home_Premium = 3,

            /// <summary>
            /// Enterprise Edition. (Windows 7, Windows Server 2008 R2, Windows Server 2008, Windows Vista, Windows XP).
            /// </summary>
            Enterprise = 4,

            /// <summary>
            /// Home Basic N Edition.(Windows 7 N, Windows Vista N).
            /// </summary>
            Home_Basic_N_ = 5,

            /// <summary>
            /// Business Edition. (Windows 7, Windows Server 2008 R2, Windows Vista, Windows XP Professional).
            /// </summary>
            Business = 6,

            /// <summary>
            /// Server Standard Edition.(Server 2012,Windows™ Server® 2008 R2 and Windows Web Server 2008 R2 with full installation of the Windows Server GUI shell; 
            /// </summary>
            Server_Standard = 7,

            /// <summary>
            /// Server Datacenter Edition with full installation of the Windows Server GUI shell; Windows Server 2008 R2 and Windows Server 2008 with full installation of the Windows Server GUI shell.
            /// </summary>
            Server_Datacenter_full = 8,

            /// <summary>
            /// Windows Small Business Server.
            /// </summary>
            Windows_Small_Business_Server_full = 9,

            /// <summary>
            /// Server Enterprise Edition with full installation of the Windows Server GUI shell; Windows Server 2008 R2 and Windows Server 2008 with full installation of the Windows Server GUI shell.
            /// </summary>
            Server_Enterprise_full = 10,

            /// <summary>
            /// Starter Edition. (Windows 7).
            /// </summary>
            Starter = 11,

            /// <summary>
            /// Server Datacenter Edition with Server Core installation; Windows Server 2012; Windows Server 2008 R2 and Windows Server 2008 with Server Core installation; Windows Server (Semi-annual Channel).
            /// </summary>
            Server_Datacenter_core = 12,

            /// <summary>
            /// Server Standard Edition with Server Core installation; Windows Server 2012; Windows Server 2008 R2 and Windows Server 2008 with the Server Core installation; Windows Server (Semi-annual Channel),
            /// </summary>
            Server_Standard_core = 13,

            /// <summary>
            /// Server Enterprise Edition with Server Core installation; Windows Server 2008 R2 and Windows Server 2008 with Server Core installation; Windows Server (Semi-annual Channel).
            /// </summary>
            Server_Enterprise_core = 14,

            /// <summary>
            /// Server Enterprise Edition for Itanium-based Systems.
            /// </summary>
            Server_Enterprise_for_Itanium_based_Systems = 15,

            /// <summary>
            /// Business N Edition. (Windows 7 N, Windows Vista N).
            /// </summary>
            Business_N = 16,

            /// <summary>
            /// Web Server.
            /// </summary>
            Web_Server_full = 17,

            /// <summary>
            /// High Performance Computing Edition.
            /// </summary>
            HPC_Edition = 18,

            /// <summary>
            /// Windows Storage Server 2008 R2 Essentials.
            /// </summary>
            Windows_Storage_Server_2008_R2_Essentials = 19,
            
            /// <summary>
            /// Storage Server Express Edition.
            /// </summary>
            Storage_Server_Express = 20,
            
            /// <summary>
            /// Storage Server Standard Edition.
            /// </summary>
            Storage_Server_Standard = 21,
            
            /// <summary>
            /// Storage Server Workgroup Edition.
            /// </summary>
            Storage_Server_Workgroup = 22,
            
            /// <summary>
            /// Storage Server Enterprise Edition.
            /// </summary>
            Storage_Server_Enterprise = 23,

            /// <summary>
            /// Windows Server 2008 for Windows Essential Server Solutions.
            /// </summary>
            Windows_Server_2008_for_Windows_Essential_Server_Solutions = 24,
            
            /// <summary>
            /// Small Business Server Premium Edition.
            /// </summary>
            Small_Business_Server_Premium = 25,
            
            /// <summary>
            /// Home Premium N Edition. (Windows 7 N, Windows Vista N).
            /// </summary>
            Home_Premium_N = 26,
            
            /// <summary>
            /// Enterprise N Edition. (Windows 7 N, Windows Server 2008 R2 N, Windows Server 2008 N Windows Vista N).
            /// </summary>
            Enterprise_N = 27,
            
            /// <summary>
            /// Ultimate N Edition. (Windows 7 N, Windows Vista N). 
            /// </summary>
            Ultimate_N = 28,
 
            /// <summary>
            /// Web Server (Windows Server Core installation).
            /// </summary>
            Web_Server_core = 29,

            /// <summary>
            /// Microsoft Essential Business Server Management Server.
            /// </summary>
            Windows_Essential_Business_Server_Management_Server = 30,

            /// <summary>
            /// Microsoft Essential Business Server Security Server.
            /// </summary>
            Windows_Essential_Business_Server_Security_Server = 31,
            
            /// <summary>
            /// Microsoft Essential Business Server Messaging Server.
            /// </summary>
            Windows_Essential_Business_Server_Messaging_Server = 32,
            
            /// <summary>
            /// Small Business Server, Server Foundation.
            /// </summary>
            Server_Foundation = 33,
            
            /// <summary>
            /// Windows Home Server 2011.
            /// </summary>
            Windows_Home_Server_2011 = 34,
            
            /// <summary>
            /// Windows Server 2008 without Hyper-V for Windows Essential Server Solutions.
            /// </summary>
            Windows_Server_2008_without_HyperV_for_Windows_Essential_Server_Solutions = 35,
            
            /// <summary>
            /// Server Standard without Hyper-V.
            /// </summary>
            Server_Standard_without_HyperV = 36,
            
            /// <summary>
            /// Server Datacenter without Hyper-V (full installation)
            /// </summary>
            Server_Datacenter_without_HyperV_full = 37,

            /// <summary>
            /// Server Enterprise without Hyper-V (full installation)
            /// </summary>
            Server_Enterprise_without_HyperV_full = 38,

            /// <summary>
            /// Server Datacenter without Hyper-V (core installation)
            /// </summary>
            Server_Datacenter_without_HyperV_core = 39,

            /// <summary>
            /// Server Standard without Hyper-V (core installation)
            /// </summary>
            Server_Standard_without_HyperV_core = 40,

            /// <summary>
            /// Server Enterprise without Hyper-V (core installation)
            /// </summary>
            Server_Enterprise_without_HyperV_core = 41,

            /// <summary>
            /// Microsoft Hyper-V Server
            /// </summary>
            Microsoft_HyperV_Server = 42,

            /// <summary>
            /// Storage Server Express (core installation)
            /// </summary>
            Storage_Server_Express_core = 43,

            /// <summary>
            /// Storage Server Standard Evaluation (core installation)
            /// </summary>
            Storage_Server_Standard_core = 44,

            /// <summary>
            /// Storage Server Workgroup (core installation)
            /// </summary>
            Storage_Server_Workgroup_core = 45,

            /// <summary>
            /// Storage Server Enterprise (core installation)
            /// </summary>
            Storage_Server_Enterprise_core = 46,

            /// <summary>
            /// Starter N Edition.(Windows 7 N). 
            /// </summary>
            Starter_N = 47,

            /// <summary>
            /// Professional Edition. (Windows 7, Windows Vista, Windows XP Professional).
            /// </summary>
            Professional = 48,

            /// <summary>
            /// Professional N Edition. (Windows 7 N, Windows Vista N).
            /// </summary>
            Professional_N = 49,

            /// <summary>
            /// Windows Small Business Server 2011 Essentials.
            /// </summary>
            Windows_Small_Business_Server_2011_Essentials = 50,

            /// <summary>
            /// Server For SB Solutions.
            /// </summary>
            Server_For_SB_Solutions = 51,

            /// <summary>
            /// Import receives these numbers, but Edition stores the member name. Renaming a member
            /// therefore changes the saved and XML Edition text for that code.
            /// </summary>
            Server_Solutions_Premium = 52,

            Server_Solutions_Premium_core = 53,

            Server_For_SB_Solutions_EM_1 = 54,

            Server_For_SB_Solutions_EM_2 = 55,

            Windows_MultiPoint_Server = 56,

            /// <summary>
            /// No members exist for 57 and 58, so those codes show up in Edition as plain digits.
            /// </summary>
            Windows_Essential_Server_Solution_Management = 59,

            Windows_Essential_Server_Solution_Additional = 60,

            Windows_Essential_Server_Solution_Management_SVC = 61,

            Windows_Essential_Server_Solution_Additional_SVC = 62,

            Small_Business_Server_Premium_core = 63,

            /// <summary>
            /// No member exists for 65, so that code shows up in Edition as its digits. The same
            /// applies to every other number that has no member below.
            /// </summary>
            Server_Hyper_Core_V = 64,

            /// <summary>
            /// Starter E Edition.
            /// </summary>
            Starter_E = 66,

            /// <summary>
            /// Home Basic E Edition.
            /// </summary>
            Home_Basic_E = 67,

            /// <summary>
            /// Home Premium E Edition.
            /// </summary>
            Home_Premium_E = 68,

            /// <summary>
            /// Professional E Edition.
            /// </summary>
            Professional_E = 69,

            /// <summary>
            /// Enterprise E Edition.
            /// </summary>
            Enterprise_E = 70,

            /// <summary>
            /// Ultimate E Edition.
            /// </summary>
            Ultimate_E = 71,

            /// <summary>
            /// Server Enterprise (evaluation installation).
            /// </summary>
            Server_Enterprise_evaluation = 72,
            
            /// <summary>
            /// Windows MultiPoint Server Standard (full installation).
            /// </summary>
            Windows_MultiPoint_Server_Standard_full = 76,

            /// <summary>
            /// Windows MultiPoint Server Premium (full installation).
            /// </summary>
            Windows_MultiPoint_Server_Premium_full = 77,

            /// <summary>
            /// Server Standard (evaluation installation). 
            /// </summary>
            Server_Standard_evaluation = 79,

            /// <summary>
            /// Server Datacenter (evaluation installation).
            /// </summary>
            Server_Datacenter_evaluation = 80,

            /// <summary>
            /// Enterprise N Edition (evaluation installation).
            /// </summary>
            Enterprise_N_evaluation = 84,

            /// <summary>
            /// Storage Server Workgroup Evaluation.
            /// </summary>
            Storage_Server_Workgroup_evaluation = 95,

            /// <summary>
            /// Storage Server Standard Evaluation.
            /// </summary>
            Storage_Server_Standard_evaluation = 96,

            /// <summary>
            /// Windows 8 N.
            /// </summary>
            Windows_8_N = 98,

            /// <summary>
            /// Windows 8 China. 
            /// </summary>
            Windows_8_China = 99,

            /// <summary>
            /// Windows 8 Single Language. 
            /// </summary>
            Windows_8_Single_Language = 100,

            /// <summary>
            /// Windows 8. 
            /// </summary>
            Windows_8 = 101,

            /// <summary>
            /// Pro with Media Center. 
            /// </summary>
            Professional_with_Media_Center = 103,
        }
    }
}
