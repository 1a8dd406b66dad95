/*
 * Keeps two compiler diagnostic identifiers as shared string constants.
 */
namespace Fenvato.Smartpoint.Helpers.Compiler
{
    public static class CompilerErrors
    {
        public const string CS1513 = "CS1513";
        public const string CS1528 = "CS1528";
    }
}
