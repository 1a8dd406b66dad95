namespace Fenvato.Smartpoint.Controls.Pnr
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
    using Fenvato.Smartpoint.Helpers.Core;

    /// <summary>
    /// Static class for pnr
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Method for convert a datetime to a string date with the format  DD MMM .
        /// </summary>
        /// <param name="date">
        /// The date of the PNR
        /// </param>
        /// <returns>
        /// date in a string format
        /// </returns>
        public static string FormatedDate(DateTime date)
        {
            string dateInFormat = string.Empty;
            if (date > DateTime.MinValue)
            {
                // Dates at DateTime.MinValue, the default for an unset date, give an empty string
                // instead of a formatted date.
                dateInFormat = date.ToDDMMMFormatString();
            }

            return dateInFormat;
        }

        /// <summary>
        /// Remove Spaces
        /// </summary>
        /// <param name="sline">the text</param>
        /// <returns>a text</returns>
        public static string RemoveSpaces(string sline)
        {
            string s = string.Empty;
            // Removes every whitespace character, including tabs and line breaks, not only spaces.
            // A null argument makes Regex.Replace throw.
            s = System.Text.RegularExpressions.Regex.Replace(sline, @"\s", string.Empty);
            return s;
        }

        /// <summary>
        /// Indicate if a carrier is a LowCost Carrier
        /// </summary>
        /// <param name="carrierCode">Carrier code constant</param>
        /// <returns>true if the carrier is low cost and false it is not</returns>
        public static bool IsLowCostCarrier(string carrierCode)
        {
            // Forwards to the interceptor check, so both names give the same answer.
            return Common.IsLowCostInterceptorCarrier(carrierCode);
        }

        /// <summary>
        /// Indicate if a carrier is a LowCost Carrier with Visual Sell enabled
        /// </summary>
        /// <param name="carrierCode">Carrier code constant</param>
        /// <returns>true if the carrier is low cost and false it is not</returns>
        public static bool IsLowCostCarrierWithVisualSellEnabled(string carrierCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("CarrierCode", carrierCode);
            // Uses the same result key as the plain low-cost check, but a different plugin command
            // name.
            return Common.InvokeMethod("IsLowCostUapiVisualSellCarrier", parameters, "LowCostUapiCarrier");
        }

        /// <summary>
        /// Indicate if a carrier is a LowCost UAPI Carrier
        /// </summary>
        /// <param name="carrierCode">Carrier code constant</param>
        /// <returns>true if the carrier is low cost and false it is not</returns>
        public static bool IsLowCostInterceptorCarrier(string carrierCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("CarrierCode", carrierCode);

            return Common.InvokeMethod("IsLowCostUapiCarrier", parameters, "LowCostUapiCarrier");
        }

        /// <summary>
        /// The method with the allow to invoke a plugin method.
        /// </summary>
        /// <param name="method">the method's name</param>
        /// <param name="parameters">The parameters for the method</param>
        /// <param name="resultKey">the key to verify the answer.</param>
        /// <returns>True if the plugin exists and is executed. False if the plugin doesn't exist or doesn't return an OK result</returns>
        public static bool InvokeMethod(string method, Dictionary<string, object> parameters, string resultKey)
        {
            bool isLowCostUapiCarrier = false;
            // Any plugin answer that is null, lacks the result key or holds false counts as false.
            // A value under the key that is not a bool throws on the cast.
            var coreResult = CoreHelper.Instance.InvokePluginCommand(method, parameters, null);
            if (coreResult != null && coreResult.ContainsKey(resultKey) && (bool)coreResult[resultKey])
            {
                isLowCostUapiCarrier = true;
            }

            return isLowCostUapiCarrier;
        }

        /// <summary>
        /// Is TAS plugin present.
        /// We have to do this using the coreHelper.
        /// </summary>
        /// <returns> true if there is TAS PLugin</returns>
        public static bool IsTasPluginPresent()
        {
            System.Collections.ObjectModel.ReadOnlyCollection<object> keyList = CoreHelper.Instance.GetAllKeysFromGeneralStorage();
            // Only the key "IsTAS" being present in general storage counts; its stored value is
            // never read.
            if (keyList.Contains("IsTAS"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicate if a carrier is a DirectConnect Carrier
        /// </summary>
        /// <param name="carrierCode">Carrier code constant</param>
        /// <returns>true if the carrier is DirectConnect and false it is not</returns>
        public static bool IsDirectConnectCarrier(string carrierCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("CarrierCode", carrierCode);

            return Common.InvokeMethod("IsDirectConnectCarrier", parameters, "IsDirectConnect");
        }

        /// <summary>
        /// DEPRECATED. Use IsLowCostInterceptorCarrier instead.        
        /// Indicate if a carrier is a LowCost UAPI Carrier.
        /// </summary>
        /// <param name="carrierCode">Carrier code constant</param>
        /// <returns>true if the carrier is low cost and false it is not</returns>
        [Obsolete("This method is deprecated, please review your code.")]
        public static bool IsLowCostUapiCarrier(string carrierCode)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("CarrierCode", carrierCode);
            // Sends the same command and key as IsLowCostInterceptorCarrier, so both always agree.
            return Common.InvokeMethod("IsLowCostUapiCarrier", parameters, "LowCostUapiCarrier");
        }
    }
}
