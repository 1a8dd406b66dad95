using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    /// <summary>
    /// List of applications. When adding one a script should be run against all AppClients.
    /// </summary>
    public enum eApplications
    {
        /// <summary>
        /// Value 1 is explicit and persisted.
        /// </summary>
        [Description("Fenvato Smartpoint App")]
        smartpoint = 1,
    }
}
