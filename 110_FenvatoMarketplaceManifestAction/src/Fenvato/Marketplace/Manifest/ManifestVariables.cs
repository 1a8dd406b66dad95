using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Fenvato.Marketplace.Manifest
{
    /// <summary>
    /// The named folders a manifest may use. Folder values end in a directory separator, so a
    /// manifest path is written as "[SmartpointFolder]Plugins\file.dll", the way installer folder
    /// properties are written.
    /// </summary>
    public class ManifestVariables
    {
        private static readonly Regex Reference = new Regex(@"\[([A-Za-z0-9_]+)\]", RegexOptions.Compiled);

        private readonly Dictionary<string, string> variables;

        public ManifestVariables(Dictionary<string, string> variables)
        {
            this.variables = new Dictionary<string, string>(variables, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The variable's value; null for a variable that is not defined.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string value;
                return name != null && variables.TryGetValue(name, out value) ? value : null;
            }

            set
            {
                variables[name] = value;
            }
        }

        /// <summary>
        /// Replaces each [Name] of a defined variable by its value; other text stays as it is.
        /// </summary>
        public string Substitute(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return Reference.Replace(text, m =>
            {
                string value;
                return variables.TryGetValue(m.Groups[1].Value, out value) ? value : m.Value;
            });
        }
    }
}
