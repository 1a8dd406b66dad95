/*
 * Exposes a command for a toolbar button that asks the shared panel helper to create the panel and
 * then show it.
 */
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.GallaDor.Models.ViewModels;
using Fenvato.Smartpoint.Plugins.Smartpanel.Helpers;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels
{
    /// <summary>
    /// ViewModel for SmartPanelPlusButtonToolbar button. 
    /// </summary>
    public class SmartPanelPlusButtonToolBarViewModel : SimpleViewModelBase
    {
        private ICommand openSmartpanelCommand;

        public ICommand OpenSmartpanelCommand
        {
            get
            {
                // The command is built on first read and cached in the field, so every binding
                // gets the same instance; the command parameter is ignored.
                return openSmartpanelCommand ?? (openSmartpanelCommand = new RelayCommand(a =>
                {
                    OpenSmartpanelCommandExecute();
                }));
            }
        }

        private void OpenSmartpanelCommandExecute()
        {
            PanelUiHelper.Instance.CreatePanel();
            PanelUiHelper.Instance.ShowPanel();
        }
    }
}
