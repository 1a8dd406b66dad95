/*
 * Collects the fixed texts of the Elsavan host plugin: local command words starting with #, the
 * prefixes of their answers, a connect timeout setting name, reply control characters and host
 * environment names.
 */
namespace Fenvato.HostAccess.Dictionary
{
    /// <summary>
    /// Local commands that the Elsavan/Apollo host plugin answers itself, their answers and the
    /// control characters of host replies.
    /// </summary>
    internal static class ElsavanPluginConstants
    {
        internal const string CONNECT_TIMEOUT_SETTING = "ConnectTimeout";

        /// <summary>
        /// Each command is paired with its answer prefix, for example #GATEWAY with "GATEWAY "; the
        /// trailing space separates the prefix from what follows it.
        /// </summary>
        internal const string HOST_VERSION = "#HOSTVERSION";
        /// <summary>
        /// Text used in place of a host version when none is set.
        /// </summary>
        internal const string NO_HOST_VERSION = "NOT SET";
        internal const string MY_GTID = "#MYGTID";
        internal const string MY_GTID_RESPONSE = "GTID ";
        internal const string MY_GTID_LEADING_ZEROS = "00";
        internal const string CURRENT_TIME = "#TIME";
        internal const string CURRENT_TIME_RESPONSE = "TIME ";
        internal const string PLUGIN_VERSION = "#PLUGINVERSION";
        internal const string PLUGIN_VERSION_RESPONSE = "PLUGIN VERSION ";
        internal const string GATEWAY = "#GATEWAY";
        internal const string GATEWAY_RESPONSE = "GATEWAY ";
        internal const string LOG_OFF_GATEWAY = "#LOGOFFGATEWAY";
        internal const string GETRECORD = "#GETRECORD";
        internal const string GETCHANGEDRECORD = "#GETCHANGEDRECORD";
        internal const string NETSTAGERECORD = "#NETSTAGERECORD";
        internal const string HOST_DISPLAY_PROMPT = ">";

        /// <summary>
        /// Single control characters, kept as strings so they can be searched for or joined with
        /// text directly.
        /// </summary>
        internal const string START_OF_TEXT_CHARACTER = "\x02";
        internal const string START_OF_FORMATTED_DATA_CHARACTER = "\x1D";
        internal const string STRUCTURED_DATA_DELIMITER = "\x1F";

        /// <summary>
        /// Character constants, compared with single characters rather than with strings.
        /// </summary>
        internal const char EPNR_INDICATOR = 'E';
        internal const string UnmodifiedDeliId = "00";
        internal const char AccessAmocCode = 'N';
    }

    /// <summary>
    /// Host environments named in the host alias.
    /// </summary>
    internal static class ElsavanEnvOptions
    {
        /// <summary>
        /// Environment names in capitals, plus UNKNOWN for none of them.
        /// </summary>
        internal const string SIMULATOR = "SIMULATOR";
        internal const string TRAINING = "TRAINING";
        internal const string TEST = "TEST";
        internal const string PRODUCTION = "PRODUCTION";
        internal const string FOSIMULATOR = "FOSIMULATOR";
        internal const string UNKNOWN = "UNKNOWN";
    }
}
