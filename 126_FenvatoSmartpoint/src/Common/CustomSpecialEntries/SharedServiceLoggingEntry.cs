using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    /// <summary>
    /// Custom Special Entries to Turn on and off SOA logging
    /// </summary>
    internal class SharedServiceLoggingEntry : ISpecialEntry
    {
        /// <summary>
        /// The command is compared exactly and case-sensitively to the constants below.
        /// </summary>
        private readonly string _command;

        private const string LoggingOnCommad = "#SOALOGGINGON";
        private const string LoggingOffCommad = "#SOALOGGINGOFF";

        public SharedServiceLoggingEntry(string command)
        {
            _command = command;
        }

        /// <summary>
        /// Turn on/off SOA (Shared Service Logging) based on the Command string #SOALOGGINGON & #SOALOGGINGOFF
        /// </summary>
        /// <returns>true if the command was handled, otherwise false</returns>
        public bool Execute()
        {
            switch (_command)
            {
                case LoggingOnCommad:
                    return EnableDisableSOALoggingService(true);
                case LoggingOffCommad:
                    return EnableDisableSOALoggingService(false);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Applies the saved setting to the WCF tracer and does not write the setting back.
        /// </summary>
        public void InitializeSOALogging()
        {
            SetSOATracingType(Settings.Default.SOALOGGINGON);
        }

        /// <summary>
        /// Enable/Disable SOA logging based on the input switch
        /// </summary>
        /// <param name="enableSwitch">true to enable and false to disable</param>
        /// <returns>true on success, otherwise false</returns>
        private bool EnableDisableSOALoggingService(bool enableSwitch)
        {
            // The tracer is changed before the setting is saved. If the save or the message
            // throws, tracing stays changed while the method returns false.
            try
            {
                SetSOATracingType(enableSwitch);
                Settings.Default.SOALOGGINGON = enableSwitch;
                Settings.Default.Save();
                var message = enableSwitch ? Properties.Resources.SOA_LOGGING_ON: Properties.Resources.SOA_LOGGING_OFF;
                UIHelper.Instance.ShowMessageInTerminal(message, UIHelper.Instance.CurrentTEControl, true);
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        private static void SetSOATracingType(bool enableSwitch)
        {
            if (enableSwitch)
            {
                // Turning logging on always selects encrypted logging. No plain-text mode is
                // offered here.
                WCFTraceListener.TraceWCFReqRes = TracingType.EncryptedLogging;
            }
            else
            {
                WCFTraceListener.TraceWCFReqRes = TracingType.None;
            }
        }
    }
}
