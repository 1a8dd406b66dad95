/*
 * Holds instrumentation counters and named values in memory and persists them under
 * workspace\marketplace in the local app data folder. The constructor loads every *.dat file in
 * that folder in name order and merges it into memory. Save splits the data at the UTC hour
 * boundary: the previous hour goes to its own file, and the current hour is merged with its
 * existing file before being rewritten. Values are reconciled against values.info through
 * MergeOldValues on both Save and ProcessOldValues. A shared null object, built with isNullObject
 * true and no data, makes every operation return early so callers need no null checks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Fenvato.Marketplace.Instrumentation;
using Fenvato.Marketplace.Instrumentation.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.InstallationData;

namespace Fenvato.Smartpoint.Instrumentation
{
    /// <summary>
    /// Instrumentation wrapper, responsible to create Counters and also Values.
    /// <para>
    /// Counters are persistent structures used to track SmartPoint personalization and
    /// actions, like Error counter, View visit counter, etc.
    /// </para>
    /// <para>
    /// Values are single-shoot measurements retrieved by SmartPoint, like ConnectionPool
    /// size, z7 availability, GridStation channels, etc.
    /// </para>
    /// </summary>
    public class InstrumentationWrapper
    {
        /// <summary>
        /// Save replaces this with the merged current-hour data after writing it.
        /// </summary>
        private InstrumentationData data;
        /// <summary>
        /// SaveOldValues writes the same values to both files, but only values.info is ever read
        /// back.
        /// </summary>
        private const string OldValuesFileName = "values.info";
        private const string NewValuesFileName = "values.xml";

        private static InstrumentationWrapper nullObject;
        /// <summary>
        /// When true, data is never created, so every member that touches data has to return before
        /// using it.
        /// </summary>
        private readonly bool isNullObject;

        static InstrumentationWrapper()
        {
            nullObject = new InstrumentationWrapper(true);
        }

        private InstrumentationWrapper(bool isNullObject)
        {
            this.isNullObject = isNullObject;
        }

        internal InstrumentationWrapper()
            : this(false)
        {
            this.data = new InstrumentationData();
            // FillInitialData merges the files on disk into this.data, so data must be assigned
            // first.
            FillInitialData();
        }

        /// <summary>
        /// Gets the path of instrumentation counters and values.
        /// </summary>
        public string InstrumentationPath
        {
            get
            {
                // Only builds the path; callers create the directory when they need it.
                return Path.Combine(InstalledData.LocalAppDataFolder.FullName, "workspace", "marketplace");
            }
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        public InstrumentationValues Values
        {
            get
            {
                // Returns null for the null object, so callers must check before indexing.
                return isNullObject ? null : this.data.Values;
            }
        }

        /// <summary>
        /// Gets an instance of <see cref="InstrumentationWrapper"/> that is a null object.
        /// </summary>
        public static InstrumentationWrapper NullObject
        {
            get
            {
                return nullObject;
            }
        }

        /// <summary>
        /// Gets the counter with the given owner and the given name, creating it if it doesn't exist.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="format">A composite format string.</param>
        /// <param name="arguments">An object array that contains zero or more objects to format.</param>
        /// <returns>An instance of SpCounterWrapper.</returns>
        public SpCounterWrapper GetCounter(Guid owner, string format, params object[] arguments)
        {
            if (owner == Guid.Empty)
            {
                // With an empty owner, the owner is taken from the assembly that called this
                // overload. GetOwner can still return Guid.Empty.
                owner = GetOwner(Assembly.GetCallingAssembly());
            }

            // Formatting with the invariant culture keeps counter names independent of locale,
            // e.g. "View{0}" with 3 gives "View3".
            return GetCounter(owner, string.Format(CultureInfo.InvariantCulture, format, arguments));
        }

        /// <summary>
        /// Gets the counter with the given owner and the given name, creating it if it doesn't exist.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="name">The counter name.</param>
        /// <returns>An instance of SpCounterWrapper.</returns>
        public SpCounterWrapper GetCounter(Guid owner, string name)
        {
            if (this.isNullObject)
            {
                return SpCounterWrapperNullObject.Instance;
            }

            // Each call wraps the same underlying counter in a new SpCounterWrapper.
            SmartpointCounter c = this.data.Counters.GetOrCreateCounter(owner, name);
            return new SpCounterWrapper(c);
        }

        /// <summary>
        /// Sets the value corresponding to the given value name.
        /// </summary>
        /// <param name="name">The value name.</param>
        /// <param name="data">The value data.</param>
        /// <param name="type">The value type.</param>
        public void SetValue(string name, string data, InstrumentationValueType type)
        {
            if (this.isNullObject)
            {
                return;
            }

            // The type and client ID are applied only when the name is first added; later calls
            // ignore type. Building the full Header here can query the terminal.
            if (this.Values[name] == null)
            {
                InstrumentationValue value = this.Values.Add(name, type);
                value.ClientId = InstrumentationHelper.Header.ClientId;
            }

            // The string is converted according to the value's stored type.
            this.Values[name].SetValueFromRepresentation(data);
        }

        public void ProcessOldValues()
        {
            if (this.isNullObject)
            {
                return;
            }

            string path = this.InstrumentationPath;
            if (!Directory.Exists(path))
            {
                DirectoryInfo info = Directory.CreateDirectory(path);
            }

            // Reads values.info and leaves in memory only what GetDifferentsWinningFirst returns
            // for the in-memory values against the file's values.
            InstrumentationValues differentValues = this.MergeOldValues(path);
            InstrumentationData dataToCompare = new InstrumentationData();
            dataToCompare.Values.MergeWith(differentValues);
            dataToCompare.Values.MergeWith(this.data.Values);
            // The files are rewritten only when the file's values combined with the remaining
            // in-memory values differ from the file's values as a multiset.
            if (!EqualsValues(differentValues.All.ToList(), dataToCompare.Values.All.ToList()))
            {
                this.SaveOldValues(path, dataToCompare.Values);
            }
        }

        /// <summary>
        /// Determines if list has equal elements to another list.
        /// </summary>
        /// <typeparam name="T">Element type.</typeparam>
        /// <param name="list1">First list.</param>
        /// <param name="list2">Second list.</param>
        public static bool EqualsValues<T>(IEnumerable<T> list1, IEnumerable<T> list2)
        {
            // Compares the lists as multisets using T's equality, ignoring order. Example: [a,a,b]
            // and [a,b,a] give true, while [a,b] and [a,a] end with counts a:-1 and b:1 and give
            // false. A null element throws as a dictionary key.
            var cnt = new Dictionary<T, int>();
            foreach (T s in list1)
            {
                if (cnt.ContainsKey(s))
                {
                    cnt[s]++;
                }
                else
                {
                    cnt.Add(s, 1);
                }
            }
            foreach (T s in list2)
            {
                if (cnt.ContainsKey(s))
                {
                    cnt[s]--;
                }
                else
                {
                    // An element that does not appear in list1 decides the result at once.
                    return false;
                }
            }
            return cnt.Values.All(c => c == 0);
        }

        public void DeleteOldCounterFiles(int beforeDaysAgo)
        {
            if (Directory.Exists(InstrumentationPath))
            {
                System.IO.FileInfo[] di = new DirectoryInfo(InstrumentationPath).GetFiles("*.dat");
                var toDelete = new List<FileInfo>();
                // TimeSpan.Days counts whole days only, so beforeDaysAgo 7 deletes files last
                // written at least eight full days ago.
                di.Where(f => DateTime.UtcNow.Subtract(f.LastWriteTimeUtc).Days > beforeDaysAgo).ToList().ForEach(d => toDelete.Add(d));
                toDelete.ForEach(f =>
                {
                    if (System.IO.File.Exists(f.FullName))
                    {
                        System.IO.File.Delete(f.FullName);
                    }
                });
            }
        }

        /// <summary>
        /// Saves its data.
        /// </summary>
        /// <returns>True on success; otherwise false.</returns>
        public bool Save()
        {
            bool success = false;

            if (!this.isNullObject)
            {
                try
                {
                    string path = this.InstrumentationPath;

                    // Values are reconciled against values.info on every save, even when nothing
                    // else is written below.
                    InstrumentationValues differentValues = this.MergeOldValues(path);

                    // With no counters and no values, nothing is written, yet Save still reports
                    // success.
                    if (!this.data.Counters.Empty || !this.data.Values.Empty)
                    {
                        if (!Directory.Exists(path))
                        {
                            DirectoryInfo info = Directory.CreateDirectory(path);
                        }

                        // Index 0 goes to the previous-hour file and index 1 to the current-hour
                        // file.
                        InstrumentationData[] splittedData = InstrumentationData.SplitByHours(this.data, DateTime.UtcNow);

                        if (!splittedData[0].Empty)
                        {
                            string fname = this.GeneratePreviousFileName();
                            // The previous-hour file is overwritten with this data, not merged
                            // with what it held.
                            this.SaveData(path, fname, splittedData[0]);
                        }

                        if (!splittedData[1].Empty)
                        {
                            InstrumentationData currentData = splittedData[1];
                            string fname = this.GenerateFileName();
                            InstrumentationSerializer sr = new InstrumentationSerializer(path, fname);
                            var history = new InstrumentationData();
                            // The existing current-hour file is read so its counters survive.
                            // History is merged first and the new data second.
                            sr.ReadData(history);

                            var newData = new InstrumentationData();
                            newData.MergeCountersWithHistory(history);
                            newData.MergeCountersWithHistory(currentData);

                            foreach (Guid owner in newData.Counters.GetAllOwners())
                            {
                                if (newData.Counters.All(owner) != null)
                                {
                                    // Every counter of every owner is consolidated before the
                                    // merged data is written.
                                    newData.Counters.All(owner).ToList().ForEach(c => c.ConsolidateUpdates());
                                }
                            }

                            this.SaveData(path, fname, newData);

                            // After writing, memory holds the merged current-hour data minus
                            // whatever Purge removes.
                            this.data = newData;
                            this.data.Purge();
                        }
                    }

                    success = true;
                }
                catch (Exception ex)
                {
                    // Any failure is logged and Save returns false; files already written by this
                    // call stay on disk.
                    Tracing.LogError(ex, "Smartpoint counters/values could not be saved.");
                }
            }

            return success;
        }

        private InstrumentationValues MergeOldValues(string path)
        {
            InstrumentationData idata = this.ReadOldValues(path);
            InstrumentationValues diffValues = InstrumentationValues.GetDifferentsWinningFirst(this.data.Values, idata.Values);
            this.data.Values.Clear();
            this.data.Values.MergeWith(diffValues);

            // Returns the values read from values.info, while this.data.Values keeps only the
            // computed differences.
            return idata.Values;
        }

        private void SaveOldValues(string path, InstrumentationValues differentValues)
        {
            InstrumentationData idata = new InstrumentationData();
            idata.Values.MergeWith(differentValues);
            InstrumentationSerializer sr = new InstrumentationSerializer(path, OldValuesFileName);
            // Each file is deleted before dumping so that it is fully replaced rather than
            // appended to.
            sr.DeleteDataFile();
            sr.DumpData(idata);
            InstrumentationSerializer newSr = new InstrumentationSerializer(path, NewValuesFileName);
            newSr.DeleteDataFile();
            bool newSuccess = newSr.DumpData(idata);
        }

        private InstrumentationData ReadOldValues(string path)
        {
            InstrumentationData idata = new InstrumentationData();
            string valuesFullName = Path.Combine(path, OldValuesFileName);

            // A missing values.info yields empty data.
            if (File.Exists(valuesFullName))
            {
                InstrumentationSerializer sr = new InstrumentationSerializer(path, OldValuesFileName);
                sr.ReadData(idata);
            }

            return idata;
        }

        private void SaveData(string path, string fname, InstrumentationData idata)
        {
            InstrumentationSerializer sr = new InstrumentationSerializer(path);
            string fullName = Path.Combine(path, fname);

            if (File.Exists(fullName))
            {
                // Deleting first means the dump writes a new file instead of adding to an old one.
                File.Delete(fullName);
            }

            bool success = sr.DumpData(fname, idata);
        }

        private string GenerateFileName()
        {
            DateTime now = DateTime.UtcNow;
            // Hour-resolution UTC stamp; a save at 14:25 UTC produces a name ending in
            // "14counters.dat".
            string date = now.ToString("yyyyMMddHH");

            string fname = string.Format("{0}counters.dat", date);
            return fname;
        }

        private string GeneratePreviousFileName()
        {
            // DateTime arithmetic rolls the date back across midnight, so 00:10 UTC maps to hour
            // 23 of the previous day.
            DateTime previousHour = DateTime.UtcNow.Subtract(new TimeSpan(1, 0, 0));
            string date = previousHour.ToString("yyyyMMddHH");

            string fname = string.Format("{0}counters.dat", date);
            return fname;
        }

        private void FillInitialData()
        {
            string path = this.InstrumentationPath;

            if (Directory.Exists(path))
            {
                // GetFiles returns full paths, which XDocument.Load accepts directly. Sorting by
                // name puts the hour-stamped files in chronological order.
                string[] names = Directory.GetFiles(path, "*.dat");

                foreach (string fname in names.OrderBy(x => x))
                {
                    Tracing.LogVerbose(string.Format("Reading counters file '{0}'.", fname));

                    InstrumentationData ind = new InstrumentationData();
                    InstrumentationSerializer sr = new InstrumentationSerializer(path);
                    try
                    {
                        var inst = System.Xml.Linq.XDocument.Load(fname);
                        sr.ReadData(inst.Root, ind);
                        // Files are merged in name order; a file that fails to load or parse is
                        // logged and skipped.
                        this.data.MergeWith(ind);
                    }
                    catch (Exception ex)
                    {
                        Tracing.LogError(ex, string.Format("An error ocurred while reading counter file '{0}'.", fname));
                    }
                }
            }
            else
            {
                Tracing.LogVerbose(string.Format("Directory '{0}' doesn't exist.", path));
            }
        }

        private Guid GetOwner(Assembly assembly)
        {
            Guid owner = Guid.Empty;

            try
            {
                if (assembly != null)
                {
                    // Looks for the first public class deriving from HostPlugin. The Id of its
                    // SmartPointPluginAttribute, parsed as a Guid, becomes the owner.
                    Type t = assembly.GetTypes().FirstOrDefault(ct => ct.IsClass && ct.IsPublic && ct.IsSubclassOf(typeof(HostPlugin)));

                    if (t != null)
                    {
                        SmartPointPluginAttribute plugin = t.GetCustomAttributes(typeof(SmartPointPluginAttribute), true)
                            .OfType<SmartPointPluginAttribute>().FirstOrDefault();

                        if (plugin != null)
                        {
                            owner = new Guid(plugin.Id);
                        }
                    }
                    else
                    {
                        // An assembly with no plugin class falls back to the installed product ID
                        // when the installed-data file exists. A plugin class without the
                        // attribute leaves the owner empty.
                        owner = InstalledData.InstalledDataFileExists ? InstalledData.Instance.ProductId : Guid.Empty;
                    }
                }
            }
            catch
            {
            }

            // Guid.Empty is returned when no owner is found or when any step above throws.
            return owner;
        }
    }
}
