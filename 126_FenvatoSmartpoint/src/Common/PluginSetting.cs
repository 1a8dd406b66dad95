using System;
using System.ComponentModel;
using System.Configuration;

namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// A setting of a plug-in as the plug-in settings editor shows it: edited in
    /// <see cref="Value"/>, written back to the plug-in's settings by <see cref="UpdateSettings"/>.
    /// </summary>
    public class PluginSetting : INotifyPropertyChanged
    {
        private readonly ApplicationSettingsBase settings;
        private object value;

        public PluginSetting(ApplicationSettingsBase settings, string name)
        {
            this.settings = settings;
            this.Name = name;
            this.value = settings[name];
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; private set; }

        public object Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                var handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Value"));
                }
            }
        }

        /// <summary>
        /// Writes the edited value to the plug-in's settings and saves them.
        /// </summary>
        public void UpdateSettings()
        {
            object current = this.settings[this.Name];
            this.settings[this.Name] = current == null || this.value == null || current.GetType().IsInstanceOfType(this.value)
                ? this.value
                : Convert.ChangeType(this.value, current.GetType());
            this.settings.Save();
        }
    }

    /// <summary>
    /// A plug-in method called back when the agent points at or clicks text a
    /// <see cref="CallbackSubscriber"/> matched.
    /// </summary>
    public delegate void PluginCallback(CallbackSubscriber subscriber, string matchingText);
}
