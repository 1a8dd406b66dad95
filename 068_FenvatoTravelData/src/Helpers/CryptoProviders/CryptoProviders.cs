// Stand-in for the protection of stored values (AES, and Rijndael for older values): protected
// values are not opened in this build, so both directions refuse and protected settings stay closed.
using System;
using System.Security;
using System.Security.Cryptography;

namespace Fenvato.TravelData.Helpers.CryptoProviders
{
    /// <summary>
    /// Protection of stored values with a shared secret (AES). Protected values are not opened in
    /// this build: the protected settings stay closed, so both directions refuse.
    /// </summary>
    internal static class Aes
    {
        internal static string Encrypt(string plainText, SecureString sharedSecret, byte[] salt)
        {
            throw new NotSupportedException("Protected values are not available in this build.");
        }

        internal static string Decrypt(string cipherText, SecureString sharedSecret, byte[] salt)
        {
            throw new NotSupportedException("Protected values are not available in this build.");
        }
    }

    /// <summary>
    /// Protection of stored values with a shared secret (Rijndael, older values). Protected values
    /// are not opened in this build.
    /// </summary>
    internal static class Rijndael
    {
        internal static string Decrypt(string cipherText, SecureString sharedSecret, CipherMode cipherMode, byte[] salt)
        {
            throw new NotSupportedException("Protected values are not available in this build.");
        }
    }
}
