/*
 * Declares how the environment selector is built and kept. A ComboBox is created from a default
 * environment and added to a toolbar or to every terminal window. The selector can be shown,
 * hidden, enabled or disabled, and URL endpoints are read for a selected environment.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IEnvHelperWrapper
    {
        ComboBox GetEnvComboBox(string defaultEnvironment);

        void CreateEnvironmentCombo(
            ObservableCollection<UIElement> headerToolbar,
            string defaultEnvironment
        );

        void ShowOrHideEnvironmentSelector(string entry);

        bool AddEnvSelectorInAllWindows(
            IEnumerable<ISmartTerminalWindow> smartTerminalWindows
        );

        void DisableOrEnableEnvSelector(bool isEnabled);

        void SetComboBoxSelectedItem();

        void GetUrlEndpoints(string selectedEnvironment);

        string GetCurrentUrlEndpoint();
    }
}
