using Fenvato.CrypticConverter.Translation;
using Fenvato.Smartpoint.Controls;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// Cryptic formats across hosts: the host of a host code and the translation of an entry
    /// written for one host into the format of the host a terminal talks to.
    /// </summary>
    public static class FormatsHelper
    {
        /// <summary>
        /// The host of <paramref name="hostCode"/> (1G, 1V, 1S, 1A, 1P, ...).
        /// </summary>
        public static Gds GetHost(this string hostCode)
        {
            return CrypticTranslator.GetHost(hostCode);
        }

        /// <summary>
        /// <paramref name="format"/>, written for <paramref name="sourceHost"/>, in the format of
        /// the primary cryptic language of <paramref name="terminal"/>; unchanged when the hosts
        /// are the same or there is no translation for it.
        /// </summary>
        public static string TranslateFormat(string format, Gds sourceHost, TEControl terminal)
        {
            if (terminal == null || terminal.SmartpointUserControl == null)
            {
                return format;
            }

            Gds targetHost = GetHost(terminal.SmartpointUserControl.TEConfiguration.PrimaryCrypticLanguage);
            if (targetHost == sourceHost || targetHost == Gds.Unknown)
            {
                return format;
            }

            string translated = CrypticTranslator.CheckIfTranslationExists(format, sourceHost, targetHost, false, false);
            return string.IsNullOrEmpty(translated) ? format : translated;
        }
    }
}
