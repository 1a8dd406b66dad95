using System.Collections.Generic;

namespace Fenvato.GallaDor.Framework.Arithmetic
{
    /// <summary>
    /// Factory pattern to create the token.
    ///
    /// With the factory pattern, one can add additional tokens and token attributes
    /// later as well as modify the token and token attributes easily.
    /// </summary>
    public class TokenFactory
    {
        /// <summary>
        /// A dictionary of tokens to their values.
        /// </summary>
        private readonly Dictionary<char, TokenAttributes> tokenMapping = new Dictionary<char, TokenAttributes>();

        /// <summary>
        /// Each character maps to one shared TokenAttributes instance. Dictionary.Add throws
        /// ArgumentException if a character is added twice.
        /// </summary>
        public TokenFactory()
        {
            //// Populate the functions -- one can easily add / remove / or adjust any
            //// attributes that are of interest here.

            this.tokenMapping.Add(
                '+',
                new TokenAttributes(precedence: 2, operation: (left, right) => left + right));
            // '-' has the same precedence as '+', so "8-3+2" gives "8 3 - 2 +".
            this.tokenMapping.Add(
                '-',
                new TokenAttributes(precedence: 2, operation: (left, right) => left - right));
            // Precedence 3 outranks + and -, so "1+2*3" gives "1 2 3 * +".
            this.tokenMapping.Add(
                '*',
                new TokenAttributes(precedence: 3, operation: (left, right) => left * right));
            // This is double division, so a zero divisor yields infinity or NaN rather than an
            // exception.
            this.tokenMapping.Add(
                '/',
                new TokenAttributes(precedence: 3, operation: (left, right) => left / right));

            // Parentheses may be included below as they get pushed onto the stack
            // and have no value in being included as a token attached to an operand.
            // They just adjust to keep the order of operations which is used prior to
            // post-fix notation being created.
            // Because of this, they are not evaluated as tokens and have no attributes
            // that are valid.  However, if one was pushing a post-fix notation expression
            // on to a stack to evaluate it, one would use this mapping to evaluate the
            // operand and value that they are attached to -- again ignoring parentheticals.
            // This is included for completeness as this list of valid operators and attributes
            // is the entirety of acceptable characters in an infix expression that can be
            // converted to post-fix notation.
            this.tokenMapping.Add(
                '(',
                new TokenAttributes(precedence: 0, operation: (left, right) => 0));
            // Parentheses get precedence 0, below every operator, so the popping loop stops at a
            // '(' on the stack. Their operation always returns 0.
            this.tokenMapping.Add(
                ')',
                new TokenAttributes(precedence: 0, operation: (left, right) => 0));
        }

        /// <summary>
        /// Factory method to create the tokens with their attributes.
        /// </summary>
        /// <param name="token">The character representation of a token to lookup.</param>
        /// <returns>Null if the token was not found; otherwise an instance of an ArithmeticToken is returned.</returns>
        public ArithmeticToken Create(char token)
        {
            // Ensure the token is in our mapping.
            if (!this.tokenMapping.ContainsKey(token))
            {
                // An unknown character gives null, not an exception.
                return null;
            }

            // Each call returns a new token that shares the mapped attributes instance.
            return new ArithmeticToken(token, this.tokenMapping[token]);
        }
    }
}
