using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Fenvato.Smartpoint.Marketplace.Core.Helpers
{
    /// <summary>
    /// A plugin the user excluded from loading.
    /// </summary>
    public class ExcludedPlugin
    {
        public Guid Guid { get; set; }
    }

    /// <summary>
    /// The user's plugin exclusion list (PluginExclusions.xml in the given folder).
    /// </summary>
    public class PluginExclusionsHandler
    {
        public const string FileName = "PluginExclusions.xml";

        private readonly string filePath;

        public PluginExclusionsHandler(string folder)
        {
            filePath = Path.Combine(folder, FileName);
        }

        /// <summary>
        /// The exclusion of a plugin, or null when it is not excluded.
        /// </summary>
        public ExcludedPlugin GetExcludedPlugin(Guid guid)
        {
            return Read().FirstOrDefault(p => p.Guid == guid);
        }

        public void RemoveExcludedPlugin(ExcludedPlugin plugin)
        {
            var plugins = Read();
            plugins.RemoveAll(p => p.Guid == plugin.Guid);
            new XDocument(new XElement("pluginExclusions", plugins.Select(p => new XElement("plugin", new XAttribute("guid", p.Guid.ToString("D")))))).Save(filePath);
        }

        private List<ExcludedPlugin> Read()
        {
            if (!File.Exists(filePath))
            {
                return new List<ExcludedPlugin>();
            }

            return XDocument.Load(filePath).Root.Elements("plugin").Select(x => new ExcludedPlugin { Guid = Guid.Parse((string)x.Attribute("guid")) }).ToList();
        }
    }
}
