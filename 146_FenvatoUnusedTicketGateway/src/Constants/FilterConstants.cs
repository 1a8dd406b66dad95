/*
 * Keeps the default amount filter value as a string constant.
 */
namespace Fenvato.UnusedTicketGateway.Constants
{
    public static class FilterConstants
    {
        #region Constant Filter Values
        public const string DefaultAmountFilterValue = "999999";

        #endregion Constant Filter Values
    }
}
