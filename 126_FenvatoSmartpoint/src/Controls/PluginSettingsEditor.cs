using System.Collections.Generic;
using Fenvato.Smartpoint.Common;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// Plugins information
    /// </summary>
    public class PluginSettingsEditor : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Construcotr
        /// </summary>
        /// <param name="pluginSettings">plugin Settings object</param>
        public PluginSettingsEditor(ObservableCollection<PluginSetting> pluginSettings)
        {
            // Binding in the control's own markup resolves against this instance, which exposes
            // PluginSettings and EditMode.
            DataContext = this;
            PluginSettings = pluginSettings;

            // This raises EditMode in the constructor, before any handler can be attached, so
            // nothing receives it here.
            OnPropertyChanged("EditMode");
        }

        /// <summary>
        /// List of plugins settings
        /// </summary>
        public ObservableCollection<PluginSetting> PluginSettings { get; internal set; }

        /// <summary>
        /// Displays the settings as editable
        /// </summary>
        public bool EditMode { get; set; }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Property changed event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Alert UI a property has changed fo update
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged Members

        /// <summary>
        /// This pushes each setting's edited values through its own UpdateSettings; with an empty
        /// collection it does nothing.
        /// </summary>
        internal void UpdateSettings()
        {
            foreach (var item in PluginSettings)
            {
                item.UpdateSettings();
            }
        }
    }
}
