/*
 * Reads details of the host Windows machine: WMI hardware and operating system properties, the
 * current cultures, the registered HTTP open command and a coarse Windows version. ReadSystemInfo
 * maps a QueryTypes value to a WMI SELECT query and flattens the properties of every returned
 * object into one dictionary. The members are static and share only the query strings, so they can
 * be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Globalization;
using Fenvato.Marketplace.Services;
using Microsoft.Win32;
using Fenvato.Marketplace.Common;

namespace Fenvato.Marketplace.Common
{
    internal static class SystemHelper
    {
        public enum WindowsVersions
        {
            Unknown,
            XP32,
            Server2003_XP64,
            Vista_7_8
        }

        public enum QueryTypes
        {
            None,//-no query
            OS,//- Win32_OperatingSystem
            System,//- Win32_ComputerSystem
            Bios,//- Win32_BIOS
            Processor,//-Win32_Processor
            Video,//Win32_VideoController
        }

        public enum CultureTypes
        {
            None,
            SmartpointUI,
            SmartpointExe,
            InstalledOS
        }

        /// <summary>
        /// WMI query text per QueryTypes value; each selects every property of every instance of
        /// one class.
        /// </summary>
        private static string Computer_System = "SELECT * FROM Win32_ComputerSystem";
        private static string Computer_Bios = "SELECT * FROM Win32_BIOS";
        private static string Computer_Processor = "SELECT * FROM Win32_Processor";
        private static string Operating_System = "SELECT * FROM Win32_OperatingSystem";
        private static string Video_Card = "SELECT * FROM Win32_VideoController";

        /// <summary>
        /// Returns an empty dictionary for None or an unmapped value, otherwise one entry per
        /// property with a value, keyed as "Origin.Name", where Origin is the class that declares
        /// the property.
        /// </summary>
        public static Dictionary<string, string> ReadSystemInfo(QueryTypes query)
        {
            Dictionary<string, string> retData = new Dictionary<string, string>();
            string searchQuery = string.Empty;

            switch (query)
            {
                case QueryTypes.OS:
                    searchQuery = Operating_System;
                    break;
                case QueryTypes.System:
                    searchQuery = Computer_System;
                    break;
                case QueryTypes.Bios:
                    searchQuery = Computer_Bios;
                    break;
                case QueryTypes.Processor:
                    searchQuery = Computer_Processor;
                    break;
                case QueryTypes.Video:
                    searchQuery = Video_Card;
                    break;
                default:
                    searchQuery = string.Empty;
                    break;
            }

            // Skipping the searcher here means None never touches WMI.
            if (string.IsNullOrEmpty(searchQuery))
                return retData;

            ManagementObjectSearcher mos = new ManagementObjectSearcher(searchQuery);
            ManagementObjectCollection mosCol = mos.Get();

            foreach (ManagementObject mo in mosCol)
            {
                foreach (PropertyData item in mo.Properties)
                {
                    // Properties with a null value are left out, so a key's absence can mean
                    // either no instance or no value.
                    if ((!string.IsNullOrEmpty(item.Origin)) && (!string.IsNullOrEmpty(item.Name)) && (item.Value != null))
                    {//existing pair should not be overwriten. for cases with multiple VideoCards..
                        // Several instances of one class share keys, so values are joined instead
                        // of added twice; two video controllers named A and B give the key
                        // Win32_VideoController.Name the value "A, B".
                        if (retData.ContainsKey(item.Origin + "." + item.Name))
                        {
                            retData[item.Origin + "." + item.Name] = retData[item.Origin + "." + item.Name] + ", " + item.Value;
                        }
                        else
                        {
                            retData.Add(item.Origin + "." + item.Name, item.Value.ToString());
                        }
                    }
                }
            }

            return retData;
        }

        /// <summary>
        /// Maps the culture kind to the UI culture of the current thread, the formatting culture of
        /// the current thread, or the installed OS UI culture; None gives null.
        /// </summary>
        public static CultureInfo ReadCulture(CultureTypes type)
        {
            switch (type)
            {
                case CultureTypes.SmartpointUI:
                    return CultureInfo.CurrentUICulture;
                case CultureTypes.SmartpointExe:
                    return CultureInfo.CurrentCulture;
                case CultureTypes.InstalledOS:
                    return  CultureInfo.InstalledUICulture;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the command line stored as the default value of the HTTP open command key, or an
        /// empty string when the key or its value is absent.
        /// </summary>
        public static string GetDefaultBrowser()
        {
            string browser = string.Empty;
            // Opened read-only; the key is closed only when it was found.
            RegistryKey srKey = Registry.ClassesRoot.OpenSubKey("HTTP\\shell\\open\\command", false);
            if (srKey != null)
            {
                object value = srKey.GetValue(null);
                if (value != null) browser = value.ToString();
                srKey.Close();
            }
            return browser;
        }

        /// <summary>
        /// Classifies by Environment.OSVersion: 5.1 gives XP32, 5.2 gives Server2003_XP64, any
        /// major version of 6 or above gives Vista_7_8, and everything else, such as 5.0, gives
        /// Unknown.
        /// </summary>
        private  static WindowsVersions GetWindowsVersion
        {
            get 
            {
                if (Environment.OSVersion.Version.Major == 5)
                {
                    if (Environment.OSVersion.Version.Minor == 1)
                    {
                        return WindowsVersions.XP32;
                    }
                    else if (Environment.OSVersion.Version.Minor == 2)
                    {
                        return WindowsVersions.Server2003_XP64;
                    }
                }
                else if (Environment.OSVersion.Version.Major >= 6)
                {
                    return WindowsVersions.Vista_7_8;
                }

                return WindowsVersions.Unknown;
            }
        }
    }
}
