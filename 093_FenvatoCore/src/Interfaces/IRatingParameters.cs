/*
 * Two rating filters, each with an integer min, max and its own priority order.
 */
namespace Fenvato.Core.Interfaces
{
    public interface IRatingParameters
    {
        int AaaMaxRating { get; set; }
        int AaaMinRating { get; set; }
        int AaaPriorityOrder { get; set; }
        int NtmMaxRating { get; set; }
        int NtmMinRating { get; set; }
        int NtmPriorityOrder { get; set; }
    }
}
