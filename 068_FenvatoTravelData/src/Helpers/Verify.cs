/*
 * Guard clauses that throw ArgumentNullException mentioning the offending parameter, for callers
 * to run before doing any work.
 */
using System;

namespace Fenvato.TravelData.Helpers
{

    /// <summary>
    /// Provides method to validate the input parameters.
    /// </summary>
    public static class Verify
    {
        /// <summary>
        /// Verifies that the supplied parameter is not NULL.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="parameter">The parameter.</param>
        /// <exception cref="ArgumentNullException">When the parameter is null.</exception>
        public static void ArgumentIsNotNull<T>(string parameterName, T parameter)
        {
            // For a non-nullable value-type T the comparison with null is always false, so nothing
            // is thrown. Only null references and nullable values without a value fail.
            if (parameter == null)
            {
                throw new ArgumentNullException(string.Format("The parameter named '{0}' is null.  The method called cannot be executed.", parameterName));
            }
        }

        /// <summary>
        /// Verifies the argument is not null or empty.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="parameter">The parameter.</param>
        /// <exception cref="ArgumentNullException">When the parameter is null or empty.</exception>
        public static void ArgumentIsNotNullOrEmpty(string parameterName, object parameter)
        {
            Verify.ArgumentIsNotNull(parameterName, parameter);

            // The as string cast yields null for any non-string object, so only a non-empty string
            // passes; an int and an empty string both throw.
            if (string.IsNullOrEmpty(parameter as string))
            {
                throw new ArgumentNullException(string.Format("The parameter named '{0}' is null or empty.  The method called cannot be executed.", parameterName));
            }
        }
    }
}
