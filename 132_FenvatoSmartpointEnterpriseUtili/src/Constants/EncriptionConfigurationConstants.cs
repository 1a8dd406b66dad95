/*
 * Holds two shared encryption constants, a key size and a salt value.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class EncriptionConfigurationConstants
    {
        public const int KeySize = 256;
        public const string SaltKey = "PLACEHOLDERSALTKEY==";
    }
}
