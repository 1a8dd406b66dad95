/*
 * Carries the current page number used when paging hotel lists.
 */
namespace Fenvato.Controls.Services.Data.HotelData.Interfaces
{
    public interface IPaginationParameters
    {
        int CurrentPage { get; set; }
    }
}
