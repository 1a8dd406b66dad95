using System;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace Fenvato.Smartpoint.InstallationData
{
    /// <summary>
    /// What the installer and the updaters record about the installed Smartpoint: product id,
    /// versions, install date and user, and the folders of the core and the plug-ins. It is kept
    /// in an XML file under the machine's common application data folder; every change made
    /// through a setter is written back at once.
    /// </summary>
    public class InstalledData
    {
        /// <summary>Name of the file that holds the data.</summary>
        private const string FileName = "InstalledData.xml";

        private static readonly object SyncRoot = new object();
        private static InstalledData instance;

        private string filePath;
        private Guid productId;
        private Version currentVersion;
        private Version previousVersion;
        private Version installVersion;
        private DateTime installDate;
        private string installUser;
        private bool newVersionHasBeenUpdated;
        private string coreDir;
        private string coreCacheDir;
        private string pluginsDir;
        private string pluginsCacheDir;

        private InstalledData(string path)
        {
            filePath = path;
            Load();
        }

        /// <summary>The data of this installation, read from its file on first use.</summary>
        public static InstalledData Instance
        {
            get
            {
                lock (SyncRoot)
                {
                    if (instance == null)
                    {
                        instance = new InstalledData(DataFilePath);
                    }

                    return instance;
                }
            }
        }

        /// <summary>The current user's local application data folder.</summary>
        public static DirectoryInfo LocalAppDataFolder
        {
            get { return new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)); }
        }

        /// <summary>True when the running program is a preview installation (installed in a
        /// folder whose path names "Preview").</summary>
        public static bool IsPreview
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.IndexOf("Preview", StringComparison.OrdinalIgnoreCase) >= 0; }
        }

        /// <summary>True when the installation has written its data file.</summary>
        public static bool InstalledDataFileExists
        {
            get { return File.Exists(DataFilePath); }
        }

        /// <summary>Common folder of this installation: ProgramData\Fenvato\Smartpoint, or
        /// SmartpointPreview for a preview.</summary>
        private static string DataFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "Fenvato", IsPreview ? "SmartpointPreview" : "Smartpoint");
            }
        }

        private static string DataFilePath
        {
            get { return Path.Combine(DataFolder, FileName); }
        }

        public Guid ProductId
        {
            get { return productId; }
        }

        public Version CurrentVersion
        {
            get { return currentVersion; }
            set { currentVersion = value; Save(); }
        }

        public Version PreviousVersion
        {
            get { return previousVersion; }
            set { previousVersion = value; Save(); }
        }

        public Version InstallVersion
        {
            get { return installVersion; }
        }

        public DateTime InstallDate
        {
            get { return installDate; }
            set { installDate = value; Save(); }
        }

        public string InstallUser
        {
            get { return installUser; }
        }

        /// <summary>Set by the core updater once a new version is in place; read at the next
        /// start to tell the user.</summary>
        public bool NewVersionHasBeenUpdated
        {
            get { return newVersionHasBeenUpdated; }
            set { newVersionHasBeenUpdated = value; Save(); }
        }

        /// <summary>Folder of the installed core (its update catalogue lives there).</summary>
        public string CoreDir
        {
            get { return coreDir; }
        }

        /// <summary>Folder where downloaded core packages wait to be installed.</summary>
        public string CoreCacheDir
        {
            get { return coreCacheDir; }
        }

        /// <summary>Folder of the installed plug-ins.</summary>
        public string PluginsDir
        {
            get { return pluginsDir; }
        }

        /// <summary>Folder where downloaded plug-in packages wait to be installed.</summary>
        public string PluginsCacheDir
        {
            get { return pluginsCacheDir; }
        }

        /// <summary>True when the program runs in a remote desktop session.</summary>
        public bool IsRemoteSession
        {
            get
            {
                string session = Environment.GetEnvironmentVariable("SESSIONNAME");
                return !string.IsNullOrEmpty(session) && session.StartsWith("RDP-", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Points the data at the file of the installation that now runs (after an update moved
        /// it) and reads that file when there is one.
        /// </summary>
        public void ResetFilePath()
        {
            lock (SyncRoot)
            {
                filePath = DataFilePath;
                if (File.Exists(filePath))
                {
                    Load();
                }
            }
        }

        private void Load()
        {
            string folder = Path.GetDirectoryName(filePath);
            coreDir = folder;
            coreCacheDir = Path.Combine(folder, "UpdatesCache", "Core");
            pluginsDir = Path.Combine(folder, "Plugins");
            pluginsCacheDir = Path.Combine(folder, "UpdatesCache", "Plugins");

            if (!File.Exists(filePath))
            {
                return;
            }

            XElement root = XDocument.Load(filePath).Root;
            productId = ReadGuid(root, nameof(ProductId));
            currentVersion = ReadVersion(root, nameof(CurrentVersion));
            previousVersion = ReadVersion(root, nameof(PreviousVersion));
            installVersion = ReadVersion(root, nameof(InstallVersion));
            installUser = (string)root.Element(nameof(InstallUser));
            newVersionHasBeenUpdated = (bool?)root.Element(nameof(NewVersionHasBeenUpdated)) ?? false;
            string date = (string)root.Element(nameof(InstallDate));
            installDate = string.IsNullOrEmpty(date) ? DateTime.MinValue : DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            coreDir = (string)root.Element(nameof(CoreDir)) ?? coreDir;
            coreCacheDir = (string)root.Element(nameof(CoreCacheDir)) ?? coreCacheDir;
            pluginsDir = (string)root.Element(nameof(PluginsDir)) ?? pluginsDir;
            pluginsCacheDir = (string)root.Element(nameof(PluginsCacheDir)) ?? pluginsCacheDir;
        }

        private void Save()
        {
            lock (SyncRoot)
            {
                var root = new XElement(nameof(InstalledData),
                    new XElement(nameof(ProductId), productId.ToString("D")),
                    new XElement(nameof(CurrentVersion), currentVersion?.ToString()),
                    new XElement(nameof(PreviousVersion), previousVersion?.ToString()),
                    new XElement(nameof(InstallVersion), installVersion?.ToString()),
                    new XElement(nameof(InstallDate), installDate.ToString("o", CultureInfo.InvariantCulture)),
                    new XElement(nameof(InstallUser), installUser),
                    new XElement(nameof(NewVersionHasBeenUpdated), newVersionHasBeenUpdated),
                    new XElement(nameof(CoreDir), coreDir),
                    new XElement(nameof(CoreCacheDir), coreCacheDir),
                    new XElement(nameof(PluginsDir), pluginsDir),
                    new XElement(nameof(PluginsCacheDir), pluginsCacheDir));
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                new XDocument(root).Save(filePath);
            }
        }

        private static Guid ReadGuid(XElement root, string name)
        {
            Guid value;
            return Guid.TryParse((string)root.Element(name), out value) ? value : Guid.Empty;
        }

        private static Version ReadVersion(XElement root, string name)
        {
            Version value;
            return Version.TryParse((string)root.Element(name), out value) ? value : null;
        }
    }
}
