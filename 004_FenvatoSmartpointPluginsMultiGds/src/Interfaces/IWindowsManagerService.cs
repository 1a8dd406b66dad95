using System.Collections.Generic;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces
{
    /// <summary>
    /// Opens and closes the plug-in's windows: sign-on, password change, e-mail address and the
    /// forgotten password page.
    /// </summary>
    public interface IWindowsManagerService
    {
        /// <summary>Shows the sign-on window and tells how it ended.</summary>
        SignOnResult OpenSignOnWindow();

        void CloseSignOnWindow();

        void OpenChangePasswordsWindow();

        void CloseChangePasswordsWindows();

        /// <summary>Asks the agent for the e-mail address of the connections.</summary>
        void OpenEmailAddressWindow(List<MultiGdsConnectionType> connections);

        void CloseEmailAddressWindow();

        void OpenForgottenPasswordWindow();
    }
}
