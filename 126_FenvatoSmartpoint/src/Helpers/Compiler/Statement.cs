/*
 * Plain compiled-snippet subclass for statements; Expression derives from it without adding
 * anything.
 */
using System.CodeDom.Compiler;

namespace Fenvato.Smartpoint.Helpers.Compiler
{
    public class Statement : CompiledCodeSnippet
    {
        public Statement(string source, CompilerResults results)
            : base(source, results)
        {
        }
    }
}
