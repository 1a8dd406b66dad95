/*
 * Keeps each settings group in its own XML file under the local application data folder, named
 * after the group, with no state cached between calls. Every read loads the file again. Every save
 * reloads it, merges in only the changed user-scoped values and writes the whole file back, so
 * settings already on disk survive a save.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using Fenvato.Smartpoint.InstallationData;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Keeps the settings of one settings class in a file of their own,
    /// "&lt;settings class&gt;.config" in the Smartpoint local application data folder; a setting
    /// that the file does not hold has its default value.
    /// </summary>
    public class IndividualConfigFileSettingsProvider : SettingsProvider
    {
        private string applicationName;

        public override string ApplicationName
        {
            get { return applicationName; }
            set { applicationName = value; }
        }

        public override void Initialize(string name, NameValueCollection config)
        {
            // An empty or null provider name falls back to the class name.
            base.Initialize(string.IsNullOrEmpty(name) ? GetType().Name : name, config);
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            XElement stored = Load(context);
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in collection)
            {
                SettingsPropertyValue value = new SettingsPropertyValue(property);
                // Only the first setting element with a matching name is used. A property with no
                // element gets no serialized value, so it keeps its default.
                XElement setting = stored.Elements("setting").FirstOrDefault(e => (string)e.Attribute("name") == property.Name);
                if (setting != null)
                {
                    value.SerializedValue = setting.Value;
                }

                // Values just loaded are marked clean, so SetPropertyValues does not write them
                // back unless they are changed.
                value.IsDirty = false;
                values.Add(value);
            }

            return values;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            XElement stored = Load(context);
            foreach (SettingsPropertyValue value in collection)
            {
                // Unchanged values and any property without UserScopedSettingAttribute are
                // skipped, so application-scoped settings are never written to the file.
                if (!value.IsDirty || value.Property.Attributes[typeof(UserScopedSettingAttribute)] == null)
                {
                    continue;
                }

                XElement setting = stored.Elements("setting").FirstOrDefault(e => (string)e.Attribute("name") == value.Name);
                if (setting == null)
                {
                    setting = new XElement("setting", new XAttribute("name", value.Name));
                    stored.Add(setting);
                }

                // A null serialized value is stored as an empty string.
                setting.Value = Convert.ToString(value.SerializedValue) ?? string.Empty;
            }

            string path = GetFilePath(context);
            // Creates the folder on first save and does nothing if it already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            stored.Save(path);
        }

        private static XElement Load(SettingsContext context)
        {
            string path = GetFilePath(context);
            // A missing file reads as an empty settings root, so every property gets its default
            // value.
            return File.Exists(path) ? XElement.Load(path) : new XElement("settings");
        }

        private static string GetFilePath(SettingsContext context)
        {
            // The group name picks the file; for example, a group "UserSettings" is stored as
            // "UserSettings.config".
            string group = Convert.ToString(context["GroupName"]);
            return Path.Combine(InstalledData.LocalAppDataFolder.FullName, group + ".config");
        }
    }
}
