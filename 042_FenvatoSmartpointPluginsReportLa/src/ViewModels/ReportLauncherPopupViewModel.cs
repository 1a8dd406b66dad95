/*
 * Holds the list of registered report sources that the plugin fills, and exposes one command that
 * hands a command name on to the host to invoke.
 */
using System.Collections.ObjectModel;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Plugins.ReportLauncher.Models;

namespace Fenvato.Smartpoint.Plugins.ReportLauncher.ViewModels
{
    /// <summary>
    /// Popup view model class
    /// Displays the communication options that the report launcher receives
    /// </summary>
    public class ReportLauncherPopupViewModel : ViewModelBase
    {
        private RelayCommand sendInvokedCommand;

        public ReportLauncherPopupViewModel()
        {
            CurrentReportSources = new ObservableCollection<ReportSourceModel>();
        }

        public ObservableCollection<ReportSourceModel> CurrentReportSources { get; set; }

        /// <summary>
        /// Gets the send invoked command.
        /// </summary>
        public RelayCommand SendInvokedCommand
        {
            // Created on first read and reused afterwards, so bindings always get the same command
            // instance.
            get { return sendInvokedCommand ?? (sendInvokedCommand = new RelayCommand(CallSubscriptor)); }
        }

        private void CallSubscriptor(object invokedCommand)
        {
            // The command parameter is used as the host command name and sent with an empty
            // dictionary and null, so the target receives no inputs.
            var command = invokedCommand.ToString();
            var parameters = new System.Collections.Generic.Dictionary<string, object>();
            CoreHelper.Instance.InvokePluginCommand(command, parameters, null);
        }
    }
}
