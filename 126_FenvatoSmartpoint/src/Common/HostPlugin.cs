using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// Base plugin whose terminal-entry filter is a list of allowed patterns plus a list of
    /// disallowed patterns, all matched case-insensitively.
    /// </summary>
    public class HostPlugin: IPlugin
    {
        /// <summary>
        /// Name of the plugin
        /// </summary>
        private string _name;

        /// <summary>
        /// Says if the plugin is enabled or not
        /// </summary>
        private bool enabled = true;

        /// <summary>
        /// Instantiate the allowed patterns 
        /// </summary>
        private List<Regex> terminalEntryAllowedPatterns = new List<Regex>(); // list that stores the regular expressions of the terminal entries authorized

        /// <summary>
        /// Instantiate the disallowed patterns
        /// </summary>
        private List<Regex> terminalEntryDisallowedPatterns = new List<Regex>(); // list that stores the regular expressions of the terminal entries disallowed


        /// <summary>
        /// Derived plugins register their filters through the protected Add methods, not through
        /// this constructor.
        /// </summary>
        public HostPlugin() { }

        /// <summary>
        /// Gets the program's UI helper (the one <c>App.UIHelper</c> is), through which the plug-in
        /// reaches the terminals and windows.
        /// </summary>
        public UIHelper UIHelper
        {
            get { return Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance; }
        }

        /// <summary>
        /// Gets the host container (the one <c>App.HostContainer</c> is).
        /// </summary>
        public Fenvato.Smartpoint.Helpers.HostContainerClass HostContainer
        {
            get { return (Fenvato.Smartpoint.Helpers.HostContainerClass)CoreHelper.Instance; }
        }

        /// <summary>
        /// Gets if the plugin is enabled or not.
        /// false if the plugin is disabled otherwize true
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.enabled;
            }

            internal set
            {
                this.enabled = value;
            }
        }

        /// <summary>
        /// Gets the Plugin Manifest Info
        /// </summary>
        public string AssemblyName { get; internal set; }

        /// <summary>
        /// Gets the Plugin Manifest Info
        /// </summary>
        public string Developer { get; internal set; }

        /// <summary>
        /// Gets the Plugin Manifest Info
        /// </summary>
        public string Company { get; internal set; }

        /// <summary>
        /// Gets the Plugin Manifest Info
        /// </summary>
        public string Description { get; internal set; }

        /// <summary>
        /// Gets the Plugin Manifest Info
        /// </summary>
        public string Version { get; internal set; }

        /// <summary>
        /// Gets the Plugin Manifest Info
        /// </summary>
        public string Build { get; internal set; }

        /// <summary>
        /// Gets the plugin name
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Building a new GUID becaue it is not used by the Host Plugin
        /// </summary>
        public Guid Guid
        {
            // Each read returns a new value, so two reads never compare equal and the value cannot
            // serve as a stable key.
            get
            {
                return System.Guid.NewGuid();
            }
        }

        /// <summary>
        /// Executes the "main" entry point of the plugin
        /// </summary>
        public virtual void Execute()
        {
        }

        /// <summary>
        /// Subscribe to a custom event to clear internal database if needed
        /// </summary>
        public virtual void SubscribeOnResetToDefaults()
        {
        }

        /// <summary>
        /// Terminal Entry RegEx allowed filters.
        /// </summary>
        public ReadOnlyCollection<string> TerminalEntryRegExAllowedFilters
        {
            get
            {
                // Returns pattern text copies, so callers cannot change the compiled filter lists.
                return terminalEntryAllowedPatterns.Select(te => te.ToString()).ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Terminal Entry RegEx disallowed filters.
        /// </summary>
        public ReadOnlyCollection<string> TerminalEntryRegExDisallowedFilters
        {
            get
            {
                return terminalEntryDisallowedPatterns.Select(te => te.ToString()).ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Each call appends a pattern and never replaces one, so registering the same text twice
        /// only adds a duplicate check. An invalid pattern throws here, when it is registered.
        /// </summary>
        protected void AddTerminalEntryAllowedExpression(string regularExpression)
        {
            terminalEntryAllowedPatterns.Add(new Regex(regularExpression, RegexOptions.IgnoreCase));
        }

        protected void AddTerminalEntryDisallowedExpression(string regularExpression)
        {
            terminalEntryDisallowedPatterns.Add(new Regex(regularExpression, RegexOptions.IgnoreCase));
        }

        /// <summary>
        /// Checks if a terminalEntry is match by the plugin regex
        /// </summary>
        public bool TerminalEntryIsMatch(string terminalEntry)
        {
            // A plugin with no allowed pattern would match nothing, so it is treated as a setup
            // error rather than a silent false.
            if (terminalEntryAllowedPatterns.Count == 0)
            {
                throw new System.InvalidOperationException("Plugin didn't declared plugin filter!");
            }

            // An entry passes only if at least one allowed pattern matches and no disallowed
            // pattern matches. An empty disallowed list rejects nothing.
            return terminalEntryAllowedPatterns.Any(allowedRegEx => allowedRegEx.IsMatch(terminalEntry)) && terminalEntryDisallowedPatterns.All(disallowedRegEx => !disallowedRegEx.IsMatch(terminalEntry));
        }
    }
}
