/*
 * Stages of an install run, from None through the two finished outcomes.
 */
namespace Fenvato.Marketplace.Updater.Enums
{
    public enum InstallStates
    {
        None,
        Preparing,
        Extracting,
        Installing,
        Licensing,
        Uninstalling,
        FinishedWithoutErrors,
        FinishedWithSomeErrors
    }

}
