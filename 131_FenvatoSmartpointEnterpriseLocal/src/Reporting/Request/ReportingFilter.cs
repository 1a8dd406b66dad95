namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Request
{
    /// <summary>
    /// The filter of a reporting request.
    /// </summary>
    public class ReportingFilter
    {
    }
}
