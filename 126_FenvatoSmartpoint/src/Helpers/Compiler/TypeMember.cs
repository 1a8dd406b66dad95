/*
 * Abstract base shared by member and type declarations; it only forwards source and results
 * upward.
 */
using System.CodeDom.Compiler;

namespace Fenvato.Smartpoint.Helpers.Compiler
{
    public abstract class TypeMember : CompiledCodeSnippet
    {
        protected TypeMember(string source, CompilerResults results) : base(source, results)
        {
        }
    }
}
