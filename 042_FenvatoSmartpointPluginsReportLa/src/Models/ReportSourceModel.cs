namespace Fenvato.Smartpoint.Plugins.ReportLauncher.Models
{
    /// <summary>
    /// The report source.
    /// Stores the code given by the report that is being launched.
    /// Has a display name for the user to choose from.
    /// Has the command where to be invoked.
    /// </summary>
    public class ReportSourceModel
    {
        /// <summary>
        /// Every field starts as an empty string, so Code.Equals in unregistering never hits a
        /// null, unless a caller later sets it to null.
        /// </summary>
        public ReportSourceModel()
        {
            Code = string.Empty;
            Description = string.Empty;
            InvokedMethod = string.Empty;
        }


        public string Code { get; set; }
        public string Description { get; set; }
        public string InvokedMethod { get; set; }
    }
}
