namespace Fenvato.GallaDor.Framework.Arithmetic
{
    using System;

    /// <summary>
    /// This class encapsulates attributes for each token.  But the word "token" is decoupled
    /// from the actual tokens themselves so it is possible to add, remove, or modify
    /// tokens at any time.
    /// </summary>
    public class TokenAttributes
    {
        /// <summary>
        /// Is the associativeness of the operator left or right?
        /// Default is left.
        /// </summary>
        private readonly TokenAssociativity associativity;

        /// <summary>
        /// The function to execute when using this operator on a left and right operand.
        /// </summary>
        private readonly Func<double, double, double> operation;

        /// <summary>
        /// Just how important (in terms of order of operations) is this operator?
        /// The higher the number, the greater the importance.
        /// Normally this is between 1 and 4 because there are typically only four
        /// order of operators to push the stack with.
        /// </summary>
        private readonly int precedence;

        /// <summary>
        /// Initializes a new instance of the <see cref="TokenAttributes" /> class.
        /// </summary>
        /// <param name="precedence">Level of importance of the operator.</param>
        /// <param name="operation">Lambda function to execute on this type of operator.</param>
        public TokenAttributes(int precedence, Func<double, double, double> operation)
        {
            // A higher precedence binds tighter. TokenFactory uses 2 for + and -, 3 for * and /,
            // and 0 for parentheses.
            this.precedence = precedence;
            // This is not checked for null.
            this.operation = operation;
            // The constructor takes no associativity, so every instance is left-associative.
            this.associativity = TokenAssociativity.Left;
        }

        /// <summary>
        /// API to the operator's associativity property -- whether it is left, right or non-existent
        /// for this token.
        /// </summary>
        public TokenAssociativity Associativity => this.associativity;

        /// <summary>
        /// API to the lambda operator.
        /// </summary>
        public Func<double, double, double> Operation => this.operation;

        /// <summary>
        /// API to the token's relative precedence.
        /// </summary>
        public int Precedence => this.precedence;

        /// <summary>
        /// Whether the operator has a left or right associativeness.  This has to be on hand because
        /// some operators  means the order of operations from left to right is significant.  Subtraction
        /// and division are significant where addition and multiplication are insignificant (e.g. one
        /// does not care whether 5 + 4 or 4 + 5 because the answer is the same but 5 - 4 has a different
        /// result than 4 - 5).
        /// </summary>
        public enum TokenAssociativity
        {
            /// <summary>
            /// Operation is left to right.
            /// </summary>
            Left = -1,

            /// <summary>
            /// Operation is right to left.
            /// </summary>
            Right = 1,
        }
    }
}
