/*
 * Holds the launch settings of a hybrid page, filled from the query string of a URL. The URL
 * constructor parses the query, upper-cases the first letter of each key and writes the value into
 * the public writable property of that name. Bool properties get the value through Boolean.Parse,
 * other properties get the raw string, and keys with no matching property are ignored.
 * BookingFileRoute falls back to a route derived from RouteOption when no explicit value was set.
 */
using System;
using System.Reflection;
using System.Web;

using Fenvato.Smartpoint.HybridCommonModule.Properties;

namespace Fenvato.Smartpoint.HybridCommonModule.Models
{
    public class HybridCommonModel
    {
        private string _bookingFileRoute = string.Empty;

        /// <summary>
        /// Defaults to true and can be overridden by a checkEnvironment query key.
        /// </summary>
        public bool CheckEnvironment { get; set; } = true;

        public HybridCommonModel()
        {
        }

        public HybridCommonModel(string url)
        {
            Uri applicationUri = new Uri(url);
            var parameterDictionary = HttpUtility.ParseQueryString(applicationUri.Query);

            foreach (string key in parameterDictionary)
            {
                // Values without a key name are skipped.
                if (key == null) continue;

                var prop = string.Concat(char.ToUpperInvariant(key[0]), key.Substring(1));

                PropertyInfo propInfo = this.GetType().GetProperty(prop, BindingFlags.Public | BindingFlags.Instance);

                if (propInfo != null && propInfo.CanWrite)
                {
                    if (propInfo.PropertyType == typeof(Boolean))
                    {
                        // Boolean.Parse accepts only true or false in any letter case; any other
                        // text, including an empty value or a repeated key's comma-joined values,
                        // throws FormatException out of the constructor.
                        propInfo.SetValue(this, Boolean.Parse(parameterDictionary[prop]));
                    }
                    else
                    {
                        propInfo.SetValue(this, parameterDictionary[prop]);
                    }
                }
            }

            // This is a substring test on the whole query, so "?fullScreen=false" still sets it to
            // true, and so does any key or value containing the word.
            IsFullScreenParamPresent = applicationUri.Query.ToLower().Contains("fullscreen");
        }

        public string Pcc { get; set; }
        public string Gds { get; set; }
        public string SpVersion { get; set; }
        public string SearchSource { get; set; }
        public string WorkflowId { get; set; }
        public bool FullScreen { get; set; }
        public bool IsModal { get; set; }
        public string RouteOption { get; set; }
        public string Gtid { get; set; }
        public string Pnr { get; set; }
        public string DesktopSessionId { get; set; }
        public string AgencyCountry { get; set; }
        public string AgencyCity { get; set; }
        public string AgencyState { get; set; }
        public string AgentSignOn { get; set; }
        public bool RefreshPnr { get; set; }
        public bool CloseWindow { get; set; }
        public string CurrentWorkArea { get; set; }
        public bool IsFullScreenParamPresent { get; set; }

        /// <summary>
        /// Gets or sets the plugin version.
        /// </summary>
        public string PluginVersion { get; set; }

        /// <summary>
        /// Gets or sets the companion path.
        /// </summary>
        public string CompanionPath { get; set; }

        public string app { get; set; }


        public bool HideWindow { get; set; }

        public bool NoCloseWindow { get; set; }

        public string BookingFileRoute
        {
            get
            {
                // An explicitly set route wins; otherwise the result is "/booking-file" when
                // RouteOption equals the configured PNR route option, and empty in every other
                // case.
                return string.IsNullOrEmpty(_bookingFileRoute) ? RouteOption == Settings.Default.RouteOptionPnr ? "/booking-file" : string.Empty : _bookingFileRoute;
            }
            set
            {
                _bookingFileRoute = value;
            }
        }
    }
}
