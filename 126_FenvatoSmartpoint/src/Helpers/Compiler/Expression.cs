/*
 * Marks a compiled snippet as an expression; it adds nothing beyond Statement's source and
 * results.
 */
using System.CodeDom.Compiler;

namespace Fenvato.Smartpoint.Helpers.Compiler
{
    public class Expression : Statement
    {
        public Expression(string source, CompilerResults results)
            : base(source, results)
        {
        }
    }
}
