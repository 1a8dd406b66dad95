/*
 * Encrypts and decrypts strings with a password-derived symmetric key and returns Base64 text. The
 * string-secret pair derives key and IV itself with Rfc2898DeriveBytes, runs Rijndael in CFB mode
 * and emits unprefixed output. The SecureString pair delegates to the CryptoProviders classes,
 * encrypting with Aes and tagging the output with the AES: prefix. Decryption with a SecureString
 * reads that prefix to choose the provider, so both kinds of ciphertext stay readable. All paths
 * share one static salt, and Key supplies a lazily built default secret.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Fenvato.TravelData.Helpers.CryptoProviders;

namespace Fenvato.TravelData.Helpers
{

    /// <summary>
    /// Message encryption/decryption helper
    /// </summary>
    public class EncryptionHelper
    {
        /// <summary>
        /// Shared by all four methods. The string-secret pair feed it into key derivation, so
        /// changing it changes their derived key and IV, and earlier ciphertext from them no longer
        /// decrypts.
        /// </summary>
        private static readonly byte[] _salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");

        /// <summary>
        /// Tag written in front of provider-based Aes output; it is matched ordinally and
        /// case-sensitively when decrypting.
        /// </summary>
        private const string AlgorithmIdentifier = "AES:";

        private static SecureString _key;

        public static SecureString Key
        {
            get
            {
                // Built once on the first read and cached in the static field, so later reads
                // return the same instance.
                if (_key == null)
                {
                    char[] keyChararray = "KEY_PLACEHOLDER".ToCharArray();
                    _key = new SecureString();
                    foreach (char passwordChar in keyChararray)
                    {
                        _key.AppendChar(passwordChar);
                    }
                }

                return _key;
            }
        }

        [Obsolete("This method will be removed in the next release of Smartpoint. Please use the method DecryptStringAES(string, SecureString) instead.")]
        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            // Empty input is reported as ArgumentNullException too, and so is an empty secret
            // below.
            if (string.IsNullOrEmpty(cipherText))
            {
                throw new ArgumentNullException("cipherText");
            }

            if (string.IsNullOrEmpty(sharedSecret))
            {
                throw new ArgumentNullException("sharedSecret");
            }

            RijndaelManaged aesAlg = null;

            // Declare the string used to hold
            // the decrypted text.
            string plaintext;
            CryptoStream csDecrypt = null;

            try
            {
                // Key and IV both come from this one derivation stream, so a given secret and salt
                // always yield the same pair.
                var key = new Rfc2898DeriveBytes(sharedSecret, _salt);

                // Create an RijndaelManaged object
                // with the specified key and IV.
                aesAlg = new RijndaelManaged();
                aesAlg.Mode = CipherMode.CFB;
                // Order matters: the key takes the first KeySize/8 bytes (32 with the default
                // 256-bit key) and the IV the next BlockSize/8 (16 with the default 128-bit
                // block). Encryption draws them in the same order, which is what lets the two
                // string-secret methods interoperate.
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);


                // Convert.FromBase64String throws FormatException for text that isn't valid
                // Base64, before any decryption runs.
                byte[] cipherTextBytes = Convert.FromBase64String(cipherText);

                // Create the streams used for decryption.
                using (MemoryStream msDecrypt = new MemoryStream(cipherTextBytes))
                {
                    csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
                    // Disposing this reader also closes csDecrypt, which is why the variable is
                    // nulled inside. The finally block disposes the crypto stream only on paths
                    // that never reach that point.
                    using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                    {
                        // Read the decrypted bytes from the decrypting stream
                        // and place them in a string.
                        plaintext = srDecrypt.ReadToEnd();

                        // Close the streams.
                        csDecrypt = null;
                    }
                }
            }
            finally
            {
                if (aesAlg != null)
                {
                    // Clear releases the algorithm object and its key material even when
                    // decryption throws.
                    aesAlg.Clear();
                }

                if (csDecrypt != null)
                {
                    csDecrypt.Dispose();
                }
            }

            return plaintext;
        }

        public static string DecryptStringAES(string cipherText, SecureString sharedSecret)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                throw new ArgumentNullException("cipherText");
            }

            if (sharedSecret == null || sharedSecret.Length == 0)
            {
                throw new ArgumentNullException("sharedSecret");
            }

            // Prefixed text came from the SecureString encryptor and goes, with the prefix
            // removed, to the Aes provider. Anything else, such as output of the string-secret
            // encryptor, goes to the Rijndael provider in CFB mode.
            if (cipherText.StartsWith(AlgorithmIdentifier, StringComparison.Ordinal))
            {
                cipherText = cipherText.Substring(AlgorithmIdentifier.Length);
                return CryptoProviders.Aes.Decrypt(cipherText, sharedSecret, _salt);
            }

            return CryptoProviders.Rijndael.Decrypt(cipherText, sharedSecret, CipherMode.CFB, _salt);
        }

        [Obsolete("This method will be removed in the next release of Smartpoint. Please use the method EncryptStringAES(string, SecureString) instead.")]
        public static string EncryptStringAES(string plainText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                throw new ArgumentNullException("plainText");
            }

            if (string.IsNullOrEmpty(sharedSecret))
            {
                throw new ArgumentNullException("sharedSecret");
            }

            // Declare the string used to hold
            // the encrypted text.
            string cipherText;
            RijndaelManaged aesAlg = null;
            CryptoStream csEncrypt = null;

            try
            {
                var key = new Rfc2898DeriveBytes(sharedSecret, _salt);

                // Create an RijndaelManaged object
                // with the specified key and IV.
                aesAlg = new RijndaelManaged();
                aesAlg.Mode = CipherMode.CFB;
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for encryption.
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
                    // Disposing the writer flushes and closes the crypto stream, which writes the
                    // final block into msEncrypt. That is why the Base64 conversion happens after
                    // this block, and why csEncrypt is nulled to avoid a second dispose.
                    using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                    {
                        //Write all data to the stream.
                        swEncrypt.Write(plainText);

                        // Close the streams
                        csEncrypt = null;
                    }

                    cipherText = Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
            finally
            {
                if (aesAlg != null)
                {
                    aesAlg.Clear();
                }

                if (csEncrypt != null)
                {
                    csEncrypt.Dispose();
                }
            }

            return cipherText;
        }

        public static string EncryptStringAES(string plainText, SecureString sharedSecret)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                throw new ArgumentNullException("plainText");
            }

            if (sharedSecret == null || sharedSecret.Length == 0)
            {
                throw new ArgumentNullException("sharedSecret");
            }

            string encryptedValue = CryptoProviders.Aes.Encrypt(plainText, sharedSecret, _salt);

            // The prefix routes the value to the Aes branch of the SecureString decryptor; for
            // example, a provider result of abc= is returned as AES:abc=.
            return AlgorithmIdentifier + encryptedValue;
        }
    }
}
