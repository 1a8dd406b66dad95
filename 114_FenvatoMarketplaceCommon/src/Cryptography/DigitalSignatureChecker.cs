/*
 * Verifies RSA signatures over licenses or canonical strings. Each public overload turns its input
 * into the same form: Base64 text is decoded to bytes, and a License is reduced to its canonical
 * string. It then passes that to the private string-and-bytes overload. That overload loads the
 * embedded public key, hashes the string with SHA-256, and checks the signature as PKCS #1 v1.5.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Fenvato.Marketplace.Common.Cryptography
{
    public static class DigitalSignatureChecker
    {
        /// <summary>
        /// Computes the SHA-256 hash of the specified string.
        /// </summary>
        /// <param name="message">String to make the hash for.</param>
        /// <returns>Hash in the array of bytes.</returns>
        private static byte[] ComputeHash(string message)
        {
            // UnicodeEncoding gives UTF-16 little-endian bytes, so a signature verifies only if
            // the signer hashed the same UTF-16 form of the same string; "A", for example, is
            // hashed as the two bytes 0x41 0x00.
            UnicodeEncoding encoder = new UnicodeEncoding();
            byte[] messageBytes = encoder.GetBytes(message);

            SHA256Managed hashstring = new SHA256Managed();
            byte[] hash = hashstring.ComputeHash(messageBytes);
            return hash;
        }

        public static bool CompareSignatures(License licenseToCheck, string originalSignatureBase64)
        {
            // Malformed Base64 throws FormatException here instead of returning false.
            byte[] originalSignature = System.Convert.FromBase64String(originalSignatureBase64);
            return CompareSignatures(licenseToCheck, originalSignature);
        }

        public static bool CompareSignatures(License licenseToCheck, byte[] originalSignature)
        {
            string licenseToCheckCanonStr = licenseToCheck.GetCanonicalString();
            return CompareSignatures(licenseToCheckCanonStr, originalSignature);
        }

        public static bool CompareSignatures(string dataToCheckAsCanonicalString, string originalSignatureBase64)
        {
            return CompareSignatures(dataToCheckAsCanonicalString, System.Convert.FromBase64String(originalSignatureBase64));
        }

        private static bool CompareSignatures(string valueToCompare, byte[] binarySignature)
        {
            RSACryptoServiceProvider rsaCrypto = new RSACryptoServiceProvider();
            // A new provider is loaded from the XML key on each call, and only public parameters
            // are present, so it can verify but cannot sign.
            rsaCrypto.FromXmlString(publicKey);
            RSAPKCS1SignatureDeformatter asdRSA = new RSAPKCS1SignatureDeformatter(rsaCrypto);
            // This must name the same algorithm the signer used, and ComputeHash produces a
            // SHA-256 digest to agree with it.
            asdRSA.SetHashAlgorithm("SHA256");
            byte[] hash = ComputeHash(valueToCompare);
            return asdRSA.VerifySignature(hash, binarySignature);
        }

        static string publicKey = "<RSAKeyValue><Modulus>4k9n1RUTEO0tM6LQaA7RnjK5RSi0vS0fUER5Ag3AWWP6ybanDBwXVt0dbHnQKyKnNAzthBLtdXZsLuTkYKWCIsvYUuB4gu0mHrCKho+QCNwOvvUt9rbjNmAQJRGU5KevbZH525dYUbLC6Rk4alAprmji1+MWM10xtWz0M4L5BqU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

    }
}
