using System.Collections.Generic;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models
{
    /// <summary>
    /// A GDS connection of the terminal with the agent's preferences for it (stored in the
    /// settings file) and what the sign-on and password change windows fill in for it.
    /// </summary>
    public class MultiGdsConnectionType
    {
        /// <summary>
        /// The connection with its keyboard mapping, given by name: the key is the program's
        /// mapping of that name (null when it has none), the value the name as stored.
        /// </summary>
        public MultiGdsConnectionType(ConnectionType connection, string keyboardMapping)
        {
            this.Connection = connection;
            var hostContainer = CoreHelper.Instance as HostContainerClass;
            var mapping = string.IsNullOrEmpty(keyboardMapping) || hostContainer == null ? null : hostContainer.GetKeyboardMapping(keyboardMapping);
            this.KeyboardMapping = new KeyValuePair<KeyboardMapping, string>(mapping, keyboardMapping);
        }

        public ConnectionType Connection { get; private set; }

        /// <summary>Whether this is the connection signed on for its GDS (one per GDS).</summary>
        public bool IsPrimaryConnection { get; set; }

        /// <summary>The primary cryptic language (host code, name).</summary>
        public KeyValuePair<string, string> PrimaryCrypticLanguage { get; set; }

        /// <summary>The secondary cryptic language (host code, name); an empty code means none.</summary>
        public KeyValuePair<string, string> SecondaryCrypticLanguage { get; set; }

        public KeyValuePair<KeyboardMapping, string> KeyboardMapping { get; set; }

        public string DefaultPcc { get; set; }

        public string DefaultSignOn { get; set; }

        public string SignOn { get; set; }

        public string Password { get; set; } = string.Empty;

        public string PasswordNew { get; set; } = string.Empty;

        public string PasswordRepeat { get; set; } = string.Empty;

        public string Keyword { get; set; }

        public string Pcc { get; set; }

        public string WatermarkPcc { get; set; }

        public bool IsSignedOn { get; set; }

        public bool IsPasswordChangedToday { get; set; }

        /// <summary>Whether the new password is sent with the sign-on or password change.</summary>
        public bool IsChangePasswordSelected { get; set; }

        public bool IsChangePasswordAvailable { get; set; }

        /// <summary>Whether the agent chose the connection in the password change window.</summary>
        public bool IsSelected { get; set; }

        public bool IsForgotPasswordVisible { get; set; }

        /// <summary>The host system of the connection, which the forgotten password link opens.</summary>
        public string ForgotPasswordSystemInfo { get; set; }

        /// <summary>A copy whose preferences can be edited without changing this one.</summary>
        public MultiGdsConnectionType Clone()
        {
            return (MultiGdsConnectionType)this.MemberwiseClone();
        }
    }
}
