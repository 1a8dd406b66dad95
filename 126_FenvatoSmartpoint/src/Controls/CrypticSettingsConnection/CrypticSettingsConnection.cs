using System.Windows.Data;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Controls.CrypticSettingsConnection.ViewModels
{
    /// <summary>
    /// The cryptic settings of a terminal window: the connection its terminals use and the
    /// primary cryptic language. A plug-in may offer a form that changes them (deriving from this
    /// view model).
    /// </summary>
    public class CrypticSettingsConnectionFormViewModel : SimpleViewModelBase
    {
        private ConnectionType currentConnectionType;
        private string primaryLanguageCode;

        public CrypticSettingsConnectionFormViewModel(ISmartTerminalWindow terminalWindow)
        {
            this.TerminalWindow = terminalWindow;
            var terminalControl = terminalWindow == null ? null : terminalWindow.SmartpointUserControl;
            if (terminalControl != null && terminalControl.Connection != null)
            {
                this.currentConnectionType = terminalControl.Connection.ConnectionType;
            }

            if (terminalControl != null && terminalControl.TEConfiguration != null)
            {
                this.primaryLanguageCode = terminalControl.TEConfiguration.PrimaryCrypticLanguage;
            }
        }

        /// <summary>The terminal window the settings belong to.</summary>
        public ISmartTerminalWindow TerminalWindow { get; private set; }

        /// <summary>The connection the terminals of the window use.</summary>
        public ConnectionType CurrentConnectionType
        {
            get { return this.currentConnectionType; }
            set
            {
                this.currentConnectionType = value;
                this.OnPropertyChanged("CurrentConnectionType");
            }
        }

        /// <summary>The host code of the primary cryptic language of the window.</summary>
        public string PrimaryLanguageCode
        {
            get { return this.primaryLanguageCode; }
            set
            {
                this.primaryLanguageCode = value;
                this.OnPropertyChanged("PrimaryLanguageCode");
            }
        }
    }
}

namespace Fenvato.Smartpoint.Controls.CrypticSettingsConnection.Views
{
    /// <summary>
    /// The header button of a terminal window that shows its connection; its View (set by a
    /// plug-in) is the form that changes the cryptic settings.
    /// </summary>
    public class CrypticSettingsConnectionButtonView : SmartTerminalWindowHeaderButton
    {
        public CrypticSettingsConnectionButtonView()
        {
            this.SetBinding(ContentProperty, new Binding("CurrentConnectionType.Description"));
        }
    }
}
