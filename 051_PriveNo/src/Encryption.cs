/*
 * Declares two enums, a byte-backed authentication state and an int-backed encryption status, each
 * with its first member zero.
 */
using CppEncryption;

namespace PriveNo
{
    internal enum AuthenticationState : byte
    {
        WaitingOnConnection = 0,
        WaitingOnRequest,
        WaitingOnResponse,
        Authenticated
    };

    public enum EncryptionStatus : int
    {
        NotEncrypted = 0,
        NeedsEncrypting = 1,
        WaitingToEncrypt = 2,
        Encrypted = 3
    }
}
