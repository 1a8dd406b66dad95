/*
 * Marks a compiled snippet as a member declaration, a TypeMember with no extra state.
 */
using System.CodeDom.Compiler;

namespace Fenvato.Smartpoint.Helpers.Compiler
{
    public class MemberDeclaration : TypeMember
    {
        public MemberDeclaration(string source, CompilerResults results)
            : base(source, results)
        {
        }
    }
}
