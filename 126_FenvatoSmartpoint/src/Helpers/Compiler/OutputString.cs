/*
 * Wraps text whose ToString returns it raw, so Formatters prints it without the quotes that
 * strings receive.
 */
namespace Fenvato.Smartpoint.Helpers.Compiler
{
    public class OutputString
    {
        public OutputString(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }

        public override string ToString()
        {
            return Value;
        }
    }
}
