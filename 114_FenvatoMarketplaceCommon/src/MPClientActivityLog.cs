/*
 * Holds a collection of client activity items and saves or loads it as DataContract XML in a file.
 * Serialize replaces the whole file and creates its folder when the file is absent. Deserialize
 * returns null for a missing file, an empty file or any read failure.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Xml;
using System.IO;

namespace Fenvato.Marketplace.Common
{
    [DataContract]
    public class MPClientActivityLog
    {
        public MPClientActivityLog()
        {
            // Starts empty so a new log can take items at once; the DataContract serializer does
            // not run this constructor, so a loaded log holds whatever the XML contained.
            this.ActivityItems = new Collection<MPClientActivityItem>();
        }

        Collection<MPClientActivityItem> activityItems;

        #region Public Members
        [DataMember]
        public Collection<MPClientActivityItem> ActivityItems
        {
            get { return this.activityItems; }
            set { this.activityItems = value; }
        }

        #endregion

        public static void Serialize(MPClientActivityLog log, string path)
        {
            if (log == null)
                return;

            if (!File.Exists(path))
            {
                // This runs only when the file is missing, and CreateDirectory does nothing if the
                // folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
            }

            DataContractSerializer dcs = new DataContractSerializer(typeof(MPClientActivityLog));
            // FileMode.Create truncates an existing file, so each save replaces the previous
            // content.
            using (FileStream fs = File.Open(path, FileMode.Create))
            {
                dcs.WriteObject(fs, log);
            }
        }

        public static MPClientActivityLog Deserialize(string path)
        {
            MPClientActivityLog log = null;
            try
            {
                if (!File.Exists(path))
                {
                    // Thrown only to reach the catch below, which turns it into a null result.
                    throw new FileNotFoundException();
                }

                DataContractSerializer dcs = new DataContractSerializer(typeof(MPClientActivityLog));
                using (FileStream fs = new FileStream(path, FileMode.Open))
                {
                    // A zero-length file leaves log null, which the caller cannot tell apart from
                    // a failure.
                    if (fs.Length != 0)
                    {
                        using (XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(fs, new XmlDictionaryReaderQuotas()))
                        {
                            // The true argument checks that the root element matches this
                            // contract, so XML written for another type fails and yields null.
                            log = (MPClientActivityLog)dcs.ReadObject(reader, true);
                        }
                    }
                }
            }
            catch
            {
                return null;
            }

            return log;   
        }
    }
}
