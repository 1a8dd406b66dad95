namespace Fenvato.Smartpoint.HybridCommonModule.Common
{
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
    using Fenvato.Smartpoint.HybridCommonModule.Properties;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using Fenvato.Smartpoint.Helpers.UI;
    using System.Windows.Controls;

#pragma warning disable SA1402 // File may only contain a single type

    /// <summary>
    /// Checks if Hybrid, TAS and TDX environments are in sync.
    /// </summary>
    internal class ConnectionSyncChecker
    {
        /// <summary>
        /// An empty environment falls back to this default.
        /// </summary>
        private const string DefaultEnvironment = "PN"; // PROD is the same as PN | PROD - v. deprecated.

        private readonly IUIHelperWrapper uiHelperWrapper;

        /// <summary>
        /// Both keys count as production; a pair made of one of each is treated as in sync.
        /// </summary>
        private readonly Dictionary<string, bool> ProductionEnvironment = new Dictionary<string, bool>
        {
            { "PN", true },
            { "PROD", true },
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionSyncChecker"/> class.
        /// </summary>
        /// <param name="uiHelperWrapper">The UI Helper Wrapper.</param>
        public ConnectionSyncChecker(IUIHelperWrapper uiHelperWrapper)
        {
            this.uiHelperWrapper = uiHelperWrapper;
        }

        /// <summary>
        /// Notifies the agent about the hybrid connection change.
        /// </summary>
        /// <param name="hybridEnv">The hybrid environment.</param>
        internal void NotifyHybridConnectionChange(string hybridEnv)
        {
            // If Hybrid Env is empty, return.
            if (string.IsNullOrEmpty(hybridEnv))
            {
                logger.LogInfo("Hybrid environment is empty, exit.");
                return;
            }

            // Get TAS environment.
            var tasEnv = TryGetTASEnvironment();
            logger.LogInfo("Hybrid Environment : " + (hybridEnv ?? string.Empty));
            logger.LogInfo("TAS Environment : " + (tasEnv ?? string.Empty));

            InternalNotifyChange(hybridEnv, tasEnv);
        }

        /// <summary>
        /// Notifies the agent about the hybrid connection change.
        /// </summary>
        /// <returns>True if notification was sent, false otherwise.</returns>
        internal bool NotifyHybridWindowOpen()
        {
            var hybridEnv = TryGetHybridEnvironment();
            var tasEnv = TryGetTASEnvironment();

            logger.LogInfo("Hybrid Environment : " + (hybridEnv ?? string.Empty));
            logger.LogInfo("TAS Environment : " + (tasEnv ?? string.Empty));

            if (string.IsNullOrEmpty(hybridEnv))
            {
                logger.LogInfo("Hybrid environment is empty, setting to default.");
                hybridEnv = DefaultEnvironment;
            }
            if (string.IsNullOrEmpty(tasEnv))
            {
                logger.LogInfo("TAS environment is empty, setting to default.");
                // A missing TAS environment takes the hybrid value, so it never triggers the
                // warning here. The static check below uses the default instead.
                tasEnv = hybridEnv;
            }

            return InternalNotifyChange(hybridEnv, tasEnv);
        }
        #region Private Methods

        /// <summary>
        /// Notifies the agent about the change in environments.
        /// </summary>
        /// <param name="hybridEnv">The hybrid environment.</param>
        /// <param name="tasEnv">The TAS environment</param>
        private bool InternalNotifyChange(string hybridEnv, string tasEnv)
        {
            // Notify agent if environments are not in sync.
            if (NotConnectionsInSync(hybridEnv, tasEnv))
            {
                // Shown through the UIHelper singleton, not the injected wrapper.
                UIHelper.Instance.ShowMessageBox(Settings.Default.ChooseEnvMessage, MessageBoxImage.Warning);

                // True means the warning was shown.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if connections are in sync.
        /// </summary>
        /// <param name="uiHelperWrapper">The UI Helper Wrapper.</param>
        /// <returns>Returns true if the are out of sync, otherwise false.</returns>
        public static bool NotConnectionsInSync(IUIHelperWrapper uiHelperWrapper)
        {
            // A new checker is built only to reach the instance check with the given wrapper.
            var connectionSyncChecker = new ConnectionSyncChecker(uiHelperWrapper);
            return connectionSyncChecker.NotConnectionsInSync();
        }

        /// <summary>
        /// Private methods to Check if connections are in sync.
        /// </summary>
        /// <returns>Returns true if they are out of sync, otherwise false.</returns>
        private bool NotConnectionsInSync()
        {
            // Get hybrid environment.
            var hybridEnv = TryGetHybridEnvironment();

            // Get TAS environment.
            var tasEnv = TryGetTASEnvironment();

            logger.LogInfo("Hybrid Environment : " + (hybridEnv ?? string.Empty));
            logger.LogInfo("TAS Environment : " + (tasEnv ?? string.Empty));

            if (string.IsNullOrEmpty(hybridEnv))
            {
                logger.LogInfo("Hybrid environment is empty, setting to default.");
                hybridEnv = DefaultEnvironment;
            }
            if (string.IsNullOrEmpty(tasEnv))
            {
                logger.LogInfo("TAS environment is empty, setting to default.");
                // Unlike NotifyHybridWindowOpen, a missing TAS value becomes "PN", so a
                // non-production hybrid environment paired with it is reported as out of sync.
                tasEnv = DefaultEnvironment;
            }

            return NotConnectionsInSync(hybridEnv, tasEnv);
        }

        /// <summary>
        /// Sub Method to Check if connections are in sync.
        /// </summary>
        /// <param name="hybridEnv">The hybrid environment.</param>
        /// <param name="tasEnv">ths tas environment.</param>
        /// <returns>true</returns>
        private bool NotConnectionsInSync(string hybridEnv, string tasEnv)
        {
            // No need to alert agent.
            if (hybridEnv == tasEnv)
            {
                logger.LogInfo("Environments are in sync, exit.");
                return false;
            }

            // No need to alert agent.
            if (ProductionEnvironment.ContainsKey(hybridEnv) &&
                ProductionEnvironment.ContainsKey(tasEnv))
            {
                logger.LogInfo("Environments are in sync, exit.");
                return false;
            }

            if (ProductionEnvironment.ContainsKey(hybridEnv) ||
                ProductionEnvironment.ContainsKey(tasEnv))
            {
                logger.LogInfo("Hybrid or TAS environment is pointing to Production. Please change to a different environment");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Attempts to get the hybrid environment from hybrid.
        /// </summary>
        /// <returns></returns>
        private string TryGetHybridEnvironment()
        {
            logger.LogInfo("Getting Environment From Combobox");

            try
            {
                // Uses the first ComboBox in the terminal window's header toolbar. A null
                // SelectedItem throws and is logged by the catch, which then returns empty.
                ComboBox environment = this.uiHelperWrapper.GetCurrentSmartTerminalWindow()?
                    .HeaderToolbar.Select(k => k)
                    .OfType<ComboBox>()
                    .FirstOrDefault();
                if (environment != null)
                {
                    var environmentHybrid = environment.SelectedItem.ToString();
                    logger.LogInfo("Selected Environment : " + environmentHybrid);
                    return environmentHybrid;
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "An exception occurred while getting environment " + ex.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Attempts to get the TAS environment from hybrid.
        /// </summary>
        /// <returns></returns>
        private string TryGetTASEnvironment()
        {
            try
            {
                var result = this.uiHelperWrapper.SendTerminalCommand("IS INT");
                // TASENV takes everything after "ENVIRONMENT-" up to the line end and is then
                // trimmed. TASONOFF is optional, and "N" marks a user without TAS.
                Regex desktopRegex = new Regex(@"(?<TDVERSION>[0-9]{1,4}.[0-9]{1,4}.[0-9]{1,4}.[0-9]{1,4})(.*)\n(TAS-(?<TASONOFF>[Y|N])){0,1}(.*)(ENVIRONMENT-(?<TASENV>(.*)))", RegexOptions.Compiled | RegexOptions.IgnoreCase);
                // The terminal reply lines are joined with line breaks first, because the pattern
                // spans the version line and the following line.
                Match desktopRegexMatch = desktopRegex.Match(ConnectionSyncChecker.ToStringWithLineBreaks(result));
                if (desktopRegexMatch.Success)
                {
                    if (desktopRegexMatch.Groups["TASENV"].Captures.Count > 0)
                    {
                        return desktopRegexMatch.Groups["TASENV"].ToString().Trim();
                    }
                    else if (desktopRegexMatch.Groups["TASONOFF"].Captures.Count > 0)
                    {
                        if (desktopRegexMatch.Groups["TASONOFF"].ToString() == "N")
                        {
                            logger.LogInfo("User is NOT provisioned for TAS functionality");
                            return string.Empty;
                        }
                    }
                }

                logger.LogInfo("Could not connect to TAS. Either you are not emulated into a TAS enabled PCC, or have used a drop through command, or there's a temporary connectivity issue");
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "An exception occurred while getting TAS environment " + ex.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Formats a collection of string lines and appends them into a single string with line breaks.
        /// </summary>
        /// <param name="lines">A collection of strings, typically where a terminal wraps lines at a specific length.</param>
        /// <returns>A single string with all lines appended with line breaks.</returns>
        public static string ToStringWithLineBreaks(IReadOnlyCollection<string> lines)
        {
            string returning = string.Empty;
            if (lines != null)
            {
                foreach (string str in lines)
                {
                    // Each line gets Environment.NewLine, and any doubled "\r\r\n" is reduced to
                    // "\r\n". A null collection gives an empty string.
                    returning += Regex.Replace(str + Environment.NewLine, @"\r\r\n", "\r\n");
                }
            }

            return returning;
        }

        private static readonly Logger logger = Logger.Create(nameof(ConnectionSyncChecker));

        #endregion // Private Methods
    }
}
