/*
 * Drives the sign-on window. The constructor loads the not-yet-active connections and prefills
 * each one's sign-on, PCC and forgot-password details. Accept pushes the bound fields into the
 * BindingGroup and commits it, which runs its validation rules. It then pads PCCs and signs on
 * every connection that has a sign-on and a password. On success it sets up synchronization and
 * closes the window, then records the agent type, requests missing email addresses and raises core
 * events for the current terminal connection. SignOnResult carries the outcome for whoever opened
 * the window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using Fenvato.Logging;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models.Enumerator;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;
using Fenvato.GallaDor.Framework.Interfaces;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels
{
    public class SignOnViewModel : ViewModelBase
    {
        private ISmartpointCoreService smartpointCoreService;

        private IWindowsManagerService windowManagerService;

        private IConnectionsService connectionsService;

        private ISignOnService signOnService;

        private ISynchronizationService synchronizationService;

        private ObservableCollection<MultiGdsConnectionType> connections;

        private RelayCommand cancelCommand;

        private RelayCommand acceptCommand;

        private ICommand forgottenPasswordCommand;

        private bool isPccVisible;

        private string forgotPasswordDefaultSystemInfo;

        /// <summary>
        /// Starts as Closed. Cancel sets it to Canceled, a successful sign-on sets SignedIn, and an
        /// AggregateException from the service sets SignOnFailed.
        /// </summary>
        public SignOnResult SignOnResult { get; set; } = SignOnResult.Closed;

        public SignOnViewModel(ISmartpointCoreService smartpointCoreService, IWindowsManagerService windowManagerService, ISignOnService signOnService, IConnectionsService connectionsService, ISynchronizationService synchronizationService)
        {
            this.smartpointCoreService = smartpointCoreService;
            this.windowManagerService = windowManagerService;
            this.signOnService = signOnService;
            this.connectionsService = connectionsService;
            this.synchronizationService = synchronizationService;
            // The connection list is fixed at construction. Later edits change the items, not the
            // collection.
            Connections = new ObservableCollection<MultiGdsConnectionType>(this.connectionsService.GetNotActiveConnections());

            // The user name typed in the terminal's last sign-on command is used below only for
            // the connection whose type matches the current terminal.
            string userFromCommand = ExtractUserNameFromCommand();
            // Computed once before the loop, because the loop needs the same flag for the first
            // connection.
            bool diffSystem = DisplaySystemBasedForgotPassword();

            // The PCC field is hidden only when the stored agent type equals AGENT_TYPE_NONQSB.
            IsPccVisible = !Settings.Default.TypeOfAgent.Equals(NonLocalizableResources.AGENT_TYPE_NONQSB, StringComparison.InvariantCultureIgnoreCase);

            Connections.ToList().ForEach(delegate (MultiGdsConnectionType conn)
            {
                // A connection matching the terminal's connection type gets the typed user name
                // when one exists. Every other connection falls back to its DefaultSignOn.
                conn.SignOn = smartpointCoreService.CurrentTEControl.Connection.ConnectionType.TypeString.Equals(conn.Connection.TypeString, StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrWhiteSpace(userFromCommand) ? userFromCommand : conn.DefaultSignOn;
                conn.Pcc = conn.DefaultPcc;
                conn.IsChangePasswordAvailable = true;
                conn.WatermarkPcc = Resources.WATERMARK_OPTIONAL;
                GdConnection gdConnection = conn.Connection as GdConnection;
                // This stays null when the connection is not a GdConnection or has no
                // ConnectionName.
                conn.ForgotPasswordSystemInfo = gdConnection?.ConnectionName?.System.ToString();
                // Only the first connection uses the computed flag. Setting diffSystem to true
                // afterwards makes every later connection show the forgot-password link.
                conn.IsForgotPasswordVisible = diffSystem;
                diffSystem = true;
            });
        }

        public ObservableCollection<MultiGdsConnectionType> Connections
        {
            get
            {
                return connections;
            }
            set
            {
                connections = value;
                OnPropertyChanged("Connections");
            }
        }

        /// <summary>
        /// IsBusy raises no change notification, so bindings do not see it change.
        /// </summary>
        public bool IsBusy { get; set; }

        public bool IsPccVisible
        {
            get
            {
                return isPccVisible;
            }
            set
            {
                isPccVisible = value;
                OnPropertyChanged("IsPccVisible");
            }
        }

        public string ForgotPasswordDefaultSystemInfo
        {
            get
            {
                return forgotPasswordDefaultSystemInfo;
            }
            set
            {
                forgotPasswordDefaultSystemInfo = value;
                OnPropertyChanged("ForgotPasswordDefaultSystemInfo");
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                // Created once on first access and then reused.
                return cancelCommand ?? (cancelCommand = new RelayCommand(delegate
                {
                    Close();
                }));
            }
        }

        public RelayCommand AcceptCommand
        {
            get
            {
                // CanExecute uses CanSignOn, so Accept stays disabled until some connection has
                // both a sign-on and a password.
                return acceptCommand ?? (acceptCommand = new RelayCommand(delegate (object a)
                {
                    SignOn(a);
                }, (object a) => CanSignOn()));
            }
        }

        public ICommand ForgottenPasswordCommand
        {
            get
            {
                // The command parameter reaches OpenForgottenPasswordWindow as the sender and is
                // compared against host-system names.
                return forgottenPasswordCommand ?? (forgottenPasswordCommand = new RelayCommand(OpenForgottenPasswordWindow));
            }
        }

        private bool CanSignOn()
        {
            // A connection counts only when both its sign-on and its password contain more than
            // whitespace.
            return Connections.Any((MultiGdsConnectionType conn) => !string.IsNullOrWhiteSpace(conn.SignOn) && !string.IsNullOrWhiteSpace(conn.Password.ToString()));
        }

        private void SignOn(object sender)
        {
            // A parameter that is not a BindingGroup makes Accept do nothing.
            if (!(sender is BindingGroup a))
            {
                return;
            }
            ClearNotifications();
            // Each binding writes its current target value to the source, so the group's
            // validation rules see what the user just typed.
            foreach (BindingExpressionBase dp in a.BindingExpressions)
            {
                dp.UpdateSource();
            }

            // CommitEdit runs the group's validation rules. If any rule fails, nothing is signed
            // on and the window stays open.
            if (a.CommitEdit())
            {
                try
                {
                    IsBusy = true;
                    smartpointCoreService.RemoveAgentAlertMessageOfCategory(NonLocalizableResources.AGENT_ALERT_CATEGORY);
                    // PCCs are padded before the connections are selected and sent, so the service
                    // receives the four-character form.
                    PrepareConnections();
                    // This query is lazy. Each Any, Count, First and FirstOrDefault below
                    // re-evaluates it against Connections.
                    IEnumerable<MultiGdsConnectionType> connectionsTypeSelected = Connections.Where((MultiGdsConnectionType conn) => !string.IsNullOrEmpty(conn.SignOn) && !string.IsNullOrEmpty(conn.Password));
                    // When the service returns false, the window stays open and SignOnResult is
                    // unchanged.
                    if (connectionsTypeSelected.Any() && signOnService.SignOn(connectionsTypeSelected))
                    {
                        // One connection is logged by its description; several connections are
                        // logged as a synchronized sign-on.
                        Tracing.LogInformation((connectionsTypeSelected.Count() == 1) ?
                                                  string.Format(Resources.TRACING_SIGN_ON, connectionsTypeSelected.First().Connection.Description) :
                                                  Resources.TRACING_SYNCHRONIZED_SIGN_ON);

                        // With keep-alive off, the signed-on set is registered for
                        // synchronization. With keep-alive on, keep-alive is started instead.
                        if (!synchronizationService.IsKeepAliveEnabled)
                        {
                            synchronizationService.SetConnectionsToSynchronize(connectionsTypeSelected);
                        }
                        else
                        {
                            synchronizationService.StartKeepAlive();
                        }

                        // Passing false keeps Close from writing Canceled, so SignedIn can be set
                        // next.
                        Close(false);

                        SignOnResult = SignOnResult.SignedIn;
                        // The agent type is taken from the first selected connection's sign-on,
                        // and only when no type is stored yet.
                        SetTypeOfAgent(connectionsTypeSelected.First().SignOn);
                        // Only connections that report IsSignedOn and have no email address are
                        // passed to the email window.
                        var connectionsWithoutEmail = connectionsTypeSelected.Where(conn => conn.IsSignedOn && !this.signOnService.HasEmailAddress(conn)).ToList();
                        if (connectionsWithoutEmail.Any())
                        {
                            this.windowManagerService.OpenEmailAddressWindow(connectionsWithoutEmail);
                        }

                        // Core sign-on events fire only for the selected connection that is the
                        // terminal's current connection. The emulation steps also need a non-empty
                        // PCC.
                        var multiGdsConnection = connectionsTypeSelected.FirstOrDefault(conn => connectionsService.GetConnection(conn).Equals(smartpointCoreService.CurrentConnection));
                        if (multiGdsConnection != null && multiGdsConnection.IsSignedOn)
                        {
                            smartpointCoreService.CurrentCoreHelper.RaiseOnUserSignedOn(smartpointCoreService.CurrentTEControl);
                            if (!string.IsNullOrEmpty(multiGdsConnection.Pcc))
                            {
                                smartpointCoreService.CurrentCoreHelper.UpdateHostUserSettingsAndBookingFile(smartpointCoreService.CurrentConnection);
                                smartpointCoreService.CurrentCoreHelper.RaiseOnUserEmulated(smartpointCoreService.CurrentTEControl);
                            }
                        }
                    }
                }
                catch (AggregateException ex)
                {
                    // Only AggregateException is caught here. The service turns it into a user
                    // message that is logged and shown as a notification.
                    SignOnResult = SignOnResult.SignOnFailed;
                    string msg = signOnService.GetErrorMessageFromSignOnExceptions(ex);
                    Tracing.LogError(ex, msg);
                    AddErrorMessage(msg, "");
                }
                finally
                {
                    // IsBusy is reset whether sign-on succeeded, failed or threw.
                    IsBusy = false;
                }
            }
        }

        private string ExtractUserNameFromCommand()
        {
            string result = string.Empty;
            int signOnStartLength = NonLocalizableResources.SIGNON_COMMAND_START.Length;

            // The entry must be strictly longer than the prefix, so a bare prefix yields an empty
            // name. For a prefix of n characters followed by "ABC", the result is "ABC".
            if (!string.IsNullOrEmpty(smartpointCoreService.CurrentTEControl.LastEntry) &&
                smartpointCoreService.CurrentTEControl.LastEntry.StartsWith(NonLocalizableResources.SIGNON_COMMAND_START) &&
                smartpointCoreService.CurrentTEControl.LastEntry.Length > signOnStartLength)
            {
                result = smartpointCoreService.CurrentTEControl.LastEntry.Substring(signOnStartLength, smartpointCoreService.CurrentTEControl.LastEntry.Length - signOnStartLength);
            }

            return result;
        }

        private void Close(bool calledFromCancel = true)
        {
            // Cancel uses the default true and records Canceled. The sign-on path passes false.
            if (calledFromCancel)
            {
                SignOnResult = SignOnResult.Canceled;
            }
            IsBusy = false;
            windowManagerService.CloseSignOnWindow();
        }

        private void OpenForgottenPasswordWindow(object sender)
        {
            // The trace event is sent before the comparison, so it is recorded even when no page
            // is opened.
            new TraceCustomEvent(NonLocalizableResources.EVENT_SIGNON_MYFENVATO_CLICKED, TraceCustomEvent.EventType.Click, NonLocalizableResources.EVENT_SIGNON_MYFENVATO_CLICKED).Execute();

            // The sender must equal the name of Production, Copy or Test. Any other value opens
            // nothing.
            if (sender.Equals(DesktopHelper.HostSystem.Production.ToString()))
            {
                Process.Start(NonLocalizableResources.MYFENVATO_URL);
            }
            else if (sender.Equals(DesktopHelper.HostSystem.Copy.ToString()))
            {
                Process.Start(NonLocalizableResources.MYFENVATO_URL_CRE);
            }
            else if (sender.Equals(DesktopHelper.HostSystem.Test.ToString()))
            {
                Process.Start(NonLocalizableResources.MYFENVATO_URL_TRE);
            }
        }

        private void PrepareConnections()
        {
            // PCCs that are empty or whitespace are skipped.
            Connections.Where((MultiGdsConnectionType connection) => !string.IsNullOrWhiteSpace(connection.Pcc)).ToList().ForEach(delegate (MultiGdsConnectionType connection)
            {
                // Pads the PCC on the left to four characters, so "AB1" becomes "0AB1". Values of
                // four or more characters stay as they are.
                connection.Pcc = connection.Pcc.PadLeft(4, '0');
            });
        }

        private void SetTypeOfAgent(string signOn)
        {
            // A stored agent type is kept, so only the first successful sign-on decides it.
            if (!string.IsNullOrEmpty(Settings.Default.TypeOfAgent))
            {
                return;
            }

            // NONQSB is chosen when the service says the sign-on is not a service bureau and it
            // starts with an uppercase "Z". So "ZAB1" gives NONQSB, while "ZAB1" reported as a
            // bureau or "ABC1" gives QSB.
            Settings.Default.TypeOfAgent = (!this.signOnService.IsAgentServiceBureau(signOn) && signOn.StartsWith("Z", StringComparison.InvariantCulture)) ?
                NonLocalizableResources.AGENT_TYPE_NONQSB : NonLocalizableResources.AGENT_TYPE_QSB;
            Settings.Default.Save();
        }

        /// <summary>
        /// Returns false only when there is more than one connection and the Apollo and Elsavan
        /// connections report the same system; it also returns false when neither is present,
        /// because both strings stay empty.
        /// </summary>
        private bool DisplaySystemBasedForgotPassword()
        {
            bool diffSystem = true;
            string apoSystem = string.Empty;
            string galSystem = string.Empty;
            // With zero or one connection, the method returns true without comparing.
            if (Connections.Count > 1)
            {
                Connections.ToList().ForEach(delegate (MultiGdsConnectionType conn)
                {
                    // When several connections share a GDS, the last one read sets that system
                    // string.
                    if (conn.Connection is GdConnection gdConnection)
                    {
                        if (gdConnection.Gds == TravelData.Gds.Elsavan)
                        {
                            galSystem = gdConnection.ConnectionName.System.ToString();
                        }
                        else if (gdConnection.Gds == TravelData.Gds.Apollo)
                        {
                            apoSystem = gdConnection.ConnectionName.System.ToString();
                        }
                    }
                });
                // For example, Apollo and Elsavan both on Production give false. So the first
                // connection hides its link while the rest still show theirs.
                diffSystem = apoSystem.Equals(galSystem) is false;
            }

            return diffSystem;
        }
    }
}
