/*
 * Asks the host to run a named plugin command and turns the reply into a yes/no answer about
 * whether the low-cost plugin is present; any failure counts as absent.
 */
using System;
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    internal class Common
    {
        internal static bool IsLccUapiPluginPresent()
        {
            return InvokeMethod("IsLowCostUapiPlugginPressent");
        }

        private static bool InvokeMethod(string method)
        {
            bool isLccPluginAvailable = false;

            try
            {
                Dictionary<string, object> paramsInput = new Dictionary<string, object>();
                Dictionary<string, object> returnParams = App.HostContainer.InvokePluginCommand(method, paramsInput, null);

                // True only when the reply holds the flag as a boxed true; a null reply or a
                // non-bool value throws, and the catch below turns that into false.
                if (returnParams.ContainsKey("IsPressent") && (bool)returnParams["IsPressent"])
                {
                    isLccPluginAvailable = true;
                }
            }
            catch (Exception)
            {
                ////   Let it pass silently    
            }

            return isLccPluginAvailable;
        }
    }
}
