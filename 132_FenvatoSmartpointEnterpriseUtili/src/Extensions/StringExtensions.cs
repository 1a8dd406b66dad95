/*
 * Fixes strings to an exact length and moves text into and out of SecureString. The SecureString
 * helpers copy character by character. SecureStringToString briefly puts the plain text into an
 * unmanaged BSTR and always frees that buffer in finally.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Pads on the right, then cuts to the length: "ab" with 5 and '*' gives "ab***", and
        /// "abcdefg" with 5 gives "abcde".
        /// </summary>
        public static string TrimPad(this string value, int? exactLength, char paddingChar)
        {
            var result = value;
            // A null value, a null length, or a length of zero or less returns the input
            // unchanged.
            if ((value != null) && (exactLength != null) && (exactLength > 0))
            {
                result = value.PadRight(exactLength.Value, paddingChar).Substring(0, exactLength.Value);                
            }

            return result;
        }

        public static string SecureStringToString(this SecureString value)
        {
            var valuePointer = Marshal.SecureStringToBSTR(value);

            try {
                return Marshal.PtrToStringBSTR(valuePointer);
            }
            catch (Exception) {
                throw;
            }
            finally {
                // Runs even when the conversion throws, so the unmanaged copy of the secret is
                // always released.
                Marshal.FreeBSTR(valuePointer);
            }
        }

        /// <summary>
        /// Converts a string to a SecureString instance.
        /// </summary>
        public static SecureString ConvertToSecureString(this string value)
        {
            // Null or empty input yields an empty SecureString rather than null.
            var result = new SecureString();

            if (!string.IsNullOrEmpty(value))
            {
                foreach (var argChar in value.ToCharArray())
                {
                    result.AppendChar(argChar);
                }
            }

            return result;
        }

        /// <summary>
        /// Appends a string to the SecureString instance.
        /// </summary>
        public static SecureString AppendToSecureString(this SecureString value, string stringToAdd)
        {
            // A null target is replaced with a new instance, so callers must use the returned
            // value rather than their original reference.
            if (value == null)
            {
                value = new SecureString();
            }

            if (!string.IsNullOrEmpty(stringToAdd))
            {
                foreach (var argChar in stringToAdd.ToCharArray())
                {
                    value.AppendChar(argChar);
                }
            }

            return value;
        }
    }
}
