namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// A terminal entry the program answers itself (#LISTPLUGINS, #CLEARLOG, ...) instead of
    /// sending it to the host.
    /// </summary>
    public interface ISpecialEntry
    {
        /// <summary>
        /// Runs the entry; false when the entry is not one this handler knows.
        /// </summary>
        bool Execute();
    }
}
