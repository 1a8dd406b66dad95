/*
 * Marks a compiled snippet as a type declaration, carrying only TypeMember's source and results.
 */
using System.CodeDom.Compiler;

namespace Fenvato.Smartpoint.Helpers.Compiler
{
    public class TypeDeclaration : TypeMember
    {
        public TypeDeclaration(string source, CompilerResults compilerResults) : base(source, compilerResults)
        {
        }
    }
}
