/*
 * Contract for terminal commands: MustExecute tests an entry, and Execute runs it.
 */
namespace Fenvato.Smartpoint.Diagnosis.Interfaces
{
    internal interface IPluginCommand
    {
        bool MustExecute(string entry);
        bool Execute(string entry);
    }
}
