/*
 * Page number and page size, both ints that read zero when not set.
 */
namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Request
{
    public class ReportingPageRequest
    {
        public int Page { get; set; }
        public int ItemsPerPage { get; set; }

    }
}
