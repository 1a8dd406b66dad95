/*
 * Switches the SharedServices setting in the application's exe config between environments.
 * Execute matches a "#QE1" or "#QE2" entry and asks the user to confirm. It then rewrites the
 * SharedServices node under appSettings, saves the file, refreshes the cached config sections and
 * restarts the program. GetCurrentEnvironment and DecodeEnvNameViaPath read the configured
 * endpoint path back and map it to an environment name. GetTASEnv sends a terminal command and
 * condenses its global-parameter reply into a short report.
 */
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.InstallationData.Helpers;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    internal class SharedServicesEnvSwitchEntry : ISpecialEntry
    {
        private readonly string _command;
        private readonly TEControl _teControl;

        public SharedServicesEnvSwitchEntry(string command, TEControl teControl)
        {
            _command = command;
            _teControl = teControl;
        }

        public bool Execute()
        {
            var env = string.Empty;

            // Leading and trailing whitespace are allowed and case is ignored, so " #qe2 " matches
            // while "#QE3" or "#QE1 X" does not and falls through to return false.
            var regMatchPattern = new Regex(@"^\s*\#(?<EnvEntry>QE1|QE2)\s*$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            var match = regMatchPattern.Match(_command);

            if (match.Success)
            {
                var entry = match.Groups["EnvEntry"].ToString().Trim();
                var configKey = string.Empty;

                // Upper-casing makes "qe1" select the same case as "QE1"; configKey and env
                // receive the same name.
                switch (entry.ToUpper())
                {
                    case "QE1":
                        configKey = "QE1";
                        env = "QE1";
                        break;
                    case "QE2":
                        configKey = "QE2";
                        env = "QE2";
                        break;
                    case "PROD":
                        configKey = "PROD";
                        env = "PROD";
                        break;
                    case "LIVE":
                        configKey = "PROD";
                        env = "PROD";
                        break;
                    case "VALIDATE":
                        var logData = string.Format(@" Current Environment: {0} and {1}", GetCurrentEnvironment(), GetTASEnv());

                        UIHelper.Instance.ShowMessageInTerminal(logData, _teControl);
                        return true;
                }

                // For example "#qe2" produces "CONFIRM TO SWITCH TO QE2 ENVIRONMENT".
                var confirm = string.Format("CONFIRM TO SWITCH TO {0} ENVIRONMENT", env.ToUpper());

                var resp = UIHelper.Instance.ShowMessageBox(confirm, MessageBoxButton.YesNo, MessageBoxImage.Question,
                    MessageBoxResult.No);

                // No is also the default button; declining still returns true, so the entry counts
                // as handled without touching the file.
                if (resp == MessageBoxResult.No)
                {
                    return true;
                }

                var doc = new XmlDocument();
                // A null resolver keeps the loader from fetching external resources such as DTDs
                // referenced by the config file.
                doc.XmlResolver = null;

                var appConfig = ConfigFilesHelper.GetAppExeConfiguration();

                doc.Load(appConfig.FilePath);

                // Inside each appSettings element of the root, only the first SharedServices child
                // that has attributes is changed, and its first attribute receives the config key.
                if (doc.DocumentElement != null)
                    foreach (var elem in doc.DocumentElement.OfType<XmlElement>().Where(elem => elem.Name == "appSettings"))
                        foreach (var node in elem.ChildNodes.Cast<XmlNode>().Where(node => node.Name == "SharedServices" && node.Attributes != null))
                        {
                            if (node.Attributes != null) node.Attributes[0].Value = configKey;

                            break;
                        }

                // The file must be saved before the refresh calls, because RefreshSection makes
                // ConfigurationManager reread the section from disk on its next access.
                doc.Save(appConfig.FilePath);

                ConfigurationManager.RefreshSection("appSettings");
                ConfigurationManager.RefreshSection("system.serviceModel/client");
                ConfigurationManager.RefreshSection("system.serviceModel/bindings");
                ConfigurationManager.RefreshSection("system.serviceModel/behaviors");

                // Restart comes last, after the new file and refreshed sections are in place.
                Smartpoint.Helpers.Core.CoreHelper.Instance.RestartSmartpoint();

                return true;
            }

            return false;
        }

        private string GetCurrentEnvironment()
        {
            var appConfig = ConfigFilesHelper.GetAppExeConfiguration();

            using (var reader = new StreamReader(appConfig.FilePath))
            using (var xmlReader = XmlReader.Create(reader))
            {
                while (xmlReader.Read())
                {
                    // Only the first SharedServices element found is read; if the document has
                    // none the loop ends and the method returns an empty string.
                    if (xmlReader.ReadToDescendant("SharedServices"))
                    {
                        return DecodeEnvNameViaPath(xmlReader.GetAttribute("path"));
                    }
                }
            }

            return string.Empty;
        }

        private string DecodeEnvNameViaPath(string path)
        {
            var env = string.Empty;

            // Comparison is case-insensitive through ToUpper; two distinct endpoints map to PROD,
            // and any path not listed yields an empty string.
            switch (path.ToUpper())
            {
                case @"HTTPS://QA1.SERVICES.EXAMPLE:8444/SMARTPOINTSERVICE":
                    env = "QE1";
                    break;
                case @"HTTPS://QA2.SERVICES.EXAMPLE:10444/SMARTPOINTSERVICE":
                    env = "QE2";
                    break;
                case @"HTTPS://PROD1.SERVICES.EXAMPLE:8444/SMARTPOINTSERVICE":
                    env = "PROD";
                    break;
                case @"HTTPS://PROD2.SERVICES.EXAMPLE:8443/SMARTPOINTSERVICE":
                    env = "PROD";
                    break;
            }

            return env; 
        }

        /// <summary>
        /// Get current TAS Environemnt
        /// </summary>
        /// <returns>updated message</returns>
        /// <example>TAS Global Parameter.</example>
        private string GetTASEnv()
        {
            // The cast throws InvalidCastException if the current terminal's factory is not a
            // CommunicationFactory.
            var output = ((CommunicationFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory).SendTerminalCommand("TASEXAP");

            // Each flag group captures either a dash or the field's name; the cr flag is later
            // shown as Enable for a dash and Disable otherwise.
            var regMatchPattern = new Regex(@"(\*GLOBAL\sPARAMETERS\s*)"
                                            + @"\*(?<ru>(\-|RU))\*\s\w+\sRU\s"
                                            + @"\*(?<cr>(\-|CR))\*\s\w+\sCR\s"
                                            + @"\*(?<coupon>(\-|COUPONS))\*\s(?<couponnum>\s\w+)\sCOUPONS",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

            var match = regMatchPattern.Match(output.ToStringWithLineBreaks());

            var sb = new StringBuilder();

            if (match.Success)
            {
                sb.AppendLine();

                if (match.Groups["ru"].Captures.Count > 0)
                {
                    sb.AppendLine(string.Format(" R: {0}", match.Groups["ru"].ToString().Trim()));
                }

                if (match.Groups["cr"].Captures.Count > 0)
                {
                    sb.AppendLine(@" E: " + (match.Groups["cr"].ToString() == "-" ? "Enable" : "Disable"));
                }

                if (match.Groups["coupon"].Captures.Count > 0)
                {
                    sb.AppendLine(string.Format(" CPN: {0}", match.Groups["coupon"]));
                }
            }

            // A successful match always appends a blank line first, so the builder is empty only
            // when the match failed.
            if (sb.Length == 0)
            {
                sb.AppendLine();
                sb.AppendLine(@" *FAILED TO GET TAS ENV* ");
            }

            return sb.ToString();
        }
    }
}
