namespace Fenvato.GallaDor.Framework.Arithmetic
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Evaluates an arithmetic expression (numbers, + - * / and parentheses): the expression is put
    /// in post-fix notation by the <see cref="ShuntingYardConverter"/> and worked out on a stack with
    /// the operations of the <see cref="TokenFactory"/>.
    /// </summary>
    public class ArithmeticParser
    {
        /// <summary>
        /// The value of <paramref name="infixExpression"/>, for example "(1+2)*3" gives 9.
        /// </summary>
        /// <exception cref="FormatException">The expression holds something that is neither a number nor an operator, or misses an operand.</exception>
        public double Evaluate(string infixExpression)
        {
            string postfix = new ShuntingYardConverter().Convert(infixExpression);
            var factory = new TokenFactory();
            var operands = new Stack<double>();
            foreach (string token in postfix.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                {
                    operands.Push(number);
                    continue;
                }

                ArithmeticToken operation = token.Length == 1 ? factory.Create(token[0]) : null;
                if (operation == null || operands.Count < 2)
                {
                    throw new FormatException("Not an arithmetic expression: " + infixExpression);
                }

                double right = operands.Pop();
                double left = operands.Pop();
                operands.Push(operation.Operation(left, right));
            }

            if (operands.Count != 1)
            {
                throw new FormatException("Not an arithmetic expression: " + infixExpression);
            }

            return operands.Pop();
        }
    }
}
