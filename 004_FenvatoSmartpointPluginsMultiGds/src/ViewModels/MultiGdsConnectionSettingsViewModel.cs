using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using Fenvato.CrypticConverter.Translation;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.Models;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.CrypticSettingsConnection.ViewModels;
using Fenvato.Smartpoint.Controls.CrypticSettingsConnection.Views;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels
{
    /// <summary>
    /// Multi Gds Connection Settings View Model.
    /// </summary>
    public class MultiGdsConnectionSettingsViewModel : CrypticSettingsConnectionFormViewModel
    {
        #region public members
        /// <summary>
        /// Initializes a new instance of the MultiGdsConnectionSettingsViewModel class
        /// </summary>
        /// <param name="terminalWindow">The terminal window.</param>
        /// <param name="connectionButton">The connection button.</param>
        /// <param name="smartpointCoreService">The smartpoint core service.</param>
        /// <param name="configurationService">The configuration service.</param>
        public MultiGdsConnectionSettingsViewModel(
            ISmartTerminalWindow terminalWindow,
            CrypticSettingsConnectionButtonView connectionButton,
            ISmartpointCoreService smartpointCoreService,
            IConfigurationService configurationService)
            : base(terminalWindow)
        {
            this.smartpointCoreService = smartpointCoreService;
            this.configurationService = configurationService;

            this.currentConnectionButton = connectionButton;
            // Language lists are taken once at construction; later changes in the configuration
            // service are not reflected here.
            this.AvailablePrimaryCrypticLanguages = this.configurationService.PrimaryCrypticLanguages;
            this.AvailableSecondaryCrypticLanguages = this.configurationService.SecondaryCrypticLanguages;
            // Runs after the services are assigned because loading reads the configuration service
            // and the base class's current connection.
            this.LoadConnectionSettings();
        }

        /// <summary>
        /// Gets or sets the selected connection.
        /// </summary>
        public MultiGdsConnectionType SelectedConnection
        {
            get => this.selectedConnection;
            set
            {
                this.selectedConnection = value;
                this.OnPropertyChanged(nameof(this.SelectedConnection));
            }
        }

        /// <summary>
        /// Gets or sets the available connections grouped.
        /// </summary>
        public List<IGrouping<string, MultiGdsConnectionType>> AvailableConnectionsGrouped
        {
            get => this.availableConnectionsGrouped;
            set
            {
                this.availableConnectionsGrouped = value;
                this.OnPropertyChanged(nameof(this.AvailableConnectionsGrouped));
            }
        }

        /// <summary>
        /// Gets or sets the available primary cryptic languages.
        /// </summary>
        [Browsable(false)]
        public List<KeyValuePair<string, string>> AvailablePrimaryCrypticLanguages { get; set; }

        /// <summary>
        /// Gets or sets the available secondary cryptic languages.
        /// </summary>
        [Browsable(false)]
        public List<KeyValuePair<string, string>> AvailableSecondaryCrypticLanguages { get; set; }

        /// <summary>
        /// Gets or sets the validation error bridge.
        /// </summary>
        [Browsable(false)]
        public ReturnValidationResultParameters ValidationErrorBridge
        {
            get => this.validationErrorBridge;
            set
            {
                this.validationErrorBridge = value;
                this.OnPropertyChanged(nameof(this.ValidationErrorBridge));
            }
        }

        /// <summary>
        /// Gets the select connection command.
        /// </summary>
        public ICommand SelectConnectionCommand => this.selectConnectionCommand ?? (this.selectConnectionCommand = new RelayCommand(c => this.SelectConnection(c)));

        /// <summary>
        /// Gets the set primary connection command.
        /// </summary>
        public ICommand SetPrimaryConnectionCommand => this.setPrimaryConnectionCommand ?? (this.setPrimaryConnectionCommand = new RelayCommand(c => this.SetPrimaryConnection(c)));

        /// <summary>
        /// Gets the save connection settings command.
        /// </summary>
        public ICommand SaveConnectionSettingsCommand => this.saveConnectionSettingsCommand ?? (this.saveConnectionSettingsCommand = new RelayCommand(c => this.SaveConnectionSettings(c)));

        /// <summary>
        /// Gets the close panel command.
        /// </summary>
        public ICommand ClosePanelCommand => this.closePanelCommand ?? (this.closePanelCommand = new RelayCommand(c => this.ClosePanel(c)));

        /// <summary>
        /// Sets the connection with the given name.
        /// </summary>
        /// <param name="connectionName">Connection name</param>
        /// <param name="applyConnection">Apply Connections settings</param>
        public void SetConnection(string connectionName, bool applyConnection)
        {
            // Lookup by description ignores case; an unknown name is ignored silently, leaving
            // selection and configuration unchanged.
            var connection = this.AvailableConnectionsGrouped.SelectMany(g => g).FirstOrDefault(c => c.Connection.Description.Equals(connectionName, StringComparison.InvariantCultureIgnoreCase));
            if (connection != null)
            {
                this.SelectedConnection = connection;
                this.DoSaveConnectionSettings(applyConnection);
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Loads the connection settings.
        /// </summary>
        private void LoadConnectionSettings()
        {
            // Works on a cloned list, so edits made in the panel touch the configuration only when
            // saved, and ClosePanel can discard them by reloading.
            var connections = this.configurationService.GetClonedConfiguredConnections();

            // Matches by description against the base class's current connection, ignoring case;
            // SelectedConnection stays null when nothing matches, which later save steps rely on
            // not happening.
            this.SelectedConnection = connections.FirstOrDefault(a => a.Connection.Description.Equals(this.CurrentConnectionType.Description, StringComparison.InvariantCultureIgnoreCase));
            // Groups by the Gds description string; SetPrimaryConnection later finds a group by
            // this same key.
            this.AvailableConnectionsGrouped = connections.GroupBy(a => a.Connection.Gds.ToDescription()).ToList();
        }

        /// <summary>
        /// Set the preferred language in the TerminalControl object
        /// </summary>
        private void SetLanguagePreferences()
        {
            // Set the primary language
            var primaryCrypticLanguage = this.SelectedConnection.PrimaryCrypticLanguage.Key;
            // Sets the primary language on the current terminal window; SelectedConnection must be
            // non-null by this point.
            this.smartpointCoreService.CurrentUIHelper.SetPrimaryCrypticLanguage(this.smartpointCoreService.CurrentTEControl.SmartTerminalWindow, CrypticTranslator.GetHost(primaryCrypticLanguage));

            // Set the secondary language if it's plugged in
            var secondaryCrypticLanguage = this.SelectedConnection.SecondaryCrypticLanguage.Key;
            // An empty or null secondary key maps to Gds.None instead of asking the translator for
            // a host.
            var secondHost = !string.IsNullOrEmpty(secondaryCrypticLanguage) ? CrypticTranslator.GetHost(secondaryCrypticLanguage) : Gds.None;
            this.smartpointCoreService.CurrentUIHelper.SetSecondaryCrypticLanguage(this.smartpointCoreService.CurrentTEControl.SmartTerminalWindow, secondHost);

            // Then get the primary cryptic language to make sure its set.
            this.PrimaryLanguageCode = this.smartpointCoreService.CurrentUIHelper.GetPrimaryCrypticLanguage(this.smartpointCoreService.CurrentTEControl.SmartTerminalWindow);
        }

        /// <summary>
        /// Set the keyboard mapping in the TerminalControl object.
        /// </summary>
        private void SetKeyboardMappingPreferences()
        {
            // Set keyboard mapping
            this.smartpointCoreService.CurrentUIHelper.SetKeyboardMapping(this.smartpointCoreService.CurrentTEControl.SmartpointUserControl, this.SelectedConnection.KeyboardMapping.Key);
        }

        /// <summary>
        /// Selects the connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        private void SelectConnection(object connection)
        {
            if (connection is MultiGdsConnectionType connectionType)
            {
                this.SelectedConnection = connectionType;
            }
        }

        /// <summary>
        /// Sets the primary connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        private void SetPrimaryConnection(object connection)
        {
            if (connection is MultiGdsConnectionType connectionType && connectionType.Connection != null)
            {
                var currentGdsDescription = connectionType.Connection.Gds.ToDescription();

                // First, not FirstOrDefault: throws InvalidOperationException if no group has the
                // connection's Gds description, so the connection passed in must come from
                // AvailableConnectionsGrouped as loaded. The match is ordinal and case-sensitive,
                // unlike the description lookups elsewhere.
                var selected = this.availableConnectionsGrouped.First(c => c.Key.Equals(currentGdsDescription)).ToList();

                if (selected.Any())
                {
                    // Clears the flag on every connection of the same Gds, including the one
                    // passed in, so at most one connection per Gds ends up primary; connections of
                    // other Gds groups keep their flag.
                    selected.ForEach(c => { c.IsPrimaryConnection = false; });
                }

                connectionType.IsPrimaryConnection = true;
            }
        }

        /// <summary>
        /// Saves the connection settings.
        /// </summary>
        /// <param name="container">The container.</param>
        private void SaveConnectionSettings(object container)
        {
            if (container is BindingGroup connectionSetting)
            {
                // Pushes every bound value to the source before CommitEdit, so the models hold the
                // edited values when validation and saving run.
                foreach (var bindingExpressionBase in connectionSetting.BindingExpressions)
                {
                    bindingExpressionBase.UpdateSource();
                }

                // When validation fails nothing is saved, but the current TE control is still
                // cleared below.
                if (connectionSetting.CommitEdit())
                {
                    this.DoSaveConnectionSettings();
                }

                this.smartpointCoreService.ClearCurrentTEControl();
            }
        }

        /// <summary>
        /// Does the save settings to xml process
        /// </summary>
        private void DoSaveConnectionSettings(bool applyConnection = true)
        {
            // Flattens every group, so the whole configured list is saved each time, not just the
            // selected connection.
            var modelCollection = this.AvailableConnectionsGrouped.SelectMany(connection => connection).ToList();

            try
            {
                // Saving runs first: if it throws, the language, keyboard and connection switch
                // below are skipped and the previous active connection stays in effect.
                this.configurationService.SaveConfiguration(modelCollection);

                this.SetLanguagePreferences();
                this.SetKeyboardMappingPreferences();

                if (applyConnection)
                {
                    // Only this branch switches the active connection and unchecks the button;
                    // with applyConnection false the configuration and preferences are still saved
                    // and applied.
                    this.CurrentConnectionType = this.SelectedConnection.Connection;
                    this.currentConnectionButton.IsChecked = false;
                }

                // Window locations are stored only when every earlier step succeeded.
                this.smartpointCoreService.CurrentUIHelper.SaveWindowLocations(string.Empty);
            }
            catch (UnauthorizedAccessException fileAccessEx)
            {
                this.smartpointCoreService.SetMessageInCurrentTerminal(
                    string.Format(Resources.IO_OPERATION_ACCESS_DENIED, fileAccessEx.Message, fileAccessEx.Data.ToString()));
            }
            catch (IOException ioException)
            {
                this.smartpointCoreService.SetMessageInCurrentTerminal(
                    string.Format(Resources.IO_ERROR, ioException.Message, ioException.Data.ToString()));
            }
            catch (DesktopUserNotSignedOnException)
            {
                this.currentConnectionButton.IsChecked = false;
            }
            catch (Exception ex)
            {
                this.smartpointCoreService.SetMessageInCurrentTerminal(ex.Message);
            }
        }

        /// <summary>
        /// Closes the panel.
        /// </summary>
        /// <param name="container">The container.</param>
        private void ClosePanel(object container)
        {
            if (container is BindingGroup connectionSetting)
            {
                // Cancelling the edit alone would leave changes already pushed to the models;
                // reloading takes a fresh clone so those edits are dropped.
                connectionSetting.CancelEdit();
                this.LoadConnectionSettings();
                this.currentConnectionButton.IsChecked = false;
            }
        }
        #endregion

        #region private field
        /// <summary>
        /// The validation error bridge.
        /// </summary>
        private ReturnValidationResultParameters validationErrorBridge = new ReturnValidationResultParameters(true, string.Empty);

        /// <summary>
        /// The reference to CrypticSettingsConnectionButtonView.
        /// </summary>
        private readonly CrypticSettingsConnectionButtonView currentConnectionButton;

        /// <summary>
        /// The selected connection.
        /// </summary>
        private MultiGdsConnectionType selectedConnection;

        /// <summary>
        /// The available connections grouped.
        /// </summary>
        private List<IGrouping<string, MultiGdsConnectionType>> availableConnectionsGrouped;

        /// <summary>
        /// The select connection command.
        /// </summary>
        private RelayCommand selectConnectionCommand;

        /// <summary>
        /// The set primary connection command.
        /// </summary>
        private RelayCommand setPrimaryConnectionCommand;

        /// <summary>
        /// The save connection settings command.
        /// </summary>
        private RelayCommand saveConnectionSettingsCommand;

        /// <summary>
        /// The close panel command.
        /// </summary>
        private RelayCommand closePanelCommand;

        /// <summary>
        /// The smartpoint service.
        /// </summary>
        private readonly ISmartpointCoreService smartpointCoreService;

        /// <summary>
        /// The configuration service.
        /// </summary>
        private readonly IConfigurationService configurationService;

        #endregion
    }
}
