// Stand-in in part: Decrypt stands in for the decryption of the encrypted connection setting,
// which is not decoded in this build, so it refuses and no token request is sent. GetCredentials
// splits a decrypted setting into its login and password.
using System;
using System.Linq;
using System.Security;
using Fenvato.Core.Helpers;

namespace Fenvato.BackendService.Helpers
{
    /// <summary>
    /// The login and password for the token endpoint, from the connection setting once decrypted;
    /// the decryption refuses here.
    /// </summary>
    public static class ConnectionHelper
    {
        /// <summary>
        /// The connection setting is stored encrypted; it is not decoded in this build, so this
        /// refuses and the token request is not sent (the caller's error handling takes over).
        /// </summary>
        public static string Decrypt(string connection)
        {
            throw new NotSupportedException("The encrypted connection setting is not decoded in this build.");
        }

        /// <summary>
        /// Splits "Login=...;Password=..." into its credentials; a missing part stays null.
        /// </summary>
        public static Credentials GetCredentials(string connection)
        {
            var parts = (connection ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '=' }, 2))
                .Where(p => p.Length == 2)
                .ToDictionary(p => p[0].Trim(), p => p[1], StringComparer.OrdinalIgnoreCase);
            return new Credentials
            {
                Login = parts.TryGetValue("Login", out var login) ? login.ToSecureString() : null,
                Password = parts.TryGetValue("Password", out var password) ? password.ToSecureString() : null
            };
        }

        public class Credentials
        {
            public SecureString Login { get; set; }
            public SecureString Password { get; set; }
        }
    }
}
