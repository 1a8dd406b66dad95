/*
 * Lists terminal registration states, numbered zero through three.
 */
namespace PriveNo
{
    public enum TerminalStatus : int
    {
        NotRegistered = 0,
        Registered = 1,
        Invalid = 2,
        Unknown = 3
    }
}
