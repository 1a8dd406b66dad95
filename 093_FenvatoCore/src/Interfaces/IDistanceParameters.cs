/*
 * Distance filter with integer min and max, one unit flag for both, a direction string and a
 * priority order.
 */
namespace Fenvato.Core.Interfaces
{
    public interface IDistanceParameters
    {
        int MinDistance { get; set; }
        int MaxDistance { get; set; }
        bool UseKilometers { get; set; }
        string DistanceDirection { get; set; }
        int DistancePriorityOrder { get; set; }
    }
}
