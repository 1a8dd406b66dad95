namespace Fenvato.Marketplace.Common
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// Class which represents smartpoint information
    /// </summary>
    [DataContract]
    public class SmartpointInfo : IEquatable<SmartpointInfo>
    {
        /// <summary>
        /// Gets or sets the Datetime when Data was updated
        /// </summary>
        [DataMember]
        public DateTime Updated { get; set; }

        /// <summary>
        /// Gets or sets the bios informations
        /// </summary>
        [DataMember]
        public SmartpointBiosInfo Bios { get; set; }

        /// <summary>
        /// Gets or sets the Operating System informations
        /// </summary>
        [DataMember]
        public SmartpointOSInfo OS { get; set; }

        /// <summary>
        /// Gets or sets processor informations
        /// </summary>
        [DataMember]
        public GallaDorcessorInfo Processor { get; set; }

        /// <summary>
        /// Gets or sets vodeo controller informations
        /// </summary>
        [DataMember]
        public SmartpointVideoInfo Video { get; set; }

        /// <summary>
        /// Gets or sets system informations
        /// </summary>
        [DataMember]
        public SmartpointPcInfo System { get; set; }

        /// <summary>
        /// Gets or sets Culture informations
        /// </summary>
        [DataMember]
        public SmartpointCultureInfo Culture { get; set; }

        /// <summary>
        /// Gets unic Machine informations
        /// </summary>
        public string MachineUserID
        {
            get
            {
                return (this.Bios != null ? this.Bios.SerialNumber : string.Empty) + "|" + this.System.UserName;
            }
        }
    
        /// <summary>
        /// Make Xml representation of SmartpointInfo data
        /// </summary>
        /// <returns>Xml representation string</returns>
        public string ToXml()
        {
            XDocument xDocument = new XDocument(new XElement(this.GetType().Name));
            List<string> itemNames = new List<string>();
            this.GetType().GetProperties().ToList().Where(o => o.Name != "ExtensionData").ToList().ForEach(
                i =>
                    {
                        itemNames.Add(i.Name);
                        object value = i.GetValue(this, null);
                        XElement item = new XElement(i.Name);
                        xDocument.Root.Add(item);
                        if (value == null)
                        {
                            return;
                        }

                        if (value is string || value.GetType().IsValueType)
                        {
                            item.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
                            return;
                        }

                        value.GetType().GetProperties().ToList().Where(o => o.Name != "ExtensionData" && o.GetIndexParameters().Length == 0).ToList().ForEach(
                             m => item.Add(new XElement(m.Name, Convert.ToString(m.GetValue(value, null), CultureInfo.InvariantCulture)))
                                         );
                    }
                );
            return xDocument.ToString(SaveOptions.None);
        }

        /// <summary>
        /// Make string representation of Smartpoint data
        /// </summary>
        /// <returns>Smartpoint data as string</returns>
        public override string ToString()
        {
            StringBuilder newData = new StringBuilder();
            // The type name from base.ToString() comes first with no line break, so the first
            // section follows it on the same line. Updated is never written into this text.
            newData.Append(base.ToString());
            // Each null section is skipped, so a partly filled object still renders and can still
            // be compared.
            if (this.Bios != null)
            {
                newData.AppendLine(this.Bios.ToString());
            }

            if (this.OS != null)
            {
                newData.AppendLine(this.OS.ToString());
            }

            if (this.System != null)
            {
                newData.AppendLine(this.System.ToString());
            }

            if (this.Video != null)
            {
                newData.AppendLine(this.Video.ToString());
            }

            if (this.Processor != null)
            {
                newData.AppendLine(this.Processor.ToString());
            }

            if (this.Culture != null)
            {
                newData.AppendLine(this.Culture.ToString());
            }
            
            return newData.ToString();
        }

        /// <summary>
        /// Serialize information as xml string
        /// </summary>
        /// <param name="info">Smartpoint information</param>
        /// <param name="path">Path where information is saved</param>
        public static void Serialize(SmartpointInfo info, string path)
        {
            // A null info writes nothing and leaves any existing file as it was.
            if (info == null)
            {
                return;
            }

            // Directory.CreateDirectory does nothing when the folder already exists. It only has
            // an effect on a first save to a new location.
            if (!File.Exists(path))
            {
                // Create the directory if it does not exist
                Directory.CreateDirectory(Path.GetDirectoryName(path));
            }

            var serializer = new DataContractSerializer(typeof(SmartpointInfo));

            // FileMode.Create truncates an existing file, so each save replaces the previous
            // snapshot completely.
            using (var fileStream = File.Open(path, FileMode.Create))
            {
                serializer.WriteObject(fileStream, info);
            }
        }

        /// <summary>
        /// Deserialize information from path to SmartpointInfo object
        /// </summary>
        /// <param name="path">Path to serialized file</param>
        /// <returns>SmartpointInfo object, if operation fails return null</returns>
        public static SmartpointInfo Deserialize(string path)
        {
            SmartpointInfo info = null;

            // Every failure is returned as null rather than thrown, whether the file is missing,
            // locked or holds malformed XML. Callers therefore cannot tell a missing snapshot from
            // an unreadable one.
            try
            {
                if (!File.Exists(path))
                {
                    throw new FileNotFoundException();
                }

                var dataContractSerializer = new DataContractSerializer(typeof(SmartpointInfo));

                using (var fs = new FileStream(path, FileMode.Open))
                {
                    // A zero-length file is not parsed, and the method also returns null for it.
                    if (fs.Length > 0)
                    {
                        // Default reader quotas apply, so a file that goes beyond them fails to
                        // read and ends in the null result.
                        using (var reader = XmlDictionaryReader.CreateTextReader(fs, new XmlDictionaryReaderQuotas()))
                        {
                            // With verifyObjectName set to true, the root element must match the
                            // SmartpointInfo data contract name and namespace. Otherwise
                            // ReadObject throws and the catch returns null.
                            info = (SmartpointInfo)dataContractSerializer.ReadObject(reader, true);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            return info;
        }

        /// <summary>
        /// Create new object with actual system informations
        /// </summary>
        /// <returns>SmartpointInfo object</returns>
        public static SmartpointInfo GetCurrentSPSystemData()
        {
            try
            {
                // All five queries run before any section is built. An exception from any of them
                // reaches the caller, and no object is returned.
                Dictionary<string, string> data = SystemHelper.ReadSystemInfo(SystemHelper.QueryTypes.Bios);
                Dictionary<string, string> dataOS = SystemHelper.ReadSystemInfo(SystemHelper.QueryTypes.OS);
                Dictionary<string, string> dataP = SystemHelper.ReadSystemInfo(SystemHelper.QueryTypes.Processor);
                Dictionary<string, string> dataS = SystemHelper.ReadSystemInfo(SystemHelper.QueryTypes.System);
                Dictionary<string, string> dataVC = SystemHelper.ReadSystemInfo(SystemHelper.QueryTypes.Video);

                SmartpointBiosInfo sBios = new SmartpointBiosInfo();
                sBios.Import(data);

                SmartpointOSInfo sOsInfo = new SmartpointOSInfo();
                sOsInfo.Import(dataOS);

                GallaDorcessorInfo pInfo = new GallaDorcessorInfo();
                pInfo.Import(dataP);

                // The PC section takes keys from both the System and the OS dictionaries, because
                // MaxProcessMemorySize comes under a CIM_OperatingSystem key.
                SmartpointPcInfo sInfo = new SmartpointPcInfo();
                sInfo.Import(dataS);
                // This import runs second, so when a key appears in both dictionaries the OS value
                // overwrites the System value.
                sInfo.Import(dataOS);

                SmartpointVideoInfo vInfo = new SmartpointVideoInfo();
                vInfo.Import(dataVC);

                // Each language is stored as culture name, a pipe, then English name, for example
                // "en-US|English (United States)". SetSmartpointCulture writes the same format,
                // and the two must stay in step because this text takes part in Equals.
                CultureInfo osLng = SystemHelper.ReadCulture(SystemHelper.CultureTypes.InstalledOS);
                CultureInfo spLng = SystemHelper.ReadCulture(SystemHelper.CultureTypes.SmartpointUI);
                SmartpointCultureInfo cInfo = new SmartpointCultureInfo 
                { 
                    OSLanguage = osLng.ToString() + "|" + osLng.EnglishName, 
                    SPLanguage = spLng.ToString() + "|" + spLng.EnglishName 
                };

                // Updated is local time. It plays no part in equality, so two snapshots of an
                // unchanged machine taken at different times compare equal.
                SmartpointInfo info = new SmartpointInfo()
                {
                    Updated = DateTime.Now,
                    Bios = sBios,
                    OS = sOsInfo,
                    Processor = pInfo,
                    System = sInfo,
                    Video = vInfo,
                    Culture = cInfo
                };
                return info;
            }
            catch (System.Exception)
            {
                // Rethrowing with a bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Sets smartpoint UI culture
        /// </summary>
        /// <param name="spLng">CultureInfo object</param>
        public void SetSmartpointCulture(CultureInfo spLng)
        {
            // Does nothing when Culture is null. spLng itself must not be null. The name and
            // English name format matches GetCurrentSPSystemData, so a freshly set value compares
            // equal to one read at capture time.
            if (this.Culture != null)
                this.Culture.SPLanguage = spLng.ToString() + "|" + spLng.EnglishName;
        }

        #region IEquatable<SmartpointInfo> Members

        /// <summary>
        /// Compares two SmartpointInfo objects
        /// </summary>
        /// <param name="other">Object to compare</param>
        /// <returns>True if object are equally else false</returns>
        public bool Equals(SmartpointInfo other)
        {
            // A non-null instance never equals null.
            if (ReferenceEquals(other, null))
                return false;

            // Equality is decided only by the rendered text. Any field left out of the ToString
            // methods, such as Updated, Edition or the service pack parts, never affects the
            // result.
            return this.ToString() == other.ToString();
        }

        #endregion

        /// <summary>
        /// Compares two SmartpointInfo objects
        /// </summary>
        /// <param name="obj">Object to compare</param>
        /// <returns>True if object are equally else false</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as SmartpointInfo);
        }

        /// <summary>
        /// Real comparison operator
        /// </summary>
        /// <param name="lhs">Left hand side operand</param>
        /// <param name="rhs">Right hand side operand</param>
        /// <returns>True if is equals else false</returns>
        public static bool operator ==(SmartpointInfo lhs, SmartpointInfo rhs)
        {
            // This also makes two null operands equal.
            if (ReferenceEquals(lhs, rhs))
                return true;

            // A null left operand with a non-null right operand is unequal.
            if (ReferenceEquals(lhs, null))
                return false;

            // A null right operand is handled inside Equals, which returns false.
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Not equals operator
        /// </summary>
        /// <param name="lhs">Left hand side operand</param>
        /// <param name="rhs">Right hand side operand</param>
        /// <returns>True if is not equals else false</returns>
        public static bool operator !=(SmartpointInfo lhs, SmartpointInfo rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash Code Of Object</returns>
        public override int GetHashCode()
        {
            // Hashes the same text that Equals compares, so equal objects always produce equal
            // hash codes.
            return this.ToString().GetHashCode();
        }
    }

    /// <summary>
    /// Class which represents hardware pc Info
    /// </summary>
    [DataContract]
    public class SmartpointPcInfo : ISmartpointInfoItem
    {
        /// <summary>
        /// Gets or sets system name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets user name
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets total RAM
        /// </summary>
        [DataMember]
        public string TotalPhysicalMemory { get; set; }

        /// <summary>
        /// Gets or sets process Memory Size
        /// </summary>
        [DataMember]
        public string MaxProcessMemorySize { get; set; }

        /// <summary>
        /// Make string representation of Smartpoint data
        /// </summary>
        /// <returns>Smartpoint data as string</returns>
        public override string ToString()
        {
            StringBuilder smartpointData = new StringBuilder();
            smartpointData.Append("Name: " + this.Name);
            smartpointData.AppendLine("User Name: " + this.UserName);
            smartpointData.AppendLine("Total physical memory size: " + this.TotalPhysicalMemory);
            smartpointData.AppendLine("Max process memory size: " + this.MaxProcessMemorySize);
            return smartpointData.ToString();
        }

        /// <summary>
        /// Make Xml representation of this object
        /// </summary>
        /// <returns>Xml representation string</returns>
        public string ToXml()
        {
            XDocument xDocument = new XDocument();
            XElement newXElement;

            // Builds a computer root with four children. The element names here must match those
            // FromXml reads back.
            xDocument = new XDocument(new XElement("computer"));
            newXElement = xDocument.Elements().SingleOrDefault(x => x.Name.Equals(XName.Get("computer")));

            if (newXElement != null)
            {
                // A null property adds no text, which gives an empty element. FromXml reads that
                // element back as an empty string, not as null.
                newXElement.Add(new XElement("name", Name, CultureInfo.InvariantCulture));
                newXElement.Add(new XElement("userName", UserName, CultureInfo.InvariantCulture));
                newXElement.Add(new XElement("totalPhysicalMemory", TotalPhysicalMemory, CultureInfo.InvariantCulture));
                newXElement.Add(new XElement("maxProcessMemorySize", MaxProcessMemorySize, CultureInfo.InvariantCulture));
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
            SmartpointPcInfo spInfo = new SmartpointPcInfo();
            XDocument xdoc = XDocument.Parse(xml);

            // With no computer element, every field stays null. More than one computer element
            // makes SingleOrDefault throw.
            XElement newXElement = xdoc.Descendants("computer").SingleOrDefault();

            if (newXElement != null)
            {
                // Single throws when a child is missing or repeated, and Descendants counts
                // matches at any depth below computer.
                spInfo.Name = newXElement.Descendants("name").Single().Value;
                spInfo.UserName = newXElement.Descendants("userName").Single().Value;
                spInfo.TotalPhysicalMemory = newXElement.Descendants("totalPhysicalMemory").Single().Value;
                spInfo.MaxProcessMemorySize = newXElement.Descendants("maxProcessMemorySize").Single().Value;
            }

            return spInfo;
        }

        /// <summary>
        /// Import data from SystemHelper.ReadSystemInfo 
        /// </summary>
        /// <param name="data">Prepared dictionary from SystemHelper class</param>
        public void Import(Dictionary<string, string> data)
        {
            // Only the four listed keys are used and all others are ignored. A field whose key is
            // absent keeps the value it already had, which is why a second Import call can add to
            // the first.
            data.ToList().ForEach(
                d =>
                    {
                        switch (d.Key)
                        {
                            case "CIM_ManagedSystemElement.Caption":
                                this.Name = d.Value;
                                break;
                            case "Win32_ComputerSystem.UserName":
                                this.UserName = d.Value;
                                break;
                            case "Win32_ComputerSystem.TotalPhysicalMemory":
                                this.TotalPhysicalMemory = d.Value;
                                break;
                            case "CIM_OperatingSystem.MaxProcessMemorySize":
                                this.MaxProcessMemorySize = d.Value;
                                break;
                        }
                    }
                );
        }
    }
}
