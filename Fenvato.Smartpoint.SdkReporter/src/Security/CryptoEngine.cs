// Stand-in for the decryption of the reporter's encrypted settings: they are not decoded in this
// build, so Decrypt refuses and the storage reporter writes no method batches.
using System;

namespace Fenvato.Smartpoint.SdkReporter.Security
{
    /// <summary>
    /// The decryption of the settings the reporter keeps encrypted; it refuses here.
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
