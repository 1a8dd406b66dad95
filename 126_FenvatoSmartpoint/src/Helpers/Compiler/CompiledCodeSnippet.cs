/*
 * Pairs a piece of source text with the CodeDom CompilerResults it produced, and exposes those
 * results' errors and a HasErrors flag. The true and | operators make first || second pick the
 * first snippet that compiled without errors. The second snippet is evaluated only when the first
 * is null or failed, and if the second also failed, the first is kept.
 */
using System.CodeDom.Compiler;

namespace Fenvato.Smartpoint.Helpers.Compiler
{
    public abstract class CompiledCodeSnippet
    {
        protected CompiledCodeSnippet(string source, CompilerResults results)
        {
            Source = source;
            Results = results;
            Errors = Results.Errors;
        }

        #region Properties

        public CompilerErrorCollection Errors { get; set; }

        public bool HasErrors
        {
            get { return Errors.HasErrors; }
        }

        public CompilerResults Results { get; set; }

        public string Source { get; set; }

        #endregion

        #region Operator Overloading

        public static CompiledCodeSnippet operator |(CompiledCodeSnippet a, CompiledCodeSnippet b)
        {
            // if A is null, use B
            // if B is null, keep A
            // if B has errors, keep A
            // Otherwise use B

            return a == null ? b : b == null ? a : b.HasErrors ? a : b;
        }

        public static bool operator false(CompiledCodeSnippet a)
        {
            return false;
        }

        public static bool operator true(CompiledCodeSnippet a)
        {
            return a != null && !a.HasErrors;
        }

        #endregion
    }
}
