namespace Fenvato.GallaDor.Framework.Arithmetic
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    /// <summary>
    /// This algorithm is known as the Shunting-Yard Algorithm.
    /// The algorithm was invented by Edsger Dijkstra.
    ///
    /// The Shunting-Yard algorithm is implemented here without a tokenization
    /// phase.  Instead, the first phase involves converting
    /// the infix expression to a set of enumerable tokens that
    /// can be effectively manipulated by the second phase of the algorithm
    /// which is the conversion from infix to post-fix expression using
    /// the parser algorithm steps.
    /// </summary>
    public class ShuntingYardConverter
    {
        private const char LeftParenthesis = '(';

        private const char RightParenthesis = ')';

        /// <summary>
        /// Converts an arithmetic infix expression into a post-fix
        /// expression.  Assumes a base 10 number system.  There is no support
        /// for hexadecimal or binary notation.
        /// </summary>
        /// <param name="infixExpression">Supplied infix expression.</param>
        /// <returns>
        /// Returns the converted post-fix notation value on success.  On failure this
        /// method returns the offending token.
        /// </returns>
        public string Convert(string infixExpression)
        {
            // Null, empty or whitespace input is returned as given, after a trace warning.
            if (string.IsNullOrWhiteSpace(infixExpression))
            {
                System.Diagnostics.Trace.WriteLine($"{Fenvato.GallaDor.Utils.Properties.Resources.WARNING} : Argument must not be null, empty or whitespace.");
                return infixExpression;
            }

            // If the input holds an invalid character, the whole input becomes one token, and the
            // next step returns it unchanged as the offending token.
            List<string> tokens = this.EnumerateInfixTokens(infixExpression);

            // The result is either postfix text or an offending token, and both are plain strings.
            // "3 + 4 * 2" gives "3 4 2 * +", while "1+2)" gives ")".
            return this.CreatePostFixNotation(tokens);
        }

        /// <summary>
        /// Adds a multitude of characters to the output list of characters.
        /// </summary>
        /// <param name="output">Character list to add the characters to.</param>
        /// <param name="chars">Characters to add.</param>
        private void AddToOutput(List<char> output, params char[] chars)
        {
            // An empty set adds nothing, not even the separating space.
            if (chars == null || chars.Length == 0)
            {
                return;
            }

            output.AddRange(chars);
            // Every token is followed by one space; the trailing space is trimmed at the end.
            output.Add(' ');
        }

        /// <summary>
        /// This function is the translation of the algorithm described under
        /// http://en.wikipedia.org/wiki/Shunting_yard_algorithm#The_algorithm_in_detail.
        /// </summary>
        /// <param name="infixTokens">Infix tokens.</param>
        /// <returns>Post-fix notation on success, otherwise the offending token.</returns>
        private string CreatePostFixNotation(List<string> infixTokens)
        {
            // A fresh factory is created for each conversion.
            TokenFactory factory = new TokenFactory();

            // The output is the post-fix notation expression.  Each number and operator is
            // separated by a space.
            var output = new List<char>();
            Stack<ArithmeticToken> operatorStack = new Stack<ArithmeticToken>();

            // While there are tokens to be read:
            foreach (string token in infixTokens)
            {
                // Tokens are never empty: each is a number, a single character, or the whole
                // non-blank input.
                char firstChar = token[0];

                // Allow for multi-character numbers.
                // Read a token.
                if (ArithmeticRegex.IsNumeric(token))
                {
                    // If the token is a number, then:
                    // push it to the output queue.
                    this.AddToOutput(output, token.ToArray());
                    // Multi-character numbers such as "12.5" or "1,5" go straight to the output.
                    // "1.2.3" or "5." fail the numeric test and, being longer than one character,
                    // are returned as the offending token.
                    continue;
                }

                if (token.Length == 1)
                {
                    if (ArithmeticRegex.IsNumeric(firstChar.ToString()))
                    {
                        // If the token is a number, then:
                        // push it to the output queue.
                        this.AddToOutput(output, firstChar);
                        continue;
                    }

                    if (ArithmeticRegex.IsOperator(firstChar.ToString()))
                    {
                        // If the token is an operator, o1, then:
                        ArithmeticToken nextToken = factory.Create(firstChar);
                        // All four operators are left-associative, so an operator of equal or
                        // higher precedence on top of the stack is popped first: "8-3-2" gives "8
                        // 3 - 2 -". A '(' has precedence 0, so it stops the popping.
                        while (operatorStack.Count > 0)
                        {
                            // while there is an operator token, o2, at the top of the operator stack, and
                            // either o1 is left-associative and its precedence is less than or equal to
                            // that of o2, or o1 is right associative and has precedence less than that
                            // of o2, then pop o2 off the operator stack, onto the output queue;
                            // push o1 onto the operator stack.
                            var peekToken = operatorStack.Peek();
                            if (peekToken != null
                                && ((nextToken.Associativity == TokenAttributes.TokenAssociativity.Left && nextToken.Precedence <= peekToken.Precedence)
                                    || (nextToken.Associativity == TokenAttributes.TokenAssociativity.Right && nextToken.Precedence < peekToken.Precedence)))
                            {
                                this.AddToOutput(output, operatorStack.Pop().Token);
                            }
                            else
                            {
                                break;
                            }
                        }

                        operatorStack.Push(nextToken);
                        continue;
                    }

                    if (firstChar == LeftParenthesis)
                    {
                        // If the token is a left parenthesis, then push it onto the operator stack.
                        operatorStack.Push(factory.Create(firstChar));
                        continue;
                    }

                    if (firstChar == RightParenthesis)
                    {
                        // If the token is a right parenthesis:
                        bool leftParenthesisFound = false;
                        // Pops back to the nearest '(' and discards that '(' itself.
                        while (operatorStack.Count > 0)
                        {
                            // Until the token at the top of the stack is a left parenthesis, pop operators
                            // off the stack onto the output queue.
                            if (operatorStack.Peek().Token != LeftParenthesis)
                            {
                                this.AddToOutput(output, operatorStack.Pop().Token);
                            }
                            else
                            {
                                // Pop the left parenthesis from the stack, but not onto the output queue.
                                operatorStack.Pop();
                                leftParenthesisFound = true;
                                break;
                            }
                        }

                        if (leftParenthesisFound)
                        {
                            continue;
                        }

                        // Otherwise, if the stack runs out without finding a left parenthesis, then there
                        // are mismatched parentheses.
                        System.Diagnostics.Trace.WriteLine($"{Fenvato.GallaDor.Utils.Properties.Resources.WARNING} : The algebraic string contains mismatched parentheses (missing a left parenthesis).");
                        // The output built so far is dropped and the ')' itself is returned.
                        return token;
                    }

                    // A lone ',' token reaches this point, for example, because it is neither
                    // numeric nor an operator.
                    System.Diagnostics.Trace.WriteLine($"{Fenvato.GallaDor.Utils.Properties.Resources.WARNING} : Unrecognized character '{firstChar}'.");
                    return token;
                }

                // Error! Multi-character numbers or operator must be recognized at this point.
                System.Diagnostics.Trace.WriteLine($"{Fenvato.GallaDor.Utils.Properties.Resources.WARNING} : String '{token}' is not numeric and has a length greater than 1.");
                return token;
            }

            // If there are no more tokens to read:
            // While there are still operator tokens in the stack:
            this.FlushOperatorStack(operatorStack, output);

            // EXIT
            // we're done: pop the remainer of the stack into the output.
            return new string(output.ToArray()).Trim();
        }

        /// <summary>
        /// Converts one infix expression string into individual enumerable tokens.  If invalid characters are found in the expression
        /// then the entire string is returned as a single token.  The single blob will be considered the error token and the token
        /// parser will determined it is malformed.
        /// </summary>
        /// <param name="infixExpression">Original infix expression.</param>
        /// <returns>List infix tokens.</returns>
        private List<string> EnumerateInfixTokens(string infixExpression)
        {
            // Check for invalid characters.
            if (infixExpression.Any(c => !ArithmeticRegex.IsAllowedCharacter(c)))
            {
                // A character outside the allowed set rejects the whole expression; nothing is
                // filtered out.
                System.Diagnostics.Trace.WriteLine($"{Fenvato.GallaDor.Utils.Properties.Resources.WARNING} : Invalid characters in the expression found.");
                return new List<string>() { infixExpression };
            }

            string validCharacters = new string(infixExpression.Where(ArithmeticRegex.IsAllowedCharacter).ToArray());

            // Multi-character numbers have to be tracked so that one can process
            // 8 or 128 like a single token -- it is a number token.
            string infixNumber = string.Empty;

            // Tokens are enumerable.
            List<string> enumerableInfixTokens = new List<string>();

            // Add all of the tokens to the infix token enumeration.
            foreach (var character in validCharacters)
            {
                // Depending on the character's type it will be added to the functions enumeration.
                if (ArithmeticRegex.IsOperator(character.ToString()) || ArithmeticRegex.IsParenthesis(character.ToString()))
                {
                    // End of encountering a multi-character number?
                    if (infixNumber.Length > 0)
                    {
                        // Encountered the end of a multi-character number.
                        this.AddAsNumber(enumerableInfixTokens, infixNumber);
                        infixNumber = string.Empty;
                    }

                    // An operator or parenthesis ends any pending number and becomes a
                    // one-character token. '-' is always an operator here, so "-3" converts to "3
                    // -".
                    enumerableInfixTokens.Add(character.ToString());
                }
                else if (ArithmeticRegex.IsNumeric(character) || ArithmeticRegex.IsPeriod(character))
                {
                    // Numbers and periods could make up a number so keep track of them.
                    infixNumber += character.ToString();
                }
                else if (character != ' ')
                {
                    // Whitespace is not used and should be ignored.  Otherwise this is
                    // catching an unexpected character that the Regex would not have detected.
                    System.Diagnostics.Trace.WriteLine($"{Fenvato.GallaDor.Utils.Properties.Resources.WARNING} : Unexpected character '{character}'.");
                    // Reached by whitespace other than a space, such as a tab, which passes the
                    // allowed-character check. The empty list makes Convert return an empty
                    // string. A plain space is skipped without ending a number, so "1 2" becomes
                    // the token "12".
                    return new List<string>();
                }
            }

            // Handle the end of encountering a number -- the number is not surrounded
            // by other number tokens or no other tokens follow the number.
            if (infixNumber.Length > 0)
            {
                // Emits a number that ends the expression.
                this.AddAsNumber(enumerableInfixTokens, infixNumber);
            }

            return enumerableInfixTokens;
        }

        /// <summary>
        /// Adds the supplied string as a numeric value.  This method ensures the
        /// number starts with the appropriate 0's in place of periods when needed.
        /// </summary>
        /// <param name="enumerableInfixTokens">Enumeration of infix tokens.</param>
        /// <param name="number">String representing a number to add to the enumerated infix token list.</param>
        private void AddAsNumber(List<string> enumerableInfixTokens, string number)
        {
            // Ensure periods are preceeded by 0's -- there should never be an implicit
            // period being handled by the post-fix notation converter.
            if (number.StartsWith("."))
            {
                // ".5" becomes "0.5". A leading ',' is not prefixed, so ",5" stays non-numeric and
                // is later returned as the offending token.
                number = $"0{number}";
            }

            enumerableInfixTokens.Add(number);
        }

        /// <summary>
        /// Flushes the operators that are in the stack into the output queue of post-fix
        /// notation by popping the operators and performing left associativity whereby the
        /// next operator takes the left position into the output.
        /// </summary>
        /// <param name="operatorStack">Operator stack.</param>
        /// <param name="output">Output queue.</param>
        private void FlushOperatorStack(Stack<ArithmeticToken> operatorStack, List<char> output)
        {
            // Stops at the first '(' found, leaving anything below it unwritten. The output so far
            // is replaced by the '(' itself, which is returned as the offending token: "(1+2" gives
            // "(".
            while (operatorStack.Count > 0)
            {
                // While there are still operator tokens in the stack
                // If the operator token on the top of the stack is a parenthesis, then there
                // are mismatched parentheses.
                char token = operatorStack.Pop().Token;
                if (token == LeftParenthesis)
                {
                    System.Diagnostics.Trace.WriteLine($"{Fenvato.GallaDor.Utils.Properties.Resources.WARNING} : The algebraic string contains mismatched parentheses (extra left parenthesis).");
                    output.Clear();
                    output.Add(LeftParenthesis);
                    return;
                }

                if (token == RightParenthesis)
                {
                    System.Diagnostics.Trace.WriteLine($"{Fenvato.GallaDor.Utils.Properties.Resources.WARNING} : The algebraic string contains mismatched parentheses (extra right parenthesis).");
                    return;
                }

                // Add this character to the output.
                this.AddToOutput(output, token);
            }
        }
    }
}
