/*
 * Row position, Front or Rear; Front is the zero default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum RowLocationType
    {
        Front,

        Rear
    }
}
