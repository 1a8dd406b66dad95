/*
 * Keeps an XML catalogue of package installations and pending uninstallations in a folder; each
 * change reads the whole file and rewrites it. GetInstallationState and GetUninstallation answer
 * queries for a user and a product, while AddInstallationToCatalogue and
 * RemoveUninstallationFromCatalogue change the catalogue. Global entries apply to every user and
 * user entries match the user name case-insensitively, while versions compare as exact strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Fenvato.Smartpoint.Marketplace.Core.InstallationCatalogue
{
    /// <summary>
    /// Stored in the file by name and parsed back by name, so renaming a member makes existing
    /// catalogues unreadable.
    /// </summary>
    public enum InstallationType
    {
        Install,
        Uninstall
    }

    /// <summary>
    /// Whether a version of a product is new to the user (None), replaces an older one
    /// (PendingUpdate) or is the one installed (Installed).
    /// </summary>
    public enum InstallationState
    {
        None,
        PendingUpdate,
        Installed
    }

    /// <summary>
    /// One line of the installation catalogue: a product version installed (or to uninstall) for
    /// a user, or for every user when InstallationMode is Global.
    /// </summary>
    public class CatalogueElement
    {
        public DateTime Date { get; set; }

        public InstallationType InstallationType { get; set; }

        public PackageScope InstallationMode { get; set; }

        public string PackageFolder { get; set; }

        public Guid ProductGuid { get; set; }

        /// <summary>
        /// Ignored for Global entries when matching. A null value is written as an empty string, so
        /// it reads back as empty.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// Compared by ordinal string equality, so 1.2 and 1.2.0 are different versions here.
        /// </summary>
        public string Version { get; set; }
    }

    /// <summary>
    /// The installation catalogue of a package cache (InstallationCatalogue.xml in its folder):
    /// what was installed from it, for whom, and what waits to be uninstalled.
    /// </summary>
    public class InstallationCatalogueHandler
    {
        public const string FileName = "InstallationCatalogue.xml";

        /// <summary>
        /// The file need not exist: reads then see an empty catalogue, and Write creates the
        /// folder.
        /// </summary>
        private readonly string filePath;

        public InstallationCatalogueHandler(string folder)
        {
            filePath = Path.Combine(folder, FileName);
        }

        public InstallationState GetInstallationState(string user, Guid productGuid, string version, PackageScope scope)
        {
            // Keeps only installs of this product in the same scope; for User scope the user must
            // match too.
            var installs = Read().Where(e => e.InstallationType == InstallationType.Install
                                             && e.ProductGuid == productGuid
                                             && e.InstallationMode == scope
                                             && (scope == PackageScope.Global || string.Equals(e.User, user, StringComparison.OrdinalIgnoreCase)))
                                 .ToList();
            if (!installs.Any())
            {
                return InstallationState.None;
            }

            // Example: the user has 1.2 installed. Asking for 1.2 gives Installed, asking for 1.3
            // gives PendingUpdate, and a product never installed gives None.
            return installs.Any(e => e.Version == version) ? InstallationState.Installed : InstallationState.PendingUpdate;
        }

        public bool IsUninstallation(string user, Guid productGuid, string version)
        {
            return GetUninstallation(user, productGuid, version) != null;
        }

        public CatalogueElement GetUninstallation(string user, Guid productGuid, string version)
        {
            // Matches any scope, and a Global uninstallation applies to every user. The first
            // match in file order wins.
            return Read().FirstOrDefault(e => e.InstallationType == InstallationType.Uninstall
                                              && e.ProductGuid == productGuid
                                              && e.Version == version
                                              && (e.InstallationMode == PackageScope.Global || string.Equals(e.User, user, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Adds an element; an installation replaces the earlier installations of the same product
        /// for the same user and scope.
        /// </summary>
        public void AddInstallationToCatalogue(CatalogueElement element)
        {
            var elements = Read();
            // Uninstall elements are only appended, so several can pile up for one product. An
            // install keeps one entry per product, user and scope, whatever its version.
            if (element.InstallationType == InstallationType.Install)
            {
                elements.RemoveAll(e => IsSameInstallation(e, element));
            }

            elements.Add(element);
            Write(elements);
        }

        /// <summary>
        /// Removes a performed uninstallation and the installations of that product it undid.
        /// </summary>
        public void RemoveUninstallationFromCatalogue(CatalogueElement element)
        {
            if (element == null)
            {
                return;
            }

            var elements = Read();
            // Drops every install of the product in the element's scope and user, whatever its
            // version. It also drops the uninstall elements for the same product, version and
            // user, regardless of scope.
            elements.RemoveAll(e => IsSameInstallation(e, element)
                                    || (e.InstallationType == InstallationType.Uninstall
                                        && e.ProductGuid == element.ProductGuid
                                        && e.Version == element.Version
                                        && string.Equals(e.User, element.User, StringComparison.OrdinalIgnoreCase)));
            Write(elements);
        }

        /// <summary>
        /// An install matches on the same product and scope, and on the same user unless the scope
        /// is Global; the version is not compared.
        /// </summary>
        private static bool IsSameInstallation(CatalogueElement e, CatalogueElement element)
        {
            return e.InstallationType == InstallationType.Install
                   && e.ProductGuid == element.ProductGuid
                   && e.InstallationMode == element.InstallationMode
                   && (e.InstallationMode == PackageScope.Global || string.Equals(e.User, element.User, StringComparison.OrdinalIgnoreCase));
        }

        private List<CatalogueElement> Read()
        {
            if (!File.Exists(filePath))
            {
                return new List<CatalogueElement>();
            }

            // A missing or malformed attribute makes the parse throw, so one bad element stops
            // every read. Enum names are parsed case-sensitively.
            return XDocument.Load(filePath).Root.Elements("element").Select(x => new CatalogueElement
            {
                Date = DateTime.Parse((string)x.Attribute("date"), CultureInfo.InvariantCulture),
                InstallationType = (InstallationType)Enum.Parse(typeof(InstallationType), (string)x.Attribute("type")),
                InstallationMode = (PackageScope)Enum.Parse(typeof(PackageScope), (string)x.Attribute("mode")),
                PackageFolder = (string)x.Attribute("packageFolder"),
                ProductGuid = Guid.Parse((string)x.Attribute("product")),
                User = (string)x.Attribute("user"),
                Version = (string)x.Attribute("version")
            }).ToList();
        }

        private void Write(IEnumerable<CatalogueElement> elements)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            // Dates use the round-trip o format, which Read parses back with the invariant
            // culture. Save replaces the whole file.
            new XDocument(new XElement("installationCatalogue", elements.Select(e => new XElement("element",
                new XAttribute("date", e.Date.ToString("o", CultureInfo.InvariantCulture)),
                new XAttribute("type", e.InstallationType),
                new XAttribute("mode", e.InstallationMode),
                new XAttribute("packageFolder", e.PackageFolder ?? string.Empty),
                new XAttribute("product", e.ProductGuid.ToString("D")),
                new XAttribute("user", e.User ?? string.Empty),
                new XAttribute("version", e.Version ?? string.Empty))))).Save(filePath);
        }
    }
}
