/*
 * Value type reporting whether a hotel fetch completed and whether it was canceled; cancellation
 * defaults to false.
 */
namespace Fenvato.Controls.Services.Data.HotelData
{
    public struct GetHotelsResult
    {
        public GetHotelsResult(bool completed, bool canceled = false)
            : this()
        {
            Completed = completed;
            Canceled = canceled;
        }

        public bool Completed { get; set; }
        public bool Canceled { get; set; }
    }
}
