using System;

namespace Fenvato.CrypticConverter
{
    /// <summary>
    /// Holds the result of matching a command located at the beginning of a string
    /// </summary>
    /// <typeparam name="T">The type of object that the string will be converted into </typeparam>
    class CrypticCommandMatchResponse<T>
    {
        /// <summary>
        /// The object that will be returned
        /// </summary>
        public T ReturnObject { get; set; }

        /// <summary>
        /// The string that was matched
        /// </summary>
        public string MatchedString { get; set; }

        /// <summary>
        /// True if a match was found
        /// </summary>
        public bool IsMatch { get; set; }

        /// <summary>
        /// In case of a match, the exception that might occur
        /// </summary>
        public InvalidCrypticEntryException Exception { get; set; }
    }
}
