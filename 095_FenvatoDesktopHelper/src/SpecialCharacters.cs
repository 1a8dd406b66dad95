/*
 * Turns a SpecialCharacter value into a lowercase keyword, then has the screen buffer of the
 * visible partition, reached through the COM object registered as "Elsavan.PartitionManager",
 * translate that keyword into the characters to send. The lookup runs in a fixed order: create the
 * manager, read visiblePartition, read its screenBuffer, then call GetSpecialChar. An unmapped
 * value, an unregistered ProgID, or a null partition or buffer each make the method return an
 * empty string.
 */
using System;
using System.Reflection;

namespace Fenvato.DesktopHelper
{
    /// <summary>
    /// Helper class that gets Elsavan special characters for input.
    /// </summary>
    public static class SpecialCharacters
    {
        /// <summary>
        /// Returns the literal representation of the special character.
        /// </summary>
        /// <param name="specialChar"></param>
        /// <returns></returns>
        public static string GetSpecialCharacter(SpecialCharacter specialChar)
        {
            // Stays empty unless every step of the lookup chain succeeds.
            string result = string.Empty;
            string specialCharStr = string.Empty;

            // Unknown and any value not listed both give an empty keyword, so no COM object is
            // created; for example, Colon becomes "colon".
            switch (specialChar)
            {
                case SpecialCharacter.Asterisk:
                    specialCharStr = "asterisk";
                    break;
                case SpecialCharacter.Colon:
                    specialCharStr = "colon";
                    break;
                case SpecialCharacter.CommandStart:
                    specialCharStr = "command_start";
                    break;
                case SpecialCharacter.Cross:
                    specialCharStr = "cross";
                    break;
                case SpecialCharacter.DollarSign:
                    specialCharStr = "dollarsign";
                    break;
                case SpecialCharacter.Pillow:
                    specialCharStr = "pillow";
                    break;
                case SpecialCharacter.SemiColon:
                    specialCharStr = "semicolon";
                    break;
                case SpecialCharacter.SOM:
                    specialCharStr = "som";
                    break;
                case SpecialCharacter.Tabstop:
                    specialCharStr = "tabstop";
                    break;
                case SpecialCharacter.Unknown:
                    specialCharStr = string.Empty;
                    break;
                default:
                    specialCharStr = string.Empty;
                    break;
            }

            // An empty keyword skips the whole COM lookup.
            if(!string.IsNullOrEmpty(specialCharStr))
            {
                // get only the visible partition
                Type type = Type.GetTypeFromProgID("Elsavan.PartitionManager");
                // GetTypeFromProgID returns null when the ProgID is not registered on the machine.
                if (type != null)
                {
                    object partitionManager = Activator.CreateInstance(type);
                    object visiblePartition = type.InvokeMember("visiblePartition", BindingFlags.GetProperty, null, partitionManager, null);
                    if (visiblePartition != null)
                    {
                        object screenBuffer = type.InvokeMember("screenBuffer", BindingFlags.GetProperty, null, visiblePartition, null);
                        if (screenBuffer != null)
                        {
                            // The keyword is the only argument, so Tabstop sends "tabstop".
                            object specialChars = type.InvokeMember("GetSpecialChar", BindingFlags.InvokeMethod, null, screenBuffer, new object[1] { specialCharStr });
                            // A non-string result is turned into text with ToString, and a null
                            // result becomes empty.
                            result = specialChars != null ? specialChars.ToString() : string.Empty;
                        }
                    }
                }
            }
            
            return result;
        }
    }
}
