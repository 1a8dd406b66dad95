using System;

namespace Fenvato.Smartpoint.SdkReporter.Security
{
    /// <summary>
    /// Decrypts the settings the reporter keeps encrypted.
    /// </summary>
    public static class CryptoEngine
    {
        /// <summary>
        /// The encrypted settings are not decoded in this build: this refuses, and the caller's
        /// own error handling takes over.
        /// </summary>
        public static string Decrypt(string encryptedText)
        {
            throw new NotSupportedException("Encrypted reporter settings are not decoded in this build.");
        }
    }
}
