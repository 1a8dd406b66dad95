/*
 * Trace event numbers, spaced in steps of one thousand, with None as zero.
 */
namespace Fenvato.Smartpoint.Helpers
{
    public enum TraceEventNumber
    {
        None = 0,
        Transaction = 1000,
        Warning = 2000,
        Error = 3000
    }
}
