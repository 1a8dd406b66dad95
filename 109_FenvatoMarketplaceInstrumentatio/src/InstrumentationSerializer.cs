/*
 * Saves InstrumentationData as an XML file in a folder and loads it back. The file name is either
 * fixed at construction or built from the current UTC date, so a serializer without a name uses a
 * new file each day. Reading merges the root's optional counters and values sections into an
 * existing data object through CounterReader and InstrumentationValueReader. Writing builds a
 * fresh document with empty counters and values elements and fills it through CounterWriter and
 * InstrumentationValueWriter. DumpData never overwrites an existing file, so callers pair it with
 * DeleteDataFile.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Fenvato.Marketplace.Instrumentation
{
    public class InstrumentationSerializer
    {
        private readonly string folder;
        private readonly string fileName;

        public InstrumentationSerializer(string folderName)
        {
            this.folder = folderName;
            this.fileName = null;
        }

        public InstrumentationSerializer(string folderName, string fileName)
        {
            this.folder = folderName;
            this.fileName = fileName;
        }

        public void ReadData(InstrumentationData data)
        {
            // The name is computed on each call, so with a date-based name, calls on either side
            // of UTC midnight use different files.
            string fileName = Path.Combine(folder, GetLocalFileName());
            if (!File.Exists(fileName))
            {
                return;
            }
            var file = new FileInfo(fileName);
            // A zero-length file is deleted instead of parsed, because XDocument.Load would throw
            // on empty input.
            if (file.Length > 0)
            {
                XDocument document;
                // With DTDs prohibited and no resolver, the loader does not process document type
                // definitions or fetch external entities.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader xmlReader = XmlReader.Create(fileName, settings))
                {
                    document = XDocument.Load(xmlReader);
                }
                XElement root = document.Root;
                this.ReadData(root, data);
            }
            else
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Counters are read before values, and each section is skipped if its element is absent.
        /// </summary>
        public void ReadData(XElement element, InstrumentationData data)
        {
            ReadCounters(element, data);
            ReadValues(element, data);
        }

        private void ReadValues(XElement root, InstrumentationData data)
        {
            XElement valuesEl = root.Element("values");
            if (valuesEl == null) return;
            var reader = new InstrumentationValueReader(valuesEl);
            // Read values are appended, so values already in the data object are kept.
            data.Values.All.AddRange(reader.ReadAll());
        }

        private void ReadCounters(XElement root, InstrumentationData data)
        {
            XElement countersEl = root.Element("counters");
            if (countersEl == null) return;
            var reader = new CounterReader(countersEl);
            data.Counters.InsertRange(reader.ReadAll());
        }

        public void DeleteDataFile()
        {
            string filename = Path.Combine(folder, GetLocalFileName());
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
        }

        public bool DumpData(string filename, InstrumentationData data)
        {
            // The given name is taken as relative to the serializer's folder.
            string fullname = Path.Combine(folder,filename);
            // Returns false without writing when the file exists, leaving the earlier contents
            // untouched.
            if (File.Exists(fullname))
            {
                return false;
            }

            XDocument document = CreateInitialDoc();
            this.DumpData(document.Root, data);
            document.Save(fullname, SaveOptions.None);
            return true;    
        }

        public bool DumpData(InstrumentationData data)
        {
            return this.DumpData(GetLocalFileName(), data);
        }

        /// <summary>
        /// Expects the element to already contain counters and values children, as CreateInitialDoc
        /// provides; otherwise the writers receive a null root.
        /// </summary>
        public void DumpData(XElement element, InstrumentationData data)
        {
            this.DumpCounters(element, data.Counters);
            this.DumpValues(element, data.Values);
        }

        private void DumpValues(XElement rootEl, InstrumentationValues values)
        {
            XElement valuesEl = rootEl.Element("values");
            var writer = new InstrumentationValueWriter(valuesEl);
            foreach (InstrumentationValue value in values.All)
            {
                writer.WriteValue(value);
            }
        }

        private void DumpCounters(XElement rootEl, Counters counters)
        {
            XElement countersEl = rootEl.Element("counters");
            var writer = new CounterWriter(countersEl);
            foreach (var c in counters.AsFlatEnumerable())
            {
                writer.WriteCounter(c);
            }
        }

        private XDocument CreateInitialDoc()
        {
            var document = new XDocument(
                                   new XElement("tp.instrumentation",
                                                new XElement("counters"),
                                                new XElement("values"))
                               );
            return document;
        }

        private string GetLocalFileName()
        {
            if (!string.IsNullOrEmpty(this.fileName))
            {
                return this.fileName;
            }

            // Produces instrumentation_ followed by the UTC date in yyyy-MM-dd form and .xml.
            return string.Format("instrumentation_{0}.xml", DateTime.UtcNow.ToString("yyyy-MM-dd"));
        }
    }
}
