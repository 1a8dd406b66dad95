/*
 * Reads the license key and other values from the registry and asks a plugin command whether the
 * key is the default one. A license key set in the application settings overrides the registry
 * value. One shared instance is exposed through Instance.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using Fenvato.Smartpoint.Helpers.Core;

namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    public class AuthorizationHelper
    {
        private static AuthorizationHelper _instance;

        public static AuthorizationHelper Instance
        {
            // Creates the instance on first access and returns the same one afterwards.
            get { return _instance ?? (_instance = new AuthorizationHelper()); }
        }

        public string GetLicenseKey()
        {
            return GetLicenseKey("HKEY_LOCAL_MACHINE\\Software\\Fenvato\\Smartpoint");
        }

        public string GetLicenseKey(string registryPath)
        {
            string retVal = string.Empty;

            // Any non-empty settings override wins, and the registry is never read.
            if (!string.IsNullOrEmpty(Properties.Settings.Default.OverridedLicenseKey))
            {
                retVal = Properties.Settings.Default.OverridedLicenseKey;
            }
            else
            {
                retVal = GetRegistryData(registryPath, "LicenseKey");
            }
            return retVal;
        }

        public string GetRegistryData(string registryKey)
        {
            return GetRegistryData("HKEY_LOCAL_MACHINE\\Software\\Fenvato\\Smartpoint", registryKey);
        }

        public string GetRegistryData(string registryPath, string param)
        {
            string retVal = string.Empty;
            // Registry.GetValue gives null when the key is missing. The cast to string throws if
            // the stored value is not a string.
            retVal = (string)Registry.GetValue(registryPath, param, null);
            if (string.IsNullOrEmpty(retVal))
            {
                retVal = (string)Registry.GetValue(registryPath, param, null);
            }
            return retVal;
        }

        public bool VerifyDefaultLicenseKey()
        {
            bool retVal = false;
            string licenseKey = GetLicenseKey();

            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                {"licenseKey", licenseKey},
            };

            // The result dictionary may be null or lack the flag; either case leaves the answer
            // false.
            Dictionary<string, object> results = CoreHelper.Instance.InvokePluginCommand("VERIFYDEFAULTLICENSEKEY", parameters, null);

            if (results != null && results.ContainsKey(Properties.NonLocalizableResources.ISDEFAULTKEY))
            {
                retVal = (bool)results[Properties.NonLocalizableResources.ISDEFAULTKEY];
            }

            return retVal;
        }
    }
}
