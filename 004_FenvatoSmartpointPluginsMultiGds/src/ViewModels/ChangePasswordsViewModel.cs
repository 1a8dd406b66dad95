/*
 * Backs a dialog that changes the password on one or more GDS connections. The constructor starts
 * keep-alive, loads the connections and presets which ones are selected. When the accept command
 * runs with a binding group, the entered passwords are copied onto each connection. Each marked
 * connection whose password has not been changed today then goes through the password change
 * service in turn. The dialog closes only if every attempt succeeded; otherwise it stays open with
 * the selection reset so the remaining connections can be retried. Each outcome is reported
 * through notifications, agent alerts, tracing and telemetry.
 */
namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels {
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Security;
    using System.Windows;
    using System.Windows.Data;
    using Fenvato.Logging;
    using Fenvato.MvvmHelper;
    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.CommonLibrary.Interfaces;
    using Fenvato.Smartpoint.Enterprise.Extensions;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces;
    using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
    using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;
    using Fenvato.GallaDor.Framework.Interfaces;
    using Fenvato.TravelData;

    public class ChangePasswordsViewModel : ViewModelBase {
        private IConnectionsService connectionsService;
        private IWindowsManagerService windowManagerService;
        private ISmartpointCoreService smartpointCoreService;
        private ISynchronizationService synchronizationService;
        private IPasswordChangeService passwordChangeService;
        private ObservableCollection<MultiGdsConnectionType> connections;
        private RelayCommand cancelCommand;
        private RelayCommand acceptCommand;
        private SecureString passwordNew;
        private SecureString passwordRepeat;
        private bool isUnmaskPasswordNewSelected;
        private bool isUnmaskPasswordRepeatSelected;
        private bool bothSelected;
        private bool optionsEnabled;

        public ChangePasswordsViewModel(IConnectionsService connectionsService, IWindowsManagerService windowsManagerService, ISmartpointCoreService smartpointCoreService, ISynchronizationService synchronizationService, IPasswordChangeService passwordChangeService) {
            this.connectionsService = connectionsService;
            this.windowManagerService = windowsManagerService;
            this.smartpointCoreService = smartpointCoreService;
            this.synchronizationService = synchronizationService;
            this.passwordChangeService = passwordChangeService;

            // Assigning through the setters gives both SecureString fields a value before any
            // getter reads them back.
            this.PasswordNew = string.Empty;
            this.PasswordRepeat = string.Empty;

            this.synchronizationService.StartKeepAlive();

            // The check runs after StartKeepAlive. With keep-alive enabled, every active
            // connection is listed. Otherwise only the connections to connect whose GDS equals
            // that of the core service's current connection are kept.
            var connections = this.synchronizationService.IsKeepAliveEnabled ? 
                this.connectionsService.GetActiveConnections() : this.connectionsService.GetConnectionsToConnect().Where(conn => conn.Connection.Gds.Equals(smartpointCoreService.CurrentConnection.ConnectionType.Gds)).ToList();

            this.Connections = new ObservableCollection<MultiGdsConnectionType>(connections);
            // Must follow the Connections assignment, because SetSelectedConnections reads that
            // collection.
            this.SetSelectedConnections();
        }

        public ObservableCollection<MultiGdsConnectionType> Connections {
            get {
                return this.connections;
            }

            set {
                this.connections = value;
                this.OnPropertyChanged("Connections");
            }
        }

        /// <summary>
        /// Each read returns a new, default ConnectionType; nothing in this class stores or reads
        /// it.
        /// </summary>
        public ConnectionType Connection {
            get
            {
                return new ConnectionType();
            }
        }

        /// <summary>
        /// The value is held as a SecureString. Every read converts it to a plain string and every
        /// write converts it back before raising the change notification.
        /// </summary>
        public string PasswordNew {
            get {
                return this.passwordNew.ConvertToUnSecureString();
            }
            set {
                this.passwordNew = value.ConvertToSecureString();
                this.OnPropertyChanged("PasswordNew");
            }
        }
        
        public string PasswordRepeat {
            get {
                return this.passwordRepeat.ConvertToUnSecureString();
            }
            set {
                this.passwordRepeat = value.ConvertToSecureString();
                this.OnPropertyChanged("PasswordRepeat");
            }
        }

        public bool IsUnmaskPasswordNewSelected {
            get {
                return this.isUnmaskPasswordNewSelected;
            }
            set {
                this.isUnmaskPasswordNewSelected = value;
                this.OnPropertyChanged("IsUnmaskPasswordNewSelected");
            }
        }

        public bool IsUnmaskPasswordRepeatSelected {
            get {
                return this.isUnmaskPasswordRepeatSelected;
            }
            set {
                this.isUnmaskPasswordRepeatSelected = value;
                this.OnPropertyChanged("IsUnmaskPasswordRepeatSelected");
            }
        }

        /// <summary>
        /// True only when exactly one connection is listed; an empty list gives false.
        /// </summary>
        public bool IsSingleConnection {
            get {
                return this.Connections.Any() && this.Connections.Count == 1;
            }
        }

        public bool BothSelected {
            get {
                return this.bothSelected;
            }
            set {
                this.bothSelected = value;
                this.OnPropertyChanged("BothSelected");
            }
        }

        /// <summary>
        /// Set during a change run and cleared on close; unlike the other properties, its setter
        /// raises no change notification.
        /// </summary>
        public bool IsBusy { get; set; }

        /// <summary>
        /// Set by SetSelectedConnections to whether more than one connection still needs a change
        /// today.
        /// </summary>
        public bool OptionsEnabled
        {
            get
            {
                return this.optionsEnabled;
            }
            set
            {
                this.optionsEnabled = value;
                this.OnPropertyChanged("OptionsEnabled");
            }
        }

        public RelayCommand CancelCommand {
            get {
                // The command is created on first read and cached for later reads.
                return this.cancelCommand ?? (this.cancelCommand = new RelayCommand(a => this.Close()));
            }
        }

        public RelayCommand AcceptCommand {
            get {
                // The command parameter is passed straight to ChangePasswords, and
                // CanChangePasswords decides whether the command is enabled.
                return this.acceptCommand ?? (this.acceptCommand = new RelayCommand(a => this.ChangePasswords(a), a => this.CanChangePasswords()));
            }
        }

        private void Close() {
            this.IsBusy = false;
            this.windowManagerService.CloseChangePasswordsWindows();
        }

        /// <summary>
        /// At least one connection must be selected, or BothSelected set, and neither password
        /// field may be empty. With BothSelected true and no individual selection, this still
        /// returns true. Whether the two passwords match is not checked here.
        /// </summary>
        private bool CanChangePasswords() {
            return (this.Connections.Any(conn => conn.IsSelected) || this.BothSelected) && !string.IsNullOrEmpty(this.PasswordNew) && !string.IsNullOrEmpty(this.PasswordRepeat);
        }

        /// <summary>
        /// Does nothing unless the command parameter is a BindingGroup.
        /// </summary>
        private void ChangePasswords(object sender) {
            if (sender is BindingGroup) {
                var bindingGroup = (BindingGroup)sender;
                this.ClearNotifications();

                // Pushes every bound value into its source before CommitEdit, so validation and
                // the later password copy see the latest input.
                foreach (BindingExpressionBase exp in bindingGroup.BindingExpressions) {
                    exp.UpdateSource();
                }

                // If CommitEdit reports a validation failure, or the user does not answer Yes to
                // the warning, nothing is changed.
                if (bindingGroup.CommitEdit() && this.smartpointCoreService.ShowMessageBox(Resources.WARNING_CHANGEPASSWORD, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {
                    try {
                        this.IsBusy = true;
                        // Clears earlier alerts of this category before new ones are pushed for
                        // each successful change.
                        this.smartpointCoreService.RemoveAgentAlertMessageOfCategory(NonLocalizableResources.AGENT_ALERT_CATEGORY);

                        bool allChangePasswordsSuccessful = true;
                        // Must run before the filter below, because it sets
                        // IsChangePasswordSelected on every connection.
                        this.PrepareConnectionsData();

                        // Because of &=, every remaining connection is still attempted after a
                        // failure. Example: with three selected connections where the second
                        // fails, the third still runs and the overall result is false.
                        this.Connections.Where(conn => conn.IsChangePasswordSelected && !conn.IsPasswordChangedToday).ToList().ForEach(conn => {
                            allChangePasswordsSuccessful &= this.ChangeConnectionPassword(conn);
                        });

                        if (allChangePasswordsSuccessful)
                        {
                            this.Close();
                        }
                        else
                        {
                            // Clears both password fields and reselects only the connections whose
                            // password was not changed today.
                            this.SetSelectedConnections();
                        }
                    }
                    catch (Exception e) {
                        Tracing.LogError(e, e.Message);
                    }
                    finally {
                        this.IsBusy = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the service reports success. Success also marks the connection as
        /// changed today, so later runs skip it. A false result is turned into a HostException
        /// inside the same try. That sends it down the same error path as a real host failure: a
        /// service-built message, an error notification and failure telemetry.
        /// </summary>
        private bool ChangeConnectionPassword(MultiGdsConnectionType multiGdsConnectionType) {
            bool result = false;
            try {
                result = this.passwordChangeService.ChangePassword(multiGdsConnectionType);
                if (result) {
                    multiGdsConnectionType.IsPasswordChangedToday = true;
                    this.AddSuccessMessage(string.Format(Resources.CHANGED_PASSWORD_SUCCESSFUL, multiGdsConnectionType.Connection.Description));
                    this.smartpointCoreService.PushAgentAlertMessage(NonLocalizableResources.AGENT_ALERT_CATEGORY, string.Format(Resources.AGENT_ALERT_PASSWORD_CHANGED, multiGdsConnectionType.Connection.Description), MessageTypeEnum.Information, false, true);
                    Tracing.LogInformation(string.Format(Resources.TRACING_CHANGED_PASSWORD, multiGdsConnectionType.Connection.Description));
                    this.CreateChangePasswordTelemetry(multiGdsConnectionType, NonLocalizableResources.EVENT_DIALOG_CHANGEPWD_SUCCESSFUL, NonLocalizableResources.EVENT_DIALOG_CHANGEPWD_SUCCESSFUL);
                }
                else {
                    throw new HostException(string.Format(Resources.EXCEPTION_PASSWORD_NOT_UPDATED, multiGdsConnectionType.Connection.Description));
                }
            }
            catch (HostException e) {
                Tracing.LogError(e, e.Message);
                var message = this.passwordChangeService.GetExceptionChangePasswordMessage(e.Message, e.GDS);
                this.AddErrorMessage(message);
                this.CreateChangePasswordTelemetry(multiGdsConnectionType, NonLocalizableResources.EVENT_DIALOG_CHANGEPWD_FAILED, message);
            }
            catch (TransactionInProgressException e) {
                Tracing.LogError(e, string.Format(Resources.TRACING_TRANSACTIONINPROGRESS_CHANGEPASSWORD, multiGdsConnectionType.Connection.Description));
                this.AddErrorMessage(string.Format(Resources.ERROR_CHANGEPASSWORD_TRANSACTION, multiGdsConnectionType.Connection.Description));
            }

            return result;
        }

        /// <summary>
        /// Example: with two connections where one was already changed today, the count is 1 and
        /// the options are disabled.
        /// </summary>
        private bool AreSelectionControlsEnabled() {
            return this.Connections.Where(conn => !conn.IsPasswordChangedToday).Count() > 1;
        }

        /// <summary>
        /// With more than one connection and none changed today, BothSelected is set and every
        /// individual selection is cleared. In all other cases each connection is selected exactly
        /// when it was not changed today, and BothSelected keeps its previous value. Example: with
        /// two connections where the first was changed, only the second is selected.
        /// </summary>
        private void SetSelectedConnections() {
            this.OptionsEnabled = AreSelectionControlsEnabled();
            this.PasswordNew = string.Empty;
            this.PasswordRepeat = string.Empty;

            if (this.Connections.Count() > 1) {
                if (this.Connections.All(conn => !conn.IsPasswordChangedToday)) {
                    this.BothSelected = true;
                    this.Connections.ToList().ForEach(conn => conn.IsSelected = false);
                    return;
                }
            }

            this.Connections.ToList().ForEach(conn => conn.IsSelected = !conn.IsPasswordChangedToday);
        }

        /// <summary>
        /// Copies the current passwords onto every connection. A connection is marked for change
        /// when BothSelected is set or when it is individually selected.
        /// </summary>
        private void PrepareConnectionsData() {
            this.Connections.ToList().ForEach(conn => {
                conn.PasswordNew = this.PasswordNew;
                conn.PasswordRepeat = this.PasswordRepeat;
                conn.IsChangePasswordSelected = this.BothSelected || conn.IsSelected;
            });
        }

        /// <summary>
        /// On success, the same event name serves as both the category and the message. The
        /// connection's type string is attached as the affected-GDS property before the event is
        /// executed.
        /// </summary>
        private void CreateChangePasswordTelemetry(MultiGdsConnectionType multiGdsConnectionType, string category, string message) {
            var dialog = new TraceCustomEvent(message, TraceCustomEvent.EventType.ApplicationEvent, category);
            dialog.AddProperty(Resources.EVENT_AFFECTEDGDS, multiGdsConnectionType.Connection.TypeString);

            dialog.Execute();
        }
    }
}
