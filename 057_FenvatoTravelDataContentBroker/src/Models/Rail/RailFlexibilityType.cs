/*
 * Rail fare flexibility choices with display descriptions. NoSelection is 0, the default, and its
 * description is a single space.
 */
using System.ComponentModel;

namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    public enum RailFlexibilityType
    {
        [Description(" ")]
        NoSelection = 0,
        [Description("Not Exchangeable and Not Refundable")]
        NotExchangeableAndNotRefundable = 1,
        [Description("Exchangeable and Refundable")]
        ExchangeableAndRefundable = 2,
        [Description("Exchangeable")]
        Exchangeable = 3
    }
}
