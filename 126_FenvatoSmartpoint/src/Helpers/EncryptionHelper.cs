/*
 * Encrypts and decrypts strings with AES through RijndaelManaged at its default 256-bit key and
 * 128-bit block, using a key and IV derived from a shared secret and a fixed salt by
 * Rfc2898DeriveBytes. Because key and IV depend only on secret and salt, no IV travels with the
 * ciphertext and decryption derives the same pair again. Encryption writes the text as UTF-8
 * through a CryptoStream and returns Base64; decryption reverses those steps. The obsolete
 * overloads take the secret as a plain string, the others take a SecureString and convert it
 * first; Key provides a built-in secret.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security;
using Fenvato.TravelData.Helpers;

namespace Fenvato.Smartpoint.Helpers
{
    public class EncryptionHelper
    {
        /// <summary>
        /// Cache for Key, built on first access and returned on every later one.
        /// </summary>
        private static SecureString _key;
        public EncryptionHelper()
        {

        }
        /// <summary>
        /// One salt is shared by all four methods; changing it would make strings encrypted earlier
        /// impossible to decrypt.
        /// </summary>
        private static readonly byte[] _salt = System.Text.Encoding.ASCII.GetBytes("MySalt");

        public static SecureString Key
        {
            get
            {
                // The SecureString is built character by character only on the first read, so
                // every caller gets the same instance.
                if (_key == null)
                {
                    var array = new[] { 'K', 'E', 'Y', '_', 'P', 'L', 'A', 'C', 'E', 'H', 'O', 'L', 'D', 'E', 'R' };
                    _key = new SecureString();

                    foreach (char c in array)
                    {
                        _key.AppendChar(c);
                    }

                }

                return _key;
            }
        }
        [Obsolete("This method will be removed in the next release of Smartpoint. Please use the method DecryptStringAES(string, SecureString) instead.")]
        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            // Null or empty input throws ArgumentNullException, so an empty ciphertext never
            // reaches the decryptor.
            if (string.IsNullOrEmpty(cipherText))
                throw new ArgumentNullException("cipherText");
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");

            RijndaelManaged aesAlg = null;
            String plaintext;
            try
            {
                // The derived byte stream is read in order: the first KeySize/8 bytes (32 by
                // default) become the key and the next BlockSize/8 (16) the IV, so these two
                // GetBytes calls must stay in the same order as on the encrypting side.
                var key = new Rfc2898DeriveBytes(sharedSecret, _salt);

                aesAlg = new RijndaelManaged();
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                var decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // Text that is not valid Base64 throws FormatException here; a wrong secret or
                // damaged data typically fails later with a CryptographicException while reading.
                byte[] bytes = Convert.FromBase64String(cipherText);
                using (var msDecrypt = new MemoryStream(bytes))
                {
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (var srDecrypt = new StreamReader(csDecrypt))
                        {
                            // ReadToEnd draws the whole ciphertext through the decryptor and
                            // decodes the result as text.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            finally
            {
                // Clear runs in finally, so the algorithm object is released whether or not
                // decryption succeeded.
                if (aesAlg != null)
                    aesAlg.Clear();
            }
            return plaintext;
        }

        public static string DecryptStringAES(string cipherText, SecureString sharedSecret)
        {
            if (string.IsNullOrEmpty(cipherText))
                throw new ArgumentNullException("cipherText");
            // An empty SecureString is rejected the same way as a null one.
            if (sharedSecret == null || sharedSecret.Length == 0)
                throw new ArgumentNullException("sharedSecret");

            RijndaelManaged aesAlg = null;
            String plaintext;
            try
            {
                // ToNormalString turns the SecureString into an ordinary string, so this overload
                // derives the same key and IV as the string overload given the same characters.
                var key = new Rfc2898DeriveBytes(sharedSecret.ToNormalString(), _salt);

                aesAlg = new RijndaelManaged();
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                var decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                byte[] bytes = Convert.FromBase64String(cipherText);
                using (var msDecrypt = new MemoryStream(bytes))
                {
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (var srDecrypt = new StreamReader(csDecrypt))
                        {
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            finally
            {
                if (aesAlg != null)
                    aesAlg.Clear();
            }
            return plaintext;
        }
        [Obsolete("This method will be removed in the next release of Smartpoint. Please use the method EncryptStringAES(string, SecureString) instead.")]
        public static String EncryptStringAES(string plainText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(plainText))
                throw new ArgumentNullException("plainText");
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");

            string outStr;
            RijndaelManaged aesAlg = null;

            try
            {

                // Key first, then IV, from the same derived bytes, matching the order used by both
                // DecryptStringAES overloads.
                var key = new Rfc2898DeriveBytes(sharedSecret, _salt);

                aesAlg = new RijndaelManaged();
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (var msEncrypt = new MemoryStream())
                {
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (var swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                    }
                    // ToArray is read only after the writer and CryptoStream are disposed, because
                    // disposing writes the final padded block; a 5-character ASCII text thus
                    // becomes one 16-byte block, or 24 Base64 characters.
                    outStr = Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
            finally
            {
                if (aesAlg != null)
                    aesAlg.Clear();
            }

            return outStr;
        }

        public static String EncryptStringAES(string plainText, SecureString sharedSecret)
        {
            if (string.IsNullOrEmpty(plainText))
                throw new ArgumentNullException("plainText");
            if (sharedSecret == null || sharedSecret.Length == 0)
                throw new ArgumentNullException("sharedSecret");

            string outStr;
            RijndaelManaged aesAlg = null;

            try
            {

                // Same derivation order as in the decrypting overloads, so output from this method
                // decrypts with DecryptStringAES and the same secret.
                var key = new Rfc2898DeriveBytes(sharedSecret.ToNormalString(), _salt);

                aesAlg = new RijndaelManaged();
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (var msEncrypt = new MemoryStream())
                {
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (var swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                    }
                    // As in the string overload, the closed MemoryStream still yields its bytes,
                    // including the final block flushed when the CryptoStream was disposed.
                    outStr = Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
            finally
            {
                if (aesAlg != null)
                    aesAlg.Clear();
            }

            return outStr;
        }
    }
}
