/*
 * Provides SHA-256 hex hashing and Triple DES string encryption with a fixed key held in the
 * class. EncryptToTripleDes and DecryptFromTripleDes are exact inverses: UTF-8 text is encrypted
 * in ECB mode with PKCS7 padding and returned as Base64, and decryption reverses each step with
 * the same key and settings. Changing the key, mode or padding makes any previously stored
 * ciphertext unreadable.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Helpers
{
    public static class Encryption
    {
        public static string ToSha256(byte[] text)
        {
            // Null input returns null instead of a hash.
            if (text == null)
                return null;

            var sha256 = new SHA256Managed();
            // Each byte becomes two lowercase hex digits, e.g. 0x0A gives "0a", so the result is
            // always 64 characters.
            return sha256.ComputeHash(text).Aggregate(string.Empty, (current, x) => current + $"{x:x2}");
        }
        
        /// <summary>
        /// Both methods derive their key from the UTF-8 bytes of this constant, and Triple DES
        /// accepts only 16- or 24-byte keys.
        /// </summary>
        const string SecurityKey = "PLACEHOLDER-3DES-KEY-24B";
        //Function that takes the information to encrypt as a string and returns it encrypted as a Base64 string
        public static string EncryptToTripleDes(string text)
        {
            //Convert Data to byte array
            byte[] bytes = Encoding.UTF8.GetBytes(text);

            //Get Key for encryption
            byte[] key = Encoding.UTF8.GetBytes(SecurityKey);

            //Create Encryption object
            var tripleDes = new TripleDESCryptoServiceProvider();

            tripleDes.Key = key;
            // ECB uses no IV, so the key alone is enough to decrypt later.
            tripleDes.Mode = CipherMode.ECB;
            tripleDes.Padding = PaddingMode.PKCS7;

            //Create encryptor
            ICryptoTransform encryptor = tripleDes.CreateEncryptor();

            //encrypt data
            byte[] results = encryptor.TransformFinalBlock(bytes, 0, bytes.Length);

            //Clear Key
            tripleDes.Clear();

            //Convert result to string
            return Convert.ToBase64String(results, 0, results.Length);
        }


        // Function that takes the information to decrypt as a Base64 string and converts it back to a string.
        public static string DecryptFromTripleDes(string text)
        {
            //Convert Data to Byte array
            byte[] bytes = Convert.FromBase64String(text);

            //Get Key For decryption
            byte[] key = Encoding.UTF8.GetBytes(SecurityKey);

            //Create Decryption object
            var tripleDes = new TripleDESCryptoServiceProvider();

            // These settings must match the encryption side exactly, or the result cannot be
            // decrypted.
            tripleDes.Key = key;
            tripleDes.Mode = CipherMode.ECB;
            tripleDes.Padding = PaddingMode.PKCS7;

            //Create Decryptor
            ICryptoTransform decryptor = tripleDes.CreateDecryptor();

            //Decrypt data
            byte[] results = decryptor.TransformFinalBlock(bytes, 0, bytes.Length);

            //Clear Key
            tripleDes.Clear();

            //Convert result to string 
            return Encoding.UTF8.GetString(results);
        }
    }
}
