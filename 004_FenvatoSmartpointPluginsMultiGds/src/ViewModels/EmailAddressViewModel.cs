/*
 * Backs a dialog that sets one e-mail address on a list of connections. SetConnections must be
 * called before accept runs, because the accept path iterates that list. Accept is enabled only
 * when the address is not blank. It commits the binding group, passes the address to the sign-on
 * service for each connection in list order, and then closes the window. Cancel closes the window
 * without changing anything.
 */
namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels {
    using System;
    using System.Collections.Generic;
    using System.Windows.Data;
    using Fenvato.MvvmHelper;
    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces;
    using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;

    public class EmailAddressViewModel : ViewModelBase {
        private string emailAddress;
        private IWindowsManagerService windowManangerService;
        private ISignOnService signOnService;
        private List<MultiGdsConnectionType> connections;
        private RelayCommand cancelCommand;
        private RelayCommand acceptCommand;

        public EmailAddressViewModel(IWindowsManagerService windowManagerService, ISignOnService signOnService) {
            this.windowManangerService = windowManagerService;
            this.signOnService = signOnService;
        }

        public string EmailAddress {
            get {
                return this.emailAddress;
            }
            set {
                this.emailAddress = value;
                this.OnPropertyChanged("EmailAddress");
            } 
        }

        public RelayCommand CancelCommand {
            get {
                return this.cancelCommand ?? (this.cancelCommand = new RelayCommand(a => this.Close()));
            }
        }

        public RelayCommand AcceptCommand {
            get {
                return this.acceptCommand ?? (this.acceptCommand = new RelayCommand(a => this.ChangeEmailAddress(a), a => this.CanChangeEmailAddress()));
            }
        }

        /// <summary>
        /// Keeps a reference to the caller's list, so the connections updated are the ones in that
        /// list when accept runs.
        /// </summary>
        public void SetConnections(List<MultiGdsConnectionType> connections) {
            this.connections = connections;
        }

        private void Close() {
            this.windowManangerService.CloseEmailAddressWindow();
        }

        private bool CanChangeEmailAddress() {
            return !string.IsNullOrWhiteSpace(EmailAddress);
        }

        /// <summary>
        /// Does nothing unless the command parameter is a BindingGroup. It pushes the bound values
        /// and commits, so validation runs before any connection is updated.
        /// </summary>
        private void ChangeEmailAddress(object sender) {
            if (sender is BindingGroup) {
                var bindingGroup = (BindingGroup)sender;
                this.ClearNotifications();

                foreach (BindingExpressionBase exp in bindingGroup.BindingExpressions) {
                    exp.UpdateSource();
                }

                if (bindingGroup.CommitEdit()) {
                    try {
                        // If the sign-on service throws for one connection, the remaining
                        // connections are skipped, the error is logged and the window stays open.
                        this.connections.ForEach(conn => {
                            this.signOnService.SetEmailAddress(this.EmailAddress, conn);
                        });
                        this.Close();
                    }
                    catch (Exception e) {
                        Tracing.LogError(e, e.Message);
                    }
                }
            }
        }
    }
}
