namespace Fenvato.Smartpoint.Plugins.PKeys
{
    /// <summary>
    /// The company folder under the installation's local data folder, where each agent's own PKeys
    /// file is kept.
    /// </summary>
    internal static class ApplicationData
    {
        internal const string CompanyName = "Fenvato";
    }
}
