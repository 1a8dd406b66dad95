namespace Fenvato.GallaDor.Framework.Arithmetic
{
    using System;

    /// <summary>
    /// Represents a single token in an expression
    /// </summary>
    public class ArithmeticToken
    {
        /// <summary>
        /// The character beings represented by this token.
        /// </summary>
        private readonly char token;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArithmeticToken"/> class.
        /// </summary>
        /// <param name="token">Character representation of a token.</param>
        /// <param name="tokenAttributes">Tokens attributes.</param>
        public ArithmeticToken(char token, TokenAttributes tokenAttributes)
        {
            // Every property reads through the attributes, so they must be present.
            // TokenFactory.Create returns null for unknown characters instead of calling this.
            if (tokenAttributes == null)
            {
                throw new ArgumentNullException(nameof(tokenAttributes));
            }

            // The character is stored separately because all tokens a factory makes for that
            // character share one attributes instance.
            this.token = token;
            this.TokenAttributes = tokenAttributes;
        }

        /// <summary>
        /// The associativity (left, right, or none) of this operator.
        /// </summary>
        public TokenAttributes.TokenAssociativity Associativity => this.TokenAttributes.Associativity;

        /// <summary>
        /// <para>
        /// The lambda expression to execute for this token (represented
        /// as an Operator delegate) should one find its way into the set
        /// of attributes for this token.  This provides the actual execution
        /// for each type of operation.
        /// </para>
        /// </summary>
        public Func<double, double, double> Operation => this.TokenAttributes.Operation;

        /// <summary>
        /// Operator precedence (Order of Operations)
        /// </summary>
        public int Precedence => this.TokenAttributes.Precedence;

        /// <summary>
        /// Represents the character value of the token.
        /// </summary>
        public char Token => this.token;

        /// <summary>
        /// The attributes for this token
        /// </summary>
        protected readonly TokenAttributes TokenAttributes;
    }
}
