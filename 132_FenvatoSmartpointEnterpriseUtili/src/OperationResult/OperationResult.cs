/*
 * Wrapper for an operation's outcome that holds either a value or a list of error messages. The
 * private constructor forces creation through Success or Failed; on success Errors stays null, and
 * on failure Result stays null.
 */
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Enterprise.Utilities.OperationResult
{
    public class OperationResult<T> where T : class
    {
        private OperationResult()
        {
        }

        public IEnumerable<string> Errors { get; private set; }

        public T Result { get; private set; }

        public bool Succeeded { get; private set; }

        public static OperationResult<T> Success(T result) => new OperationResult<T> { Succeeded = true, Result = result };

        public static OperationResult<T> Failed(IEnumerable<string> errors)
            => new OperationResult<T> { Succeeded = false, Errors = errors };

        /// <summary>
        /// Wraps a single error message in a one-element list.
        /// </summary>
        public static OperationResult<T> Failed(string error)
            => Failed(new List<string> { error });
    }
}
