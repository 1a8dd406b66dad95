namespace Fenvato.Smartpoint.Calculator
{
    using System.Collections.Generic;
    using Fenvato.Smartpoint.Calculator.Helpers;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Helpers.Core;

    /// <summary>
    /// Makes the calculator reachable from the program: it tells the host that the calculator is
    /// there (the key the host's Calculator command checks) and opens the calculator window when
    /// the host runs its calculator command (the CommandCalculator setting, "OpenCalculator").
    /// </summary>
    [SmartPointPlugin(Developer = "Fenvato", Company = "Fenvato", Description = "Calculator", Version = "1.0", Build = "1")]
    public class Plugin : HostPlugin
    {
        public override void Execute()
        {
            CoreHelper.Instance.StoreValueInGeneralStorage(Fenvato.Smartpoint.Properties.Resources.PLUGIN_EXECUTED_CALCULATOR, true);
        }

        /// <summary>
        /// Opens the calculator window.
        /// </summary>
        [PluginInvokedMethod(Command = "OpenCalculator")]
        public Dictionary<string, object> OpenCalculator(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            CalculatorHelper.Instance.ShowWindow();
            return null;
        }
    }
}
