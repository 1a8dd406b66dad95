/*
 * Chooses which availability screen to build and answers yes-or-no questions about other plugins
 * by sending named commands through the host container. GetInstance asks whether the LCC uAPI
 * plugin is present and, only if it is, whether its requests are on by default. It builds the
 * LowCost screen when the plugin is present and either that default or the caller's request holds,
 * and the base screen otherwise. Every query goes through InvokeMethod, which reads one boolean
 * key from the command's result and turns any failure into false, so a plugin that is not loaded
 * reads as absent.
 */
using System;
using System.Collections.Generic;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Plugins.AirAvailability
{
    public class AirAvailablityFactory
    {
        /// <summary>
        /// Example: present true, default false and lccAvailabilityRequested true give the LowCost
        /// screen, while present false gives the base screen whatever the request flag says.
        /// </summary>
        internal static AvailabilityScreen GetInstance(HostPlugin plugin, TEControl terminal, TravelData.Search.AirAvailabilitySearch airSearch, bool? carrierSpecificAndLastSeatAvailabilityPossible, bool lccAvailabilityRequested)
        {
            AvailabilityScreen availabilityScreen = null;
            if (IsLccUapiPresent())
            {
                if (IsLccUapiRequestsDefaultEnabled() || lccAvailabilityRequested)
                {
                    availabilityScreen = new Fenvato.Smartpoint.Plugins.AirAvailability.LowCost.AvailabilityScreen(plugin, terminal, airSearch, carrierSpecificAndLastSeatAvailabilityPossible);
                }
                else
                {
                    availabilityScreen = new AvailabilityScreen(plugin, terminal, airSearch, carrierSpecificAndLastSeatAvailabilityPossible);
                }
            }
            else
            {
                availabilityScreen = new AvailabilityScreen(plugin, terminal, airSearch, carrierSpecificAndLastSeatAvailabilityPossible);
            }
            return availabilityScreen;
        }

        private static bool IsLccUapiRequestsDefaultEnabled()
        {
            return InvokeMethod("IsLccUapiRequestsDefaultEnabled", new Dictionary<string, object>(), "IsEnabledByDefault");
        }

        internal static bool IsLccUapiPresent()
        {
            return InvokeMethod("IsLowCostUapiPlugginPressent", new Dictionary<string, object>(), "IsPressent");
        }

        /// <summary>
        /// Sends the carrier code under the Carrier key and reads IsLowCost, the same command and
        /// keys the LowCost screen uses, though that screen rethrows some exceptions instead of
        /// swallowing them.
        /// </summary>
        internal static bool IsLowCostUapiCarrier(string carrierCode)
        {
            Dictionary<string, object> invocationParameters = new Dictionary<string, object>();
            invocationParameters.Add("Carrier", carrierCode);
            return InvokeMethod("IsLowCostUapiCarrier", invocationParameters, "IsLowCost");
        }

        internal static bool IsLccInterceptorPresent()
        {
            return InvokeMethod("IsLowCostInterceptorPlugginPressent", new Dictionary<string, object>(), "IsPressent");
        }

        internal static bool IsLowCostInterceptorCarrier(string carrierCode)
        {
            Dictionary<string, object> invocationParameters = new Dictionary<string, object>();
            invocationParameters.Add("Carrier", carrierCode);
            return InvokeMethod("IsLowCostInterceptorCarrier", invocationParameters, "IsLowCost");
        }

        internal static bool IsLowCostInterceptorEntry(string command)
        {
            Dictionary<string, object> invocationParameters = new Dictionary<string, object>();
            invocationParameters.Add("Command", command);
            return InvokeMethod("IsLowCostEntry", invocationParameters, "IsLowCostEntry");
        }

        /// <summary>
        /// Returns true only when the result holds resultKey with a boolean true. A missing key
        /// gives false, and a null result, a non-boolean value or any exception from the call is
        /// caught and also gives false.
        /// </summary>
        private static bool InvokeMethod(string method, Dictionary<string, object> parameters, string resultKey)
        {
            bool result = false;
            try
            {
                Dictionary<string, object> methodResults = App.HostContainer.InvokePluginCommand(method, parameters, null);
                if (methodResults.ContainsKey(resultKey) && ((bool)methodResults[resultKey]))
                {
                    result = true;
                }
            }
            catch (Exception)
            {
                // do not log info here because that method might not exists if plugin is not present
                // logging exception would flood log anyway.
            }
            return result;
        }
    }
}
