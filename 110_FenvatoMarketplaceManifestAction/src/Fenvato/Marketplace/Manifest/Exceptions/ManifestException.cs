/*
 * Carries every manifest action failure as one exception type. The static factories build each
 * kind with a fixed message, and the ones that wrap an error keep it as the inner exception and
 * copy its text into the message.
 */
using System;
using Fenvato.Marketplace.Manifest.Actions;

namespace Fenvato.Marketplace.Manifest.Exceptions
{
    /// <summary>
    /// A manifest action that failed; the factories give each failure its message.
    /// </summary>
    [Serializable]
    public class ManifestException : Exception
    {
        /// <summary>
        /// innerException defaults to null, so the factories that have no cause pass only the
        /// message.
        /// </summary>
        public ManifestException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }

        public static ManifestException ApplicationNotFound(string message)
        {
            return new ManifestException(message);
        }

        public static ManifestException SmartpointFileReplaceException(string filePath, Exception innerException)
        {
            // innerException must not be null because its Message is read to build the text. For
            // example, path a.txt with a cause reading 'Access denied' gives 'The file a.txt could
            // not be replaced or created: Access denied'.
            return new ManifestException(string.Format("The file {0} could not be replaced or created: {1}", filePath, innerException.Message), innerException);
        }

        public static ManifestException SmartpointFileDeleteException(string filePath, Exception innerException)
        {
            return new ManifestException(string.Format("The file {0} could not be deleted: {1}", filePath, innerException.Message), innerException);
        }

        public static ManifestException UserAbortedException()
        {
            return new ManifestException("The installation was aborted by the user.");
        }

        public static ManifestException ExecutableReturnedNonZero(string executable, MsiExitCodes exitCode)
        {
            // The int cast prints the exit code as its number rather than its enum name.
            return new ManifestException(string.Format("{0} returned the exit code {1}.", executable, (int)exitCode));
        }
    }
}
