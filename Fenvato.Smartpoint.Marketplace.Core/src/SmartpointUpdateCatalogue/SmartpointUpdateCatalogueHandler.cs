/*
 * Keeps the Smartpoint updates waiting to be installed in an XML file, one element per update,
 * keyed by its guid. Every call reads the whole file, each change rewrites it, and reads return
 * the updates sorted by OrderIndex. Lookups by version parse the stored version strings and
 * compare them as Version values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Fenvato.Smartpoint.Marketplace.Core.SmartpointUpdateCatalogue
{
    /// <summary>
    /// Update: the catalogue lists the version as an update to install. None: it does not.
    /// </summary>
    public enum SmartpointUpdateState
    {
        None,
        Update
    }

    /// <summary>
    /// One Smartpoint update waiting to be installed, in install order (OrderIndex).
    /// </summary>
    public class SPCatalogueElement
    {
        public int OrderIndex { get; set; }

        public Guid UpdateGuid { get; set; }

        public string Version { get; set; }

        public DateTime Datetime { get; set; }

        public string PackageFolder { get; set; }

        public bool IsSilent { get; set; }

        public Version UpdaterVersion { get; set; }
    }

    /// <summary>
    /// The catalogue of Smartpoint updates to install (SmartpointUpdateCatalogue.xml in its
    /// folder).
    /// </summary>
    public class SmartpointUpdateCatalogueHandler
    {
        public const string FileName = "SmartpointUpdateCatalogue.xml";

        private readonly string filePath;

        public SmartpointUpdateCatalogueHandler(string folder)
        {
            filePath = Path.Combine(folder, FileName);
        }

        public SmartpointUpdateState GetUpdateState(Version version)
        {
            return GetUpdate(version) != null ? SmartpointUpdateState.Update : SmartpointUpdateState.None;
        }

        public SPCatalogueElement GetUpdate(Version version)
        {
            // Version equality counts components, so a stored 2.1 does not match new Version(2, 1,
            // 0), and a null version matches nothing. A stored version that fails to parse throws.
            return Read().FirstOrDefault(e => Version.Parse(e.Version) == version);
        }

        /// <summary>
        /// Adds the update, replacing one with the same guid.
        /// </summary>
        public void AddOrModifyUpdateInCatalogue(SPCatalogueElement element)
        {
            var elements = Read();
            // Replaces by guid, not by version. Two guids with the same version both stay, and
            // GetUpdate returns the one that comes first in OrderIndex order.
            elements.RemoveAll(e => e.UpdateGuid == element.UpdateGuid);
            elements.Add(element);
            Write(elements);
        }

        public void RemoveUpdateFromCatalogue(Guid updateGuid)
        {
            var elements = Read();
            elements.RemoveAll(e => e.UpdateGuid == updateGuid);
            Write(elements);
        }

        public void RemoveAllUpdatesFromCatalogue()
        {
            // Leaves an empty catalogue file in place rather than deleting it.
            Write(new List<SPCatalogueElement>());
        }

        private List<SPCatalogueElement> Read()
        {
            if (!File.Exists(filePath))
            {
                return new List<SPCatalogueElement>();
            }

            // A missing orderIndex, isSilent or other required attribute throws from the casts or
            // parses, so one bad element stops every read. OrderBy is stable, so equal indexes
            // keep their file order.
            return XDocument.Load(filePath).Root.Elements("update").Select(x => new SPCatalogueElement
            {
                OrderIndex = (int)x.Attribute("orderIndex"),
                UpdateGuid = Guid.Parse((string)x.Attribute("guid")),
                Version = (string)x.Attribute("version"),
                Datetime = DateTime.Parse((string)x.Attribute("datetime"), CultureInfo.InvariantCulture),
                PackageFolder = (string)x.Attribute("packageFolder"),
                IsSilent = (bool)x.Attribute("isSilent"),
                UpdaterVersion = System.Version.Parse((string)x.Attribute("updaterVersion"))
            }).OrderBy(e => e.OrderIndex).ToList();
        }

        private void Write(IEnumerable<SPCatalogueElement> elements)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            // Version must not be null, because XAttribute rejects a null value; the other strings
            // fall back to empty.
            new XDocument(new XElement("smartpointUpdateCatalogue", elements.Select(e => new XElement("update",
                new XAttribute("orderIndex", e.OrderIndex),
                new XAttribute("guid", e.UpdateGuid.ToString("D")),
                new XAttribute("version", e.Version),
                new XAttribute("datetime", e.Datetime.ToString("o", CultureInfo.InvariantCulture)),
                new XAttribute("packageFolder", e.PackageFolder ?? string.Empty),
                new XAttribute("isSilent", e.IsSilent),
                new XAttribute("updaterVersion", (e.UpdaterVersion ?? new Version(1, 0, 0, 0)).ToString()))))).Save(filePath);
        }
    }
}
